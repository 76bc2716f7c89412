/*
 * Keeps its own multi-node selection on top of a TreeView. OnBeforeSelect cancels every native
 * select, and the mouse-down, mouse-click and key handlers add nodes to and remove them from
 * _selectedNodes, painting each one with system highlight colors. Header nodes registered through
 * AddHeaderNode are wrapped in HeaderNode objects. In full-row mode they show a hand cursor,
 * expand or collapse when their glyph is clicked, and drop out of the selection after a click.
 * Hidden nodes are only recorded: they refuse expansion and ignore clicks. Shift-click builds a
 * contiguous range among the children of one parent, and the base mouse-up handler is never run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// A tree view whose visible selection is drawn through node colors rather than by the native
    /// control; SelectedNode is never changed through a click because every native select is
    /// cancelled.
    /// </summary>
    class MultiselectTreeView : TreeView
    {

        #region Fields 

        /// <summary>
        /// Kept in the order nodes were added, and that order matters: OnKeyDown takes the last
        /// element as the anchor, GetLastContiguousSelectedNodes walks from the end, and
        /// shift-click reads element 0 to decide the group.
        /// </summary>
        List<TreeNode> _selectedNodes = null;
        /// <summary>
        /// Lookups in this list are linear and compare HeaderNode.Node by reference.
        /// </summary>
        List<HeaderNode> _headerNodes = null;
        /// <summary>
        /// Nothing in this class removes entries, so a node stays hidden for the life of the
        /// control.
        /// </summary>
        List<TreeNode> _hiddenNodes = null;

        #endregion

        public MultiselectTreeView()
        {
            _selectedNodes = new List<TreeNode>();
            _headerNodes = new List<HeaderNode>();
            _hiddenNodes = new List<TreeNode>();
            // Double buffering, with all painting done in WM_PAINT, draws each repaint off-screen
            // first, so recoloring many nodes during a range select is shown in one step.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public List<TreeNode> GetSelectedNodes()
        {
            // Returns the live list rather than a copy; a caller that changes it bypasses
            // HighlightNode and UnHighlightNode, leaving colors and selection out of step.
            return _selectedNodes;
        }

        public bool NodeIsHidden(TreeNode n)
        {
            return _hiddenNodes.Contains(n);
        }

        public bool NodeIsSelected(TreeNode n)
        {
            return _selectedNodes.Contains(n);
        }

        public void HideNode(TreeNode n)
        {
            // Null and already-hidden nodes are ignored. Hiding does not collapse the node or
            // change the selection.
            if (n != null && !_hiddenNodes.Contains(n))
            {
                _hiddenNodes.Add(n);
            }
        }

        public void SelectNode(TreeNode n)
        {
            try
            {
                // Skipping null and already-selected nodes keeps the list free of duplicates, so
                // each node is painted once and one UnselectNode call fully removes it. Any
                // exception is traced and swallowed, so callers never see a failure here.
                if (n != null && !_selectedNodes.Contains(n))
                {
                    _selectedNodes.Add(n);
                    HighlightNode(n);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
            }
        }

        public void UnselectNode(TreeNode n)
        {
            try { 
                if (n != null && _selectedNodes.Contains(n))
                {
                    // Colors are reset before the node leaves the list. A node that is not
                    // selected is left untouched.
                    UnHighlightNode(n);
                    _selectedNodes.Remove(n);
                    Trace.Write("TreeNode: Removed node.  Total # nodes: " + _selectedNodes.Count);
                }
            } catch (Exception ex) 
            {
                Trace.WriteException(ex);
            }
        }

        /// <summary>
        /// Walks _selectedNodes from the end and keeps nodes while each one's Index is exactly one
        /// less than the node after it, returning them in ascending order. For example, list order
        /// with indices [2, 5, 6, 7] gives [5, 6, 7], while [7, 6] gives only [6] because 7 is not
        /// 6 minus 1. Index is a position among siblings only, so parents are not compared.
        /// </summary>
        private List<TreeNode> GetLastContiguousSelectedNodes()
        {
            int lastNodeIdx = -1;
            List<TreeNode> ret = new List<TreeNode>();
            for (int i = _selectedNodes.Count - 1; i >= 0; i--)
            {
                int thisNodeIdx = _selectedNodes[i].Index;
                if (lastNodeIdx == -1)
                {
                    lastNodeIdx = thisNodeIdx;
                    ret.Insert(0, _selectedNodes[i]);
                }
                else if (thisNodeIdx + 1 == lastNodeIdx)
                {
                    lastNodeIdx = thisNodeIdx;
                    ret.Insert(0, _selectedNodes[i]);
                }
                else
                {
                    break;
                }
            }
            return ret;
        }

        public void UnselectAll()
        {
            // Every selected node gets its normal colors back before the list is cleared, because
            // once RemoveAllNodes has run there is nothing left to repaint from.
            foreach (TreeNode n in _selectedNodes)
            {
                UnHighlightNode(n);
            }

            RemoveAllNodes();
        }

        private void ToggleNode(TreeNode tn)
        {
            // Used by OnMouseClick; a node that is already selected is deselected, and any other
            // node is added.
            if (NodeIsSelected(tn))
            {
                UnselectNode(tn);
            }
            else
            {
                SelectNode(tn);
            }
        }

        private void RemoveAllNodes()
        {
            _selectedNodes.Clear();
        }

        private void HighlightNode(TreeNode n)
        {
            // System colors make the painted selection follow the user's theme, matching what the
            // native control would draw.
            n.BackColor = SystemColors.Highlight;
            n.ForeColor = SystemColors.HighlightText;
        }

        private void UnHighlightNode(TreeNode n)
        {
            n.BackColor = SystemColors.Window;
            n.ForeColor = SystemColors.WindowText;
        }

        public void AddHeaderNode(TreeNode n)
        {
            // No duplicate check is made. Registering the same node twice gives two entries, and
            // RemoveHeaderNode removes one per call.
            _headerNodes.Add(new HeaderNode(n));

            Trace.Write("TreeNode: Added header node '" + n.Text + "'.  Total header nodes: " + _headerNodes.Count);
        }

        public void RemoveHeaderNode(TreeNode n)
        {
            if (IsHeaderNode(n))
            {
                // IsHeaderNode has just confirmed a match, so the index found here is never -1.
                _headerNodes.RemoveAt(GetHeaderNodeIndex(n));
                Trace.Write("TreeNode: Removed header node '" + n.Text + "'.  Total header nodes: " + _headerNodes.Count);
            }
        }

        public void ClearHeaderNodes()
        {
            _headerNodes.Clear();
            Trace.Write("TreeNode: All header nodes cleared");
        }

        public bool IsHeaderNode(TreeNode n)
        {
            foreach (HeaderNode h in _headerNodes)
            {
                if (h.Node == n)
                {
                    return true;
                }
            }
            return false;
        }

        public HeaderNode GetHeaderNode(TreeNode n)
        {
            int idx = GetHeaderNodeIndex(n);
            if (idx >= 0)
            {
                return _headerNodes[idx];
            }
            else
            {
                return null;
            }
        }

        int GetHeaderNodeIndex(TreeNode n)
        {
            for (int i = 0; i < _headerNodes.Count; i++)
            {
                if (_headerNodes[i].Node == n)
                {
                    return i;
                }
            }
            return -1;
        }

        public void GetNodeOnRow(int x, int y)
        {
            System.Collections.IEnumerator nodes = this.Nodes.GetEnumerator();

            while (nodes.MoveNext())
            {
                Trace.Write(nodes.Current.ToString());
            }
        }

        #region Event Overrides

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            // Cancelling every native select leaves _selectedNodes and the node colors as the only
            // selection. The base call still raises BeforeSelect, so subscribers see the event
            // already cancelled.
            e.Cancel = true;
            
            base.OnBeforeSelect(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The cursor is only managed in full-row mode, the same mode in which OnMouseClick
            // handles header glyph clicks.
            if (this.FullRowSelect)
            {
                TreeNode mouseOverNode = this.GetNodeAt(e.X,e.Y);
                if (mouseOverNode != null && this.IsHeaderNode(mouseOverNode))
                    {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode clickedNode = this.GetNodeAt(e.X, e.Y);

            // select nothing if the user has clicked out of the node area (node
            // will be null), or they are holding the control key

            if (clickedNode == null || ModifierKeys == Keys.Control)
            {
            }
            else if (ModifierKeys == Keys.Shift)
            {
                // A range is built only for a child node, not a root, and only when nothing is
                // selected or the first selected node has the same parent. Otherwise a shift press
                // does nothing here.
                if (clickedNode.Parent != null && (_selectedNodes.Count < 1 || (_selectedNodes[0].Parent != null && _selectedNodes[0].Parent == clickedNode.Parent)))
                {
                    // multiselecting within same group (header)

                    List<TreeNode> pivotNodes = new List<TreeNode>();

                    // The pivot is chosen from the current selection. With more than one node
                    // selected it is the trailing contiguous run. With none it is the first
                    // sibling. With exactly one it is that node.
                    if (_selectedNodes.Count > 1)
                    {
                        // gather up last contiguous nodes (last row, last row - 1, etc.)
                         pivotNodes = GetLastContiguousSelectedNodes();
                    }
                    else if (_selectedNodes.Count < 1)
                    {
                        // With nothing selected the range starts at the first child. For example,
                        // a shift-click on index 2 selects indices 0, 1 and 2.
                        pivotNodes.Add(clickedNode.Parent.Nodes[0]);
                    }
                    else
                    {
                        pivotNodes.Add(_selectedNodes[0]);
                    }

                    // The pivot nodes were captured before this clear, so the range can be rebuilt
                    // from them.
                    UnselectAll();

                    // The range is rebuilt in ascending order: nodes before the pivot, then the
                    // pivot, then nodes after it. With pivots at [3, 4], a click on index 1
                    // selects 1, 2, 3, 4, and a click on index 6 selects 3, 4, 5, 6. A click
                    // inside the pivot run keeps only the pivot.
                    if (clickedNode.Index < pivotNodes[0].Index)
                    {
                        for (int i = clickedNode.Index; i < pivotNodes[0].Index; i++)
                        {
                            SelectNode(clickedNode.Parent.Nodes[i]);
                        }
                    }

                    foreach (TreeNode pn in pivotNodes)
                    {
                        SelectNode(pn);
                    }

                    if (clickedNode.Index > pivotNodes[pivotNodes.Count - 1].Index)
                    {
                        for (int i = pivotNodes[pivotNodes.Count - 1].Index + 1; i <= clickedNode.Index; i++)
                        {
                            SelectNode(clickedNode.Parent.Nodes[i]);
                        }
                    }
                }
            }
            else if (_selectedNodes.Count > 0)
            {
                // multi node selection - and we clicked on one not currently selected
                if (!_selectedNodes.Contains(clickedNode))
                {
                    // Pressing an unselected node outside a shift range replaces the whole
                    // selection with it. Pressing a node already in the selection leaves the
                    // selection as it is for OnMouseClick to settle.
                    this.UnselectAll();
                    this.SelectNode(clickedNode);
                }
            }
            else
            {
                // With nothing selected, the pressed node is selected at once. Header nodes are
                // selected here too; OnMouseClick later undoes this.
                this.SelectNode(clickedNode);
            }

            // The base runs after the selection has changed, so MouseDown subscribers see the
            // updated selection.
            base.OnMouseDown(e);
        }

        public bool ClickedOnPlusMinus(HeaderNode hn, Point p)
        {
            // The glyph rectangle is stored once on the HeaderNode, and only its X range and size
            // are used as they are.
            TreeNode n = hn.Node;
            if (n.Nodes.Count > 0) // if no child nodes, no +/-
            {
                // Glyph position, moved onto the row that was clicked

                Rectangle clickBounds = hn.GlyphPosition;
                // Integer division snaps the click to the top of its row, and the glyph's top
                // margin is then added. For example, with ItemHeight 20, a click at Y 47 gives a
                // row top of 40, and a margin of 4 puts the rectangle at Y 44.
                clickBounds.Y = (p.Y / n.TreeView.ItemHeight) * n.TreeView.ItemHeight + hn.GlyphTopMargin;

                // See if the +/- glyph was clicked
                if (clickBounds.Contains(p.X, p.Y))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // For a null node the base is not called, so no BeforeExpand event is raised. A hidden
            // node is cancelled without the base call, so subscribers never see the attempt.
            if (e.Node != null)
            {
                if (NodeIsHidden(e.Node))
                {
                    e.Cancel = true;
                }
                else
                {
                    base.OnBeforeExpand(e);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            TreeNode clickedNode = this.GetNodeAt(e.X, e.Y);
            
            // Without FullRowSelect, or when the click is off every node, nothing is done and the
            // MouseClick event is not raised.
            if (clickedNode != null && FullRowSelect)
            {
                // A Ctrl-click skips the clearing below. The clicked node is toggled on top of the
                // current selection, unless the selection belongs to another group or the node is
                // a header.
                if (ModifierKeys != Keys.Control)
                {
                    // don't do anything if this is a hidden node
                    if (NodeIsHidden(clickedNode))
                    {
                        return;
                    }

                    // MouseClick subscribers run before this handler changes the selection, so
                    // they see the selection as OnMouseDown left it.
                    base.OnMouseClick(e);

                    // Header nodes expand or collapse when their +/- glyph is clicked

                    HeaderNode hn = GetHeaderNode(clickedNode);
                    if (hn != null)
                    {
                        // The node's own HeaderNode provides the glyph position tested against the
                        // click point.
                        if (ClickedOnPlusMinus(hn, new Point(e.X, e.Y)))
                        {
                            // Expand or collapse the node
                            if (clickedNode.IsExpanded)
                            {
                                clickedNode.Collapse();
                            }
                            else
                            {
                                clickedNode.Expand();
                            }
                        }
                        // Header rows never become selected; a click on one only toggles expansion
                        // when it hits the glyph, and the mouse-down selection of it is undone.
                        UnselectNode(clickedNode);
                        return;
                    }

                    if (ModifierKeys == Keys.Shift)
                    {
                        // The shift range was already built in OnMouseDown, and returning here
                        // keeps it.
                        return;
                    }

                    // A plain click clears everything, so the ToggleNode below always selects the
                    // clicked node. The result is a single-node selection, even when the node was
                    // part of a larger one.
                    this.UnselectAll();
                }
                else if (IsHeaderNode(clickedNode))
                {
                    return;
                }

                // Root nodes have no group, so a Ctrl-click on one is toggled without this check.
                if (clickedNode.Parent != null)
                {
                    bool selectionInOtherGroup = false;
                    foreach (TreeNode n in _selectedNodes)
                    {
                        // The flag is set when any selected node has a different parent, and the
                        // selection is then cleared so that a selection never mixes groups.
                        if (n.Parent != clickedNode.Parent)
                        {
                            selectionInOtherGroup = true;
                            break;
                        }
                    }

                    if (selectionInOtherGroup)
                    {
                        UnselectAll();
                    }
                }

                // Under Ctrl this is what deselects a node that was already selected.
                ToggleNode(clickedNode);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With nothing selected, every key goes straight to the base handler.
            if (_selectedNodes.Count > 0)
            {
                // The most recently added node is the anchor for keyboard navigation.
                TreeNode lastSelected = _selectedNodes[_selectedNodes.Count - 1];
                if (e.KeyCode == Keys.Down)
                {
                    if (lastSelected.NextVisibleNode != null)
                    {
                        // Arrow moves replace the selection with a single node, the next or
                        // previous visible node. At either end of the tree the key leaves the
                        // selection unchanged.
                        UnselectAll();
                        SelectNode(lastSelected.NextVisibleNode);
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (lastSelected.PrevVisibleNode != null)
                    {
                        UnselectAll();
                        SelectNode(lastSelected.PrevVisibleNode);
                    }
                } 
                else if (e.KeyCode == Keys.Right)
                {
                    if (!lastSelected.IsExpanded)
                    {
                        // Right and Left only expand or collapse the anchor node, and the base
                        // handler still runs for them afterwards.
                        lastSelected.Expand();
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (lastSelected.IsExpanded)
                    {
                        lastSelected.Collapse();
                    }
                }
                else if (e.KeyCode == Keys.Return)
                {
                    // mimic a mouse click on this node

                    MouseButtons mb = System.Windows.Forms.MouseButtons.Left;
                    int clicks = 1;
                    int x = lastSelected.Bounds.Left;
                    int y = lastSelected.Bounds.Top;
                    int delta = 0;
                    // The event is placed at the node's top-left corner. It is passed to
                    // base.OnMouseClick, not this class's override, so subscribers receive a
                    // MouseClick while the selection and expansion stay unchanged.
                    MouseEventArgs newEvent = new MouseEventArgs(mb, clicks, x, y, delta);

                    base.OnMouseClick(newEvent);
                    // Marking the key handled and returning early skips the base KeyDown for
                    // Return.
                    e.Handled = true;

                    return;
                }
            }

            // Arrow keys and all other keys also reach the base. Any native selection change they
            // cause is cancelled in OnBeforeSelect.
            base.OnKeyDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // DO NOT CALL BASE CLASS IMPLEMENTATION - AUTO NEEDED NODE SELECT/CANCEL BEHAVIOR
        }

        // Mono raises NodeMouseDoubleClick from the base mouse-up handling left out above; where the
        // runtime has not raised it before MouseDoubleClick, it is raised here
        private bool nodeMouseDoubleClickRaised;

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            // Set whenever the event is raised, whether by the runtime or by the fallback in
            // OnMouseDoubleClick.
            nodeMouseDoubleClickRaised = true;
            base.OnNodeMouseDoubleClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.Location);
            // The event is synthesized only when no NodeMouseDoubleClick came first and the
            // pointer is over a node.
            if (!nodeMouseDoubleClickRaised && node != null)
            {
                OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
            }
            // The flag is cleared after every double-click, so each later double-click is checked
            // on its own.
            nodeMouseDoubleClickRaised = false;
            base.OnMouseDoubleClick(e);
        }

        #endregion
    }
}
