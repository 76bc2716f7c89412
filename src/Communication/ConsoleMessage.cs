/*
 * Turns one raw console message into a typed result: the first two bytes pick the kind, and the
 * later fields are read in order through ByteOps and decoded with the system default code page. A
 * status record yields a device name, a section and a serial. An interface record yields two
 * dotted addresses from a 16-digit hex string. Any other kind, or a malformed record, comes back
 * as UNKNOWN with null data.
 */
using System;
using System.Text;
using Microsoft.VisualBasic;

namespace SyreDex.Communication
{
	class ConsoleMessage
	{
		public ConsoleMessage()
		{
		}

		public enum ConsoleMessageType
		{
			UNKNOWN,
			SR,     // Status Device
			DI,      // Interface Definition
		}

		/// <summary>
		/// messageData holds a StatusDeviceMsgStruct for SR, an InterfaceDefinitionMsgStruct for
		/// DI, and null for UNKNOWN, so callers must check messageType before casting.
		/// </summary>
		public struct ConsoleMessageStruct
		{
			public ConsoleMessageType messageType;
			public object messageData;
		}

		public struct StatusDeviceMsgStruct
		{
			public string _displayName;
			public string _section;
			public string _serialNumber;
			public string _controlText;
			public bool _validDevice;
		}

		public struct InterfaceDefinitionMsgStruct
		{
			public string _interfaceNumber;
			public string _ipNew;
			public string _ipOld;
		}

		public static ConsoleMessageStruct ParseMessage(byte[] msg)
		{
			ConsoleMessageStruct csm = new ConsoleMessageStruct();

			byte[] rawType = new byte[2];

			rawType[0] = ByteOps.GetByte(ref msg);
			rawType[1] = ByteOps.GetByte(ref msg);

			if ((rawType[0] == 'S') && (rawType[1] == 'R'))
			{
				// Status Device
				byte datafie = ByteOps.GetByte(ref msg);
				byte tilde = ByteOps.GetByte(ref msg);
				byte[] rawSerial = ByteOps.GetString(ref msg);
				byte[] rawDevName = ByteOps.GetString(ref msg);
				byte[] rawCtrlText = ByteOps.GetString(ref msg);

				// NOTE... we need to temporarily convert the contents to MBCS...
				string serial = System.Text.Encoding.Default.GetString(rawSerial);
				string devName = System.Text.Encoding.Default.GetString(rawDevName);
				string ctrlText = System.Text.Encoding.Default.GetString(rawCtrlText);

				// An empty serial has no section character to split off, so the record is rejected
				// before Substring could throw.
				if (serial.Length < 1)
				{
					csm.messageType = ConsoleMessageType.UNKNOWN;
					csm.messageData = null;
					return csm;
				}

				// The last character of the serial field is taken as the section; for example
				// "12345A" gives section "A" and serial "12345".
				string section = serial.Substring(serial.Length - 1);
				serial = serial.Substring(0, serial.Length - 1);

				// UMD display names will be preceeded with "UMD~".
				
				if ((devName.Length > 4) && 
					(devName.Substring(0, 4) == "UMD~"))
				{
					// The strict > 4 test means a name that is exactly "UMD~" is kept whole.
					devName = devName.Substring(4);
				}

				StatusDeviceMsgStruct msgData = new StatusDeviceMsgStruct();
				msgData._displayName = devName;
				msgData._section = section;
				msgData._serialNumber = serial;
				msgData._controlText = ctrlText;
				msgData._validDevice = true;

				csm.messageType = ConsoleMessageType.SR;
				csm.messageData = msgData; 
			}
			else if ((rawType[0] == 'D') && (rawType[1] == 'I')) 
			{
				// Interface Definition
				byte tilde = ByteOps.GetByte(ref msg);
				byte[] datum = ByteOps.GetString(ref msg);
				int ifaceNumber = 0;

				string mbcsDatum = System.Text.Encoding.Default.GetString(datum);
				// At least 16 hex digits are required so that every Substring and Int16.Parse
				// below succeeds; characters past the sixteenth are ignored.
				if (!IsHexDatum(mbcsDatum, 16))
				{
					csm.messageType = ConsoleMessageType.UNKNOWN;
					csm.messageData = null;
					return csm;
				}

				// Each two-digit pair becomes one octet from 0 to 255, and digits 0-7 form ipNew;
				// for example "C0A80001" gives 192.168.0.1.
				string ipNew = String.Format("{0}.{1}.{2}.{3}",
					Int16.Parse(mbcsDatum.Substring(0,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(2,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(4,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(6,2),System.Globalization.NumberStyles.HexNumber));

				// Digits 8-15 form ipOld in the same way.
				string ipOld = String.Format("{0}.{1}.{2}.{3}",
					Int16.Parse(mbcsDatum.Substring(8,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(10,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(12,2),System.Globalization.NumberStyles.HexNumber),
					Int16.Parse(mbcsDatum.Substring(14,2),System.Globalization.NumberStyles.HexNumber));

				
				InterfaceDefinitionMsgStruct msgData = new InterfaceDefinitionMsgStruct();
				msgData._interfaceNumber = (ifaceNumber + 1).ToString();
				msgData._ipNew = ipNew;
				msgData._ipOld = ipOld;

				csm.messageType = ConsoleMessageType.DI;
				csm.messageData = msgData;
			}
			else
			{
				csm.messageType = ConsoleMessageType.UNKNOWN;
				csm.messageData = null;
			}

			return csm;
		}

		/// <summary>
		/// Only the first length characters are tested with Uri.IsHexDigit, which accepts upper-
		/// and lower-case a-f; a null or shorter string fails.
		/// </summary>
		private static bool IsHexDatum(string s, int length)
		{
			if ((s == null) || (s.Length < length))
			{
				return false;
			}
			for (int i = 0; i < length; i++)
			{
				if (!Uri.IsHexDigit(s[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
