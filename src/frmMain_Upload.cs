using System;
using System.Windows.Forms;

namespace SyreDex
{
    // Update PELVANIX Configuration, the Commit button and the maintenance operations
    public partial class frmMain
    {
        private void sendTSIMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void commitButton_Click(object sender, EventArgs e)
        {
        }

        private void maintenanceModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        public static void SetCommitButtonVisible(bool visible)
        {
        }
    }
}
