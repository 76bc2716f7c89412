namespace SyreDex {
    partial class frmSessionValidate {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.OKButton = new System.Windows.Forms.Button();
            this.showErrorDetailsButton = new System.Windows.Forms.Button();
            this.errorGridView = new System.Windows.Forms.DataGridView();
            this.ErrPageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrRowColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrColColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errorGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(38, 81);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(402, 14);
            this.progressBar.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(379, 101);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(61, 22);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "&OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Visible = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // showErrorDetailsButton
            // 
            this.showErrorDetailsButton.Location = new System.Drawing.Point(280, 101);
            this.showErrorDetailsButton.Name = "showErrorDetailsButton";
            this.showErrorDetailsButton.Size = new System.Drawing.Size(93, 21);
            this.showErrorDetailsButton.TabIndex = 2;
            this.showErrorDetailsButton.Text = "&Show Details";
            this.showErrorDetailsButton.UseVisualStyleBackColor = true;
            this.showErrorDetailsButton.Visible = false;
            this.showErrorDetailsButton.Click += new System.EventHandler(this.showErrorDetailsButton_Click);
            // 
            // errorGridView
            // 
            this.errorGridView.AllowUserToAddRows = false;
            this.errorGridView.AllowUserToDeleteRows = false;
            this.errorGridView.AllowUserToResizeRows = false;
            this.errorGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.errorGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.errorGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ErrPageColumn,
            this.ErrRowColumn,
            this.ErrColColumn,
            this.ErrTextColumn});
            this.errorGridView.Location = new System.Drawing.Point(12, 149);
            this.errorGridView.MultiSelect = false;
            this.errorGridView.Name = "errorGridView";
            this.errorGridView.ReadOnly = true;
            this.errorGridView.RowHeadersVisible = false;
            this.errorGridView.RowTemplate.Height = 20;
            this.errorGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.errorGridView.Size = new System.Drawing.Size(456, 213);
            this.errorGridView.TabIndex = 3;
            this.errorGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.errorGridView_CellClick);
            this.errorGridView.SelectionChanged += new System.EventHandler(this.errorGridView_SelectionChanged);
            // 
            // ErrPageColumn
            // 
            this.ErrPageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ErrPageColumn.HeaderText = "Page";
            this.ErrPageColumn.Name = "ErrPageColumn";
            this.ErrPageColumn.ReadOnly = true;
            this.ErrPageColumn.Width = 57;
            // 
            // ErrRowColumn
            // 
            this.ErrRowColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ErrRowColumn.HeaderText = "Row";
            this.ErrRowColumn.Name = "ErrRowColumn";
            this.ErrRowColumn.ReadOnly = true;
            this.ErrRowColumn.Width = 54;
            // 
            // ErrColColumn
            // 
            this.ErrColColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ErrColColumn.HeaderText = "Column";
            this.ErrColColumn.Name = "ErrColColumn";
            this.ErrColColumn.ReadOnly = true;
            this.ErrColColumn.Width = 67;
            // 
            // ErrTextColumn
            // 
            this.ErrTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ErrTextColumn.HeaderText = "Description";
            this.ErrTextColumn.Name = "ErrTextColumn";
            this.ErrTextColumn.ReadOnly = true;
            // 
            // frmSessionValidate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 376);
            this.Controls.Add(this.errorGridView);
            this.Controls.Add(this.showErrorDetailsButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.progressBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSessionValidate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmSessionValidate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSessionValidate_FormClosing);
            this.Shown += new System.EventHandler(this.frmSessionValidate_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmSessionValidate_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmSessionValidate_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmSessionValidate_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmSessionValidate_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.errorGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button showErrorDetailsButton;
        private System.Windows.Forms.DataGridView errorGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrPageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrRowColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrColColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrTextColumn;
    }
}
