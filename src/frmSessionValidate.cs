/*
 * Shows a borderless progress dialog while a session is validated, and lists any validation errors
 * once the check ends. The public setters can be called from any thread: each one checks
 * InvokeRequired and, when needed, posts itself back to the UI thread with BeginInvoke, then
 * stores the value and repaints. When the dialog is shown it turns off CellContentValidate on
 * every grid returned by frmMain.GetGridViewList and clears their selection, and on closing it
 * gives each grid its saved flag back. Selecting an error row asks the main form to navigate to
 * that entry. The title bar is painted by hand, and pressing and dragging on it moves the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    public partial class frmSessionValidate : Form
    {
        /// <summary>
        /// The collapsed height cuts the form off below the buttons (y 101 to 123), so the error
        /// grid at y 149 is hidden. The expanded height equals the designer's client height, which
        /// brings the grid into view.
        /// </summary>
        private const int COLLAPSED_FORM_HEIGHT = 136;
        private const int EXPANDED_FORM_HEIGHT = 376;
        private Font titleFont;
        private Font statusFont;
        private SolidBrush titleBrush;
        private SolidBrush fontBrush;
        private Pen boundary;
        private Pen titleBoundary;
        private System.Drawing.Drawing2D.LinearGradientBrush highlightBrush;
        private Rectangle titleRect;
        private Rectangle highlightTitleRect;
        private Rectangle dialogRect;
        private System.Drawing.Drawing2D.LinearGradientBrush backgroundBrush;
        /// <summary>
        /// Drawn by the Paint handler above the progress bar, and alternateMsg below it; both are
        /// changed only through their setters, which repaint.
        /// </summary>
        private String statusMsg = "";
        private String alternateMsg = "";
        /// <summary>
        /// The last result given to PopulateErrorGrid, kept so that a selected row can be mapped
        /// back to its entry for navigation.
        /// </summary>
        private ValidationResult _result = null;
        /// <summary>
        /// The cursor's distance from the form's top-left corner at the moment the title bar is
        /// pressed, used while dragging.
        /// </summary>
        private Point offsetFromTopLeft;
        private bool mouseDownOnTitleBar = false;
        private bool formIsOpen = false;
        private bool errorFormExpanded = false;
        // Each grid's CellContentValidate when the dialog was shown, given back on close
        private Dictionary<DynamicTableGridView, bool> savedCellContentValidate = new Dictionary<DynamicTableGridView, bool>();
        public TableType currentTableType;
        public frmSessionValidate()
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            InitializeComponent();
            // The dialog starts collapsed; the details button toggles between the two heights.
            this.Height = frmSessionValidate.COLLAPSED_FORM_HEIGHT;

            titleFont = new Font("Arial", 12, FontStyle.Regular);
            statusFont = new Font("Verdana", 9, FontStyle.Regular);
            boundary = new Pen(Color.DimGray);
            titleBoundary = new Pen(Color.DimGray);
            titleBrush = new SolidBrush(Color.LightSteelBlue);
            fontBrush = new SolidBrush(Color.Black);
        }
        private void frmSessionValidate_Paint(object sender, PaintEventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            // Nothing is drawn when the clip area is empty.
            if (!e.ClipRectangle.IsEmpty)
            {
                // Draw the dialog background, boundary, and title bar
                dialogRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                // The brushes of the previous paint are released as they are replaced.
                backgroundBrush?.Dispose();
                backgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(dialogRect, Color.Gainsboro, Color.GhostWhite,
                    System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(backgroundBrush, dialogRect);

                // titleRect is also the hit area for dragging in MouseDown, so it must be set by a
                // paint before a drag can begin.
                titleRect = new Rectangle(0, 0, dialogRect.Width, 30);
                e.Graphics.FillRectangle(titleBrush, titleRect);

                highlightBrush?.Dispose();
                // The gradient runs from semi-transparent white to transparent over the 30-pixel
                // title, but it only fills the top 20 pixels, which gives the bar a glossy upper
                // band.
                highlightBrush = new System.Drawing.Drawing2D.LinearGradientBrush(titleRect, Color.FromArgb(175, 255, 255, 255), Color.Transparent,
                    System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                highlightTitleRect = new Rectangle(0, 0, dialogRect.Width, 20);
                e.Graphics.FillRectangle(highlightBrush, highlightTitleRect);

                e.Graphics.DrawRectangle(titleBoundary, titleRect.X, titleRect.Y, titleRect.Width, titleRect.Height - 1);
                e.Graphics.DrawRectangle(boundary, dialogRect);

                e.Graphics.DrawString("Validating Session...", titleFont, fontBrush, 5, 7);
                // With the bar at y 81 and 14 high, the status text sits at y 46 and the alternate
                // text at y 103.
                e.Graphics.DrawString(statusMsg, statusFont, fontBrush, progressBar.Location.X, progressBar.Location.Y - 35);
                e.Graphics.DrawString(alternateMsg, statusFont, fontBrush, progressBar.Location.X, progressBar.Location.Y + progressBar.Height + 8);
            }
        }
        private delegate void SetValidationSectionDelegate(ValidationSection vs);
        public void SetValidationSection(ValidationSection vs)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            // On a worker thread, BeginInvoke queues the call and returns at once, so the text
            // changes later on the UI thread. A section with no case here leaves the previous text
            // unchanged.
            if (!InvokeRequired)
            {
                switch(vs)
                {
                    case ValidationSection.NONE:
                        statusMsg = "";
                        break;
                    case ValidationSection.TSI_SYSTEMS:
                        statusMsg = "TSI1000 Systems";
                        break;
                    case ValidationSection.PELVANIX_DEVICES:
                        statusMsg = "PELVANIX Devices";
                        break;
                    case ValidationSection.GPI_INPUT_CONFIGURATION:
                        statusMsg = "GPI Input Configuration";
                        break;
                    case ValidationSection.GPI_OUTPUT_CONFIGURATION:
                        statusMsg = "GPI Output Configuration";
                        break;
                    case ValidationSection.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION:
                        statusMsg = "GPI Output Control Expression Configuration";
                        break;
                }
                Invalidate();
            }
            else
                BeginInvoke(new SetValidationSectionDelegate(SetValidationSection), new object[] { vs });
        }
        private delegate void SetAlternateTextDelegate(String m);
        public void SetAlternateText(String textString)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            if (!InvokeRequired)
            {
                alternateMsg = textString;
                Invalidate();
            }
            else
                BeginInvoke(new SetAlternateTextDelegate(SetAlternateText), new object[] { textString });
        }
        private delegate void SetProgressDelegate(int progress);
        public void SetProgress(int progress)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            if (!InvokeRequired)
            {
                // With the designer's default range, ProgressBar.Value throws
                // ArgumentOutOfRangeException for any value outside 0 to 100.
                progressBar.Value = progress;
                Invalidate();
            }
            else
                BeginInvoke(new SetProgressDelegate(SetProgress), new object[] { progress });
        }
        private delegate void ShowDetailsButtonDelegate(bool show);
        public void ShowDetailsButton(bool show)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            if (!InvokeRequired)
            {
                // The details and OK buttons are shown or hidden together.
                showErrorDetailsButton.Visible = OKButton.Visible = show;
            }
            else
                BeginInvoke(new ShowDetailsButtonDelegate(ShowDetailsButton), new object[] { show });
        }
        private void frmSessionValidate_Shown(object sender, EventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            formIsOpen = true;
            // Each grid's current flag is recorded before it is switched off. The current cell and
            // the group selection are cleared so that no grid keeps a selection while validation
            // runs.
            foreach (DynamicTableGridView d in frmMain.GetGridViewList())
            {
                savedCellContentValidate[d] = d.CellContentValidate;
                d.CellContentValidate = false;
                d.CurrentCell = null;
                d.selectedCellGroupStart = d.selectedCellGroupEnd = null;
            }
        }
        private void frmSessionValidate_FormClosing(object sender, FormClosingEventArgs e)
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        {
            formIsOpen = false;
            // Only the validation flag is touched on close; each grid gets back its value from Shown.
            foreach (DynamicTableGridView d in frmMain.GetGridViewList())
            {
                // A grid that was not in the list when the dialog was shown has no saved entry, so
                // its flag is left as it is.
                if (savedCellContentValidate.ContainsKey(d))
                {
                    d.CellContentValidate = savedCellContentValidate[d];
                }
            }
        }
        public bool IsFormOpen()
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            return formIsOpen;
        }
        private void showErrorDetailsButton_Click(object sender, EventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            // Toggles between the expanded and collapsed states and swaps the button caption to
            // match.
            if (!errorFormExpanded)
            {
                showErrorDetailsButton.Text = "&Hide Details";
                this.Height = frmSessionValidate.EXPANDED_FORM_HEIGHT;
                errorFormExpanded = true;
            }
            else
            {
                showErrorDetailsButton.Text = "&Show Details";
                this.Height = frmSessionValidate.COLLAPSED_FORM_HEIGHT;
                errorFormExpanded = false;
            }
            this.Invalidate();
        }
        private delegate void PopulateErrorGridHandler(ValidationResult result);
        public void PopulateErrorGrid(ValidationResult result)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            if (!InvokeRequired)
            {
                _result = result;
                // Setting RowCount to zero removes the rows of any earlier result before the new
                // entries are added.
                errorGridView.RowCount = 0;
                foreach (ValidationResult.ErrorEntry entry in result.GetErrorList())
                {
                    errorGridView.Rows.Add();
                    // Page, row and column are stored zero-based and shown one-based; for example,
                    // an entry with page 0, row 4 and column 2 is shown as 1, 5, 3.
                    errorGridView[ErrPageColumn.Index, errorGridView.Rows.Count - 1].Value = entry._errPage + 1;
                    errorGridView[ErrRowColumn.Index, errorGridView.Rows.Count - 1].Value = entry._errRowIdx + 1;
                    errorGridView[ErrColColumn.Index, errorGridView.Rows.Count - 1].Value = entry._errColIdx + 1;
                    errorGridView[ErrTextColumn.Index, errorGridView.Rows.Count - 1].Value = entry._reason;
                }
                // Clears the current cell so that the grid does not start with an entry marked as
                // current.
                errorGridView.CurrentCell = null;
            }
            else
            {
                BeginInvoke(new PopulateErrorGridHandler(PopulateErrorGrid), new object[] { result } );
            }
        }
        private void errorGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
        }
        private void errorGridView_SelectionChanged(object sender, EventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            // Rows are added in the order of GetErrorList, so the selected row's index is also the
            // entry's position in that list. Because multi-select is off and whole rows are
            // selected, SelectedRows[0] is the only selected row.
            if (_result != null && errorGridView.SelectedRows.Count > 0)
            {
                frmMain.mainFormControl.SessionValidationNavigate(_result, errorGridView.SelectedRows[0].Index);
            }
        }
        private void OKButton_Click(object sender, EventArgs e)
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            // Closing through this button reports Cancel, while CrossThreadSafeClose reports OK,
            // so the caller of ShowDialog can tell the two apart.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        public void CrossThreadSafeClose()
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        {
            if (!InvokeRequired)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
                BeginInvoke(new MethodInvoker(CrossThreadSafeClose));
        }
        private void frmSessionValidate_MouseMove(object sender, MouseEventArgs e)
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        {
            if (e.Button == MouseButtons.Left && mouseDownOnTitleBar)
            {
                // Subtracting the stored offset keeps the grab point under the cursor. For
                // example, pressing at client (50,10) with the form at (300,200) stores an offset
                // of (50,10), and moving the cursor to screen (400,260) puts the form at
                // (350,250).
                Point p = this.PointToScreen(new Point(e.X, e.Y));
                Left = p.X - offsetFromTopLeft.X;
                Top = p.Y - offsetFromTopLeft.Y;
                Invalidate();
            }
        }
        private void frmSessionValidate_MouseDown(object sender, MouseEventArgs e)
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        {
            if (e.Button == MouseButtons.Left && !mouseDownOnTitleBar)
            {
                Point p = this.PointToScreen(new Point(e.X, e.Y));
                // titleRect is in client coordinates, so the client point e.X, e.Y is tested,
                // while the screen point p is used only to compute the offset.
                if (titleRect.Contains(new Point(e.X, e.Y)))
                {
                    offsetFromTopLeft = new Point(p.X - this.Left, p.Y - this.Top);
                    mouseDownOnTitleBar = true;
                }
            }
        }
        private void frmSessionValidate_MouseUp(object sender, MouseEventArgs e)
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button ends any drag, so a later move without a new press on
                // the title bar does not move the form.
                mouseDownOnTitleBar = false;
            }
        }
    }
}
