using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// A grid column that shows a percentage as a progress bar.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn()
        {
            CellTemplate = new DataGridViewProgressCell();
        }
    }

    /// <summary>
    /// Draws its value (0-100) as a bar with the percentage; in CUSTOM mode the row's upload
    /// entry's own text is written instead of the percentage. The mode is read from the row's
    /// hidden display mode column (index 3).
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        public enum DisplayMode { NORMAL, CUSTOM };

        private const int DISPLAY_MODE_COLUMN = 3;

        public DataGridViewProgressCell()
        {
            this.ValueType = typeof(int);
        }

        // Nothing is drawn as an image; Paint draws the bar
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            return null;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int percent = value is int ? Math.Max(0, Math.Min(100, (int)value)) : 0;
            string text = percent.ToString() + "%";
            if (DataGridView != null && DataGridView.Columns.Count > DISPLAY_MODE_COLUMN &&
                DataGridView[DISPLAY_MODE_COLUMN, rowIndex].Value is DisplayMode &&
                (DisplayMode)DataGridView[DISPLAY_MODE_COLUMN, rowIndex].Value == DisplayMode.CUSTOM)
            {
                UploadEntry entry = DataGridView.Rows[rowIndex].DataBoundItem as UploadEntry;
                text = entry != null ? entry.CustomProgressString : "";
            }

            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (cellBounds.Width - 5) * percent / 100, cellBounds.Height - 5);
            if (bar.Width > 0)
            {
                g.FillRectangle(Brushes.YellowGreen, bar);
            }
            TextRenderer.DrawText(g, text ?? "", cellStyle.Font, cellBounds, cellStyle.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
