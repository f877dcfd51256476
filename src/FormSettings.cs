/*
 * Every control edits the region it was opened for directly: each change handler writes its value
 * onto RegionPreview and then either asks for a re-evaluation (data and number settings) or only
 * recalculates the region's size (layout, split and font). The constructor loads every control
 * from the region and enables the number-format controls only for the "Numeric + Symbolic" choice.
 * Because the handlers are attached in InitializeComponent, the constructor's assignments can run
 * them, which writes the values back and may request evaluation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using SMath.Controls;
using SMath.Drawing;
using SMath.Manager;

namespace RadioButtonListRegion
{
    public partial class FormSettings : Form
    {

        /* --- ATTRIBUTES --- */
        #region [ ATTRIBUTES ]

        public RadioButtonListRegion
            RegionPreview, RegionBackup;
        #endregion



        /* --- FUNCTIONS --- */
        #region [ FUNCTIONS ]

        public FormSettings(RadioButtonListRegion region)
        {
            // Must come first, since it creates the controls and wires their handlers.
            InitializeComponent();
            RegionPreview = region;
            // The clone is taken before any control is set, so it holds the region's state from
            // before handlers fired by the assignments below could change it.
            RegionBackup  = (RadioButtonListRegion)region.Clone();
            // The items must be in the list before SelectedItem can match the region's current
            // name.
            comboBox101.Items.AddRange(region.AvailableItems.ToArray());
            comboBox101.SelectedItem = region.SelectedItemName;
            // The combo index equals the enum's underlying value, so the item order in the
            // designer must match the enum's order.
            comboBox102.SelectedIndex = (int)region.Output;
            numericUpDown101.Value = region.InputColumn;
            numericUpDown102.Value = region.OutputColumn;
            // The second column field and its label are shown only for the Element output choice,
            // the same rule ComboBox102SelectedIndexChanged applies.
            numericUpDown102.Visible = region.Output == RadioButtonListRegion.OutputChoiches.Element;
            label104.Visible = region.Output == RadioButtonListRegion.OutputChoiches.Element;
            comboBox201.SelectedIndex = (int)region.Layout;
            numericUpDown201.Value = region.DefaultSplit;
            // Any optimization other than Symbolic maps to index 1.
            comboBox301.SelectedIndex = region.NumOptimization == OptimizationType.Symbolic ? 0 : 1;
            comboBox302.SelectedIndex = (int)region.NumFractions;
            numericUpDown301.Value = region.NumDecimalPlaces;
            numericUpDown302.Value = region.NumExponentialThreshold;
            numericUpDown303.Value = region.NumSignificantFigures;
            checkBox301.Checked = region.NumTrailingZeros;
            checkBox302.Checked = region.NumOverrideDP;
            // Same rule as in ComboBox301SelectedIndexChanged: number formatting is editable only
            // with index 1.
            bool set = comboBox301.SelectedIndex == 1;
            numericUpDown301.Enabled = set;
            numericUpDown302.Enabled = set;
            numericUpDown303.Enabled = set;
            comboBox302.Enabled = set;
            checkBox301.Enabled = set;
            checkBox302.Enabled = set;
        }

        void ComboBox101SelectedIndexChanged(object sender, EventArgs e)
        {
            RegionPreview.SelectedItemName = comboBox101.SelectedItem.ToString();
            RequestForEvaluation();
        }

        void NumericUpDown101ValueChanged(object sender, EventArgs e)
        {
            // The designer sets the minimum to 1, so the column never drops below 1.
            RegionPreview.InputColumn = (int)numericUpDown101.Value;
            RequestForEvaluation();
        }

        void ComboBox102SelectedIndexChanged(object sender, EventArgs e)
        {
            RegionPreview.Output = (RadioButtonListRegion.OutputChoiches)comboBox102.SelectedIndex;
            numericUpDown102.Visible = RegionPreview.Output == RadioButtonListRegion.OutputChoiches.Element;
            label104.Visible = numericUpDown102.Visible;
            RequestForEvaluation();
        }

        void NumericUpDown102ValueChanged(object sender, EventArgs e)
        {
            RegionPreview.OutputColumn = (int)numericUpDown102.Value;
            RequestForEvaluation();
        }

        void ComboBox201SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Horizontal and 1 is Vertical, matching the Orientation values. Only the
            // size is recalculated, with no evaluation.
            RegionPreview.Layout = (Orientation)comboBox201.SelectedIndex;
            RegionPreview.UpdateSize();
        }

        void NumericUpDown201ValueChanged(object sender, EventArgs e)
        {
            RegionPreview.DefaultSplit = (int)numericUpDown201.Value;
            // 0 means no split, so one run holds all values, and larger requests are capped at the
            // count. With 5 values: 0 gives 5, 3 gives 3, 8 gives 5.
            RegionPreview.SplitEvery = RegionPreview.DefaultSplit == 0 ? RegionPreview.ListValues.Count : Math.Min(RegionPreview.DefaultSplit, RegionPreview.ListValues.Count);
            RegionPreview.UpdateSize();
        }

        void Button201Click(object sender, EventArgs e)
        {
            // Both the dialog and the temporary Font built from the region's FontInfo are disposed
            // on leaving the block. The chosen font is copied into a new FontInfo before that
            // happens.
            using (FontDialog fd = new FontDialog())
            using (Font font = new Font(RegionPreview.TextFont.Name, RegionPreview.TextFont.Size, RegionPreview.TextFont.Style))
            {
                fd.FontMustExist = true;
                fd.Font = font;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    RegionPreview.TextFont = new FontInfo(fd.Font.Name, fd.Font.Size, fd.Font.Style);
                    RegionPreview.UpdateSize();
                }
            }
        }

        void ComboBox301SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects Symbolic and any other index selects Numeric.
            RegionPreview.NumOptimization = comboBox301.SelectedIndex == 0 ? OptimizationType.Symbolic : OptimizationType.Numeric;
            bool set = comboBox301.SelectedIndex == 1;
            numericUpDown301.Enabled = set;
            numericUpDown302.Enabled = set;
            numericUpDown303.Enabled = set;
            comboBox302.Enabled = set;
            checkBox301.Enabled = set;
            checkBox302.Enabled = set;
            RequestForEvaluation();
        }

        void ComboBox302SelectedIndexChanged(object sender, EventArgs e)
        {
            RegionPreview.NumFractions = (FractionsType)comboBox302.SelectedIndex;
            RequestForEvaluation();
        }

        void CheckBox301CheckedChanged(object sender, EventArgs e)
        {
            RegionPreview.NumTrailingZeros = checkBox301.Checked;
            RequestForEvaluation();
        }

        void CheckBox302CheckedChanged(object sender, EventArgs e)
        {
            RegionPreview.NumOverrideDP = checkBox302.Checked;
            RequestForEvaluation();
        }

        void NumericUpDown301ValueChanged(object sender, EventArgs e)
        {
            RegionPreview.NumDecimalPlaces = (int)numericUpDown301.Value;
            RequestForEvaluation();
        }

        void NumericUpDown302ValueChanged(object sender, EventArgs e)
        {
            RegionPreview.NumExponentialThreshold = (int)numericUpDown302.Value;
            RequestForEvaluation();
        }

        void NumericUpDown303ValueChanged(object sender, EventArgs e)
        {
            RegionPreview.NumSignificantFigures = (int)numericUpDown303.Value;
            RequestForEvaluation();
        }

        void RequestForEvaluation()
        {
            // Each evaluation runs inside a transaction from the parent's History, which is
            // disposed as soon as the call returns.
            using(RegionPreview.Parent.History.CreateTransaction(false))
                RegionPreview.CallEvaluation();
        }
        #endregion
    }
}
