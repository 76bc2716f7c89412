/*
 * Draws and edits a grid of crosspoints that link GPI inputs to GPI outputs, one 30 by 30 pixel
 * cell per input and output pair. Two axis overlays supply the items: their orientation decides
 * which list gives the columns and which gives the rows, and their IO type decides whether the
 * rows or the columns are outputs. Clicks are turned into cell indexes through the current scroll
 * offset and handed to SelectCrossPoint. SelectCrossPoint changes the output's input assignments,
 * validates the output, may send it to its device, and marks the session modified. The right-click
 * menu fills or clears whole lines of cells through the same method. MoveViewingWindow sets the
 * translation that Paint draws with and the offset that OnMouseClick adds back, and Paint resizes
 * the grid from the item counts each time it draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SyreDex.Communication;
using System.Drawing.Drawing2D;

namespace SyreDex
{
    public class TallyMapGridOverlay : ObjectOverlay, ITallyMapComponent
    {
        /// <summary>
        /// Fixed cell size in pixels, so every pixel position and index in this class converts by
        /// dividing or multiplying by 30.
        /// </summary>
        public const int TALLYMAP_GRID_WIDTH = 30;
        public const int TALLYMAP_GRID_HEIGHT = 30;
        private TallyMapControl _parentTallyMapCtl;
        private TallyMapScrollControl _parentScrollControl;
        private TallyMapAxisOverlay _verticalAxisOverlay = null;
        private TallyMapAxisOverlay _horizontalAxisOverlay = null;
        /// <summary>
        /// Column and row counts, set by SetGridSize from the axis item lists; hit tests and line
        /// fills use them as upper bounds.
        /// </summary>
        private int _xCount;
        private int _yCount;
        /// <summary>
        /// Full pixel size of the grid (count times 30), which Paint uses to clamp the visible cell
        /// range and GetGridCellRect uses to reject out-of-range cells.
        /// </summary>
        private int gridWidth;
        private int gridHeight;
        /// <summary>
        /// The highlighted cell, with -1 in either field meaning nothing is selected; Paint draws
        /// the shading and the name label only when both are 0 or more.
        /// </summary>
        public int selectedRow = -1;
        public int selectedCol = -1;
        // Graphics transform matrix, used to scroll viewing window to coincide with viewport.
        private Matrix mx = new Matrix();
        /// <summary>
        /// Last translation set by MoveViewingWindow, always 0 or negative on each axis;
        /// OnMouseClick subtracts it so clicks map to the scrolled cells.
        /// </summary>
        private Point scrollingOffset = new Point(0, 0);
        /// <summary>
        /// Cell under the most recent right-click, or null when that click fell outside the grid;
        /// the fill menu items work from this cell.
        /// </summary>
        TallyMapScrollControl.XYPair rightClickGridIndex;
        /// <summary>
        /// Brushes rebuilt for each crosspoint in Paint and disposed right after that crosspoint is
        /// drawn.
        /// </summary>
        LinearGradientBrush solidButtonBrush;
        LinearGradientBrush buttonSpecularHighlightBrush;
        /// <summary>
        /// Rebuilt on every right-click; the previous menu is disposed when it is replaced.
        /// </summary>
        private ContextMenuStrip rightClickMenu;
        /// <summary>
        /// While true, SelectCrossPoint uses the opposite of the configured select mode for that
        /// one call; every setter resets it to false afterwards.
        /// </summary>
        private bool _toggleSelect;
        /// <summary>
        /// Cell of the last click of either button, or null; the select-mode menu item applies to
        /// this cell and then clears it.
        /// </summary>
        private TallyMapScrollControl.XYPair _saveRowColPair;
     
        public TallyMapGridOverlay(TallyMapControl parentCtrl, int verticalAxisWidth, int horizontalAxisHeight, TallyMapAxisOverlay verticalAxisOverlay, TallyMapAxisOverlay horizontalAxisOverlay)
        {
            // The scroll control stays null until SetParentControl runs, so SetGridSize leaves the
            // position at 0,0 until then.
            this._parentScrollControl = null;
            this._parentTallyMapCtl = parentCtrl;
            // Parameter order here is horizontal then vertical, the reverse of this constructor's.
            // Both overlays must be non-null, because sizing reads their item lists at once.
            SetGridAxis(horizontalAxisOverlay, verticalAxisOverlay);
            this.Left = 0;
            this.Top = 0;
            this._toggleSelect = false;
        }

        public void SetParentControl(TallyMapScrollControl parentCtl)
        {
            this._parentScrollControl = parentCtl;
        }

        public void UpdateGridDimensions()
        {
            // Re-reads both axis item counts after the lists change, keeping the same overlays.
            SetGridAxis(this._horizontalAxisOverlay, this._verticalAxisOverlay);
        }

        // The grid takes two orthogonally aligned axis.  One is considered the vertical axis, and the other is horizontal.
        public void SetGridAxis(TallyMapAxisOverlay horizontalAxisOverlay, TallyMapAxisOverlay verticalAxisOverlay)
        {
            this._verticalAxisOverlay = verticalAxisOverlay;
            this._horizontalAxisOverlay = horizontalAxisOverlay;
            // Columns come first: the grid's width comes from the column count and its height from
            // the row count.
            SetGridSize(GetColumnItems().Count, GetRowItems().Count);
        }

        public void SetGridSize(int xCount, int yCount)
        {
            this._xCount = xCount;
            this._yCount = yCount;
            // Example: 5 column items and 4 row items give a 150 by 120 pixel grid.
            gridWidth = (this._xCount * TALLYMAP_GRID_WIDTH);
            gridHeight = (this._yCount * TALLYMAP_GRID_HEIGHT);
            this.Width = gridWidth;
            this.Height = gridHeight;
            // Once a scroll control is attached, the overlay's position is copied from it on every
            // resize.
            if (this._parentScrollControl != null) {
                this.Top = this._parentScrollControl.Top;
                this.Left = this._parentScrollControl.Left;
            }
        }

        public void SelectRowCol(int r, int c)
        {
            // Only the upper bounds are checked, and an out-of-range request leaves the previous
            // selection unchanged.
            if (r < this._yCount && c < this._xCount) {
                selectedRow = r;
                selectedCol = c;
            }
        }

        public void Unselect()
        {
            selectedRow = selectedCol = -1;
        }

        public ContextMenuStrip RightClickMenu
        {
            get {
                return rightClickMenu;
            }
        }

        public void HighlightItem(int i)
        {
        }

        public void Unhighlight()
        {
            Unselect();
        }

        // Compute the row and column index for where the mouse position landed.
        public TallyMapScrollControl.XYPair GetHitPointIndexes(Point mousePosition)
        {
            // Integer division truncates, so with Left and Top at 0 a point at (95, 40) lands in
            // column 3, row 1.
            int c = (mousePosition.X - this.Left) / TALLYMAP_GRID_WIDTH;
            int r = (mousePosition.Y - this.Top) / TALLYMAP_GRID_HEIGHT;
            if (c < this._xCount && r < this._yCount) {
                // The pair holds the column first and the row second; callers read y as the row
                // and x as the column.
                return new TallyMapScrollControl.XYPair(c, r);
            }
            else {
                return null;
            }
        }

        public Rectangle GetGridCellRect(int r, int c)
        {
            // The rectangle is in grid-local pixels: row 2, column 1 gives (30, 60, 30, 30). A
            // cell past either edge gives Rectangle.Empty, which Paint checks before drawing.
            if ((c * TALLYMAP_GRID_WIDTH) < gridWidth && (r * TALLYMAP_GRID_HEIGHT) < gridHeight) {
                return new Rectangle(c * TALLYMAP_GRID_WIDTH, r * TALLYMAP_GRID_HEIGHT, TALLYMAP_GRID_WIDTH, TALLYMAP_GRID_HEIGHT);
            }
            else {
                return Rectangle.Empty;
            }
        }

        public IList GetColumnItems()
        {
            // The axis named vertical supplies the columns when its orientation is HORIZONTAL, so
            // it is the orientation, not the field name, that picks the list.
            if (this._verticalAxisOverlay.AxisOrientation == TallyMapAxisOverlay.Orientation.HORIZONTAL)
                return this._verticalAxisOverlay.GetItems();
            else
                return this._horizontalAxisOverlay.GetItems();
        }

        public IList GetRowItems()
        {
            // This is the mirror of GetColumnItems, so the two lists always come from different
            // overlays.
            if (this._verticalAxisOverlay.AxisOrientation == TallyMapAxisOverlay.Orientation.HORIZONTAL)
                return this._horizontalAxisOverlay.GetItems();
            else
                return this._verticalAxisOverlay.GetItems();
        }

        public bool CrosspointSelected(int rowIndex, int colIndex)
        {
            // Returns true only when the output is currently driven by "Tally Map" and lists this
            // input; an output under another source counts as unset even if links exist on its
            // input.
            if (rowIndex < this._yCount && colIndex < this._xCount) {
                GPIInputCfg inputItem;
                GPIOutputCfg outputItem;
                // When the vertical axis carries outputs, rows index outputs and columns index
                // inputs; otherwise the roles swap.
                if (_verticalAxisOverlay.AxisIOType == TallyMapAxisOverlay.IOType.OUTPUT) {
                    inputItem = (GPIInputCfg)GetColumnItems()[colIndex];
                    outputItem = (GPIOutputCfg)GetRowItems()[rowIndex];
                }
                else {
                    inputItem = (GPIInputCfg)GetRowItems()[rowIndex];
                    outputItem = (GPIOutputCfg)GetColumnItems()[colIndex];
                }
                if (outputItem.ControlSourceDevice == "Tally Map")
                    return outputItem.GPIInputAssignments.Contains(inputItem);
            }
            return false;
        }

        public void SelectCrossPoint(int rowIndex, int colIndex)
        {
            // The bounds come from the live list counts rather than the cached counts, so this
            // stays in range even before SetGridSize has caught up.
            if (colIndex < GetColumnItems().Count && rowIndex < GetRowItems().Count) {
                TallyMapAxisOverlay outputAxis;
                GPIInputCfg inputItem;
                GPIOutputCfg outputItem;
                // This uses the same row and column role choice as CrosspointSelected, and also
                // keeps the output axis to look up the item's lock state.
                if (_verticalAxisOverlay.AxisIOType == TallyMapAxisOverlay.IOType.OUTPUT) {
                    outputAxis = _verticalAxisOverlay;
                    inputItem = (GPIInputCfg)GetColumnItems()[colIndex];
                    outputItem = (GPIOutputCfg)GetRowItems()[rowIndex];
                }
                else {
                    outputAxis = _horizontalAxisOverlay;
                    inputItem = (GPIInputCfg)GetRowItems()[rowIndex];
                    outputItem = (GPIOutputCfg)GetColumnItems()[colIndex];
                }
                // A null entry in either list ends the call without any change, refresh or
                // modified flag.
                if (outputItem != null) { 
                    TallyMapAxisOverlay.AxisItemProperties axisItemProperty = outputAxis.GetAxisItemProperty(outputItem);
                    // If the axis item is locked, then we're done nothing to do.
                    if (axisItemProperty.IsLocked())
                        return;
                    if (inputItem != null) {
                        // An output not yet under the tally map is taken over: its settings are
                        // backed up, its source is switched, any old links are cleared, and a
                        // default control style is filled in if it has none, before this input
                        // becomes its only link.
                        if (outputItem.ControlSourceDevice == "Local" || outputItem.ControlSourceDevice == "All") {
                            outputItem.BackupOriginalSettings();
                            outputItem.ControlSourceDevice = "Tally Map";
                            outputItem.ClearGPIInputAssignments();
                            if (string.IsNullOrEmpty(outputItem.ControlStyleName))
                                outputItem.ControlStyleName = _parentTallyMapCtl.TallyMap.DefaultOutputControlStyle;
                            outputItem.AssignGPIInput(inputItem);
                        }
                        else if (outputItem.ControlSourceDevice == "Tally Map") {
                            // If the output item is already being controlled by one or more inputs, then we will
                            // do the following based on whether it is single select or multi select 
                            bool processSelection = true;
                            // The mode that runs is the configured single-select setting XOR the
                            // toggle flag. In single-select mode a plain click takes the replace
                            // branch, while the toggle flag from ToggleCrossPoint or the menu item
                            // sends it to the add-or-remove branch.
                            if (Config.TallyMapSingleSelect) {
                                if (_toggleSelect)
                                    processSelection = false;
                            }
                            else {
                                if (this._toggleSelect == false)
                                    processSelection = false;
                            }
                            if (processSelection) { 
                                // This branch keeps one input per output. An unlinked input
                                // replaces every existing link; a linked input on an output with
                                // several links is left as the only one; a linked input that is
                                // the only link is removed. Example: output linked to A and B,
                                // click A, and only A remains.
                                if (!inputItem.GPIOutputAssignments.Contains(outputItem)) {
                                    if (string.IsNullOrEmpty(outputItem.ControlStyleName))
                                        outputItem.ControlStyleName = _parentTallyMapCtl.TallyMap.DefaultOutputControlStyle;
                                    outputItem.ClearGPIInputAssignments();
                                    outputItem.AssignGPIInput(inputItem);
                                }
                                else {
                                    // Already selected the crosspoint.
                                    if (outputItem.GPIInputAssignments.Count > 1) {
                                        outputItem.ClearGPIInputAssignments();
                                        outputItem.AssignGPIInput(inputItem);
                                    }
                                    else {
                                        // clearing crosspoint
                                        outputItem.ClearGPIInputAssignments();
                                    }
                                }
                            }
                            else {
                                // This is a multi select crosspoint
                                if (!inputItem.GPIOutputAssignments.Contains(outputItem)) {
                                    // This branch adds or removes just this input and leaves the
                                    // output's other links as they are.
                                    outputItem.AssignGPIInput(inputItem);
                                }
                                else {
                                    outputItem.RemoveGPIInput(inputItem);
                                }
                            }
                        }
                        // This runs whenever the input is non-null, even when the output's source
                        // matched none of the branches above and nothing changed.
                        outputItem.UpdateTallyMapControlItem();
                        ValidationResult vr = frmMain.mainFormControl.ValidateGPIOutput(outputItem);
                        // The device update is sent only when incremental updates are enabled, the
                        // output validates, and its unit's TCP network reports connected;
                        // otherwise the change waits for a later commit.
                        if (Config.IncrementalPELVANIXUpdate && vr.IsValid) {
                            Parallel4212Device p4212 = (Parallel4212Device)outputItem.GPIOutputUnit.InterfaceUnit;
                            if (p4212 != null && p4212.GetTCPNetwork() != null && p4212.GetTCPNetwork().IsConnected()) {
                                p4212.Send(GPIControlMessages.ConfigureGPIOutput(outputItem));
                            }
                        }
                        // The control is repainted and the session is flagged modified with the
                        // commit button shown, so an edit made here is not yet committed.
                        _parentTallyMapCtl.Invalidate();
                        frmMain.SetModifiedSession(true);
                        frmMain.SetCommitButtonVisible(true);
                    }
                }
            }
        }

        public void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        public void OnMouseClick(MouseEventArgs e)
        {
            // The sum adds the overlay's boundary position and the parent's auto-scroll position
            // to the virtual mouse point, then subtracts the viewing-window offset. Example: with
            // scrollingOffset.X at -60, 60 is added and the hit moves two columns right.
            Point p = _parentTallyMapCtl.GetVirtualMouseLocation(e);
            p.X = p.X + (this.Boundary.Left - -_parentTallyMapCtl.AutoScrollPosition.X + -scrollingOffset.X);
            p.Y = p.Y + (this.Boundary.Top - (-_parentTallyMapCtl.AutoScrollPosition.Y) + -scrollingOffset.Y);
            var cell = GetHitPointIndexes(p);
            // Saved for every click, including misses (null), so the select-mode menu item acts on
            // the cell that was right-clicked.
            _saveRowColPair = cell;
            if (e.Button == MouseButtons.Left) {
                // A left click outside the grid does nothing except repaint the scroll control.
                if (cell != null)
                    SelectCrossPoint(cell.y, cell.x);
            }
            else if (e.Button == MouseButtons.Right) {
                // This stores the cell the fill items start from; it can be null, and those
                // handlers then only refresh.
                rightClickGridIndex = GetHitPointIndexes(p);
                // The menu of the previous right-click is released as it is replaced.
                rightClickMenu?.Dispose();
                rightClickMenu = new ContextMenuStrip();
                // Each handler reads rightClickGridIndex when it runs, not at menu build time.
                rightClickMenu.Closing += rightClickMenu_Closing;
                rightClickMenu.Items.Add(new ToolStripMenuItem("&Switch Input and Output Axis", null, new EventHandler(FlipAxis)));
                rightClickMenu.Items.Add(new ToolStripSeparator());
                rightClickMenu.Items.Add(new ToolStripMenuItem("Select &Diagonal Crosspoints", null, new EventHandler(SetDiagonalCrosspoints)));
                rightClickMenu.Items.Add(new ToolStripMenuItem("Select &Vertical Crosspoints", null, new EventHandler(SetVerticalCrosspoints)));
                rightClickMenu.Items.Add(new ToolStripMenuItem("Select &Horizontal Crosspoints", null, new EventHandler(SetHorizontalCrosspoints)));
                rightClickMenu.Items.Add(new ToolStripSeparator());
                rightClickMenu.Items.Add(new ToolStripMenuItem("&Remove All Crosspoints", null, new EventHandler(RemoveAllCrosspoints)));
                rightClickMenu.Items.Add(new ToolStripSeparator());
                // The last item names the mode a toggle would switch to, opposite to the
                // configured one. It applies only to the saved cell once and does not change the
                // setting.
                if (Config.TallyMapSingleSelect)
                    rightClickMenu.Items.Add(new ToolStripMenuItem("Multi Select Crosspoints", null, new EventHandler(ToggleSelect)));
                else
                    rightClickMenu.Items.Add(new ToolStripMenuItem("Single Select Crosspoint", null, new EventHandler(ToggleSelect)));
                // Without a scroll control the menu is built but never shown; when shown, the
                // click location is treated as relative to that control.
                if (_parentScrollControl != null)
                    rightClickMenu.Show(_parentScrollControl, e.Location);
            }
            if (this._parentScrollControl != null)
                this._parentScrollControl.Invalidate();
        }

        private void rightClickMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Hides the menu and lets the close go ahead; the menu itself stays until the next
            // right-click disposes it.
            rightClickMenu.Visible = false;
        }

        public void OnMouseDown(MouseEventArgs e)
        {
            Point mcursor = _parentTallyMapCtl.GetVirtualMouseLocation(e);
            // The hand cursor is set on the main form only when the press falls inside this
            // overlay's boundary.
            if (Boundary.Contains(mcursor)) {
                frmMain.mainFormControl.Cursor = Cursors.Hand;
            }
        }

        public void OnDragLeave(EventArgs e)
        {
        }

        public void OnDragOver(DragEventArgs drgevent)
        {
        }

        public void OnDragOver(Point mousePosition, object dragDropObject)
        {
            // A drag passing over the grid clears any selection and repaints only when something
            // was selected.
            if (this.selectedCol >= 0 && this.selectedRow >= 0) {
                Unselect();
                this._parentTallyMapCtl.Invalidate();
            }
        }

        public void OnDragEnter(DragEventArgs drgevent)
        {
        }

        public void OnDragDrop(DragEventArgs drgevent)
        {
        }
 
        public override void Paint(Graphics g)
        {
            bool isSelectedCrossPoint = false; 
            Font labelFont = new Font("Tahoma", 9);
            // The viewing-window translation from MoveViewingWindow applies to everything drawn
            // below, so all drawing uses grid-local coordinates.
            g.Transform = this.mx;
            // The grid is resized from the item counts on each paint, so the cached counts and
            // pixel sizes follow list changes without a separate call.
            this.SetGridSize(GetColumnItems().Count, GetRowItems().Count);
            // Use the visible clip bounds to figure out what part of the grid cell to render.
            RectangleF vb = g.VisibleClipBounds;
            // The clip bounds are snapped outward to whole cells. Example: a clip from x 45 to 145
            // gives gridLeft 30 and gridRight (145 / 30 + 1) * 30 = 150, clamped to gridWidth.
            int gridLeft = ((int)vb.Left / TALLYMAP_GRID_WIDTH) * TALLYMAP_GRID_HEIGHT;
            vb = g.VisibleClipBounds;
            int gridRight = ((int)(vb.Left + vb.Width) / TALLYMAP_GRID_WIDTH + 1) * TALLYMAP_GRID_HEIGHT;
            if (gridRight > gridWidth)
                gridRight = gridWidth;
            vb = g.VisibleClipBounds;
            int gridTop = ((int)(vb.Top / TALLYMAP_GRID_HEIGHT)) * TALLYMAP_GRID_HEIGHT;
            vb = g.VisibleClipBounds;
            // The extra cell added to the bottom covers a partly visible last row, and the clamp
            // keeps it inside the grid.
            int gridBottom = ((int)((vb.Top + vb.Height) / TALLYMAP_GRID_HEIGHT) + 1) * TALLYMAP_GRID_HEIGHT;
            if (gridBottom > gridHeight)
                gridBottom = gridHeight;
            
            TallyMapAxisOverlay outputOverlay, inputOverlay;
            // Outputs are read from whichever overlay has the OUTPUT IO type, independent of which
            // one supplies rows or columns.
            if(this._verticalAxisOverlay.AxisIOType == TallyMapAxisOverlay.IOType.OUTPUT) {
                outputOverlay = this._verticalAxisOverlay;
                inputOverlay = this._horizontalAxisOverlay; 
            }
            else {
                outputOverlay = this._horizontalAxisOverlay;
                inputOverlay = this._verticalAxisOverlay;
            }
             
            IList inputItems = inputOverlay.GetItems();
            IList outputItems = outputOverlay.GetItems();
 
            Rectangle buttonRectangle = Rectangle.Empty;
            Rectangle inUseTextboxBounds = Rectangle.Empty;
            Rectangle selectionTextboxBounds = Rectangle.Empty;
            // Compute the gridBoundary from the visible part of the grid.
            Rectangle gridBoundary = new Rectangle(gridLeft, gridTop, gridRight - gridLeft, gridBottom - gridTop);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // An empty grid or an empty visible region skips the shadows, background, lines and
            // arrow updates, but selection shading and crosspoints are still attempted.
            if (this.gridWidth > 0 && this.gridHeight > 0 && gridBoundary.Width > 0 && gridBoundary.Height > 0) {
                // Create drop shadow on the horizontal axis.
                Rectangle hAxisBoundary = new Rectangle(gridBoundary.X, gridBoundary.Y, gridBoundary.Width, TALLYMAP_GRID_HEIGHT);
                // The shadow strip is one cell tall and sits 9 pixels below the bottom of the
                // visible area, 5 pixels wider than it. The background drawn next covers all of it
                // except the part hanging past the grid.
                GraphicsPath gp = UIGraphics.MakeRoundedRect(hAxisBoundary.X, (gridBoundary.Y + gridBoundary.Height) - hAxisBoundary.Height + 9, gridBoundary.Width + 5, hAxisBoundary.Height, 5);
                PathGradientBrush pgb = new PathGradientBrush(gp);
 
                pgb.CenterColor = Color.Black;
                pgb.SurroundColors = new Color[] { Color.FromArgb(30, Color.Black) };
                g.FillPath(pgb, gp);
                gp.Dispose();
    
                // The same shadow is drawn down the right edge, offset 9 pixels right and 5 pixels
                // taller.
                gp = UIGraphics.MakeRoundedRect(hAxisBoundary.X + gridBoundary.Width - TALLYMAP_GRID_WIDTH + 9, gridBoundary.Y, TALLYMAP_GRID_HEIGHT, gridBoundary.Height + 5, 5);
                pgb.Dispose();
                pgb = new PathGradientBrush(gp);
                pgb.CenterColor = Color.Black;
                pgb.SurroundColors = new Color[] { Color.FromArgb(30, Color.Black) };
                g.FillPath(pgb, gp);
                pgb.Dispose();
                pgb = null;
                gp.Dispose();
                gp = null;

                // Draw the background shading for the grid.
                using (LinearGradientBrush background = new LinearGradientBrush(hAxisBoundary, Color.FromArgb(70, 73, 80), Color.FromArgb(60, 60, 70), LinearGradientMode.Vertical))
                    g.FillRectangle(background, gridBoundary);

                int yPos;
                // The loops use <= so the closing line on the far edge of the visible range is
                // drawn too.
                for (yPos = gridTop; yPos <= gridBottom; yPos += TALLYMAP_GRID_HEIGHT)
                    g.DrawLine(Pens.Black, gridLeft, yPos, gridRight, yPos);
                int xPos;
                for (xPos = gridLeft; xPos <= gridRight; xPos += TALLYMAP_GRID_WIDTH)
                    g.DrawLine(Pens.Black, xPos, gridTop, xPos, gridBottom);
              
                // If we have scrolled the matrix down beyond the edge of the horizontal axis, then this is the condition to draw
                // the up scrolling axis arrows.
                Point scrollPosition = _parentTallyMapCtl.GetGridScrollPos();
                int px = scrollPosition.X;
                int py = scrollPosition.Y;
                // A negative vertical scroll position means rows are hidden above. The flag and
                // the invalidate change only on a transition, so the axis control is not repainted
                // on every grid paint.
                if (py < 0) {
                    if (!this._horizontalAxisOverlay.ShowScrollUpArrows) {
                        this._horizontalAxisOverlay.ShowScrollUpArrows = true;
                        this._horizontalAxisOverlay.GetParentControl().Invalidate();
                    }
                }
                else {
                    if (this._horizontalAxisOverlay.ShowScrollUpArrows) {
                        this._horizontalAxisOverlay.ShowScrollUpArrows = false;
                        this._horizontalAxisOverlay.GetParentControl().Invalidate();
                    }
                }

                // If we have scrolled the matrix beyond the edge of the vertical axis then this is the condition to draw
                // the left scrolling axis arrows.
                if (px < 0) {
                    if (!this._verticalAxisOverlay.ShowScrollLeftArrows) {
                        this._verticalAxisOverlay.ShowScrollLeftArrows = true;
                        this._verticalAxisOverlay.GetParentControl().Invalidate();
                    }
                }
                else {
                    if (this._verticalAxisOverlay.ShowScrollLeftArrows) {
                        this._verticalAxisOverlay.ShowScrollLeftArrows = false;
                        this._verticalAxisOverlay.GetParentControl().Invalidate();
                    }
                }
            }

            // The shading runs as an L from the axes to the selected cell: a row band ending after
            // the selected column and a column band ending one pixel short of the row below.
            if (this.selectedRow >= 0 && this.selectedCol >= 0) {
                // Use the selected and the unselected shading so that vertical line and horizontal line can
                // be shaded appropriately based on selection to improve usability.
                // This is the selected color shading for the lines.
                SolidBrush selectedShadingBrush = new SolidBrush(Color.FromArgb(150, 100, 100, 115));
                Rectangle hRect = new Rectangle(0, (this.selectedRow * TALLYMAP_GRID_HEIGHT), ((this.selectedCol + 1) * TALLYMAP_GRID_WIDTH), TALLYMAP_GRID_HEIGHT);
                Rectangle vRect = new Rectangle(this.selectedCol * TALLYMAP_GRID_WIDTH, 0, TALLYMAP_GRID_WIDTH, ((this.selectedRow + 1) * TALLYMAP_GRID_HEIGHT) - 1);
                g.FillRectangles(selectedShadingBrush, new Rectangle[] { hRect, vRect });
                selectionTextboxBounds = GetGridCellRect(this.selectedRow, this.selectedCol);
                selectedShadingBrush.Dispose();
            }

            // Draw each of the spheres representing crosspoints/matrix connections.
            for (int outputIndex = 0; outputIndex < outputItems.Count; outputIndex++) {
                GPIOutputCfg outputItem = (GPIOutputCfg)outputItems[outputIndex];
                for (int inputIndex = 0; inputIndex < inputItems.Count; inputIndex++) {
                    // A link is read from the input's list of outputs, so crosspoints are drawn
                    // whatever source currently drives the output.
                    if (((GPIInputCfg)inputItems[inputIndex]).GPIOutputAssignments.Contains(outputItem)) {
                        if (_verticalAxisOverlay.AxisIOType == TallyMapAxisOverlay.IOType.OUTPUT) {
                            buttonRectangle = this.GetGridCellRect(outputIndex, inputIndex);
                            // The selected crosspoint gets the brighter brush and the in-use notice.
                            if (outputIndex == this.selectedRow && inputIndex == this.selectedCol)
                                isSelectedCrossPoint = true; 
                            else
                                isSelectedCrossPoint = false;
                            
                        }
                        else {
                            buttonRectangle = this.GetGridCellRect(inputIndex, outputIndex);
                            if (inputIndex == this.selectedRow && outputIndex == this.selectedCol)
                                isSelectedCrossPoint = true;
                            else
                                isSelectedCrossPoint = false;
                        }
                        // Empty means the pair falls outside the current grid size, and the
                        // crosspoint is skipped.
                        if (buttonRectangle != Rectangle.Empty) {
                            TallyMapAxisOverlay.AxisItemProperties axisItemProperty = outputOverlay.GetAxisItemProperty(outputItems[outputIndex]);
                            // Unselected: blue when unlocked and driven by the tally map, dark
                            // when driven by another source, dark-to-blue when locked. Selected: a
                            // lighter blue, or a dimmer one when locked.
                            if (!isSelectedCrossPoint) {
                                if (!axisItemProperty.IsLocked()) {
                                    if (outputItem.ControlSourceDevice == "Tally Map")
                                        solidButtonBrush = new LinearGradientBrush(buttonRectangle, Color.FromArgb(130, 50, 120, 200), Color.FromArgb(230, 100, 120, 180), -90);
                                    else
                                        solidButtonBrush = new LinearGradientBrush(buttonRectangle, Color.FromArgb(130, 50, 30, 30), Color.FromArgb(100, 70, 70, 70), -90);
                                }
                                else
                                    solidButtonBrush = new LinearGradientBrush(buttonRectangle, Color.FromArgb(10, 10, 10), Color.FromArgb(90, 150, 170, 250), -90);
                            }
                            else {
                                // Selecting a link on an output still driven elsewhere records its
                                // cell, and the in-use notice then replaces the name label.
                                if (outputItem.ControlSourceDevice != "Tally Map") {
                                    inUseTextboxBounds = buttonRectangle;
                                }
                                if (!axisItemProperty.IsLocked())
                                    solidButtonBrush = new LinearGradientBrush(buttonRectangle, Color.FromArgb(50, 70, 90), Color.FromArgb(150, 200, 250), -90);
                                else
                                    solidButtonBrush = new LinearGradientBrush(buttonRectangle, Color.FromArgb(30, 30, 30), Color.FromArgb(120, 150, 170, 250), -90);
                            }
                             
                            Rectangle shadedButtonRectangle = buttonRectangle;
                            // Inflating by -3 shrinks each side by 3 pixels, turning a 30-pixel
                            // cell into a 24-pixel button.
                            buttonRectangle.Inflate(-3, -3);
                            // These next formulas are to make a specular highlight on each button that is drawn, making
                            // it appear that light strikes the upper part about 1/3 of the sphere.
                            Rectangle clippingBoundary = new Rectangle(buttonRectangle.Left, buttonRectangle.Top,
                                        buttonRectangle.Width, buttonRectangle.Height);
                            // The highlight band over the top of the button: 24 / 3 + 1 = 9 pixels
                            // tall, 24 - 10 = 14 wide, moved 5 right and 1 down.
                            clippingBoundary.Height = (clippingBoundary.Height / 3) + 1;
                            clippingBoundary.Width -= 10;
                            clippingBoundary.X += 5;
                            clippingBoundary.Y += 1;
                            if (!isSelectedCrossPoint)
                                buttonSpecularHighlightBrush = new LinearGradientBrush(clippingBoundary, Color.FromArgb(20, 50, 50, 50), Color.FromArgb(180, 200, 200, 250), -90);
                            else
                                buttonSpecularHighlightBrush = new LinearGradientBrush(clippingBoundary, Color.FromArgb(20, 50, 50, 50), Color.FromArgb(180, 220, 220, 250), -90);
                            // A locked output's whole cell is darkened before the button is drawn
                            // on top of it.
                            if (axisItemProperty.IsLocked())
                                using (SolidBrush lockedShading = new SolidBrush(Color.FromArgb(100, Color.Black)))
                                    g.FillRectangle(lockedShading, shadedButtonRectangle);
                            
                            // Draw drop shadow before filling the sphere.
                            GraphicsPath shadowGraphicsPath = new GraphicsPath();
                            Rectangle brect = new Rectangle(buttonRectangle.Location, buttonRectangle.Size);
                            // The shadow ellipse is the button moved 3 pixels down and right, and
                            // is filled first so the button covers most of it.
                            brect.Offset(3, 3);
                            shadowGraphicsPath.AddEllipse(brect);
                            PathGradientBrush pgBrush = new PathGradientBrush(shadowGraphicsPath);
                            pgBrush.CenterColor = Color.Black;
                            pgBrush.SurroundColors = new Color[] { Color.FromArgb(30, Color.Black) };
                            g.FillEllipse(pgBrush, brect);
                            pgBrush.Dispose();
                            shadowGraphicsPath.Dispose();

                            // Fill a sphere and the specular highlight.
                            g.FillEllipse(solidButtonBrush, buttonRectangle);
                            g.FillEllipse(buttonSpecularHighlightBrush, clippingBoundary);
                            using (Pen outline = new Pen(Color.FromArgb(30, 30, 30), 1))
                                g.DrawEllipse(outline, buttonRectangle);

                            // Perform necessary cleanup.
                            solidButtonBrush.Dispose();
                            buttonSpecularHighlightBrush.Dispose();
                        }
                    }
                }
            }

            // The in-use notice takes priority, so at most one text box is drawn per paint.
            if (!inUseTextboxBounds.IsEmpty) {
                string txt = "Output device is in use.  No GPIO assignment has been applied yet.";
                // The box starts 35 pixels right of the cell, 5 past its right edge, before it is
                // moved back into view.
                var pos = new Point(inUseTextboxBounds.X + 35, inUseTextboxBounds.Y);
                // coordinates adjust so that the textbox stays in view;
                var textBoxPos = GetSafeTextBoxDrawingPos(g, pos, labelFont, txt);
                UIGraphics.DrawShadedTextBox(g, textBoxPos, labelFont, txt, 250);
            }
            else if (this.selectedRow >= 0 && this.selectedCol >= 0) {
                var labelPos = new Point(selectionTextboxBounds.X + 35, selectionTextboxBounds.Y);
                string rowItemTxt, colItemTxt;
                if (this._verticalAxisOverlay.AxisIOType == TallyMapAxisOverlay.IOType.OUTPUT) {
                    if (this.selectedRow < outputItems.Count)
                        rowItemTxt = ((ITableEntry)outputItems[this.selectedRow]).DisplayedName;
                    else
                        rowItemTxt = "";
                    if (this.selectedCol < inputItems.Count)
                        colItemTxt = ((ITableEntry)inputItems[this.selectedCol]).DisplayedName;
                    else
                        colItemTxt = "";
                }
                else {
                    if (this.selectedRow < inputItems.Count)
                        rowItemTxt = ((ITableEntry)inputItems[this.selectedRow]).DisplayedName;
                    else
                        rowItemTxt = "";
                    if (this.selectedCol < outputItems.Count)
                        colItemTxt = ((ITableEntry)outputItems[this.selectedCol]).DisplayedName;
                    else
                        colItemTxt = "";
                }
                // The label reads row name, comma, column name. The position is computed even when
                // it is not drawn, and it is drawn only when both names are non-empty.
                string combinedTxt = rowItemTxt + "," + colItemTxt;
                var textBoxPos = GetSafeTextBoxDrawingPos(g, labelPos, labelFont, combinedTxt);
                if (!string.IsNullOrEmpty(rowItemTxt) && !string.IsNullOrEmpty(colItemTxt))
                    UIGraphics.DrawShadedTextBox(g, textBoxPos, labelFont, combinedTxt, 250);
            }
            // The font is created on every paint and released here.
            labelFont.Dispose();
        }

        private Point GetSafeTextBoxDrawingPos(Graphics g, Point p, Font f, string s)
        {
            RectangleF textBounds = UIGraphics.GetTextBoxBoundary(g, p, f, s, 250);
            Point adjPoint = new Point(p.X, p.Y);
            // By default the limit is the main form's layout view. With frozen axes it becomes the
            // scroll control's right and bottom edges, less 18 pixels for each visible scroll bar.
            int winWidth = frmMain.mainFormControl.GetLayoutViewRectangle().Width;
            int winHeight = frmMain.mainFormControl.GetLayoutViewRectangle().Height;
            int vertScrollWidth = 0;
            int horzScrollHeight = 0;
            if (this._parentTallyMapCtl.FreezeAxisFlag) {
                winWidth = this._parentScrollControl.Left + this._parentScrollControl.Width;
                winHeight = this._parentScrollControl.Top + this._parentScrollControl.Height;
                vertScrollWidth = this._parentScrollControl.VerticalScroll.Visible ? 18 : 0;
                horzScrollHeight = this._parentScrollControl.HorizontalScroll.Visible ? 18 : 0;
            }
            
            // Adjustments are made to the tooltip textbox location to make sure it moves out of the file explorer view if it 
            // would otherwise cross the window boundary.
            // Scroll the textbox on the x axis.
            if (textBounds.Left + textBounds.Width > this.Width) {
                adjPoint.X = this.Width - (int)textBounds.Width - 15;
                textBounds.X = adjPoint.X;
            }

            // Scroll the textbox on the y axis.
            if (textBounds.Top + textBounds.Height > this.Height) {
                adjPoint.Y = this.Height - (int)textBounds.Height - 15;
                textBounds.Y = adjPoint.Y;
            }

            // If scrolling back to the left or positive x direction.
            if (textBounds.Left < -_parentTallyMapCtl.GetGridScrollPos().X) {
                adjPoint.X = -_parentTallyMapCtl.GetGridScrollPos().X;
            }
            // If scrolling forward right or positive x direction.
            else if (textBounds.Left + textBounds.Width + _parentScrollControl.Left + _parentTallyMapCtl.GetGridScrollPos().X + vertScrollWidth > winWidth) {
                adjPoint.X = winWidth - _parentScrollControl.Left - _parentTallyMapCtl.GetGridScrollPos().X - (int)textBounds.Width - 15 - vertScrollWidth;
            }
            // If scrolling up or positive y direction.
            if (textBounds.Top < -_parentTallyMapCtl.GetGridScrollPos().Y) {
                adjPoint.Y = -_parentTallyMapCtl.GetGridScrollPos().Y;
            }
            // If scrolling down or negative y direction.
            else if (textBounds.Top + textBounds.Height + _parentScrollControl.Top + _parentTallyMapCtl.GetGridScrollPos().Y + horzScrollHeight > winHeight) {
                adjPoint.Y = winHeight - _parentScrollControl.Top - _parentTallyMapCtl.GetGridScrollPos().Y - (int)textBounds.Height - 15 - horzScrollHeight;
            }
            return adjPoint;
        }

        private void SetDiagonalCrosspoints(object sender, EventArgs e)
        {
            if (rightClickGridIndex != null) {
                // The walk starts at the right-clicked cell and steps one row and one column at a
                // time until either edge is reached. Set cells are skipped and unset ones go
                // through SelectCrossPoint in the current select mode.
                for (int x = rightClickGridIndex.x, y = rightClickGridIndex.y; x < this._xCount && y < this._yCount; x++, y++) {
                    if (!this.CrosspointSelected(y, x))
                        SelectCrossPoint(y, x);
                }
            }
            this._parentTallyMapCtl.Refresh();
        }

        private void SetVerticalCrosspoints(object sender, EventArgs e)
        {
            if (rightClickGridIndex != null) {
                // Every row in the clicked column is filled. In single-select mode each unset cell
                // replaces the links of its output, so a line that runs along one output keeps
                // only the last cell filled.
                for (int y = 0; y < this._yCount; y++) {
                    if (!this.CrosspointSelected(y, rightClickGridIndex.x))
                        SelectCrossPoint(y, rightClickGridIndex.x);
                }
            }
            this._parentTallyMapCtl.Refresh();
        }

        private void SetHorizontalCrosspoints(object sender, EventArgs e)
        {
            if (rightClickGridIndex != null) {
                for (int x = 0; x < this._xCount; x++) {
                    if (!this.CrosspointSelected(rightClickGridIndex.y, x))
                        SelectCrossPoint(rightClickGridIndex.y, x);
                }
            }
            this._parentTallyMapCtl.Refresh();
        }

        private void RemoveAllCrosspoints(object sender, EventArgs e)
        {
            // Every cell that counts as set is visited, and cells on outputs driven by another
            // source are left alone because CrosspointSelected reports them unset.
            for (int y = 0; y < this._yCount; y++) {
                for (int x = 0; x < this._xCount; x++) {
                    // Toggles only set cells, one link at a time, so an output with several links
                    // loses them all.
                    if (this.CrosspointSelected(y, x))
                        ToggleCrossPoint(y, x);
                }
            }
            this._parentTallyMapCtl.Refresh();
        }

        /// <summary>
        /// Adds or removes this one link, whatever the select mode.
        /// </summary>
        public void ToggleCrossPoint(int rowIndex, int colIndex)
        {
            // With the flag equal to the single-select setting, the XOR in SelectCrossPoint is
            // always false, so the add-or-remove branch runs in both modes.
            this._toggleSelect = Config.TallyMapSingleSelect;
            SelectCrossPoint(rowIndex, colIndex);
            this._toggleSelect = false;
        }

        private void ToggleSelect(object sender, EventArgs e)
        {
            // With the flag true, the XOR picks the opposite of the configured mode for this one
            // call on the saved cell.
            this._toggleSelect = true;
            if (_saveRowColPair != null) {
                // Toggle the high lighted color.
                this.SelectCrossPoint(_saveRowColPair.y, _saveRowColPair.x);
            }
            // The saved cell is cleared, so the item acts only once per click.
            this._saveRowColPair = null;
            this._toggleSelect = false;
        }

        public void FlipAxis(object sender, EventArgs e)
        {
            // Marks the session modified after the parent control swaps the axes.
            _parentTallyMapCtl.FlipAxis();
            frmMain.SetModifiedSession(true);
        }

        public Point MoveViewingWindow(int x, int y, bool limitToOverlay = false, TallyMapScrollControl.MoveResult result = null)
        {
            TallyMapScrollControl.MoveResultFlags retFlag = TallyMapScrollControl.MoveResultFlags.NONE;
            // Do not allow scrolling in the positive x or y direction, i.e. up or left.
            if (x > 0) {
                x = 0;
                retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_LEFT;
            }
            if (y > 0) {
                y = 0;
                retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_TOP;
            }

            // When the scroll matrix is called from the frmTallyMap form, either from the Color Panle, or the 
            // Toolbox control.
            if (!limitToOverlay) {
                // Limit the bottom scrolling boundary.
                if (this.Height > 0 && y < -Height + TALLYMAP_GRID_HEIGHT) {
                    y = -this.Height + TALLYMAP_GRID_HEIGHT;
                    retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_BOTTOM;
                }
                if (this.Width > 0 && x < -this.Width + TALLYMAP_GRID_WIDTH) {
                    x = -this.Width + TALLYMAP_GRID_WIDTH;
                    retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_RIGHT;
                }
            }
            // This is called by the TallyMapToolbox after a ScrollToToolboxItem(...) when the Toolbox background grid is being used.
            // Limits scrolling for the toolbox grid so that visible area always stays within the boundaries of the overlay.
            // This prevents situations where gray uncommitted TallyMap items still appear after items have been decommitted.
            else {
                // In this mode the viewport stays inside the overlay. Example: width 600, control
                // 400, request x -300; 600 < 300 + 400, so x becomes -200, or -217 if the vertical
                // scroll bar shows. An overlay narrower than the control resets to 0 without a
                // flag.
                if (this.Width > 0 && this.Width < -x + this._parentScrollControl.Width) {
                    if (this.Width < this._parentScrollControl.Width) {
                        x = 0;
                    }
                    else {
                        x = -this.Width + this._parentScrollControl.Width;
                        // If scrolling to the right, then we are here.
                        // Compensate for the fact that this will leave space for the vertical scroll bar, which needs to
                        // be available for users to be able to scroll.
                        if (this._parentScrollControl.VerticalScroll.Visible)
                            x += -17;
                        retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_RIGHT;
                    }
                }
                // This is the same rule for height, with 17 pixels left for a visible horizontal
                // scroll bar.
                if (this.Height > 0 && this.Height < -y + this._parentScrollControl.Height) {
                    if (this.Height < this._parentScrollControl.Height) {
                        y = 0;
                    }
                    else {
                        y = -this.Height + this._parentScrollControl.Height;
                        // If scrolling down, then we are here...
                        // Compensate for the fact that this will leave space for the horizontal scroll bar, which needs to
                        // be available for users to be able to scroll.
                        if (this._parentScrollControl.HorizontalScroll.Visible)
                            y += -17;
                        retFlag |= TallyMapScrollControl.MoveResultFlags.BOUNDARY_BOTTOM;
                    }
                }
            }
            // Set the graphics transform so that drawing takes place relative to the new viewing window location.
            mx.Dispose();
            // The old matrix is disposed above, and this pure translation replaces it for the next
            // Paint.
            mx = new Matrix(1, 0, 0, 1, x, y);
            if (result != null) {
                // Callers that pass a result object get the boundary flags that were hit, combined
                // as bits.
                result.moveResult = retFlag;
            }
            // Used to adjust mouse coordinates when displaying the tooltip text box for the matrix.
            this.scrollingOffset.X = x;
            this.scrollingOffset.Y = y;
            // The returned Point is a copy of the stored offset.
            return this.scrollingOffset;
        }
    }
}
