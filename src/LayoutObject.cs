/*
 * Base class for a rectangular item on a layout grid, holding its rectangle, a list of overlays
 * drawn on top, selection and hover flags, and an arbitrary referenced object. Moving the
 * rectangle through Left or Top shifts every overlay by the same amount, so overlays keep their
 * place relative to the item. Resizing runs on a 15-pixel grid: a point is hit-tested against the
 * 3-pixel corner and edge zones, and the matching Adjust method snaps that edge to the grid, then
 * applies the drag only if the size stays at least 15. UpdatePosition records the rectangle so
 * UndoPosition can restore it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SyreDex
{
    public abstract class LayoutObject
    {
        protected List<ObjectOverlay> _layers;                  // handles contents of grid cell
        protected Rectangle _area;                              // Size of this object
        /// <summary>
        /// Snapshot written by UpdatePosition and read by UndoPosition; until UpdatePosition runs
        /// it is an all-zero rectangle.
        /// </summary>
        private Rectangle _originalArea;
        private Point mouseStartPos;
        /// <summary>
        /// The point last passed to SetMouseOffset, made relative to the object's top-left corner.
        /// </summary>
        private Point mouseOffsetPos;
        private const int BOUNDARY_MARGIN = 3;                  // Boundary square for grid stretching.
        protected bool _selected;                               // This object is currently clicked
        protected bool _mouseOverHighlight;                     // this object is mouseovered
        private LayoutObjectType _type;                         // The type of item this object represents: 
                                                                // the object can still be drawn as something different,
                                                                // but its selection behavior and such is what its LayoutObjectType
                                                                // represents.
        private Object _reference;                              // A reference to something in the Views list if it's a wall or Group object, 
                                                                // preset if it's a preset, DTG or Null if it's Null.
        private LayoutGrid _parentGrid;                         // Which grid the object belongs to.  It is the layoutgrid, not the PopOver grid
                                                                // (awesome name, isn't it?)

        private bool _resizable;
        private bool _dragSelectable;
        private bool _selectable;
        private bool _drawShadows;

        public LayoutObject()
        {
            _area = new Rectangle();
            _originalArea = new Rectangle();
            _layers = new List<ObjectOverlay>();
            _reference = null;
            _selected = false;
            _mouseOverHighlight = false;

            // All four behaviour flags start true.
            Resizable = true;
            DragSelectable = true;
            Selectable = true;
            DrawShadows = true;
        }

        public virtual LayoutGrid ParentGrid
        {
            get { return _parentGrid; }
            set { _parentGrid = value; }
        }

        public LayoutObjectType LayoutObjectType
        {
            get { return _type; }
            set { _type = value; }
        }

        public Object ReferencedObject
        {
            get { return _reference; }
            set { _reference = value; }
        }

        /// <summary>
        /// Rectangle is a struct, so callers get a copy and changing it does not move the object.
        /// </summary>
        public Rectangle Boundary
        {
            get { return _area; }
        }

        public void UpdatePosition()
        {
            _originalArea.X = Left;
            _originalArea.Y = Top;
            _originalArea.Height = Height;
            _originalArea.Width = Width;
        }
        public void UndoPosition()
        {
            // Left and Top go through their setters, so overlays move back with the object; Width
            // and Height do not touch overlays.
            Left = _originalArea.X;
            Top = _originalArea.Y;
            Width = _originalArea.Width;
            Height = _originalArea.Height;
        }

        public void SetMouseOffset(int x, int y)
        {
            mouseStartPos = new Point(x, y);
            // A press at (110, 60) on an object at (100, 50) stores offset (10, 10).
            mouseOffsetPos = new Point(x - _area.Left, y - _area.Top);
        }

        public Point GetMouseOffset()
        {
            return mouseOffsetPos;
        }

        public Point GetMouseStartPos()
        {
            return mouseStartPos;
        }

        public virtual bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool Contains(Point p)
        {
            return _area.Contains(p);
        }

        public bool IntersectsWith(Rectangle r)
        {
            return _area.IntersectsWith(r);
        }

        public bool MouseOverHighlight
        {
            get { return _mouseOverHighlight; }
            set { _mouseOverHighlight = value; }
        }

        public bool Resizable
        {
            get { return _resizable; }
            set { _resizable = value; }
        }

        public bool DragSelectable
        {
            get { return _dragSelectable; }
            set { _dragSelectable = value; }
        }

        public bool Selectable
        {
            get { return _selectable; }
            set { _selectable = value; }
        }

        public bool DrawShadows
        {
            get { return _drawShadows; }
            set { _drawShadows = value; }
        }

        public virtual int Width
        {
            get { return _area.Width; }
            set { _area.Width = value; }
        }

        public virtual int Height
        {
            get { return _area.Height; }
            set { _area.Height = value; }
        }

        public virtual int Top
        {
            get
            {
                return _area.Top;
            }
            set
            {
                // Each overlay moves by the same delta: raising Top from 50 to 80 subtracts 50 -
                // 80 = -30, so every overlay's Top grows by 30.
                int tempy = _area.Y;
                _area.Y = value;

                foreach (ObjectOverlay layer in _layers)
                {
                    layer.Top -= tempy - _area.Y;
                }
            }
        }

        public virtual int Left
        {
            get { return _area.Left; }
            set
            {
                int tempx = _area.X;
                _area.X = value;

                foreach (ObjectOverlay layer in _layers)
                {
                    // Null overlay entries are skipped here.
                    if (layer != null)
                        layer.Left -= tempx - _area.X;
                }
            }
        }

        public bool InNWStretch(Point p)
        {
            // Upper bounds are exclusive, so with a margin of 3 an object at (100, 50) has its NW
            // zone at X 100-102 and Y 50-52.
            if (p.X >= _area.X && p.X < _area.X + BOUNDARY_MARGIN
                 && p.Y >= _area.Y && p.Y < _area.Y + BOUNDARY_MARGIN)
                return true;
            return false;
        }

        public bool InNEStretch(Point p)
        {
            // The right edge X + Width is excluded, so X 100 with Width 60 gives an NE zone of X
            // 157-159.
            if (p.X < _area.X + _area.Width && p.X >= _area.X + _area.Width - BOUNDARY_MARGIN
                     && p.Y >= _area.Y && p.Y < _area.Y + BOUNDARY_MARGIN)
                return true;

            return false;
        }

        public bool InSWStretch(Point p)
        {
            if (p.X >= _area.X && p.X < _area.X + BOUNDARY_MARGIN
                 && p.Y < _area.Y + _area.Height && p.Y >= _area.Y + _area.Height - BOUNDARY_MARGIN)
                return true;
            return false;
        }

        public bool InSEStretch(Point p)
        {
            if (p.X < _area.X + _area.Width && p.X >= _area.X + _area.Width - BOUNDARY_MARGIN
                 && p.Y < _area.Y + _area.Height && p.Y >= _area.Y + _area.Height - BOUNDARY_MARGIN)
                return true;
            return false;
        }

        /// <summary>
        /// Edge zones leave out the corner squares so a point maps to one handle.
        /// </summary>
        public bool InNStretch(Point p)
        {
            // With X 100 and Width 60 the north zone spans X 103-156, between the two corner
            // squares.
            if (p.X >= _area.X + BOUNDARY_MARGIN && p.X < _area.X + _area.Width - BOUNDARY_MARGIN
                 && p.Y >= _area.Y && p.Y < _area.Y + BOUNDARY_MARGIN)
                return true;
            return false;
        }

        public bool InSStretch(Point p)
        {
            if (p.X >= _area.X + BOUNDARY_MARGIN && p.X < _area.X + _area.Width - BOUNDARY_MARGIN
                 && p.Y >= _area.Y + _area.Height - BOUNDARY_MARGIN && p.Y < _area.Y + _area.Height)
                return true;
            return false;
        }

        public bool InEStretch(Point p)
        {
            if (p.X < _area.X + _area.Width && p.X >= _area.X + _area.Width - BOUNDARY_MARGIN
                     && p.Y >= _area.Y + BOUNDARY_MARGIN && p.Y < _area.Y + _area.Height - BOUNDARY_MARGIN)
                return true;
            return false;
        }

        public bool InWStretch(Point p)
        {
            if (p.X >= _area.X && p.X < _area.X + BOUNDARY_MARGIN
                     && p.Y >= _area.Y + BOUNDARY_MARGIN && p.Y < _area.Y + _area.Height - BOUNDARY_MARGIN)
                return true;
            return false;
        }

        public void AdjustNStretch(int yOffset)
        {
            // yOffset is the absolute mouse Y; Top snaps down to the grid first, even when the
            // stretch is then refused. Example: Top 47 snaps to 45 with Height 60; yOffset 38
            // truncates to 30; 60 - (30 - 45) = 75 is at least 15, so Height becomes 75 and Top
            // 30.
            SnapToGridTopPos();
            int actualyOffset = yOffset / 15 * 15;
            if (Height - (actualyOffset - Top) >= 15)
            {
                // Height must change before Top is overwritten, because the expression reads the
                // old Top; swapping the lines would make the difference zero.
                Height -= (actualyOffset - Top);
                Top = actualyOffset;
            }
        }

        public void AdjustWStretch(int xOffset)
        {
            SnapToGridLeftPos();
            // Same rule as the north edge on the X axis: Left 47 snaps to 45, and a mouse X of 38
            // gives a new Left of 30 with Width grown by 15.
            int actualxOffset = xOffset / 15 * 15;
            if (Width - (actualxOffset - Left) >= 15)
            {
                Width -= (actualxOffset - Left);
                Left = actualxOffset;
            }
        }

        public void AdjustSStretch(int yOffset)
        {
            SnapToGridBottomPos();
            // The delta is the mouse Y minus the current bottom, truncated toward zero to a
            // multiple of 15. Top 30 with Height 47 snaps to 60, giving bottom 90; a mouse Y of
            // 122 gives 32, truncated to 30, so Height becomes 90, while a delta of -20 truncates
            // to -15.
            int actualyOffset = (yOffset - (Top + Height)) / 15 * 15;
            if (Height + actualyOffset >= 15)
                Height += actualyOffset;
        }

        public void AdjustEStretch(int xOffset)
        {
            SnapToGridRightPos();
            // Same as the south edge on the X axis: the delta from the right edge Left + Width is
            // truncated to a multiple of 15 before it is added.
            int actualxOffset = (xOffset - (Left + Width)) / 15 * 15;
            if (Width + actualxOffset >= 15)
                Width += actualxOffset;
        }

        public void AdjustNWStretch(int xOffset, int yOffset, bool lockAspectRatio)
        {
            {
                // When lockAspectRatio is true nothing changes; otherwise each axis is adjusted
                // independently.
                if (!lockAspectRatio)
                {
                    AdjustNStretch(yOffset);
                    AdjustWStretch(xOffset);
                }
            }
        }

        public void AdjustNEStretch(int xOffset, int yOffset, bool lockAspectRatio)
        {
            {
                if (!lockAspectRatio)
                {
                    AdjustNStretch(yOffset);
                    AdjustEStretch(xOffset);
                }
            }
        }

        public void AdjustSWStretch(int xOffset, int yOffset, bool lockAspectRatio)
        {
            {
                if (!lockAspectRatio)
                {
                    AdjustSStretch(yOffset);
                    AdjustWStretch(xOffset);
                }
            }
        }

        public void AdjustSEStretch(int xOffset, int yOffset, bool lockAspectRatio)
        {
            {
                if (!lockAspectRatio)
                {
                    AdjustSStretch(yOffset);
                    AdjustEStretch(xOffset);
                }
            }
        }

        private void SnapToGridLeftPos()
        {
            // Integer division truncates toward zero, so 47 becomes 45 and -7 becomes 0.
            Left = (Left / 15) * 15;
        }

        private void SnapToGridRightPos()
        {
            // Width is rounded up to the next multiple of 15, so 47 becomes 60 and 45 stays 45.
            Width = (Width % 15 != 0) ? (Width / 15 + 1) * 15 : Width;
        }

        private void SnapToGridTopPos()
        {
            Top = (Top / 15) * 15;
        }

        private void SnapToGridBottomPos()
        {
            // Height is rounded up the same way, so 61 becomes 75.
            Height = (Height % 15 != 0) ? (Height / 15 + 1) * 15 : Height;
        }

        public virtual void Paint(Graphics g)
        {
            // Both brushes are created on every paint and disposed at the end of the method.
            SolidBrush selectedBrush = new SolidBrush(Color.FromArgb(250, Color.LightSlateGray));
            LinearGradientBrush normalBrush = new LinearGradientBrush(_area, Color.Gray, Color.FromArgb(80, 80, 80), 45);

            // Shadows
            if (DrawShadows)
            {
                // The shadow starts 5 pixels right and down and is 15 pixels larger each way, so
                // it reaches 20 pixels past the right and bottom edges; it is drawn first so the
                // body covers most of it.
                Rectangle backing = new Rectangle(_area.X + 5, _area.Y + 5,
                                                  _area.Width + 15, _area.Height + 15);
                GraphicsPath gp = UIGraphics.MakeRoundedRect(_area.X + 5, _area.Y + 5,
                                         _area.Width + 15, _area.Height + 15, 5);
                PathGradientBrush brush = new PathGradientBrush(gp);
                // The gradient runs from solid black at the path's centre to black at alpha 20 at
                // its rounded edge.
                brush.CenterColor = Color.Black;
                brush.SurroundColors = new Color[1] { Color.FromArgb(20, Color.Black) };
                g.FillRectangle(brush, backing);
                brush.Dispose(); brush = null;
                gp.Dispose(); gp = null;
            }

            // actual rectangle
            Pen p;
            // Both branches use the same black outline; only the fill brush differs.
            if (!_selected)
            {
                p = new Pen(Color.Black);
                g.FillRectangle(normalBrush, _area);
                g.DrawRectangle(p, _area);
            }
            else
            {
                p = new Pen(Color.Black);
                g.FillRectangle(selectedBrush, _area);
                g.DrawRectangle(p, _area);
            }

            // Overlays are painted after the body, so they appear on top of it.
            foreach (ObjectOverlay overlay in _layers)
            {
                overlay.Paint(g);
            }

            p.Dispose(); p = null;
            normalBrush.Dispose(); normalBrush = null;
            selectedBrush.Dispose(); selectedBrush = null;
        }

        public virtual void OnDragOver(object sender, int x, int y, DragDropObject ddObject)
        {
            // Dragging over sets the selection flag; nothing in this class clears it again.
            _selected = true;
        }

        public virtual bool OnDragDrop(object sender, int x, int y, DragDropObject ddObject, ref object updateObject)
        {
            // Only the first entry of the dragged references is stored, and the method always
            // returns true.
            _reference = ddObject.Reference[0].reference;
            return true;
        }

        public virtual void OnDragDrop(object sender, int x, int y, DragDropObject ddObject)
        {
        }

        public virtual bool OnDragDropToSelectedObjects(object sender, int x, int y, DragDropObject ddObject, ref object updateObject)
        {
            return true;
        }

        public virtual bool OnDragDropToGroupedObjects(object sender, int x, int y, DragDropObject ddObject, ref object updateObject)
        {
            return true;
        }

        public virtual void OnDragLeave(object sender, int x, int y)
        {
        }

        public virtual void OnMouseEnter(MouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(EventArgs e)
        {
        }

        public virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        public virtual void OnMouseClick(Object sender, MouseEventArgs e)
        {

        }

        public virtual void OnMouseClick(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual bool SelectedSubComponents(Point p)
        {
            return false;
        }

        /// <summary>
        /// Adds this object to the target table's layout before removing it from its current
        /// ParentGrid, and does nothing when that layout is null.
        /// </summary>
        public virtual void MoveToLayout(LayoutTable layoutWall)
        {
            if (layoutWall.Layout != null)
            {
                layoutWall.Layout.AddLayoutObject(this, null);
                ParentGrid.Remove(this);
            }
        }

    
    }
}
