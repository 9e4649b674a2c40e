/*
 * Static helpers that set up Telerik RadGridView grids for two reports and fill them with data.
 * InizializzaReportEngineFiles builds a master list with a child template linked on the Hash
 * column. LoadReportEngineFiles then binds the master to one file per group and the child to every
 * file, so it must run after the setup that creates Templates[0]. InizializzaReportHashFiles
 * builds a flat, read-only grid grouped by RangeSize, which LoadReportHashFiles fills from a
 * dictionary's values. ExpandRows and CollapseRows walk any row hierarchy recursively.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.IO;
using DuplicatedFilesFinder.Localize;


namespace DuplicatedFilesFinder
{
    internal static class ReportControl
    {
        /// <summary>
        /// Each master row stands for one group of files, and expanding it shows the child rows
        /// that share its Hash. The child template added here is the Templates[0] that
        /// LoadReportEngineFiles later binds.
        /// </summary>
        internal static void InizializzaReportEngineFiles(RadGridView grid)
        {
            grid.ShowGroupPanel = true;
            grid.ShowNoDataText = true;

            grid.MasterTemplate.AllowAddNewRow = false;
            grid.MasterTemplate.AllowDeleteRow = false;
            // Editing is allowed at template level, but every master column below sets ReadOnly,
            // so no master cell can actually be changed.
            grid.MasterTemplate.AllowEditRow = true;

            grid.MasterTemplate.ShowHeaderCellButtons = true;
            grid.MasterTemplate.ShowRowHeaderColumn = true;

            grid.MasterTemplate.ShowHeaderCellButtons = false;
            grid.MasterTemplate.ShowRowHeaderColumn = false;

            grid.MasterTemplate.ShowGroupedColumns = true;
            grid.MasterTemplate.ShowColumnHeaders = true;

            // DeferRefresh holds back layout updates until the block is disposed, so the reset and
            // all the column, template and relation changes are applied in one refresh.
            using (grid.DeferRefresh())
            {
                // The master template returns to its default state before the columns are added.
                grid.MasterTemplate.Reset();

                //Creo le colonne
                GridViewTextBoxColumn RangeSize = new GridViewTextBoxColumn("RangeSize");
                RangeSize.Width = 150;
                RangeSize.HeaderText = enmReportFilesColumns.RangeSize.Localize();
                RangeSize.ReadOnly = true;
                // The converter is given the enum type so a RangeSize cell is turned into display
                // text by LocalizerEnum instead of showing the raw enum value.
                RangeSize.DataTypeConverter = new LocalizerEnum(typeof(enmRangeSize));
                grid.MasterTemplate.Columns.Add(RangeSize);

                // Dotted field names bind to nested properties of each bound object, here the
                // Extension of its FileInfo.
                GridViewTextBoxColumn Extension = new GridViewTextBoxColumn("FileInfo.Extension");
                Extension.Width = 58;
                Extension.MinWidth = Extension.Width;
                Extension.HeaderText = enmReportFilesColumns.Extension.Localize();
                Extension.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Extension);

                // Shows the drive root of the file's folder: for a file in C:\Data,
                // Directory.Root.FullName is "C:\".
                GridViewTextBoxColumn Device = new GridViewTextBoxColumn("FileInfo.Directory.Root.FullName");
                Device.Width = 42;
                Device.MinWidth = Device.Width;
                Device.HeaderText = enmReportFilesColumns.Device.Localize();
                Device.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Device);

                GridViewTextBoxColumn Path = new GridViewTextBoxColumn("FileInfo.Directory.FullName");
                Path.Width = 450;
                Path.HeaderText = enmReportFilesColumns.Path.Localize();
                Path.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Path);

                GridViewTextBoxColumn Name = new GridViewTextBoxColumn("FileInfo.Name");
                Name.Width = 130;
                Name.HeaderText = enmReportFilesColumns.Name.Localize();
                Name.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Name);

                // The two-argument form sets both the column name and the bound field to Length.
                GridViewTextBoxColumn Size = new GridViewTextBoxColumn("Length", "Length");
                Size.Width = 150;
                Size.HeaderText = enmReportFilesColumns.Size.Localize();
                Size.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Size);

                // The column name "Hash" must match ParentColumnNames in the relation below.
                // AllowGroup is off, so the grid is never grouped by hash.
                GridViewTextBoxColumn Hash = new GridViewTextBoxColumn("Hash", "Hash");
                Hash.Width = 150;
                Hash.ReadOnly = true;
                Hash.HeaderText = enmReportFilesColumns.Hash.Localize();
                Hash.AllowGroup = false;
                grid.MasterTemplate.Columns.Add(Hash);

                GridViewTemplate template = InizializzaChildTemplateEngineFiles();

                grid.Templates.Add(template);

                grid.Templates[0].ShowColumnHeaders = false;
                grid.Templates[0].EnableAlternatingRowColor = false;

                // The relation pairs the master's Hash column with the child's, so a master row
                // whose Hash is H expands to every child row whose Hash is also H.
                GridViewRelation relation = new GridViewRelation(grid.MasterTemplate, template);
                relation.RelationName = "Hash";
                relation.ParentColumnNames.Add("Hash");
                relation.ChildColumnNames.Add("Hash");
                grid.Relations.Add(relation);
            }


            // These grid-wide options are set after the deferred block has been disposed.
            grid.EnableAlternatingRowColor = false;
            grid.EnableHotTracking = true;
        }

        /// <summary>
        /// Columns for the individual files in a group: a command button, an editable Checked box,
        /// the same file columns as the master, and hidden Hash and Exists columns.
        /// </summary>
        static GridViewTemplate InizializzaChildTemplateEngineFiles()
        {
            //Inizializzo il childTemplate
            GridViewTemplate template = new GridViewTemplate();
            template.AllowAddNewRow = false;
            template.AllowDeleteRow = false;
            // Editing is on so the Checked box can be toggled. Every text column here is ReadOnly.
            template.AllowEditRow = true;
            template.AllowColumnHeaderContextMenu = false;

            template.ShowHeaderCellButtons = true;
            template.ShowRowHeaderColumn = false;

            template.ShowHeaderCellButtons = false;
            template.ShowRowHeaderColumn = false;

            template.ShowChildViewCaptions = false;

            //Creo le colonne
            GridViewCommandColumn commandColumn = new GridViewCommandColumn();
            commandColumn.Width = 80;
            commandColumn.Name = "GoToFolder";
            commandColumn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            commandColumn.UseDefaultText = true;
            commandColumn.DefaultText = "Explorer";
            template.Columns.Add(commandColumn);

            // Bound to each file's Checked property. It is the only column in this template that
            // is not ReadOnly, so it is the only one the user can change.
            GridViewCheckBoxColumn Check = new GridViewCheckBoxColumn("Checked");
            Check.Width = 80;
            template.Columns.Add(Check);

            GridViewTextBoxColumn Extension = new GridViewTextBoxColumn("FileInfo.Extension");
            Extension.Width = 58;
            Extension.MinWidth = Extension.Width;
            Extension.HeaderText = enmReportFilesColumns.Extension.Localize();
            Extension.ReadOnly = true;
            template.Columns.Add(Extension);

            GridViewTextBoxColumn Device = new GridViewTextBoxColumn("FileInfo.Directory.Root.FullName");
            Device.Width = 42;
            Device.MinWidth = Device.Width;
            Device.HeaderText = enmReportFilesColumns.Device.Localize();
            Device.ReadOnly = true;
            template.Columns.Add(Device);

            GridViewTextBoxColumn Path = new GridViewTextBoxColumn("FileInfo.Directory.FullName");
            Path.Width = 450;
            Path.HeaderText = enmReportFilesColumns.Path.Localize();
            Path.ReadOnly = true;
            template.Columns.Add(Path);

            GridViewTextBoxColumn Name = new GridViewTextBoxColumn("FileInfo.Name");
            Name.Width = 130;
            Name.HeaderText = enmReportFilesColumns.Name.Localize();
            Name.ReadOnly = true;
            template.Columns.Add(Name);

            // Hidden but still required: the relation in InizializzaReportEngineFiles matches
            // child rows through this column's name.
            GridViewTextBoxColumn Hash = new GridViewTextBoxColumn("Hash", "Hash");
            Hash.Width = 150;
            Hash.HeaderText = enmReportFilesColumns.Hash.Localize();
            Hash.ReadOnly = true;
            Hash.IsVisible = false;
            template.Columns.Add(Hash);

            // Bound to FileInfo.Exists and hidden, so the value can be read by column name without
            // being shown.
            GridViewCheckBoxColumn Exists = new GridViewCheckBoxColumn("Exists", "FileInfo.Exists");
            Exists.Width = 30;
            Exists.IsVisible = false;
            Exists.ReadOnly = true;
            template.Columns.Add(Exists);

            return template;

        }
        
        /// <summary>
        /// A single-level grid with no child template. Rows cannot be edited, and they are grouped
        /// by RangeSize with the groups opened automatically.
        /// </summary>
        internal static void InizializzaReportHashFiles(RadGridView grid)
        {
            grid.ShowGroupPanel = true;
            grid.ShowNoDataText = true;
            // Groups open as soon as data is bound, so the rows inside them can be seen right
            // away.
            grid.AutoExpandGroups = true;
            grid.MasterTemplate.AllowAddNewRow = false;
            grid.MasterTemplate.AllowDeleteRow = false;
            grid.MasterTemplate.AllowEditRow = false;
            grid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            grid.MasterTemplate.ShowHeaderCellButtons = true;
            grid.MasterTemplate.ShowRowHeaderColumn = true;
            grid.MasterTemplate.ShowHeaderCellButtons = false;
            grid.MasterTemplate.ShowRowHeaderColumn = false;
            // With this off, the RangeSize column is hidden while the grid is grouped by it,
            // because its value already appears in each group header.
            grid.MasterTemplate.ShowGroupedColumns = false;

            using (grid.DeferRefresh())
            {
                grid.MasterTemplate.Reset();
                // Bound to the GridCellHash property of each bound dffFile rather than to Hash.
                GridViewTextBoxColumn GridCellHash = new GridViewTextBoxColumn("GridCellHash");
                GridCellHash.Width = 150;
                GridCellHash.HeaderText = enmReportFilesColumns.Hash.Localize();
                GridCellHash.ReadOnly = true;
                GridCellHash.AllowGroup = false;
                grid.MasterTemplate.Columns.Add(GridCellHash);

                GridViewTextBoxColumn RangeSize = new GridViewTextBoxColumn("RangeSize");
                RangeSize.Width = 150;
                RangeSize.HeaderText = enmReportFilesColumns.RangeSize.Localize();
                RangeSize.ReadOnly = true;
                RangeSize.DataTypeConverter = new LocalizerEnum(typeof(enmRangeSize));
                grid.MasterTemplate.Columns.Add(RangeSize);

                GridViewTextBoxColumn Extension = new GridViewTextBoxColumn("FileInfo.Extension");
                Extension.Width = 100;
                // AutoSizeMode sizes the column to the cells currently displayed; Width 100 is
                // only the starting width.
                Extension.AutoSizeMode = BestFitColumnMode.DisplayedDataCells;
                Extension.HeaderText = enmReportFilesColumns.Extension.Localize();
                Extension.ReadOnly = true; grid.MasterTemplate.Columns.Add(Extension);

                GridViewTextBoxColumn Device = new GridViewTextBoxColumn("FileInfo.Directory.Root.FullName");
                Device.Width = 100;
                Device.HeaderText = enmReportFilesColumns.Device.Localize();
                Device.AutoSizeMode = BestFitColumnMode.DisplayedDataCells;
                Device.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Device);

                GridViewTextBoxColumn Path = new GridViewTextBoxColumn("FileInfo.Directory.FullName");
                Path.Width = 450;
                Path.HeaderText = enmReportFilesColumns.Path.Localize();
                Path.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Path);

                GridViewTextBoxColumn Name = new GridViewTextBoxColumn("FileInfo.Name");
                Name.Width = 130;
                Name.HeaderText = enmReportFilesColumns.Name.Localize();
                Name.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Name);

                GridViewTextBoxColumn Size = new GridViewTextBoxColumn("Length", "Length");
                Size.Width = 150;
                Size.HeaderText = enmReportFilesColumns.Size.Localize();
                Size.ReadOnly = true;
                grid.MasterTemplate.Columns.Add(Size);
                
            }
            // Added after the deferred block. Ascending order follows the enum values, so Less_05K
            // (1) groups come before Between_05K_To_1K (2), and so on up to Over_1T (2048).
            grid.GroupDescriptors.Add("RangeSize", System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Both data sources are cleared first so the grid drops the old bindings before new ones
        /// arrive. The master gets one file per entry of system.Values, and the child gets all of
        /// system.Files. The Hash relation then attaches each file to its group's row. Templates[0]
        /// must already exist from InizializzaReportEngineFiles.
        /// </summary>
        internal static void LoadReportEngineFiles(RadGridView grid, dffSystem system)
        {
            grid.DataSource = null;
            grid.Templates[0].DataSource = null;

            // The query runs lazily, calling GetFirstFile once per value of system.Values; ToList
            // below materializes it into a fixed list for binding.
            var nameQuery =
                from a in system.Values
                select a.GetFirstFile();

            grid.DataSource = nameQuery.ToList();
            grid.Templates[0].DataSource = system.Files.Values;
            
        }

        /// <summary>
        /// Binds the dictionary's values directly, so only the dffFile objects appear in the grid
        /// and the keys are never shown.
        /// </summary>
        internal static void LoadReportHashFiles(RadGridView grid, System.Collections.Generic.Dictionary<string, dffFile> ddfcollection)
        {
            grid.DataSource = null;
            grid.DataSource = ddfcollection.Values;
        }

        /// <summary>
        /// Opens every row in the collection and then recurses into its children. Passing the
        /// grid's top-level rows therefore opens groups, subgroups and their rows at every depth.
        /// </summary>
        internal static void ExpandRows(GridViewChildRowCollection rows)
        {
            foreach (GridViewRowInfo row in rows)
            {
                row.IsExpanded = true;
                if (row.HasChildRows()) ExpandRows(row.ChildRows);
            }
        }

        /// <summary>
        /// The mirror of ExpandRows: it closes each row and recurses into any child rows it has.
        /// </summary>
        internal static void CollapseRows(GridViewChildRowCollection rows)
        {
            foreach (GridViewRowInfo row in rows)
            {
                row.IsExpanded = false;
                if (row.HasChildRows()) CollapseRows(row.ChildRows);
            }
        }
        

    }
}
