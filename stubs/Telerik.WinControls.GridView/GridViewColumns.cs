// Stand-in for Telerik UI for WinForms' grid columns (Telerik.WinControls.GridView), which no
// registry here serves. Only the members this program calls; a column reads its field from the
// bound item as a property path.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Only two of Telerik's best-fit modes. AutoSizeMode is only stored, and the grid sizes a
    /// column from Width and MinWidth alone, where Telerik fits a DisplayedDataCells column to its
    /// shown values.
    /// </summary>
    public enum BestFitColumnMode
    {
        None,
        DisplayedDataCells
    }

    public abstract class GridViewColumn
    {
        private bool mIsVisible = true;
        private bool mAllowGroup = true;
        private int mWidth = 100;

        public string Name { get; set; }
        public string HeaderText { get; set; }
        public int Width { get { return mWidth; } set { mWidth = value; } }
        public int MinWidth { get; set; }
        public bool IsVisible { get { return mIsVisible; } set { mIsVisible = value; } }
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Nothing reads AllowGroup in this stub; in Telerik, false keeps users from grouping by
        /// this column.
        /// </summary>
        public bool AllowGroup { get { return mAllowGroup; } set { mAllowGroup = value; } }
        public BestFitColumnMode AutoSizeMode { get; set; }
    }

    public abstract class GridViewDataColumn : GridViewColumn
    {
        protected GridViewDataColumn()
        {
        }

        protected GridViewDataColumn(string fieldName) : this(fieldName, fieldName)
        {
        }

        protected GridViewDataColumn(string uniqueName, string fieldName)
        {
            Name = uniqueName;
            FieldName = fieldName;
        }

        public string FieldName { get; set; }
        public TypeConverter DataTypeConverter { get; set; }

        /// <summary>
        /// Follows FieldName ("FileInfo.Directory.FullName") from the item, one property a step.
        /// </summary>
        internal object GetValue(object item)
        {
            foreach (string property in FieldName.Split('.'))
            {
                if (item == null)
                {
                    return null;
                }
                item = item.GetType().GetProperty(property).GetValue(item, null);
            }

            return item;
        }

        internal void SetValue(object item, object value)
        {
            string[] path = FieldName.Split('.');

            for (int i = 0; i < path.Length - 1; i++)
            {
                item = item.GetType().GetProperty(path[i]).GetValue(item, null);
            }
            item.GetType().GetProperty(path[path.Length - 1]).SetValue(item, value, null);
        }

        internal virtual object GetDisplayValue(object item)
        {
            object value = GetValue(item);

            return DataTypeConverter != null ? DataTypeConverter.ConvertToString(value) : Convert.ToString(value);
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn(string fieldName) : base(fieldName)
        {
        }

        public GridViewTextBoxColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName)
        {
        }
    }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn(string fieldName) : base(fieldName)
        {
        }

        public GridViewCheckBoxColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName)
        {
        }

        internal override object GetDisplayValue(object item)
        {
            return true.Equals(GetValue(item));
        }
    }

    /// <summary>
    /// A button in every row; a click raises RadGridView.CommandCellClick.
    /// </summary>
    public class GridViewCommandColumn : GridViewDataColumn
    {
        public string DefaultText { get; set; }
        public bool UseDefaultText { get; set; }
        public TextImageRelation TextImageRelation { get; set; }

        internal override object GetDisplayValue(object item)
        {
            // Always DefaultText, whatever UseDefaultText holds, and TextImageRelation goes
            // unused; in Telerik, a false UseDefaultText shows the field's value instead.
            return DefaultText;
        }
    }
}
