using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyreDex.Communication;

namespace SyreDex
{
    // Update PELVANIX Configuration, the Commit button and the maintenance operations
    public partial class frmMain
    {
        private void sendTSIMenuItem_Click(object sender, EventArgs e)
        {
            UploadToConnectedDevices();
        }

        private void commitButton_Click(object sender, EventArgs e)
        {
            // A completed upload hides the button again
            UploadToConnectedDevices();
        }

        // Sends the session to every active connected device; the progress form is shown modally
        private void UploadToConnectedDevices()
        {
            List<Parallel4212Device> devices = ConnectedDevices(true);
            if (devices.Count == 0)
            {
                MessageBox.Show(this, "No PELVANIX device is connected.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            UploadManager uploadManager = new UploadManager();
            foreach (Parallel4212Device device in devices)
            {
                uploadManager.AddUploadDevice(device);
            }
            uploadManager.BeginUpload();
        }

        /// <summary>
        /// The active devices whose transaction is open, and with opening set also those still
        /// waiting for it to open (the upload waits for them).
        /// </summary>
        private static List<Parallel4212Device> ConnectedDevices(bool opening)
        {
            List<Parallel4212Device> devices = new List<Parallel4212Device>();
            foreach (Parallel4212Device device in Tables.interfaceDevice4212List)
            {
                TransactionState state = device.GetTransactionState();
                if (device.Active && (state == TransactionState.TRANSACTION_OPEN ||
                    (opening && state == TransactionState.WAITING_TRANSACTION_OPEN)))
                {
                    devices.Add(device);
                }
            }
            return devices;
        }

        private void maintenanceModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Parallel4212Device> devices = ConnectedDevices(false);
            if (devices.Count == 0)
            {
                MessageBox.Show(this, "No PELVANIX device is connected.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (frmMaintenance maintenanceDialog = new frmMaintenance(devices))
            {
                maintenanceDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shows or hides the Commit button. May be called from any thread; it never waits for the
        /// UI thread, which may be joining the caller.
        /// </summary>
        public static void SetCommitButtonVisible(bool visible)
        {
            Session.NeedsCommit = visible;
            if (mainFormControl != null && mainFormControl.IsHandleCreated)
            {
                if (mainFormControl.InvokeRequired)
                {
                    // The button follows the latest request even when two calls cross
                    mainFormControl.BeginInvoke(new MethodInvoker(() => mainFormControl.commitButton.Visible = Session.NeedsCommit));
                }
                else
                {
                    mainFormControl.commitButton.Visible = visible;
                }
            }
        }
    }
}
