using System;
using SyreDex.Communication;
using System.IO;
using System.Threading;

namespace SyreDex
{
	public class Parallel4212Device : ParallelInterfaceDevice
	{
		public enum DeviceState
		{
			NONE=0,
			USER_CONNECTED=1,
			USER_NOTCONNECTED=2,
			MAINTENANCE=3,
		}

		/// <summary>
		/// The timeout timer fires once, 5 s after OpenTransaction starts it; removing the handler
		/// before adding it keeps it from being attached twice.
		/// </summary>
		public Parallel4212Device()
		{
			// Setup heartbeat-check timer.
			t_ConnectTimeout.Interval = 5000;
			t_ConnectTimeout.AutoReset = false;
			t_ConnectTimeout.Elapsed -= new System.Timers.ElapsedEventHandler(t_ConnectTimeout_Elapsed);
			t_ConnectTimeout.Elapsed += new System.Timers.ElapsedEventHandler(t_ConnectTimeout_Elapsed);
		}

		#region Delegates and Events
		public event NetworkConnectEventHandler OnConfigPortConnect;
		protected virtual void ConfigPortConnectHandler(NetworkEventArgs e)
		{
			if (OnConfigPortConnect != null)
			{
				OnConfigPortConnect(this, e);
			}
		}
		public event NetworkConnectEventHandler OnConfigPortDisconnect;
		protected virtual void ConfigPortDisconnectHandler(NetworkEventArgs e)
		{
			if (OnConfigPortDisconnect != null)
			{
				OnConfigPortDisconnect(this, e);
			}
		}
		public event NetworkConnectEventHandler OnConnectTimeout;
		protected virtual void ConnectTimeoutHandler(NetworkEventArgs e)
		{
			if (OnConnectTimeout != null)
			{
				OnConnectTimeout(this, e);
			}
		}
		#endregion

		#region Device State
		private IPAddress _ipAddress = null;
		#region Layer Variables

		private TCPNetwork _tcpNetwork;
		private UDPNetwork _udpNetwork;
		private UDPNetwork _maintenanceNetwork;
		private TransactionState _transactionState;
		private DeviceState _deviceState;

		private System.Timers.Timer t_ConnectTimeout = new System.Timers.Timer();
		private ManualResetEvent _heartBeatEvent = new ManualResetEvent(true);
		#endregion


		void MaintenanceNetwork_OnReceive(object sender, ReceiveEventArgs e)
		{
			Trace.Write("Maintenance message received from " + this.ParallelIPAddress + ":");
			Trace.WriteBytes(e.ReceivedData);
		}

		public override bool Active
		{
			// Nothing special to do here.
			get { return _active; }
			set { _active = value; }
		}

		public override string ParallelIPAddress
		{
			get
			{
				if (_ipAddress != null)
				{
					return _ipAddress.ToString();
				}
				return null;
			}

			set
			{
				// The address is replaced before the empty check, so even a null or empty value
				// overwrites the previous address.
				_ipAddress = new IPAddress(value);

				if (!String.IsNullOrEmpty(value))
				{
					// The maintenance UDP listener is created only once, and only for a valid
					// address; clearing the address shuts it down.
					if (this.MaintenanceNetwork == null)
					{
						if (this._ipAddress.IsValidAddress())
						{
							MaintenanceNetwork = new UDPNetwork();
							MaintenanceNetwork.OnReceive += new UDPNetwork.ReceiveDataEventHandler(MaintenanceNetwork_OnReceive);
						}
					}
				}
				else
				{
					if (MaintenanceNetwork != null)
					{
						MaintenanceNetwork.OnReceive -= new UDPNetwork.ReceiveDataEventHandler(MaintenanceNetwork_OnReceive);
						MaintenanceNetwork.Shutdown();
						MaintenanceNetwork = null;
					}
				}
			}
		}

		public ManualResetEvent HeartBeatResetEvent
		{
			get { return _heartBeatEvent; }
		}

		public UDPNetwork MaintenanceNetwork
		{
			get { return _maintenanceNetwork; }
			set { _maintenanceNetwork = value; }
		}
		#endregion

		#region Layer-1
		/// <summary>
		/// Connect only sends the UDP transaction-open request; the TCP session is set up later,
		/// when the device replies to that request.
		/// </summary>
		public override bool Connect()
		{
			if (_ipAddress.IsValidAddress())
			{
				OpenTransaction();
				return true;
			}

			return false;
		}

		public override void Disconnect()
		{
			if (_udpNetwork != null)
			{
				CloseTransaction();

				// Release all progress so that the upload is halted.
				HeartBeatResetEvent.Set();
			}
		}
		public override void CommLayerShutdown()
		{
			if (_tcpNetwork != null)
			{
				_tcpNetwork.Shutdown();
				_tcpNetwork = null;
			}
			if (_udpNetwork != null)
			{
				_udpNetwork.Shutdown();
				_udpNetwork = null;
			}
            // The device is removed from the open-connections list even when no network existed to
            // shut down.
            frmMain.mainFormControl.currentPELVANIXConnections.RemoveConnection(this);
		}

		private int _queryAliveCount;
		public int PELVANIXQueryCount
		{
			get { return _queryAliveCount; }
			set { _queryAliveCount = value; }
		}

		/// <summary>
		/// Heartbeats are paused during configuration, so a long configuration exchange does not
		/// count as a lost session.
		/// </summary>
		public override void StartConfigurationMode()
		{
			if (_tcpNetwork != null)
			{
				_tcpNetwork.DisableHeartbeatCheckTimer();
				_tcpNetwork.DisableHeartbeatTimer();
			}
		}

		public override void EndConfigurationMode()
		{
			if (_tcpNetwork != null)
			{
				_tcpNetwork.EnableHeartbeatCheckTimer();
				_tcpNetwork.EnableHeartbeatTimer();
			}
		}

		/// <summary>
		/// Specialized send for the heartbeat mechanism.
		/// If the send method fails, we will release the heartbeat lock and
		/// manually close the transaction.
		/// The heartbeat lock is a ManualResetEvent so that we can do a
		/// timed-wait for the heartbeat reply.  If a reply is not discovered
		/// after a timeout interval, we then assume the communications session
		/// has been severed and thus we close the transaction.
		/// This function does not reset the heartbeat check timer.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool SendHeartbeat(byte[] data)
		{
			// The event stays reset until a QUERY_REPLY arrives or the send fails, so a waiter can
			// time out on a missing reply.
			_heartBeatEvent.Reset();
			if ((_tcpNetwork == null) ||
				!_tcpNetwork.Send(data))
			{
				// On a send failure the event is set so that waiters are not blocked until their
				// timeout.
				_heartBeatEvent.Set();
				_transactionState = TransactionState.TRANSACTION_CLOSE;
				return (false);
			}
			return (true);
		}

		public override bool Send(byte[] data)
		{
			if ((_tcpNetwork == null) ||
				!_tcpNetwork.Send(data))
			{
				_transactionState = TransactionState.TRANSACTION_CLOSE;
				return (false);
			}
			return (true);
		}
		#endregion

		#region Layer-2
		private void OpenTransaction()
		{
			Trace.Write("Open transaction...");

			if (_udpNetwork == null)
			{
				_udpNetwork = new UDPNetwork(10021);
				_udpNetwork.OnReceive += new UDPNetwork.ReceiveDataEventHandler(_udpNetwork_OnReceive);
			}

			// Stopping and then starting restarts the full 5 s timeout window for every open
			// attempt.
			t_ConnectTimeout.Stop();
			t_ConnectTimeout.Start();
			// The state is set before the send, so a reply that arrives very quickly finds the
			// open pending.
			_transactionState = TransactionState.WAITING_TRANSACTION_OPEN;
			// The open request goes to UDP port 10021, and the device's reply comes back through
			// _udpNetwork_OnReceive.
			_udpNetwork.Send(GPIControlMessages.TransactionOpen(1), _ipAddress.ToString(), 10021);
		}

		private void CloseTransaction()
		{
			Trace.Write("Close transaction...");

			t_ConnectTimeout.Stop();
			_udpNetwork.Send(GPIControlMessages.TransactionClose(1), _ipAddress.ToString(), 10021);
			_transactionState = TransactionState.TRANSACTION_CLOSE;
		}

		private void HeartbeatMechanism()
		{
			if (SendHeartbeat(GPIControlMessages.DeviceStatusQuery()))
			{
				Trace.Write("(" + DateTime.Now.ToLocalTime().ToString() + ") Heartbeat triggered...");
			}
		}

		/// <summary>
		/// This runs on a timer thread when no TCP connection completed within 5 s of the open
		/// request.
		/// </summary>
		private void t_ConnectTimeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			NetworkEventArgs args = new NetworkEventArgs(ConnectState.DISCONNECTED, this);
			ConnectTimeoutHandler(args);

			_transactionState = TransactionState.TIMEOUT_TRANSACTION_OPEN;
		}
		#endregion

		#region Event Handlers
		private void _udpNetwork_OnReceive(object sender, ReceiveEventArgs e)
		{
			byte[] msg = e.ReceivedData;

			MemoryStream ms = new MemoryStream(msg);
			GPITransportProtocol layer1 = new GPITransportProtocol();
			layer1.Deserialize(ms);

			if (layer1.controlProtocol.messageClass == GPIControlProtocol.MessageClass.TRANSACTION_OPEN)
			{
				Trace.Write("UDP: Transaction open request");

				// A TRANSACTION_OPEN reply is acted on only while an open is pending, so stray or
				// repeated replies do not rebuild the session.
				if (_transactionState == TransactionState.WAITING_TRANSACTION_OPEN)
				{
					if (_tcpNetwork != null)
					{
						// The old session's connect handler is detached before shutdown, so the
						// old socket cannot report a connect for the new session.
						_tcpNetwork.OnConnect -= new NetworkConnectEventHandler(_tcpNetwork_OnConnect);
						_tcpNetwork.Shutdown();
						_transactionState = TransactionState.TRANSACTION_CLOSE;
					}

					_tcpNetwork = new TCPNetwork(this);
					_tcpNetwork.OnConnect += new NetworkConnectEventHandler(_tcpNetwork_OnConnect);
					_tcpNetwork.OnDisconnect += new NetworkConnectEventHandler(_tcpNetwork_OnDisconnect);
					_tcpNetwork.OnReceive += new ReceiveDataEventHandler(_tcpNetwork_OnReceive);
					_tcpNetwork.Heartbeat = true;
					// A heartbeat goes out every 5 s, and the 7 s receive timeout gives each reply
					// up to 2 s of slack.
					_tcpNetwork.HeartbeatInterval = 5 * 1000;
					_tcpNetwork.HeartbeatCallback = HeartbeatMechanism;
					_tcpNetwork.ReceiveTimeout = 7000;
					// The TCP configuration session uses port 10017, while transactions use UDP
					// port 10021.
					_tcpNetwork.Connect(_ipAddress.ToString(), 10017);
				}
			}
			else if (layer1.controlProtocol.messageClass == GPIControlProtocol.MessageClass.TRANSACTION_CLOSE)
			{
				Trace.Write("UDP: Transaction close request");

				CommLayerShutdown();
			}
			else
			{
				Trace.Write("UDP: Unrecognized message class " + (int)(layer1.controlProtocol.messageClass));
			}
			ms.Dispose();
			ms = null;
		}

		private void _tcpNetwork_OnReceive(object sender, ReceiveEventArgs e)
		{
			// Parse the result to see if it matches a QUERY_REPLY message
			GPIControlProtocol protocol = new GPIControlProtocol();
			MemoryStream msg = new MemoryStream(e.ReceivedData);

			protocol.Deserialize(msg);
			if (protocol.messageClass == GPIControlProtocol.MessageClass.QUERY_REPLY)
			{
				// Let whoever is waiting for this know that we are all good, and can wait to
				// query again.
				_heartBeatEvent.Set();
			}
			msg.Dispose();
			msg = null;
		}

		void _tcpNetwork_OnConnect(object sender, NetworkEventArgs e)
		{
			// The connect timeout is stopped before anyone is told about the connection, so a late
			// timeout cannot report a connection that succeeded.
			t_ConnectTimeout.Stop();
			ConfigPortConnectHandler(e);
			_transactionState = TransactionState.TRANSACTION_OPEN;
		}

		void _tcpNetwork_OnDisconnect(object sender, NetworkEventArgs e)
		{
			ConfigPortDisconnectHandler(e);
			_transactionState = TransactionState.TRANSACTION_CLOSE;
		}
		#endregion

		#region Helper functions
		public TransactionState GetTransactionState()
		{
			return _transactionState;
		}

		/// <summary>
		/// Does not set the heartbeat event, which the save wait would take as success; the upload
		/// thread sees the entry's CancelState instead.
		/// </summary>
		public void CancelUpload()
		{
		}

		public TCPNetwork GetTCPNetwork()
		{
			return _tcpNetwork;
		}
		#endregion

		// Only used for the discovery process
		public DeviceState DiscoveredDeviceState
		{
			get { return _deviceState; }
			set { _deviceState = value; }
		}

		public override string ToString()
		{
			return Name + " (" + ParallelIPAddress + ")";
		}
	}
}
