// Stand-in for Telerik UI for WinForms' grid templates and relations (Telerik.WinControls.GridView),
// which no registry here serves. Only the members this program calls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Columns and data source of one level of the grid; the looks are plain properties.
    /// </summary>
    public class GridViewTemplate
    {
        private object mDataSource;
        private GridViewColumnCollection mColumns = new GridViewColumnCollection();
        private GridViewTemplateCollection mTemplates;
        private GroupDescriptorCollection mGroupDescriptors = new GroupDescriptorCollection();

        public GridViewTemplate()
        {
            mTemplates = new GridViewTemplateCollection(this);
            mGroupDescriptors.Changed += delegate
            {
                if (Owner != null)
                {
                    Owner.LoadRows();
                }
            };
        }

        internal RadGridView Owner { get; set; }

        public GridViewColumnCollection Columns { get { return mColumns; } }
        public GridViewTemplateCollection Templates { get { return mTemplates; } }
        public GroupDescriptorCollection GroupDescriptors { get { return mGroupDescriptors; } }

        public bool AllowAddNewRow { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowEditRow { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool ShowHeaderCellButtons { get; set; }
        public bool ShowRowHeaderColumn { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowChildViewCaptions { get; set; }
        public bool EnableAlternatingRowColor { get; set; }

        /// <summary>
        /// Any IEnumerable; one row an item. Setting it rebuilds the grid's rows.
        /// </summary>
        public object DataSource
        {
            get { return mDataSource; }
            set
            {
                mDataSource = value;
                if (Owner != null)
                {
                    Owner.LoadRows();
                }
            }
        }

        internal GridViewDataColumn[] VisibleColumns
        {
            get { return mColumns.Where(c => c.IsVisible).ToArray(); }
        }

        /// <summary>
        /// Drops the columns, the child templates, their relations and the grouping.
        /// </summary>
        public void Reset()
        {
            mColumns.Clear();
            mTemplates.Clear();
            mGroupDescriptors.Clear();
            if (Owner != null)
            {
                Owner.Relations.Clear();
            }
        }

        /// <summary>
        /// Shows the items' current values again, for sources that don't tell of their changes.
        /// </summary>
        public void Refresh()
        {
            if (Owner != null)
            {
                Owner.Invalidate(true);
            }
        }
    }

    public class MasterGridViewTemplate : GridViewTemplate
    {
    }

    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
    }

    public class GridViewTemplateCollection : Collection<GridViewTemplate>
    {
        private GridViewTemplate mParent;

        internal GridViewTemplateCollection(GridViewTemplate parent)
        {
            mParent = parent;
        }

        protected override void InsertItem(int index, GridViewTemplate item)
        {
            item.Owner = mParent.Owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// Puts under each parent row the child template's items whose ChildColumnNames values equal
    /// the parent item's ParentColumnNames values.
    /// </summary>
    public class GridViewRelation
    {
        private StringCollection mParentColumnNames = new StringCollection();
        private StringCollection mChildColumnNames = new StringCollection();

        public GridViewRelation(GridViewTemplate parentTemplate, GridViewTemplate childTemplate)
        {
            ParentTemplate = parentTemplate;
            ChildTemplate = childTemplate;
        }

        public string RelationName { get; set; }
        public GridViewTemplate ParentTemplate { get; set; }
        public GridViewTemplate ChildTemplate { get; set; }
        public StringCollection ParentColumnNames { get { return mParentColumnNames; } set { mParentColumnNames = value; } }
        public StringCollection ChildColumnNames { get { return mChildColumnNames; } set { mChildColumnNames = value; } }

        internal static string Key(GridViewTemplate template, StringCollection columnNames, object item)
        {
            return string.Join("\n", columnNames.Cast<string>().Select(name => template.Columns.First(c => c.Name == name).GetValue(item)));
        }
    }

    public class GridViewRelationCollection : Collection<GridViewRelation>
    {
    }
}
