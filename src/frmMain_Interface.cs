using System;
using System.Windows.Forms;

namespace SyreDex
{
    // Management, View and Help menus
    public partial class frmMain
    {
        private void customizeInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void moreColumnsButton_Click(object sender, EventArgs e)
        {
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void navigateToLeftControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void navigateToRightControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void navigateToUpperControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void navigateToLowerControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}
