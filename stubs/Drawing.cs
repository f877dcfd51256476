// Stand-in for the host's SDK, namespace SMath.Drawing: fonts, brushes, pens and a graphics that
// draws on System.Drawing. Not the host's own code.
using System;
using System.Drawing;

namespace SMath.Drawing
{
    [Flags]
    public enum FontfaceStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikethrough = 8 }

    public class FontInfo
    {
        public FontInfo(string name, float size, FontfaceStyle style) : this(name, size, (FontStyle)(int)style) { }

        public FontInfo(string name, float size, FontStyle style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; private set; }
        public float Size { get; private set; }
        public FontStyle Style { get; private set; }

        internal Font ToFont()
        {
            return new Font(Name, Size, Style, GraphicsUnit.Point);
        }

        /// <summary>The form that System.Drawing's FontConverter reads back.</summary>
        public override string ToString()
        {
            using (Font font = ToFont())
                return new FontConverter().ConvertToInvariantString(font);
        }
    }

    public class ColorBrush
    {
        public ColorBrush(Color color) { Color = color; }

        public Color Color { get; private set; }
    }

    public class ColorPen
    {
        public ColorPen(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; private set; }
        public float Width { get; private set; }
    }

    public static class ColorBrushes
    {
        public static ColorBrush Black { get { return new ColorBrush(Color.Black); } }
    }

    public class StringOptions
    {
        StringOptions(StringFormat format) { Format = format; }

        public static StringOptions GenericTypographic { get { return new StringOptions(StringFormat.GenericTypographic); } }

        internal StringFormat Format { get; private set; }
    }

    /// <summary>An image of the platform, handed around by the host.</summary>
    public class NativeImage
    {
        readonly object image;

        internal NativeImage(object image) { this.image = image; }

        public T Unwrap<T>()
        {
            return (T)image;
        }
    }

    /// <summary>Draws on a System.Drawing.Graphics.</summary>
    public class Graphics
    {
        public Graphics(System.Drawing.Graphics native) { Native = native; }

        internal System.Drawing.Graphics Native { get; private set; }

        public void FillRectangle(ColorBrush brush, float x, float y, float width, float height)
        {
            using (Brush b = new SolidBrush(brush.Color))
                Native.FillRectangle(b, x, y, width, height);
        }

        public void FillEllipse(ColorBrush brush, float x, float y, float width, float height)
        {
            using (Brush b = new SolidBrush(brush.Color))
                Native.FillEllipse(b, x, y, width, height);
        }

        public void DrawEllipse(ColorPen pen, float x, float y, float width, float height)
        {
            using (Pen p = new Pen(pen.Color, pen.Width))
                Native.DrawEllipse(p, x, y, width, height);
        }

        public void DrawString(string text, FontInfo font, ColorBrush brush, float x, float y, float width, StringOptions options)
        {
            using (Font f = font.ToFont())
            using (Brush b = new SolidBrush(brush.Color))
                Native.DrawString(text, f, b, new RectangleF(x, y, width, 10000), options.Format);
        }

        public static class Specifics
        {
            public static FontFamily GenericMonospace { get { return FontFamily.GenericMonospace; } }

            public static NativeImage BitmapFromNativeImage<T>(T image)
            {
                return new NativeImage(image);
            }
        }
    }
}
