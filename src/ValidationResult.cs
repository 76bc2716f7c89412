using System.Collections.Generic;

namespace SyreDex
{
    public class ValidationResult
    {
        /// <summary>
        /// One error: the section and page name the table (the page is the unit's index in its
        /// list for GPI inputs and outputs, else 0), the row and column are the grid's.
        /// </summary>
        public class ErrorEntry
        {
            public ValidationSection _errSection;
            public int _errPage;
            public int _errRowIdx;
            public int _errColIdx;
            public string _reason;
        }

        private List<ErrorEntry> _errorList = new List<ErrorEntry>();

        public bool IsValid
        {
            get { return _errorList.Count == 0; }
        }

        public List<ErrorEntry> GetErrorList()
        {
            return _errorList;
        }

        public void AddError(ValidationSection section, int page, int row, int column, string reason)
        {
            _errorList.Add(new ErrorEntry { _errSection = section, _errPage = page, _errRowIdx = row, _errColIdx = column, _reason = reason });
        }
    }
}
