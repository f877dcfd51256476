/*
 * Draws and sizes a grid of radio buttons, one per entry of ListValues, where each entry is either
 * a quoted text term or a math expression. CalculateCellsSizes measures every entry, keeps the
 * widest cell per column and tallest cell per row, and sets ControlSize and Size. OnPaint and
 * CheckHover then read ColsWidth, RowsHeight and ItemsSize, so sizes must be recalculated whenever
 * ListValues, SplitEvery or Layout change. SelectedIndex and MouseOverIndex are 1-based positions
 * in ListValues. CleanData resets to two placeholder entries, then runs sizing and index clamping
 * in that order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SMath.Controls;
using SMath.Drawing;
using SMath.Manager;
using SMath.Math.Numeric;

namespace RadioButtonListRegion
{
    public class RadioButtonListCanvas : RegionEvaluable
    {
        #region Variables
        /// <summary>
        /// Painted over the whole clip rectangle at the start of every OnPaint.
        /// </summary>
        private Color MainBgColor = Color.Transparent;
        private Color ButtonBgColor     = Color.White;
        private Color ButtonBorderColor = Color.FromArgb(255, 30, 30, 30);
        private Color ButtonSelectedColor = Color.Black;
        private Color ButtonOverColor     = Color.FromArgb(255, 120, 120, 120);
        private Color ButtonDownColor     = Color.FromArgb(255, 60, 60, 60);

        public  List<string> AvailableItems { get; set; }
        // Nome do item selecionado.
        public  string SelectedItemName     { get; set; }
        public  List<Term[]> ListValues     { get; set; }
        /// <summary>
        /// 1-based position in ListValues; UpdateSelectedIndex keeps it between 1 and
        /// ListValues.Count, and OnPaint fills the dot of item k when k + 1 equals it.
        /// </summary>
        public  int SelectedIndex           { get; set; }
        /// <summary>
        /// 1-based item under the mouse as found by CheckHover, 0 when the pointer is outside
        /// InnerBounds.
        /// </summary>
        public  int MouseOverIndex          { get; set; }
        public  Orientation Layout          { get; set; }
        public  int DefaultSplit            { get; set; }
        /// <summary>
        /// Items per row in Horizontal layout or per column in Vertical layout; it must be at least
        /// 1, since every index calculation divides by it.
        /// </summary>
        public  int SplitEvery              { get; set; }
        /// <summary>
        /// Widest cell of each grid column and tallest cell of each grid row, rebuilt by
        /// CalculateCellsSizes.
        /// </summary>
        public  int[] ColsWidth             { get; set; }
        public  int[] RowsHeight            { get; set; }
        /// <summary>
        /// Measured size of each entry, parallel to ListValues; OnPaint uses its height to center
        /// text items vertically.
        /// </summary>
        public  Size[] ItemsSize            { get; set; }
        /// <summary>
        /// Total region size computed by CalculateCellsSizes; Resize forces Size back to it.
        /// </summary>
        public  Size ControlSize            { get; set; }
        public  FontInfo TextFont           { get; set; }
        public  bool IsFocused = false;
        #endregion

        #region Constructors
        public RadioButtonListCanvas(SessionProfile sessionProfile)
        : base(sessionProfile)
        {
            // Inicia o objeto com os valores mínimos
            this.AvailableItems   = new List<string>();
            this.SelectedItemName = string.Empty;

            // Linha x coluna
            this.Layout       = Orientation.Vertical;
            this.DefaultSplit = 0;
            this.MouseOverIndex = 0;
            // The font has to be set before CleanData, because CleanData measures the placeholder
            // entries with it.
            this.TextFont       = new FontInfo(SMath.Drawing.Graphics.Specifics.GenericMonospace.Name, 10, FontfaceStyle.Regular);

            // Inicia com 1 (se, senao)
            CleanData();

            this.Size = this.ControlSize;
        }

        public RadioButtonListCanvas(RadioButtonListCanvas region)
        : base(region)
        {
            // Propriedades
            this.SelectedItemName = region.SelectedItemName;
            // A new list is built, but the Term arrays inside it are the same objects as in the
            // source region.
            this.ListValues       = new List<Term[]>(region.ListValues);
            this.AvailableItems   = new List<string>(region.AvailableItems);
            this.SelectedIndex    = region.SelectedIndex;
            this.Layout           = region.Layout;
            this.DefaultSplit     = region.DefaultSplit;
            this.SplitEvery       = region.SplitEvery;
            // Cloning keeps the copy from sharing array storage with the source region.
            this.ColsWidth        = (int[])region.ColsWidth.Clone();
            this.RowsHeight       = (int[])region.RowsHeight.Clone();
            this.ItemsSize        = (Size[])region.ItemsSize.Clone();
            this.MouseOverIndex   = 0;
            this.TextFont         = region.TextFont;
            this.ControlSize      = region.ControlSize;

            this.Size = this.ControlSize;
        }
        #endregion

        public override RegionBase Clone()
        {
            return new RadioButtonListCanvas(this);
        }
        public override void OnPaint(PaintEventOptions e)
        {
            // Mantem o código do obj base
            base.OnPaint(e);

            // Background and border are reset on every paint, after the base painting has run.
            base.BackColor = Color.Transparent;
            this.Border = false;

            ColorBrush cbgMain     = new ColorBrush(MainBgColor);
            ColorBrush cbgOne      = new ColorBrush(ButtonBgColor);
            ColorBrush cSelected   = new ColorBrush(ButtonSelectedColor);
            ColorBrush cText       = new ColorBrush(this.TextColor);
            ColorPen   cPen        = new ColorPen(ButtonBorderColor, 1f);

            // Fundo principal
            e.Graphics.FillRectangle(cbgMain,
                                     e.ClipRectangle.X,
                                     e.ClipRectangle.Y,
                                     e.ClipRectangle.Width,
                                     e.ClipRectangle.Height);

            // posX and posY carry the cell origin from one item to the next and only advance or
            // reset, so items must be visited in index order.
            float posX = 0;
            float posY = 0;
            for(int k = 0; k < ListValues.Count; k++)
            {
                int col = 0;
                int row = 0;
                // In this loop row indexes ColsWidth and col indexes RowsHeight, matching the c
                // and r of CalculateCellsSizes. Example, Horizontal, SplitEvery 2, ColsWidth [50,
                // 60], RowsHeight [30, 30]: item 0 sits at (X+12, Y+6), item 1 moves right by 50 +
                // 40 to X+102, item 2 starts a new row at (X+12, Y+36).
                if(this.Layout == Orientation.Horizontal)
                {
                    col = k / SplitEvery;
                    row = k % SplitEvery;
                    if(row == 0)
                    {
                        if(col > 0)
                        {
                            posY += RowsHeight[col - 1];
                        }
                    }
                    else
                    {
                        // The extra 40 per column matches the 40 that CalculateCellsSizes adds per
                        // column to the total width.
                        posX += ColsWidth[row - 1] + 40;
                    }
                }
                else
                {
                    // Vertical layout fills each grid column top to bottom with SplitEvery items
                    // before moving right.
                    row = k / SplitEvery;
                    col = k % SplitEvery;
                    if(col == 0)
                    {
                        if(row > 0)
                        {
                            posX += ColsWidth[row - 1] + 40;
                        }
                    }
                    else
                    {
                        posY += RowsHeight[col - 1];
                    }
                }

                // The first item of a grid row or column snaps back to the left or top margin
                // instead of accumulating.
                if(row == 0)
                {
                    posX = e.ClipRectangle.X + 12;
                }
                if(col == 0)
                {
                    posY = e.ClipRectangle.Y + 6;
                }

                int cw = ColsWidth[row];
                int rh = RowsHeight[col];
                // cy centers an 18-pixel band in the row; (rh - 18) / 2 is integer division, so rh
                // 30 gives 6, and the 14-pixel circle sits 2 pixels into that band.
                float cy = posY + (rh - 18)/2;

                // Desenha o radio button
                RectangleF circle = new RectangleF(posX, cy + 2, 14, 14);
                e.Graphics.FillEllipse(cbgOne, circle.X, circle.Y, circle.Width, circle.Height);
                e.Graphics.DrawEllipse(cPen, circle.X, circle.Y, circle.Width, circle.Height);

                if((k + 1) == this.SelectedIndex)
                {
                    // The 8-pixel dot is offset by 3 so its center matches the center of the
                    // 14-pixel circle.
                    e.Graphics.FillEllipse(cSelected,  posX + 3, cy + 5, 8, 8);
                }

                // Desenha o texto das opcoes
                if(ListValues[k].Length == 1 && ListValues[k][0].Text.StartsWith("\""))
                {
                    // A single term starting with a quote counts as plain text: its first and last
                    // characters are dropped and the rest is decoded, then drawn 28 pixels right
                    // of the button.
                    string txt = ListValues[k][0].Text.Substring(1, ListValues[k][0].Text.Length - 2);
                    // ItemsSize[k].Height centers the text in the row, so ItemsSize must come from
                    // a CalculateCellsSizes run over the current ListValues.
                    RectangleF box = new RectangleF(posX + 28, posY + ((rh - ItemsSize[k].Height) / 2), cw, rh);
                    e.Graphics.DrawString(TermsConverter.DecodeText(txt),
                                          TextFont,
                                          cText,
                                          box.X, box.Y, box.Width,
                                          StringOptions.GenericTypographic);
                }
                else
                {
                    // Any other entry is rendered through a temporary MathRegion that is laid out,
                    // drawn and disposed per item on every paint.
                    MathRegion paintRegion = new MathRegion(this.SessionProfile);
                    paintRegion.Font       = this.TextFont;
                    paintRegion.BackColor  = Color.Transparent;
                    paintRegion.TextColor  = this.TextColor;
                    try
                    {
                        paintRegion.Terms = ListValues[k];
                        paintRegion.PrePainter();
                    }
                    catch
                    {
                        // If the terms cannot be laid out, a single placeholder term marked as the
                        // error term is drawn instead, so one bad entry does not stop the rest of
                        // the list.
                        paintRegion.Terms      = new Term[] { new Term("#", TermType.Special, 0) };
                        paintRegion.ErrorTerm  = 0;
                        paintRegion.PrePainter();
                    }
                    float x = posX - 2;
                    // The expression's MiddleLine lands 2 pixels below the row's vertical center,
                    // and with the 27-pixel offset below it starts 25 pixels right of posX.
                    float y = posY + 2 + (RowsHeight[col] / 2) - paintRegion.MiddleLine;
                    paintRegion.DrawToBitmap(e.Graphics, new Point(27 + (int)x, (int)y));
                    paintRegion.Dispose();
                }
            }
        }

        // resize :D
        protected override void Resize()
        {
            // Size is pinned to ControlSize before the base resize, so the region's size always
            // follows the computed layout.
            this.Size = ControlSize;
            base.Resize();
        }

        /// <summary>
        /// Evaluation leaves this region unchanged.
        /// </summary>
        public override void OnEvaluation(SMath.Math.Store store)
        { }

        public void UpdateSelectedIndex()
        {
            // Clamps to 1..Count; the lower bound is checked last, so an empty list still yields
            // 1.
            if(SelectedIndex > ListValues.Count) SelectedIndex = ListValues.Count;
            if(SelectedIndex < 1)                SelectedIndex = 1;
            Invalidate();
        }

        public void CheckHover(MouseEventOptions e)
        {
            Rectangle bounds = InnerBounds;
            // Hit testing walks the same widths and heights used for sizing, starting 6 pixels in
            // and adding 40 per column; a point past the last boundary falls into the last column
            // or row.
            if (bounds.Contains((int)e.Location.X, (int)e.Location.Y))
            {
                int row = RowsHeight.Length - 1;
                int col = ColsWidth.Length - 1;
                int currWidth = 6;
                for(int i = 0; i < ColsWidth.Length; i++)
                {
                    currWidth += ColsWidth[i] + 40;
                    if(e.Location.X < currWidth)
                    {
                        col = i;
                        break;
                    }
                }
                int currHeight = 6;
                for(int i = 0; i < RowsHeight.Length; i++)
                {
                    currHeight += RowsHeight[i];
                    if(e.Location.Y < currHeight)
                    {
                        row = i;
                        break;
                    }
                }
                int pos = 0;

                if(this.Layout == Orientation.Horizontal)
                {
                    // Example, Horizontal, ColsWidth [50, 60], RowsHeight [30, 30]: X 100 passes
                    // 96 so col is 1, Y 20 is below 36 so row is 0, giving pos 1 + 0 * 2 + 1 = 2.
                    pos =  1 + (row * ColsWidth.Length) + col;
                }
                else
                {
                    // Vertical layout numbers items down each column, so the column index is
                    // multiplied by the row count.
                    pos = 1 + (col * RowsHeight.Length) + row;
                }

                // Empty cells of a partly filled last row or column leave MouseOverIndex
                // unchanged.
                if(pos <= ListValues.Count)
                {
                    MouseOverIndex = pos;
                }
            }
            else
            {
                MouseOverIndex = 0;
            }
            Invalidate();
        }

        public void CalculateCellsSizes()
        {
            // The 1x1 bitmap only supplies a Graphics for MeasureString.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                int rows, cols;
                // SplitEvery fixes one dimension and the other is rounded up, so 5 items with
                // SplitEvery 2 in Horizontal layout give 2 columns and 3 rows.
                if(this.Layout == Orientation.Horizontal)
                {
                    cols = this.SplitEvery;
                    rows = (int)System.Math.Ceiling(ListValues.Count / (double)this.SplitEvery);
                }
                else
                {
                    rows = this.SplitEvery;
                    cols = (int)System.Math.Ceiling(ListValues.Count / (double)this.SplitEvery);
                }

                RowsHeight = new int[rows];
                for(int r = 0; r < rows; r++)
                {
                    RowsHeight[r] = 0;
                }

                ColsWidth = new int[cols];

                for(int c = 0; c < cols; c++)
                {
                    ColsWidth[c] = 0;
                }

                ItemsSize = new Size[ListValues.Count];

                // Each cell raises its column width and row height to the largest seen, so all
                // cells of a row share a height and all cells of a column share a width.
                for(int i = 0; i < ListValues.Count; i++)
                {
                    int r, c;
                    if(this.Layout == Orientation.Horizontal)
                    {
                        r = i / this.SplitEvery;
                        c = i % this.SplitEvery;
                    }
                    else
                    {
                        c = i / this.SplitEvery;
                        r = i % this.SplitEvery;
                    }

                    Size cellSize;
                    // Se for texto simples, usa o MeasureString, senao cria uma REgion..
                    if(ListValues[i].Length == 1 && ListValues[i][0].Text.StartsWith("\""))
                    {
                        string txt = ListValues[i][0].Text.Substring(1, ListValues[i][0].Text.Length - 2);
                        // An underscore is appended so the measured width includes one extra
                        // character; the cell is at least 30 pixels tall, while ItemsSize keeps
                        // the unpadded size used for centering.
                        using (Font font = new Font(TextFont.Name, TextFont.Size, TextFont.Style, System.Drawing.GraphicsUnit.Point))
                            cellSize = g.MeasureString(TermsConverter.DecodeText(txt) + "_", font).ToSize();
                        ItemsSize[i] = cellSize;
                        cellSize = new Size(cellSize.Width, System.Math.Max(cellSize.Height, 30));
                    }
                    else
                    {
                        MathRegion mRegion = new MathRegion(this.SessionProfile);
                        mRegion.Font = this.TextFont;
                        try
                        {
                            mRegion.Terms = ListValues[i];
                            mRegion.PrePainter();
                        }
                        catch
                        {
                            // Entries that fail to lay out are measured as the placeholder term,
                            // matching what OnPaint draws for them.
                            mRegion.Terms = new Term[] { new Term("#", TermType.Special, 0) };
                            mRegion.PrePainter();
                        }

                        ItemsSize[i] = mRegion.Size;

                        // Row height is twice the larger distance from MiddleLine to the top or
                        // bottom, at least 30, so the expression can be centered on its middle
                        // line; Height 40 with MiddleLine 12 gives 2 * 28 = 56.
                        int cellHeight = System.Math.Max(2 * (int)System.Math.Max(mRegion.MiddleLine, mRegion.Size.Height - mRegion.MiddleLine), 30);
                        cellSize = new Size(mRegion.Size.Width, cellHeight);
                        mRegion.Dispose();
                    }

                    if(cellSize.Width > ColsWidth[c]) ColsWidth[c]  = cellSize.Width;
                    if(cellSize.Height > RowsHeight[r]) RowsHeight[r] = cellSize.Height;

                }

                // Width is a 10-pixel margin plus each column width and 40, height a 12-pixel
                // margin plus every row height; ColsWidth [50, 60] gives 10 + 90 + 100 = 200.
                int w = 10;
                for(int i = 0; i < ColsWidth.Length; i++)
                {
                    w += (ColsWidth[i] + 40);
                }

                int h = 12;
                for(int i = 0; i < RowsHeight.Length; i++)
                {
                    h += RowsHeight[i];
                }
                ControlSize = new Size(w, h);

                this.Size = ControlSize;
            }
        }
        /// <summary>
        /// Sizing has to run before UpdateSelectedIndex, which clamps against the new count and
        /// repaints.
        /// </summary>
        public void CleanData()
        {
            // Inicia com 1 (se, senao)
            ListValues = new List<Term[]>();
            ListValues.Add(new Term[] { new Term("#", TermType.Special, 0) });
            ListValues.Add(new Term[] { new Term("#", TermType.Special, 0) });

            SplitEvery = 2;
            CalculateCellsSizes();
            UpdateSelectedIndex();
        }
    }
}
