/*
 * GPIInputCfg extends GPIOEntry with the settings for one general-purpose input. The settings are
 * default state, start event, end event and retrigger mode, plus string-valued transition counts,
 * timeout and debounce time. Each of the four choice settings has a name property and an index
 * property, kept in step through fixed string tables, with -1 meaning no match. The class also
 * holds an optional parent GPIInputUnitCfg and a list of assigned GPIOutputCfg objects that never
 * holds duplicates.
 */
using System;
using System.Collections.Generic;

namespace SyreDex
{
	public class GPIInputCfg : GPIOEntry
	{
		/// <summary>
		/// NORMAL_STATE and START_EVT values equal the positions of the matching entries in
		/// defaultStateList and startEventList, so they can be passed straight to the index
		/// properties.
		/// </summary>
		public const int NORMAL_STATE_OFF = 0;
		public const int NORMAL_STATE_ON = 1;

		public const int START_EVT_FOLLOW_STATE = 0;
		public const int START_EVT_FOLLOW_STATE_COMPLEMENT = 1;
		public const int START_EVT_ON_OR_OFF_TRANSITION = 2;
		public const int START_EVT_ON_AND_OFF_TRANSITION = 3;
		
		public const int END_EVT_REVERT_AFTER_TIMEOUT = 0;
		public const int END_EVT_TOGGLE_STATE = 1;
		public const int END_EVT_REMOTE_REVERT_ON_ACK_LOCAL_REVERT_ON_TIMEOUT = 2;
		public const int END_EVT_REMOTE_REVERT_ON_ACK_LOCAL_TOGGLE = 3;

		public const int RETRIGGER_NONE = 0;
		public const int RETRIGGER_SEAMLESS = 1;
		public const int RETRIGGER_DETAILED = 2;

		/// <summary>
		/// -1 means no recognised name; the property setters below update each index together with
		/// its name field.
		/// </summary>
		private int _defaultStateIdx = -1;
		private int _startEventIdx = -1;
		private int _endEventIdx = -1;
		private int _retriggerIdx = -1;

		/// <summary>
		/// These tables are static, so they are shared by every instance; the name setters compare
		/// against these exact strings, and changing an entry changes which stored names resolve to
		/// an index.
		/// </summary>
		public static string[] startEventList = { "When physical input is Active", "When physical input is Inactive (complement)", "When Active or Inactive transition count reached", "When Active and Inactive transition count reached"};
		public static string[] endEventList = { "When timeout reached", "Every second time an ON or OFF transition count is reached (toggle)"};
		public static string[] retriggerList = { "No retrigger", "Seamless retrigger", "Detailed retrigger" };
		private string[] defaultStateList = { "OFF", "ON" };

		private GPIInputUnitCfg _gpiInputUnit;
		private string _defaultState;
		/// <summary>
		/// These three name fields are public, so assigning them directly bypasses the setters and
		/// leaves the matching index unchanged.
		/// </summary>
		public string _startEventName;
		public string _endEventName;
		public string _retriggerMode;
		private string _onTransitionCount;
		private string _offTransitionCount;
		private string _timeoutMS;
		private string _debounceTime;

		private List<GPIOutputCfg>_assignedGPIOutputs = new List<GPIOutputCfg>();

		/// <summary>
		/// This constructor leaves GPIInputUnit null until it is assigned.
		/// </summary>
		public GPIInputCfg()
		{

		}
		public GPIInputCfg(GPIInputUnitCfg gpiInputUnit)
		{
			this._gpiInputUnit = gpiInputUnit;
		}
		public string DefaultState
		{
			get
			{
				return _defaultState;
			}
			// The lookup is an exact, case-sensitive match: "ON" sets the index to 1, while "on"
			// or null is stored as given with index -1.
			set
			{
				_defaultState = value;
				_defaultStateIdx = -1;

				for (var i = 0; i < defaultStateList.Length; i++)
				{
					if (defaultStateList[i] == value)
					{
						_defaultStateIdx = i;
					}
				}

			}
		}

		public int DefaultStateIdx
		{
			get
			{
				return _defaultStateIdx;
			}
			// Values 0 and 1 set both fields, and -1 clears the name to null; any other value, for
			// example 5, is ignored and leaves both fields unchanged.
			set
			{
				if ((value >= 0) && (value < defaultStateList.Length))
				{
					_defaultStateIdx = value;
					_defaultState = defaultStateList[value];
				}
				else if (value == -1)
				{
					_defaultStateIdx = value;
					_defaultState = null;
				}
			}
		}
		public string StartEventName
		{
			get
			{
				return _startEventName;
			}
			set
			{
				_startEventName = value;
				_startEventIdx = -1;

				for (var i = 0; i < startEventList.Length; i++)
				{
					if (startEventList[i] == value)
					{
						_startEventIdx = i;
					}
				}

			}
		}
		
		public int StartEventStateIdx
		{
			get
			{
				return _startEventIdx;
			}
			// This setter accepts 0 to 3 (four entries) or -1; other values change nothing.
			set
			{
				if ((value >= 0) && (value < startEventList.Length))
				{
					_startEventIdx = value;
					_startEventName = startEventList[value];
				}
				else if (value == -1)
				{
					_startEventIdx = value;
					_startEventName = null;
				}
			}
		}

		public string EndEventName
		{
			get
			{
				return _endEventName;
			}
			set
			{
				_endEventName = value;
				_endEventIdx = -1;

				for (var i = 0; i < endEventList.Length; i++)
				{
					if (endEventList[i] == value)
					{
						_endEventIdx = i;
					}
				}

			}
		}

		public int EndEventStateIdx
		{
			get
			{
				return _endEventIdx;
			}
			// endEventList has two entries, so only 0, 1 and -1 take effect here; a value such as
			// 2 leaves the name and index as they were.
			set
			{
				if ((value >= 0) && (value < endEventList.Length))
				{
					_endEventIdx = value;
					_endEventName = endEventList[value];
				}
				else if (value == -1)
				{
					_endEventIdx = value;
					_endEventName = null;
				}
			}
		}
  
		public string RetriggerMode
		{
			get
			{
				return _retriggerMode;
			}
			set
			{
				_retriggerMode = value;
				_retriggerIdx = -1;

				for (var i = 0; i < retriggerList.Length; i++)
				{
					if (retriggerList[i] == value)
					{
						_retriggerIdx = i;
					}
				}
			}
		}

		public int RetriggerIdx
		{
			get
			{
				return _retriggerIdx;
			}
			// This setter accepts 0 to 2 or -1; other values are ignored.
			set
			{
				if ((value >= 0) && (value < retriggerList.Length))
				{
					_retriggerIdx = value;
					_retriggerMode = retriggerList[value];
				}
				else if (value == -1)
				{
					_retriggerIdx = value;
					_retriggerMode = null;
				}
			}
		}

		/// <summary>
		/// The counts, timeout and debounce time are stored as raw strings, with no parsing or
		/// range check.
		/// </summary>
		public string OnTransitionCount
		{
			get
			{
				return _onTransitionCount;
			}
			set
			{
				_onTransitionCount = value;
			}
		}

		public string OffTransitionCount
		{
			get
			{
				return _offTransitionCount;
			}
			set
			{
				_offTransitionCount = value;
			}
		}
			
		public string EventTimeOut
		{
			get
			{
				return _timeoutMS;
			}
			set
			{
				_timeoutMS = value;
			}
		}

		public string DebounceTime
		{
			get
			{
				return _debounceTime;
			}
			set
			{
				_debounceTime = value;
			}
		}

		public GPIInputUnitCfg GPIInputUnit
		{
			get
			{
				return _gpiInputUnit;
			}
			set
			{
				_gpiInputUnit = value;
			}
		}

		/// <summary>
		/// Contains uses the outputs' Equals, so an output already in the list is skipped and each
		/// one appears at most once.
		/// </summary>
		public void AssignGPIOutput(GPIOutputCfg g)
		{
			if (!_assignedGPIOutputs.Contains(g))
			{
				_assignedGPIOutputs.Add(g);
			}
		}

		/// <summary>
		/// Only the first matching entry is removed; removing an output that is not in the list
		/// does nothing.
		/// </summary>
		public void RemoveGPIOutput(GPIOutputCfg g)
		{
			_assignedGPIOutputs.Remove(g);
		}

		public void ClearGPIOutputAssignments()
		{
			_assignedGPIOutputs.Clear();
		}

		/// <summary>
		/// This returns the live list rather than a copy, so adding to it directly skips the
		/// duplicate check in AssignGPIOutput.
		/// </summary>
		public List<GPIOutputCfg> GPIOutputAssignments
		{
			get
			{
				return _assignedGPIOutputs;
			}
		}
	}
}
