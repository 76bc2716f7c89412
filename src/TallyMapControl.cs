using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Shows one tally map: the input axis, the output axis and the crosspoint grid, each in its
    /// own TallyMapScrollControl. The vertical axis sits left of the grid and the horizontal axis
    /// above it. Unfrozen, the whole map scrolls in this control; with frozen axes only the grid
    /// scrolls and the axes follow it.
    /// Building and laying out never creates a window handle, so a map can be built on the session
    /// loading thread.
    /// </summary>
    public class TallyMapControl : UserControl
    {
        // Room right and below the grid for its drop shadow.
        private const int SHADOW_MARGIN = 10;

        private TallyMap _tallyMap;
        private TallyMapAxisOverlay _inputAxisOverlay;
        private TallyMapAxisOverlay _outputAxisOverlay;
        private TallyMapGridOverlay _gridOverlay;
        private TallyMapScrollControl _inputAxisControl;
        private TallyMapScrollControl _outputAxisControl;
        private TallyMapScrollControl _gridControl;
        private int _verticalAxisWidth = 75;
        private int _horizontalAxisHeight = 75;
        private bool _flipAxisLayout;
        private bool _freezeAxisFlag;
        private bool _fullScreenLayout;
        private bool _panLayout;
        private Point _gridScrollPos = new Point(0, 0);

        public TallyMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            AutoScroll = true;
            AllowDrop = true;
            BackColor = Color.Black;
        }

        /// <summary>
        /// True when the input axis is horizontal, i.e. the axes are switched from the default.
        /// </summary>
        public bool FlipAxisLayout
        {
            get { return _flipAxisLayout; }
            set
            {
                if (_inputAxisOverlay != null && value != _flipAxisLayout)
                    FlipAxis();
                _flipAxisLayout = value;
            }
        }

        public bool FreezeAxisFlag
        {
            get { return _freezeAxisFlag; }
            set { FreezeAxis(value); }
        }

        public bool FullScreenLayout
        {
            get { return _fullScreenLayout; }
            set { _fullScreenLayout = value; }
        }

        public bool PanLayout
        {
            get { return _panLayout; }
            set { _panLayout = value; }
        }

        public TallyMapScrollControl GridControl
        {
            get { return _gridControl; }
            set { _gridControl = value; }
        }

        public TallyMapScrollControl InputAxisControl
        {
            get { return _inputAxisControl; }
            set { _inputAxisControl = value; }
        }

        public TallyMapScrollControl OutputAxisControl
        {
            get { return _outputAxisControl; }
            set { _outputAxisControl = value; }
        }

        public TallyMap LayoutSource
        {
            get { return _tallyMap; }
            set { _tallyMap = value; }
        }

        public TallyMap TallyMap
        {
            get { return _tallyMap; }
        }

        /// <summary>
        /// Creates the three scroll controls that host the axes and the grid.
        /// </summary>
        public void InitializeControl()
        {
            _inputAxisControl = new TallyMapScrollControl();
            _inputAxisControl.Name = "inputAxisControl";
            _inputAxisControl.AllowDrop = true;
            _outputAxisControl = new TallyMapScrollControl();
            _outputAxisControl.Name = "outputAxisControl";
            _outputAxisControl.AllowDrop = true;
            _gridControl = new TallyMapScrollControl();
            _gridControl.Name = "gridControl";
            _gridControl.ViewingWindowMoved += GridControl_ViewingWindowMoved;
            _gridControl.MouseMove += GridControl_MouseMove;
            _gridControl.MouseLeave += GridControl_MouseLeave;
            // The hosts never take the focus; this control takes it so that it gets the wheel.
            _inputAxisControl.MouseDown += HostControl_MouseDown;
            _outputAxisControl.MouseDown += HostControl_MouseDown;
            _gridControl.MouseDown += HostControl_MouseDown;
        }

        /// <summary>
        /// Builds the axes and the grid for the map; call InitializeControl first.
        /// inputAxisOrientation is the orientation of the input axis; the output axis takes the
        /// other one. verticalAxisWidth and horizontalAxisHeight are the least thickness of the
        /// axes, which grow to fit their names. width and height are the size of this control.
        /// </summary>
        public void Initialize(TallyMap tallyMap, TallyMapAxisOverlay.Orientation inputAxisOrientation, int verticalAxisWidth, int horizontalAxisHeight, int width, int height)
        {
            _tallyMap = tallyMap;
            _verticalAxisWidth = verticalAxisWidth;
            _horizontalAxisHeight = horizontalAxisHeight;
            TallyMapAxisOverlay.Orientation outputAxisOrientation = Opposite(inputAxisOrientation);
            _inputAxisOverlay = new TallyMapAxisOverlay(this, TallyMapAxisOverlay.IOType.INPUT, inputAxisOrientation, GetMinThickness(inputAxisOrientation));
            _outputAxisOverlay = new TallyMapAxisOverlay(this, TallyMapAxisOverlay.IOType.OUTPUT, outputAxisOrientation, GetMinThickness(outputAxisOrientation));
            _inputAxisControl.SetComponent(_inputAxisOverlay);
            _outputAxisControl.SetComponent(_outputAxisOverlay);
            _gridOverlay = new TallyMapGridOverlay(this, verticalAxisWidth, horizontalAxisHeight, GetVerticalAxisOverlay(), GetHorizontalAxisOverlay());
            _gridControl.SetComponent(_gridOverlay);
            _flipAxisLayout = inputAxisOrientation == TallyMapAxisOverlay.Orientation.HORIZONTAL;
            Size = new Size(width, height);
        }

        private static TallyMapAxisOverlay.Orientation Opposite(TallyMapAxisOverlay.Orientation o)
        {
            return o == TallyMapAxisOverlay.Orientation.VERTICAL ? TallyMapAxisOverlay.Orientation.HORIZONTAL : TallyMapAxisOverlay.Orientation.VERTICAL;
        }

        private int GetMinThickness(TallyMapAxisOverlay.Orientation o)
        {
            return o == TallyMapAxisOverlay.Orientation.VERTICAL ? _verticalAxisWidth : _horizontalAxisHeight;
        }

        public TallyMapAxisOverlay GetInputAxisOverlay()
        {
            return _inputAxisOverlay;
        }

        public TallyMapAxisOverlay GetOutputAxisOverlay()
        {
            return _outputAxisOverlay;
        }

        public TallyMapGridOverlay GetGridOverlay()
        {
            return _gridOverlay;
        }

        private TallyMapAxisOverlay GetVerticalAxisOverlay()
        {
            return _inputAxisOverlay.AxisOrientation == TallyMapAxisOverlay.Orientation.VERTICAL ? _inputAxisOverlay : _outputAxisOverlay;
        }

        private TallyMapAxisOverlay GetHorizontalAxisOverlay()
        {
            return _inputAxisOverlay.AxisOrientation == TallyMapAxisOverlay.Orientation.VERTICAL ? _outputAxisOverlay : _inputAxisOverlay;
        }

        /// <summary>
        /// Puts the axis and grid controls into this control and lays them out.
        /// </summary>
        public void AddTallyControlsToLayout()
        {
            if (_gridOverlay == null)
                return;
            if (!Controls.Contains(_gridControl))
                Controls.Add(_gridControl);
            if (!Controls.Contains(_inputAxisControl))
                Controls.Add(_inputAxisControl);
            if (!Controls.Contains(_outputAxisControl))
                Controls.Add(_outputAxisControl);
            LayoutTallyControls();
        }

        /// <summary>
        /// Switches the input and output axes between vertical and horizontal.
        /// </summary>
        public void FlipAxis()
        {
            if (_gridOverlay == null)
                return;
            TallyMapAxisOverlay.Orientation inputAxisOrientation = Opposite(_inputAxisOverlay.AxisOrientation);
            TallyMapAxisOverlay.Orientation outputAxisOrientation = Opposite(inputAxisOrientation);
            _inputAxisOverlay.SetOrientation(inputAxisOrientation, GetMinThickness(inputAxisOrientation));
            _outputAxisOverlay.SetOrientation(outputAxisOrientation, GetMinThickness(outputAxisOrientation));
            _inputAxisOverlay.Unhighlight();
            _outputAxisOverlay.Unhighlight();
            _gridOverlay.Unselect();
            _gridOverlay.SetGridAxis(GetHorizontalAxisOverlay(), GetVerticalAxisOverlay());
            _flipAxisLayout = inputAxisOrientation == TallyMapAxisOverlay.Orientation.HORIZONTAL;
            LayoutTallyControls();
            Invalidate(true);
        }

        /// <summary>
        /// With frozen axes only the grid scrolls, and the axes stay in view beside it.
        /// </summary>
        public void FreezeAxis(bool freeze)
        {
            _freezeAxisFlag = freeze;
            if (_gridOverlay == null)
                return;
            LayoutTallyControls();
            Invalidate(true);
        }

        /// <summary>
        /// Recomputes the grid and axis sizes from the items and lays the controls out again.
        /// </summary>
        public void UpdateTotalControlSize()
        {
            if (_gridOverlay == null)
                return;
            _inputAxisOverlay.BuildShapeCache(true);
            _outputAxisOverlay.BuildShapeCache(true);
            _gridOverlay.UpdateGridDimensions();
            LayoutTallyControls();
            Invalidate(true);
        }

        /// <summary>
        /// The grid's scroll offset: zero or negative, and always zero with unfrozen axes.
        /// </summary>
        public Point GetGridScrollPos()
        {
            return _gridScrollPos;
        }

        /// <summary>
        /// The mouse position of an event in a hosted scroll control, shifted by this control's
        /// scroll position.
        /// </summary>
        public Point GetVirtualMouseLocation(MouseEventArgs e)
        {
            return new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
        }

        /// <summary>
        /// Adds a GPI input to the input axis or a GPI output to the output axis. Returns false
        /// for anything else, or an item already on its axis.
        /// </summary>
        public bool AddAxisItem(object item)
        {
            if (_gridOverlay == null)
                return false;
            TallyMapAxisOverlay axis;
            if (item is GPIInputCfg)
                axis = _inputAxisOverlay;
            else if (item is GPIOutputCfg)
                axis = _outputAxisOverlay;
            else
                return false;
            if (axis.GetAxisItemProperty(item) != null)
                return false;
            axis.AddItem(item);
            UpdateTotalControlSize();
            frmMain.SetModifiedSession(true);
            return true;
        }

        /// <summary>
        /// The DragDropObject a drag carries, or null.
        /// </summary>
        public static DragDropObject GetDragDropObject(DragEventArgs drgevent)
        {
            if (drgevent.Data != null && drgevent.Data.GetDataPresent(typeof(DragDropObject)))
                return drgevent.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            return null;
        }

        private bool AcceptsDrop(DragEventArgs drgevent)
        {
            DragDropObject ddObject = GetDragDropObject(drgevent);
            if (_gridOverlay == null || ddObject == null)
                return false;
            foreach (TargetReferenceObject t in ddObject.Reference)
            {
                if (t.reference is GPIInputCfg || t.reference is GPIOutputCfg)
                    return true;
            }
            return false;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            drgevent.Effect = AcceptsDrop(drgevent) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            drgevent.Effect = AcceptsDrop(drgevent) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            DragDropObject ddObject = GetDragDropObject(drgevent);
            if (_gridOverlay == null || ddObject == null)
                return;
            foreach (TargetReferenceObject t in ddObject.Reference)
                AddAxisItem(t.reference);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!_freezeAxisFlag || _gridOverlay == null)
            {
                base.OnMouseWheel(e);
                return;
            }
            // With frozen axes the wheel scrolls the grid, a row per line.
            Point p = _gridControl.AutoScrollPosition;
            int dy = -e.Delta * SystemInformation.MouseWheelScrollLines / 120 * TallyMapGridOverlay.TALLYMAP_GRID_HEIGHT;
            _gridControl.AutoScrollPosition = new Point(-p.X, -p.Y + dy);
            _gridControl.SyncViewingWindow();
        }

        private void HostControl_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            if (_freezeAxisFlag && _gridOverlay != null)
                LayoutTallyControls();
        }

        private TallyMapScrollControl GetHost(TallyMapAxisOverlay axis)
        {
            return axis == _inputAxisOverlay ? _inputAxisControl : _outputAxisControl;
        }

        private void LayoutTallyControls()
        {
            if (_gridOverlay == null)
                return;
            TallyMapAxisOverlay vAxis = GetVerticalAxisOverlay();
            TallyMapAxisOverlay hAxis = GetHorizontalAxisOverlay();
            TallyMapScrollControl vHost = GetHost(vAxis);
            TallyMapScrollControl hHost = GetHost(hAxis);
            int axisWidth = vAxis.Width;
            int axisHeight = hAxis.Height;
            Size gridSize = new Size(_gridOverlay.Width + SHADOW_MARGIN, _gridOverlay.Height + SHADOW_MARGIN);

            SuspendLayout();
            if (!_freezeAxisFlag)
            {
                // Everything at full size; this control scrolls it all together.
                Point origin = AutoScrollPosition;
                _gridControl.AutoScroll = false;
                _gridControl.AutoScrollMinSize = Size.Empty;
                _gridControl.Bounds = new Rectangle(origin.X + axisWidth, origin.Y + axisHeight, gridSize.Width, gridSize.Height);
                vHost.Bounds = new Rectangle(origin.X, origin.Y + axisHeight, axisWidth, vAxis.Height);
                hHost.Bounds = new Rectangle(origin.X + axisWidth, origin.Y, hAxis.Width, axisHeight);
                AutoScrollMinSize = new Size(axisWidth + gridSize.Width, axisHeight + gridSize.Height);
            }
            else
            {
                // Axes fixed at the edges, the grid scrolls in the rest of the view.
                // Setting AutoScrollMinSize turns AutoScroll on, so it is turned off after
                AutoScrollPosition = new Point(0, 0);
                AutoScrollMinSize = Size.Empty;
                AutoScroll = false;
                int gridWidth = Math.Max(0, ClientSize.Width - axisWidth);
                int gridHeight = Math.Max(0, ClientSize.Height - axisHeight);
                _gridControl.AutoScroll = true;
                _gridControl.AutoScrollMinSize = gridSize;
                _gridControl.Bounds = new Rectangle(axisWidth, axisHeight, gridWidth, gridHeight);
                // The axes end where the grid's scroll bars begin.
                bool hBar = gridSize.Width > gridWidth;
                bool vBar = gridSize.Height > (hBar ? gridHeight - SystemInformation.HorizontalScrollBarHeight : gridHeight);
                if (vBar && !hBar)
                    hBar = gridSize.Width > gridWidth - SystemInformation.VerticalScrollBarWidth;
                int visibleWidth = vBar ? gridWidth - SystemInformation.VerticalScrollBarWidth : gridWidth;
                int visibleHeight = hBar ? gridHeight - SystemInformation.HorizontalScrollBarHeight : gridHeight;
                vHost.Bounds = new Rectangle(0, axisHeight, axisWidth, Math.Max(0, Math.Min(vAxis.Height, visibleHeight)));
                hHost.Bounds = new Rectangle(axisWidth, 0, Math.Max(0, Math.Min(hAxis.Width, visibleWidth)), axisHeight);
            }
            ResumeLayout(false);
            // Mono shows or hides this control's scroll bars only when it lays out
            PerformLayout();
            SyncAxesToGrid();
        }

        // Moves the grid to its scroll position and the axes along with it.
        private void SyncAxesToGrid()
        {
            Point p = _gridControl.AutoScroll ? _gridControl.AutoScrollPosition : new Point(0, 0);
            _gridScrollPos = _gridOverlay.MoveViewingWindow(p.X, p.Y);
            GetVerticalAxisOverlay().MoveViewingWindow(0, _gridScrollPos.Y);
            GetHorizontalAxisOverlay().MoveViewingWindow(_gridScrollPos.X, 0);
            _inputAxisControl.Invalidate();
            _outputAxisControl.Invalidate();
            _gridControl.Invalidate();
        }

        private void GridControl_ViewingWindowMoved(object sender, EventArgs e)
        {
            SyncAxesToGrid();
            // The cell under the mouse has changed; the next mouse move selects it.
            GridControl_MouseLeave(sender, e);
        }

        // The cell under the mouse is selected in the grid and its items highlighted on the axes.
        private void GridControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_gridOverlay == null)
                return;
            Point p = new Point(e.X - _gridScrollPos.X + _gridOverlay.Left, e.Y - _gridScrollPos.Y + _gridOverlay.Top);
            TallyMapScrollControl.XYPair cell = e.X >= 0 && e.Y >= 0 ? _gridOverlay.GetHitPointIndexes(p) : null;
            if (cell == null)
            {
                GridControl_MouseLeave(sender, e);
                return;
            }
            if (cell.y == _gridOverlay.selectedRow && cell.x == _gridOverlay.selectedCol)
                return;
            _gridOverlay.SelectRowCol(cell.y, cell.x);
            GetVerticalAxisOverlay().HighlightItem(cell.y);
            GetHorizontalAxisOverlay().HighlightItem(cell.x);
            _inputAxisControl.Invalidate();
            _outputAxisControl.Invalidate();
            _gridControl.Invalidate();
        }

        private void GridControl_MouseLeave(object sender, EventArgs e)
        {
            if (_gridOverlay == null || (_gridOverlay.selectedRow < 0 && _gridOverlay.selectedCol < 0))
                return;
            _gridOverlay.Unhighlight();
            _inputAxisOverlay.Unhighlight();
            _outputAxisOverlay.Unhighlight();
            _inputAxisControl.Invalidate();
            _outputAxisControl.Invalidate();
            _gridControl.Invalidate();
        }
    }
}
