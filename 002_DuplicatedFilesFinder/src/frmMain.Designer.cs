namespace DuplicatedFilesFinder
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.tvComputer = new System.Windows.Forms.TreeView();
            this.imlComputer = new System.Windows.Forms.ImageList(this.components);
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnRemoveFolder = new System.Windows.Forms.Button();
            this.lstFolders = new System.Windows.Forms.ListBox();
            this.lblDevices = new System.Windows.Forms.Label();
            this.clbDevices = new System.Windows.Forms.CheckedListBox();
            this.lblSizes = new System.Windows.Forms.Label();
            this.clbSizes = new System.Windows.Forms.CheckedListBox();
            this.lblEngine = new System.Windows.Forms.Label();
            this.cmbEngine = new System.Windows.Forms.ComboBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.tabReports = new System.Windows.Forms.TabControl();
            this.tabHash = new System.Windows.Forms.TabPage();
            this.gridHash = new Telerik.WinControls.UI.RadGridView();
            this.tabDuplicates = new System.Windows.Forms.TabPage();
            this.gridEngine = new Telerik.WinControls.UI.RadGridView();
            this.pnlDuplicates = new System.Windows.Forms.Panel();
            this.btnExpand = new System.Windows.Forms.Button();
            this.btnCollapse = new System.Windows.Forms.Button();
            this.clbClean = new System.Windows.Forms.CheckedListBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnUnselect = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTotals = new System.Windows.Forms.ToolStripStatusLabel();
            this.pbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.splitMain.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.tabHash.SuspendLayout();
            this.tabDuplicates.SuspendLayout();
            this.pnlDuplicates.SuspendLayout();
            this.ssStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitMain.Name = "splitMain";
            this.splitMain.Size = new System.Drawing.Size(1200, 615);
            this.splitMain.SplitterDistance = 330;
            this.splitMain.Panel1.Controls.Add(this.tvComputer);
            this.splitMain.Panel1.Controls.Add(this.btnAddFolder);
            this.splitMain.Panel1.Controls.Add(this.btnRemoveFolder);
            this.splitMain.Panel1.Controls.Add(this.lstFolders);
            this.splitMain.Panel1.Controls.Add(this.lblDevices);
            this.splitMain.Panel1.Controls.Add(this.clbDevices);
            this.splitMain.Panel1.Controls.Add(this.lblSizes);
            this.splitMain.Panel1.Controls.Add(this.clbSizes);
            this.splitMain.Panel1.Controls.Add(this.lblEngine);
            this.splitMain.Panel1.Controls.Add(this.cmbEngine);
            this.splitMain.Panel1.Controls.Add(this.btnScan);
            this.splitMain.Panel1.Controls.Add(this.btnStop);
            this.splitMain.Panel2.Controls.Add(this.tabReports);
            // 
            // tvComputer
            // 
            this.tvComputer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tvComputer.HideSelection = false;
            this.tvComputer.ImageList = this.imlComputer;
            this.tvComputer.Location = new System.Drawing.Point(3, 3);
            this.tvComputer.Name = "tvComputer";
            this.tvComputer.Size = new System.Drawing.Size(324, 190);
            this.tvComputer.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvComputer_BeforeExpand);
            // 
            // imlComputer
            // 
            this.imlComputer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlComputer.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Location = new System.Drawing.Point(3, 199);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(120, 25);
            this.btnAddFolder.Text = "Add folder";
            this.btnAddFolder.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.Location = new System.Drawing.Point(129, 199);
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Size = new System.Drawing.Size(120, 25);
            this.btnRemoveFolder.Text = "Remove folder";
            this.btnRemoveFolder.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // lstFolders
            // 
            this.lstFolders.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstFolders.Location = new System.Drawing.Point(3, 228);
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.Size = new System.Drawing.Size(324, 82);
            // 
            // lblDevices
            // 
            this.lblDevices.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblDevices.AutoSize = true;
            this.lblDevices.Location = new System.Drawing.Point(3, 314);
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Text = "Devices";
            // 
            // clbDevices
            // 
            this.clbDevices.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.clbDevices.CheckOnClick = true;
            this.clbDevices.Location = new System.Drawing.Point(3, 330);
            this.clbDevices.Name = "clbDevices";
            this.clbDevices.Size = new System.Drawing.Size(324, 49);
            // 
            // lblSizes
            // 
            this.lblSizes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblSizes.AutoSize = true;
            this.lblSizes.Location = new System.Drawing.Point(3, 383);
            this.lblSizes.Name = "lblSizes";
            this.lblSizes.Text = "Size ranges (select one to set its engine)";
            // 
            // clbSizes
            // 
            this.clbSizes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.clbSizes.CheckOnClick = true;
            this.clbSizes.Location = new System.Drawing.Point(3, 399);
            this.clbSizes.Name = "clbSizes";
            this.clbSizes.Size = new System.Drawing.Size(324, 139);
            this.clbSizes.FormattingEnabled = true;
            this.clbSizes.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.EnumItem_Format);
            this.clbSizes.SelectedIndexChanged += new System.EventHandler(this.clbSizes_SelectedIndexChanged);
            // 
            // lblEngine
            // 
            this.lblEngine.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblEngine.AutoSize = true;
            this.lblEngine.Location = new System.Drawing.Point(3, 542);
            this.lblEngine.Name = "lblEngine";
            this.lblEngine.Text = "Engine of the selected size range";
            // 
            // cmbEngine
            // 
            this.cmbEngine.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngine.Location = new System.Drawing.Point(3, 558);
            this.cmbEngine.Name = "cmbEngine";
            this.cmbEngine.Size = new System.Drawing.Size(324, 21);
            this.cmbEngine.FormattingEnabled = true;
            this.cmbEngine.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.EnumItem_Format);
            this.cmbEngine.SelectedIndexChanged += new System.EventHandler(this.cmbEngine_SelectedIndexChanged);
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(3, 585);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(120, 25);
            this.btnScan.Text = "Scan";
            this.btnScan.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(129, 585);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(120, 25);
            this.btnStop.Text = "Stop";
            this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // tabReports
            // 
            this.tabReports.Controls.Add(this.tabHash);
            this.tabReports.Controls.Add(this.tabDuplicates);
            this.tabReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabReports.Name = "tabReports";
            // 
            // tabHash
            // 
            this.tabHash.Controls.Add(this.gridHash);
            this.tabHash.Name = "tabHash";
            this.tabHash.Text = "Hash";
            // 
            // gridHash
            // 
            this.gridHash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHash.Name = "gridHash";
            // 
            // tabDuplicates
            // 
            this.tabDuplicates.Controls.Add(this.gridEngine);
            this.tabDuplicates.Controls.Add(this.pnlDuplicates);
            this.tabDuplicates.Name = "tabDuplicates";
            this.tabDuplicates.Text = "Duplicates";
            // 
            // gridEngine
            // 
            this.gridEngine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEngine.Name = "gridEngine";
            this.gridEngine.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.gridEngine_CommandCellClick);
            this.gridEngine.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.gridEngine_CurrentRowChanged);
            // 
            // pnlDuplicates
            // 
            this.pnlDuplicates.Controls.Add(this.btnExpand);
            this.pnlDuplicates.Controls.Add(this.btnCollapse);
            this.pnlDuplicates.Controls.Add(this.clbClean);
            this.pnlDuplicates.Controls.Add(this.btnSelect);
            this.pnlDuplicates.Controls.Add(this.btnUnselect);
            this.pnlDuplicates.Controls.Add(this.btnRemove);
            this.pnlDuplicates.Controls.Add(this.btnDelete);
            this.pnlDuplicates.Controls.Add(this.btnSave);
            this.pnlDuplicates.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDuplicates.Name = "pnlDuplicates";
            this.pnlDuplicates.Size = new System.Drawing.Size(800, 44);
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(3, 9);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(90, 25);
            this.btnExpand.Text = "Expand all";
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Location = new System.Drawing.Point(96, 9);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(90, 25);
            this.btnCollapse.Text = "Collapse all";
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // clbClean
            // 
            this.clbClean.CheckOnClick = true;
            this.clbClean.Location = new System.Drawing.Point(192, 3);
            this.clbClean.Name = "clbClean";
            this.clbClean.Size = new System.Drawing.Size(180, 38);
            this.clbClean.FormattingEnabled = true;
            this.clbClean.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.EnumItem_Format);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(378, 9);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(70, 25);
            this.btnSelect.Text = "Select";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnUnselect
            // 
            this.btnUnselect.Location = new System.Drawing.Point(451, 9);
            this.btnUnselect.Name = "btnUnselect";
            this.btnUnselect.Size = new System.Drawing.Size(90, 25);
            this.btnUnselect.Text = "Unselect all";
            this.btnUnselect.Click += new System.EventHandler(this.btnUnselect_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(544, 9);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(150, 25);
            this.btnRemove.Text = "Remove from database";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(697, 9);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 25);
            this.btnDelete.Text = "Delete files";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(790, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(70, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Enabled = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtLog
            // 
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(1200, 90);
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblStatus, this.lblTotals, this.pbProgress });
            this.ssStatus.Name = "ssStatus";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotals
            // 
            this.lblTotals.Name = "lblTotals";
            // 
            // pbProgress
            // 
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(150, 16);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1200, 760);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.ssStatus);
            this.Name = "frmMain";
            this.Text = "DuplicatedFilesFinder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.splitMain.ResumeLayout(false);
            this.tabReports.ResumeLayout(false);
            this.tabHash.ResumeLayout(false);
            this.tabDuplicates.ResumeLayout(false);
            this.pnlDuplicates.ResumeLayout(false);
            this.ssStatus.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal System.Windows.Forms.SplitContainer splitMain;
        internal System.Windows.Forms.TreeView tvComputer;
        internal System.Windows.Forms.ImageList imlComputer;
        internal System.Windows.Forms.Button btnAddFolder;
        internal System.Windows.Forms.Button btnRemoveFolder;
        internal System.Windows.Forms.ListBox lstFolders;
        internal System.Windows.Forms.Label lblDevices;
        internal System.Windows.Forms.CheckedListBox clbDevices;
        internal System.Windows.Forms.Label lblSizes;
        internal System.Windows.Forms.CheckedListBox clbSizes;
        internal System.Windows.Forms.Label lblEngine;
        internal System.Windows.Forms.ComboBox cmbEngine;
        internal System.Windows.Forms.Button btnScan;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.TabControl tabReports;
        internal System.Windows.Forms.TabPage tabHash;
        internal Telerik.WinControls.UI.RadGridView gridHash;
        internal System.Windows.Forms.TabPage tabDuplicates;
        internal Telerik.WinControls.UI.RadGridView gridEngine;
        internal System.Windows.Forms.Panel pnlDuplicates;
        internal System.Windows.Forms.Button btnExpand;
        internal System.Windows.Forms.Button btnCollapse;
        internal System.Windows.Forms.CheckedListBox clbClean;
        internal System.Windows.Forms.Button btnSelect;
        internal System.Windows.Forms.Button btnUnselect;
        internal System.Windows.Forms.Button btnRemove;
        internal System.Windows.Forms.Button btnDelete;
        internal System.Windows.Forms.Button btnSave;
        internal System.Windows.Forms.TextBox txtLog;
        internal System.Windows.Forms.StatusStrip ssStatus;
        internal System.Windows.Forms.ToolStripStatusLabel lblStatus;
        internal System.Windows.Forms.ToolStripStatusLabel lblTotals;
        internal System.Windows.Forms.ToolStripProgressBar pbProgress;
    }
}
