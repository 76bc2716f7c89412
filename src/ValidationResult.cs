using System.Collections.Generic;

namespace SyreDex
{
    public class ValidationResult
    {
        public class ErrorEntry
        {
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
    }
}
