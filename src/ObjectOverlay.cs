using System.Drawing;

namespace SyreDex
{
    /// <summary>
    /// A drawable layer with a position and size: the tally map grid and axes, and the layers that
    /// move with a LayoutObject.
    /// </summary>
    public class ObjectOverlay
    {
        protected Rectangle _area;

        public virtual int Left
        {
            get { return _area.X; }
            set { _area.X = value; }
        }

        public virtual int Top
        {
            get { return _area.Y; }
            set { _area.Y = value; }
        }

        public virtual int Width
        {
            get { return _area.Width; }
            set { _area.Width = value; }
        }

        public virtual int Height
        {
            get { return _area.Height; }
            set { _area.Height = value; }
        }

        public Rectangle Boundary
        {
            get { return _area; }
        }

        public virtual void Paint(Graphics g)
        {
        }
    }
}
