using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyreDex
{
    public class GPICfgControlStyle : TableEntry , ITableEntry
    {
        public Hashtable pkGPIStyleHash;
        public Hashtable nameGPIStyleHash;
        public Dictionary<int, string> InputColNameList = new Dictionary<int,string> 
                                    { { 1, "Input1" }, { 2, "Input2" }, { 3, "Input3" }, { 4, "Input4" }, 
                                      { 5, "Input5" }, { 6, "Input6" }, { 7, "Input7" }, { 8, "Input8" } };
        public Dictionary<int, string> CommentList = new Dictionary<int, string>();

        #region Control Style private fields
        private string _discription;
        private int _styleIndex;

        private int _truthTblColCount;
        private int _truthTblRowCount;

        private BindingList<GPICfgControlStyleTTableEntry> _gpiControlStyletruthTable;

        private byte[] _resultBitmap;
        private byte[] _dontcareBitmap;

        private byte[] _oldResultBitmap;
        private byte[] _oldDontcareBitmap;

        private BitArray _rbitArray;
        private BitArray _dbitArray;
        private char[] _outputArray;

        private int _bitmapByteCount;
        #endregion

        #region Control Style Properties
        public byte[] ResultBitmap
        {
            get { return _resultBitmap; }
            set { _resultBitmap = value; }
        }

        public byte[] DontcareBitmap
        {
            get { return _dontcareBitmap; }
            set { _dontcareBitmap = value; }
        }

        //Override the name and register it in the control style list
        public override string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                GPIOutputCfg.controlStyleList.Add(base.Name);
            }
        }

        public string Discription
        {
            get { return _discription; }
            set { _discription = value; }
        }

        public int StyleIndex
        {
            get { return _styleIndex; }
            set { _styleIndex = value; }
        }

        public int TruthTblColCount
        {
            get { return _truthTblColCount; }
            set 
            { 
                _truthTblColCount = value;
                // The row count is always 2^columns, e.g. 3 inputs give 8 rows. InsertInputColumn
                // then rebuilds the whole table for the new size.
                _truthTblRowCount = (int)Math.Pow(2, _truthTblColCount);
                InsertInputColumn();
            }
        }

        public int BitmapByteCount
        {
            get { return _bitmapByteCount; }
            set { _bitmapByteCount = value; }
        }

        public BindingList<GPICfgControlStyleTTableEntry> GpiControlStyletruthTable
        {
            get { return _gpiControlStyletruthTable; }
            set { _gpiControlStyletruthTable = value; }
        }
        #endregion

        #region Contructor Functions
        public GPICfgControlStyle()
        {
            pkGPIStyleHash = new Hashtable();
            nameGPIStyleHash = new Hashtable();
            _gpiControlStyletruthTable = new BindingList<GPICfgControlStyleTTableEntry>();
            // Building the one-input table here also creates the first bitmaps, because
            // InsertInputColumn calls UpdateBitMaps.
            TruthTblColCount = 1;
            UpdateBitMaps(false);
            // Style indexes start above 128: the current count of monitoring styles plus 129.
            _styleIndex = Tables.gpiMonitoringStyleList.Count + GPIOutputCfg.CUSTOM_STYLE_FIRST_INDEX + 1;
        }

        public GPICfgControlStyle(string name, string desc, int colCount, List<string> rbitmap, 
                                  List<string> dbitmap, Dictionary<int, string> inputColNames, 
                                  Dictionary<int, string> commentList)
        {
            pkGPIStyleHash = new Hashtable();
            nameGPIStyleHash = new Hashtable();
            _gpiControlStyletruthTable = new BindingList<GPICfgControlStyleTTableEntry>();

            this.Name               = name;
            this.Discription        = desc;
            // This builds the table and default bitmaps from the rows' results. The loaded bitmaps
            // below replace them and are then pushed into the output column.
            this.TruthTblColCount   = colCount;
            ResultBitmap = new byte[rbitmap.Count];
            DontcareBitmap = new byte[rbitmap.Count];
            // dbitmap must hold at least as many entries as rbitmap. Each entry is parsed as a
            // number from 0 to 255, and Convert.ToByte throws otherwise.
            for (int i = 0; i < rbitmap.Count; i++)
            {
                ResultBitmap[i] = Convert.ToByte(rbitmap[i]);
                DontcareBitmap[i] = Convert.ToByte(dbitmap[i]);
            }
            UpdateOutputCol();
            _styleIndex = Tables.gpiMonitoringStyleList.Count + GPIOutputCfg.CUSTOM_STYLE_FIRST_INDEX + 1;
            // Empty dictionaries keep the default names and comments instead of replacing them.
            if (inputColNames.Count > 0)
            {
                InputColNameList = inputColNames;
            }

            if (commentList.Count > 0)
            {
                CommentList = commentList;
                UpdateCommentColumn();
            }
        }
        #endregion

        #region Table column manipulations
        /*=================================================================== 
         *  Method:     InsertInputColumn
         *  Purpose:    Insert/remove input columns base on truth table
         *              column count
         * =================================================================*/
        private void InsertInputColumn()
        {
            Dictionary<int, TTableColumn> inputColHash   = new Dictionary<int, TTableColumn>();
            List<bool> colBoolVals                       = new List<bool>();

            double colCount     = _truthTblColCount;
            double rowCount     = Math.Pow(2, colCount);

            //Create all the columns based on column count 
            for (int col = (int)colCount-1; col >= 0; col--)
            {
                bool isSwitchBoolVal    = false;
                         
                int count               = 0;
                colBoolVals             = new List<bool>();

                double colValsCount = Math.Pow(2, col);

                for (int row = 0; row < rowCount; row++)
                {
                    // The first toggle happens after colValsCount false values, so every column
                    // starts with false at row 0.
                    if (colValsCount == count)
                    {
                        isSwitchBoolVal = !isSwitchBoolVal;
                        count = 0;
                    }

                    colBoolVals.Add(isSwitchBoolVal);
                    count++;
                }
                inputColHash.Add(col, new TTableColumn(colBoolVals, col));
            }

            // Snapshot the current bitmaps before the table is replaced. UpdateBitMaps(true)
            // copies them back so that entered outputs survive a column change.
            if (_resultBitmap != null && _dontcareBitmap != null)
            {
                _oldResultBitmap    = new byte[_resultBitmap.Length];
                _oldDontcareBitmap  = new byte[_dontcareBitmap.Length];
                _resultBitmap.CopyTo(_oldResultBitmap, 0);
                _dontcareBitmap.CopyTo(_oldDontcareBitmap, 0);
            }

            //Insert input values into the truth table
            _gpiControlStyletruthTable = new BindingList<GPICfgControlStyleTTableEntry>();
            for (int i = 0; i < rowCount; i++)
            {
                //List of column values
                List<TTableCell> colCells = new List<TTableCell>();
                // Cells are added in the order Values yields the columns, which were inserted from
                // the highest column down.
                foreach (TTableColumn col in inputColHash.Values)
                {
                    TTableCell cell = col.ColumnValues[i];
                    colCells.Add(cell);
                }
                _gpiControlStyletruthTable.Add(new GPICfgControlStyleTTableEntry(colCells, i));
            }
           
            //Update the bitmaps based on output 
            UpdateBitMaps(true);
            UpdateOutputCol();
            UpdateCommentColumn();
        }
        #endregion

        #region Control Style Bitmaps
        /*=================================================================== 
         *  Method:     GetTTableOutput
         *  Purpose:    Get the TTable output based on the current result
         * =================================================================*/
        private void GetTTableOutput()
        {
            // Requires _outputArray to hold at least _truthTblRowCount entries. Any result other
            // than 0 or 1 is treated as don't care.
            for (int i = 0; i < _truthTblRowCount; i++)
            {
                if (_gpiControlStyletruthTable[i].Result == 0)
                {
                    _outputArray[i] = '0';
                }
                else if (_gpiControlStyletruthTable[i].Result == 1)
                {
                    _outputArray[i] = '1';
                }
                else
                {
                    _outputArray[i] = 'x';
                }
            }
        }

        /*=================================================================== 
         *  Method:     UpdateBitMaps
         *  Purpose:    Update the result and dontcare bitmaps. If 
         *              insert/remove option is on then update the bitmap
         *              from old bitmaps
         * =================================================================*/
        public void UpdateBitMaps(bool isInsertRemoveOP)
        {
            // Nothing is built without at least one input column or a table.
            if (_truthTblColCount <= 0)
                return;

            if (_gpiControlStyletruthTable == null)
                return;

            //Force the row count to a power of 2
            _truthTblRowCount =  (int)Math.Pow(2, _truthTblColCount);

            //Make the array to the number of rows in the tthe truth table
            _rbitArray  = new BitArray(_truthTblRowCount, false);
            _dbitArray  = new BitArray(_truthTblRowCount, false);
            _outputArray = new char[_truthTblRowCount];
            
            //Get the output from the truth table control
            GetTTableOutput();

            //For each results in the truth table, get the output configuration from the truth table control
            for (int i = 0; i < _rbitArray.Length; i++)
            {
                char tblResult      = _outputArray[i];
                //Default is off
                _rbitArray[i]       = false;
                _dbitArray[i]       = false;
                
                //Logic 1 is on
                if (tblResult == '1')
                {
                    _rbitArray[i] = true;
                }
                //Logic Don't care
                else if (tblResult == 'x')
                {
                    _dbitArray[i] = true;
                }
            }

            //Calculate the number of byte of the bitmaps
            _bitmapByteCount = _truthTblRowCount/ 8;

            //Min count is 1 byte
            if (_bitmapByteCount < 1)
            {
                _bitmapByteCount = 1;
            }
            //Max count is 32 bytes
            else if (_bitmapByteCount > 32)
            {
                _bitmapByteCount = 32;
            }

            //Initalize the bitmaps
            _resultBitmap   = new byte[_bitmapByteCount];
            _dontcareBitmap = new byte[_bitmapByteCount];

            // BitArray.CopyTo packs row i into byte i/8 at bit i%8, starting from the least
            // significant bit.
            _rbitArray.CopyTo(_resultBitmap, 0);
            _dbitArray.CopyTo(_dontcareBitmap, 0);

            //If inert/remove was operated on the truth table then try to retain the data from the old bitmap
            if (isInsertRemoveOP && _oldResultBitmap != null)
            {
                for (int i = 0; i < _oldResultBitmap.Length; i++)
                {
                    if (i >= _resultBitmap.Length)
                        break;

                    _resultBitmap[i]    = _oldResultBitmap[i];
                    _dontcareBitmap[i]  = _oldDontcareBitmap[i];
                }
            }
        }

        /*=================================================================== 
         *  Method:     UpdateOutputCol
         *  Purpose:    Get the truth table output from the bitmaps
         * =================================================================*/
        private void UpdateOutputCol()
        {
            //Bitmap(s) must be initalized into bit arrays
            if (_resultBitmap == null || _dontcareBitmap == null)
                return;

            // A BitArray made from bytes is 8 bits per byte. For 2 rows that means 8 entries, and
            // only as many as there are table rows are used below.
            _rbitArray         = new BitArray(_resultBitmap);
            _dbitArray         = new BitArray(_dontcareBitmap);

            if (_rbitArray.Length != _dbitArray.Length)
                return;

            _outputArray       = new char[_rbitArray.Length];
            
            for (int i = 0; i < _rbitArray.Length; i++)
            {
                //Result is TRUE
                if (_rbitArray[i])
                {
                    _outputArray[i] = '1';
                }
                //Result is False and Dont care is True
                else if (_dbitArray[i])
                {
                    _outputArray[i] = 'x';
                }
                //Result is False and Don't care is false as well
                else
                {
                    _outputArray[i] = '0';
                }
            }

            //Update the output column on the truth table based on the bitmaps
            int index = 0;
            // Assumes the bitmaps cover every row. Fewer bits than rows would run past the end of
            // _outputArray.
            foreach (GPICfgControlStyleTTableEntry row in _gpiControlStyletruthTable)
            {
                //Set the output values
                row.Output1 = _outputArray[index].ToString();
                index++;
            }
        }

        /*=================================================================== 
         *  Method:     UpdateCommentColumn
         *  Purpose:    Update the comments column
         * =================================================================*/
        public void UpdateCommentColumn()
        {
            if (CommentList == null || CommentList.Count <= 0)
                return;

            List<int> rowsToRemove = new List<int>();
            // Comment keys are row indexes. Keys outside the current row range cannot be shown,
            // and they are dropped from the list.
            foreach (KeyValuePair<int, string> commentEntry in CommentList)
            {
                if (commentEntry.Key >= 0 && commentEntry.Key < _gpiControlStyletruthTable.Count)
                {
                    _gpiControlStyletruthTable[commentEntry.Key].Comment = commentEntry.Value;
                }
                else
                {
                    rowsToRemove.Add(commentEntry.Key);
                }
            }

            //Remove rows that was removed as a result of converting the logic array
            foreach (int index in rowsToRemove)
            {
                if (CommentList.ContainsKey(index))
                {
                    CommentList.Remove(index);
                }
            }
        }

        /*=================================================================== 
         *  Method:     UpdateCommentList
         *  Purpose:    Update the Comments list that tracks what row has
         *              user entered comments
         * =================================================================*/
        public void UpdateCommentList()
        {
            if (_gpiControlStyletruthTable.Count <= 0)
                return;

            foreach (GPICfgControlStyleTTableEntry entry in _gpiControlStyletruthTable)
            {
                // A row with an empty comment drops its list entry. A non-empty comment replaces
                // the stored text for that row index.
                if (!String.IsNullOrEmpty(entry.Comment))
                {
                    if (CommentList.ContainsKey(entry.EntryIndex))
                    {
                        CommentList.Remove(entry.EntryIndex);
                    }

                    CommentList.Add(entry.EntryIndex, entry.Comment);
                }
                else
                {
                    CommentList.Remove(entry.EntryIndex);
                }
            }
        }
        #endregion
    }
}
