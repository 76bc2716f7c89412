/*
 * A fixed dialog with four check boxes mirrors four Config flags. The constructor copies the
 * flags' current values into the boxes, and OK copies the boxes back and closes with
 * DialogResult.OK. Cancel, and Esc through CancelButton, closes without writing anything, so
 * Config changes only on OK.
 */
namespace SyreDex;

using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Edits the program's Config settings for this run; OK writes them to Config.
/// </summary>
public class frmConfiguration : ShadedForm
{
    private System.ComponentModel.IContainer components;

    // --- Controls ---
    private System.Windows.Forms.CheckBox addressBeginsAtZeroCheck;
    private System.Windows.Forms.CheckBox inputCfgAckModeCheck;
    private System.Windows.Forms.CheckBox incrementalUpdateCheck;
    private System.Windows.Forms.CheckBox tallyMapSingleSelectCheck;
    private System.Windows.Forms.Button OKConfigButton;
    private System.Windows.Forms.Button CancelConfigButton;

    // --- Constructor ---
    public frmConfiguration()
    {
        InitializeComponent();
        // Each box starts from the live value, so a dialog opened and closed with OK and no clicks
        // writes back exactly what was there.
        addressBeginsAtZeroCheck.Checked = Config.GPIIOAddressBeginsAtZero;
        inputCfgAckModeCheck.Checked = Config.GPIInputCfgAckMode;
        incrementalUpdateCheck.Checked = Config.IncrementalPELVANIXUpdate;
        tallyMapSingleSelectCheck.Checked = Config.TallyMapSingleSelect;
    }

    /// <summary>
    /// Dispose the form and its components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        addressBeginsAtZeroCheck = new System.Windows.Forms.CheckBox();
        inputCfgAckModeCheck = new System.Windows.Forms.CheckBox();
        incrementalUpdateCheck = new System.Windows.Forms.CheckBox();
        tallyMapSingleSelectCheck = new System.Windows.Forms.CheckBox();
        OKConfigButton = new System.Windows.Forms.Button();
        CancelConfigButton = new System.Windows.Forms.Button();
        this.SuspendLayout();

        // === addressBeginsAtZeroCheck ===
        this.addressBeginsAtZeroCheck.AutoSize = true;
        this.addressBeginsAtZeroCheck.BackColor = Color.Transparent;
        this.addressBeginsAtZeroCheck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.addressBeginsAtZeroCheck.Location = new System.Drawing.Point(20, 20);
        this.addressBeginsAtZeroCheck.Name = "addressBeginsAtZeroCheck";
        this.addressBeginsAtZeroCheck.TabIndex = 0;
        this.addressBeginsAtZeroCheck.Text = "GPI input and output numbers begin at zero";
        this.addressBeginsAtZeroCheck.UseVisualStyleBackColor = false;

        // === inputCfgAckModeCheck ===
        this.inputCfgAckModeCheck.AutoSize = true;
        this.inputCfgAckModeCheck.BackColor = Color.Transparent;
        this.inputCfgAckModeCheck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.inputCfgAckModeCheck.Location = new System.Drawing.Point(20, 45);
        this.inputCfgAckModeCheck.Name = "inputCfgAckModeCheck";
        this.inputCfgAckModeCheck.TabIndex = 1;
        this.inputCfgAckModeCheck.Text = "Send GPI input configuration in acknowledge mode";
        this.inputCfgAckModeCheck.UseVisualStyleBackColor = false;

        // === incrementalUpdateCheck ===
        this.incrementalUpdateCheck.AutoSize = true;
        this.incrementalUpdateCheck.BackColor = Color.Transparent;
        this.incrementalUpdateCheck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.incrementalUpdateCheck.Location = new System.Drawing.Point(20, 70);
        this.incrementalUpdateCheck.Name = "incrementalUpdateCheck";
        this.incrementalUpdateCheck.TabIndex = 2;
        this.incrementalUpdateCheck.Text = "Update the PELVANIX devices as the tally map is edited";
        this.incrementalUpdateCheck.UseVisualStyleBackColor = false;

        // === tallyMapSingleSelectCheck ===
        this.tallyMapSingleSelectCheck.AutoSize = true;
        this.tallyMapSingleSelectCheck.BackColor = Color.Transparent;
        this.tallyMapSingleSelectCheck.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tallyMapSingleSelectCheck.Location = new System.Drawing.Point(20, 95);
        this.tallyMapSingleSelectCheck.Name = "tallyMapSingleSelectCheck";
        this.tallyMapSingleSelectCheck.TabIndex = 3;
        this.tallyMapSingleSelectCheck.Text = "Select one tally map cell at a time";
        this.tallyMapSingleSelectCheck.UseVisualStyleBackColor = false;

        // === OKConfigButton ===
        this.OKConfigButton.Anchor = AnchorStyles.Bottom;
        this.OKConfigButton.Location = new System.Drawing.Point(124, 132);
        this.OKConfigButton.Name = "OKConfigButton";
        this.OKConfigButton.Size = new System.Drawing.Size(67, 23);
        this.OKConfigButton.TabIndex = 4;
        this.OKConfigButton.Text = "OK";
        this.OKConfigButton.UseVisualStyleBackColor = true;
        this.OKConfigButton.Click += new System.EventHandler(this.OKConfigButton_Click);

        // === CancelConfigButton ===
        this.CancelConfigButton.Anchor = AnchorStyles.Bottom;
        this.CancelConfigButton.DialogResult = DialogResult.Cancel;
        this.CancelConfigButton.Location = new System.Drawing.Point(197, 132);
        this.CancelConfigButton.Name = "CancelConfigButton";
        this.CancelConfigButton.Size = new System.Drawing.Size(67, 23);
        this.CancelConfigButton.TabIndex = 5;
        this.CancelConfigButton.Text = "Cancel";
        this.CancelConfigButton.UseVisualStyleBackColor = true;

        // === Form: frmConfiguration ===
        this.AcceptButton = this.OKConfigButton;
        this.CancelButton = this.CancelConfigButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(388, 167);
        this.Controls.Add(this.addressBeginsAtZeroCheck);
        this.Controls.Add(this.inputCfgAckModeCheck);
        this.Controls.Add(this.incrementalUpdateCheck);
        this.Controls.Add(this.tallyMapSingleSelectCheck);
        this.Controls.Add(this.OKConfigButton);
        this.Controls.Add(this.CancelConfigButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmConfiguration";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Configuration";

        this.ResumeLayout(false);
        this.PerformLayout();
    }

    // OK
    private void OKConfigButton_Click(object sender, System.EventArgs e)
    {
        // The four flags are written in one go, only here; nothing in the dialog touches Config
        // before OK is pressed.
        Config.GPIIOAddressBeginsAtZero = addressBeginsAtZeroCheck.Checked;
        Config.GPIInputCfgAckMode = inputCfgAckModeCheck.Checked;
        Config.IncrementalPELVANIXUpdate = incrementalUpdateCheck.Checked;
        Config.TallyMapSingleSelect = tallyMapSingleSelectCheck.Checked;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
}
