/*
 * Builds the byte messages for a GPI device protocol: discovery and status queries, transaction
 * open and close, and configuration records for device settings, GPI inputs, GPI outputs, output
 * control expressions and custom control styles. Every builder fills in one per-thread
 * GPIControlProtocol instance, appends the record payload to its data array field by field through
 * ArrayOps, and returns its Serialize result. The discovery and transaction builders also fill a
 * per-thread GPITransportProtocol that points at that control instance. They set its length from
 * the serialized control size and return the transport's serialization instead. Because the two
 * instances are reused, each call overwrites the fields that the previous call on the same thread
 * wrote.
 */
#region Imports

using System;
using System.Diagnostics;

#endregion Imports

namespace SyreDex.Communication
{
    /// <summary>
    /// All message layout lives in the method bodies. Multi-byte values come from BitConverter, so
    /// they are written in the host's byte order, which is little-endian on common hardware.
    /// </summary>
    internal class GPIControlMessages
    {
        #region Fields

        /// <summary>
        /// These instances are changed in place by every builder; each thread has its own, so two
        /// uploads running at the same time do not mix up each other's fields.
        /// </summary>
        [ThreadStatic]
        private static GPITransportProtocol _threadTransport;
        [ThreadStatic]
        private static GPIControlProtocol _threadControl;

        /// <summary>
        /// Lazily creates this thread's transport instance on first use, because a [ThreadStatic]
        /// field starts out null on every thread other than one that ran an initializer.
        /// </summary>
        private static GPITransportProtocol _transport
        {
            get { return _threadTransport ?? (_threadTransport = new GPITransportProtocol()); }
        }

        /// <summary>
        /// Same lazy per-thread creation as the transport property, for the control record that
        /// every builder fills.
        /// </summary>
        private static GPIControlProtocol _control
        {
            get { return _threadControl ?? (_threadControl = new GPIControlProtocol()); }
        }

        #endregion Fields

        #region Methods

        /// <summary>
        /// Discovery query with flags 1 and no payload, returned inside a transport header rather
        /// than as a bare control record.
        /// </summary>
        public static byte[] DeviceDiscoveryQuery()
        {
            _control.command = GPIControlProtocol.CommandCode.WHO_IS_ONLINE;
            _control.messageClass = GPIControlProtocol.MessageClass.QUERY;
            _control.flags = 1;
            _control.data = null;

            // Sequence numbers and both device indices are zeroed. The length must match the
            // control bytes, so the control record is serialized here just to measure its size.
            _transport.command = 0x41;
            _transport.messageSeqNum = _transport.ackSeqNum = 0;
            _transport.sourceDeviceIdx = _transport.destinationDeviceIdx = 0;
            _transport.controlProtocol = _control;
            _transport.length = (ushort)_control.Serialize().Length;
            return _transport.Serialize();
        }

        /// <summary>
        /// Status query returned as a bare control record, with no transport header around it,
        /// unlike the discovery query.
        /// </summary>
        public static byte[] DeviceStatusQuery()
        {
            _control.command = GPIControlProtocol.CommandCode.DEVICE;
            _control.messageClass = GPIControlProtocol.MessageClass.QUERY;
            _control.data = null;
            return _control.Serialize();
        }

        /// <summary>
        /// Same framing as DeviceDiscoveryQuery but with transport command 0x81 and the
        /// TRANSACTION_OPEN class; the caller's flags pass through unchanged.
        /// </summary>
        public static byte[] TransactionOpen(int flags)
        {
            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.TRANSACTION_OPEN;
            _control.flags = flags;
            _control.data = null;

            _transport.command = 0x81;
            _transport.messageSeqNum = _transport.ackSeqNum = 0;
            _transport.sourceDeviceIdx = _transport.destinationDeviceIdx = 0;
            _transport.controlProtocol = _control;
            _transport.length = (ushort)_control.Serialize().Length;
            return _transport.Serialize();
        }

        /// <summary>
        /// Identical to TransactionOpen except for the TRANSACTION_CLOSE message class.
        /// </summary>
        public static byte[] TransactionClose(int flags)
        {
            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.TRANSACTION_CLOSE;
            _control.flags = flags;
            _control.data = null;

            _transport.command = 0x81;
            _transport.messageSeqNum = _transport.ackSeqNum = 0;
            _transport.sourceDeviceIdx = _transport.destinationDeviceIdx = 0;
            _transport.controlProtocol = _control;
            _transport.length = (ushort)_control.Serialize().Length;
            return _transport.Serialize();
        }

        public static byte[] DeviceConfigurationUpdate(GPIControlProtocol.DeviceConfigurationCmd[] devCfgCmds)
        {
            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.CMD;
            _control.flags = 0;

            // Bitmap of the included config types. Starting at 0 means an empty command array
            // produces an all-zero bitmap and no values.
            GPIControlProtocol.DeviceCfgInclusionBitmapTypes bitMapValue = 0;
            _control.data = new byte[] { };
            ArrayOps.ByteAppend(ref _control.data, (byte)GPIControlProtocol.ConfigRecordTypes.GPI_CFG_DEVICE);
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((ushort)4)); // 4 byte length

            // The first pass ORs every command's type into the bitmap so that the bitmap can be
            // written before any value. Duplicate types merge into one bit, but the second pass
            // still writes each of their values.
            foreach (var dCmd in devCfgCmds)
            {
                bitMapValue |= dCmd.DeviceConfigType;
            }

            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((UInt32)bitMapValue));

            // The second pass appends values in array order, not bit order, each at its type's
            // width: 4 bytes for the tally map address, the name through ByteAppendSZ, 2 bytes for
            // group counts, and 1 byte for mode and command. For example, [DEVICE_COMMAND,
            // GROUP_COUNT_DEVICE_ROW] writes 1 byte, then 2 bytes. A type matching no case, such
            // as two flags combined in one command, sets its bits but adds no value.
            foreach (var dCmd in devCfgCmds)
            {
                switch (dCmd.DeviceConfigType)
                {
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.TALLY_MAP_IP_ADDRESS:
                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((UInt32)dCmd.DeviceConfigValue));
                        break;

                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.DEVICE_NAME:
                        ArrayOps.ByteAppendSZ(ref _control.data, dCmd.DeviceConfigValue.ToString());
                        break;

                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.GROUP_COUNT_DEVICE_LOC:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.GROUP_COUNT_DEVICE_ROW:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.GROUP_COUNT_DEVICE_COL:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.GROUP_COUNT_TALLY_MAP_ROW_COUNT:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.GROUP_COUNT_TALLY_MAP_COL_COUNT:
                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((ushort)dCmd.DeviceConfigValue));
                        break;

                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.MODE_BYTE_DEVICE_MODE:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.MODE_BYTE_DIP_SWITCH:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.DEVICE_COMMAND:
                        ArrayOps.ByteAppend(ref _control.data, (byte)(int)dCmd.DeviceConfigValue);
                        break;
                }
            }
            return _control.Serialize();
        }

        public static byte[] ConfigureGPIInput(GPIInputCfg entry)
        {
            // The timers, the message-protocol word and the retrigger index default to zero and
            // are written at the end of every record, so paths that never set them still emit the
            // fixed-size tail.
            UInt16 onTransitionTimeOut = 0;
            UInt16 offTransitionTimeOut = 0;
            UInt16 eventTimeOut = 0;
            UInt16 tslMessageProtocol = 0;
            Byte retriggerIdx = 0;

            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.CMD;
            _control.flags = 1;
            _control.data = new byte[] { };
            ArrayOps.ByteAppend(ref _control.data, (byte)GPIControlProtocol.ConfigRecordTypes.GPI_INPUT);
            // In one-based mode the entered address drops by one, so "5" is sent as 4. An address
            // of 0 in that mode gives -1, which the UInt16 cast wraps to 0xFFFF in an unchecked
            // context.
            ArrayOps.ByteAppend(ref _control.data,
                    BitConverter.GetBytes((UInt16)(Config.GPIIOAddressBeginsAtZero ? Convert.ToUInt16(entry.Address) : Convert.ToUInt16(entry.Address) - 1)));

            // After the type and address come the default, start and end state bytes. State
            // indices are sent one higher than stored, so a start index of 1 goes out as 2.
            if (entry.StartEventStateIdx == 0x00 || entry.StartEventStateIdx == 0x01)
            {
                // don't send timers, end transition state or retrigger index
                // if start event state is OFF (0x00) or ON (0x01)
                ArrayOps.ByteAppend(ref _control.data, (byte)entry.DefaultStateIdx);
                ArrayOps.ByteAppend(ref _control.data, (byte)(entry.StartEventStateIdx + 0x01));
                // On this path the end state goes out as 0, and all timers and the retrigger byte
                // stay zero.
                ArrayOps.ByteAppend(ref _control.data, 0x00);
            }
            else
            {
                // The event timeout and retrigger are only sent when the end state index is 0;
                // otherwise both stay 0. Retrigger is sent one higher, so a stored index 0 goes
                // out as 1.
                if (entry.EndEventStateIdx == 0x00)
                {
                    // if end transition state is None just pass up any time out period
                    eventTimeOut = Convert.ToUInt16(entry.EventTimeOut);
                    retriggerIdx = (byte)(entry.RetriggerIdx + 0x01);
                }

                // Transition counts are taken for every start state other than 0 and 1, whatever
                // the end state is.
                onTransitionTimeOut = Convert.ToUInt16(entry.OnTransitionCount);
                offTransitionTimeOut = Convert.ToUInt16(entry.OffTransitionCount);

                ArrayOps.ByteAppend(ref _control.data, (byte)entry.DefaultStateIdx);
                ArrayOps.ByteAppend(ref _control.data, (byte)(entry.StartEventStateIdx + 0x01));
                // In ack mode the end index is remapped: 0 goes out as 3, 1 as 4, and any other
                // index n as n+1, so 2 also becomes 3. Outside ack mode every index is simply sent
                // as n+1.
                if (Config.GPIInputCfgAckMode == false)
                {
                    ArrayOps.ByteAppend(ref _control.data, (byte)(entry.EndEventStateIdx + 0x01));
                }
                else
                {
                    // convert index of (none, connected, started) to the protocol-friendly ordering of (started, connected, none)
                    if (entry.EndEventStateIdx == 0x00)
                    {
                        ArrayOps.ByteAppend(ref _control.data, 0x03);
                    }
                    else
                        if (entry.EndEventStateIdx == 0x01)
                    {
                        ArrayOps.ByteAppend(ref _control.data, 0x04);
                    }
                    else
                    {
                        ArrayOps.ByteAppend(ref _control.data, (byte)(entry.EndEventStateIdx + 0x01));
                    }
                }
            }

            // Fixed tail: three 2-byte timers, a 2-byte message-protocol field that is 0 on every
            // path, and the 1-byte retrigger index.
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(onTransitionTimeOut));
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(offTransitionTimeOut));
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(eventTimeOut));
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(tslMessageProtocol));
            ArrayOps.ByteAppend(ref _control.data, retriggerIdx);

            return _control.Serialize();
        }

        public static byte[] ConfigureGPIOutput(GPIOutputCfg entry)
        {
            // These three values are written as 2-byte fields in the host's byte order.
            UInt16 PulseTimeOut = 0;
            UInt16 TimerPeriod = 0;
            UInt16 itemCount = 0;

            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.CMD;
            _control.flags = 1;
            _control.data = new byte[] { };

            ArrayOps.ByteAppend(ref _control.data, (byte)GPIControlProtocol.ConfigRecordTypes.GPI_OUTPUT);
            ArrayOps.ByteAppend(ref _control.data,
                    BitConverter.GetBytes((UInt16)(Config.GPIIOAddressBeginsAtZero ? Convert.ToUInt16(entry.Address) : Convert.ToUInt16(entry.Address) - 1)));

            // is it a full device? (an output without a source is not a TSI one)
            if (entry.ControlSourceDevice == null || !entry.ControlSourceDevice.StartsWith("(TSI)"))
            {
                // The style code lookup runs for a source that is null or lacks the five-character
                // prefix. Prefixed sources always get style code 0.
                bool foundIndex = false;

                // try to find in canned control styles list
                for (int i = 0; i < GPIOutputCfg.controlStyleList.Count; i++)
                {
                    // found in internal canned list
                    if (entry.ControlStyleName == GPIOutputCfg.controlStyleList[i])
                    {
                        // multi input control style lists are supported by index number up to custom styles
                        // custom style names are sent as strings because they won't always have the same index
                        if (i <= 8)
                        {
                            // Positions 0 to 8 in the canned list go out as codes 1 to 9.
                            ArrayOps.ByteAppend(ref _control.data, (byte)(i + 1));
                        }
                        else
                        {
                            // (i + 128) - 8 is i + 120, so position 9 goes out as 129 and position
                            // 10 as 130. A position above 135 would pass 255, and the byte cast
                            // would wrap it.
                            int styleIdx = (i + 128) - 8;
                            ArrayOps.ByteAppend(ref _control.data, (byte)styleIdx);
                        }
                        foundIndex = true;
                        break;
                    }
                }

                // A style name not found in the canned list sends code 0.
                if (!foundIndex)
                {
                    ArrayOps.ByteAppend(ref _control.data, 0);
                }
            }
            else
            {
                ArrayOps.ByteAppend(ref _control.data, 0);
            }

            // Then the default state byte, followed by the 2-byte timer period and the 2-byte
            // pulse timeout.
            ArrayOps.ByteAppend(ref _control.data, (byte)entry.DefaultStateIdx);

            // No pulse time means period 0 and pulse 1. A pulse time with the source "Timer" also
            // sends Period; any other source leaves the period at 0.
            if (string.IsNullOrEmpty(entry.PulseTime))
            {
                TimerPeriod = 0x00;
                PulseTimeOut = 0x01;
            }
            else
            {
                PulseTimeOut = Convert.ToUInt16(entry.PulseTime);
                if (entry.ControlSourceDevice == "Timer")
                {
                    TimerPeriod = Convert.ToUInt16(entry.Period);
                }
            }

            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(TimerPeriod));
            ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(PulseTimeOut));

            // Source block: source name, a list-type byte, a 2-byte item count, then the items.
            // Style index 0 or 1 sends no list whatever the source, with "Tally Map" renamed to
            // "Local".
            if (entry.ControlStyleIdx == 0 || entry.ControlStyleIdx == 1)
            {
                itemCount = 0x00;
                if (entry.ControlSourceDevice == "Tally Map")
                {
                    ArrayOps.ByteAppendSZ(ref _control.data, "Local");
                }
                else
                {
                    ArrayOps.ByteAppendSZ(ref _control.data, entry.ControlSourceDevice);
                }

                ArrayOps.ByteAppend(ref _control.data, (byte)0);
                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
            }
            else if (entry.ControlSourceDevice == "Local" || entry.ControlSourceDevice == "Tally Map")
            {
                // Both local and tally map sources are sent under the name "Local".
                if (entry.ControlSourceDevice == "Tally Map")
                {
                    ArrayOps.ByteAppendSZ(ref _control.data, "Local");
                }
                else
                {
                    ArrayOps.ByteAppendSZ(ref _control.data, entry.ControlSourceDevice);
                }

                // send list type of 1 as a hint to config processor that list is a list of GPI inputs
                // (which allows us to convert input index numbering if necessary)
                ArrayOps.ByteAppend(ref _control.data, (byte)1);

                // The count comes from the split, which drops empty entries, so "3,,5" sends a
                // count of 2. A null or empty item string sends a count of 0.
                string[] items = new string[] { };
                if (!string.IsNullOrEmpty(entry.ControlSourceItem))
                {
                    items = entry.ControlSourceItem.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    itemCount = (ushort)items.Length;
                }

                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                foreach (string item in items)
                {
                    // Numeric items become 2-byte input indices, adjusted like the address, so "3"
                    // is sent as 2 in one-based mode. Other items go through the string overload
                    // of ByteAppend rather than the ByteAppendSZ used for Switcher IN items.
                    if (Utils.IsNumeric(item))
                    {
                        UInt16 index = Config.GPIIOAddressBeginsAtZero == true ? Convert.ToUInt16(item) : (UInt16)(Convert.ToUInt16(item) - 1);
                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(index));
                    }
                    else
                    {
                        ArrayOps.ByteAppend(ref _control.data, item);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(entry.ControlSourceDevice))
            {
                // support for different ways to send lists with item count embedded in address string

                // look for TSI m/v formats
                if (entry.ControlSourceDevice.StartsWith("(TSI)"))
                {
                    // The device name starts at position 6, one past the five-character prefix.
                    // ipAddress stays null when no entry in tsiSystemList has that name; the
                    // address is sent as the source, with list type 0 and no items.
                    string ipAddress = null;
                    string deviceName = entry.ControlSourceDevice.Substring(6); // first 5 characters are "(TSI)"
                    foreach (var dev in TSISystemList.tsiSystemList)
                    {
                        if (dev.Name == deviceName)
                        {
                            ipAddress = dev.IPAddress;
                            break;
                        }
                    }
                    itemCount = 0x00;
                    ArrayOps.ByteAppendSZ(ref _control.data, ipAddress);
                    ArrayOps.ByteAppend(ref _control.data, (byte)0);
                    ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                }
                else
                    // look for PELVANIX 4212 format
                    if (entry.ControlSourceDevice.StartsWith("(PELVANIX)"))
                {
                    string ipAddress = null;
                    // Substring(11) drops the ten-character "(PELVANIX)" prefix and the space after it,
                    // so the device name is expected to start at position 11.
                    string deviceName = entry.ControlSourceDevice.Substring(11); // first 10 characters are "(PELVANIX)"
                    // Looks up ParallelIPAddress by device name. ipAddress stays null when no
                    // entry matches, and that value is what gets sent as the source.
                    foreach (var dev in Tables.interfaceDevice4212List)
                    {
                        if (dev.Name == deviceName)
                        {
                            ipAddress = dev.ParallelIPAddress;
                            break;
                        }
                    }

                    ArrayOps.ByteAppendSZ(ref _control.data, ipAddress);
                    ArrayOps.ByteAppend(ref _control.data, (byte)1);
                    // ControlSourceItem is split without a null check, so it must be non-null on
                    // this path or Split throws a NullReferenceException.
                    var items = entry.ControlSourceItem.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    itemCount = (ushort)items.Length;
                    ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                    foreach (var item in items)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            // Items are encoded as in the local branch: numbers as adjusted 2-byte
                            // indices and other text through ByteAppend. List type 1 marks them as
                            // GPI inputs.
                            if (Utils.IsNumeric(item))
                            {
                                UInt16 index = Config.GPIIOAddressBeginsAtZero == true ? Convert.ToUInt16(item) : (UInt16)(Convert.ToUInt16(item) - 1);
                                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(index));
                            }
                            else
                            {
                                ArrayOps.ByteAppend(ref _control.data, item);
                            }
                        }
                    }
                }
                else
                    if (entry.ControlSourceDevice == "Switcher IN")
                {
                    // Switcher IN sources keep their own name, use list type 7 and send every item
                    // through ByteAppendSZ. When ControlSourceItem is null or empty, they send
                    // count 0 and no items.
                    ArrayOps.ByteAppendSZ(ref _control.data, entry.ControlSourceDevice);
                    ArrayOps.ByteAppend(ref _control.data, 0x07);
                    if (!string.IsNullOrEmpty(entry.ControlSourceItem))
                    {
                        var items = entry.ControlSourceItem.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        itemCount = (ushort)items.Length;
                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                        foreach (var item in items)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                ArrayOps.ByteAppendSZ(ref _control.data, item);
                            }
                        }
                    }
                    else
                    {
                        itemCount = 0;
                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                    }
                }
                else
                {
                    // Any other named source is sent unchanged, with list type 0 and no items.
                    itemCount = 0x00;
                    ArrayOps.ByteAppendSZ(ref _control.data, entry.ControlSourceDevice);
                    ArrayOps.ByteAppend(ref _control.data, (byte)0);
                    ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
                }
            }
            else
            {
                // Reached only when the source is null or empty. The same empty-list record is
                // written, with ControlSourceDevice passed to ByteAppendSZ as it is.
                itemCount = 0x00;
                ArrayOps.ByteAppendSZ(ref _control.data, entry.ControlSourceDevice);
                ArrayOps.ByteAppend(ref _control.data, (byte)0);
                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemCount));
            }

            return _control.Serialize();
        }

        /// <summary>
        /// Builds a device command to configure a PELVANIX gpio device output control expression.
        /// </summary>
        /// <param name="expression">Control expression.</param>
        public static byte[] ConfigureGPIOutputControlExpression(GPICfgControlExpression expression)
        {
            _control.command = GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM;
            _control.messageClass = GPIControlProtocol.MessageClass.CMD;
            _control.flags = 1;
            _control.data = new byte[] { };

            ArrayOps.ByteAppend(ref _control.data, (byte)GPIControlProtocol.ConfigRecordTypes.GPI_OUTPUT_CTRL_EXPRESS);   // config type == Control Expression
            // Layout: type byte, expression name through ByteAppendSZ, operator byte, list-type
            // byte, 2-byte count, then the items.
            ArrayOps.ByteAppendSZ(ref _control.data, expression.Name);

            // The operator is sent one higher than OperatorType, so 0 goes out as 1.
            ArrayOps.ByteAppend(ref _control.data, (byte)(expression.OperatorType + 1));

            // Symbol lists use list type 7 and send each non-empty item as a string. The count
            // written comes from ExpressionItemCount rather than from the number of items emitted,
            // and empty items between commas are skipped without changing it.
            if (expression.ListType == GPICfgControlExpression.ItemListTypes.SYMBOLS)
            {
                ArrayOps.ByteAppend(ref _control.data, 0x07);
                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((Int16)expression.ExpressionItemCount));
                var items = expression.Expression.Split(",".ToCharArray());
                foreach (var item in items)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        ArrayOps.ByteAppendSZ(ref _control.data, item);
                    }
                }
            }
            else
                if (expression.ListType == GPICfgControlExpression.ItemListTypes.GPI_INPUTS)
            {
                // GPI input lists use list type 1 and send each non-empty item as a 2-byte input
                // number, adjusted like an address, so "4" is sent as 3 in one-based mode. Any
                // other ListType writes no list type, count or items.
                ArrayOps.ByteAppend(ref _control.data, 0x01);
                ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes((Int16)expression.ExpressionItemCount));
                var items = expression.Expression.Split(",".ToCharArray());
                foreach (var item in items)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        var itemVal = (UInt16)(Config.GPIIOAddressBeginsAtZero ? Convert.ToUInt16(item) : Convert.ToUInt16(item) - 1);

                        ArrayOps.ByteAppend(ref _control.data, BitConverter.GetBytes(itemVal));
                    }
                }
            }
            return _control.Serialize();
        }

        /// <summary>
        /// Builds a device command to configure a PELVANIX gpio device output control style.
        /// </summary>
        /// <param name="controlStyle">Control style.</param>
        public static byte[] ConfigureGPIOutputControlStyle(GPICfgControlStyle controlStyle)
        {
            // Custom style record under its own command code: sub-operation byte, style index,
            // truth table column count, then the result and don't-care bitmaps, each appended
            // through the ByteAppend overload that matches its type.
            _control.command = GPIControlProtocol.CommandCode.CUSTOM_CONTROL_STYLE;
            _control.messageClass = GPIControlProtocol.MessageClass.CMD;
            _control.flags = 1;
            _control.data = new byte[] { };

            ArrayOps.ByteAppend(ref _control.data, 0x02);                       // add style
            ArrayOps.ByteAppend(ref _control.data, (byte)controlStyle.StyleIndex);
            ArrayOps.ByteAppend(ref _control.data, (byte)controlStyle.TruthTblColCount);
            ArrayOps.ByteAppend(ref _control.data, controlStyle.ResultBitmap);
            ArrayOps.ByteAppend(ref _control.data, controlStyle.DontcareBitmap);

            // Only writes a marker line to the trace listeners; it does not change the returned
            // bytes.
            Trace.Write("------------------Custom Truth table Style---------------");

            return _control.Serialize();
        }

        #endregion Methods
    }
}
