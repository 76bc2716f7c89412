using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Base of the editor's small dialogs: a form whose background is a light horizontal shade.
    /// </summary>
    public class ShadedForm : Form
    {
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            if (rect.Width > 0 && rect.Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Gainsboro, Color.GhostWhite, LinearGradientMode.Horizontal))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
            }
        }
    }
}
