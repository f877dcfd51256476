/*
 * Drives the radio-button list region through the example host window. Each test builds a
 * worksheet from definition text with Sheet.Window, adds a region, works it, and reads back the
 * results. Most tests insert the region with Sheet.Insert, giving it a variable and a matrix
 * source. The region is then worked by menu, mouse, wheel, keys, the settings dialog, save and
 * open, duplication or the viewer. Results are read from the window's Values text (such as "x =
 * 1"), from the entries that Sheet.Entries gives, from the region's properties and ErrorText, and
 * from painted pixels. The entries of Sheet.Colors's M are expected to show as "red", "green" and
 * "blue", and right after insertion x is expected to be 1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExampleHost;
using SMath.Controls;
using SMath.Manager;
using Xunit;
using RRegion = RadioButtonListRegion.RadioButtonListRegion;

namespace Tests
{
    /// <summary>One test a job of the plug-in, through the example host window.</summary>
    public class JobTests
    {
        /// <summary>
        /// The RegionBase item must carry an icon. Clicking it must add exactly one region of this
        /// type, and with no source set its two entries are "#" placeholders.
        /// </summary>
        [Fact]
        public void InsertRegionFromTheControlsMenu()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            ToolStripMenuItem item = Sheet.Menu(window, "Controls", "RadioButtonList");
            Assert.NotNull(item.Image);

            item.PerformClick();

            RRegion region = Assert.IsType<RRegion>(Assert.Single(window.Regions));
            Assert.Equal(new[] { "#", "#" }, Sheet.Entries(region));
        }

        /// <summary>
        /// Only S (a sys) and M are offered as sources, in that order, and the number n is not. M's
        /// strings keep their quotes, and with the first entry chosen x is defined as the index 1,
        /// with no error.
        /// </summary>
        [Fact]
        public void EvaluationOffersMatricesAndDefinesTheIndex()
        {
            HostWindow window = Sheet.Window(Sheet.Colors + "\nS := sys(1, 2, 2, 1)\nn := 3");
            RRegion region = Sheet.Insert(window, "x", "M");

            Assert.Equal(new[] { "S", "M" }, region.AvailableItems);
            Assert.Equal(new[] { "\"red\"", "\"green\"", "\"blue\"" }, Sheet.Entries(region));
            Assert.Equal("x = 1", window.Values);
            Assert.Null(region.ErrorText);
        }

        /// <summary>
        /// T is a 2x2 matrix, since mat's last two operands are its rows and columns; its rows are
        /// ("a", 1) and ("b", 2). Row output with entry 2 chosen defines x as that row: a mat
        /// holding "b", 2, followed by its size 1, 2.
        /// </summary>
        [Fact]
        public void RowOutputDefinesTheChosenRow()
        {
            HostWindow window = Sheet.Window("T := mat(\"a\", 1, \"b\", 2, 2, 2)");
            RRegion region = Sheet.Insert(window, "x", "T");
            region.Output = RRegion.OutputChoiches.Row;
            region.SelectedIndex = 2;
            window.Evaluate();

            Assert.Equal("x = mat(\"b\", 2, 1, 2)", window.Values);
        }

        /// <summary>
        /// Element output reads OutputColumn, which is 2 by default, from the chosen row, so entry
        /// 2 gives T's element (2, 2) = 2. T has two columns, so column 3 must set the error text
        /// and leave x undefined, which makes Values empty.
        /// </summary>
        [Fact]
        public void ElementOutputDefinesTheElementOrShowsTheMissingColumn()
        {
            HostWindow window = Sheet.Window("T := mat(\"a\", 1, \"b\", 2, 2, 2)");
            RRegion region = Sheet.Insert(window, "x", "T");
            region.Output = RRegion.OutputChoiches.Element;
            region.SelectedIndex = 2;
            window.Evaluate();
            Assert.Equal("x = 2", window.Values);

            region.OutputColumn = 3;
            window.Evaluate();
            Assert.Equal("Column 3 not found.", region.ErrorText);
            Assert.Equal(string.Empty, window.Values);
        }

        /// <summary>
        /// F is a 4x1 list. In symbolic mode, 2/3 stays a fraction. An entry starting "S:" shows
        /// the text after that prefix, or "#" where nothing follows it. Other strings keep their
        /// quotes. Only numeric mode applies the number settings: 2/3 rounded to 2 places is 0.67,
        /// and the other entries stay as they were.
        /// </summary>
        [Fact]
        public void NumberSettingsFormatEntriesOnlyInNumericMode()
        {
            HostWindow window = Sheet.Window("F := mat(2/3, \"S:a+1\", \"text\", \"S:\", 4, 1)");
            RRegion region = Sheet.Insert(window, "x", "F");
            Assert.Equal(new[] { "2/3", "a+1", "\"text\"", "#" }, Sheet.Entries(region));

            region.NumOptimization = OptimizationType.Numeric;
            region.NumDecimalPlaces = 2;
            window.Evaluate();
            Assert.Equal(new[] { "0.67", "a+1", "\"text\"", "#" }, Sheet.Entries(region));
        }

        /// <summary>
        /// Paints the region with entry 2 chosen into a bitmap of its size. It then checks that
        /// horizontal layout trades height for width and that a 30-point font grows the region both
        /// ways, each time after UpdateSize.
        /// </summary>
        [Fact]
        public void PaintDrawsTheChosenEntryDotted()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            region.SelectedIndex = 2;
            region.PrePainter();
            using (Bitmap bitmap = new Bitmap(region.Size.Width, region.Size.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    region.OnPaint(new PaintEventOptions(new SMath.Drawing.Graphics(g), new Rectangle(Point.Empty, region.Size)));
                // Circles start 12 px in; rows of 30 px start 6 px down, the circle 8 px into its row.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(19, 6 + 8 + 7).ToArgb());
                // This is the same point 30 px lower, at y = 51, in the second circle. It must be
                // black as the chosen entry's dot, while the first circle's point stays white.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(19, 36 + 8 + 7).ToArgb());
            }

            Size vertical = region.Size;
            region.Layout = Orientation.Horizontal;
            region.UpdateSize();
            Assert.True(region.Size.Width > vertical.Width && region.Size.Height < vertical.Height);

            Size small = region.Size;
            region.TextFont = new SMath.Drawing.FontInfo(region.TextFont.Name, 30, FontStyle.Regular);
            region.UpdateSize();
            Assert.True(region.Size.Width > small.Width && region.Size.Height > small.Height);
        }

        /// <summary>
        /// A single click on entry 2 only chooses it and defines x = 2. A second click on it within
        /// the double-click time opens the settings, which are cancelled. Two clicks further apart
        /// than that time, plus 300 ms of margin, must open nothing.
        /// </summary>
        [Fact]
        public void ClickChoosesAndTwoQuickClicksOpenTheSettings()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");

            Assert.Null(Sheet.Dialog(() => window.AreaMouseDown(Sheet.Entry(2), MouseButtons.Left), f => { }, DialogResult.Cancel));
            Assert.Equal("x = 2", window.Values);

            Assert.NotNull(Sheet.Dialog(() => window.AreaMouseDown(Sheet.Entry(2), MouseButtons.Left), f => { }, DialogResult.Cancel));

            window.AreaMouseDown(Sheet.Entry(2), MouseButtons.Left);
            Thread.Sleep(SystemInformation.DoubleClickTime + 300);
            Assert.Null(Sheet.Dialog(() => window.AreaMouseDown(Sheet.Entry(2), MouseButtons.Left), f => { }, DialogResult.Cancel));
        }

        /// <summary>
        /// Two wheel steps of -120 move the choice from 1 to 3, but x stays 1 at once. Evaluation
        /// must wait until the wheel stops and then run exactly once, on the test's own thread.
        /// </summary>
        [Fact]
        public void WheelStepsTheChoiceAndEvaluatesOnceAfterItStops()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            int evaluations = 0, thread = 0;
            window.Worksheet.EvaluationRequested += delegate { evaluations++; thread = Thread.CurrentThread.ManagedThreadId; };

            Assert.True(window.AreaMouseWheel(Sheet.Entry(1), -120));
            Assert.True(window.AreaMouseWheel(Sheet.Entry(1), -120));
            Assert.Equal(3, region.SelectedIndex);
            Assert.Equal("x = 1", window.Values);

            // Polling with Application.DoEvents keeps this thread's message queue running, so that
            // a delayed evaluation can fire during the wait; 1200 ms bounds it.
            for (DateTime end = DateTime.Now.AddMilliseconds(1200); DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
            Assert.Equal(1, evaluations);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
            Assert.Equal("x = 3", window.Values);
        }

        /// <summary>
        /// '-' at entry 1 stays at 1, and three '+' from 1 stop at 3, M's last entry. Stepping
        /// therefore holds within 1..3 and defines x = 3.
        /// </summary>
        [Fact]
        public void PlusAndMinusStepTheChoiceWithinTheList()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");

            window.AreaKeyPress('-');
            Assert.Equal(1, region.SelectedIndex);
            window.AreaKeyPress('+');
            window.AreaKeyPress('+');
            window.AreaKeyPress('+');
            Assert.Equal(3, region.SelectedIndex);
            Assert.Equal("x = 3", window.Values);
        }

        [Fact]
        public void SettingsPreviewLiveAndCancelPutsEverySettingBack()
        {
            HostWindow window = Sheet.Window("T := mat(\"a\", 1, \"b\", 2, 2, 2)");
            RRegion region = Sheet.Insert(window, "x", "T");
            // The plug-in's context menu holds a single item, the settings.
            MenuButton settings = Assert.Single(new RadioButtonListRegion.Implementer().GetContextMenuItems(new MenuContext()));
            string preview = null;
            // Given a region of another type, the settings action opens no dialog.
            Assert.Null(Sheet.Dialog(() => settings.Action(new MenuButtonArgs(null, new MathRegion(null))), f => { }, DialogResult.OK));

            // Changes apply while the dialog is open, so the preview read inside it is x = "a",
            // T's element (1, 1).
            Sheet.Dialog(() => settings.Action(new MenuButtonArgs(null, region)), form =>
            {
                Sheet.Control<NumericUpDown>(form, "numericUpDown101").Value = 2;
                Sheet.Control<ComboBox>(form, "comboBox102").SelectedIndex = 2;
                Sheet.Control<NumericUpDown>(form, "numericUpDown102").Value = 1;
                Sheet.Control<ComboBox>(form, "comboBox201").SelectedIndex = 0;
                preview = window.Values;
            }, DialogResult.Cancel);

            // Cancel must put all four settings back (1, Default, 2, Vertical), restore x = 1 and
            // record no history step.
            Assert.Equal("x = \"a\"", preview);
            Assert.Equal(new object[] { 1, RRegion.OutputChoiches.Default, 2, Orientation.Vertical },
                new object[] { region.InputColumn, region.Output, region.OutputColumn, region.Layout });
            Assert.Equal("x = 1", window.Values);
            Assert.Empty(window.Worksheet.History.Steps);

            // OK keeps the change: index 0 of comboBox201 is horizontal layout. One history step
            // named "Control's Settings" is recorded.
            Sheet.Dialog(() => settings.Action(new MenuButtonArgs(null, region)),
                form => Sheet.Control<ComboBox>(form, "comboBox201").SelectedIndex = 0, DialogResult.OK);
            Assert.Equal(Orientation.Horizontal, region.Layout);
            Assert.Equal(new[] { "Control's Settings" }, window.Worksheet.History.Steps);
        }

        /// <summary>
        /// Saves a region with entry 3, Element output, 4 decimal places and a bold 12-point font
        /// to a temporary file.
        /// </summary>
        [Fact]
        public void SaveAndOpenBringBackSettingsChoiceAndList()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            region.SelectedIndex = 3;
            region.Output = RRegion.OutputChoiches.Element;
            region.NumDecimalPlaces = 4;
            region.TextFont = new SMath.Drawing.FontInfo(region.TextFont.Name, 12, SMath.Drawing.FontfaceStyle.Bold);
            string path = Path.GetTempFileName();
            window.Save(path);

            // The file is opened into a window with no definitions, so anything found after
            // opening came from the file.
            HostWindow opened = Sheet.Window(string.Empty);
            opened.Open(path);
            File.Delete(path);

            RRegion copy = Assert.IsType<RRegion>(Assert.Single(opened.Regions));
            // The worksheet's definitions text must come back exactly, along with the entries, the
            // choice and every saved setting.
            Assert.Equal(Sheet.Colors, opened.Definitions.Text);
            Assert.Equal(Sheet.Entries(region), Sheet.Entries(copy));
            Assert.Equal(new object[] { "M", 3, RRegion.OutputChoiches.Element, 4, 12f, FontStyle.Bold },
                new object[] { copy.SelectedItemName, copy.SelectedIndex, copy.Output, copy.NumDecimalPlaces, copy.TextFont.Size, copy.TextFont.Style });
            // Element output reads column 2 by default, and the expected error shows that M has no
            // column 2.
            opened.Evaluate();
            Assert.Equal("Column 2 not found.", copy.ErrorText);
        }

        /// <summary>
        /// Duplicates an evaluated region, with entry 2 chosen and horizontal layout, through the
        /// Region menu.
        /// </summary>
        [Fact]
        public void DuplicateCopiesTheRegionThatThenEvaluatesOnItsOwn()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            region.SelectedIndex = 2;
            region.Layout = Orientation.Horizontal;
            window.Evaluate();
            // Automatic recalculation is turned off before duplicating, so the copy stays
            // unevaluated for the paint and settings checks below.
            GlobalProfile.IsAutoReCalc = false;

            Sheet.Menu(window, "Region", "Duplicate region").PerformClick();

            RRegion copy = (RRegion)window.Regions[1];
            Assert.Equal(Sheet.Entries(region), Sheet.Entries(copy));
            Assert.Equal(new object[] { "M", 2, Orientation.Horizontal }, new object[] { copy.SelectedItemName, copy.SelectedIndex, copy.Layout });
            // The window paints the copy before any evaluation.
            Panel area = window.Controls.OfType<Panel>().Single();
            using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
                area.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
            // Its settings open before any evaluation too, and offer the original's sources.
            MenuButton settings = Assert.Single(new RadioButtonListRegion.Implementer().GetContextMenuItems(new MenuContext()));
            object[] offered = null;
            Sheet.Dialog(() => settings.Action(new MenuButtonArgs(null, copy)),
                form => offered = Sheet.Control<ComboBox>(form, "comboBox101").Items.Cast<object>().ToArray(), DialogResult.Cancel);
            // The copy's settings list only M, the source it took from the original.
            Assert.Equal(new object[] { "M" }, offered);
            // After entry 3 is chosen in the copy, evaluation gives two definitions, x = 2 from
            // the original and x = 3 from the copy, so the copy keeps its own choice.
            copy.SelectedIndex = 3;
            window.Evaluate();
            Assert.Equal("x = 2    x = 3", window.Values);
        }

        /// <summary>
        /// Inserts two regions on M, the second with no variable name, then opens the viewer.
        /// </summary>
        [Fact]
        public void ViewerShowsOneRadioButtonPerEntry()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            Sheet.Insert(window, string.Empty, "M");

            using (Form viewer = window.ShowViewer())
            {
                // The viewer holds one flow panel with a panel for each region, in worksheet
                // order.
                Panel[] panels = viewer.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Panel>().ToArray();
                GroupBox box = panels[0].Controls.OfType<GroupBox>().Single();
                RadioButton[] buttons = box.Controls[0].Controls.OfType<RadioButton>().ToArray();
                // The group box is titled with the variable name, and each button shows an entry's
                // text without its quotes.
                Assert.Equal("x", box.Text);
                Assert.Equal(new[] { "red", "green", "blue" }, buttons.Select(b => b.Text));
                // The region with no variable name gets an empty panel.
                Assert.Empty(panels[1].Controls);
                // Emptied to no size; Mono keeps a control at least 1x1.
                Assert.True(panels[1].Width <= 1 && panels[1].Height <= 1);

                // Checking the third button chooses entry 3, and the viewer's single label shows
                // the resulting definition.
                buttons[2].Checked = true;
                Assert.Equal("x = 3", viewer.Controls.OfType<Label>().Single().Text);
            }

            // With ShowDescription on, the description text replaces the variable name as the
            // group box title.
            region.ShowDescription = true;
            region.DescriptionText = "Colour";
            using (Form viewer = window.ShowViewer())
                Assert.Equal("Colour", viewer.Controls[0].Controls[0].Controls.OfType<GroupBox>().Single().Text);
        }
    }
}
