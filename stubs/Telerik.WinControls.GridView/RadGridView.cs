// Stand-in for Telerik UI for WinForms' RadGridView (Telerik.WinControls.GridView), which no
// registry here serves. Only the members this program calls, with the real library's names; the
// drawing and the clicks are handed on to a System.Windows.Forms.DataGridView. Each cell is read
// from its item when it is drawn, so a Refresh shows the items' current values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI.Localization;

namespace Telerik.WinControls.UI
{
    public class RadGridView : UserControl
    {
        private DataGridView mView = new DataGridView();
        private MasterGridViewTemplate mMasterTemplate = new MasterGridViewTemplate();
        private GridViewRelationCollection mRelations = new GridViewRelationCollection();
        // mRows holds one row a master item; mShownRows the view's rows, with the child rows
        // of each expanded row under it.
        private List<GridViewRowInfo> mRows = new List<GridViewRowInfo>();
        private List<GridViewRowInfo> mShownRows = new List<GridViewRowInfo>();
        private ILookup<string, object> mChildItems;
        private GridViewRowInfo mCurrentRow;
        private int mDeferRefresh;

        public RadGridView()
        {
            mMasterTemplate.Owner = this;

            mView.Dock = DockStyle.Fill;
            // Cells never enter edit mode, and users cannot add or delete rows, whatever the
            // templates' AllowEditRow, AllowAddNewRow and AllowDeleteRow hold; Telerik honours
            // those settings. Only check boxes change here, through View_CellClick.
            mView.ReadOnly = true;
            mView.AllowUserToAddRows = false;
            mView.AllowUserToDeleteRows = false;
            mView.RowHeadersVisible = false;
            mView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mView.MultiSelect = false;
            mView.CellFormatting += View_CellFormatting;
            mView.CellClick += View_CellClick;
            mView.CurrentCellChanged += View_CurrentCellChanged;
            mView.Paint += View_Paint;
            Controls.Add(mView);
        }

        public event CommandCellClickEventHandler CommandCellClick;
        public event CurrentRowChangedEventHandler CurrentRowChanged;

        public MasterGridViewTemplate MasterTemplate { get { return mMasterTemplate; } }
        public GridViewTemplateCollection Templates { get { return mMasterTemplate.Templates; } }
        public GridViewRelationCollection Relations { get { return mRelations; } }
        public GroupDescriptorCollection GroupDescriptors { get { return mMasterTemplate.GroupDescriptors; } }
        public GridViewChildRowCollection ChildRows { get { return new GridViewChildRowCollection(mRows); } }

        public object DataSource
        {
            get { return mMasterTemplate.DataSource; }
            set { mMasterTemplate.DataSource = value; }
        }

        /// <summary>
        /// These four are only stored. Telerik uses them to show a group panel for dragging
        /// headers, expand group rows, shade alternate rows and highlight the row under the mouse.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool ShowNoDataText { get; set; }
        public bool AutoExpandGroups { get; set; }
        public bool EnableAlternatingRowColor { get; set; }
        public bool EnableHotTracking { get; set; }

        /// <summary>
        /// The rows are built again once, when the returned object is disposed.
        /// </summary>
        public IDisposable DeferRefresh()
        {
            mDeferRefresh++;
            return new Deferral(this);
        }

        private GridViewRelation Relation
        {
            get { return mRelations.FirstOrDefault(r => r.ParentTemplate == mMasterTemplate); }
        }

        // The first view column holds the expander of the master rows when there is a relation.
        private int Offset
        {
            get { return Relation != null ? 1 : 0; }
        }

        internal void LoadRows()
        {
            if (mDeferRefresh > 0)
            {
                return;
            }

            mChildItems = null;
            IEnumerable source = mMasterTemplate.DataSource as IEnumerable;
            IEnumerable<object> items = source != null ? source.Cast<object>() : Enumerable.Empty<object>();
            // Group descriptors only sort the master rows here; Telerik gathers the rows under
            // collapsible group header rows.
            mRows = GroupDescriptors.Order(items, (item, name) => mMasterTemplate.Columns.First(c => c.Name == name).GetValue(item))
                .Select(item => new GridViewRowInfo(this, mMasterTemplate, item)).ToList();
            mShownRows = new List<GridViewRowInfo>(mRows);

            mView.Rows.Clear();
            mView.Columns.Clear();
            if (Relation != null)
            {
                // Child rows share the master's view columns and headers, behind one expander
                // column, rather than sitting in Telerik's nested child table with its own headers
                // and captions.
                mView.Columns.Add(new DataGridViewTextBoxColumn { Width = 24, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            GridViewDataColumn[] columns = mMasterTemplate.VisibleColumns;
            int count = Math.Max(columns.Length, Relation != null ? Relation.ChildTemplate.VisibleColumns.Length : 0);
            for (int i = 0; i < count; i++)
            {
                // Clicking a header never sorts in this stub, unlike Telerik's default.
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable };
                if (i < columns.Length)
                {
                    column.HeaderText = columns[i].HeaderText;
                    column.MinimumWidth = Math.Max(2, columns[i].MinWidth);
                    column.Width = Math.Max(column.MinimumWidth, columns[i].Width);
                }
                mView.Columns.Add(column);
            }
            mView.Rows.AddRange(mRows.Select(CreateRow).ToArray());
        }

        internal IList<GridViewRowInfo> GetChildRows(GridViewRowInfo parent)
        {
            GridViewRelation relation = mRelations.FirstOrDefault(r => r.ParentTemplate == parent.ViewTemplate);
            IEnumerable source = relation != null ? relation.ChildTemplate.DataSource as IEnumerable : null;
            if (source == null)
            {
                return new List<GridViewRowInfo>();
            }

            if (mChildItems == null)
            {
                mChildItems = source.Cast<object>().ToLookup(item => GridViewRelation.Key(relation.ChildTemplate, relation.ChildColumnNames, item));
            }
            string key = GridViewRelation.Key(parent.ViewTemplate, relation.ParentColumnNames, parent.DataBoundItem);

            return mChildItems[key].Select(item => new GridViewRowInfo(this, relation.ChildTemplate, item)).ToList();
        }

        internal void OnRowExpandedChanged(GridViewRowInfo row)
        {
            int index = row.HasChildRows() ? mShownRows.IndexOf(row) : -1;
            if (index < 0)
            {
                return;
            }

            if (row.IsExpanded)
            {
                mShownRows.InsertRange(index + 1, row.ChildRows);
                mView.Rows.InsertRange(index + 1, row.ChildRows.Select(CreateRow).ToArray());
            }
            else
            {
                mShownRows.RemoveRange(index + 1, row.ChildRows.Count);
                for (int i = 0; i < row.ChildRows.Count; i++)
                {
                    mView.Rows.RemoveAt(index + 1);
                }
            }
            mView.InvalidateRow(index);
        }

        private DataGridViewRow CreateRow(GridViewRowInfo info)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(mView);

            GridViewDataColumn[] columns = info.ViewTemplate.VisibleColumns;
            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i] is GridViewCheckBoxColumn)
                {
                    row.Cells[Offset + i] = new DataGridViewCheckBoxCell();
                }
                else if (columns[i] is GridViewCommandColumn)
                {
                    row.Cells[Offset + i] = new DataGridViewButtonCell();
                }
            }
            if (info.ViewTemplate != mMasterTemplate)
            {
                row.DefaultCellStyle.BackColor = SystemColors.Info;
            }

            return row;
        }

        private GridViewDataColumn ColumnAt(GridViewRowInfo row, int viewColumn)
        {
            GridViewDataColumn[] columns = row.ViewTemplate.VisibleColumns;
            int index = viewColumn - Offset;

            return index >= 0 && index < columns.Length ? columns[index] : null;
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= mShownRows.Count)
            {
                return;
            }

            GridViewRowInfo row = mShownRows[e.RowIndex];
            GridViewDataColumn column = ColumnAt(row, e.ColumnIndex);
            if (column != null)
            {
                e.Value = column.GetDisplayValue(row.DataBoundItem);

                // Mono draws a check box from the cell's value, not from the formatted one.
                DataGridViewCell cell = mView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell is DataGridViewCheckBoxCell && !e.Value.Equals(cell.Value))
                {
                    cell.Value = e.Value;
                }
            }
            else if (e.ColumnIndex < Offset)
            {
                e.Value = row.HasChildRows() ? (row.IsExpanded ? "-" : "+") : string.Empty;
            }
            e.FormattingApplied = true;
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= mShownRows.Count)
            {
                return;
            }

            GridViewRowInfo row = mShownRows[e.RowIndex];
            GridViewDataColumn column = ColumnAt(row, e.ColumnIndex);
            if (column is GridViewCommandColumn)
            {
                if (CommandCellClick != null)
                {
                    CommandCellClick(this, new GridViewCellEventArgs(row, column));
                }
            }
            else if (column is GridViewCheckBoxColumn && !column.ReadOnly)
            {
                column.SetValue(row.DataBoundItem, !(bool)column.GetDisplayValue(row.DataBoundItem));
                mView.InvalidateRow(e.RowIndex);
            }
            else if (column == null && e.ColumnIndex < Offset)
            {
                row.IsExpanded = !row.IsExpanded;
            }
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            GridViewRowInfo oldRow = mCurrentRow;
            int index = mView.CurrentCell != null ? mView.CurrentCell.RowIndex : -1;
            mCurrentRow = index >= 0 && index < mShownRows.Count ? mShownRows[index] : null;

            if (mCurrentRow != oldRow && CurrentRowChanged != null)
            {
                CurrentRowChanged(this, new CurrentRowChangedEventArgs(oldRow, mCurrentRow));
            }
        }

        private void View_Paint(object sender, PaintEventArgs e)
        {
            if (ShowNoDataText && mView.Rows.Count == 0)
            {
                TextRenderer.DrawText(e.Graphics, RadGridLocalizationProvider.CurrentProvider.GetLocalizedString("NoDataText"),
                    Font, mView.ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private class Deferral : IDisposable
        {
            private RadGridView mGrid;

            public Deferral(RadGridView grid)
            {
                mGrid = grid;
            }

            public void Dispose()
            {
                mGrid.mDeferRefresh--;
                mGrid.LoadRows();
            }
        }
    }
}
