/*
 * Drives a scan-then-review cycle: the user picks folders from the computer tree, checks devices
 * and size ranges, and sets a hash engine per range. Scan walks the folders into mScanFiles and
 * starts each dffHashThread that GetHashThreads returns. Worker callbacks reach the form through
 * BeginInvoke, and once every thread has reported completion the results are imported into mSystem
 * and the duplicates report is rebuilt. mSystem holds the database loaded at startup and saved on
 * close when changed, and its change callback toggles btnSave. The duplicates tab then selects,
 * removes or deletes files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls.UI;

namespace DuplicatedFilesFinder
{
    /// <summary>
    /// The main window: folders to scan on the left, the hash and duplicates reports on the right.
    /// Worker threads reach it only through BeginInvoke.
    /// </summary>
    internal partial class frmMain : Form
    {
        /// <summary>
        /// Created in the constructor with SystemChangeEvent as its change callback, which copes
        /// with calls from any thread.
        /// </summary>
        private dffSystem mSystem;
        /// <summary>
        /// Engine for each size range; the combo box edits the entry of the range selected in
        /// clbSizes.
        /// </summary>
        private Dictionary<enmRangeSize, enmEngineType> mEngines = new Dictionary<enmRangeSize, enmEngineType>();
        /// <summary>
        /// Files found by the latest scan, keyed by full name, so a file reached through two
        /// overlapping folders is kept once; Scan replaces it with a new dictionary.
        /// </summary>
        private Dictionary<string, dffFile> mScanFiles = new Dictionary<string, dffFile>();
        /// <summary>
        /// Threads of the current scan; the scan counts as finished when mHashThreadsCompleted
        /// reaches this dictionary's count.
        /// </summary>
        private Dictionary<string, dffHashThread> mHashThreads = new Dictionary<string, dffHashThread>();
        /// <summary>
        /// Only touched on the UI thread, inside BeginInvoke or click handlers, so it needs no
        /// lock.
        /// </summary>
        private HashSet<dffHashThread> mHashThreadsCompleted = new HashSet<dffHashThread>();

        public frmMain()
        {
            InitializeComponent();

            mSystem = new dffSystem(SystemChangeEvent);

            // Every enmRangeSize gets an entry, so the lookups in clbSizes_SelectedIndexChanged
            // never miss a key.
            foreach (enmRangeSize range in Enum.GetValues(typeof(enmRangeSize)))
            {
                mEngines[range] = enmEngineType.SHA1;
            }
        }

        //************************************************
        private void frmMain_Load(object sender, EventArgs e)
        {
            // One empty 16x16 bitmap per enmImageType member, so the list has an image at every
            // index the enum names.
            foreach (enmImageType imageType in Enum.GetValues(typeof(enmImageType)))
            {
                imlComputer.Images.Add(new Bitmap(16, 16));
            }
            Framework.ComputerTree(tvComputer, AddLog);

            Framework.LoadDevicesToCheckedListBox(clbDevices);
            Framework.LoadSizesToCheckedListBox(clbSizes);
            Framework.LoadCleanOptionsToCheckedListBox(clbClean);
            // The combo box is bound to the enum values; EnumItem_Format supplies their localized
            // text.
            cmbEngine.DataSource = Enum.GetValues(typeof(enmEngineType));

            ReportControl.InizializzaReportHashFiles(gridHash);
            ReportControl.InizializzaReportEngineFiles(gridEngine);

            // The database is read only if its file exists and Load returns a node; loading then
            // continues asynchronously through LoadStart, LoadProgress and LoadEnd.
            if (Database.Exist(Framework.DatabasePath()))
            {
                XmlNode node = Database.Load(Framework.DatabasePath());

                if (node != null)
                {
                    mSystem.LoadAsync(node, LoadStart, LoadProgress, LoadEnd);
                }
            }
        }
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop is requested on the threads of the last scan before the save check.
            StopHashThreads();

            if (mSystem.Changed)
            {
                Database.Save(mSystem, Framework.DatabasePath());
            }
        }
        private void EnumItem_Format(object sender, ListControlConvertEventArgs e)
        {
            // Format handler of clbSizes, cmbEngine and clbClean; each list item must be an Enum
            // value.
            e.Value = ((Enum)e.ListItem).Localize();
        }

        //************************************************
        private void LoadStart(int elements)
        {
            // Called from the loading side, so every UI change is posted; the element count
            // becomes the progress bar maximum.
            BeginInvoke((MethodInvoker)delegate
            {
                SetStatus(enmMessageStatus.LoadingDatabase);
                pbProgress.Maximum = elements;
                pbProgress.Value = 0;
            });
        }
        private void LoadProgress(int count)
        {
            // Clamped because a ProgressBar throws on a value above Maximum; count 120 with
            // Maximum 100 shows 100.
            BeginInvoke((MethodInvoker)delegate { pbProgress.Value = Math.Min(count, pbProgress.Maximum); });
        }
        private void LoadEnd()
        {
            // Rebuilds the duplicates report on the UI thread once loading ends, with a status
            // message before and after.
            BeginInvoke((MethodInvoker)delegate
            {
                SetStatus(enmMessageStatus.PopulatingView);
                LoadReport();
                SetStatus(enmMessageStatus.Ready);
            });
        }
        private void SystemChangeEvent(dffSystem sender)
        {
            // InvokeRequired picks between posting to the UI thread and setting the button
            // directly.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { btnSave.Enabled = sender.Changed; });
            }
            else
            {
                btnSave.Enabled = sender.Changed;
            }
        }

        //************************************************
        private void tvComputer_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A single child with empty text marks a node whose subfolders aren't listed yet;
            // DirectoriesTree fills it then.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == string.Empty)
            {
                Framework.DirectoriesTree(e.Node, AddLog);
            }
        }
        /// <summary>
        /// A Desktop node's path is built as DirectoriesTree builds it.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            if (tvComputer.SelectedNode == null)
            {
                return;
            }

            // FullPath joins node texts with backslashes; the trailing one keeps entries uniform,
            // so "Desktop\Docs" becomes "Desktop\Docs\" and, below, the desktop folder path plus
            // "\Docs\".
            string path = tvComputer.SelectedNode.FullPath + @"\";
            if (path.Split('\\')[0] == "Desktop")
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + path.Substring("Desktop".Length);
            }

            // Exact string match keeps the same path from being listed twice.
            if (!lstFolders.Items.Contains(path))
            {
                lstFolders.Items.Add(path);
            }
        }
        private void btnRemoveFolder_Click(object sender, EventArgs e)
        {
            if (lstFolders.SelectedIndex >= 0)
            {
                lstFolders.Items.RemoveAt(lstFolders.SelectedIndex);
            }
        }
        private void clbSizes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (clbSizes.SelectedItem != null)
            {
                // The item is unboxed as int, then cast to enmRangeSize, so the list's items must
                // be enum values whose numbers match enmRangeSize; setting cmbEngine then raises
                // cmbEngine_SelectedIndexChanged, which writes back the same engine.
                cmbEngine.SelectedItem = mEngines[(enmRangeSize)(int)clbSizes.SelectedItem];
            }
        }
        private void cmbEngine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (clbSizes.SelectedItem != null && cmbEngine.SelectedItem != null)
            {
                // Without a selected range the engine choice is not stored.
                mEngines[(enmRangeSize)(int)clbSizes.SelectedItem] = (enmEngineType)cmbEngine.SelectedItem;
            }
        }

        //************************************************
        private void btnScan_Click(object sender, EventArgs e)
        {
            // Files are gathered synchronously on the UI thread before any hashing starts.
            mScanFiles = new Dictionary<string, dffFile>();
            foreach (string folder in Framework.ListBoxToList(lstFolders.Items))
            {
                ScanFolder(new DirectoryInfo(folder));
            }
            ReportControl.LoadReportHashFiles(gridHash, mScanFiles);
            tabReports.SelectedTab = tabHash;

            btnScan.Enabled = false;
            btnStop.Enabled = true;

            // Completed set and thread list are both reset, so HashThreadCompleted counts only
            // against this scan.
            mHashThreadsCompleted.Clear();
            mHashThreads = dffHashThread.GetHashThreads(mScanFiles);
            foreach (dffHashThread hashThread in mHashThreads.Values)
            {
                hashThread.HashThreadCompleted = HashThreadCompleted;
                // Each thread gets its own copy of mEngines, so engine changes made during the
                // scan don't reach running threads.
                hashThread.Start(new Dictionary<enmRangeSize, enmEngineType>(mEngines), HashFileStatus, HashFileError);
            }
        }
        /// <summary>
        /// Takes the files of checked sizes and devices, the device named as
        /// LoadDevicesToCheckedListBox names it; a folder that can't be read is logged and skipped.
        /// </summary>
        private void ScanFolder(DirectoryInfo folder)
        {
            try
            {
                foreach (FileInfo fileInfo in folder.GetFiles())
                {
                    dffFile file = new dffFile(fileInfo);
                    // Root.Name such as "D:\" loses its last character below, giving "D:".
                    string root = fileInfo.Directory.Root.Name;

                    // RangeSize is cast through int to enmSizeFilter, the type tested against the
                    // checked size items.
                    if (clbSizes.CheckedItems.Contains((enmSizeFilter)(int)file.RangeSize)
                        && clbDevices.CheckedItems.Contains(root.Substring(0, root.Length - 1))
                        && !mScanFiles.ContainsKey(file.FullName))
                    {
                        // Only accepted files are marked InQueue for the hash threads.
                        file.Status = enmCalculatingStatus.InQueue;
                        mScanFiles.Add(file.FullName, file);
                    }
                }

                // Recursion sits inside the try, so when a folder's files can't be listed its
                // subfolders are skipped too; a failing subfolder is caught by its own call.
                foreach (DirectoryInfo subFolder in folder.GetDirectories())
                {
                    ScanFolder(subFolder);
                }
            }
            catch (Exception ex)
            {
                AddLog(folder.FullName + ": " + ex.Message);
            }
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            StopHashThreads();
        }
        /// <summary>
        /// Called by Stop and on closing; before any scan the dictionary is empty and the loop does
        /// nothing.
        /// </summary>
        private void StopHashThreads()
        {
            foreach (dffHashThread hashThread in mHashThreads.Values)
            {
                hashThread.Stop();
            }
        }
        private void HashFileStatus(dffFile file)
        {
            // Comes from a hash thread; only a grid refresh is posted to the UI thread.
            BeginInvoke(new UiHashFileCompleted(HashFileCompleted), file);
        }
        private void HashFileCompleted(dffFile file)
        {
            gridHash.MasterTemplate.Refresh();
        }
        private void HashFileError(dffFile file, Exception ex)
        {
            // Logged on the UI thread as the file's full name and the exception message.
            BeginInvoke(new UiAddLog(AddLog), file.FullName + ": " + ex.Message);
        }
        private void HashThreadCompleted(dffHashThread sender)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                // A HashSet ignores a second completion report from the same thread.
                mHashThreadsCompleted.Add(sender);

                // With three threads, only the third report imports the results, rebuilds the
                // report and re-enables Scan.
                if (mHashThreadsCompleted.Count == mHashThreads.Count)
                {
                    mSystem.ImportsScanResult(mScanFiles);
                    gridHash.MasterTemplate.Refresh();
                    LoadReport();
                    tabReports.SelectedTab = tabDuplicates;

                    btnScan.Enabled = true;
                    btnStop.Enabled = false;
                }
            });
        }

        //************************************************
        private void LoadReport()
        {
            ReportControl.LoadReportEngineFiles(gridEngine, mSystem);
            // Shows the duplicated file count and the duplicated space as FormatBytes text,
            // separated by " - ".
            lblTotals.Text = string.Format("{0} - {1}", mSystem.CountFilesDuplicated(), Framework.FormatBytes(mSystem.CountSpaceDuplicated()));
        }
        private void btnExpand_Click(object sender, EventArgs e)
        {
            ReportControl.ExpandRows(gridEngine.ChildRows);
        }
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            ReportControl.CollapseRows(gridEngine.ChildRows);
        }
        private void gridEngine_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            // A null current row, or a row not bound to a dffFile, leaves the status text
            // unchanged.
            dffFile file = e.CurrentRow != null ? e.CurrentRow.DataBoundItem as dffFile : null;

            if (file != null)
            {
                lblStatus.Text = string.Format(enmMessageStatus.SelectedFileInfo.Localize(), file.FileInfo.Name, file.FormatBytes());
            }
        }
        private void gridEngine_CommandCellClick(object sender, GridViewCellEventArgs e)
        {
            // explorer.exe /select,"path" opens the folder with the file highlighted; the cast
            // requires command cells to sit on rows bound to dffFile.
            Process.Start("explorer.exe", "/select,\"" + ((dffFile)e.Row.DataBoundItem).FullName + "\"");
        }
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The two checked options go to CleanFiles as flags; the grid is refreshed, not
            // reloaded.
            mSystem.CleanFiles(clbClean.CheckedItems.Contains(enmCleanOption.UnexistingFiles), clbClean.CheckedItems.Contains(enmCleanOption.UniqueFiles));
            gridEngine.MasterTemplate.Refresh();
        }
        private void btnUnselect_Click(object sender, EventArgs e)
        {
            mSystem.UnselectFiles();
            gridEngine.MasterTemplate.Refresh();
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removal changes the groups, so the report is rebuilt rather than refreshed.
            mSystem.RemoveFilesChecked();
            LoadReport();
        }
        /// <summary>
        /// Refused while a group would lose its last unchecked copy on disk; the entries of the
        /// deleted files then leave the database.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!mSystem.IsValidSelectionsFiles())
            {
                MessageBox.Show(enmMessageBox.InvalidSelectionsFiles.Localize(), Application.ProductName);
                return;
            }

            // Collects the files DeleteFiles reports as deleted; failed ones are only logged and
            // stay in the database.
            List<dffFile> deleted = new List<dffFile>();
            mSystem.DeleteFiles(
                delegate(dffFile file)
                {
                    deleted.Add(file);
                    AddLog("Deleted " + file.FullName);
                },
                delegate(dffFile file, Exception ex) { AddLog(file.FullName + ": " + ex.Message); });

            // Entries leave mSystem only after DeleteFiles has returned.
            foreach (dffFile file in deleted)
            {
                mSystem.RemoveFile(file);
            }
            LoadReport();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves on demand; btnSave is enabled only while mSystem reports changes.
            Database.Save(mSystem, Framework.DatabasePath());
        }

        //************************************************
        private void SetStatus(enmMessageStatus status)
        {
            // Must run on the UI thread; worker paths reach it through BeginInvoke.
            lblStatus.Text = status.Localize();
        }
        private void AddLog(string message)
        {
            // Must run on the UI thread; HashFileError posts to it with BeginInvoke.
            txtLog.AppendText(message + Environment.NewLine);
        }
    }
}
