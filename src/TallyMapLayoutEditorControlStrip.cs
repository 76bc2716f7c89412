using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Tool strip over the Tally Map Layout tab, with the commands for the shown map: freeze the
    /// axes, and switch the input and output axes. The main form sets TallyMapControl to the
    /// shown map's control.
    /// </summary>
    public class TallyMapLayoutEditorControlStrip : ToolStrip
    {
        private ToolStripButton _freezeAxisButton;
        private ToolStripButton _flipAxisButton;
        private TallyMapControl _tallyMapControl;

        public TallyMapLayoutEditorControlStrip()
        {
            Renderer = new LayoutEditorStripRenderer();
            GripStyle = ToolStripGripStyle.Hidden;
            ForeColor = Color.White;

            _freezeAxisButton = new ToolStripButton("Freeze Axes");
            _freezeAxisButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _freezeAxisButton.CheckOnClick = true;
            _freezeAxisButton.ToolTipText = "Keep the input and output axes in view while the grid scrolls";
            _freezeAxisButton.Click += FreezeAxisButton_Click;

            _flipAxisButton = new ToolStripButton("Switch Input and Output Axis");
            _flipAxisButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _flipAxisButton.Click += FlipAxisButton_Click;

            Items.Add(_freezeAxisButton);
            Items.Add(new ToolStripSeparator());
            Items.Add(_flipAxisButton);
            UpdateButtons();
        }

        /// <summary>
        /// The control of the map shown on the tab, or null when none is shown.
        /// </summary>
        public TallyMapControl TallyMapControl
        {
            get { return _tallyMapControl; }
            set
            {
                _tallyMapControl = value;
                UpdateButtons();
            }
        }

        private bool HasMap
        {
            get { return _tallyMapControl != null && _tallyMapControl.GetGridOverlay() != null; }
        }

        private void UpdateButtons()
        {
            _freezeAxisButton.Enabled = HasMap;
            _flipAxisButton.Enabled = HasMap;
            _freezeAxisButton.Checked = HasMap && _tallyMapControl.FreezeAxisFlag;
        }

        private void FreezeAxisButton_Click(object sender, EventArgs e)
        {
            if (!HasMap)
                return;
            _tallyMapControl.FreezeAxis(_freezeAxisButton.Checked);
            frmMain.SetModifiedSession(true);
        }

        private void FlipAxisButton_Click(object sender, EventArgs e)
        {
            if (!HasMap)
                return;
            _tallyMapControl.FlipAxis();
            frmMain.SetModifiedSession(true);
        }
    }
}
