// Stand-in: a small replacement for the CustomTabControl of the outside "CSharpCustomTabControl"
// control library, which has no package. It is a TabControl that draws each tab's ImageList image
// as a close button at the tab's right edge; the owner hit-tests that spot itself.
using System.Drawing;
using System.Windows.Forms;

namespace CSharpCustomTabControl
{
    public class CustomTabControl : TabControl
    {
        /// <summary>
        /// Width of the close button, and the space between its right edge and the tab's right edge.
        /// A caller hit-tests the button at GetTabRect(i).Right - ButtonWidth - ButtonMargin.
        /// </summary>
        private const int ButtonWidth = 14;
        private const int ButtonMargin = 14 + 4;

        public CustomTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Padding = base.Padding;
        }

        /// <summary>
        /// Space around each tab's text. The base sizes a tab for its text and image only, so half of
        /// the button's right margin is added on each side to keep the text clear of the button.
        /// </summary>
        public new Point Padding
        {
            get { return new Point(base.Padding.X - ButtonMargin / 2, base.Padding.Y); }
            set { base.Padding = new Point(value.X + ButtonMargin / 2, value.Y); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            TabPage page = TabPages[e.Index];
            Rectangle tab = GetTabRect(e.Index);
            Rectangle text = tab;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            bool hasButton = ImageList != null && page.ImageIndex > -1 && page.ImageIndex < ImageList.Images.Count;
            if (hasButton)
            {
                // text from the left padding up to the button
                text.X += Padding.X;
                text.Width = tab.Right - ButtonWidth - ButtonMargin - text.X;
            }
            else
                flags |= TextFormatFlags.HorizontalCenter;

            TextRenderer.DrawText(e.Graphics, page.Text, Font, text, ForeColor, flags);

            if (hasButton)
            {
                Size size = ImageList.ImageSize;
                int x = tab.Right - ButtonWidth - ButtonMargin + (ButtonWidth - size.Width) / 2;
                int y = tab.Y + (tab.Height - size.Height) / 2;
                ImageList.Draw(e.Graphics, x, y, page.ImageIndex);
            }
            base.OnDrawItem(e);
        }
    }
}
