using System;
using System.Collections.Generic;

namespace SyreDex
{
    // LayoutTable is the base type for tables that participate in the Layout manager.
    // IT has a name and a layout...that's all.
    //
    public class LayoutTable: TableEntry, ICloneable, ITableEntry
    {
        protected LayoutGrid _layout;

        /// <summary>
        /// Every table gets its own layout grid, and the grid holds a reference back to its owner.
        /// </summary>
        public LayoutTable()
        {
            _layout = new LayoutGrid(this);
        }

 		#region ICloneable Members

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		#endregion


		/// share the layout object between all clones of the same layout task
		public virtual LayoutTable Clone()
		{
			// A shallow copy. The clone shares _layout and the GUID with the source, so changes to
			// the grid show up in both.
			return (LayoutTable)this.MemberwiseClone();
		}

        /// <summary>
        /// copies the entire layout table in one pass - this isn't ICloneable
        /// </summary>
        /// <param name="e"></param>
        public override void CopyTo(TableEntry e)
        {
            base.CopyTo(e);
            ((LayoutTable)e)._layout = this._layout;
        }

        /// <summary>
        /// Leftover from when we made "poor mans OLE" for our Layout tables and had them displayed
        /// on non-app specific grids
        /// </summary>
        public virtual string Cell
        {
            get { return "View"; } 
        }


        /// <summary>
        /// When the layout manager needs to get a reference to the layout the
        /// table object encapsulates
        /// </summary>
        public virtual LayoutGrid Layout
        {
            get { return this._layout; }
        }
    
        public override string ToString()
        {
            return this.Name;
        }


    }


}
