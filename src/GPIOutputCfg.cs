using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Class to Manage the C# to XML interface for the GPIO Output Configuration
    /// Part of the management is to maintain the original Source Deivce and SourceItems
    /// </summary>
    public class GPIOutputCfg : GPIOEntry
    {
        // HardcodeStyleLastIdx
        // 0 -  Stay in Active State
        // 1 -  Stay in Normal State
        // 2 -  Active if any control source is Active (OR)
        // 3 -  Active if all control sources are Active (AND)
        // 4 -  Active if all control sources request same state (XNOR)
        // 5 -  Normal state if any control source is Active (NOR)
        // 6 -  Normal state if all control sources are Active (NAND)
        // 7 -  Normal state if all control sources request same state (XOR)
        // 8 -  Flip-Flop
        // 9 -  Custom Styles
        public const int HARDCODE_STYLE_LAST_INDEX = 8;
        /// <summary>
        /// Custom styles are numbered from 128 upward, so a list position above the hardcoded range
        /// maps as i + 128 - 8. With the nine hardcoded styles at positions 0..8, list position 9
        /// becomes index 129, not 128.
        /// </summary>
        public const int CUSTOM_STYLE_FIRST_INDEX = 128;

        public const string CTRL_DEV_NONE = "None";
        public const string CTRL_DEV_ALL = "All";
        public const string CTRL_DEV_SERIAL = "Serial";
        public const string CTRL_DEV_NETWORK = "Network";
        public const string CTRL_DEV_TIMER = "Timer";
        public const string CTRL_DEV_LOCAL = "Local";
        public const string CTRL_DEV_REMOTE = "Serial or Network";
        public const string CTRL_DEV_PELVANIX_PREFIX = "(PELVANIX)";
        public const string CTRL_DEV_TSI_PREFIX = "(TSI)";
        public const string CTRL_DEV_SWR_IN = "Switcher IN";
        public const string CTRL_DEV_TALLYMAP = "Tally Map";

        public const int NORMAL_STATE_OFF = 0;
        public const int NORMAL_STATE_ON = 1;
        public const int CTRL_STYLE_STAY_ACTIVE = 0;
        public const int CTRL_STYLE_STAY_NORMAL = 1;
        public const int CTRL_STYLE_ACTIVE_ANY_ON = 2;
        public const int CTRL_STYLE_ACTIVE_ALL_ON = 3;
        public const int CTRL_STYLE_ACTIVE_SAME_STATE = 4;
        public const int CTRL_STYLE_NORMAL_ANY_ON = 5;
        public const int CTRL_STYLE_NORMAL_ALL_ON = 6;
        public const int CTRL_STYLE_NORMAL_SAME_STATE = 7;
        public const int CTRL_STYLE_FLIP_FLOP = 8;
        public static List<string> controlStyleList = new List<string>();  // this is the information for the drop down menu
        public static string[] HardcodedControlStyleList = {"Stay in active state", 
                                                            "Stay in normal state", 
                                                            "Active if any control source is Active (OR)", 
                                                            "Active if all control sources are Active (AND)", 
                                                            "Active if all control sources request same state (XNOR)", 
                                                            "Normal state if any control source is Active (NOR)",
                                                            "Normal state if all control sources are Active (NAND)",
                                                            "Normal state if all control sources request same state (XOR)",
                                                            "Flip-flop" };

        private GPIOutputUnitCfg _gpiOutputUnit;
        private int _defaultStateIdx = -1;          // corresponds to an index from the '_defaultState'
        private string _defaultState;
        string[] normalStateList = { "OFF", "ON" };

        private int _controlStyleIdx = -1;          // corresponds to an index from controlStyleList
        private string _controlStyleName;           // corresponds to the higlighted name in the controlStyleList
        private string _controlSourceDevice;        // corresponds to a device type (such as serial or network)
        private string _pulseTime;
        private string _period;

        // When a XTable is associated with commands including the LocalPortNames there has to be an original
        // Control Source Device and Control Source Items.  These same data are required for remote operation.
        //
        // When you select the source to be GPIO, PELVANIX or PELVANIX/TSI then the new values can only come from those
        // of the GPIO, PELVANIX or switcher tables.  Its possible for a large data set to be traversed to this
        // point so this information is backed up if we must resort back to the original information
        //
        // Its assumed that this class is used once at a time, 1 instance to 1 GPIO Output Unit
        private string _originalSourceDevice;
        private string _originalSourceItem;
        private string _oringinalControlStyle;

        private List<int> _originalControlInputItems = new List<int>(); // List of integers represrnting the Input Item offsets (zero-based)
        private List<GPIInputCfg> _assignedGPIInputs = new List<GPIInputCfg>();// List of  GPI Inputs objects which are assigned to this GPI Output

        private List<int> _tallyControlInputItems = new List<int>(); // List of integers representing the Input Item offsets (zero-based) from Tally Map items 
        private List<TallyMap> _assignedTallyMaps = new List<TallyMap>(); // List of Tally maps which are assigned to this Tally Output

        // The following corresponds to the Uci's from the XML file... they are accessed by the editor
        public string ZeroBasedOriginalControlSourceItem
        {
            get
            {
                string rv = "";

                for (int i = 0; i < _originalControlInputItems.Count; i++)
                {
                    if (!String.IsNullOrEmpty(rv))
                    {
                        rv += ",";
                    }
                    rv += _originalControlInputItems[i].ToString();
                }
                return rv;
            }
            set
            {
                // Values are appended to the existing list and never cleared, so setting this
                // twice accumulates items. Non-numeric entries are dropped silently.
                string[] itemList = value.Split(new string[] {","}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string o in itemList)
                {
                    if (Utils.IsNumeric(o))
                    {
                        _originalControlInputItems.Add(System.Convert.ToInt32(o));
                    }
                }
            }
        }

        public GPIOutputCfg()
        {

        }

        public GPIOutputCfg(GPIOutputUnitCfg gpiOutputUnit)
        {
            _gpiOutputUnit = gpiOutputUnit;
        }


        // GPIO Output Unit Association
        // 
        // Note: There exist a problem in maintining the 'Assignements' for both Input and Output descendants.. To
        // simply things DO NOT add/remove Assignements from within these objects other than the GPIouput unit
        // set/get or descendant add/remove methods.
        public GPIOutputUnitCfg GPIOutputUnit
        {
            get { return _gpiOutputUnit; }
            set { _gpiOutputUnit = value; }
        }

        /// <summary>
        /// Get/set the Default state by 'String' and managing the 'Idx'
        /// </summary>
        public string DefaultState
        {
            get { return _defaultState; }
            set
            {
                _defaultState = value;
                // Any string other than "OFF" or "ON" is still stored, but the index becomes -1.
                _defaultStateIdx = -1;  // default to not found
                for (int i = 0; i < normalStateList.Length; i++)
                {
                    if (normalStateList[i] == value)
                    {
                        _defaultStateIdx = i;
                    }
                }
            }
        }

        public int DefaultStateIdx
        {
            get { return _defaultStateIdx; }
            set
            {
                // Values outside 0..1 other than -1 are ignored, leaving both fields as they were.
                if ((value >= 0) && (value < normalStateList.Length))
                {
                    _defaultStateIdx = value;
                    _defaultState = normalStateList[value];
                }
                else if (value == -1)
                {
                    _defaultStateIdx = value;
                    _defaultState = null;
                }
            }
        }

        /// <summary>
        /// Get/set the Control style by 'String' and managing the 'Idx'
        /// </summary>
        public string ControlStyleName
        {
            get { return _controlStyleName; }
            set
            {
                _controlStyleName = value;
                _controlStyleIdx = -1;  // default to not found
                for (int i = 0; i < controlStyleList.Count; i++)
                {
                    if (controlStyleList[i] == value)
                    {
                        if (i <= HARDCODE_STYLE_LAST_INDEX)
                        {
                            _controlStyleIdx = i;
                        }
                        else // (i > HARDCODE_STYLE_LAST_INDEX)
                        {
                            // Maps a list position past the hardcoded styles into the custom
                            // range. Example: position 10 gives 10 + 128 - 8 = 130.
                            // ControlStyleIdx reverses this with value - 128 + 8, so the two
                            // formulas must stay in step.
                            _controlStyleIdx = i + CUSTOM_STYLE_FIRST_INDEX - HARDCODE_STYLE_LAST_INDEX;
                        }
                        break;
                    }
                }
            }
        }

        public int ControlStyleIdx
        {
            get { return _controlStyleIdx; }
            set
            {
                if ((value >= 0) && (value <= HARDCODE_STYLE_LAST_INDEX))
                {
                    _controlStyleIdx = value;
                    // This assumes controlStyleList already holds the hardcoded names at 0..8. An
                    // empty list throws here.
                    _controlStyleName = controlStyleList[value];
                }
                else if (value >= CUSTOM_STYLE_FIRST_INDEX)
                {
                    _controlStyleIdx = value;
                    // Inverse of the mapping in ControlStyleName. Example: 130 - 128 + 8 = 10.
                    // Values 9..127 and values below -1 fall through every branch and leave the
                    // index and name unchanged.
                    int index = _controlStyleIdx - CUSTOM_STYLE_FIRST_INDEX + HARDCODE_STYLE_LAST_INDEX;
                    if (index < controlStyleList.Count)
                    {
                        _controlStyleName = controlStyleList[index];
                    }
                    else
                    {
                        // The custom styles may not be in controlStyleList yet, so the name stays
                        // null until a later pass sets it by name.
                        _controlStyleName = null; // must set on next run thru'
                    }
                }
                else if (value == -1)
                {
                    _controlStyleIdx = value;
                    _controlStyleName = null;
                }
            }
        }

        /// <summary>
        /// Get/set the Parent of GPI Output--that is the Device.  'None', 'Timer', 'Serial' are
        /// acceptable values
        /// </summary>
        public string ControlSourceDevice
        {
            get { return _controlSourceDevice; }
            set 
            {
                _controlSourceDevice = value; 
            }
        }

        public string ControlSourceItem
        {
            get
            {
                string rv = "";
                List<int> list;
                // The device must be set before this property is read or written. Only Tally Map,
                // Local and All keep items, and any other device yields an empty string.
                if(ControlSourceDevice == CTRL_DEV_TALLYMAP)
                {
                    list = _tallyControlInputItems;
                }
                else if (ControlSourceDevice == CTRL_DEV_LOCAL || ControlSourceDevice == CTRL_DEV_ALL)
                {
                    list = _originalControlInputItems;
                }
                else
                {
                    list = new List<int>();
                }

                for (int i = 0; i < list.Count; i++)
                {
                    if (!String.IsNullOrEmpty(rv))
                    {
                        rv += ",";
                    }
                    // Items are stored zero-based and shown one-based unless the configuration
                    // says addresses begin at zero. Example: stored 0 reads "1".
                    rv += (list[i] + (Config.GPIIOAddressBeginsAtZero ? 0 : 1)).ToString();
                }
                return rv;
            }

            set
            {
                List<int> targetList;

                if (ControlSourceDevice == CTRL_DEV_TALLYMAP)
                {
                    // A new list replaces the old one rather than clearing it, so a list handed
                    // out earlier is not altered.
                    _tallyControlInputItems = new List<int>();
                    targetList = _tallyControlInputItems;
                }
                else if (ControlSourceDevice == CTRL_DEV_LOCAL || ControlSourceDevice == CTRL_DEV_ALL)
                {
                    _originalControlInputItems = new List<int>();
                    targetList = _originalControlInputItems;
                }
                else
                {
                    // For other devices the parsed items go into a throwaway list. Assignments are
                    // still built from it but nothing is kept.
                    targetList = new List<int>(); // Empty List
                }
                // Old input links are dropped on every set, including an empty or null value, so
                // an empty string leaves the output with no assigned inputs.
                ClearGPIInputAssignments();

                if (!String.IsNullOrEmpty(value))
                {
                    string[] itemList = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    // The result is ignored, so a count mismatch does not stop the load.
                    CheckSrcItemCountMatchTableInputCount(itemList.Length);

                    foreach (string o in itemList)
                    {
                        if (Utils.IsNumeric(o))
                        {
                            // Subtract 1 to Shift Operator (1-up) values to computer (0-down) values
                            targetList.Add(System.Convert.ToInt32(o) + (Config.GPIIOAddressBeginsAtZero ? 0 : -1));

                            // This walks the whole list after each added item, so earlier items
                            // are visited again. AssignGPIInput skips inputs already held, so no
                            // duplicates result.
                            foreach (int i in targetList)           // Build Association
                            {
                                GPIInputUnitCfg gpiInputUnit = Tables.GetGPIInputCfgUnit(this.GPIOutputUnit.Name);
                                // The input unit is looked up by this output unit's name. Offsets
                                // outside the unit's input count, such as -1 from a "0" typed when
                                // addressing is one-based, are skipped. This dereferences
                                // GPIOutputUnit, so it must be set before items are assigned.
                                if ((gpiInputUnit != null) && (i >= 0) && (i < gpiInputUnit.GPIInput.Count))
                                {
                                    GPIInputCfg gpiInput = gpiInputUnit.GPIInput[i];
                                    AssignGPIInput(gpiInput);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method checks if the number of ControlSourceItem during Load matches number of columns in the grid
        /// </summary>
        /// <param name="srcItemCount"></param>
        public bool CheckSrcItemCountMatchTableInputCount(int srcItemCount)
        {
            // Covers -1 and the hardcoded styles 0..8, which have no truth-table grid to match.
            if (_controlStyleIdx < CUSTOM_STYLE_FIRST_INDEX)
            {            
                return true;    // non-custom control style, dont need to check grid
            }
            
            GPICfgControlStyle css = Tables.GetGPIOutCfgControlStyle(_controlStyleName);

            // Returns false when the custom style name is not found in the tables.
            if (css != null && srcItemCount == css.TruthTblColCount)
            {
                return true;
            }
           
            return false;
        }

        /// <summary>
        /// Method updates TallyMapControlItem
        /// </summary>
        public void UpdateTallyMapControlItem()
        {
            // This rebuilds the tally items from the current input assignments, skipping inputs
            // that have no unit.
            _tallyControlInputItems.Clear();
            foreach (GPIInputCfg gpiInput in GPIInputAssignments)
            {
                if (gpiInput.GPIInputUnit != null)
                {
                    _tallyControlInputItems.Add(System.Convert.ToInt32(gpiInput.ZeroBasedAddress));             
                }
            }
        }

        /// <summary>
        /// Get/Set the length of the time to 'pulse'.  The value is maintained in decicontrol and
        /// is not translated
        /// </summary>
        public string PulseTime
        {
            get { return _pulseTime; }
            set 
            { 
                _pulseTime = value;
            }
        }

        /// <summary>
        /// Get/Set the length of the time between pulse periods.  The value is maintained in
        /// decicontrol and is not translated.
        /// </summary>
        public string Period
        {
            get { return _period; }
            set { _period = value; }
        }

        /// <summary>
        /// Get/Set the Original Source Control Device -- this used for creating the layers for Local Control.
        /// For this application the original Source Control Device must be a 'block mux'.   Remember that we
        /// have to map back to a serial device or to a 'Switcher IN' port so name by HardConfig for either
        /// </summary>
        public string OriginalControlSourceDevice
        {
            get { return _originalSourceDevice; }
            set { _originalSourceDevice = value; }
        }

        /// <summary>
        /// Get/Set the Original Control Source Item -- this is used for the layered Local Control interface.
        /// In this case the string value assigned is a 'zero-based' coded string separated by a ",".  Since this
        /// is dynamic, we always save AND condition the original item from the state interface
        /// </summary>
        public string OriginalControlSourceItem
        {
            get { return _originalSourceItem; }
            set { _originalSourceItem = value; }
        }

        /// <summary>
        /// Get/Set the Original Control Style -- this used for creating the layers for Local Control.
        /// </summary>
        public string OringinalControlStyle
        {
            get { return _oringinalControlStyle; }
            set { _oringinalControlStyle = value; }
        }

        /// <summary>
        /// Method to backup the original XTable items: Source Device and Source Item.  Backup is used to restoring the
        /// items when the Serial Device is removed during a wizard action and then a 'cancel' is issued
        /// </summary>
        public void BackupOriginalSettings()
        {
            // If you remember, GPIO Inputs are backed up in a seperate routine.. this backup belongs now to 
            // the GPI Output
            this.OriginalControlSourceDevice = this.ControlSourceDevice;
            // The item is read through the device-dependent getter, so it is one-based text unless
            // addressing begins at zero, and empty for devices that keep no items.
            this.OriginalControlSourceItem = this.ControlSourceItem;
            this.OringinalControlStyle = this.ControlStyleName;
        }
        /// <summary>
        /// Used when a Serial Xtable is using Local... on Cancels these references are restored
        /// </summary>
        public void RestoreOriginalSettings()
        {
            this.ControlSourceDevice = this.OriginalControlSourceDevice;
            // The device must be restored before the item, because the item setter picks its
            // target list from the current device. The item text is parsed back with the same base
            // rule the getter used.
            this.ControlSourceItem = this.OriginalControlSourceItem;
            this.ControlStyleName = this.OringinalControlStyle;
        }

        // GPI Inputs assignment
        // 
        // Note: There exist a problem in maintining the 'Assignements' for both Input and Output descendants.. To
        // simply things DO NOT add/remove Assignements from within these objects other than the GPIouput unit
        // set/get or descendant add/remove methods.

        public void AssignGPIInput(GPIInputCfg g)
        {
            // Both sides are linked together. The input records this output, and the output
            // records the input only once.
            if (!_assignedGPIInputs.Contains(g))
            {
                g.AssignGPIOutput(this);
                _assignedGPIInputs.Add(g);
            }
        }

        public void RemoveGPIInput(GPIInputCfg g)
        {
            g.RemoveGPIOutput(this);
            _assignedGPIInputs.Remove(g);
        }

        public void ClearGPIInputAssignments()
        {
            while (_assignedGPIInputs.Count > 0)
            {
                // Always takes the first entry, because RemoveGPIInput shrinks the list on each
                // pass.
                RemoveGPIInput(_assignedGPIInputs[0]);       // 'Removes' the descendant also
            }
        }

        public List<GPIInputCfg> GPIInputAssignments
        {
            get { return _assignedGPIInputs; }
        }

    } // end GPIOutputCfg class
}
