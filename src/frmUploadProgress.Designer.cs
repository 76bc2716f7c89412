using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyreDex
{
    partial class frmUploadProgress
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private DataGridView uploadDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSINameColumn;
        private DataGridViewProgressColumn ProgressBarColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProgressStateColumn;
        private DataGridViewProgressColumn dataGridViewProgressColumn1;
        private DataGridViewProgressColumn PercentColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayModeColumn;
        private System.Windows.Forms.DataGridViewButtonColumn CancelButtonColumn;
        private Button CloseUploadStatusButton;
        private Button CancelAllUploadButton;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uploadDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewProgressColumn1 = new SyreDex.DataGridViewProgressColumn();
            this.CloseUploadStatusButton = new System.Windows.Forms.Button();
            this.CancelAllUploadButton = new System.Windows.Forms.Button();
            this.TSINameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProgressStateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PercentColumn = new SyreDex.DataGridViewProgressColumn();
            this.displayModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CancelButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uploadDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // uploadDataGridView
            // 
            this.uploadDataGridView.AllowUserToAddRows = false;
            this.uploadDataGridView.AllowUserToDeleteRows = false;
            this.uploadDataGridView.AllowUserToResizeRows = false;
            this.uploadDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uploadDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.uploadDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uploadDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TSINameColumn,
            this.ProgressStateColumn,
            this.PercentColumn,
            this.displayModeColumn,
            this.CancelButtonColumn});
            this.uploadDataGridView.Location = new System.Drawing.Point(12, 45);
            this.uploadDataGridView.MultiSelect = false;
            this.uploadDataGridView.Name = "uploadDataGridView";
            this.uploadDataGridView.ReadOnly = true;
            this.uploadDataGridView.RowHeadersVisible = false;
            this.uploadDataGridView.RowTemplate.Height = 18;
            this.uploadDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.uploadDataGridView.Size = new System.Drawing.Size(576, 138);
            this.uploadDataGridView.TabIndex = 0;
            this.uploadDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.uploadDataGridView_CellContentClick);
            // 
            // dataGridViewProgressColumn1
            // 
            this.dataGridViewProgressColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewProgressColumn1.HeaderText = "Percent Completed";
            this.dataGridViewProgressColumn1.Name = "dataGridViewProgressColumn1";
            this.dataGridViewProgressColumn1.Width = 200;
            // 
            // CloseUploadStatusButton
            // 
            this.CloseUploadStatusButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CloseUploadStatusButton.Enabled = false;
            this.CloseUploadStatusButton.Location = new System.Drawing.Point(261, 228);
            this.CloseUploadStatusButton.Name = "CloseUploadStatusButton";
            this.CloseUploadStatusButton.Size = new System.Drawing.Size(75, 22);
            this.CloseUploadStatusButton.TabIndex = 1;
            this.CloseUploadStatusButton.Text = "Close";
            this.CloseUploadStatusButton.UseVisualStyleBackColor = true;
            this.CloseUploadStatusButton.Click += new System.EventHandler(this.CloseUploadStatusButton_Click);
            // 
            // CancelAllUploadButton
            // 
            this.CancelAllUploadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CancelAllUploadButton.Location = new System.Drawing.Point(12, 189);
            this.CancelAllUploadButton.Name = "CancelAllUploadButton";
            this.CancelAllUploadButton.Size = new System.Drawing.Size(91, 22);
            this.CancelAllUploadButton.TabIndex = 2;
            this.CancelAllUploadButton.Text = "Cancel All";
            this.CancelAllUploadButton.UseVisualStyleBackColor = true;
            this.CancelAllUploadButton.Click += new System.EventHandler(this.CancelAllUploadButton_Click);
            // 
            // TSINameColumn
            // 
            this.TSINameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TSINameColumn.HeaderText = "Device";
            this.TSINameColumn.Name = "TSINameColumn";
            this.TSINameColumn.ReadOnly = true;
            this.TSINameColumn.Width = 120;
            // 
            // ProgressStateColumn
            // 
            this.ProgressStateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ProgressStateColumn.HeaderText = "Progress State";
            this.ProgressStateColumn.Name = "ProgressStateColumn";
            this.ProgressStateColumn.ReadOnly = true;
            this.ProgressStateColumn.Width = 200;
            // 
            // PercentColumn
            // 
            this.PercentColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PercentColumn.HeaderText = "Percent Completed";
            this.PercentColumn.Name = "PercentColumn";
            this.PercentColumn.ReadOnly = true;
            // 
            // displayModeColumn
            // 
            this.displayModeColumn.HeaderText = "Display Mode";
            this.displayModeColumn.Name = "displayModeColumn";
            this.displayModeColumn.ReadOnly = true;
            this.displayModeColumn.Visible = false;
            // 
            // CancelButtonColumn
            // 
            this.CancelButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CancelButtonColumn.HeaderText = "";
            this.CancelButtonColumn.Name = "CancelButtonColumn";
            this.CancelButtonColumn.ReadOnly = true;
            this.CancelButtonColumn.Text = "Cancel";
            this.CancelButtonColumn.UseColumnTextForButtonValue = true;
            this.CancelButtonColumn.Width = 75;
            // 
            // frmUploadProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 262);
            this.ControlBox = false;
            this.Controls.Add(this.CancelAllUploadButton);
            this.Controls.Add(this.CloseUploadStatusButton);
            this.Controls.Add(this.uploadDataGridView);
            this.Name = "frmUploadProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration Upload Status";
            this.Shown += new System.EventHandler(this.frmUploadProgress_Shown);
            this.Controls.SetChildIndex(this.uploadDataGridView, 0);
            this.Controls.SetChildIndex(this.CloseUploadStatusButton, 0);
            this.Controls.SetChildIndex(this.CancelAllUploadButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uploadDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
