/*
 * Dialog that asks how many columns to insert (1 to 8 unless the range is changed) and on which
 * side of the selected column. The position and the allowed range can be set before the form is
 * shown. After OK, the choices are read through GetNumberOfColumns and ColumnInsertPosition. Both
 * values come from fields that the control event handlers update, not from the controls
 * themselves.
 */
namespace SyreDex;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;

public class frmColumnInsert : ShadedForm
{
    private System.ComponentModel.IContainer components;

    private IconStyle _iconStyle;
    /// <summary>
    /// Starts at 1 to match the spinner's initial value and changes only in
    /// numColumns_ValueChanged.
    /// </summary>
    private int _numColumns;
    /// <summary>
    /// Changes only in the radio handlers, so it holds the enum's default value until a radio
    /// button's checked state changes.
    /// </summary>
    private ColumnInsertPosition _currentInsertPos;

    // --- Controls ---
    private System.Windows.Forms.RadioButton leftOption;
    private System.Windows.Forms.RadioButton rightOption;
    private System.Windows.Forms.Button OKInsertButton;
    private System.Windows.Forms.Button CancelInsertButton;
    private System.Windows.Forms.NumericUpDown numColumns;
    private System.Windows.Forms.Label label2;

    // --- Constructor ---
    public frmColumnInsert(IconStyle iconStyle)
    {
        InitializeComponent();
        _iconStyle = iconStyle;
        _numColumns = 1;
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
        leftOption = new System.Windows.Forms.RadioButton();
        rightOption = new System.Windows.Forms.RadioButton();
        OKInsertButton = new System.Windows.Forms.Button();
        CancelInsertButton = new System.Windows.Forms.Button();
        numColumns = new System.Windows.Forms.NumericUpDown();
        label2 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)this.numColumns).BeginInit();
        this.SuspendLayout();

        // === leftOption ===
        this.leftOption.AutoSize = true;
        this.leftOption.BackColor = Color.Transparent;
        this.leftOption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.leftOption.Location = new System.Drawing.Point(70, 72);
        this.leftOption.Name = "leftOption";
        this.leftOption.Size = new System.Drawing.Size(216, 18);
        this.leftOption.TabIndex = 1;
        this.leftOption.TabStop = true;
        this.leftOption.Text = "To the left of the selected column";
        this.leftOption.UseVisualStyleBackColor = false;
        this.leftOption.Visible = false;
        this.leftOption.CheckedChanged += new System.EventHandler(this.leftOption_CheckedChanged);

        // === rightOption ===
        this.rightOption.AutoSize = true;
        this.rightOption.BackColor = Color.Transparent;
        this.rightOption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rightOption.Location = new System.Drawing.Point(70, 91);
        this.rightOption.Name = "rightOption";
        this.rightOption.Size = new System.Drawing.Size(223, 18);
        this.rightOption.TabIndex = 2;
        this.rightOption.TabStop = true;
        this.rightOption.Text = "To the right of the selected column";
        this.rightOption.UseVisualStyleBackColor = false;
        this.rightOption.Visible = false;
        this.rightOption.CheckedChanged += new System.EventHandler(this.rightOption_CheckedChanged);

        // === OKInsertButton ===
        this.OKInsertButton.Anchor = AnchorStyles.Bottom;
        this.OKInsertButton.Location = new System.Drawing.Point(111, 132);
        this.OKInsertButton.Name = "OKInsertButton";
        this.OKInsertButton.Size = new System.Drawing.Size(67, 23);
        this.OKInsertButton.TabIndex = 3;
        this.OKInsertButton.Text = "OK";
        this.OKInsertButton.UseVisualStyleBackColor = true;
        this.OKInsertButton.Click += new System.EventHandler(this.OKInsertButton_Click);

        // === CancelInsertButton ===
        this.CancelInsertButton.Anchor = AnchorStyles.Bottom;
        this.CancelInsertButton.Location = new System.Drawing.Point(184, 132);
        this.CancelInsertButton.Name = "CancelInsertButton";
        this.CancelInsertButton.Size = new System.Drawing.Size(67, 23);
        this.CancelInsertButton.TabIndex = 4;
        this.CancelInsertButton.Text = "Cancel";
        this.CancelInsertButton.UseVisualStyleBackColor = true;
        this.CancelInsertButton.Click += new System.EventHandler(this.CancelInsertButton_Click);

        // === numColumns ===
        this.numColumns.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.numColumns.Location = new System.Drawing.Point(184, 44);
        this.numColumns.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        this.numColumns.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.numColumns.Name = "numColumns";
        this.numColumns.Size = new System.Drawing.Size(36, 22);
        this.numColumns.TabIndex = 24;
        this.numColumns.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numColumns.ValueChanged += new System.EventHandler(this.numColumns_ValueChanged);

        // === label2 ===
        this.label2.AutoSize = true;
        this.label2.BackColor = Color.Transparent;
        this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(12, 46);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(167, 14);
        this.label2.TabIndex = 25;
        this.label2.Text = "Number of columns to insert:";


        // === Form: frmColumnInsert ===
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(363, 167);
        this.ControlBox = false;
        this.Controls.Add(this.label2);
        this.Controls.Add(this.numColumns);
        this.Controls.Add(this.CancelInsertButton);
        this.Controls.Add(this.OKInsertButton);
        this.Controls.Add(this.leftOption);
        this.Controls.Add(this.rightOption);
        this.Name = "frmColumnInsert";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Input Column Insertion";
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmColumnInsert_Paint);

        // === Control Z-Order ===
        this.Controls.SetChildIndex(this.rightOption, 0);
        this.Controls.SetChildIndex(this.leftOption, 0);
        this.Controls.SetChildIndex(this.OKInsertButton, 0);
        this.Controls.SetChildIndex(this.CancelInsertButton, 0);
        this.Controls.SetChildIndex(this.numColumns, 0);
        this.Controls.SetChildIndex(this.label2, 0);

        ((System.ComponentModel.ISupportInitialize)this.numColumns).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }


    /// <summary>
    /// Minimum number of columns allowed in the input table.
    /// </summary>
    public decimal MinimumAllowed
    {
        get
        { return numColumns.Minimum; }
        set
        {
            // A minimum above the current maximum is ignored: with range 1 to 8, setting 10 leaves
            // the minimum at 1, so set MaximumAllowed first to raise both.
            if (value <= MaximumAllowed) // Basic sanity check
            { numColumns.Minimum = value; }
        }
    }

    /// <summary>
    /// Maximum number of columns allowed in the input table.
    /// </summary>
    public decimal MaximumAllowed
    {
        get
        { return numColumns.Maximum; }
        set
        {
            // A maximum below the minimum is clamped to it: with minimum 3, setting 2 gives
            // maximum 3.
            if (value >= MinimumAllowed) // Basic sanity check
            { numColumns.Maximum = value; }
            else
            { numColumns.Maximum = MinimumAllowed; }
        }
    }

    // OK
    private void OKInsertButton_Click(object sender, System.EventArgs e)
    {
        // With ControlBox off, these two buttons are the form's own way to close, and DialogResult
        // tells the ShowDialog caller whether to use the choices.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    // Cancel
    private void CancelInsertButton_Click(object sender, System.EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    private void frmColumnInsert_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
    }

    /// <summary>
    /// The number of columns selected.
    /// </summary>
    public int GetNumberOfColumns()
    {
        return _numColumns;
    }

    /// <summary>
    /// The position (left or right) of the add command.
    /// </summary>
    public ColumnInsertPosition ColumnInsertPosition
    {
        get
        { return _currentInsertPos; }
        // Only checks a radio button and lets its CheckedChanged handler set the field, so
        // assigning the side that is already checked leaves the field unchanged. Any value other
        // than LEFT selects the right side.
        set
        {
            // Update the UI controls based on the new value
            if (value == ColumnInsertPosition.LEFT)
            {
                leftOption.Checked = true;
            }
            else // value is ColumnInsertPosition.RIGHT
            {
                rightOption.Checked = true;
            }
        }
    }

    private void leftOption_CheckedChanged(object sender, EventArgs e)
    {
        _currentInsertPos = ColumnInsertPosition.LEFT;
    }

    private void rightOption_CheckedChanged(object sender, EventArgs e)
    {
        _currentInsertPos = ColumnInsertPosition.RIGHT;
    }

    /// <summary>
    /// For example, a typed 2.5 becomes 3.
    /// </summary>
    private void numColumns_ValueChanged(object sender, EventArgs e)
    {
        // A typed fraction is rounded as the control shows it, with no decimal places.
        _numColumns = (int)Math.Round(numColumns.Value, MidpointRounding.AwayFromZero);
    }

}
