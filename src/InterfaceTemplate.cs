using System.Collections.Generic;
using System.Windows.Forms;

namespace SyreDex
{
    // Holds a configurable column template
    internal class InterfaceTemplate
    {
        /// <summary>
        /// Column hiding settings for a dynamic table grid, together with its mapped column.
        /// </summary>
        DynamicTableGridView parentGridView;
        List<int[]> hiddenColumnsPerPage = new List<int[]>();
        MappedColumn _mappedColumn = new MappedColumn();

        public InterfaceTemplate(DynamicTableGridView sender)
        {
            this.parentGridView = sender;
        }

        public MappedColumn GetMappedColumn()
        {
            return _mappedColumn;
        }
    }
}
