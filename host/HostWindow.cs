// The example host: does the worksheet program's part for the plug-in, through the SDK stand-in
// and the plug-in's Implementer. Definitions are typed above the regions, one "name := expression"
// a line; evaluation builds a new Store from them and then evaluates each region in order.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SMath.Controls;
using SMath.Manager;
using SMath.Math;

namespace ExampleHost
{
    public class HostWindow : Form
    {
        /// <summary>
        /// The plug-in's Implementer, reached only through the SDK interface. The constructor
        /// initializes it and closing the form disposes it. It supplies the menus, the saved region
        /// type, the XML tag name and new regions.
        /// </summary>
        readonly IPluginCustomRegion plugin = new RadioButtonListRegion.Implementer();
        /// <summary>
        /// One profile, handed to the plug-in's menus, to every region it creates and to every menu
        /// action's arguments.
        /// </summary>
        readonly SessionProfile profile = new SessionProfile();
        /// <summary>
        /// The worksheet that every region of the main window gets as Parent. Its Invalidated and
        /// EvaluationRequested events make this window repaint and re-evaluate.
        /// </summary>
        readonly Worksheet worksheet = new Worksheet();
        readonly TextBox definitions = new TextBox { Multiline = true, Height = 80, Dock = DockStyle.Top, ScrollBars = ScrollBars.Vertical };
        readonly Label values = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        readonly RegionArea area;
        /// <summary>
        /// The region that takes key presses and the wheel and gets the dotted frame. It is null
        /// after a click on empty space and after Open.
        /// </summary>
        RegionBase focused;

        public HostWindow(string file)
        {
            Text = "Example host";
            Size = new Size(640, 520);
            // The plug-in is initialized before its menu items are asked for below and before Open
            // can create regions from a file.
            plugin.Initialize();
            area = new RegionArea(this) { Dock = DockStyle.Fill };
            definitions.Text = "M := mat(\"red\", \"green\", \"blue\", 3, 1)";
            // Every edit of the definitions re-evaluates, but only while automatic calculation is
            // on.
            definitions.TextChanged += delegate { if (GlobalProfile.IsAutoReCalc) Evaluate(); };
            // OnUiThread posts these to the window's thread when they are raised from another
            // thread.
            worksheet.Invalidated += delegate { OnUiThread(area.Invalidate); };
            worksheet.EvaluationRequested += delegate { OnUiThread(Evaluate); };
            Regions = new List<RegionBase>();

            MainMenuStrip = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("File");
            fileMenu.DropDownItems.Add("Open...", null, delegate { Ask(new OpenFileDialog(), Open); });
            fileMenu.DropDownItems.Add("Save...", null, delegate { Ask(new SaveFileDialog(), Save); });
            ToolStripMenuItem calculate = new ToolStripMenuItem("Calculate");
            calculate.DropDownItems.Add("Calculate now", null, delegate { Evaluate(); });
            calculate.DropDownItems.Add(new ToolStripMenuItem("Automatic", null, (s, e) =>
            {
                ToolStripMenuItem item = (ToolStripMenuItem)s;
                // Flips both the check mark and the global flag, which Insert and the definitions
                // box read before evaluating.
                GlobalProfile.IsAutoReCalc = item.Checked = !item.Checked;
            }) { Checked = GlobalProfile.IsAutoReCalc });
            ToolStripMenuItem regionMenu = new ToolStripMenuItem("Region");
            // The clone goes through Insert, so it joins the worksheet, takes the focus and
            // triggers evaluation like any new region.
            regionMenu.DropDownItems.Add("Duplicate region", null, delegate { if (focused != null) Insert(focused.Clone()); });
            regionMenu.DropDownItems.Add("Viewer", null, delegate { ShowViewer(); });
            MainMenuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, calculate, regionMenu });
            // Top-level plug-in buttons get a current-region function that returns null. Any
            // region their action puts into CurrentRegion is therefore inserted.
            MainMenuStrip.Items.AddRange(plugin.GetMenuItems(profile).Select(b => ToMenuItem(b, () => null)).ToArray());

            // Docked controls are laid out from the last added to the first. So the menu sits on
            // top, then the definitions and the values label, and the area fills the rest.
            Controls.Add(area);
            Controls.Add(values);
            Controls.Add(definitions);
            Controls.Add(MainMenuStrip);
            // Open runs last because it creates regions through the initialized plug-in and
            // invalidates the area.
            if (file != null) Open(file);
        }

        /// <summary>The regions in worksheet order.</summary>
        public List<RegionBase> Regions { get; private set; }

        public TextBox Definitions { get { return definitions; } }

        /// <summary>The values that the regions defined at the last evaluation.</summary>
        public string Values { get { return values.Text; } }

        public Worksheet Worksheet { get { return worksheet; } }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            plugin.Dispose();
            base.OnFormClosed(e);
        }

        void OnUiThread(Action action)
        {
            // Before the handle exists there is no message loop to post to, so the action runs at
            // once on the calling thread.
            if (IsHandleCreated && InvokeRequired) BeginInvoke(action);
            else action();
        }

        static void Ask(FileDialog dialog, Action<string> action)
        {
            dialog.Filter = "Worksheet (*.xml)|*.xml";
            // Cancelling the dialog does nothing.
            if (dialog.ShowDialog() == DialogResult.OK) action(dialog.FileName);
        }

        /// <summary>A menu item for a plug-in's button; its action's CurrentRegion is inserted.</summary>
        ToolStripMenuItem ToMenuItem(MenuButton button, Func<RegionBase> current)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(button.Text);
            if (button.Icon != null) item.Image = button.Icon.Unwrap<Bitmap>();
            // Children get the same current function, so a submenu's actions see the same region
            // as their parent's.
            item.DropDownItems.AddRange(button.Children.Select(b => ToMenuItem(b, current)).ToArray());
            if (button.Action != null)
                item.Click += delegate
                {
                    // current is called at click time, not when the menu is built, so context-menu
                    // items see the region focused at the moment of the click.
                    RegionBase region = current();
                    MenuButtonArgs args = new MenuButtonArgs(profile, region);
                    button.Action(args);
                    // A region is inserted only when the action set CurrentRegion to a region
                    // other than the one handed in. An action that edits the current region in
                    // place adds nothing.
                    if (args.CurrentRegion != null && args.CurrentRegion != region) Insert(args.CurrentRegion);
                };
            return item;
        }

        public void Insert(RegionBase region)
        {
            // Parent is set first so that the region's repaint and evaluation requests reach this
            // window's worksheet.
            region.Parent = worksheet;
            Regions.Add(region);
            Focus(region);
            if (GlobalProfile.IsAutoReCalc) Evaluate();
            else area.Invalidate();
        }

        void Focus(RegionBase region)
        {
            // Clears the flag on every other region, so at most one is drawn focused. A null
            // region leaves none focused.
            foreach (RegionBase r in Regions) r.Focused = r == region;
            focused = region;
            area.Invalidate();
        }

        public void Evaluate()
        {
            values.Text = Evaluate(definitions.Text, Regions);
            area.Invalidate();
        }

        /// <summary>A new Store from the definitions, then each region in order; gives the values
        /// that the regions defined, and the lines that could not be read.</summary>
        static string Evaluate(string text, IEnumerable<RegionBase> regions)
        {
            // A new Store on each run, so nothing defined by an earlier evaluation survives into
            // this one.
            Store store = new Store();
            List<string> shown = new List<string>();
            // Splitting on '\n' and trimming also drops the '\r' of Windows line ends. Blank lines
            // are skipped.
            foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                // For "M := mat(...)", at is 2, so the name is "M" and the expression is
                // everything after ":=". An at of 0 (the line starts with ":=") or -1 (there is no
                // ":=") is rejected.
                int at = line.IndexOf(":=", StringComparison.Ordinal);
                try
                {
                    if (at < 1) throw new FormatException("no name := expression");
                    store.AddDefinition(line.Substring(0, at).Trim(), TermsConverter.ToTerms(line.Substring(at + 2)), new Term[0]);
                }
                catch (Exception ex)
                {
                    // A failing line is listed in brackets with its error message, and reading
                    // goes on with the next line.
                    shown.Add(string.Format("[{0}: {1}]", line, ex.Message));
                }
            }
            // The index of the first entry added after the definition lines. Only entries from
            // here on are listed below, so the values show what the regions defined.
            int first = store.Count;
            foreach (RegionEvaluable region in regions.OfType<RegionEvaluable>())
            {
                // The old error is cleared first, so a region that now succeeds stops showing it.
                // A region that throws keeps the message, and the regions after it still run.
                region.ErrorText = null;
                try { region.OnEvaluation(store); }
                catch (Exception ex) { region.ErrorText = ex.Message; }
            }
            for (int k = first; k < store.Count; k++)
                shown.Add(store[k].Name + " = " + TermsConverter.ToString(store[k].Result.ToTerms()));
            // Entries are joined by four spaces. The result is an empty string when nothing was
            // defined and no line failed.
            return string.Join("    ", shown);
        }

        public void Save(string path)
        {
            // Overwrites the file, as UTF-8 without a byte-order mark.
            using (StreamWriter file = new StreamWriter(path, false, new UTF8Encoding(false)))
                Write(file, definitions.Text, Regions);
            Text = "Example host - " + Path.GetFileName(path);
        }

        void Write(TextWriter file, string text, IEnumerable<RegionBase> regions)
        {
            // Layout: a worksheet element holding a definitions element, then one element per
            // region named by TagName. Each region writes its own content inside its element.
            XmlTextWriter writer = new XmlTextWriter(file) { Formatting = Formatting.Indented };
            writer.WriteStartElement("worksheet");
            writer.WriteElementString("definitions", text);
            // Only regions whose type is exactly the plug-in's RegionType are written; the type
            // test does not match subclasses.
            foreach (RegionBase region in regions.Where(r => r.GetType() == plugin.RegionType))
            {
                writer.WriteStartElement(plugin.TagName);
                region.ToXml(writer, new FileParsingContext());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            // Flushes without closing, so the caller's writer stays usable. Save's using block
            // closes the file, and ShowViewer reads the StringWriter afterwards.
            writer.Flush();
        }

        /// <summary>Reads a worksheet: the lists show as saved until the next evaluation.</summary>
        public void Open(string path)
        {
            string text;
            using (StreamReader file = new StreamReader(path))
                Regions = Read(file, worksheet, out text);
            definitions.Text = text;
            // Values are cleared rather than recomputed, so nothing is evaluated on opening.
            values.Text = string.Empty;
            // The old focused region is not in the new list, so the focus is dropped.
            focused = null;
            Text = "Example host - " + Path.GetFileName(path);
            area.Invalidate();
        }

        List<RegionBase> Read(TextReader file, Worksheet sheet, out string text)
        {
            List<RegionBase> regions = new List<RegionBase>();
            text = string.Empty;
            XmlTextReader reader = new XmlTextReader(file);
            // Every node is visited, so the definitions and region elements are found at any depth
            // and in any order. If there are several definitions elements, the last one wins.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "definitions")
                    text = reader.ReadElementContentAsString();
                else if (reader.NodeType == XmlNodeType.Element && reader.Name == plugin.TagName)
                {
                    // Each matching element gets a fresh region from the plug-in. The region then
                    // reads its own content from the reader, which is positioned on that element.
                    RegionBase region = plugin.CreateNew(profile);
                    region.FromXml(reader, new FileParsingContext());
                    region.Parent = sheet;
                    regions.Add(region);
                }
            }
            return regions;
        }

        /// <summary>A viewer of this worksheet: a copy of it shown as the regions' own controls.</summary>
        public Form ShowViewer()
        {
            StringWriter xml = new StringWriter();
            // The worksheet is written to XML and read back, so the viewer's regions are separate
            // copies parented to their own new Worksheet.
            Write(xml, definitions.Text, Regions);
            string text;
            Worksheet sheet = new Worksheet();
            List<RegionBase> regions = Read(new StringReader(xml.ToString()), sheet, out text);
            Form viewer = new Form { Text = "Viewer", Size = new Size(360, 420) };
            // The viewer evaluates its copies against the definitions text as it was when the
            // viewer opened.
            Label shown = new Label { Dock = DockStyle.Bottom, Height = 24, Text = Evaluate(text, regions) };
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            // Only regions that implement IRegionForViewer are shown. Each fills its own
            // 320-pixel-wide panel with controls.
            foreach (IRegionForViewer region in regions.OfType<IRegionForViewer>())
            {
                Panel panel = new Panel { Width = 320 };
                bool showOrdinal = false;
                region.CreateControlContent(panel, ref showOrdinal);
                flow.Controls.Add(panel);
            }
            // Requests from the copied regions re-evaluate only the viewer's copies; the main
            // window's values are untouched.
            sheet.EvaluationRequested += delegate { shown.Text = Evaluate(text, regions); };
            viewer.Controls.Add(flow);
            viewer.Controls.Add(shown);
            viewer.Show(this);
            return viewer;
        }

        /// <summary>Each region's place in the area, one under the other.</summary>
        List<Rectangle> Arrange(Point origin)
        {
            List<Rectangle> bounds = new List<Rectangle>();
            // Regions stack 10 pixels in from the origin, with 16 pixels between them. With
            // heights 30 and 40 and origin (0,0), the tops are at 10 and 56.
            int y = origin.Y + 10;
            foreach (RegionBase region in Regions)
            {
                // PrePainter brings each Size up to date. Painting and hit-testing both go through
                // this method, so they see the same bounds.
                region.PrePainter();
                bounds.Add(new Rectangle(new Point(origin.X + 10, y), region.Size));
                y += region.Size.Height + 16;
            }
            return bounds;
        }

        /// <summary>The region under a point of the area, and the point in its own coordinates.</summary>
        RegionBase Hit(Point p, out PointF local)
        {
            // AutoScrollPosition is zero or negative once scrolled, so the bounds land in client
            // coordinates like the mouse point. Scrolled down 100, the first region's top is at
            // -90.
            List<Rectangle> bounds = Arrange(area.AutoScrollPosition);
            int k = bounds.FindIndex(b => b.Contains(p));
            // A click at (25, 70) on a region placed at (10, 56) gives the local point (15, 14).
            local = k < 0 ? PointF.Empty : new PointF(p.X - bounds[k].X, p.Y - bounds[k].Y);
            return k < 0 ? null : Regions[k];
        }

        public void AreaMouseDown(Point p, MouseButtons button)
        {
            PointF local;
            RegionBase region = Hit(p, out local);
            // Any click moves the focus; a click on empty space clears it and stops there.
            Focus(region);
            if (region == null) return;
            if (button == MouseButtons.Right)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                // Context items use focused as their current region, which Focus has just set to
                // the clicked region.
                menu.Items.AddRange(plugin.GetContextMenuItems(new MenuContext()).Select(b => ToMenuItem(b, () => focused)).ToArray());
                menu.Show(area, p);
            }
            else region.OnMouseDown(new MouseEventOptions(local));
        }

        public void AreaMouseUp(Point p)
        {
            PointF local;
            // Mouse-up reaches the focused region only when the pointer is released over it.
            if (Hit(p, out local) == focused && focused != null) focused.OnMouseUp(new MouseEventOptions(local));
        }

        /// <summary>True where the focused region under the point took the wheel.</summary>
        public bool AreaMouseWheel(Point p, int delta)
        {
            PointF local;
            // A false result, including when no focused region is under the pointer, lets the area
            // scroll instead.
            return Hit(p, out local) == focused && focused != null && focused.OnMouseWheel(new MouseEventOptions(local), delta);
        }

        public void AreaKeyPress(char key)
        {
            if (focused != null) focused.OnKeyPress(new KeyPressEventOptions(key));
        }

        /// <summary>
        /// The drawing and input surface. It holds no regions itself and calls back into the host
        /// for layout, focus and event handling.
        /// </summary>
        class RegionArea : Panel
        {
            readonly HostWindow host;

            public RegionArea(HostWindow host)
            {
                this.host = host;
                AutoScroll = true;
                BackColor = Color.White;
                DoubleBuffered = true;
                // Selectable lets the panel take keyboard focus, which it asks for on mouse down,
                // so that key presses arrive here.
                SetStyle(ControlStyles.Selectable, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                List<Rectangle> bounds = host.Arrange(AutoScrollPosition);
                SMath.Drawing.Graphics g = new SMath.Drawing.Graphics(e.Graphics);
                for (int k = 0; k < bounds.Count; k++)
                {
                    // Each region paints into its arranged rectangle. The focused one also gets a
                    // dotted frame 3 pixels outside it.
                    host.Regions[k].OnPaint(new PaintEventOptions(g, bounds[k]));
                    if (host.Regions[k] == host.focused)
                        using (Pen pen = new Pen(Color.SteelBlue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                            e.Graphics.DrawRectangle(pen, Rectangle.Inflate(bounds[k], 3, 3));
                }
                Rectangle last = bounds.LastOrDefault();
                // The scrollable size comes from the layout: the widest right edge plus 10, and
                // the last bottom converted back to unscrolled coordinates plus 10. With no
                // regions and no scroll this gives 10 by 10.
                AutoScrollMinSize = new Size(bounds.Select(b => b.Right).DefaultIfEmpty(0).Max() + 10, last.Bottom - AutoScrollPosition.Y + 10);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                Focus();
                host.AreaMouseDown(e.Location, e.Button);
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                host.AreaMouseUp(e.Location);
                base.OnMouseUp(e);
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                // Once a region has used the wheel, the event is marked handled so it is not
                // passed on. Otherwise the base class scrolls the panel.
                if (!host.AreaMouseWheel(e.Location, e.Delta)) base.OnMouseWheel(e);
                else if (e is HandledMouseEventArgs) ((HandledMouseEventArgs)e).Handled = true;
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                host.AreaKeyPress(e.KeyChar);
                base.OnKeyPress(e);
            }
        }
    }
}
