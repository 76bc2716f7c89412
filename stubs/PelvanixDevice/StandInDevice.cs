// Stand-in PELVANIX device (a small replacement for the real unit, for a machine without one).
//
// It listens on one loopback address (default 127.0.0.2) on the ports SyreDex uses:
//   UDP 10021  discovery (WHO_IS_ONLINE query -> query reply with "KK=value" fields: model,
//              IP address, state), transaction open and close (each answered in kind);
//   TCP 10017  the configuration session: a QUERY is answered with a QUERY_REPLY; configuration
//              commands are decoded and counted, and once they have stopped for SaveDelay ms the
//              device "saves" and confirms with an unsolicited QUERY_REPLY, which is what an
//              upload waits for (unless NeverConfirmSave is set).
// Every frame received is printed decoded (GPI inputs/outputs, expressions, styles, device
// records), GPI addresses as sent (zero-based). Replies are built from the request and the
// settings below with the program's own frame classes (linked from ../../src).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SyreDex.Communication;

namespace PelvanixDevice
{
    public class StandInDevice
    {
        public const int UdpPort = 10021;
        public const int TcpPort = 10017;
        private const int HEADER_LENGTH = 5;

        private string _address = "127.0.0.2";
        private string _model = "PELVANIX-4212";
        private string _state = "ONLINE";
        private bool _neverConfirmSave;
        private int _saveDelay = 1000;
        private TextWriter _output = Console.Out;

        private Socket _udp;
        private TcpListener _listener;
        private volatile bool _running;
        private List<Session> _sessions = new List<Session>();
        private List<string> _log = new List<string>();

        /// <summary>Loopback address to listen on; also reported as the device's IP address.</summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>Model name reported by discovery; SyreDex accepts names starting with PELVANIX or TXP.</summary>
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>State reported by discovery: ONLINE, OFFLINE or UPDATE.</summary>
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>When set, configuration is saved but never confirmed, so an upload waits in vain.</summary>
        public bool NeverConfirmSave
        {
            get { return _neverConfirmSave; }
            set { _neverConfirmSave = value; }
        }

        /// <summary>Milliseconds without further configuration commands after which the device saves.</summary>
        public int SaveDelay
        {
            get { return _saveDelay; }
            set { _saveDelay = value; }
        }

        /// <summary>Where the decoded frames are printed (Console.Out by default, null for nowhere).</summary>
        public TextWriter Output
        {
            get { return _output; }
            set { _output = value; }
        }

        /// <summary>Every line printed so far.</summary>
        public string[] GetLog()
        {
            lock (_log)
            {
                return _log.ToArray();
            }
        }

        public void Start()
        {
            System.Net.IPAddress address = System.Net.IPAddress.Parse(_address);

            _udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // SyreDex binds its own UDP sockets to port 10021 on all addresses with reuse; ours is
            // bound to the one address, so datagrams to that address come here.
            _udp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _udp.Bind(new IPEndPoint(address, UdpPort));

            _listener = new TcpListener(address, TcpPort);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();

            _running = true;
            StartThread(UdpLoop, "stand-in UDP");
            StartThread(AcceptLoop, "stand-in TCP accept");

            Log("Stand-in PELVANIX device " + _model + " at " + _address + ": UDP " + UdpPort + ", TCP " + TcpPort +
                ", state " + _state + (_neverConfirmSave ? ", never confirms a save" : ", saves after " + _saveDelay + " ms quiet"));
        }

        public void Stop()
        {
            if (!_running)
            {
                return;
            }
            _running = false;
            _udp.Close();
            _listener.Stop();
            lock (_sessions)
            {
                foreach (Session session in _sessions)
                {
                    session.Close();
                }
                _sessions.Clear();
            }
            Log("Stand-in stopped");
        }

        private static void StartThread(ThreadStart start, string name)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
        }

        private void Log(string text)
        {
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + text;
            lock (_log)
            {
                _log.Add(line);
                if (_output != null)
                {
                    _output.WriteLine(line);
                    _output.Flush();
                }
            }
        }

        #region UDP

        private void UdpLoop()
        {
            byte[] buffer = new byte[65536];
            while (_running)
            {
                EndPoint remote = new IPEndPoint(System.Net.IPAddress.Any, 0);
                int count;
                try
                {
                    count = _udp.ReceiveFrom(buffer, ref remote);
                }
                catch (Exception ex)
                {
                    if (!_running || ex is ObjectDisposedException)
                    {
                        break;
                    }
                    continue;
                }
                // Our own replies come back here only if the program shares our address; skip them.
                if (remote.Equals(_udp.LocalEndPoint))
                {
                    continue;
                }

                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                try
                {
                    HandleDatagram(data, (IPEndPoint)remote);
                }
                catch (Exception ex)
                {
                    Log("UDP from " + remote + ": cannot handle " + Hex(data) + ": " + ex.Message);
                }
            }
        }

        private void HandleDatagram(byte[] data, IPEndPoint remote)
        {
            GPITransportProtocol request = new GPITransportProtocol();
            request.Deserialize(new MemoryStream(data));
            GPIControlProtocol control = request.controlProtocol;
            Log("UDP from " + remote + ": transport 0x" + request.command.ToString("X2") + " " + Describe(control));

            byte[] replyData = null;
            if (control.messageClass == GPIControlProtocol.MessageClass.QUERY &&
                control.command == GPIControlProtocol.CommandCode.WHO_IS_ONLINE)
            {
                replyData = DeviceFields();
            }
            else if (control.messageClass != GPIControlProtocol.MessageClass.TRANSACTION_OPEN &&
                     control.messageClass != GPIControlProtocol.MessageClass.TRANSACTION_CLOSE)
            {
                Log("  (not answered)");
                return;
            }

            GPIControlProtocol replyControl = new GPIControlProtocol();
            replyControl.command = control.command;
            // A query is answered with a query reply, an open or close with the same class.
            replyControl.messageClass = control.messageClass == GPIControlProtocol.MessageClass.QUERY
                ? GPIControlProtocol.MessageClass.QUERY_REPLY : control.messageClass;
            replyControl.flags = control.flags;
            replyControl.data = replyData;

            GPITransportProtocol reply = new GPITransportProtocol();
            reply.command = request.command & ~GPITransportProtocol.CB_BROADCAST;
            reply.messageSeqNum = request.ackSeqNum;
            reply.ackSeqNum = request.messageSeqNum;
            reply.sourceDeviceIdx = request.destinationDeviceIdx;
            reply.destinationDeviceIdx = request.sourceDeviceIdx;
            reply.controlProtocol = replyControl;
            reply.length = (ushort)replyControl.Serialize().Length;

            _udp.SendTo(reply.Serialize(), remote);
            Log("  replied " + Describe(replyControl) + " to " + remote);
        }

        /// <summary>
        /// Zero-terminated "KK=value" entries with a two-hex-digit key: model, IP address, state.
        /// </summary>
        private byte[] DeviceFields()
        {
            string fields = String.Format("{0:X2}={1}\0{2:X2}={3}\0{4:X2}={5}\0",
                UDPProtocol.FLD_APPNAME, _model,
                UDPProtocol.FLD_IPADDRESS, _address,
                UDPProtocol.FLD_CONFIG_STATUS, _state);
            return Encoding.ASCII.GetBytes(fields);
        }

        #endregion

        #region TCP

        private void AcceptLoop()
        {
            while (_running)
            {
                Socket client;
                try
                {
                    client = _listener.AcceptSocket();
                }
                catch (Exception)
                {
                    break;
                }
                Session session = new Session(this, client);
                lock (_sessions)
                {
                    _sessions.Add(session);
                }
                Log("TCP: " + session.Remote + " connected");
                StartThread(session.ReceiveLoop, "stand-in TCP " + session.Remote);
            }
        }

        /// <summary>
        /// One configuration session: splits the stream into control frames and answers them.
        /// </summary>
        private class Session
        {
            private StandInDevice _device;
            private Socket _socket;
            private Timer _saveTimer;
            private object _lock = new object();
            private int _records;
            private bool _closed;

            public string Remote;

            public Session(StandInDevice device, Socket socket)
            {
                _device = device;
                _socket = socket;
                Remote = socket.RemoteEndPoint.ToString();
                _saveTimer = new Timer(SaveTimerElapsed);
            }

            public void Close()
            {
                lock (_lock)
                {
                    _closed = true;
                    _saveTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                _socket.Close();
            }

            public void ReceiveLoop()
            {
                byte[] chunk = new byte[4096];
                byte[] pending = new byte[0];
                while (true)
                {
                    int count;
                    try
                    {
                        count = _socket.Receive(chunk);
                    }
                    catch (Exception)
                    {
                        count = 0;
                    }
                    if (count == 0)
                    {
                        break;
                    }

                    byte[] received = new byte[pending.Length + count];
                    Array.Copy(pending, received, pending.Length);
                    Array.Copy(chunk, 0, received, pending.Length, count);
                    pending = received;

                    while (pending.Length >= HEADER_LENGTH)
                    {
                        int frameLength = HEADER_LENGTH + BitConverter.ToUInt16(pending, 3);
                        if (pending.Length < frameLength)
                        {
                            break;
                        }
                        byte[] frame = new byte[frameLength];
                        Array.Copy(pending, frame, frameLength);
                        byte[] rest = new byte[pending.Length - frameLength];
                        Array.Copy(pending, frameLength, rest, 0, rest.Length);
                        pending = rest;
                        HandleFrame(frame);
                    }
                }

                lock (_lock)
                {
                    bool wasClosed = _closed;
                    _closed = true;
                    _saveTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    if (wasClosed)
                    {
                        return;
                    }
                }
                _socket.Close();
                lock (_device._sessions)
                {
                    _device._sessions.Remove(this);
                }
                _device.Log("TCP: " + Remote + " disconnected" +
                            (_records > 0 ? " (" + _records + " configuration records not saved)" : ""));
            }

            private void HandleFrame(byte[] frame)
            {
                GPIControlProtocol control = new GPIControlProtocol();
                control.Deserialize(new MemoryStream(frame));
                _device.Log("TCP from " + Remote + ": " + Describe(control));

                if (control.messageClass == GPIControlProtocol.MessageClass.QUERY)
                {
                    Reply(control.command, control.flags, "  replied ");
                }
                else if (control.messageClass == GPIControlProtocol.MessageClass.CMD)
                {
                    // The device saves once the configuration commands have stopped for a while.
                    lock (_lock)
                    {
                        _records++;
                        if (!_closed)
                        {
                            _saveTimer.Change(_device._saveDelay, Timeout.Infinite);
                        }
                    }
                }
                else
                {
                    _device.Log("  (not answered)");
                }
            }

            private void SaveTimerElapsed(object state)
            {
                int records;
                lock (_lock)
                {
                    if (_closed || _records == 0)
                    {
                        return;
                    }
                    records = _records;
                    _records = 0;
                }
                if (_device._neverConfirmSave)
                {
                    _device.Log("Configuration saved (" + records + " records); not confirmed (never-confirm-save)");
                }
                else
                {
                    Reply(GPIControlProtocol.CommandCode.DEVICE, 0,
                          "Configuration saved (" + records + " records); confirmed with ");
                }
            }

            private void Reply(GPIControlProtocol.CommandCode command, int flags, string logPrefix)
            {
                GPIControlProtocol reply = new GPIControlProtocol();
                reply.command = command;
                reply.messageClass = GPIControlProtocol.MessageClass.QUERY_REPLY;
                reply.flags = flags;
                reply.data = _device.DeviceFields();
                try
                {
                    _socket.Send(reply.Serialize());
                    _device.Log(logPrefix + Describe(reply));
                }
                catch (Exception ex)
                {
                    _device.Log(logPrefix + Describe(reply) + " failed: " + ex.Message);
                }
            }
        }

        #endregion

        #region Decoding

        /// <summary>
        /// One line for a control frame: class, command, flags, and the decoded record.
        /// </summary>
        private static string Describe(GPIControlProtocol control)
        {
            string text = control.messageClass + " " + control.command + " flags=" + control.flags;
            byte[] data = control.data ?? new byte[0];
            if (data.Length == 0)
            {
                return text;
            }

            Reader r = new Reader(data);
            try
            {
                if (control.messageClass == GPIControlProtocol.MessageClass.CMD &&
                    control.command == GPIControlProtocol.CommandCode.CONFIG_RECORD_PERM)
                {
                    text += " " + DescribeConfigRecord(r);
                }
                else if (control.messageClass == GPIControlProtocol.MessageClass.CMD &&
                         control.command == GPIControlProtocol.CommandCode.CUSTOM_CONTROL_STYLE)
                {
                    text += " " + DescribeStyle(r);
                }
                else if (control.messageClass == GPIControlProtocol.MessageClass.QUERY_REPLY ||
                         control.messageClass == GPIControlProtocol.MessageClass.NOTIFICATION)
                {
                    text += " fields: " + Encoding.ASCII.GetString(data).TrimEnd('\0').Replace('\0', ' ');
                }
                else
                {
                    text += " data " + Hex(data);
                }
                if (r.Remaining > 0 && control.messageClass == GPIControlProtocol.MessageClass.CMD)
                {
                    text += " (+" + r.Remaining + " bytes not decoded)";
                }
            }
            catch (ArgumentException)
            {
                text += " (record too short: " + Hex(data) + ")";
            }
            return text;
        }

        private static string DescribeConfigRecord(Reader r)
        {
            int type = r.Byte();
            switch ((GPIControlProtocol.ConfigRecordTypes)type)
            {
                case GPIControlProtocol.ConfigRecordTypes.GPI_INPUT:
                    return String.Format("GPI_INPUT address={0} default={1} start={2} end={3} onTransition={4} " +
                                         "offTransition={5} eventTimeout={6} tslProtocol={7} retrigger={8}",
                                         r.UInt16(), r.Byte(), r.Byte(), r.Byte(), r.UInt16(), r.UInt16(),
                                         r.UInt16(), r.UInt16(), r.Byte());

                case GPIControlProtocol.ConfigRecordTypes.GPI_OUTPUT:
                    return String.Format("GPI_OUTPUT address={0} style={1} default={2} timerPeriod={3} pulseTimeout={4} " +
                                         "source=\"{5}\" {6}",
                                         r.UInt16(), r.Byte(), r.Byte(), r.UInt16(), r.UInt16(), r.String(), ItemList(r));

                case GPIControlProtocol.ConfigRecordTypes.GPI_OUTPUT_CTRL_EXPRESS:
                    return String.Format("EXPRESSION name=\"{0}\" operator={1} {2}", r.String(), r.Byte(), ItemList(r));

                case GPIControlProtocol.ConfigRecordTypes.GPI_CFG_DEVICE:
                    return DescribeDeviceRecord(r);
            }
            return "record type " + type + " data " + Hex(r.Rest());
        }

        /// <summary>
        /// List type byte, 16-bit count, then the items: 1 = GPI input indexes (16-bit), 7 = symbols.
        /// </summary>
        private static string ItemList(Reader r)
        {
            int listType = r.Byte();
            int count = r.UInt16();
            List<string> items = new List<string>();
            for (int i = 0; i < count; i++)
            {
                if (listType == 7)
                {
                    items.Add("\"" + r.String() + "\"");
                }
                else if (listType == 1)
                {
                    items.Add(r.UInt16().ToString());
                }
                else
                {
                    return "listType=" + listType + " items(" + count + ")=" + Hex(r.Rest());
                }
            }
            return "listType=" + listType + " items(" + count + ")=[" + String.Join(",", items.ToArray()) + "]";
        }

        /// <summary>
        /// Bitmap size, inclusion bitmap, then one value per set bit (read in bit order).
        /// </summary>
        private static string DescribeDeviceRecord(Reader r)
        {
            int bitmapSize = r.UInt16();
            uint bitmap = r.UInt32();
            string text = "DEVICE bitmapSize=" + bitmapSize + " bitmap=0x" + bitmap.ToString("X");
            for (int bit = 0; bit < 32; bit++)
            {
                uint flag = 1u << bit;
                if ((bitmap & flag) == 0)
                {
                    continue;
                }
                GPIControlProtocol.DeviceCfgInclusionBitmapTypes type = (GPIControlProtocol.DeviceCfgInclusionBitmapTypes)flag;
                string value;
                switch (type)
                {
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.DEVICE_NAME:
                        value = "\"" + r.String() + "\"";
                        break;
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.TALLY_MAP_IP_ADDRESS:
                        value = new System.Net.IPAddress(BitConverter.GetBytes(r.UInt32())).ToString();
                        break;
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.MODE_BYTE_DEVICE_MODE:
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.MODE_BYTE_DIP_SWITCH:
                        value = r.Byte().ToString();
                        break;
                    case GPIControlProtocol.DeviceCfgInclusionBitmapTypes.DEVICE_COMMAND:
                        value = ((GPIControlProtocol.DeviceCommand)r.Byte()).ToString();
                        break;
                    default:
                        value = r.UInt16().ToString();
                        break;
                }
                text += " " + type + "=" + value;
            }
            return text;
        }

        /// <summary>
        /// Add-style byte, style index, truth table column count, then the result and don't-care
        /// bitmaps, which are the same length.
        /// </summary>
        private static string DescribeStyle(Reader r)
        {
            int op = r.Byte();
            int index = r.Byte();
            int columns = r.Byte();
            byte[] rest = r.Rest();
            int half = rest.Length / 2;
            byte[] result = new byte[half];
            byte[] dontCare = new byte[rest.Length - half];
            Array.Copy(rest, result, half);
            Array.Copy(rest, half, dontCare, 0, dontCare.Length);
            return String.Format("STYLE {0} index={1} columns={2} result={3} dontcare={4}",
                                 op == 2 ? "add" : "op " + op, index, columns, Hex(result), Hex(dontCare));
        }

        private static string Hex(byte[] data)
        {
            return data.Length == 0 ? "-" : BitConverter.ToString(data);
        }

        /// <summary>
        /// Reads little-endian fields in order; reading past the end throws ArgumentException.
        /// </summary>
        private class Reader
        {
            private byte[] _data;
            private int _pos;

            public Reader(byte[] data)
            {
                _data = data;
            }

            public int Remaining
            {
                get { return _data.Length - _pos; }
            }

            private void Need(int count)
            {
                if (Remaining < count)
                {
                    throw new ArgumentException("short record");
                }
            }

            public byte Byte()
            {
                Need(1);
                return _data[_pos++];
            }

            public ushort UInt16()
            {
                Need(2);
                ushort value = BitConverter.ToUInt16(_data, _pos);
                _pos += 2;
                return value;
            }

            public uint UInt32()
            {
                Need(4);
                uint value = BitConverter.ToUInt32(_data, _pos);
                _pos += 4;
                return value;
            }

            public string String()
            {
                int end = Array.IndexOf(_data, (byte)0, _pos);
                if (end < 0)
                {
                    throw new ArgumentException("unterminated string");
                }
                string value = Encoding.Default.GetString(_data, _pos, end - _pos);
                _pos = end + 1;
                return value;
            }

            public byte[] Rest()
            {
                byte[] rest = new byte[Remaining];
                Array.Copy(_data, _pos, rest, 0, rest.Length);
                _pos = _data.Length;
                return rest;
            }
        }

        #endregion
    }
}
