using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// A tree's group row. The tree's DrawNode handler draws its +/- glyph and records where, so
    /// that MultiselectTreeView can tell a click on the glyph.
    /// </summary>
    public class HeaderNode
    {
        private TreeNode _node;

        public HeaderNode(TreeNode n)
        {
            _node = n;
        }

        public TreeNode Node
        {
            get { return _node; }
        }

        // Where the glyph was last drawn, in tree coordinates
        public Rectangle GlyphPosition;

        // The glyph's offset from the top of its row
        public int GlyphTopMargin;
    }
}
