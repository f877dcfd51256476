/*
 * Draws a grid of radio buttons, one per entry of ListValues: an entry that is a single term
 * starting with a quote is shown as plain text, and any other entry is rendered as an expression
 * through a temporary MathRegion. CalculateCellsSizes measures every entry and fills ColsWidth,
 * RowsHeight, ItemsSize and ControlSize. OnPaint and CheckHover index those arrays by row and
 * column, so CalculateCellsSizes must run again whenever ListValues, Layout or SplitEvery change.
 * SelectedIndex and MouseOverIndex count from 1, and a MouseOverIndex of 0 means no hover.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SMath.Controls;
using SMath.Math;
using SMath.Drawing;
using SMath.Manager;

namespace RadioButtonListRegion
{
	public class RadioButtonListCanvas : RegionEvaluable
	{
		private Color MainBgColor = Color.Transparent;
		
		private Color ButtonBgColor = Color.White;
		private Color ButtonBorderColor = Color.FromArgb(255, 30, 30, 30);
		private Color ButtonSelectedColor = Color.Black;
		private Color ButtonOverColor = Color.FromArgb(255, 120, 120, 120);
		private Color ButtonDownColor = Color.FromArgb(255, 60, 60, 60);
		
		public bool IsFocused;
		
		public List<string> AvailableItems {get; set;}
		public string SelectedItemName {get; set;}
		public List<Term[]> ListValues {get; set;}
		public int SelectedIndex {get; set;}
		
		public int MouseOverIndex {get; set;}
		
		public Orientation Layout {get; set;}
		
		public int DefaultSplit {get; set;}
		public int SplitEvery {get; set;}
		
		public int[] ColsWidth {get; set;}
		public int[] RowsHeight {get; set;}
		
		public Size[] ItemsSize {get; set;}
		
		public Size ControlSize {get; set;}
		
		public FontInfo TextFont {get; set;}
		
		
		/// <summary>
		/// CleanData must run before Size is set, because CalculateCellsSizes is what fills
		/// ControlSize.
		/// </summary>
		public RadioButtonListCanvas(SessionProfile sessionProfile) : base(sessionProfile)
		{
			AvailableItems = new List<string>();
			SelectedItemName = string.Empty;
			
			Layout = Orientation.Vertical;
			DefaultSplit = 0;
			
			MouseOverIndex = 0;
			
			TextFont = new FontInfo(SessionsManager.Current.Specifics.GenericMonospace.Name, 10, FontfaceStyle.Regular);

			CleanData();
			
			Size = ControlSize;
		}
		
		/// <summary>
		/// The new list holds the same Term arrays as the source, while the size arrays are cloned,
		/// so recalculating one canvas leaves the other's arrays unchanged.
		/// </summary>
		public RadioButtonListCanvas(RadioButtonListCanvas region) : base(region)
		{
			SelectedItemName = region.SelectedItemName;
			ListValues = new List<Term[]>(region.ListValues);
			AvailableItems = new List<string>(region.AvailableItems);
			SelectedIndex = region.SelectedIndex;
			
			Layout = region.Layout;
			DefaultSplit = region.DefaultSplit;
			SplitEvery = region.SplitEvery;
			
			ColsWidth = (int[])region.ColsWidth.Clone();
			RowsHeight = (int[])region.RowsHeight.Clone();
			ItemsSize = (Size[])region.ItemsSize.Clone();
			
			MouseOverIndex = 0;
			
			TextFont = region.TextFont;
			
			ControlSize = region.ControlSize;
			Size = ControlSize;
		}

		public override RegionBase Clone()
		{
			return new RadioButtonListCanvas(this);
		}

		public override void OnPaint(PaintEventOptions e)
		{
			base.OnPaint(e);

			BackColor = Color.Transparent;
			Border = false;
			
			ColorBrush mainbgBrush = new ColorBrush(MainBgColor);
			
			ColorBrush bgBrush = new ColorBrush(ButtonBgColor);
			ColorBrush selectedBrush = new ColorBrush(ButtonSelectedColor);
			ColorBrush textBrush = new ColorBrush(TextColor);
			
			ColorPen borderPen = new ColorPen(ButtonBorderColor, 1);
			
			e.Graphics.FillRectangle(mainbgBrush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);
			
			// Items are placed in order. posX advances by the previous column width plus a
			// 40-pixel gap, and posY advances by the previous row height. Each resets to the clip
			// origin plus 12 or 6 when a new row or column starts. Horizontal layout fills rows of
			// SplitEvery items, and vertical layout fills columns. Example: horizontal with
			// SplitEvery 2 puts item 3 at row 1, column 1.
			float posX = 0;
			float posY = 0;
			for(int i = 0; i < ListValues.Count; i++)
			{
				int row;
				int col;
				
				if(Layout==Orientation.Horizontal)
				{
					row = i / SplitEvery;
					col = i % SplitEvery;
					
					if(col == 0)
					{
						if(row > 0)
						{
							posY += RowsHeight[row-1];
						}
					}
					else
					{
						posX += 40 + ColsWidth[col-1];
					}
				}
				else
				{
					col = i / SplitEvery;
					row = i % SplitEvery;
					
					if(row == 0)
					{
						if(col > 0)
						{
							posX += 40 + ColsWidth[col-1];
						}
					}
					else
					{
						posY += RowsHeight[row-1];
					}
				}

				
				if(col == 0)
				{
					posX = e.ClipRectangle.X + 12;
				}
				if(row == 0)
				{
					posY = e.ClipRectangle.Y + 6;
				}
				
				int w = ColsWidth[col];
				int h = RowsHeight[row];
				// Centres the 14-pixel button in its row: a 30-pixel row gives a margin of 6, so
				// the top of the button lands 8 pixels below posY.
				int margin = ( (h - 18) / 2 );
				
				RectangleF buttonBounds = new RectangleF(posX, posY + margin + 2, 14, 14);
				
				e.Graphics.FillEllipse(bgBrush, buttonBounds.X, buttonBounds.Y, buttonBounds.Width, buttonBounds.Height);
				e.Graphics.DrawEllipse(borderPen, buttonBounds.X, buttonBounds.Y, buttonBounds.Width, buttonBounds.Height);
				
				// Item i is selected when SelectedIndex equals i+1. The 8-pixel dot is inset 3
				// pixels inside the 14-pixel circle.
				if(i+1==SelectedIndex)
				{
					e.Graphics.FillEllipse(selectedBrush, posX + 3, posY + margin + 5, 8, 8);
				}
				

				// Substring drops the first and last characters, the quotes, and the text is
				// centred vertically using the height measured in CalculateCellsSizes.
				if( ListValues[i].Length==1 && ListValues[i][0].Text.StartsWith("\"") )
				{
					RectangleF stringBounds = new RectangleF(posX + 27, posY + ((h - ItemsSize[i].Height) / 2), w, h);
					e.Graphics.DrawString(ListValues[i][0].Text.Substring(1, ListValues[i][0].Text.Length-2), TextFont, textBrush, stringBounds.X, stringBounds.Y, stringBounds.Width, StringOptions.GenericTypographic);
				}
				else
				{
					MathRegion mr = new MathRegion(base.SessionProfile);
					mr.Font = TextFont;
					mr.BackColor = Color.Transparent;
					mr.TextColor = TextColor;
					try
					{
						mr.Terms = ListValues[i];
						mr.PrePainter();
					}
					catch
					{
						// If the terms cannot be prepared, a single placeholder operand is drawn
						// instead, with ErrorTerm set to 0, so one bad entry does not stop the
						// rest of the list from painting.
						mr.Terms = new Term[]{ new Term("#", TermType.Operand, 0) };
						mr.ErrorTerm = 0;
						mr.PrePainter();
					}
					
					float x = posX - 2;
					// Centres the expression on its Middle line within the row. The 27-pixel
					// offset matches the gap left for the button in the text branch.
					float y = posY - 2 + RowsHeight[row]/2 - mr.Middle;
					
					mr.DrawToBitmap(e.Graphics, new Point(27 + (int)x, (int)y));

					mr.Dispose();
				}

			}

		}

		protected override void Resize()
		{
			// Pins the region to the measured ControlSize before the base resize runs.
			Size = ControlSize;
			base.Resize();
		}

		public override void OnEvaluation(SMath.Math.Store store)
		{
		}
		
		public void UpdateSelectedIndex()
		{
			// Clamps SelectedIndex to 1..ListValues.Count. With an empty list it ends at 1,
			// because the lower bound is applied last.
			if(SelectedIndex > ListValues.Count)
			{
				SelectedIndex = ListValues.Count;
			}
			
			if(SelectedIndex < 1 )
			{
				SelectedIndex = 1;
			}
			
			Invalidate();
		}
		
		public void CheckHover(MouseEventOptions e)
		{
			Rectangle bounds = InnerBounds;
			if(bounds.Contains((int)e.Location.X, (int)e.Location.Y))
			{
				int row = RowsHeight.Length-1;
				int col = ColsWidth.Length-1;
				
				// Walks the column boundaries from a start offset, adding each column's width and
				// a 40-pixel gap. A pointer past the last boundary falls into the last column, and
				// rows behave the same way.
				int posX = 6;
				for(int i = 0; i < ColsWidth.Length; i++)
				{
					posX += 40 + ColsWidth[i];
					if(e.Location.X<posX)
					{
						col = i;
						break;
					}
				}
				
				int posY = 6;
				for(int i = 0; i < RowsHeight.Length; i++)
				{
					posY += RowsHeight[i];
					if(e.Location.Y<posY)
					{
						row = i;
						break;
					}
				}
				
				// Converts the cell back to an item index counted from 1: horizontal with two
				// columns, row 1 column 0 gives 3. An empty cell past the end leaves
				// MouseOverIndex unchanged.
				int index = 1 + (Layout==Orientation.Horizontal?(row * ColsWidth.Length + col):(col * RowsHeight.Length + row));
				if(index <= ListValues.Count)
				{
					MouseOverIndex = index;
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
			using(Bitmap bitmap = new Bitmap(1,1))
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				int cols;
				int rows;
				
				if(Layout==Orientation.Horizontal)
				{
					cols = SplitEvery;
					// The other dimension is the item count divided by SplitEvery, rounded up:
					// five items split every 2 give 3.
					rows = (int)Math.Ceiling( ( ListValues.Count / (double)SplitEvery ) );
				}
				else
				{
					rows = SplitEvery;
					cols = (int)Math.Ceiling( ( ListValues.Count / (double)SplitEvery ) );
				}
				
				RowsHeight = new int[rows];
				for(int i = 0; i < rows; i++)
				{
					RowsHeight[i] = 0;
				}
				ColsWidth = new int[cols];
				for(int i = 0; i < cols; i++)
				{
					ColsWidth[i] = 0;
				}
				
				ItemsSize = new Size[ListValues.Count];
				
				for(int i = 0; i < ListValues.Count; i++)
				{
					int row;
					int col;
					
					if(Layout==Orientation.Horizontal)
					{
						row = i / SplitEvery;
						col = i % SplitEvery;
					}
					else
					{
						col = i / SplitEvery;
						row = i % SplitEvery;
					}
					
					Size size = new Size();
					
					if( ListValues[i].Length==1 && ListValues[i][0].Text.StartsWith("\"") )
					{
						string stringValue = ListValues[i][0].Text.Substring(1, ListValues[i][0].Text.Length-2);
						
						using(Font font = new Font(TextFont.Name, TextFont.Size, TextFont.Style, GraphicsUnit.Point))
							size = g.MeasureString(stringValue + "_", font).ToSize();
						
						ItemsSize[i] = size;
						// ItemsSize keeps the exact text height for centring, while the cell gets
						// at least 30 pixels.
						size = new Size(size.Width, Math.Max(size.Height, 30));
					}
					else
					{
						MathRegion mr = new MathRegion(base.SessionProfile);
						mr.Font = TextFont;
						try
						{
							mr.Terms = ListValues[i];
							mr.PrePainter();
						}
						catch
						{
							mr.Terms = new Term[]{ new Term("#", TermType.Operand, 0) };
							mr.PrePainter();
						}
						
						ItemsSize[i] = mr.Size;
						
						// Uses twice the larger half around Middle, so the expression can be
						// centred on Middle. Middle 10 and height 26 give 32, which passes the 30
						// minimum, and subtracting 2 leaves 30.
						int itemHeight = Math.Max( (2 * (Math.Max(mr.Middle, (mr.Size.Height-mr.Middle)))), 30) - 2;
						size = new Size(mr.Size.Width-6, itemHeight);
						mr.Dispose();
					}
					
					if(size.Width>ColsWidth[col])
						ColsWidth[col] = size.Width;
					if(size.Height>RowsHeight[row])
						RowsHeight[row] = size.Height;
				}
				
				// Adds 10 pixels of horizontal padding and 12 of vertical padding to the cells.
				// Two columns of 50 and 60 give a width of 10+90+100 = 200.
				int w = 10;
				for(int i = 0; i < ColsWidth.Length; i++)
				{
					w += 40 + ColsWidth[i];
				}
				int h = 12;
				for(int i = 0; i < RowsHeight.Length; i++)
				{
					h += RowsHeight[i];
				}
				
				ControlSize = new Size(w, h);
				Size = ControlSize;
			}
		}
		
		public void CleanData()
		{
			// Resets to two placeholder operands split every 2, then recomputes the cell sizes and
			// clamps the selection to 1.
			ListValues = new List<Term[]>();
			ListValues.Add(new Term[]{ new Term("#", TermType.Operand, 0) });
			ListValues.Add(new Term[]{ new Term("#", TermType.Operand, 0) });
			
			SplitEvery = 2;
			
			CalculateCellsSizes();
			UpdateSelectedIndex();
		}
	}
}
