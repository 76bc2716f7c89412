using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SyreDex.Communication
{
    /// <summary>
    /// One UDP socket with a background thread that raises OnReceive once per datagram, with the
    /// UDPNetwork as sender. Replies to anything sent from here arrive on the same socket.
    /// </summary>
    public class UDPNetwork
    {
        public delegate void ReceiveDataEventHandler(object sender, ReceiveEventArgs e);
        public event ReceiveDataEventHandler OnReceive;

        private Socket _socket;
        private volatile bool _shutdown;

        /// <summary>
        /// Binds to an ephemeral local port.
        /// </summary>
        public UDPNetwork() : this(0)
        {
        }

        /// <summary>
        /// Binds to the given local port on all addresses. Address reuse is on, so several
        /// devices (and a stand-in device on this machine) can share the port.
        /// </summary>
        public UDPNetwork(int port)
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _socket.EnableBroadcast = true;
            _socket.Bind(new IPEndPoint(System.Net.IPAddress.Any, port));

            Thread receiveThread = new Thread(ReceiveLoop);
            receiveThread.IsBackground = true;
            receiveThread.Name = "UDPNetwork receive";
            receiveThread.Start();
        }

        public void Send(byte[] data, string host, int port)
        {
            try
            {
                _socket.SendTo(data, new IPEndPoint(System.Net.IPAddress.Parse(host), port));
            }
            catch (SocketException ex)
            {
                Trace.Write("UDP: send to " + host + ":" + port + " failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends to Config.DiscoveryBroadcastAddress, normally 255.255.255.255.
        /// </summary>
        public void SendBroadcast(byte[] data, int port)
        {
            Send(data, Config.DiscoveryBroadcastAddress, port);
        }

        /// <summary>
        /// Closes the socket without waiting for the receive thread, so it may be called from an
        /// OnReceive handler.
        /// </summary>
        public void Shutdown()
        {
            _shutdown = true;
            _socket.Close();
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];

            while (!_shutdown)
            {
                EndPoint remote = new IPEndPoint(System.Net.IPAddress.Any, 0);
                int count;
                try
                {
                    count = _socket.ReceiveFrom(buffer, ref remote);
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (SocketException ex)
                {
                    if (_shutdown)
                    {
                        break;
                    }
                    // e.g. a port-unreachable report for an earlier send; the socket stays usable.
                    Trace.Write("UDP: receive failed: " + ex.Message);
                    continue;
                }

                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                if (OnReceive != null)
                {
                    OnReceive(this, new ReceiveEventArgs(data));
                }
            }
        }
    }
}
