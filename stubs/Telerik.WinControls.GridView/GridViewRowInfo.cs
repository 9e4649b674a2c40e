// Stand-in for Telerik UI for WinForms' grid rows and grid events (Telerik.WinControls.GridView),
// which no registry here serves. Only the members this program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// One item of a template's data source; a parent row finds its child rows through the grid's
    /// relation the first time they are asked for.
    /// </summary>
    public class GridViewRowInfo
    {
        private RadGridView mGrid;
        private bool mIsExpanded;
        private GridViewChildRowCollection mChildRows;

        internal GridViewRowInfo(RadGridView grid, GridViewTemplate template, object item)
        {
            mGrid = grid;
            ViewTemplate = template;
            DataBoundItem = item;
        }

        public object DataBoundItem { get; private set; }
        public GridViewTemplate ViewTemplate { get; private set; }

        public GridViewChildRowCollection ChildRows
        {
            get
            {
                if (mChildRows == null)
                {
                    mChildRows = new GridViewChildRowCollection(mGrid.GetChildRows(this));
                }

                return mChildRows;
            }
        }

        /// <summary>
        /// Shows or hides the child rows under this row.
        /// </summary>
        public bool IsExpanded
        {
            get { return mIsExpanded; }
            set
            {
                if (mIsExpanded != value)
                {
                    mIsExpanded = value;
                    mGrid.OnRowExpandedChanged(this);
                }
            }
        }

        public bool HasChildRows()
        {
            return ChildRows.Count > 0;
        }
    }

    public class GridViewChildRowCollection : ReadOnlyCollection<GridViewRowInfo>
    {
        internal GridViewChildRowCollection(IList<GridViewRowInfo> rows) : base(rows)
        {
        }
    }

    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column)
        {
            Row = row;
            Column = column;
        }

        public GridViewRowInfo Row { get; private set; }
        public GridViewColumn Column { get; private set; }
    }

    public delegate void CommandCellClickEventHandler(object sender, GridViewCellEventArgs e);

    public class CurrentRowChangedEventArgs : EventArgs
    {
        public readonly GridViewRowInfo CurrentRow;
        public readonly GridViewRowInfo OldRow;

        public CurrentRowChangedEventArgs(GridViewRowInfo oldRow, GridViewRowInfo newRow)
        {
            OldRow = oldRow;
            CurrentRow = newRow;
        }
    }

    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);
}
