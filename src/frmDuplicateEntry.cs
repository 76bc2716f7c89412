/*
 * A modal dialog shows an existing entry and an incoming one side by side and records what to do
 * with the incoming one. The caller fills it with SetDuplicateDescriptionText and
 * PopulateEntryInfo, shows it, then reads DuplicateDialogResult, ApplyReplaceToAll, ApplySkipToAll
 * and ApplyToCurrentTable. Every button goes through Answer, which sets the result and both "to
 * all" flags together and closes the form. One instance can be shown many times, so the flags hold
 * the last answer until the next one or until the caller clears them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Asks what to do with an entry whose key is already in a table: replace it, skip it, the
    /// same for all further duplicates (of this table only, when so chosen), or cancel.
    /// </summary>
    public class frmDuplicateEntry : Form
    {
        private Label descriptionLabel;
        private TextBox existingInfoBox;
        private TextBox newInfoBox;
        private Label existingLabel;
        private Label newLabel;
        private CheckBox currentTableCheckBox;
        private Button replaceButton;
        private Button replaceAllButton;
        private Button skipButton;
        private Button skipAllButton;
        private Button cancelButton;

        /// <summary>
        /// CANCEL until a button has been pressed; after that it holds the last button's answer.
        /// </summary>
        private DuplicateDialogResultTypes _result = DuplicateDialogResultTypes.CANCEL;

        /// <summary>
        /// Set and cleared only by Answer or by the caller, so a caller can skip the dialog for
        /// later duplicates while either one is true.
        /// </summary>
        public bool ApplyReplaceToAll;
        public bool ApplySkipToAll;
        // The table that the dialog was last shown for
        public object LastTable;

        public frmDuplicateEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enter acts as Replace through AcceptButton, and Esc as Cancel through CancelButton,
        /// whose click handler also goes through Answer.
        /// </summary>
        private void InitializeComponent()
        {
            descriptionLabel = new Label();
            existingLabel = new Label();
            newLabel = new Label();
            existingInfoBox = new TextBox();
            newInfoBox = new TextBox();
            currentTableCheckBox = new CheckBox();
            replaceButton = new Button();
            replaceAllButton = new Button();
            skipButton = new Button();
            skipAllButton = new Button();
            cancelButton = new Button();
            this.SuspendLayout();

            descriptionLabel.Location = new Point(12, 9);
            descriptionLabel.Size = new Size(466, 32);

            existingLabel.Location = new Point(12, 44);
            existingLabel.Size = new Size(228, 16);
            existingLabel.Text = "Existing entry:";

            newLabel.Location = new Point(250, 44);
            newLabel.Size = new Size(228, 16);
            newLabel.Text = "New entry:";

            existingInfoBox.Location = new Point(12, 62);
            existingInfoBox.Size = new Size(228, 120);
            existingInfoBox.Multiline = true;
            existingInfoBox.ReadOnly = true;
            existingInfoBox.ScrollBars = ScrollBars.Vertical;

            newInfoBox.Location = new Point(250, 62);
            newInfoBox.Size = new Size(228, 120);
            newInfoBox.Multiline = true;
            newInfoBox.ReadOnly = true;
            newInfoBox.ScrollBars = ScrollBars.Vertical;

            currentTableCheckBox.Location = new Point(12, 190);
            currentTableCheckBox.Size = new Size(466, 20);
            currentTableCheckBox.Text = "Apply \"to all\" to this table only";

            replaceButton.Location = new Point(12, 218);
            replaceButton.Size = new Size(86, 23);
            replaceButton.Text = "&Replace";
            replaceButton.Click += new EventHandler(replaceButton_Click);

            replaceAllButton.Location = new Point(104, 218);
            replaceAllButton.Size = new Size(86, 23);
            replaceAllButton.Text = "Replace &All";
            replaceAllButton.Click += new EventHandler(replaceAllButton_Click);

            skipButton.Location = new Point(196, 218);
            skipButton.Size = new Size(86, 23);
            skipButton.Text = "&Skip";
            skipButton.Click += new EventHandler(skipButton_Click);

            skipAllButton.Location = new Point(288, 218);
            skipAllButton.Size = new Size(86, 23);
            skipAllButton.Text = "S&kip All";
            skipAllButton.Click += new EventHandler(skipAllButton_Click);

            cancelButton.Location = new Point(392, 218);
            cancelButton.Size = new Size(86, 23);
            cancelButton.Text = "Cancel";
            cancelButton.Click += new EventHandler(cancelButton_Click);

            this.AcceptButton = replaceButton;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(490, 253);
            this.Controls.AddRange(new Control[] { descriptionLabel, existingLabel, newLabel, existingInfoBox, newInfoBox,
                currentTableCheckBox, replaceButton, replaceAllButton, skipButton, skipAllButton, cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Duplicate Entry";
            this.ResumeLayout(false);
        }

        public DuplicateDialogResultTypes DuplicateDialogResult
        {
            get { return _result; }
        }

        public bool ApplyToCurrentTable
        {
            get { return currentTableCheckBox.Checked; }
            // The caller can preset the check box before showing the dialog; its state is read
            // back unchanged after the dialog closes.
            set { currentTableCheckBox.Checked = value; }
        }

        public void SetDuplicateDescriptionText(string tableDescription, string entryName)
        {
            // For example, entryName CAM1 and tableDescription the TSI systems give: An entry
            // "CAM1" already exists in the TSI systems.
            descriptionLabel.Text = "An entry \"" + entryName + "\" already exists in " + tableDescription + ".";
        }

        // Each info text has one field a line
        public void PopulateEntryInfo(string existingInfo, string newInfo)
        {
            // A multiline TextBox breaks lines only at CR LF on Windows, so each bare \n becomes
            // Environment.NewLine; null shows as an empty box.
            existingInfoBox.Text = (existingInfo ?? "").Replace("\n", Environment.NewLine);
            newInfoBox.Text = (newInfo ?? "").Replace("\n", Environment.NewLine);
        }

        private void Answer(DuplicateDialogResultTypes result)
        {
            _result = result;
            // Both flags are recomputed on every answer, so a plain Replace or Skip after Replace
            // All clears the earlier "to all".
            ApplyReplaceToAll = result == DuplicateDialogResultTypes.REPLACE_ALL;
            ApplySkipToAll = result == DuplicateDialogResultTypes.SKIP_ALL;
            // Only CANCEL maps to DialogResult.Cancel; the four other answers all give OK, so
            // callers must read DuplicateDialogResult to tell them apart.
            this.DialogResult = result == DuplicateDialogResultTypes.CANCEL ? DialogResult.Cancel : DialogResult.OK;
            this.Close();
        }

        private void replaceButton_Click(object sender, EventArgs e)
        {
            Answer(DuplicateDialogResultTypes.REPLACE);
        }

        private void replaceAllButton_Click(object sender, EventArgs e)
        {
            Answer(DuplicateDialogResultTypes.REPLACE_ALL);
        }

        private void skipButton_Click(object sender, EventArgs e)
        {
            Answer(DuplicateDialogResultTypes.SKIP);
        }

        private void skipAllButton_Click(object sender, EventArgs e)
        {
            Answer(DuplicateDialogResultTypes.SKIP_ALL);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Answer(DuplicateDialogResultTypes.CANCEL);
        }
    }
}
