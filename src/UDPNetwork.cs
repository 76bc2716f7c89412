using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SyreDex.Communication
{
    /// <summary>
    /// A UDP socket with a background thread that raises OnReceive once per datagram, with the
    /// UDPNetwork as sender. Replies to anything sent from here arrive on the same socket.
    /// Every UDPNetwork on the same fixed local port shares one socket, since the system hands a
    /// reply to one socket of a port only; each of them is handed only the datagrams that come
    /// from an address it has sent to.
    /// </summary>
    public class UDPNetwork
    {
        public delegate void ReceiveDataEventHandler(object sender, ReceiveEventArgs e);
        public event ReceiveDataEventHandler OnReceive;

        // A socket and the UDPNetworks that use it
        private class SharedSocket
        {
            public Socket Socket;
            public int Port;
            public List<UDPNetwork> Users = new List<UDPNetwork>();
        }

        private static readonly Dictionary<int, SharedSocket> _sharedSockets = new Dictionary<int, SharedSocket>();

        private SharedSocket _shared;
        private readonly List<System.Net.IPAddress> _sentTo = new List<System.Net.IPAddress>();

        /// <summary>
        /// Binds to an ephemeral local port.
        /// </summary>
        public UDPNetwork() : this(0)
        {
        }

        /// <summary>
        /// Binds to the given local port on all addresses, or joins the socket another UDPNetwork
        /// already has there. Address reuse is on, so a stand-in device on this machine can bind
        /// the port too.
        /// </summary>
        public UDPNetwork(int port)
        {
            lock (_sharedSockets)
            {
                if (port == 0 || !_sharedSockets.TryGetValue(port, out _shared))
                {
                    _shared = new SharedSocket { Port = port };
                    _shared.Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    _shared.Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    _shared.Socket.EnableBroadcast = true;
                    _shared.Socket.Bind(new IPEndPoint(System.Net.IPAddress.Any, port));
                    if (port != 0)
                    {
                        _sharedSockets[port] = _shared;
                    }

                    Thread receiveThread = new Thread(ReceiveLoop);
                    receiveThread.IsBackground = true;
                    receiveThread.Name = "UDPNetwork receive";
                    receiveThread.Start(_shared);
                }
                _shared.Users.Add(this);
            }
        }

        public void Send(byte[] data, string host, int port)
        {
            try
            {
                System.Net.IPAddress address = System.Net.IPAddress.Parse(host);
                lock (_sentTo)
                {
                    if (!_sentTo.Contains(address))
                    {
                        _sentTo.Add(address);
                    }
                }
                _shared.Socket.SendTo(data, new IPEndPoint(address, port));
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
        /// Leaves the socket, and closes it when no other UDPNetwork uses it, without waiting for
        /// the receive thread, so it may be called from an OnReceive handler.
        /// </summary>
        public void Shutdown()
        {
            lock (_sharedSockets)
            {
                if (_shared.Users.Remove(this) && _shared.Users.Count == 0)
                {
                    _sharedSockets.Remove(_shared.Port);
                    _shared.Socket.Close();
                }
            }
        }

        private static void ReceiveLoop(object state)
        {
            SharedSocket shared = (SharedSocket)state;
            byte[] buffer = new byte[65536];

            while (true)
            {
                EndPoint remote = new IPEndPoint(System.Net.IPAddress.Any, 0);
                int count;
                try
                {
                    count = shared.Socket.ReceiveFrom(buffer, ref remote);
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (SocketException ex)
                {
                    if (shared.Users.Count == 0)
                    {
                        break;
                    }
                    // e.g. a port-unreachable report for an earlier send; the socket stays usable.
                    Trace.Write("UDP: receive failed: " + ex.Message);
                    continue;
                }

                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                UDPNetwork[] users;
                lock (_sharedSockets)
                {
                    users = shared.Users.ToArray();
                }
                foreach (UDPNetwork user in users)
                {
                    if (user.OnReceive != null && (shared.Port == 0 || user.HasSentTo(((IPEndPoint)remote).Address)))
                    {
                        user.OnReceive(user, new ReceiveEventArgs(data));
                    }
                }
            }
        }

        private bool HasSentTo(System.Net.IPAddress address)
        {
            lock (_sentTo)
            {
                return _sentTo.Contains(address);
            }
        }
    }
}
