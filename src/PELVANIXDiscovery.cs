using System;
using System.Timers;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SyreDex.Communication;

namespace SyreDex
{
    // Define a new event
    public class DiscoveredPELVANIXEventArgs : EventArgs { }

    /// <summary>
    /// Sends a broadcast discovery query on a timer and updates the online state of devices already
    /// in frmMain's discoverable list from their replies. Replies from devices not in the list are
    /// not added to it.
    /// </summary>
    class PELVANIXDiscovery
    {
        // Define a new delegate
        public delegate void DiscoveredPELVANIXHandler(
          object sender, DiscoveredPELVANIXEventArgs e);

        // Define a new event
        public event DiscoveredPELVANIXHandler DiscoveredPELVANIX;

        /// <summary>
        /// Timer interval in milliseconds, so a query goes out every 5 seconds.
        /// </summary>
        const double UDP_DISCOVERY_INTERVAL = 5000;
        const int CONTROL_PORT = 10021;

        // Keys of the device information fields
        const int FIELD_PELVANIX_TXP_MODEL = 2;
        const int FIELD_PELVANIX_IPADDRESS = 6;
        const int FIELD_PELVANIX_STATE = 19;

        UDPNetwork discoveredUDPNet = new UDPNetwork();
        System.Timers.Timer tmr_PELVANIXDiscovery = new System.Timers.Timer();

        /// <summary>
        /// The timer is not running after construction. Call Start to begin the queries.
        /// </summary>
        public PELVANIXDiscovery()
        {
            // Update the timer
            tmr_PELVANIXDiscovery.Elapsed += new ElapsedEventHandler(tmr_PELVANIXDiscovery_Elapsed);
            tmr_PELVANIXDiscovery.Interval = UDP_DISCOVERY_INTERVAL;
            tmr_PELVANIXDiscovery.AutoReset = true;

            discoveredUDPNet.OnReceive += new UDPNetwork.ReceiveDataEventHandler(discoveredUDPNet_OnReceive);
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread. Handlers of DiscoveredPELVANIX must marshal
        /// to the UI thread before they touch any controls.
        /// </summary>
        private void tmr_PELVANIXDiscovery_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Increment the PELVANIX Query count for each transmitted discovery request to track
            // if it has responded.  If it doesn't respond two consecutive queries, disply offline
            // Send Broadcast A/G discovery to all devices on the network
            discoveredUDPNet.SendBroadcast(GPIControlMessages.DeviceDiscoveryQuery(), CONTROL_PORT);

            // The count stops at 2 and is reset to 0 by any reply. A device that misses two
            // queries in a row stays at 2 until it answers again.
            lock (frmMain.discoverablePELVANIXLock)
            {
                foreach (Parallel4212Device d4212 in frmMain.mainFormControl.discoverableTXIs)
                {
                    if (d4212.PELVANIXQueryCount < 2)
                    {
                        d4212.PELVANIXQueryCount += 1;
                    }
                }
            }

            // Raised after every query, so the display can show missed replies even when nothing
            // answered.
            OnDiscoveredPELVANIX(new DiscoveredPELVANIXEventArgs());
        }

        /// <summary>
        /// Each entry in the payload ends with a zero byte and has the form "KK?value", with a
        /// two-hex-digit key, one separator character and the value. Trailing bytes after the last
        /// zero are dropped.
        /// </summary>
        private void discoveredUDPNet_OnReceive(object sender, ReceiveEventArgs e)
        {
            byte[] receivedData = e.ReceivedData;

            using (var ms = new MemoryStream(receivedData))
            {
                var message = new GPITransportProtocol();

                message.Deserialize(ms);

                // Handle query replies and notifications
                if ((message.controlProtocol.messageClass == GPIControlProtocol.MessageClass.QUERY_REPLY) ||
                        (message.controlProtocol.messageClass == GPIControlProtocol.MessageClass.NOTIFICATION))
                {
                    if (message.controlProtocol.DataLength > 0)
                    {
                        String fieldParser = "";
                        List<String> nameValuePairs = new List<string>();
                        foreach (byte fieldVal in message.controlProtocol.data)
                        {
                            if (fieldVal == 0)
                            {
                                // Add the field/value
                                nameValuePairs.Add(fieldParser);
                                fieldParser = "";
                            }
                            else
                            {
                                // Add this data
                                fieldParser += ((char)fieldVal).ToString();
                            }
                        }
                        Hashtable ht = new Hashtable();
                        foreach (string val in nameValuePairs)
                        {
                            // Fewer than 3 characters cannot hold a key, the separator and a
                            // value. Exactly 3 characters gives an empty value.
                            if (val.Length < 3)
                            {
                                // Too short to hold a key and a value
                                continue;
                            }

                            String fieldhexKey = val.Substring(0, 2);
                            // Index 2, the separator, is skipped without being checked.
                            String fieldVal = val.Substring(3);

                            // Convert the hex key
                            int fieldKey;
                            if (!Int32.TryParse(fieldhexKey, System.Globalization.NumberStyles.HexNumber,
                                                System.Globalization.NumberFormatInfo.CurrentInfo, out fieldKey))
                            {
                                continue;
                            }
                            Trace.Write("field number: " + fieldKey + "    field value: " + fieldVal);
                            // Update the field in the hashtable
                            ht[fieldKey] = fieldVal;
                        }

                        // Verify the model number (for now check for that and the ip address field)
                        if (ht[FIELD_PELVANIX_IPADDRESS] != null &&
                            ht[FIELD_PELVANIX_TXP_MODEL] != null)
                        {
                            // Having these field implies that we have a PELVANIX/PELVANIX device
                            if (ht[FIELD_PELVANIX_TXP_MODEL].ToString().StartsWith("PELVANIX") ||
                               ht[FIELD_PELVANIX_TXP_MODEL].ToString().StartsWith("TXP"))
                            {
                                // This must be a complete packet otherwise we would ignore it
                                if ((message.controlProtocol.messageClass == GPIControlProtocol.MessageClass.QUERY_REPLY) ||
                                    (message.controlProtocol.messageClass == GPIControlProtocol.MessageClass.NOTIFICATION))
                                {
                                    // This is a complete PELVANIX Packet

                                    // Find the device in the discoverable list
                                    Parallel4212Device device = null;
                                    lock (frmMain.discoverablePELVANIXLock)
                                    {
                                        foreach (Parallel4212Device d4212 in frmMain.mainFormControl.discoverableTXIs)
                                        {
                                            // The IP address must match exactly as a string, so a
                                            // differently formatted address will not match.
                                            if (d4212.ParallelIPAddress == (String)ht[FIELD_PELVANIX_IPADDRESS])
                                            {
                                                device = d4212;
                                                // Any reply, even one with an unknown state, counts
                                                // as a response and clears the missed-query count,
                                                // under the lock the timer takes to raise it.
                                                device.PELVANIXQueryCount = 0;
                                                break;
                                            }
                                        }
                                    }

                                    if (device != null)
                                    {
                                        // Update the text for future use
                                        String onlineState = (String)ht[FIELD_PELVANIX_STATE];
                                        if (onlineState == "ONLINE")
                                        {
                                            device.DiscoveredDeviceState = Parallel4212Device.DeviceState.USER_CONNECTED;
                                        }
                                        else if (onlineState == "OFFLINE")
                                        {
                                            device.DiscoveredDeviceState = Parallel4212Device.DeviceState.USER_NOTCONNECTED;
                                        }
                                        else if (onlineState == "UPDATE")
                                        {
                                            device.DiscoveredDeviceState = Parallel4212Device.DeviceState.MAINTENANCE;
                                        }
                                        else
                                        {
                                            Trace.Write("Unrecognized device state: " + ht[FIELD_PELVANIX_STATE] + " for PELVANIX: " +
                                                            ht[FIELD_PELVANIX_IPADDRESS]);
                                        }
                                    }

                                    // Update the display
                                    OnDiscoveredPELVANIX(new DiscoveredPELVANIXEventArgs());
                                }
                            }
                        }
                    }
                }
            }
        }

        public void Start()
        {
            // Stopping first makes the next tick start a full interval after this call. The first
            // query goes out after one interval, not right away.
            tmr_PELVANIXDiscovery.Stop();
            tmr_PELVANIXDiscovery.Start();
        }

        public void Shutdown()
        {
            tmr_PELVANIXDiscovery.Stop();

            discoveredUDPNet.Shutdown();
        }

        protected virtual void OnDiscoveredPELVANIX(DiscoveredPELVANIXEventArgs e)
        {
            // The handler is called on the thread that raised the event, which is a timer thread
            // or the UDP receive thread.
            if (DiscoveredPELVANIX != null)
            {
                DiscoveredPELVANIX(this, e);
            }
        }
    }
}
