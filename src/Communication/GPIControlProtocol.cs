using System;
using System.IO;

namespace SyreDex.Communication
{
    /// <summary>
    /// Builds and parses one control message: command byte, class byte, flags byte, two-byte data
    /// length, then the data bytes.
    /// </summary>
    class GPIControlProtocol
    {
        /***************  Constants *********************************/

        /// <summary>
        /// Set if we need to notify supervisor when we receive new config
        /// </summary>
        public const int CTRL_RECV_CONFIG = 0x0001; // need supervisor config start/done

        /// <summary>
        /// The CTRL_ values are single bits meant to be combined in the flags field.
        /// </summary>
        public const int CTRL_STATUS_CHG = 0x0002; // notify supervisor of status change

        public const int CTRL_MAINT_XMIT = 0x004;	// pass-thru all maint msg txs

        public const int CTRL_MAINT_NOXMIT = 0x008; // suppress forwarding of maint (dev mgmt) msgs

        public const int CTRL_MAINT_CANCEL = 0x010; // cancel tx of current maint set

        /***************  End Constants  ****************************/

        /************* Enumerated Types ****************************/
        /// <summary>
        /// CommandCode enumeration defines available commands
        /// </summary>
        public enum CommandCode
        {
            INPUT_CHANGE = 1,
            OUTPUT_CHANGE = 2,
            INPUT_SUBSCRIPTION = 3,
            OUTPUT_SUBSCRIPTION = 4,
            DEVICE = 5,
            CONFIG_RECORD_TEMP = 6,
            CONFIG_RECORD_PERM = 7,
            CUSTOM_CONTROL_STYLE = 8,
            WHO_IS_ONLINE = 16,
        }

        public enum ConfigRecordTypes
        {
            GPI_INPUT = 1,
            GPI_OUTPUT = 2,
            GPI_OUTPUT_CTRL_EXPRESS = 3,
            GPI_CFG_DEVICE = 4,
            GPI_OUTPUT_CTRL_STYLE = 5,
        }
        public enum DataFormat
        {
            DEFAULT = 0,
            IO_ADDRESS = 1,
            IO_ADDRESS_LIST = 2,
            IO_COMMAND = 3,
            IO_STATUS = 4,
            IO_BITMAP = 5,
            IO_CHANGE_BITMAP = 6,
            STRING_LIST = 7,
        }

        /// <summary>
        /// Each value is a distinct bit, so several can be OR'd together into one inclusion bitmap.
        /// </summary>
        public enum DeviceCfgInclusionBitmapTypes
        {
            DEVICE_NAME = 1,
            GROUP_COUNT_DEVICE_LOC = 2,
            MODE_BYTE_DEVICE_MODE = 0x4,
            MODE_BYTE_DIP_SWITCH = 0x8,
            GROUP_COUNT_DEVICE_ROW = 0x10,
            GROUP_COUNT_DEVICE_COL = 0x20,
            GROUP_COUNT_TALLY_MAP_ROW_COUNT = 0x40,
            GROUP_COUNT_TALLY_MAP_COL_COUNT = 0x80,
            TALLY_MAP_IP_ADDRESS = 0x100,
            DEVICE_COMMAND = 0x200
        }

        public enum DeviceCommand
        {
            RESET = 0,
            SET_DEFAULT_CFG = 1
        }


        /// <summary>
        /// Values for HEADER_MESSAGE_CLASS field
        /// </summary>
        public enum MessageClass
        {
            CMD = 0x01,
            TRANSACTION_OPEN = 0x02,
            TRANSACTION_CLOSE = 0x03,
            QUERY = 0x04,
            QUERY_REPLY = 0x05,
            NOTIFICATION = 0x06,
        }

        /***********************End Enumerated Types************************************/


        /*********************Member Fields*********************************************/
        public CommandCode command;
        public MessageClass messageClass;
        public int flags;
        public byte[] data;   //binary data


        /*********************End member Fields*****************************************/

        /// <summary>
        /// Calculates Length of Data Array
        /// </summary>
        public ushort DataLength
        {
            // A null data array counts as zero length. Lengths above 65535 wrap, so data must stay
            // under 65536 bytes for the length field to match.
            get
            {
                return data == null ? (ushort)0 : (ushort)data.Length;
            }
        } // end DataLength property

        /// <summary>
        /// Example: 3 data bytes produce 8 bytes on the wire, a 5-byte header plus the data. A null
        /// or empty data array produces the 5-byte header alone.
        /// </summary>
        public byte[] Serialize()
        {
            byte[] serializedMessage = new byte[0];

            ArrayOps.ByteAppend(ref serializedMessage, (byte)command);
            ArrayOps.ByteAppend(ref serializedMessage, (byte)messageClass);
            // Only the low 8 bits of flags are sent.
            ArrayOps.ByteAppend(ref serializedMessage, (byte)flags);
            // BitConverter writes in machine byte order, and Deserialize reads it back the same
            // way.
            ArrayOps.ByteAppend(ref serializedMessage, BitConverter.GetBytes(DataLength));

            if (DataLength > 0)
            {
                ArrayOps.ByteAppend(ref serializedMessage, data);
            }

            return serializedMessage;
        }

        /// <summary>
        /// Fields are read in exactly the order Serialize writes them.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            byte[] dataLengthArray = new byte[2];

            command = (GPIControlProtocol.CommandCode)stream.ReadByte();
            messageClass = (GPIControlProtocol.MessageClass)stream.ReadByte();
            flags = stream.ReadByte();
            stream.Read(dataLengthArray, 0, dataLengthArray.Length);

            // A zero length leaves data as an empty array rather than null.
            data = new byte[BitConverter.ToUInt16(dataLengthArray, 0)];

            if (DataLength > 0)
            {
                stream.Read(data, 0, DataLength);
            }
        }

        /// <summary>
        /// Used to configure devices. User or client CallBack given
        /// this object must interpret the DeviceConfigType field
        /// explicitly and act accordingly on the generic
        /// object value provided
        /// </summary>
        public class DeviceConfigurationCmd
        {
            DeviceCfgInclusionBitmapTypes _deviceCfgIncType;
            //object.  Must be interpreted based on the value of DeviceConfigType
            Object _deviceCfgValue;

            public DeviceConfigurationCmd(DeviceCfgInclusionBitmapTypes bitmapTypes, Object value)
            {
                _deviceCfgIncType = bitmapTypes;
                _deviceCfgValue = value;
            }

            public DeviceCfgInclusionBitmapTypes DeviceConfigType
            {
                get { return _deviceCfgIncType; }
            }

            public Object DeviceConfigValue
            {
                get { return _deviceCfgValue; }
            }
        }

    } // end class
}
