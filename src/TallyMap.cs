using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using static SyreDex.Communication.GPIControlProtocol;

namespace SyreDex
{
    // 
    // class for modelling output tally maps
    // 
    /// <summary>
    /// I'm making a tally map our primary bundleable object, so it has references to everything, how do I represent that?
    /// </summary>
    public class TallyMap : LayoutTable
    {
        public System.Collections.Hashtable nameTallyMapHash;
        private Hashtable _tallyMapHashTable;

        private TallyMapControl _mainTallyMapControl;

        private string _defaultOutputControlStyle;
        private bool _profilePanelCollapsed;

        // font name settings for tally maps
        private string _inputAxisFontName;
        private string _outputAxisFontName;

        private int _inputAxisFontSize;
        private int _outputAxisFontSize;

        // this is a binding list so that the tally map form can create a data set from it
        private BindingList<GPIInputCfg> _tallyMapInputs = new BindingList<GPIInputCfg>();

        public TallyMap()
        {
            // CopyTo hands this same hashtable to the target. Copies share it, and changes through
            // one are seen by all of them.
            _tallyMapHashTable = new Hashtable();   // hash of hash tables
      
            // default font name, size
            // Set through the field, so building a map does not mark the session modified.
            _profilePanelCollapsed = true;
            this.InputAxisFontName = "Arial";
            this.OutputAxisFontName = "Arial";
            this.InputAxisFontSize = 9;
            this.OutputAxisFontSize = 9;
        }

        public override void CopyTo(TableEntry e)
        {
            base.CopyTo(e);

            // we don't deal the tool tip text here, only into the _description field
            // which should have been copied at the members copy level
            ((TallyMap)e)._tallyMapHashTable = this._tallyMapHashTable;
            ((TallyMap)e)._mainTallyMapControl = this._mainTallyMapControl;
            ((TallyMap)e)._defaultOutputControlStyle = this._defaultOutputControlStyle;
            ((TallyMap)e)._profilePanelCollapsed = this._profilePanelCollapsed;
            ((TallyMap)e)._inputAxisFontName = this._inputAxisFontName;
            ((TallyMap)e)._inputAxisFontSize = this._inputAxisFontSize;
            ((TallyMap)e)._outputAxisFontName = this._outputAxisFontName;
            ((TallyMap)e)._outputAxisFontSize = this._outputAxisFontSize;
        }

        public string InputAxisFontName
        {
            get 
            {
                return _inputAxisFontName; 
            }
            set 
            {
                // GDI+ substitutes a fallback family for fonts that are not installed, so a name
                // mismatch means the font is missing and Arial is stored. The match is
                // case-sensitive.
                Font font = new Font(value, 9);
                if (font.Name == value)
                {
                    _inputAxisFontName = font.Name;
                }
                else
                {
                    _inputAxisFontName = "Arial";  // default
                }
                font.Dispose();
            }
        }

        public string OutputAxisFontName
        {
            get
            {
                return _outputAxisFontName;
            }
            set
            {
                Font font = new Font(value, 9);
                if (font.Name == value)
                {
                    _outputAxisFontName = font.Name;
                }
                else
                {
                    _outputAxisFontName = "Arial";  // default
                }
                font.Dispose();
            }
        }

        public int InputAxisFontSize
        {
            get
            {
                return _inputAxisFontSize; 
            }
            set
            {
                // Sizes outside 8-16 are replaced by 9, not clamped. A value of 20 becomes 9, not
                // 16.
                if (value < 8 || value > 16)
                {
                    _inputAxisFontSize = 9;
                }
                else
                {
                    _inputAxisFontSize = value;
                }
            }
        }

        public int OutputAxisFontSize
        {
            get
            {
                return _outputAxisFontSize;
            }
            set
            {
                if (value < 8 || value > 16)
                {
                    _outputAxisFontSize = 9;
                }
                else
                {
                    _outputAxisFontSize = value;
                }
            }
        }


        /// <summary>
        /// Returns a bindable list of all the selectable items in a tally map used for the program interface
        /// </summary>
        /// <returns></returns>
        public BindingList<GPIInputCfg> GetTallyMapInputs()
        {
            return _tallyMapInputs;
        }



        // 
        // access method to return constructed hash table to TallyMap.tallyMapHash
        // 
        public Hashtable pkTallyMapHash
        {
            get
            {
                return _tallyMapHashTable;
            }
            set
            {
                _tallyMapHashTable = value;
            }
        }

        // 
        // associates tally map with particular tally map control
        // 
        public void AssociateTallyMapControl(TallyMapControl tallyMapControl)
        {
            _mainTallyMapControl = tallyMapControl;
        }




        public TallyMapControl GetTallyMapControl()
        {
            return _mainTallyMapControl;
        }



        // 
            // links data fields of first column control without this structure becoming coupled
            // to a particular DataGridView context or context embedded implementation
            // This is implemented to match the styles as listed in gpiOutputControlStyle without
            // including the unallowed NA style
            // 
        public string DefaultOutputControlStyle
        {
            get
            {
                if (string.IsNullOrEmpty(_defaultOutputControlStyle))
                {
                    // Index 2 of the shared style list is the default when none has been set. The
                    // getter writes it back, so later reads return the stored value.
                    _defaultOutputControlStyle = GPIOutputCfg.controlStyleList[GPIOutputCfg.CTRL_STYLE_ACTIVE_ANY_ON];
                }
                return _defaultOutputControlStyle;
            }
            set
            {
                if (_defaultOutputControlStyle != value)
                {
                    _defaultOutputControlStyle = value;
                }
            }
        }

        public bool ProfilePanelCollapsed
        {
            get
            {
                return _profilePanelCollapsed;
            }
            set
            {
                // Only a real change marks the session modified, so setting the same value again
                // does not prompt a save.
                if (_profilePanelCollapsed != value)
                {
                    _profilePanelCollapsed = value;

                    frmMain.SetModifiedSession(true);
                }
            }
        }
    }
}
