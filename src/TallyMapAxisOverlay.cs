/*
 * Draws one tally map axis, inputs or outputs, as a strip of outlined cells, one per item, and
 * accepts dragged input or output settings onto it. Items enter through AddItem, which also
 * records their lock state; BuildShapeCache must then be run, because Paint only draws items that
 * have a cached rectangle and outline. MoveViewingWindow stores a translation that Paint applies,
 * so scrolling moves the cells along the axis only. A drop passes each matching item to the parent
 * TallyMapControl. The mouse handlers are empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// One axis of a tally map: the inputs or the outputs, drawn as a row or column of named cells
    /// that line up with the grid's 30 pixel cells.
    /// </summary>
    public class TallyMapAxisOverlay : ObjectOverlay, ITallyMapComponent
    {
        // Saved by name in the session file, so the names must not change.
        public enum Orientation { VERTICAL, HORIZONTAL }
        /// <summary>
        /// The kind picks which settings type a drop accepts, which of the map's two axis fonts is
        /// used, and the fill colour of unlocked cells.
        /// </summary>
        public enum IOType { INPUT, OUTPUT }

        /// <summary>
        /// Per-item state kept beside the items; Locked and IsLocked read the same field. A locked
        /// cell is drawn darker, with grey text.
        /// </summary>
        public class AxisItemProperties
        {
            private bool _locked;

            public bool Locked
            {
                get { return _locked; }
                set { _locked = value; }
            }

            public bool IsLocked()
            {
                return _locked;
            }
        }

        // Room kept free for the scroll arrows on the grid side of the axis.
        private const int ARROW_MARGIN = 14;
        /// <summary>
        /// Padding on each side of a name. BuildShapeCache adds both margins to a measured name
        /// width, and Paint subtracts the same amounts from the text box, so the name that sets the
        /// thickness fits without being trimmed.
        /// </summary>
        private const int TEXT_MARGIN = 6;

        /// <summary>
        /// Gives the fonts through its TallyMap and takes the items dropped on the axis.
        /// </summary>
        private TallyMapControl _parentTallyMapCtl;
        /// <summary>
        /// Only stored and returned here.
        /// </summary>
        private TallyMapScrollControl _parentScrollControl;
        private Orientation _orientation;
        private IOType _ioType;
        private int _minThickness;
        /// <summary>
        /// The items in drawing order; the index of an item here is also its index in _itemRects
        /// and _itemShapes.
        /// </summary>
        private List<object> _items = new List<object>();
        /// <summary>
        /// Keyed by the item object itself, so it also stops the same item being added twice.
        /// </summary>
        private Dictionary<object, AxisItemProperties> _itemProperties = new Dictionary<object, AxisItemProperties>();
        // One cell rectangle and one outline per item, in axis coordinates.
        private List<Rectangle> _itemRects = new List<Rectangle>();
        private List<GraphicsPath> _itemShapes = new List<GraphicsPath>();
        /// <summary>
        /// -1 means no cell is highlighted.
        /// </summary>
        private int _highlightedIndex = -1;
        private bool _showScrollUpArrows;
        private bool _showScrollLeftArrows;
        /// <summary>
        /// The scrolling translation applied by Paint; it holds the same offset as scrollingOffset.
        /// </summary>
        private Matrix mx = new Matrix();
        private Point scrollingOffset = new Point(0, 0);

        public TallyMapAxisOverlay(TallyMapControl parentCtrl, IOType ioType, Orientation orientation, int minThickness)
        {
            _parentTallyMapCtl = parentCtrl;
            _ioType = ioType;
            _orientation = orientation;
            _minThickness = minThickness;
            // With no items yet, the axis gets length 0 and the minimum thickness across.
            BuildShapeCache(true);
        }

        public Orientation AxisOrientation
        {
            get { return _orientation; }
        }

        public IOType AxisIOType
        {
            get { return _ioType; }
        }

        /// <summary>
        /// Turns the axis; the cell shapes and size follow.
        /// </summary>
        public void SetOrientation(Orientation orientation, int minThickness)
        {
            _orientation = orientation;
            _minThickness = minThickness;
            // The old offset lay along the old direction, so it is cleared before the cells are
            // rebuilt.
            scrollingOffset = new Point(0, 0);
            mx = new Matrix();
            BuildShapeCache(true);
        }

        public bool ShowScrollUpArrows
        {
            get { return _showScrollUpArrows; }
            set { _showScrollUpArrows = value; }
        }

        public bool ShowScrollLeftArrows
        {
            get { return _showScrollLeftArrows; }
            set { _showScrollLeftArrows = value; }
        }

        /// <summary>
        /// Gives the live list. Items should still be added through AddItem, because Paint looks up
        /// every item's properties by the item.
        /// </summary>
        public IList GetItems()
        {
            return _items;
        }

        /// <summary>
        /// Appends the item to the axis, unlocked. An item already on the axis is left as it is.
        /// Call BuildShapeCache afterwards.
        /// </summary>
        public void AddItem(object item)
        {
            // Null items and items already on the axis are skipped.
            if (item == null || _itemProperties.ContainsKey(item))
                return;
            _items.Add(item);
            _itemProperties[item] = new AxisItemProperties();
        }

        /// <summary>
        /// Returns null for an item that is not on this axis.
        /// </summary>
        public AxisItemProperties GetAxisItemProperty(object item)
        {
            AxisItemProperties prop;
            if (item != null && _itemProperties.TryGetValue(item, out prop))
                return prop;
            return null;
        }

        public TallyMapScrollControl GetParentControl()
        {
            return _parentScrollControl;
        }

        public void SetParentControl(TallyMapScrollControl parentCtl)
        {
            _parentScrollControl = parentCtl;
        }

        private Font CreateAxisFont()
        {
            // Without a map a fixed font is used. The caller owns the returned font:
            // BuildShapeCache and Paint both dispose it.
            TallyMap map = _parentTallyMapCtl != null ? _parentTallyMapCtl.TallyMap : null;
            if (map == null)
                return new Font("Arial", 9);
            if (_ioType == IOType.INPUT)
                return new Font(map.InputAxisFontName, map.InputAxisFontSize);
            return new Font(map.OutputAxisFontName, map.OutputAxisFontSize);
        }

        private static string GetItemName(object item)
        {
            ITableEntry entry = item as ITableEntry;
            // Table entries show their displayed name, anything else its ToString; AddItem keeps
            // null items out.
            return entry != null ? entry.DisplayedName : item.ToString();
        }

        /// <summary>
        /// Rebuilds the cell rectangles and outlines. With resize, the axis also takes its size
        /// from the items: 30 pixels along the axis per item, and across it the widest name in the
        /// map's axis font, at least the minimum thickness.
        /// </summary>
        public void BuildShapeCache(bool resize)
        {
            if (resize)
            {
                int thickness = _minThickness;
                // Measured on a bitmap so that no window handle is needed.
                using (Bitmap bmp = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = CreateAxisFont())
                {
                    foreach (object item in _items)
                    {
                        // A name measuring 80.2 pixels gives 81 + 14 + 2 × 6 = 107, so with a
                        // minimum thickness of 100 the axis becomes 107 pixels thick.
                        int w = (int)Math.Ceiling(g.MeasureString(GetItemName(item), font).Width) + ARROW_MARGIN + 2 * TEXT_MARGIN;
                        if (w > thickness)
                            thickness = w;
                    }
                }
                // Each item adds one grid cell of length, so 4 items make the axis four grid cells
                // long.
                int length = _items.Count * TallyMapGridOverlay.TALLYMAP_GRID_WIDTH;
                if (_orientation == Orientation.VERTICAL)
                {
                    Width = thickness;
                    Height = length;
                }
                else
                {
                    Width = length;
                    Height = thickness;
                }
            }

            // The old outlines hold GDI+ resources, so they are disposed before the list is
            // emptied.
            foreach (GraphicsPath gp in _itemShapes)
                gp.Dispose();
            _itemShapes.Clear();
            _itemRects.Clear();
            for (int i = 0; i < _items.Count; i++)
            {
                Rectangle r;
                // Vertical cells stack downwards across the full width; horizontal cells sit side
                // by side across the full height. Both use the current Width and Height, so a
                // resize must come first when those change.
                if (_orientation == Orientation.VERTICAL)
                    r = new Rectangle(0, i * TallyMapGridOverlay.TALLYMAP_GRID_HEIGHT, Width, TallyMapGridOverlay.TALLYMAP_GRID_HEIGHT);
                else
                    r = new Rectangle(i * TallyMapGridOverlay.TALLYMAP_GRID_WIDTH, 0, TallyMapGridOverlay.TALLYMAP_GRID_WIDTH, Height);
                _itemRects.Add(r);
                // Inset by 1 and narrowed by 3 so the outline stays inside its cell and
                // neighbouring cells keep a gap between them.
                _itemShapes.Add(UIGraphics.MakeChippedRect(r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3));
            }
        }

        public void HighlightItem(int i)
        {
            // An index outside the items clears the highlight instead of failing; Paint compares
            // each cell's index against it.
            _highlightedIndex = (i >= 0 && i < _items.Count) ? i : -1;
        }

        public void Unhighlight()
        {
            _highlightedIndex = -1;
        }

        public void Unselect()
        {
            // Does the same as Unhighlight.
            _highlightedIndex = -1;
        }

        /// <summary>
        /// Moves the drawing along the axis only: a vertical axis follows y, a horizontal one x.
        /// Offsets are zero or negative.
        /// </summary>
        public Point MoveViewingWindow(int x, int y, bool limitToOverlay = false, TallyMapScrollControl.MoveResult result = null)
        {
            TallyMapScrollControl.MoveResultFlags retFlag = TallyMapScrollControl.MoveResultFlags.NONE;
            // The coordinate across the axis is dropped, so a vertical axis never shifts sideways.
            if (_orientation == Orientation.VERTICAL)
                x = 0;
            else
                y = 0;
            // A positive offset would move the first cell away from the start; it is clamped to 0
            // and the flag tells the caller which edge was hit. For a vertical axis, (15, 40)
            // gives (0, 0) with BOUNDARY_TOP, and (0, -60) gives (0, -60) with no flag.
            if (x > 0)
            {
                x = 0;
                retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_LEFT;
            }
            if (y > 0)
            {
                y = 0;
                retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_TOP;
            }
            mx = new Matrix(1, 0, 0, 1, x, y);
            scrollingOffset = new Point(x, y);
            if (result != null)
                result.moveResult = retFlag;
            return scrollingOffset;
        }

        public override void Paint(Graphics g)
        {
            // This replaces, rather than adds to, any transform already set on the graphics.
            g.Transform = mx;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The clip bounds come back in the translated coordinates, so they can be compared
            // directly with the cell rectangles to skip cells scrolled out of view.
            RectangleF vb = g.VisibleClipBounds;
            Font font = CreateAxisFont();
            Pen borderPen = new Pen(Color.Black);
            SolidBrush textBrush = new SolidBrush(Color.FromArgb(230, 230, 240));
            SolidBrush lockedTextBrush = new SolidBrush(Color.FromArgb(140, 140, 150));
            SolidBrush arrowBrush = new SolidBrush(Color.FromArgb(200, 200, 220));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            StringFormat rotatedSf = new StringFormat(StringFormatFlags.NoWrap);
            rotatedSf.Trimming = StringTrimming.EllipsisCharacter;

            // Bounded by both lists, so items added since the last BuildShapeCache are not drawn.
            for (int i = 0; i < _items.Count && i < _itemRects.Count; i++)
            {
                Rectangle r = _itemRects[i];
                if (!vb.IntersectsWith(r))
                    continue;
                bool locked = _itemProperties[_items[i]].IsLocked();
                Color c1, c2;
                // The highlight wins over the lock, and the lock over the input or output colour.
                if (i == _highlightedIndex)
                {
                    c1 = Color.FromArgb(120, 130, 160);
                    c2 = Color.FromArgb(90, 95, 120);
                }
                else if (locked)
                {
                    c1 = Color.FromArgb(35, 35, 40);
                    c2 = Color.FromArgb(25, 25, 30);
                }
                else if (_ioType == IOType.INPUT)
                {
                    c1 = Color.FromArgb(70, 73, 90);
                    c2 = Color.FromArgb(50, 50, 65);
                }
                else
                {
                    c1 = Color.FromArgb(70, 85, 75);
                    c2 = Color.FromArgb(50, 60, 55);
                }
                // The shade runs along the axis direction.
                LinearGradientBrush fill = new LinearGradientBrush(r, c1, c2, _orientation == Orientation.VERTICAL ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);
                g.FillPath(fill, _itemShapes[i]);
                g.DrawPath(borderPen, _itemShapes[i]);
                fill.Dispose();

                string name = GetItemName(_items[i]);
                Brush b = locked ? lockedTextBrush : textBrush;
                if (_orientation == Orientation.VERTICAL)
                {
                    // Names end next to the grid, on the right.
                    RectangleF tr = new RectangleF(r.X + TEXT_MARGIN, r.Y, r.Width - ARROW_MARGIN - 2 * TEXT_MARGIN, r.Height);
                    // Far alignment ends the name at the right of the box, and a name too long for
                    // it is cut with an ellipsis.
                    g.DrawString(name, font, b, tr, sf);
                    if (_showScrollLeftArrows)
                        UIGraphics.DrawFilledTriangle(g, borderPen, arrowBrush, r.Right - ARROW_MARGIN + 2, r.Y + r.Height / 2 - 4, 8, UIGraphics.TriangleDirection.LEFT);
                }
                else
                {
                    // Names read upwards and start next to the grid, at the bottom.
                    float textHeight = g.MeasureString(name, font).Height;
                    // The state is saved so that the rotation below does not carry over to the
                    // next cell.
                    GraphicsState gs = g.Save();
                    // The origin moves to the bottom of the text area, with the text's height
                    // centred across the cell.
                    g.TranslateTransform(r.X + (r.Width - textHeight) / 2, r.Bottom - ARROW_MARGIN - TEXT_MARGIN);
                    // After the 270 degree turn, x runs up the cell, so the text box's width is
                    // taken from the cell height less the margins.
                    g.RotateTransform(270);
                    g.DrawString(name, font, b, new RectangleF(0, 0, r.Height - ARROW_MARGIN - 2 * TEXT_MARGIN, textHeight), rotatedSf);
                    g.Restore(gs);
                    // Drawn after the restore, in plain axis coordinates.
                    if (_showScrollUpArrows)
                        UIGraphics.DrawFilledTriangle(g, borderPen, arrowBrush, r.X + r.Width / 2 - 4, r.Bottom - ARROW_MARGIN + 2, 8, UIGraphics.TriangleDirection.UP);
                }
            }

            // Every brush, pen, format and font made for this paint is released here.
            rotatedSf.Dispose();
            sf.Dispose();
            arrowBrush.Dispose();
            lockedTextBrush.Dispose();
            textBrush.Dispose();
            borderPen.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// The axis does nothing on clicks; it reacts only to drag and drop.
        /// </summary>
        public void OnMouseClick(MouseEventArgs e)
        {
        }

        public void OnMouseDown(MouseEventArgs e)
        {
        }

        public void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        // Accepts a dragged DragDropObject that carries at least one item of this axis' kind.
        private bool AcceptsDrop(DragEventArgs drgevent)
        {
            DragDropObject ddObject = TallyMapControl.GetDragDropObject(drgevent);
            if (ddObject == null)
                return false;
            // One reference of the right kind is enough for the drag to show Copy.
            foreach (TargetReferenceObject t in ddObject.Reference)
            {
                if (IsAxisItemType(t.reference))
                    return true;
            }
            return false;
        }

        private bool IsAxisItemType(object item)
        {
            // Input axes take GPIInputCfg and output axes take GPIOutputCfg.
            return _ioType == IOType.INPUT ? item is GPIInputCfg : item is GPIOutputCfg;
        }

        public void OnDragEnter(DragEventArgs drgevent)
        {
            // Set on both enter and over so the cursor keeps showing whether a drop is accepted.
            drgevent.Effect = AcceptsDrop(drgevent) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void OnDragOver(DragEventArgs drgevent)
        {
            drgevent.Effect = AcceptsDrop(drgevent) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void OnDragLeave(EventArgs e)
        {
        }

        public void OnDragDrop(DragEventArgs drgevent)
        {
            DragDropObject ddObject = TallyMapControl.GetDragDropObject(drgevent);
            if (ddObject == null)
                return;
            // Each reference of this axis' kind is passed to the parent control in turn;
            // references of any other kind are skipped.
            foreach (TargetReferenceObject t in ddObject.Reference)
            {
                if (IsAxisItemType(t.reference))
                    _parentTallyMapCtl.AddAxisItem(t.reference);
            }
        }
    }
}
