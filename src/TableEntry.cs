using System;

namespace SyreDex {
    /// <summary>
    /// Created by table to build the hashtable.  It materializes the PriamryKey, which is always a convenience collection
    /// for GPI inputs and GPI Outputs and a convenience getter or setter for name entries.  This way the inheriting
    /// classes can give themselves different primary keys.
    /// </summary>
    public class TableEntry
    {

        protected string _name;
        protected bool _readOnly;

        /// <summary>
        /// Generated once for each instance and carried over by CopyTo. A copy therefore keeps the
        /// same primary key as its source.
        /// </summary>
        private System.Guid _guid;      // v1.1.0.6

        public TableEntry()
        { 
            // moved to constructor so that it can be fixed property
            _guid = System.Guid.NewGuid();
        }

        /// <summary>
        /// writes the entire class to a new instance of this class type
        /// </summary>
        /// <param name="e">new instance of this same class type</param>
        public virtual void CopyTo(TableEntry e)
        {
            e._name = this._name;
            e._readOnly = this._readOnly;
            // The GUID is copied too. This keeps the copy's PrimaryKey the same as the original's,
            // which can matter for tables keyed on it.
            e._guid = _guid;
        }

        /// <summary>
        /// what to return when the client is asking for my primary key.  Pay attention to this.  This needs to unique.
        /// 
        /// 1.1.0.6 Made this readonly guid string so it always is unique
        /// 
        /// </summary>
        public virtual string PrimaryKey
        {
            get
            {
                return this.UniqueID;
            }
            // The setter does nothing on purpose. The key is always the GUID string and cannot be
            // assigned.
            set
            {
                return;
            }
        }


        /// <summary>
        /// The most appropritate name to return when requested because client is in the process of building a
        /// displayable entity
        /// </summary>
        public virtual string PrimaryName
        {
            get
            {
                return this.Name;
            }
        }


        /// <summary>
        /// The output cfg preppends the control expression to the physical output number.
        /// </summary>
        public virtual string DisplayedName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// For Outputs this is just the name, for inputs we use the channel number to create the input
        /// name: or devicename-portname:channel 
        /// </summary>
        public virtual string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }


        /// <summary>
        /// 1.1.0.6  Implemented properly
        /// </summary>
        private string UniqueID
        {
            get
            {
                return this._guid.ToString();
            }
        }
   	    
        /// <summary>
        /// defines the readonly property of the name
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                this._readOnly = value;
            }
        }

        /// <summary>
        /// Returns a multiline string that contains all of the configurable entries as their XML name, saparated by
        /// : as field marker, and unix new line as new unique key marker.
        /// </summary>
        public virtual string EntryInfo
        {
            get
            {
                return String.Format("Name: {0}", this.Name);
            }
        }

    }
}
