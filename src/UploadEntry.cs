/*
 * Holds one device's upload status for a progress grid: the target device, its progress state and
 * percentage, a cancel flag, and how the progress cell should be drawn. CancelUpload only sets
 * CancelState, so it has no effect until the code running the upload reads that flag.
 * ProgressStateString turns UploadState into the text shown to the user.
 */
namespace SyreDex
{
public class UploadEntry
	{
        private Parallel4212Device _device;
		private ProgressState _uploadState;
		private int _uploadPercent;
		private bool _cancelState;
		
		/// <summary>
		/// Selects how the DataGridViewProgressCell draws this entry, and starts at the enum's zero
		/// value until assigned.
		/// </summary>
		private DataGridViewProgressCell.DisplayMode _displayMode;
		private string _customProgressString;
		
		/// <summary>
		/// Reads through Device, so it throws NullReferenceException if Device has not been set.
		/// </summary>
		public string Name
		{
			get
			{
				return Device.Name;
			}
		}
		public Parallel4212Device Device
		{
			get
			{
				return _device;
			}
			set
			{
				_device = value;
			}
		}
		public ProgressState UploadState
		{
			get
			{
				return _uploadState;
			}
			set
			{
				_uploadState = value;
			}
		}
		public bool CancelState
		{
			get
			{
				return _cancelState;
			}
			set
			{
				_cancelState = value;
			}
		}		
		public string ProgressStateString
		{
			get
			{
				// Each listed state maps to a fixed label; any other state falls to the default,
				// which appends the enum value through its ToString, normally the member name.
				switch (UploadState)
				{
					case ProgressState.NONE:
						return "None";
						
					case ProgressState.CANCELLED:
						return "Cancelled";

                    case ProgressState.COMPLETED:
                        return "Completed";

                    case ProgressState.DISCONNECTED:
                        return "Disconnected";

                    case ProgressState.FAILED:
                        return "Failed";

                    case ProgressState.TIMEOUT_RESPONSE:
                        return "PELVANIX Response Timeout";

                    case ProgressState.TIMEOUT_TO_CONNECT:
                        return "Connect Timeout";

                    case ProgressState.WAITING_TO_CONNECT:
                        return "Connecting...";

                    case ProgressState.WAIT_FOR_SAVE:
                        return "Waiting for PELVANIX Save to Complete...";

                    case ProgressState.TIMEOUT_RESPONSE_AFTER_SAVE:
                        return "PELVANIX Response Timeout After Save";

                    case ProgressState.TIMEOUT_NOT_RESPONDING:
                        return "PELVANIX Not Responding";

                    case ProgressState.GPI_INPUT_CONFIGURATION:
                        return "GPI Input Configuration";

                    case ProgressState.GPI_OUTPUT_CONFIGURATION:
                        return "GPI Output Configuration";

                    case ProgressState.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION:
                        return "GPI Output Control Expression Configuration";

                    default:
                        return "No description for progress state=" + UploadState;
				}
			}
		}
		/// <summary>
		/// Stored exactly as given; nothing here limits it to 0–100, so the caller must keep it in
		/// range.
		/// </summary>
		public int PercentCompleted
		{
			get
			{
				return _uploadPercent;
			}
			set
			{
				_uploadPercent = value;
			}
		}

		public void CancelUpload()
		{
            CancelState = true;  
		}

		public DataGridViewProgressCell.DisplayMode DisplayMode
		{
			get
			{
				return _displayMode;
			}
			set
			{
				_displayMode = value;
			}
		}
		/// <summary>
		/// Free text used together with DisplayMode; it stays null until assigned.
		/// </summary>
		public string CustomProgressString
		{
			get
			{
				return _customProgressString;
			}
			set
			{
				_customProgressString = value;
			}
		}
	}
}
