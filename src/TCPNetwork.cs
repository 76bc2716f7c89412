/*
 * Runs one client socket per Connect call. A dedicated background thread connects, sets _connected
 * under _lock, starts both timers, raises OnConnect and then loops on Receive, splitting the byte
 * stream into frames. Two paths report a lost link through LinkLost: the receive loop ending, and
 * the one-shot check timer expiring. Shutdown sets _shutdown first, so the thread and the timers
 * stay silent when it closes the socket. _lock orders the connection flags and the timers across
 * the caller, receive and timer threads, while _sendLock only serialises writes.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace SyreDex.Communication
{
    /// <summary>
    /// The TCP configuration session with one device. Connect works in the background; OnConnect,
    /// OnReceive (one control frame per event) and OnDisconnect are raised on background threads.
    /// While Heartbeat is on, HeartbeatCallback is called every HeartbeatInterval ms, and a link
    /// that receives nothing for ReceiveTimeout ms counts as lost (OnDisconnect).
    /// </summary>
    public class TCPNetwork
    {
        // Control frame header: command, class, flags and a 16-bit data length at offset 3.
        private const int HEADER_LENGTH = 5;

        public event NetworkConnectEventHandler OnConnect;
        public event NetworkConnectEventHandler OnDisconnect;
        public event ReceiveDataEventHandler OnReceive;

        private Parallel4212Device _device;
        private Socket _socket;
        /// <summary>
        /// Written only under _lock but read without it by Send and IsConnected; volatile makes
        /// those reads see the latest write.
        /// </summary>
        private volatile bool _connected;
        /// <summary>
        /// Set by Shutdown and never cleared here; the connect thread and LinkLost check it so that
        /// nothing is reported after a deliberate close.
        /// </summary>
        private volatile bool _shutdown;
        private object _lock = new object();
        /// <summary>
        /// Separate from _lock so a long blocking Send never holds up the timers or the receive
        /// thread, while concurrent senders still cannot interleave their bytes.
        /// </summary>
        private object _sendLock = new object();

        private System.Timers.Timer t_Heartbeat = new System.Timers.Timer();
        private System.Timers.Timer t_HeartbeatCheck = new System.Timers.Timer();
        /// <summary>
        /// A flag beside the timer because an Elapsed already queued can still run after Stop; the
        /// handler checks this flag to ignore such late expiries.
        /// </summary>
        private bool _heartbeatCheckEnabled;

        private bool _heartbeat;
        private int _heartbeatInterval;
        private Action _heartbeatCallback;
        private int _receiveTimeout;

        public TCPNetwork(Parallel4212Device device)
        {
            _device = device;

            t_Heartbeat.AutoReset = true;
            t_Heartbeat.Elapsed += new System.Timers.ElapsedEventHandler(t_Heartbeat_Elapsed);
            // One-shot: each expiry fires once, and only a fresh Start re-arms it, which the
            // receive loop does on every chunk.
            t_HeartbeatCheck.AutoReset = false;
            t_HeartbeatCheck.Elapsed += new System.Timers.ElapsedEventHandler(t_HeartbeatCheck_Elapsed);
        }

        public bool Heartbeat
        {
            get { return _heartbeat; }
            set { _heartbeat = value; }
        }

        public int HeartbeatInterval
        {
            get { return _heartbeatInterval; }
            set { _heartbeatInterval = value; }
        }

        public Action HeartbeatCallback
        {
            get { return _heartbeatCallback; }
            set { _heartbeatCallback = value; }
        }

        /// <summary>
        /// Milliseconds without any received byte after which the link counts as lost.
        /// </summary>
        public int ReceiveTimeout
        {
            get { return _receiveTimeout; }
            set { _receiveTimeout = value; }
        }

        /// <summary>
        /// Returns at once. OnConnect follows when the connection is made; a failed connect
        /// raises nothing (the device's connect timeout reports it).
        /// </summary>
        public void Connect(string host, int port)
        {
            // Made here rather than on the thread so that Shutdown can close it at any time;
            // closing it aborts a pending Connect or Receive on the background thread.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            Thread connectThread = new Thread(() => ConnectAndReceive(host, port));
            connectThread.IsBackground = true;
            connectThread.Name = "TCPNetwork " + host + ":" + port;
            connectThread.Start();
        }

        public bool Send(byte[] data)
        {
            if (!_connected)
            {
                return false;
            }
            try
            {
                lock (_sendLock)
                {
                    _socket.Send(data);
                }
                return true;
            }
            catch (SocketException ex)
            {
                Trace.Write("TCP: send failed: " + ex.Message);
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        public bool IsConnected()
        {
            return _connected;
        }

        /// <summary>
        /// Closes the session on our side; OnDisconnect is not raised.
        /// </summary>
        public void Shutdown()
        {
            lock (_lock)
            {
                // Set under the lock before the socket closes, so the receive thread's exit path
                // finds _shutdown and raises no OnDisconnect.
                _shutdown = true;
                _connected = false;
                t_Heartbeat.Stop();
                _heartbeatCheckEnabled = false;
                t_HeartbeatCheck.Stop();
            }
            if (_socket != null)
            {
                _socket.Close();
            }
        }

        public void EnableHeartbeatTimer()
        {
            lock (_lock)
            {
                // A no-op unless Heartbeat is on, the link is up and the interval is positive, so
                // calling it before connecting starts nothing.
                if (_heartbeat && _connected && _heartbeatInterval > 0)
                {
                    t_Heartbeat.Interval = _heartbeatInterval;
                    t_Heartbeat.Start();
                }
            }
        }

        public void DisableHeartbeatTimer()
        {
            lock (_lock)
            {
                t_Heartbeat.Stop();
            }
        }

        /// <summary>
        /// Starts a full ReceiveTimeout window; every received chunk starts it again.
        /// </summary>
        public void EnableHeartbeatCheckTimer()
        {
            lock (_lock)
            {
                if (_heartbeat && _connected && _receiveTimeout > 0)
                {
                    _heartbeatCheckEnabled = true;
                    t_HeartbeatCheck.Interval = _receiveTimeout;
                    // Stop then Start gives a fresh full window even when the timer was already
                    // running.
                    t_HeartbeatCheck.Stop();
                    t_HeartbeatCheck.Start();
                }
            }
        }

        public void DisableHeartbeatCheckTimer()
        {
            lock (_lock)
            {
                _heartbeatCheckEnabled = false;
                t_HeartbeatCheck.Stop();
            }
        }

        private void ConnectAndReceive(string host, int port)
        {
            try
            {
                _socket.Connect(host, port);
            }
            catch (Exception ex)
            {
                // ObjectDisposedException here means Shutdown closed the socket mid-connect; with
                // _shutdown set that case is not even traced.
                if (ex is SocketException || ex is ObjectDisposedException)
                {
                    if (!_shutdown)
                    {
                        Trace.Write("TCP: connect to " + host + ":" + port + " failed: " + ex.Message);
                    }
                    return;
                }
                throw;
            }

            lock (_lock)
            {
                // Covers Shutdown arriving after the socket connected but before the flag is set;
                // the thread ends without raising OnConnect.
                if (_shutdown)
                {
                    return;
                }
                _connected = true;
            }
            // The timers run before anyone hears of the connection, so a handler that stops them
            // (configuration mode) is not undone afterwards.
            EnableHeartbeatTimer();
            EnableHeartbeatCheckTimer();
            if (OnConnect != null)
            {
                OnConnect(this, new NetworkEventArgs(ConnectState.CONNECTED, _device));
            }

            byte[] chunk = new byte[4096];
            // Bytes received but not yet forming a whole frame; carried across Receive calls.
            byte[] pending = new byte[0];
            while (true)
            {
                int count;
                try
                {
                    count = _socket.Receive(chunk);
                }
                catch (SocketException)
                {
                    // A socket error ends the loop like an orderly close (Receive returning 0).
                    count = 0;
                }
                catch (ObjectDisposedException)
                {
                    count = 0;
                }
                if (count == 0)
                {
                    break;
                }

                lock (_lock)
                {
                    // Any chunk, even part of a frame, counts as traffic and restarts the timeout
                    // window.
                    if (_heartbeatCheckEnabled)
                    {
                        t_HeartbeatCheck.Stop();
                        t_HeartbeatCheck.Start();
                    }
                }

                byte[] received = new byte[pending.Length + count];
                Array.Copy(pending, received, pending.Length);
                Array.Copy(chunk, 0, received, pending.Length, count);
                pending = received;

                // Hand on every complete frame; a partial one waits for more bytes.
                while (pending.Length >= HEADER_LENGTH)
                {
                    // The length is read in the host's byte order. E.g. 12 bytes pending with a
                    // length of 4 give a 9-byte frame; 3 bytes stay pending, fewer than
                    // HEADER_LENGTH, so the loop waits for more.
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

                    if (OnReceive != null)
                    {
                        OnReceive(this, new ReceiveEventArgs(frame));
                    }
                }
            }

            // Reached after remote close, a receive error or Shutdown; LinkLost stays silent in
            // the last case.
            LinkLost("connection closed");
        }

        private void t_Heartbeat_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_heartbeatCallback != null)
            {
                // Runs on a thread-pool thread; with AutoReset a slow callback can overlap the
                // next tick.
                _heartbeatCallback();
            }
        }

        private void t_HeartbeatCheck_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_lock)
            {
                // A restart or disable may have raced with this timer's expiry.
                if (!_heartbeatCheckEnabled || t_HeartbeatCheck.Enabled)
                {
                    return;
                }
            }
            LinkLost("nothing received for " + _receiveTimeout + " ms");
        }

        /// <summary>
        /// Reports a lost link once; nothing is reported after Shutdown.
        /// </summary>
        private void LinkLost(string reason)
        {
            lock (_lock)
            {
                // The receive loop and the timeout can both arrive here; the first one clears
                // _connected, so the second returns.
                if (_shutdown || !_connected)
                {
                    return;
                }
                _connected = false;
                t_Heartbeat.Stop();
                _heartbeatCheckEnabled = false;
                t_HeartbeatCheck.Stop();
            }
            Trace.Write("TCP: link lost: " + reason);
            // On the timeout path this unblocks Receive; the receive thread then calls LinkLost
            // again and returns at the check above.
            _socket.Close();

            if (OnDisconnect != null)
            {
                // Raised outside _lock, so a handler can call Shutdown or the timer methods
                // without deadlocking.
                OnDisconnect(this, new NetworkEventArgs(ConnectState.DISCONNECTED, _device));
            }
        }
    }
}
