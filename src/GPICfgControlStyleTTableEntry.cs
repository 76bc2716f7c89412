/*
 * Holds one row of a truth table: eight input strings taken from the display values of up to eight
 * cells, one output state and a free-text comment. The list constructor pads a short cell list
 * with new OFF cells so every input has a value, then starts the output at OFF with Result 0.
 * Setting Output1 upper-cases the text and maps each pair of synonyms onto one label and a number:
 * ON or 1 gives 1, OFF or 0 gives 0, NO CHANGE or X gives -1. _outputColumnTypeList holds exactly
 * those six spellings.
 */
using System;
using System.Collections.Generic;

namespace SyreDex
{
    public class GPICfgControlStyleTTableEntry : TableEntry, ITableEntry
    {
        private readonly int _entryIndex;
        private string input1;
        private string input2;
        private string input3;
        private string input4;
        private string input5;
        private string input6;
        private string input7;
        private string input8;
        private string output1;
        private string comment;
        /// <summary>
        /// Numeric form of the output, set only by the constructor and the Output1 setter: 1, 0 or
        /// -1 for recognised text.
        /// </summary>
        private int _result;

        /// <summary>
        /// Holds exactly eight cells after the list constructor and stays null after the
        /// parameterless one.
        /// </summary>
        private TTableCell[] _internalEntryData;

        public int EntryIndex
        {
            get { return _entryIndex; }
        }

        public string Input1
        {
            get { return input1; }
            set { input1 = value; }
        }

        public string Input2
        {
            get { return input2; }
            set { input2 = value; }
        }

        public string Input3
        {
            get { return input3; }
            set { input3 = value; }
        }

        public string Input4
        {
            get { return input4; }
            set { input4 = value; }
        }

        public string Input5
        {
            get { return input5; }
            set { input5 = value; }
        }

        public string Input6
        {
            get { return input6; }
            set { input6 = value; }
        }

        public string Input7
        {
            get { return input7; }
            set { input7 = value; }
        }

        public string Input8
        {
            get { return input8; }
            set { input8 = value; }
        }

        public string Output1 
        {
            get { return output1; }
            set { 
                // Upper-casing makes the match case-insensitive, so "on" or "x" reach the cases
                // below; a null value throws a NullReferenceException here.
                output1 = value.ToUpper();
                // Text that matches no case keeps its upper-cased form and leaves Result at 0, so
                // "maybe" is stored as "MAYBE" with Result 0.
                _result = 0;
                switch (output1)
                {
                    case "1":
                    case "ON":
                        _result = 1;
                        output1 = "ON";
                        break;
                    case "OFF":
                    case "0":
                        _result = 0;
                        output1 = "OFF";
                        break;
                    case "NO CHANGE":
                    case "X":
                        _result = -1;
                        output1 = "NO CHANGE";
                        break;
                }
                
            }
 
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public int Result
        {
            get { return _result; }
        }

        /// <summary>
        /// The six spellings the Output1 setter recognises, listed as the three labels followed by
        /// their short forms.
        /// </summary>
        public static string[] _outputColumnTypeList = 
        {
            "ON",
            "OFF",
            "NO CHANGE",
            "1",
            "0",
            "X"
        };


        /// <summary>
        /// Leaves every string null, EntryIndex at 0 and the cell array null.
        /// </summary>
        public GPICfgControlStyleTTableEntry()
        {
        }

        public GPICfgControlStyleTTableEntry(List<TTableCell> dataEntry, int entryIndex)
        {
            _internalEntryData = new TTableCell[8];
            // Copies at most the first eight cells and ignores the rest; with five cells, indices
            // 5 to 7 become new OFF cells.
            for (int i = 0; i < 8; i++)
            {
                if (i < dataEntry.Count)
                {
                    _internalEntryData[i] = dataEntry[i];
                }
                else
                {
                    _internalEntryData[i] = new TTableCell(false);
                }
            }

            _entryIndex = entryIndex;
            // Each input is the enum name of a cell's display value, such as "ON" or "OFF".
            input1 = _internalEntryData[0].DisplayValue.ToString();
            input2 = _internalEntryData[1].DisplayValue.ToString();
            input3 = _internalEntryData[2].DisplayValue.ToString();
            input4 = _internalEntryData[3].DisplayValue.ToString();
            input5 = _internalEntryData[4].DisplayValue.ToString();
            input6 = _internalEntryData[5].DisplayValue.ToString();
            input7 = _internalEntryData[6].DisplayValue.ToString();
            input8 = _internalEntryData[7].DisplayValue.ToString();

            // Written to the field directly, bypassing the setter; the result matches what the
            // setter gives for "OFF", so Result stays 0.
            output1 = "OFF";
            comment = "";

            _result = 0;
        }
    }
}
