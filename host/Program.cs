// The example host: starts the window, opening the worksheet file given as the argument.
using System;
using System.Windows.Forms;

namespace ExampleHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostWindow(args.Length > 0 ? args[0] : null));
        }
    }
}
