// Stand-in for Telerik UI for WinForms' group descriptors (Telerik.WinControls.Data), which no
// registry here serves. Here a descriptor only orders the rows by its field.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telerik.WinControls.Data
{
    public class GroupDescriptorCollection
    {
        private List<KeyValuePair<string, ListSortDirection>> mItems = new List<KeyValuePair<string, ListSortDirection>>();

        internal event EventHandler Changed;

        public void Add(string propertyName, ListSortDirection direction)
        {
            mItems.Add(new KeyValuePair<string, ListSortDirection>(propertyName, direction));
            OnChanged();
        }

        public void Clear()
        {
            mItems.Clear();
            OnChanged();
        }

        /// <summary>
        /// Stable: items of equal fields keep the source's order.
        /// </summary>
        internal IEnumerable<object> Order(IEnumerable<object> items, Func<object, string, object> field)
        {
            foreach (KeyValuePair<string, ListSortDirection> descriptor in Enumerable.Reverse(mItems))
            {
                KeyValuePair<string, ListSortDirection> d = descriptor;
                items = d.Value == ListSortDirection.Ascending
                    ? items.OrderBy(item => field(item, d.Key)).ToList()
                    : items.OrderByDescending(item => field(item, d.Key)).ToList();
            }

            return items;
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
