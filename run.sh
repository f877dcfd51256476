#!/usr/bin/env bash
# bash run.sh test: installs the Debian packages it needs when missing, builds everything and runs
# the tests. bash run.sh start [worksheet.xml]: builds and starts the example host window.
set -euo pipefail
cd "$(dirname "$0")"

need=()
for package in mono-devel libgdiplus xvfb xauth fonts-dejavu-core; do
    dpkg -s "$package" >/dev/null 2>&1 || need+=("$package")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi

# Under xvfb-run where there is no display.
display() {
    if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a "$@"; fi
}

case "${1:-test}" in
    test)
        dotnet build tests -nologo -v q
        packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
        display mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
            tests/bin/Debug/net48/RadioButtonListRegion.Tests.dll -parallel none
        ;;
    start)
        dotnet build host -nologo -v q
        display mono host/bin/Debug/net48/ExampleHost.exe "${@:2}"
        ;;
    *)
        echo "usage: bash run.sh test | start [worksheet.xml]" >&2
        exit 2
        ;;
esac
