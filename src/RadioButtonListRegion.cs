/*
 * Shows the rows of a matrix or system variable as a list of radio options, and assigns a value
 * based on the chosen option to the variable named by the region's single term. On each evaluation
 * it scans the store for matrix and system definitions. It loads the selected one into ListValues
 * through SetData, then defines the target variable as the selected index, the selected row, or
 * one element of that row, depending on Output. Clicks, the mouse wheel and the + and - keys
 * change SelectedIndex and request re-evaluation, with wheel steps debounced by a 500 ms timer.
 * Settings persist as XML attributes plus a ul/li item list, and CreateControlContent builds a
 * WinForms group box of RadioButtons for viewer output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using SMath.Controls;
using SMath.Drawing;

namespace RadioButtonListRegion
{
  /// <summary>
  /// The properties from AvailableItems through TextFont read and write the canvas directly, so
  /// that state lives in canv; the remaining settings are stored on the region itself.
  /// </summary>
  public class RadioButtonListRegion : RegionHolder<RadioButtonListCanvas>, IRegionForViewer
  {
    /// <summary>
    /// Names of matrix or system variables found by GetPossibleItemsList; the list is rebuilt on
    /// every evaluation.
    /// </summary>
    public List<string> AvailableItems
    {
      get { return canv.AvailableItems;}
      set { canv.AvailableItems = value; }
    }

    /// <summary>
    /// Variable whose values fill the list; if it is empty or not in AvailableItems, evaluation
    /// clears the canvas data.
    /// </summary>
    public string SelectedItemName
    {
      get { return canv.SelectedItemName; }
      set { canv.SelectedItemName = value; }
    }

    /// <summary>
    /// One term array per list entry, filled by SetData from the input column of each matrix row or
    /// read from the li elements of the XML.
    /// </summary>
    public List<Term[]> ListValues
    {
      get { return canv.ListValues; }
      set { canv.ListValues = value; }
    }

    /// <summary>
    /// 1-based: radio buttons are tagged i + 1, and SetData resets it to 1. It is passed unchanged
    /// as the row argument of el and row.
    /// </summary>
    public int SelectedIndex
    {
      get { return canv.SelectedIndex; }
      set { canv.SelectedIndex = value; }
    }

    public Orientation Layout
    {
      get { return canv.Layout; }
      set { canv.Layout = value; }
    }

    /// <summary>
    /// Zero means all items go in one line; otherwise it is capped at the item count to give
    /// SplitEvery, so DefaultSplit 3 with 7 items gives 3.
    /// </summary>
    public int DefaultSplit
    {
      get { return canv.DefaultSplit; }
      set { canv.DefaultSplit = value; }
    }

    /// <summary>
    /// Items per row in horizontal layout, or per column in vertical layout, when
    /// CreateControlContent builds the grid.
    /// </summary>
    public int SplitEvery
    {
      get { return canv.SplitEvery; }
      set { canv.SplitEvery = value; }
    }

    public FontInfo TextFont
    {
      get { return canv.TextFont; }
      set { canv.TextFont = value; }
    }

    /// <summary>
    /// 1-based matrix column read into the list; SetData falls back to the first column when this
    /// exceeds the column count.
    /// </summary>
    public int InputColumn { get; set; }

    public OutputChoiches Output { get; set; }

    /// <summary>
    /// 1-based column passed to el when Output is Element.
    /// </summary>
    public int OutputColumn { get; set; }

    /// <summary>
    /// The Num settings are applied in SetData only when NumOptimization is not Symbolic.
    /// </summary>
    public int NumDecimalPlaces { get; set; }

    public int NumExponentialThreshold { get; set; }

    public int NumSignificantFigures { get; set; }

    public bool NumTrailingZeros { get; set; }

    public bool NumOverrideDP { get; set; }

    public OptimizationType NumOptimization { get; set; }

    public FractionsType NumFractions { get; set; }

    /// <summary>
    /// Restarted on every wheel step, so it ticks only after 500 ms without scrolling, and only
    /// then is evaluation requested.
    /// </summary>
    private System.Windows.Forms.Timer MouseWheelRestore = new System.Windows.Forms.Timer { Interval = 500 };
    /// <summary>
    /// One-shot timer of the system double-click time; a second click while it is still enabled
    /// counts as a double click and opens the settings.
    /// </summary>
    private System.Timers.Timer dblclick = new System.Timers.Timer(SystemInformation.DoubleClickTime) { AutoReset = false };
    /// <summary>
    /// Group box and table are fields so that later UpdateLayout calls can reach the controls built
    /// by CreateControlContent.
    /// </summary>
    private GroupBox gb = new GroupBox();
    private TableLayoutPanel tlp = new TableLayoutPanel();

    public RadioButtonListRegion(SessionProfile sessionProfile)
      : base(sessionProfile)
    {
      DescriptionLocation = ElementPosition.SW;
      FixedLayout = true;

      // Defaults: read the first column, output the index, use the second column for Element
      // output, and format numbers symbolically.
      InputColumn = 1;
      Output = OutputChoiches.Default;
      OutputColumn = 2;
      NumDecimalPlaces = 15;
      NumExponentialThreshold = 15;
      NumFractions = FractionsType.None;
      NumOptimization = OptimizationType.Symbolic;
      NumOverrideDP = true;
      NumSignificantFigures = 0;
      NumTrailingZeros = false;

      // Each instance creates its own timer, so both constructors must attach the tick handler.
      MouseWheelRestore.Tick += new EventHandler(UpdateOnMouseWheelStop);
    }

    /// <summary>
    /// Copies only the settings held on the region; the canvas-backed properties are not assigned
    /// here.
    /// </summary>
    public RadioButtonListRegion(RadioButtonListRegion region)
      : base(region)
    {
      InputColumn = region.InputColumn;
      Output = region.Output;
      OutputColumn = region.OutputColumn;
      NumDecimalPlaces = region.NumDecimalPlaces;
      NumExponentialThreshold = region.NumExponentialThreshold;
      NumFractions = region.NumFractions;
      NumOptimization = region.NumOptimization;
      NumOverrideDP = region.NumOverrideDP;
      NumSignificantFigures = region.NumSignificantFigures;
      NumTrailingZeros = region.NumTrailingZeros;

      MouseWheelRestore.Tick += new EventHandler(UpdateOnMouseWheelStop);
    }

    public override RegionBase Clone()
    {
      return new RadioButtonListRegion(this);
    }

    public override void OnEvaluation(Store store)
    {
      // Index of the first argument-less "#" placeholder term, or -1 when the expression is
      // complete.
      int error = -1;
      for (int i = 0; i < Terms.Length; i++)
      {
        if (Terms[i].ArgsCount== 0 && Terms[i].Text == "#")
        {
          error = i;
          break;
        }
      }

      // The list is refreshed before the target is validated, so the options still display when
      // the target expression is invalid.
      GetPossibleItemsList(store);
      UpdateFromList(AvailableItems, store);
      UpdateSize();

      // An incomplete expression is reported first. Otherwise the target must be exactly one
      // symbol term that neither starts with a quote nor begins with a digit.
      if (error != -1)
      {
        ShowError(new GeneralException(Errors.Incomplete), Terms[error]);
      }
      else if (Terms.Length == 1 && Terms[0].Type == TermType.Symbol &&
        !Terms[0].Text.StartsWith("\"")&&!char.IsDigit(Terms[0].Text[0]))
      {
        if (Output == OutputChoiches.Element)
        {
          try
          {
            // Evaluates el(variable, SelectedIndex, OutputColumn); for example, index 2 and column
            // 3 give el(M, 2, 3). Any failure is reported as a missing column.
            Term[] element = Computation.SymbolicCalculation(
              new Term[] {
              new Term(SelectedItemName, TermType.Symbol, 0),
              new Term(SelectedIndex.ToString(), TermType.Symbol, 0),
              new Term(OutputColumn.ToString(), TermType.Symbol, 0),
              new Term(Functions.El, TermType.Function, 3)
            }, ref store);

            // An empty argument array defines a plain variable rather than a function.
            store.AddDefinition(Terms[0].Text, element, new Term[0]);
          }
          catch
          {
            ShowError(new Exception(string.Format("Column {0} not found.", OutputColumn)), Term.Empty);
          }
        }
        else if (Output == OutputChoiches.Row)
        {
          // Evaluates row(variable, SelectedIndex); unlike the Element branch, there is no catch
          // here.
          Term[] row = Computation.SymbolicCalculation(
            new Term[] {
              new Term(SelectedItemName, TermType.Symbol, 0),
              new Term(SelectedIndex.ToString(), TermType.Symbol, 0),
              new Term(Functions.Row, TermType.Function, 2)
            }, ref store);

          store.AddDefinition(Terms[0].Text, row, new Term[0]);
        }
        else
        {
          // Default output: the variable simply receives the 1-based selected index.
          store.AddDefinition(Terms[0].Text,
                      new Term[] { new Term(SelectedIndex.ToString(), TermType.Symbol, 0) },
                      new Term[0]);

        }
      }
      else
      {
        ShowError(new GeneralException(Errors.CouldNotSolveComputation), Term.Empty);
      }

      // Refreshes the group box caption in case the description or target name changed.
      UpdateLayout();
    }

    public override void OnPaint(PaintEventOptions e)
    {
      // The canvas needs focus and colour before the base class paints it.
      canv.IsFocused = Focused;
      canv.TextColor = TextColor;
      base.OnPaint(e);

      // Draws a small black square at the top-right corner when the region is not evaluable.
      if (!Evaluable) e.Graphics.FillRectangle(ColorBrushes.Black, e.ClipRectangle.Right - 4, e.ClipRectangle.Y - 2, 6, 6);
    }

    public override void OnMouseDown(MouseEventOptions e)
    {
      // CheckHover updates MouseOverIndex; a value above zero means the pointer is over an item,
      // and clicking the already selected item triggers no evaluation.
      canv.CheckHover(e);

      if (canv.MouseOverIndex > 0 && SelectedIndex != canv.MouseOverIndex)
      {
        SelectedIndex = canv.MouseOverIndex;
        CallEvaluation();
      }

      // Double-click detection covers the canvas area offset by one pixel and is ignored while the
      // worksheet is being edited.
      Rectangle cell = new Rectangle(new Point(1, 1), canv.Size);
      if (Parent.Status != WorksheetEditStatus.Editing)
      {
        if (cell.Contains((int)e.Location.X, (int)e.Location.Y))
        {
          if (!dblclick.Enabled)
          {
            // The first click arms the one-shot timer; a second click before it elapses disarms it
            // and opens the dialog.
            dblclick.Enabled = true;
          }
          else
          {
            dblclick.Enabled = false;
            SettingsDialog();
          }
        }
      }

      base.OnMouseDown(e);
    }

    public override void OnMouseUp(MouseEventOptions e)
    {
      base.OnMouseUp(e);
      Invalidate();
    }

    public override bool OnMouseWheel(MouseEventOptions e, int delta)
    {
      // The wheel is consumed only when the region is focused; otherwise the worksheet handles
      // scrolling.
      if (Focused)
      {
        UpdateOnMouseWheel(delta);
        return true;
      }
      else
        return base.OnMouseWheel(e, delta);
    }

    public override void OnKeyPress(KeyPressEventOptions e)
    {
      base.OnKeyPress(e);

      // Keys are ignored while the description editor has focus.
      if (!ShowDescription || !Description.Focused)
      {
        int prevIndex = canv.SelectedIndex;

        if (e.KeyChar == '-')
        {
          canv.SelectedIndex--;
          canv.UpdateSelectedIndex();
          e.Handled = true;
        }
        else if (e.KeyChar == '+')
        {
          canv.SelectedIndex++;
          canv.UpdateSelectedIndex();
          e.Handled = true;
        }

        // Evaluation is requested only if the index really moved, for example not when
        // UpdateSelectedIndex leaves it where it was.
        if (prevIndex != canv.SelectedIndex)
          CallEvaluation();
      }
    }

    public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
    {
      // input, selected, layout and split must be present; int.Parse and Enum.Parse throw on a
      // missing attribute.
      SelectedItemName = reader.GetAttribute("input");
      SelectedIndex = int.Parse(reader.GetAttribute("selected"));
      Layout = (Orientation)Enum.Parse(typeof(Orientation), reader.GetAttribute("layout"));
      DefaultSplit = int.Parse(reader.GetAttribute("split"));

      // When inputColumn is absent, every setting in this block keeps its constructor default.
      if (reader.GetAttribute("inputColumn") != null)
      {
        InputColumn = int.Parse(reader.GetAttribute("inputColumn"));
        Output = (OutputChoiches)Enum.Parse(typeof(OutputChoiches), reader.GetAttribute("output"));
        OutputColumn = int.Parse(reader.GetAttribute("outputColumn"));
        // The font is parsed from its invariant string form and mapped flag by flag onto
        // FontfaceStyle.
        FontConverter converter = new FontConverter();
        Font font = (Font)converter.ConvertFromInvariantString(reader.GetAttribute("font"));
        FontfaceStyle style = FontfaceStyle.Regular;

        if (font.Bold) style |= FontfaceStyle.Bold;
        if (font.Italic) style |= FontfaceStyle.Italic;
        if (font.Underline) style |= FontfaceStyle.Underline;
        if (font.Strikeout) style |= FontfaceStyle.Strikethrough;

        TextFont = new FontInfo(font.Name, font.Size, style);
        NumOptimization = (OptimizationType)Enum.Parse(typeof(OptimizationType), reader.GetAttribute("optimization"));
        NumDecimalPlaces = int.Parse(reader.GetAttribute("decimalPlaces"));
        NumExponentialThreshold = int.Parse(reader.GetAttribute("exponentialThreshold"));
        NumSignificantFigures = int.Parse(reader.GetAttribute("significantFigures"));
        NumFractions = (FractionsType)Enum.Parse(typeof(FractionsType), reader.GetAttribute("fractions"));
        NumTrailingZeros = bool.Parse(reader.GetAttribute("trailingZeros"));
        NumOverrideDP = bool.Parse(reader.GetAttribute("overrideDP"));
      }

      ListValues = new List<Term[]>();
      // Reads li elements up to the closing ul; an item that fails to convert becomes the "#"
      // placeholder.
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.Name == "li")
        {
          try
          {
            ListValues.Add(TermsConverter.ToTerms(reader.ReadElementContentAsString()));
          }
          catch
          {
            ListValues.Add(TermsConverter.ToTerms("#"));
          }
        }
        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "ul")
        {
          break;
        }
      }

      // Until the next evaluation rebuilds the list, only the saved variable name is available.
      AvailableItems = new List<string>();
      AvailableItems.Add(SelectedItemName);
      // For example, split 0 with 5 items gives 5 per line, and split 4 with 3 items gives 3.
      SplitEvery = DefaultSplit == 0 ? ListValues.Count : Math.Min(DefaultSplit, ListValues.Count);
      canv.CalculateCellsSizes();

      // The base class reads the content that follows the ul element.
      base.FromXml(reader, parsingContext);
    }

    public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
    {
      // Attribute names must match those read by FromXml.
      writer.WriteAttributeString("input", SelectedItemName);
      writer.WriteAttributeString("inputColumn", InputColumn.ToString());
      writer.WriteAttributeString("selected", SelectedIndex.ToString());
      writer.WriteAttributeString("output", Output.ToString());
      writer.WriteAttributeString("outputColumn", OutputColumn.ToString());
      FontConverter converter = new FontConverter();
      writer.WriteAttributeString("font", converter.ConvertToInvariantString(TextFont));
      writer.WriteAttributeString("layout", Layout.ToString());
      writer.WriteAttributeString("split", DefaultSplit.ToString());
      writer.WriteAttributeString("optimization", NumOptimization.ToString());
      writer.WriteAttributeString("decimalPlaces", NumDecimalPlaces.ToString());
      writer.WriteAttributeString("exponentialThreshold", NumExponentialThreshold.ToString());
      writer.WriteAttributeString("significantFigures", NumSignificantFigures.ToString());
      writer.WriteAttributeString("fractions", NumFractions.ToString());
      writer.WriteAttributeString("trailingZeros", NumTrailingZeros.ToString());
      writer.WriteAttributeString("overrideDP", NumOverrideDP.ToString());

      // Each item is written as an li element inside ul, which FromXml reads back through
      // TermsConverter.
      writer.WriteStartElement("ul");
      foreach (Term[] terms in ListValues)
        writer.WriteElementString("li", TermsConverter.ToString(terms));

      writer.WriteEndElement();
      base.ToXml(writer, parsingContext);
    }

    public void SetData(Entry entry, Store store)
    {
      // The entry is evaluated to postfix terms whose last term is the mat or sys function.
      Term[] terms = Computation.SymbolicCalculation(entry, store).ToTerms();
      if (terms[terms.Length - 1].Text == Functions.Sys) //get lost of equations (optional)
        terms[terms.Length - 1].Text = Functions.Mat;

      // In that postfix form, the two terms just before the function hold the row and column
      // counts.
      int rows = int.Parse(terms[terms.Length - 3].Text); // rows
      int columns = int.Parse(terms[terms.Length - 2].Text); // columns

      int oldCount =  ListValues.Count;
      // For example, InputColumn 2 with 3 columns and 3 rows gives start 1, so the loop reads
      // operands 1, 4 and 7. This assumes row-major order.
      int start = InputColumn <= columns ? InputColumn - 1 : 0;
      ListValues.Clear();
      Term[][] values = SMath.Manager.Expression.Split(terms, terms.Length - 1);
      // Numeric calculation below runs with the store switched to Symbolic; the caller's setting
      // is restored after the loop.
      OptimizationType prevOpt = store.Optimization;
      store.Optimization = OptimizationType.Symbolic;
      for (int i = start; i < rows*columns; i+=columns)
      {
        // A quoted string beginning with S: has its three leading characters and closing quote
        // stripped, and the remaining text is parsed as an expression. Empty text becomes "#".
        if (values[i].Length == 1 && values[i][0].Text.StartsWith("\"S:"))
        {
          try
          {
            string text = values[i][0].Text.Substring(3, values[i][0].Text.Length - 4);
            if (text == string.Empty) text = "#";
            ListValues.Add(TermsConverter.ToTerms(text));
          }
          catch
          {
            ListValues.Add( new Term[] { new Term("#", TermType.Symbol, 0) } );
          }
        }
        else if (NumOptimization != OptimizationType.Symbolic)
        {
          try
          {
            // When significant figures override decimal places, 15 places are used and trailing
            // zeros are switched off.
            int dp = NumOverrideDP && NumSignificantFigures > 0 ? 15 : NumDecimalPlaces;
            bool trailingZeros = !NumOverrideDP || NumSignificantFigures <= 0 ? NumTrailingZeros : false;

            TNumber output = SMath.Math.Numeric.Expression.Calculate(values[i], store);
            if (NumSignificantFigures > 0)
            {
              double d = output.obj.ToDouble();
              // Values too close to zero are skipped, because Log10 of zero is negative infinity.
              if (Math.Abs(d) >= double.Epsilon)
              {
                SMath.Math.Symbolic.MItem units = output.obj.Units;
                // For example, 1234.5 with 3 figures: floor(log10) is 3, so fact is 10^4. Then
                // 0.12345 rounds to 0.123, giving 1230. Units are carried over.
                double fact = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
                d = fact * Math.Round(d / fact, NumSignificantFigures);
                output.obj = new TFraction(d);
                output.obj.Units = units;
              }
            }

            ListValues.Add(output.obj.ToTerms(dp, NumExponentialThreshold, NumFractions, trailingZeros));
          }
          catch
          {
            // A value that cannot be calculated numerically keeps its raw terms.
            ListValues.Add(values[i]);
          }
        }
        else
        {
          ListValues.Add(values[i]);
        }
      }

      store.Optimization = prevOpt;
      // A change in item count resets the selection to the first item and recomputes SplitEvery;
      // the same count keeps the selection.
      if (oldCount != ListValues.Count)
      {
        SelectedIndex = 1;
        SplitEvery = DefaultSplit==0? ListValues.Count : Math.Min(DefaultSplit, ListValues.Count);
      }
    }

    public void UpdateSize()
    {
      // Cell sizes must be known before PrePainter measures the region.
      canv.CalculateCellsSizes();
      PrePainter();
      Invalidate();
    }

    public void UpdateOnMouseWheel(int wheelDelta)
    {
      MouseWheelRestore.Stop();
      // Vertical layout reverses the wheel direction, so a positive delta there decrements the
      // index.
      wheelDelta *= Layout == Orientation.Vertical?-1:1;

      if (wheelDelta>0)
      {
        SelectedIndex++;
      }
      else
      {
        SelectedIndex--;
      }

      canv.UpdateSelectedIndex();
      // Each step restarts the timer, so a burst of scrolling ends in a single evaluation.
      MouseWheelRestore.Start();        
    }
   
    public void CallEvaluation()
    {
      // Evaluation is requested only when the region is evaluable and auto-recalculation is on;
      // otherwise the region just repaints.
      if (Evaluable && GlobalProfile.IsAutoReCalc)
      {
        RequestEvaluation(true);
      }
      else
      {
        Invalidate();
      }
    }

    public void SettingsDialog()
    {
      // The form edits the region directly. OK records a history step, while cancel copies every
      // setting back from the form's backup and re-evaluates.
      FormSettings form = new FormSettings(this);
      if(form.ShowDialog() == DialogResult.OK)
      {
        CreateHistoryStep("Control's Settings");
      }
      else
      {
        //undo changes
        SelectedItemName = form.RegionBackup.SelectedItemName;
        SelectedIndex = form.RegionBackup.SelectedIndex;
        InputColumn = form.RegionBackup.InputColumn;
        Output = form.RegionBackup.Output;
        OutputColumn = form.RegionBackup.OutputColumn;
        Layout = form.RegionBackup.Layout;
        DefaultSplit = form.RegionBackup.DefaultSplit;
        SplitEvery = form.RegionBackup.SplitEvery;
        TextFont = form.RegionBackup.TextFont;
        NumDecimalPlaces = form.RegionBackup.NumDecimalPlaces;
        NumExponentialThreshold = form.RegionBackup.NumExponentialThreshold;
        NumFractions = form.RegionBackup.NumFractions;
        NumOptimization = form.RegionBackup.NumOptimization;
        NumOverrideDP = form.RegionBackup.NumOverrideDP;
        NumSignificantFigures = form.RegionBackup.NumSignificantFigures;
        NumTrailingZeros = form.RegionBackup.NumTrailingZeros;

        CallEvaluation();
      }
    }

    #region internals
    //looks for a sinbolic definiton with the given name
    private Definition GetDefinitionByName(Store store,
      string varName, bool isFunction, Term[] defaultValue)
    {
      // The fallback has an empty name and the given default result. Searching from the end makes
      // the latest matching definition win.
      Definition result = new Definition("", defaultValue, new Term[0]);
      for (int i = store.Count - 1; i >= 0; i--)
      {
        if (store[i].IsFunction == isFunction &&
           store[i].Name == varName)
        {
          result = store[i];
          break;
        }
      }
      return result;
    }

    private void UpdateFromList(List<string> options, Store store)
    {
      
      // A missing or unlisted selection clears the canvas instead of loading data.
      if (!string.IsNullOrEmpty(SelectedItemName))
      {
        if (options.Contains(SelectedItemName))
        {
          Entry entry = GetDefinitionByName(
          store, SelectedItemName, false, new Term[0]).Result;

          SetData(entry, store);
        }
        else
        {
          canv.CleanData();
        }
      }
      else
      {
        canv.CleanData();
      }
    }

    private void GetPossibleItemsList(Store store)
    {
      AvailableItems = new List<string>();

      List<string> vars = new List<string>();

      // Walks the store from newest to oldest, so only the latest definition of each name counts.
      // A name whose latest result is not mat or sys is still recorded in vars and so stays
      // excluded.
      for (int i = store.Count - 1; i > -1; i--)
      {
        if (store[i].Result != null && store[i].Result.Items.Length > 0 &&
          !vars.Contains(store[i].Name))
        {
          if (store[i].Result.Type == TermType.Function)
          {
            if(store[i].Result.Text == Functions.Mat || store[i].Result.Text == Functions.Sys)
            {
              if (store[i].Result.Text != "1")
              {
                AvailableItems.Add(store[i].Name);
              }
            }
          }

          vars.Add(store[i].Name);
        }
      }
    }
    #endregion

    #region timeout to stop autoeval on scroll

    /// <summary>
    /// Runs on the UI thread once scrolling pauses; the evaluation request is wrapped in a history
    /// transaction.
    /// </summary>
    public void UpdateOnMouseWheelStop(object sender, EventArgs e)
    {
      // The timer is stopped so that one pause yields a single evaluation.
      MouseWheelRestore.Stop();

      using (Parent.History.CreateTransaction(false))
      {
        CallEvaluation();
      }
    }
    #endregion

    #region controlcontrol

    public void UpdateLayout()
    {
      // The caption is the description when one is shown, otherwise the target variable name.
      if (ShowDescription && !string.IsNullOrEmpty(DescriptionText))
      {
        gb.Text = DescriptionText;
      }      
      else
      {
        gb.Text = Terms[0].Text;
      }

      tlp.RowCount += 1;
      tlp.Update();
    }

    /// <summary>
    /// Used for viewer output: builds radio buttons in a table inside the group box, or shrinks the
    /// control to nothing when the region has an error or is not evaluable.
    /// </summary>
    public bool CreateControlContent(Control control, ref bool showOrdinal)
    {
      if (Evaluable && string.IsNullOrEmpty(ErrorText))
      {
        if (Layout == Orientation.Horizontal)
        {
          tlp.ColumnCount = SplitEvery;
          // For example, 7 items with SplitEvery 3 in horizontal layout give 3 columns and
          // ceil(7/3) = 3 rows; item 4 lands in row 1, column 1.
          tlp.RowCount = (int)Math.Ceiling(ListValues.Count / (double)SplitEvery);
        }
        else
        {
          tlp.RowCount = SplitEvery;
          tlp.ColumnCount = (int)Math.Ceiling(ListValues.Count / (double)SplitEvery);
        }

        for (int i = 0; i < ListValues.Count; i++)
        {
          int r, c;
          if (Layout == Orientation.Horizontal)
          {
            r = i / SplitEvery;
            c = i % SplitEvery;
          }
          else
          {
            c = i / SplitEvery;
            r = i % SplitEvery;
          }

          RadioButton rb = new RadioButton();
          // Quoted strings appear as plain text without their quotes. Other values are rendered by
          // a temporary MathRegion into a bitmap, with "#" shown if rendering fails.
          if (ListValues[i].Length == 1 && ListValues[i][0].Text.StartsWith("\""))
          {
            rb.Text = ListValues[i][0].Text.Substring(1, ListValues[i][0].Text.Length - 2);
          }
          else
          {
            MathRegion mathRegion = new MathRegion(SessionProfile);
            mathRegion.Font = new FontInfo(rb.Font.Name, rb.Font.Size, rb.Font.Style);
            mathRegion.BackColor = Color.Transparent;
            mathRegion.TextColor = rb.ForeColor;

            try {
              mathRegion.Terms = ListValues[i];
              mathRegion.PrePainter();
            }
            catch
            {
              mathRegion.Terms = new Term[] { new Term("#", TermType.Symbol, 0) };
              mathRegion.ErrorTerm = 0;
              mathRegion.PrePainter();
            }

            rb.Image = mathRegion.DrawToBitmap(Control.DefaultBackColor, false).Unwrap<Bitmap>();
            rb.Height += 4;
            mathRegion.Dispose();
          }

          rb.AutoSize = true;
          rb.Anchor = AnchorStyles.Left;
          rb.Padding = new Padding(5, 5, 5, 5);
          // Tags are 1-based to match SelectedIndex; only the newly checked button updates the
          // index and requests evaluation.
          rb.Checked = (SelectedIndex == i + 1);
          rb.Tag = i + 1;
          rb.CheckedChanged += delegate (object sender, EventArgs e)
          {
            if (rb.Checked)
            {
              SelectedIndex = (int)rb.Tag;
              RequestEvaluation(false);
            }
          };

          tlp.Controls.Add(rb, c, r);
        }
        tlp.AutoSize = true;
        tlp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tlp.Padding = new Padding(10, 16, 10, 10);
        tlp.Anchor = AnchorStyles.Top;
        tlp.BackColor = Color.Transparent;

        gb.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        gb.Dock = DockStyle.Fill;
        gb.Controls.Add(tlp);
        UpdateLayout();

        control.Controls.Add(gb);
        control.Height = tlp.Height;
        control.Width = Math.Max(tlp.Width, control.Width);
        // Centres the table, assuming the group box is the control's first child and the table the
        // group box's first child.
        control.Controls[0].Controls[0].Left = (control.Width - tlp.Width) / 2;

        return true;
      }

      //else hide
      control.Size = new Size(0, 0);
      control.Height -= 5;
      return true;
    }

    #endregion

    /// <summary>
    /// Default assigns the selected index, Row the selected matrix row, and Element one cell of
    /// that row at OutputColumn.
    /// </summary>
    public enum OutputChoiches
    {
      Default,
      Row,
      Element
    }
  }//fim public class RadioButtonListRegion
}//fim namespace RadioButtonListRegion
