/*
 * Stores values in a two-key grid of nested Hashtables, where each column key maps to a table of
 * row key to value. Cells are set, read and removed one at a time, and whole rows or columns can
 * be removed or renamed. The listing methods fill one shared list of row/column pairs. Row removal
 * and row renaming first collect that list and then change the tables it names.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

namespace MultiKeyTable
{
    public class MultiKeyTable
    {
        private Hashtable columnLevelHash = new Hashtable();
        /// <summary>
        /// This list is reused by every listing call, and each call clears it first. A list
        /// returned earlier therefore changes on the next call.
        /// </summary>
        private List<RowColumnPair> rowColPair = new List<RowColumnPair>();
        public MultiKeyTable()
        {
        }

        public void Clear()
        {
            rowColPair.Clear();
            columnLevelHash.Clear();
        }

        /// <summary>
        /// Because this is a value type, the listed pairs are copies of the keys.
        /// </summary>
        public struct RowColumnPair
        {
            public string rowKey;
            public string colKey;
        }

        public void AddKeyValue(string rowKey, string columnKey, object cellValue)
        {
            // Creates the column's row table on first use; a later value for the same row and
            // column replaces the earlier one.
            if (columnLevelHash.ContainsKey(columnKey))
            {
                Hashtable rowHash = (Hashtable)columnLevelHash[columnKey];
                if (rowHash != null)
                {
                    ((Hashtable)columnLevelHash[columnKey])[rowKey] = cellValue;
                    Trace.Write("Dynamic Table: Set value " + cellValue + " at rowKey="+rowKey+" colKey="+columnKey);
                }
                else
                {
                    // Replaces a null entry for the column with a fresh row table.
                    rowHash = new Hashtable();
                    rowHash[rowKey] = cellValue;
                    columnLevelHash[columnKey] = rowHash;
                    Trace.Write("Dynamic Table: Added association for value "+cellValue+" at rowKey="+rowKey+" colKey="+columnKey);
                }
            }
            else
            {
                Hashtable rowHash = new Hashtable();
                rowHash[rowKey] = cellValue;
                columnLevelHash[columnKey] = rowHash;
                Trace.Write("Dynamic Table: Added association for value " + cellValue + " at rowKey=" + rowKey + " colKey=" + columnKey);

            }
        }

        public object GetValue(string rowKey, string columnKey)
        {
            // Check the column level hash first
            Hashtable rowHash = (Hashtable)columnLevelHash[columnKey];
            if(rowHash != null)
            {
                // Now check cell level hash
                if(rowHash.ContainsKey(rowKey))
                {
                    return(rowHash[rowKey]);
                }
            }
            // A missing cell returns an empty string, while a cell stored as null returns null.
            return ("");
        }

        public void RemoveValue(string rowKey, string columnKey)
        {
            // Check the column level hash first
            Hashtable rowHash = (Hashtable)columnLevelHash[columnKey];
            // Row tables that become empty stay in place, so the column key remains.
            if (rowHash != null)
            {
                // Now check cell level hash
                ((Hashtable)columnLevelHash[columnKey]).Remove(rowKey);
            }
        }

        public List<RowColumnPair> GetListOfAllKeyEntries()
        {
            rowColPair.Clear();

            IDictionaryEnumerator colLevelEnumerator = columnLevelHash.GetEnumerator();
            while (colLevelEnumerator.MoveNext())
            {
                Hashtable nextHashL2 = (Hashtable)colLevelEnumerator.Value;
                if (nextHashL2 != null)
                {
                    IDictionaryEnumerator rowlLevelE = nextHashL2.GetEnumerator();
                    while (rowlLevelE.MoveNext())
                    {
                        RowColumnPair rp;
                        // The keys are cast to string, which holds for keys that enter through
                        // this class's string parameters.
                        rp.rowKey = (string)rowlLevelE.Key;
                        rp.colKey = (string)colLevelEnumerator.Key;
                        rowColPair.Add(rp);
                    }
                }
            }

            return (rowColPair);
        }

        private List<RowColumnPair> GetListOfRowKeyEntries(string rowKey)
        {
            rowColPair.Clear();

            IDictionaryEnumerator colLevelEnumerator = columnLevelHash.GetEnumerator();
            while (colLevelEnumerator.MoveNext())
            {
                Hashtable rowLevelHash = (Hashtable)colLevelEnumerator.Value;
                if (rowLevelHash != null)
                {
                    if (rowLevelHash.ContainsKey(rowKey))
                    {
                        RowColumnPair rp;
                        rp.rowKey = rowKey;
                        rp.colKey = (string)colLevelEnumerator.Key;
                        rowColPair.Add(rp);
                    }
                }
            }
            return (rowColPair);
        }

        public void RemoveRowKey(string rowKey)
        {
            // First collects every column holding the row, then removes each cell. Afterwards the
            // shared list holds the removed pairs.
            rowColPair = GetListOfRowKeyEntries(rowKey);
            foreach(RowColumnPair rp in rowColPair)
            {
                RemoveValue(rp.rowKey, rp.colKey);
            }
        }

        public void RemoveColKey(string colKey)
        {
            // Drops the whole column with all its cells; a missing key does nothing.
            columnLevelHash.Remove(colKey);
        }

        public int GetValueCountForRow(string rowKey)
        {
            int size = 0;
            IDictionaryEnumerator colLevelEnumerator = columnLevelHash.GetEnumerator();
            while (colLevelEnumerator.MoveNext())
            {
                Hashtable ct = (Hashtable)colLevelEnumerator.Value;
                // A column key mapped to null, as a renamed missing column is, holds no cells.
                if (ct != null && ct.ContainsKey(rowKey))
                {
                    if(ct[rowKey] != null)
                    {
                        // The cast needs string cell values, and any other type throws
                        // InvalidCastException. For example, a row holding "x", "" and null in
                        // three columns counts 1.
                        if (!String.IsNullOrEmpty((string)ct[rowKey]))
                            size++;
                    }
                }
            }
            return (size);
        }

        public void RenameRowKey(string oldRowKey, string newRowKey)
        {
            // For each column holding the old row key, the value is moved to the new key.
            rowColPair = GetListOfRowKeyEntries(oldRowKey);
            foreach (RowColumnPair rp in rowColPair)
            {

                Hashtable colLevelHash = (Hashtable)columnLevelHash[rp.colKey];
                // If newRowKey already exists in a column, its value is overwritten; an equal key
                // keeps it.
                object value = colLevelHash[oldRowKey];
                colLevelHash.Remove(oldRowKey);
                colLevelHash[newRowKey] = value;
            }
            Trace.Write("Dynamic table: Renamed row key from " + oldRowKey + " to " + newRowKey);
        }

        public void RenameColKey(string oldColKey, string newColKey)
        {
            Hashtable colLevelHash = (Hashtable)columnLevelHash[oldColKey];
            // If newColKey already exists, its whole column is replaced by the renamed one.
            columnLevelHash.Remove(oldColKey);
            columnLevelHash[newColKey] = colLevelHash;
            Trace.Write("Dynamic column: Rename col from " + oldColKey + " -> " + newColKey);
        }
    }
}
