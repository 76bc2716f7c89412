using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// The editor's table grid. It is bound to one of the configuration tables by the main form,
    /// keeps the group of cells dragged over with the mouse (for copy), and holds the settings the
    /// main form reads when it validates and names rows.
    /// </summary>
    public class DynamicTableGridView : DataGridView
    {
        // The drag-selected cell group: the cell the drag began on and the one it ended on
        public DataGridViewCell selectedCellGroupStart;
        public DataGridViewCell selectedCellGroupEnd;

        private bool _accessToTable = true;
        private InterfaceTemplate _interfaceTemplate;

        public DynamicTableGridView(IContainer container)
        {
            container.Add(this);
            _interfaceTemplate = new InterfaceTemplate(this);
        }

        #region Designer properties

        // False makes the table read-only for the user (set from a custom interface file)
        public bool AccessToTable
        {
            get { return _accessToTable; }
            set
            {
                _accessToTable = value;
                this.ReadOnly = !value;
            }
        }

        public bool AllDynamicColumnsVisible { get; set; }
        public bool CellContentOnChange { get; set; }
        // When false, the main form's CellValidating handlers accept every value
        public bool CellContentValidate { get; set; }
        public bool ColumnVisibilityOverride { get; set; }
        public int DeleteColumnIndex { get; set; }
        public int DescriptionColumnIndex { get; set; }
        public int DynamicColumnIndex { get; set; }
        public string DynamicColumnPrefix { get; set; }
        public DynamicColumnType DynamicColumnType { get; set; }
        public DataGridViewColumn FillerColumn { get; set; }
        public TreeNode ParentTreeListNode { get; set; }
        public bool UpdateTree { get; set; }
        public bool PassiveValidate { get; set; }
        public DynamicColumnCellValidationType PasteCellValidationType { get; set; }
        // The start of the names given to new rows
        public string PrefixKey { get; set; }
        public int PrimaryColumnIndex { get; set; }

        [DefaultValue(null)]
        public DataGridViewCell StartDragCell
        {
            get { return selectedCellGroupStart; }
            set { selectedCellGroupStart = value; }
        }

        [DefaultValue(null)]
        public DataGridViewCell EndDragCell
        {
            get { return selectedCellGroupEnd; }
            set { selectedCellGroupEnd = value; }
        }

        #endregion

        internal InterfaceTemplate InterfaceTemplate
        {
            get { return _interfaceTemplate; }
        }

        /// <summary>
        /// The rectangle of cells between the start and end of the drag-selected group, or empty
        /// when no group is selected.
        /// </summary>
        public Rectangle GetSelectedCellGroup()
        {
            if (selectedCellGroupStart == null || selectedCellGroupEnd == null ||
                selectedCellGroupStart.DataGridView != this || selectedCellGroupEnd.DataGridView != this)
            {
                return Rectangle.Empty;
            }
            int left = Math.Min(selectedCellGroupStart.ColumnIndex, selectedCellGroupEnd.ColumnIndex);
            int top = Math.Min(selectedCellGroupStart.RowIndex, selectedCellGroupEnd.RowIndex);
            int right = Math.Max(selectedCellGroupStart.ColumnIndex, selectedCellGroupEnd.ColumnIndex);
            int bottom = Math.Max(selectedCellGroupStart.RowIndex, selectedCellGroupEnd.RowIndex);
            return new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                selectedCellGroupStart = selectedCellGroupEnd = this[e.ColumnIndex, e.RowIndex];
            }
            base.OnCellMouseDown(e);
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            // Dragging with the left button held extends the group to the cell under the mouse
            if (Control.MouseButtons == MouseButtons.Left && selectedCellGroupStart != null &&
                e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                selectedCellGroupEnd = this[e.ColumnIndex, e.RowIndex];
                SelectCellGroup();
            }
            base.OnCellMouseEnter(e);
        }

        // Mono never raises ColumnHeaderMouseDoubleClick; where the runtime has not raised it for a
        // double-click on a column header, it is raised here
        private bool columnHeaderMouseDoubleClickRaised;

        protected override void OnColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            columnHeaderMouseDoubleClickRaised = true;
            base.OnColumnHeaderMouseDoubleClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            columnHeaderMouseDoubleClickRaised = false;
            base.OnMouseDoubleClick(e);
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (!columnHeaderMouseDoubleClickRaised && hit.Type == DataGridViewHitTestType.ColumnHeader)
            {
                OnColumnHeaderMouseDoubleClick(new DataGridViewCellMouseEventArgs(hit.ColumnIndex, -1, e.X - hit.ColumnX, e.Y - hit.RowY, e));
            }
        }

        /// <summary>
        /// Selects the cells of the drag-selected group.
        /// </summary>
        public void SelectCellGroup()
        {
            Rectangle group = GetSelectedCellGroup();
            if (group.IsEmpty || !MultiSelect)
            {
                return;
            }
            ClearSelection();
            for (int row = group.Top; row < group.Bottom; row++)
            {
                for (int col = group.Left; col < group.Right; col++)
                {
                    if (this.Columns[col].Visible)
                    {
                        this[col, row].Selected = true;
                    }
                }
            }
        }
    }
}
