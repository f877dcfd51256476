using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExampleHost;
using RadioButtonListRegion;
using SMath.Manager;
using Xunit;
using RRegion = RadioButtonListRegion.RadioButtonListRegion;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Drives the example host window as a user would.</summary>
    static class Sheet
    {
        public const string Colors = "M := mat(\"red\", \"green\", \"blue\", 3, 1)";

        public static HostWindow Window(string definitions)
        {
            GlobalProfile.IsAutoReCalc = true;
            HostWindow window = new HostWindow(null);
            window.Definitions.Text = definitions;
            return window;
        }

        public static ToolStripMenuItem Menu(HostWindow window, params string[] path)
        {
            ToolStripItemCollection items = window.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>Inserts a region from the menu, types its name and picks its source.</summary>
        public static RRegion Insert(HostWindow window, string name, string source)
        {
            Menu(window, "Controls", "RadioButtonList").PerformClick();
            RRegion region = (RRegion)window.Regions.Last();
            foreach (char c in name) window.AreaKeyPress(c);
            region.SelectedItemName = source;
            window.Evaluate();
            return region;
        }

        public static string[] Entries(RRegion region)
        {
            return region.ListValues.Select(TermsConverter.ToString).ToArray();
        }

        /// <summary>The point of the area on entry k (1-based) of the first region, in the vertical layout.</summary>
        public static Point Entry(int k)
        {
            return new Point(30, 10 + 6 + 30 * (k - 1) + 15);
        }

        /// <summary>Runs open; while it shows the settings dialog, act works on it and closes it with
        /// result. Gives the dialog that was shown, or null.</summary>
        public static FormSettings Dialog(Action open, Action<FormSettings> act, DialogResult result)
        {
            FormSettings seen = null;
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    FormSettings form = Application.OpenForms.OfType<FormSettings>().FirstOrDefault();
                    if (form == null) return;
                    timer.Stop();
                    seen = form;
                    try { act(form); }
                    catch (Exception ex) { failure = ex; }
                    form.DialogResult = result;
                };
                timer.Start();
                open();
            }
            if (failure != null) throw failure;
            return seen;
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
