using System.Collections.Generic;
using System.Drawing;

namespace SyreDex
{
    /// <summary>
    /// The objects placed on one layout table's layout.
    /// </summary>
    public class LayoutGrid
    {
        private LayoutTable _owner;
        private List<LayoutObject> _objects = new List<LayoutObject>();

        public LayoutGrid(LayoutTable owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds the object to this grid and makes the grid its parent. A null position keeps the
        /// object where it is.
        /// </summary>
        public void AddLayoutObject(LayoutObject layoutObject, Point? position)
        {
            if (position.HasValue)
            {
                layoutObject.Left = position.Value.X;
                layoutObject.Top = position.Value.Y;
            }
            if (!_objects.Contains(layoutObject))
                _objects.Add(layoutObject);
            layoutObject.ParentGrid = this;
        }

        /// <summary>
        /// Takes the object off this grid. Its parent is cleared only if it is still this grid,
        /// so an object moved to another layout keeps its new parent.
        /// </summary>
        public void Remove(LayoutObject layoutObject)
        {
            _objects.Remove(layoutObject);
            if (layoutObject.ParentGrid == this)
                layoutObject.ParentGrid = null;
        }
    }
}
