/*
 * Tracks network connections to PELVANIX devices for the main form. Discovery starts when the form
 * loads, and each device it finds redraws the hardware tree. The connect menu item works both
 * ways: it opens a connection to each active device in Tables.interfaceDevice4212List, or
 * disconnects every listed connection. Connected devices are kept in currentPELVANIXConnections,
 * which is locked for each read or change because device events arrive on network and timer
 * threads. Those events and the menu handler all end in UpdateConnectionMenu, and work from other
 * threads reaches the UI only through BeginInvoke, so no worker waits for the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyreDex.Communication;

namespace SyreDex
{
    // Devices on the network: discovery, Connect/Disconnect, and the connection menu
    public partial class frmMain
    {
        /// <summary>
        /// Every access in this form locks the list object itself, the same lock RemoveConnection
        /// takes, so adding, removing and enumerating never overlap across threads.
        /// </summary>
        public PELVANIXConnectionList currentPELVANIXConnections = new PELVANIXConnectionList();

        private PELVANIXDiscovery pelvanixDiscovery;

        /// <summary>
        /// The devices that File > Connect to PELVANIX connected.
        /// </summary>
        public class PELVANIXConnectionList : List<Parallel4212Device>
        {
            /// <summary>
            /// Takes the same lock the form holds while enumerating, so a removal from a device
            /// thread cannot break a foreach that is in progress.
            /// </summary>
            public void RemoveConnection(Parallel4212Device device)
            {
                lock (this)
                {
                    Remove(device);
                }
            }
        }

        // Called by Form1_Load
        private void StartNetwork()
        {
            pelvanixDiscovery = new PELVANIXDiscovery();
            pelvanixDiscovery.DiscoveredPELVANIX += new PELVANIXDiscovery.DiscoveredPELVANIXHandler(pelvanixDiscovery_DiscoveredPELVANIX);
            // The handler is attached before Start, so a device found at once still raises it.
            pelvanixDiscovery.Start();
        }

        // Called by frmMain_FormClosing
        private void ShutdownNetwork()
        {
            // Discovery stops first. Then every device in the table, not only the connected ones,
            // is disconnected and has its comm layer shut down.
            pelvanixDiscovery.Shutdown();
            foreach (Parallel4212Device device in Tables.interfaceDevice4212List)
            {
                // Closes an open transaction and stops a pending connect timeout
                device.Disconnect();
                device.CommLayerShutdown();
                if (device.MaintenanceNetwork != null)
                {
                    device.MaintenanceNetwork.Shutdown();
                }
            }
        }

        // Raised on a timer or UDP thread
        private void pelvanixDiscovery_DiscoveredPELVANIX(object sender, DiscoveredPELVANIXEventArgs e)
        {
            // BeginInvoke needs a window handle; before the handle exists the redraw is skipped
            // rather than throwing.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(hardwareTree.Invalidate));
            }
        }

        private void connectPELVANIXMenuItem_Click(object sender, EventArgs e)
        {
            if (IsPELVANIXConnected())
            {
                Parallel4212Device[] connections;
                lock (currentPELVANIXConnections)
                {
                    // The list is copied under the lock and Disconnect runs outside it, because a
                    // close reply may remove a device from the list on another thread while this
                    // loop runs.
                    connections = currentPELVANIXConnections.ToArray();
                }
                // The device's close reply shuts its network down and takes it off the list
                foreach (Parallel4212Device device in connections)
                {
                    device.Disconnect();
                }
            }
            else
            {
                foreach (Parallel4212Device device in Tables.interfaceDevice4212List)
                {
                    if (!device.Active)
                    {
                        continue;
                    }
                    // Removing each handler before adding it keeps one subscription per handler
                    // however often the menu is clicked; removing a handler that is not attached
                    // does nothing.
                    device.OnConfigPortConnect -= new NetworkConnectEventHandler(device_OnConfigPortConnect);
                    device.OnConfigPortConnect += new NetworkConnectEventHandler(device_OnConfigPortConnect);
                    device.OnConfigPortDisconnect -= new NetworkConnectEventHandler(device_OnConfigPortDisconnect);
                    device.OnConfigPortDisconnect += new NetworkConnectEventHandler(device_OnConfigPortDisconnect);
                    device.OnConnectTimeout -= new NetworkConnectEventHandler(device_OnConnectTimeout);
                    device.OnConnectTimeout += new NetworkConnectEventHandler(device_OnConnectTimeout);

                    // Connect is not called when the address is null. When Connect returns false,
                    // the same warning is shown, and in both cases the device is not added to the
                    // list.
                    if (device.ParallelIPAddress == null || !device.Connect())
                    {
                        MessageBox.Show(this, device.Name + " has no valid IP address.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    lock (currentPELVANIXConnections)
                    {
                        // A device still listed from an earlier connect is not added a second
                        // time.
                        if (!currentPELVANIXConnections.Contains(device))
                        {
                            currentPELVANIXConnections.Add(device);
                        }
                    }
                }
            }
            UpdateConnectionMenu();
        }

        // A connection counts from the open request until it is closed, times out or is lost
        private bool IsPELVANIXConnected()
        {
            lock (currentPELVANIXConnections)
            {
                foreach (Parallel4212Device device in currentPELVANIXConnections)
                {
                    TransactionState state = device.GetTransactionState();
                    // Example: with one device in WAITING_TRANSACTION_OPEN and one whose
                    // transaction is closed, this returns true and the menu item disconnects.
                    if (state == TransactionState.WAITING_TRANSACTION_OPEN || state == TransactionState.TRANSACTION_OPEN)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // The device events below are raised on network and timer threads

        private void device_OnConfigPortConnect(object sender, NetworkEventArgs e)
        {
            Trace.Write("Connected to " + e.Device);
            UpdateConnectionMenu();
        }

        private void device_OnConfigPortDisconnect(object sender, NetworkEventArgs e)
        {
            Trace.Write("Connection to " + e.Device + " lost");
            // IsPELVANIXConnected ignores any listed device whose state is neither waiting nor
            // open, so the menu updated next reflects the lost connection.
            e.Device.CommLayerShutdown();
            UpdateConnectionMenu();
            ShowNetworkMessage("The connection to " + e.Device + " was lost.");
        }

        private void device_OnConnectTimeout(object sender, NetworkEventArgs e)
        {
            Trace.Write("Connect to " + e.Device + " timed out");
            e.Device.CommLayerShutdown();
            UpdateConnectionMenu();
            ShowNetworkMessage(e.Device + " did not answer the connect request.");
        }

        // Shown on the UI thread without waiting for it
        private void ShowNetworkMessage(string text)
        {
            if (IsHandleCreated)
            {
                // The lambda captures text; the box appears later on the UI thread, while the
                // device thread returns at once.
                BeginInvoke(new MethodInvoker(() => MessageBox.Show(this, text, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
            }
        }

        /// <summary>
        /// May be called from any thread; it never waits for the UI thread, which may be joining
        /// the caller.
        /// </summary>
        public void UpdateConnectionMenu()
        {
            // On a worker thread the call is queued and returns at once; the queued call then runs
            // on the UI thread, finds InvokeRequired false and does the work.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateConnectionMenu));
                return;
            }
            bool connected = IsPELVANIXConnected();
            connectPELVANIXMenuItem.Text = connected ? "&Disconnect from PELVANIX" : "&Connect to PELVANIX";
            // Nothing is sent while a device is still opening its transaction
            bool connecting = false;
            lock (currentPELVANIXConnections)
            {
                foreach (Parallel4212Device device in currentPELVANIXConnections)
                {
                    // The |= keeps the result true once any device is waiting. For example, states
                    // open and waiting give true, and both menu items are disabled.
                    connecting |= device.GetTransactionState() == TransactionState.WAITING_TRANSACTION_OPEN;
                }
            }
            sendTSIMenuItem.Enabled = !connecting;
            maintenanceModeToolStripMenuItem.Enabled = !connecting;
        }

        // The discovered state shown beside a device in the hardware tree
        private string DeviceStatusText(Parallel4212Device device)
        {
            // Two missed queries in a row
            if (device.PELVANIXQueryCount >= 2)
            {
                return "(offline)";
            }
            // This point is reached only with fewer than two missed queries; a state with no case
            // here gives an empty string.
            switch (device.DiscoveredDeviceState)
            {
                case Parallel4212Device.DeviceState.USER_CONNECTED:
                    return "(online)";
                case Parallel4212Device.DeviceState.USER_NOTCONNECTED:
                    return "(offline)";
                case Parallel4212Device.DeviceState.MAINTENANCE:
                    return "(maintenance)";
            }
            return "";
        }
    }
}
