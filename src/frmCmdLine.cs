/*
 * A borderless modal dialog for entering a command line. Each keystroke re-parses the text through
 * a CmdProc, tints the box green or pink, and stores the parsed result and error text. The Paint
 * handler draws a custom title bar, the status line and the error line. Mouse handlers drag the
 * window by that title bar. A caller sets the initial text with SetCurrentCommand, shows the
 * dialog, then reads DialogResult and commandResult.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace SyreDex {
    public class frmCmdLine : Form {

        private SyreDex.CommandProcessor.CmdProc cmdproc;
        private Boolean parseStatus;
        /// <summary>
        /// Filled by ParseCommand on every text change and read by the caller after the dialog
        /// closes. It is null until the first parse, and again after Return on an empty box.
        /// </summary>
        public string[] commandResult;

        private string errMsg = "";
        private string statusMsg = "";
        private Font titleFont;
        private Font statusFont;
        private Font errFont;

        private SolidBrush titleBrush;
        private SolidBrush fontBrush;
        private Pen boundary;
        private Pen titleBoundary;
        private LinearGradientBrush highlightBrush;
        private Rectangle titleRect;
        private Rectangle highlightTitleRect;
        private Rectangle dialogRect;
        private LinearGradientBrush backgroundBrush;

        /// <summary>
        /// Cursor position relative to the window's top-left corner, in screen pixels, captured
        /// when a title-bar drag starts so the window keeps that offset while it moves.
        /// </summary>
        private Point offsetFromTopLeft;
        private Boolean mouseDownOnTitleBar;

        public frmCmdLine() {
            InitializeComponent();

            titleFont = new Font("Arial", 12, FontStyle.Regular);
            statusFont = new Font("Verdana", 9, FontStyle.Regular);
            errFont = new Font("Verdana", 8, FontStyle.Bold);
            
            // Outlining, sizes and colors
            boundary = new Pen(Color.DimGray);
            titleBoundary = new Pen(Color.DimGray);
            titleBrush = new SolidBrush(Color.LightSteelBlue);
            fontBrush = new SolidBrush(Color.Black);

            cmdproc = new CommandProcessor.CmdProc();

            commandResult = null;
            statusMsg = "Enter command line below:";
            errMsg = "";

        }


        /* Set Current Command
         * Sets the initial command passed from the parent
         * to this form.
         * 
         * Inputs:
         * 
         * cmd - string - command to set as text in textbox
         * 
         * Outputs:
         * Sets the cmdBox text to cmd.
         */
        public void SetCurrentCommand(string cmd) {
            cmdBox.Text = cmd;
        }

        /// <summary>
        /// Return and Escape both close the dialog. Only Return on empty text clears commandResult,
        /// so pressing OK on an empty box returns whatever the last parse stored.
        /// </summary>
        private void cmdBox_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                DialogResult = DialogResult.Cancel;
                this.Close();
            } else if (e.KeyCode == Keys.Return) {
                // Test to see if empty command === no command
                if (cmdBox.Text == "") {
                    // Enter blank command so result is null
                    commandResult = null;
                }
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void OKCmdButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelCmdButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmCmdLine_Activated(object sender, EventArgs e) {
            // Set focus to input box to accept commands
            cmdBox.Focus();
        }

        /// <summary>
        /// Parses on every edit, so the colour and error line always reflect the current text.
        /// Invalidate is needed because errMsg is drawn by the Paint handler, not by a control.
        /// </summary>
        private void cmdBox_TextChanged(object sender, EventArgs e) {
            string cmdMessage = "";

            parseStatus = cmdproc.ParseCommand(cmdBox.Text, ref commandResult, ref cmdMessage);

            if (parseStatus == true) {
                cmdBox.BackColor = Color.PaleGreen;
                errMsg = "";
            } else {
                cmdBox.BackColor = Color.MistyRose;
                errMsg = cmdMessage;
            }
            this.Invalidate();
        }

        private void frmCmdLine_Paint(object sender, PaintEventArgs e) {

            if (!e.ClipRectangle.IsEmpty) {

                // Draw dialog area boundry
                dialogRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

                // The brushes of the previous paint are released as they are replaced.
                backgroundBrush?.Dispose();
                backgroundBrush = new LinearGradientBrush(dialogRect, Color.Gainsboro, Color.GhostWhite, LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(backgroundBrush, dialogRect);

                // Draw Title String
                titleRect = new Rectangle(0, 0, dialogRect.Width, 30);
                e.Graphics.FillRectangle(titleBrush, titleRect);

                // Inner title glow
                highlightBrush?.Dispose();
                // The gradient spans the full 30-pixel bar but fills only the top 20 pixels. The
                // white fades from alpha 175 toward transparent but stops about two thirds of the
                // way.
                highlightBrush = new LinearGradientBrush(
                    titleRect,
                    Color.FromArgb(175, 255, 255, 255),
                    Color.Transparent,
                    LinearGradientMode.Vertical);

                highlightTitleRect = new Rectangle(0, 0, dialogRect.Width, 20);
                e.Graphics.FillRectangle(highlightBrush, highlightTitleRect);

                // Outlines
                e.Graphics.DrawRectangle(titleBoundary, titleRect.X, titleRect.Y, titleRect.Width, titleRect.Height - 1);
                e.Graphics.DrawRectangle(boundary, dialogRect);

                // Title text
                e.Graphics.DrawString(this.Text, titleFont, fontBrush, 5, 7);

                // Error status message draw
                e.Graphics.DrawString(this.statusMsg, statusFont, fontBrush, cmdBox.Location.X, cmdBox.Location.Y - 35);
                e.Graphics.DrawString(this.errMsg, errFont, fontBrush, cmdBox.Location.X, cmdBox.Location.Y + cmdBox.Height + 8);
            }
        }

        private void frmCmdLine_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                mouseDownOnTitleBar = false;
            }
        }

        private void frmCmdLine_MouseDown(object sender, MouseEventArgs e) {
            if ((e.Button == MouseButtons.Left) && (!mouseDownOnTitleBar)) {


                // Screen coordinates are used because the window itself moves during a drag, so
                // client coordinates would shift under the cursor.
                Point screenCoord = PointToScreen(new Point(e.X, e.Y));
                // The hit test uses client coordinates; with no border, the client origin is the
                // window's corner.
                if (titleRect.Contains(new Point(e.X, e.Y))) {
                    offsetFromTopLeft = new Point(screenCoord.X - this.Left, screenCoord.Y - this.Top);
                    mouseDownOnTitleBar = true;
                }
            }
        }

        private void frmCmdLine_MouseMove(object sender, MouseEventArgs e) {
            if ((e.Button == MouseButtons.Left) && (mouseDownOnTitleBar)) {
                Point screenCoord = PointToScreen(new Point(e.X, e.Y));
                // Subtracting the stored offset keeps the grabbed point of the title bar under the
                // cursor.
                this.Left = screenCoord.X - offsetFromTopLeft.X;
                this.Top = screenCoord.Y - offsetFromTopLeft.Y;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing) {
                // The two gradient brushes stay null if the form was never painted, hence the
                // null-conditional call.
                foreach (IDisposable drawingObject in new IDisposable[] { titleFont, statusFont, errFont, boundary, titleBoundary, titleBrush, fontBrush, highlightBrush, backgroundBrush }) {
                    drawingObject?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.CancelCmdButton = new Button();
            this.OKCmdButton = new Button();
            this.cmdBox = new TextBox();
            this.SuspendLayout();
            // 
            // CancelCmdButton
            // 
            this.CancelCmdButton.Location = new Point(343, 134);
            this.CancelCmdButton.Name = "CancelCmdButton";
            this.CancelCmdButton.Size = new Size(73, 23);
            this.CancelCmdButton.TabIndex = 2;
            this.CancelCmdButton.Text = "Cancel";
            this.CancelCmdButton.UseVisualStyleBackColor = true;
            this.CancelCmdButton.Click += new EventHandler(this.CancelCmdButton_Click);
            // 
            // OKCmdButton
            // 
            this.OKCmdButton.Location = new Point(264, 134);
            this.OKCmdButton.Name = "OKCmdButton";
            this.OKCmdButton.Size = new Size(73, 23);
            this.OKCmdButton.TabIndex = 1;
            this.OKCmdButton.Text = "OK";
            this.OKCmdButton.UseVisualStyleBackColor = true;
            this.OKCmdButton.Click += new EventHandler(this.OKCmdButton_Click);
            // 
            // cmdBox
            // 
            this.cmdBox.BackColor = SystemColors.Window;
            this.cmdBox.Location = new Point(12, 77);
            this.cmdBox.Name = "cmdBox";
            this.cmdBox.Size = new Size(404, 20);
            this.cmdBox.TabIndex = 0;
            this.cmdBox.TextChanged += new EventHandler(this.cmdBox_TextChanged);
            this.cmdBox.KeyDown += new KeyEventHandler(this.cmdBox_KeyDown);
            // 
            // frmCmdLine
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(428, 169);
            this.Controls.Add(this.CancelCmdButton);
            this.Controls.Add(this.cmdBox);
            this.Controls.Add(this.OKCmdButton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCmdLine";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Command Window";
            this.MouseUp += new MouseEventHandler(this.frmCmdLine_MouseUp);
            this.Paint += new PaintEventHandler(this.frmCmdLine_Paint);
            this.Activated += new EventHandler(this.frmCmdLine_Activated);
            this.MouseDown += new MouseEventHandler(this.frmCmdLine_MouseDown);
            this.MouseMove += new MouseEventHandler(this.frmCmdLine_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private TextBox cmdBox;
        private Button CancelCmdButton;
        private Button OKCmdButton;

    }
}
