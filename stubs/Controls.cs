// Stand-in for the host's SDK, namespace SMath.Controls: the worksheet's regions, their events and
// the worksheet that holds them. Not the host's own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SMath.Drawing;
using SMath.Manager;
using SMath.Math;

namespace SMath.Controls
{
    public enum ElementPosition { None, SW }

    public enum WorksheetEditStatus { Normal, Editing }

    public class PaintEventOptions
    {
        public PaintEventOptions(SMath.Drawing.Graphics graphics, Rectangle clipRectangle)
        {
            Graphics = graphics;
            ClipRectangle = clipRectangle;
        }

        public SMath.Drawing.Graphics Graphics { get; private set; }
        public Rectangle ClipRectangle { get; private set; }
    }

    public class MouseEventOptions
    {
        public MouseEventOptions(PointF location) { Location = location; }

        /// <summary>The point in the region's own coordinates.</summary>
        public PointF Location { get; private set; }
    }

    public class KeyPressEventOptions
    {
        public KeyPressEventOptions(char keyChar) { KeyChar = keyChar; }

        public char KeyChar { get; private set; }
        public bool Handled { get; set; }
    }

    public interface IRegionForViewer
    {
        bool CreateControlContent(Control control, ref bool showOrdinal);
    }

    /// <summary>The steps the worksheet can undo, by name.</summary>
    public class History
    {
        public History() { Steps = new List<string>(); }

        public List<string> Steps { get; private set; }
        internal int OpenTransactions { get; private set; }

        internal void AddStep(string name)
        {
            Steps.Add(name);
        }

        public IDisposable CreateTransaction(bool merge)
        {
            OpenTransactions++;
            return new Transaction(this);
        }

        class Transaction : IDisposable
        {
            History history;

            public Transaction(History history) { this.history = history; }

            public void Dispose()
            {
                if (history != null) history.OpenTransactions--;
                history = null;
            }
        }
    }

    /// <summary>The worksheet a region stands in; the host listens to its requests.</summary>
    public class Worksheet
    {
        public Worksheet() { History = new History(); }

        public WorksheetEditStatus Status { get; set; }
        public History History { get; private set; }

        public event EventHandler Invalidated;
        public event EventHandler EvaluationRequested;

        internal void Invalidate()
        {
            if (Invalidated != null) Invalidated(this, EventArgs.Empty);
        }

        internal void RequestEvaluation()
        {
            if (EvaluationRequested != null) EvaluationRequested(this, EventArgs.Empty);
        }
    }

    static class TextSize
    {
        internal static readonly FontInfo LabelFont = new FontInfo(FontFamily.GenericSansSerif.Name, 9, FontStyle.Regular);

        internal static Size Measure(string text, FontInfo font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            using (Font f = font.ToFont())
                return Size.Ceiling(g.MeasureString(text, f));
        }
    }

    public abstract class RegionBase : IDisposable
    {
        Worksheet parent;

        protected RegionBase(SessionProfile sessionProfile)
        {
            SessionProfile = sessionProfile;
            TextColor = Color.Black;
            BackColor = Color.Transparent;
        }

        protected RegionBase(RegionBase region) : this(region.SessionProfile)
        {
            Size = region.Size;
            TextColor = region.TextColor;
            BackColor = region.BackColor;
            Border = region.Border;
            FixedLayout = region.FixedLayout;
        }

        public SessionProfile SessionProfile { get; private set; }
        public virtual Worksheet Parent { get { return parent; } set { parent = value; } }
        public Size Size { get; set; }
        public Rectangle InnerBounds { get { return new Rectangle(Point.Empty, Size); } }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public bool Border { get; set; }
        public bool Focused { get; set; }
        public bool FixedLayout { get; set; }

        public abstract RegionBase Clone();

        /// <summary>Lays the region out before it is painted.</summary>
        public virtual void PrePainter()
        {
            Resize();
        }

        protected virtual void Resize() { }

        public virtual void OnPaint(PaintEventOptions e)
        {
            if (BackColor.A > 0)
                e.Graphics.FillRectangle(new ColorBrush(BackColor), e.ClipRectangle.X, e.ClipRectangle.Y, Size.Width, Size.Height);
            if (Border)
                e.Graphics.Native.DrawRectangle(Pens.Gray, e.ClipRectangle.X, e.ClipRectangle.Y, Size.Width - 1, Size.Height - 1);
        }

        public virtual void OnMouseDown(MouseEventOptions e) { }
        public virtual void OnMouseUp(MouseEventOptions e) { }
        public virtual bool OnMouseWheel(MouseEventOptions e, int delta) { return false; }
        public virtual void OnKeyPress(KeyPressEventOptions e) { }

        public virtual void ToXml(XmlTextWriter writer, FileParsingContext parsingContext) { }
        public virtual void FromXml(XmlTextReader reader, FileParsingContext parsingContext) { }

        public void Invalidate()
        {
            if (Parent != null) Parent.Invalidate();
        }

        public void RequestEvaluation(bool immediately)
        {
            if (Parent != null) Parent.RequestEvaluation();
        }

        public void CreateHistoryStep(string name)
        {
            if (Parent != null) Parent.History.AddStep(name);
        }

        public virtual void Dispose() { }
    }

    public abstract class RegionEvaluable : RegionBase
    {
        protected RegionEvaluable(SessionProfile sessionProfile) : base(sessionProfile)
        {
            Terms = new Term[] { new Term("#", TermType.Special, 0) };
            Evaluable = true;
        }

        protected RegionEvaluable(RegionEvaluable region) : base(region)
        {
            Terms = region.Terms.Select(t => new Term(t.Text, t.Type, t.ArgsCount)).ToArray();
            Evaluable = region.Evaluable;
        }

        /// <summary>The region's own expression: for a control region, its variable's name.</summary>
        public Term[] Terms { get; set; }
        public bool Evaluable { get; set; }
        public string ErrorText { get; set; }

        public abstract void OnEvaluation(Store store);

        public void ShowError(Exception exception, Term term)
        {
            ErrorText = exception.Message;
        }
    }

    public class RegionDescription
    {
        public bool Focused { get; set; }
    }

    /// <summary>Holds a canvas region at its own origin and writes the variable's name, the shown
    /// description and the error below it. Letters, digits and Backspace edit the name.</summary>
    public abstract class RegionHolder<T> : RegionEvaluable where T : RegionBase
    {
        protected T canv;

        protected RegionHolder(SessionProfile sessionProfile) : base(sessionProfile)
        {
            canv = (T)Activator.CreateInstance(typeof(T), sessionProfile);
            Description = new RegionDescription();
        }

        protected RegionHolder(RegionHolder<T> region) : base(region)
        {
            canv = (T)region.canv.Clone();
            Description = new RegionDescription();
            ShowDescription = region.ShowDescription;
            DescriptionText = region.DescriptionText;
            DescriptionLocation = region.DescriptionLocation;
        }

        public override Worksheet Parent
        {
            get { return base.Parent; }
            set { base.Parent = value; canv.Parent = value; }
        }

        public bool ShowDescription { get; set; }
        public string DescriptionText { get; set; }
        public ElementPosition DescriptionLocation { get; set; }
        public RegionDescription Description { get; private set; }

        string Name
        {
            get { return Terms.Length == 1 && Terms[0].Text == "#" ? string.Empty : TermsConverter.ToString(Terms); }
            set { Terms = new Term[] { value.Length == 0 ? new Term("#", TermType.Special, 0) : new Term(value, TermType.Symbol, 0) }; }
        }

        IEnumerable<KeyValuePair<string, Color>> Lines()
        {
            yield return new KeyValuePair<string, Color>(Name.Length == 0 ? "#" : Name, TextColor);
            if (ShowDescription && !string.IsNullOrEmpty(DescriptionText))
                yield return new KeyValuePair<string, Color>(DescriptionText, Color.DimGray);
            if (!string.IsNullOrEmpty(ErrorText))
                yield return new KeyValuePair<string, Color>(ErrorText, Color.Red);
        }

        protected override void Resize()
        {
            canv.PrePainter();
            Size size = canv.Size;
            foreach (var line in Lines())
            {
                Size s = TextSize.Measure(line.Key, TextSize.LabelFont);
                size = new Size(System.Math.Max(size.Width, s.Width), size.Height + s.Height);
            }
            Size = size;
        }

        public override void OnPaint(PaintEventOptions e)
        {
            base.OnPaint(e);
            canv.OnPaint(new PaintEventOptions(e.Graphics, new Rectangle(e.ClipRectangle.Location, canv.Size)));
            float y = e.ClipRectangle.Y + canv.Size.Height;
            foreach (var line in Lines())
            {
                Size s = TextSize.Measure(line.Key, TextSize.LabelFont);
                e.Graphics.DrawString(line.Key, TextSize.LabelFont, new ColorBrush(line.Value), e.ClipRectangle.X, y, s.Width + 1, StringOptions.GenericTypographic);
                y += s.Height;
            }
        }

        public override void OnKeyPress(KeyPressEventOptions e)
        {
            string name = Name;
            if (e.KeyChar == '\b' && name.Length > 0)
                Name = name.Substring(0, name.Length - 1);
            else if (char.IsLetterOrDigit(e.KeyChar))
                Name = name + e.KeyChar;
            else
                return;
            e.Handled = true;
            if (GlobalProfile.IsAutoReCalc) RequestEvaluation(true);
            else Invalidate();
        }

        public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
        {
            writer.WriteElementString("name", Name);
            writer.WriteStartElement("description");
            writer.WriteAttributeString("show", ShowDescription.ToString());
            writer.WriteString(DescriptionText ?? string.Empty);
            writer.WriteEndElement();
        }

        /// <summary>Reads the name and description up to the end of the region's element.</summary>
        public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
        {
            int depth = reader.Depth + (reader.NodeType == XmlNodeType.Element ? 1 : 0);
            reader.Read();
            while (!reader.EOF && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth < depth))
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "name")
                    Name = reader.ReadElementContentAsString();
                else if (reader.NodeType == XmlNodeType.Element && reader.Name == "description")
                {
                    ShowDescription = reader.GetAttribute("show") == bool.TrueString;
                    DescriptionText = reader.ReadElementContentAsString();
                }
                else
                    reader.Read();
            }
        }
    }

    /// <summary>Lays out and draws an expression as its text form.</summary>
    public class MathRegion : RegionBase
    {
        string text = string.Empty;

        public MathRegion(SessionProfile sessionProfile) : base(sessionProfile)
        {
            Terms = new Term[0];
            ErrorTerm = -1;
            Font = TextSize.LabelFont;
        }

        MathRegion(MathRegion region) : base(region)
        {
            Terms = region.Terms;
            ErrorTerm = region.ErrorTerm;
            Font = region.Font;
            text = region.text;
        }

        public Term[] Terms { get; set; }
        /// <summary>Index of the term in error, -1 for none; an expression in error is drawn red.</summary>
        public int ErrorTerm { get; set; }
        public FontInfo Font { get; set; }
        public int MiddleLine { get { return Size.Height / 2; } }

        public override RegionBase Clone()
        {
            return new MathRegion(this);
        }

        /// <summary>Throws where the terms are no whole expression.</summary>
        public override void PrePainter()
        {
            text = TermsConverter.ToString(Terms);
            Size = TextSize.Measure(text, Font);
        }

        public void DrawToBitmap(SMath.Drawing.Graphics graphics, Point location)
        {
            Draw(graphics.Native, location);
        }

        public NativeImage DrawToBitmap(Color background, bool transparent)
        {
            Bitmap bitmap = new Bitmap(System.Math.Max(1, Size.Width), System.Math.Max(1, Size.Height));
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                if (!transparent) g.Clear(background);
                Draw(g, Point.Empty);
            }
            return SMath.Drawing.Graphics.Specifics.BitmapFromNativeImage(bitmap);
        }

        void Draw(System.Drawing.Graphics g, Point location)
        {
            if (BackColor.A > 0)
                using (Brush back = new SolidBrush(BackColor))
                    g.FillRectangle(back, new Rectangle(location, Size));
            using (Font f = Font.ToFont())
            using (Brush brush = new SolidBrush(ErrorTerm >= 0 ? Color.Red : TextColor))
                g.DrawString(text, f, brush, location);
        }
    }
}
