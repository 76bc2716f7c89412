/*
 * A single truth-table cell that pairs a boolean with a display state. Both constructors keep the
 * two in step, with false giving OFF and true giving ON. The setters change each one on its own,
 * so the two can drift apart.
 */
namespace SyreDex
{
    public class TTableCell
    {
        bool _cellValue;
        TTableValueType _displayValue;

        public bool CellValue
        {
            get { return _cellValue; }
            set { _cellValue = value; }
        }

        public TTableValueType DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }

        public TTableCell()
        {
            _cellValue = false;
            _displayValue = TTableValueType.OFF;
        }

        public TTableCell(bool val)
        {
            _cellValue = val;
            if (_cellValue == true)
            {
                _displayValue = TTableValueType.ON;
            }
            else
            {
                _displayValue = TTableValueType.OFF;
            }
        }
    }
}
