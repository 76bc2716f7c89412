namespace SyreDex;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SyreDex.Communication;

/// <summary>
/// PELVANIX Maintenance Operations: sends Reset or Restore default configuration to one chosen
/// connected device, and shows whether the command went out.
/// </summary>
public class frmMaintenance : ShadedForm
{
    private System.ComponentModel.IContainer components;

    // --- Controls ---
    private System.Windows.Forms.Label deviceLabel;
    private System.Windows.Forms.ComboBox deviceComboBox;
    private System.Windows.Forms.Button ResetButton;
    private System.Windows.Forms.Button DefaultCfgButton;
    private System.Windows.Forms.Button CloseMaintenanceButton;
    private System.Windows.Forms.Label statusLabel;

    // --- Constructor ---
    public frmMaintenance(List<Parallel4212Device> devices)
    {
        InitializeComponent();
        deviceComboBox.Items.AddRange(devices.ToArray());
        if (deviceComboBox.Items.Count > 0)
        {
            deviceComboBox.SelectedIndex = 0;
        }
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
        deviceLabel = new System.Windows.Forms.Label();
        deviceComboBox = new System.Windows.Forms.ComboBox();
        ResetButton = new System.Windows.Forms.Button();
        DefaultCfgButton = new System.Windows.Forms.Button();
        CloseMaintenanceButton = new System.Windows.Forms.Button();
        statusLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();

        // === deviceLabel ===
        this.deviceLabel.AutoSize = true;
        this.deviceLabel.BackColor = Color.Transparent;
        this.deviceLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deviceLabel.Location = new System.Drawing.Point(12, 20);
        this.deviceLabel.Name = "deviceLabel";
        this.deviceLabel.Size = new System.Drawing.Size(100, 14);
        this.deviceLabel.TabIndex = 0;
        this.deviceLabel.Text = "PELVANIX device:";

        // === deviceComboBox ===
        this.deviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.deviceComboBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deviceComboBox.Location = new System.Drawing.Point(118, 17);
        this.deviceComboBox.Name = "deviceComboBox";
        this.deviceComboBox.Size = new System.Drawing.Size(233, 22);
        this.deviceComboBox.TabIndex = 1;

        // === ResetButton ===
        this.ResetButton.Location = new System.Drawing.Point(12, 54);
        this.ResetButton.Name = "ResetButton";
        this.ResetButton.Size = new System.Drawing.Size(100, 23);
        this.ResetButton.TabIndex = 2;
        this.ResetButton.Text = "Reset";
        this.ResetButton.UseVisualStyleBackColor = true;
        this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);

        // === DefaultCfgButton ===
        this.DefaultCfgButton.Location = new System.Drawing.Point(118, 54);
        this.DefaultCfgButton.Name = "DefaultCfgButton";
        this.DefaultCfgButton.Size = new System.Drawing.Size(233, 23);
        this.DefaultCfgButton.TabIndex = 3;
        this.DefaultCfgButton.Text = "Restore Default Configuration";
        this.DefaultCfgButton.UseVisualStyleBackColor = true;
        this.DefaultCfgButton.Click += new System.EventHandler(this.DefaultCfgButton_Click);

        // === statusLabel ===
        this.statusLabel.BackColor = Color.Transparent;
        this.statusLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.statusLabel.Location = new System.Drawing.Point(12, 88);
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Size = new System.Drawing.Size(339, 32);
        this.statusLabel.TabIndex = 4;

        // === CloseMaintenanceButton ===
        this.CloseMaintenanceButton.Anchor = AnchorStyles.Bottom;
        this.CloseMaintenanceButton.DialogResult = DialogResult.Cancel;
        this.CloseMaintenanceButton.Location = new System.Drawing.Point(148, 128);
        this.CloseMaintenanceButton.Name = "CloseMaintenanceButton";
        this.CloseMaintenanceButton.Size = new System.Drawing.Size(67, 23);
        this.CloseMaintenanceButton.TabIndex = 5;
        this.CloseMaintenanceButton.Text = "Close";
        this.CloseMaintenanceButton.UseVisualStyleBackColor = true;

        // === Form: frmMaintenance ===
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.CloseMaintenanceButton;
        this.ClientSize = new System.Drawing.Size(363, 163);
        this.ControlBox = false;
        this.Controls.Add(this.deviceLabel);
        this.Controls.Add(this.deviceComboBox);
        this.Controls.Add(this.ResetButton);
        this.Controls.Add(this.DefaultCfgButton);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.CloseMaintenanceButton);
        this.Name = "frmMaintenance";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "PELVANIX Maintenance Operations";

        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void ResetButton_Click(object sender, System.EventArgs e)
    {
        SendDeviceCommand(GPIControlProtocol.DeviceCommand.RESET, "Reset");
    }

    private void DefaultCfgButton_Click(object sender, System.EventArgs e)
    {
        SendDeviceCommand(GPIControlProtocol.DeviceCommand.SET_DEFAULT_CFG, "Restore default configuration");
    }

    // Sends the command to the chosen device as a device configuration update, as the upload does
    private void SendDeviceCommand(GPIControlProtocol.DeviceCommand command, string commandName)
    {
        Parallel4212Device device = deviceComboBox.SelectedItem as Parallel4212Device;
        if (device == null)
        {
            statusLabel.Text = "Choose a PELVANIX device.";
            return;
        }

        GPIControlProtocol.DeviceConfigurationCmd[] buffer_cmd = { new GPIControlProtocol.DeviceConfigurationCmd(
                            GPIControlProtocol.DeviceCfgInclusionBitmapTypes.DEVICE_COMMAND,
                            command) };
        if (device.Send(GPIControlMessages.DeviceConfigurationUpdate(buffer_cmd)))
        {
            statusLabel.Text = commandName + " sent to " + device + ".";
        }
        else
        {
            statusLabel.Text = commandName + " could not be sent to " + device + ".";
            MessageBox.Show(this, commandName + " could not be sent to " + device + ": the device is not connected.",
                Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
