/*
 * Tests for the radio button list region, driven through the example host window and the Sheet
 * helpers, and for its canvas on its own. Each test builds a window from definition text, inserts
 * a region bound to a source, and then changes the definitions, the region's properties, the menu
 * or the settings form. After each change it reads back the region's entries, its selection and
 * error text, or the window's Values line. GlobalProfile.IsAutoReCalc is process-wide.
 * Sheet.Window sets it on for each test, and the test that turns it off restores it in a finally
 * block.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExampleHost;
using RadioButtonListRegion;
using SMath.Controls;
using SMath.Manager;
using SMath.Math;
using Xunit;
using RRegion = RadioButtonListRegion.RadioButtonListRegion;

namespace Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void NameErrors()
        {
            // Sheet.Insert types no characters for an empty name, so the region is left with no
            // name.
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, string.Empty, "M");
            // The missing name is reported as Incomplete, yet the next assert shows the entries
            // are still read from M.
            Assert.Equal(Errors.Incomplete, region.ErrorText);
            Assert.Equal(new[] { "\"red\"", "\"green\"", "\"blue\"" }, Sheet.Entries(region));

            // The only name typed is the digit 2, and the test expects that to give
            // CouldNotSolveComputation instead of Incomplete.
            window.AreaKeyPress('2');
            Assert.Equal(Errors.CouldNotSolveComputation, region.ErrorText);

            // The region's terms are replaced with the string literal "s". After evaluation the
            // same error is reported and no assignment reaches the Values line.
            region.Terms = TermsConverter.ToTerms("\"s\"");
            window.Evaluate();
            Assert.Equal(Errors.CouldNotSolveComputation, region.ErrorText);
            Assert.Equal(string.Empty, window.Values);
        }

        [Fact]
        public void InputColumnPastTheWidthFallsBackToTheFirst()
        {
            // The asserts show that column 1 of T holds "a", "b" and column 2 holds 1, 2.
            HostWindow window = Sheet.Window("T := mat(\"a\", 1, \"b\", 2, 2, 2)");
            RRegion region = Sheet.Insert(window, "x", "T");
            region.InputColumn = 2;
            window.Evaluate();
            Assert.Equal(new[] { "1", "2" }, Sheet.Entries(region));

            // Column 3 is past T's width of 2, so the entries are expected to come from column 1
            // again.
            region.InputColumn = 3;
            window.Evaluate();
            Assert.Equal(new[] { "\"a\"", "\"b\"" }, Sheet.Entries(region));
        }

        [Fact]
        public void ChoiceStaysUntilTheListChangesLengthAndALostSourceEmptiesIt()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            // This picks the last of the three colours.
            region.SelectedIndex = 3;
            // A new list of the same length keeps index 3.
            window.Definitions.Text = "M := mat(\"a\", \"b\", \"c\", 3, 1)";
            Assert.Equal(3, region.SelectedIndex);

            // A list that grows from 3 to 4 entries resets the choice to 1.
            window.Definitions.Text = "M := mat(\"a\", \"b\", \"c\", \"d\", 4, 1)";
            Assert.Equal(1, region.SelectedIndex);

            // With M gone, only N is offered. The old entries turn into two "#" entries, not N's
            // values.
            window.Definitions.Text = "N := mat(1, 2, 2, 1)";
            Assert.Equal(new[] { "N" }, region.AvailableItems);
            Assert.Equal(new[] { "#", "#" }, Sheet.Entries(region));
        }

        [Fact]
        public void SystemSourceIsReadLikeAMatrix()
        {
            HostWindow window = Sheet.Window("S := sys(\"p\", \"q\", 2, 1)");
            RRegion region = Sheet.Insert(window, "x", "S");
            // With Row output, the chosen index picks a whole row of the 2×1 system. Choosing 2
            // yields the 1×1 matrix holding "q".
            region.Output = RRegion.OutputChoiches.Row;
            region.SelectedIndex = 2;
            window.Evaluate();

            Assert.Equal(new[] { "\"p\"", "\"q\"" }, Sheet.Entries(region));
            Assert.Equal("x = mat(\"q\", 1, 1)", window.Values);
        }

        [Fact]
        public void SignificantFiguresOverrideDecimalPlacesOnlyWhenSet()
        {
            HostWindow window = Sheet.Window("F := mat(0.012345, 1234.5, 0, 3, 1)");
            RRegion region = Sheet.Insert(window, "x", "F");
            // Worked numbers with two places and two significant figures: 0.012345 shows as 0.012
            // while the override is on, and as 0.01 once it is off. 1234.5 shows as 1200 and 0 as
            // 0 in both runs.
            region.NumOptimization = OptimizationType.Numeric;
            region.NumDecimalPlaces = 2;
            // Setting the significant figures must leave NumOverrideDP on, because the first
            // assert expects the significant-figure form.
            region.NumSignificantFigures = 2;
            window.Evaluate();
            Assert.Equal(new[] { "0.012", "1200", "0" }, Sheet.Entries(region));

            region.NumOverrideDP = false;
            window.Evaluate();
            Assert.Equal(new[] { "0.01", "1200", "0" }, Sheet.Entries(region));
        }

        [Fact]
        public void WithoutAutomaticRecalculationAChoiceWaitsForCalculateNow()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            // Clicking Automatic turns automatic recalculation off. The finally block turns it
            // back on, because the flag is global.
            Sheet.Menu(window, "Calculate", "Automatic").PerformClick();
            try
            {
                // The '+' key moves the choice from 1 to 2 at once. The output keeps x = 1 until
                // Calculate now is clicked.
                window.AreaKeyPress('+');
                Assert.Equal(2, region.SelectedIndex);
                Assert.Equal("x = 1", window.Values);

                Sheet.Menu(window, "Calculate", "Calculate now").PerformClick();
                Assert.Equal("x = 2", window.Values);
            }
            finally
            {
                GlobalProfile.IsAutoReCalc = true;
            }
        }

        [Fact]
        public void WheelIsNotReversedInHorizontalLayout()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            region.Layout = Orientation.Horizontal;

            // A wheel delta of +120 moves to the next entry and -120 moves back, with no reversal
            // in horizontal layout.
            region.UpdateOnMouseWheel(120);
            Assert.Equal(2, region.SelectedIndex);
            region.UpdateOnMouseWheel(-120);
            Assert.Equal(1, region.SelectedIndex);
        }

        [Fact]
        public void SplitEveryFollowsDefaultSplitCappedByTheList()
        {
            HostWindow window = Sheet.Window("M := mat(1, 2, 3, 4, 5, 5, 1)");
            RRegion region = Sheet.Insert(window, "x", "M");
            // No DefaultSplit is set here, and five entries give a split of 5.
            Assert.Equal(5, region.SplitEvery);

            // After setting DefaultSplit to 2, the three-entry list redefined next splits every 2.
            region.DefaultSplit = 2;
            window.Definitions.Text = "M := mat(1, 2, 3, 3, 1)";
            Assert.Equal(2, region.SplitEvery);
        }

        /// <summary>
        /// Builds a canvas with count identical string entries. Split and layout must be set before
        /// CalculateCellsSizes, because the sizes read both.
        /// </summary>
        static RadioButtonListCanvas Canvas(int count, int split, Orientation layout)
        {
            RadioButtonListCanvas canvas = new RadioButtonListCanvas(new SessionProfile());
            canvas.ListValues = Enumerable.Range(1, count).Select(k => TermsConverter.ToTerms("\"entry\"")).ToList();
            canvas.SplitEvery = split;
            canvas.Layout = layout;
            canvas.CalculateCellsSizes();
            return canvas;
        }

        [Fact]
        public void CellSizesFollowTheLayoutAndSplit()
        {
            // Five entries split every 2 in horizontal layout fill rows of two, giving 2 columns
            // and ceil(5/2) = 3 rows. The width adds 10 plus 40 per column, the height adds 12,
            // and each row is 30 high.
            RadioButtonListCanvas horizontal = Canvas(5, 2, Orientation.Horizontal);
            Assert.Equal(new[] { 2, 3 }, new[] { horizontal.ColsWidth.Length, horizontal.RowsHeight.Length });
            Assert.Equal(10 + horizontal.ColsWidth.Sum() + 2 * 40, horizontal.ControlSize.Width);
            Assert.Equal(12 + horizontal.RowsHeight.Sum(), horizontal.ControlSize.Height);
            Assert.Equal(30, horizontal.RowsHeight[0]);

            RadioButtonListCanvas vertical = Canvas(5, 2, Orientation.Vertical);
            // In vertical layout the split counts entries down a column, which gives 3 columns of
            // 2.
            Assert.Equal(new[] { 3, 2 }, new[] { vertical.ColsWidth.Length, vertical.RowsHeight.Length });
        }

        [Fact]
        public void HoverIndexCountsAlongTheLayout()
        {
            RadioButtonListCanvas horizontal = Canvas(3, 2, Orientation.Horizontal);
            // The x coordinate passes the 6 offset, the first column's width and its 40 extra,
            // then goes 5 further into column 2. The y coordinate goes 5 into row 2, past the 6
            // offset and the first 30-high row.
            PointF secondColumn = new PointF(6 + horizontal.ColsWidth[0] + 40 + 5, 10);
            PointF secondRow = new PointF(10, 6 + 30 + 5);
            horizontal.CheckHover(new MouseEventOptions(secondColumn));
            Assert.Equal(2, horizontal.MouseOverIndex);
            // Row 2, column 2 would be entry 4 of 3. The test expects MouseOverIndex to still read
            // 2 there.
            horizontal.CheckHover(new MouseEventOptions(new PointF(secondColumn.X, secondRow.Y)));
            Assert.Equal(2, horizontal.MouseOverIndex);
            // A point left of the canvas gives 0.
            horizontal.CheckHover(new MouseEventOptions(new PointF(-5, 10)));
            Assert.Equal(0, horizontal.MouseOverIndex);

            RadioButtonListCanvas vertical = Canvas(3, 2, Orientation.Vertical);
            // In vertical layout, column 1 holds entries 1 and 2, so row 2 of it is entry 2, and
            // column 2 starts at entry 3.
            vertical.CheckHover(new MouseEventOptions(secondRow));
            Assert.Equal(2, vertical.MouseOverIndex);
            vertical.CheckHover(new MouseEventOptions(new PointF(6 + vertical.ColsWidth[0] + 40 + 5, 10)));
            Assert.Equal(3, vertical.MouseOverIndex);
        }

        [Fact]
        public void OlderFileWithoutInputColumnOpensWithTheDefaults()
        {
            // Writes a file in the older form, which has no input column, output or number
            // attributes. The file is deleted once Open has returned.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, @"<worksheet>
  <definitions>M := mat(1, 2, 2, 1)</definitions>
  <radiobuttonlist input=""M"" selected=""2"" layout=""Horizontal"" split=""0"">
    <ul>
      <li>1</li>
      <li>2</li>
    </ul>
    <name>x</name>
  </radiobuttonlist>
</worksheet>");
            HostWindow window = Sheet.Window(string.Empty);
            window.Open(path);
            File.Delete(path);

            RRegion region = (RRegion)window.Regions.Single();
            Assert.Equal(new[] { "1", "2" }, Sheet.Entries(region));
            // The missing attributes are expected to take these defaults. Split 0 comes out as 2,
            // the length of the list.
            Assert.Equal(new object[] { 2, Orientation.Horizontal, 2, 1, RRegion.OutputChoiches.Default, 2, 15, OptimizationType.Symbolic },
                new object[] { region.SelectedIndex, region.Layout, region.SplitEvery, region.InputColumn, region.Output, region.OutputColumn, region.NumDecimalPlaces, region.NumOptimization });
            window.Evaluate();
            Assert.Equal("x = 2", window.Values);
        }

        [Fact]
        public void SettingsFormEnablesNumberSettingsOnlyForNumericAndCapsTheSplit()
        {
            HostWindow window = Sheet.Window(Sheet.Colors);
            RRegion region = Sheet.Insert(window, "x", "M");
            // The form writes to the region as its controls change, before it is closed.
            using (FormSettings form = new FormSettings(region))
            {
                // The decimal places box stays disabled until the optimization combo box is set to
                // index 1, Numeric.
                NumericUpDown places = Sheet.Control<NumericUpDown>(form, "numericUpDown301");
                Assert.False(places.Enabled);
                Sheet.Control<ComboBox>(form, "comboBox301").SelectedIndex = 1;
                Assert.True(places.Enabled);
                Assert.Equal(OptimizationType.Numeric, region.NumOptimization);

                // A split of 10 on the three colours is capped at 3.
                Sheet.Control<NumericUpDown>(form, "numericUpDown201").Value = 10;
                Assert.Equal(3, region.SplitEvery);
            }
        }
    }
}
