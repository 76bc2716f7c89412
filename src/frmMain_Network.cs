using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyreDex.Communication;

namespace SyreDex
{
    // Devices on the network: discovery, Connect/Disconnect, and the connection menu
    public partial class frmMain
    {
        public PELVANIXConnectionList currentPELVANIXConnections = new PELVANIXConnectionList();

        /// <summary>
        /// The devices that File > Connect to PELVANIX connected.
        /// </summary>
        public class PELVANIXConnectionList : List<Parallel4212Device>
        {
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
        }

        // Called by frmMain_FormClosing
        private void ShutdownNetwork()
        {
        }

        private void connectPELVANIXMenuItem_Click(object sender, EventArgs e)
        {
        }

        public void UpdateConnectionMenu()
        {
        }

        // The discovered state shown beside a device in the hardware tree
        private string DeviceStatusText(Parallel4212Device device)
        {
            return "";
        }
    }
}
