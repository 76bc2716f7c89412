/*
 * Prompts the user for one line of text in a modal dialog. Each Show overload sets the prompt
 * label and default text, then blocks in ShowDialog. It returns the typed text on OK, or the
 * default otherwise. The OK button, Enter in the text box and the Cancel button each set
 * DialogResult and hide the form, which ends ShowDialog.
 */
namespace SyreDex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class InputBox : Form
    {
        private IContainer components;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox inputContents;
        private System.Windows.Forms.Label commentLabel;

        public InputBox()
        {
            this.InitializeComponent();
        }

        public string Show(string caption, string text, string defaultContents)
        {
            this.Text = caption;
            this.commentLabel.Text = text;
            this.inputContents.Text = defaultContents;
            if (this.ShowDialog() == DialogResult.OK)
            {
                return this.inputContents.Text;
            }
            // Cancel, Escape (through CancelButton) or any other non-OK result returns the default
            // unchanged, so a caller can't tell a cancel from accepting the default.
            return defaultContents;
        }

        public string Show(IWin32Window windowOwner, string caption, string text, string defaultContents)
        {
            this.Text = caption;
            this.commentLabel.Text = text;
            this.inputContents.Text = defaultContents;
            if (this.ShowDialog(windowOwner) == DialogResult.OK)
            {
                return this.inputContents.Text;
            }
            return defaultContents;
        }

        /// <summary>
        /// This overload leaves the caption as it is and widens the form to the auto-sized label
        /// plus 10 pixels; a 450-pixel label on a 414-wide form makes it 460 wide.
        /// </summary>
        public string Show(string text, string defaultContents)
        {
            this.commentLabel.Text = text;
            if (this.commentLabel.Width > (this.Width - 10))
            {
                this.Width = this.commentLabel.Width + 10;
            }
            this.inputContents.Text = defaultContents;
            if (this.ShowDialog() == DialogResult.OK)
            {
                return this.inputContents.Text;
            }
            return defaultContents;
        }

        private void InputBox_Shown(object sender, EventArgs e)
        {
            // Focus is set only once the form is visible, because TabIndex would otherwise start
            // on the OK button.
            this.inputContents.Focus();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void inputContents_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter accepts like OK; every other key is left to the text box.
            if (e.KeyCode == Keys.Return)
            {
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.inputContents = new System.Windows.Forms.TextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Bottom;
            this.OKButton.Location = new Point(117, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(82, 26);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(205, 100);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(82, 26);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // inputContents
            // 
            this.inputContents.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.inputContents.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.inputContents.Location = new Point(12, 55);
            this.inputContents.Name = "inputContents";
            this.inputContents.Size = new Size(384, 22);
            this.inputContents.TabIndex = 2;
            this.inputContents.KeyDown += new KeyEventHandler(this.inputContents_KeyDown);
            // 
            // commentLabel
            // 
            this.commentLabel.AutoSize = true;
            this.commentLabel.Location = new Point(12, 20);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new Size(51, 13);
            this.commentLabel.TabIndex = 3;
            this.commentLabel.Text = "Comment";
            // 
            // InputBox
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(408, 138);
            this.ControlBox = false;
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.inputContents);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.InputBox_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
