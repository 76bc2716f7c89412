/*
 * Builds a named column of truth-table cells from a list of booleans, one cell per value in list
 * order, each showing ON or OFF to match its value. The column name comes from the index, so i = 3
 * gives "Input 3".
 */
using System.Collections.Generic;

namespace SyreDex
{
    public class TTableColumn
    {
        private List<TTableCell> _columnValues;
        private string _columnName;
        private int _columnId;

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        public List<TTableCell> ColumnValues
        {
            get { return _columnValues; }
            set { _columnValues = value; }
        }

        public TTableColumn(List<bool> inval, int i)
        {
            _columnId = i;
            _columnName = "Input " + i;

            _columnValues = new List<TTableCell>();
            foreach (bool v in inval)
            {
                TTableCell o = new TTableCell(v);
                _columnValues.Add(o);
            }
        }
    }
}
