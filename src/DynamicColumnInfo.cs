using System;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// One column that can be put into or taken out of a table. The DataGridViewColumn is created
    /// once and kept with its naming data.
    /// </summary>
    public class DynamicColumnInfo
    {
        public DynamicColumnInfo()
        {
            Active = false;
            Prefix = null;
            Target = null;
            Value = null;
            BaseIndex = 0;
            ChildIndex = 0;
            Column = new DataGridViewTextBoxColumn();
            // Wrapping lets long cell text span several lines instead of being cut off.
            Column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;                    
        
        }        
        public DynamicColumnInfo(DynamicColumnType columnType, bool visible)
        {
            Active = false;
            Prefix = null;
            Target = null;
            Value = null;
            BaseIndex = 0;
            ChildIndex = 0;

            if (columnType == DynamicColumnType.EDITBOX)
            {
                Column = new DataGridViewTextBoxColumn();
            }
            else if (columnType == DynamicColumnType.DROPDOWN)
            {
                Column = new DataGridViewComboBoxColumn();                
            }
            Column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;                    
            Column.Visible = visible;
        }

        public string Name
        {
            get
            {
                // Prefix "port-", BaseIndex 2, ChildIndex 0, Target "speed" gives
                // "port-2-0:speed". A null Prefix or Target adds nothing.
                return Prefix + BaseIndex.ToString() + "-" + ChildIndex.ToString() + ":" + Target;
            }
        }

        public int ColumnIndex
        {
            get
            {
                // Column.Index is also -1 while the column is not in a grid.
                if (Column != null)
                {
                    return Column.Index;
                }
                else
                {
                    return -1;
                }
            }
        }

        public bool Active; // currently a member of the table?
        public string Prefix; //usually either "port-" (for device rows) or "eventarray-" (for event rows)
        public string Target; //device property or event property that the column represents
        public string Value; //used if this is a dropdown containing the result of a previous dropdown
        public int BaseIndex;
        public int ChildIndex;
        public DataGridViewColumn Column;
    }
}
