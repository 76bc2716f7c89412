using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Provides BindingList&lt;T&gt; with capabilities to filter content
    /// The list can then be set as the DataSource of a control to display
    /// a filtered list of items
    /// </summary>
    /// <typeparam name="T">type of the list's items</typeparam>
    public class FilterBindingList<T> : BindingList<T>
    {
        //filter predicate
        private Predicate<T> predicate;
        //has a filter been applied
        private bool filterEnable;
        //copy of all items in the list, even ones filtered out
        List<T> allItems = new List<T>();

        /// <summary>
        /// For filtering elements as they are added to the list
        /// </summary>
        public void ApplyFilter()
        {
            // Newly added items appear even if the predicate rejects them, until this or another
            // filter call runs.
            Filter();
        }

        /// <summary>
        /// Gets a copy of all items in the list, even those filtered
        /// </summary>
        /// <returns>List&lt;T&gt; of all items since the last Clear()</returns>
        public List<T> GetUnfilteredList()
        {
            // Returns the internal list itself, not a copy, so changes to it affect later
            // filtering.
            return allItems;
        }

        /// <summary>
        /// Allows for toggling the filter
        /// </summary>
        /// <param name="enable">if true, 
        /// filter enabled. else, not</param>
        public void SetFilterEnable(bool enable)
        {
            // Disabling keeps the predicate, so enabling again restores the same filter.
            filterEnable = enable;
            Filter();
        }

        public bool FilterEnabled()
        {
            return filterEnable;
        }

        /// <summary>
        /// For filtering the list
        /// </summary>
        /// <param name="Predicate">Predicate&lt;T&gt; which, later applied to this
        /// instances list of T, will return true if the selection criteria are met</param>
        public void Filter(Predicate<T> Predicate)
        {
            predicate = Predicate;

            // A null predicate does not clear filterEnable, but Filter() still shows every item
            // while it is null.
            if (predicate != null)
            {
                filterEnable = true;
            }

            Filter();
        }

        /// <summary>
        /// Apply the filter to the list
        /// </summary>
        private void Filter()
        {
            // Items is edited directly so the overridden ClearItems and InsertItem do not run.
            // Those overrides would empty or duplicate allItems.
            Items.Clear();

            foreach (T item in allItems)
            {
                if (filterEnable == false
                    || predicate == null
                    || predicate(item))
                {
                    Items.Add(item);
                }
            }

            //Otherwise DataGridView will not reflect the filtered list until
            //the user clicks one of it's cells. Hacky, because it
            //breaks abstraction by requiring specific knowledge of
            //ListChangedEventArgs constructor
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #region overrides

        /// <summary>
        /// Inserts the item object at the specified index of the items property
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            // Appends to the master copy at the end, whatever index the visible list uses.
            allItems.Add(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            // Removes the first equal item from allItems, which may be another duplicate.
            allItems.Remove(Items[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            allItems.Clear();
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            // Replaces the first equal item in allItems, found by IndexOf.
            allItems[allItems.IndexOf(Items[index])] = item;
            base.SetItem(index, item);
        }

        #endregion
    }
}
