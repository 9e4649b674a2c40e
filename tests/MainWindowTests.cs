/*
 * These tests open frmMain, press its buttons and set its controls, then pump the Windows Forms
 * message loop until the work they started has finished. The constructor builds a root folder with
 * a scan folder inside it. a.txt and sub/b.txt there hold the same 12 bytes, and c.txt holds
 * different content, so a scan reports one group of two copies and one single file. Pump,
 * ClickCell and CloseMessageBox let a test wait for worker results, raise grid cell clicks and
 * close modal message boxes without a user. Paths are split on '/' and PATH is joined with ':', so
 * the tests expect a Unix-style host.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;
using Xunit;

namespace DuplicatedFilesFinder.Tests
{
    /// <summary>
    /// Each feature of the main window, through its own handlers, on folders made for the test; the
    /// database goes to a temporary XDG_CONFIG_HOME.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// The root itself is created by the constructor, and Dispose deletes everything under it,
        /// the database included.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "dff-" + Guid.NewGuid().ToString("N"));
        private readonly string mFolder;
        private frmMain mWindow;

        public MainWindowTests()
        {
            // One CreateDirectory call makes the root, scan and sub, and Parent gives back the
            // scan folder.
            mFolder = Directory.CreateDirectory(Path.Combine(mRoot, "scan", "sub")).Parent.FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(mRoot, "config"));
            RadGridLocalizationProvider.CurrentProvider = new RadGridLocalizeProvider();

            // "hello world\n" is 12 bytes. With one extra copy the totals label reads "1 - 12
            // Bytes".
            File.WriteAllText(Path.Combine(mFolder, "a.txt"), "hello world\n");
            File.WriteAllText(Path.Combine(mFolder, "sub", "b.txt"), "hello world\n");
            File.WriteAllText(Path.Combine(mFolder, "c.txt"), "other content");
        }

        public void Dispose()
        {
            // mWindow stays null in tests that never call Open.
            if (mWindow != null)
            {
                mWindow.Dispose();
            }
            Directory.Delete(mRoot, true);
        }

        private void Open()
        {
            mWindow = new frmMain();
            mWindow.Show();
            // DoEvents runs the messages queued by Show, so the window's load handlers have run
            // before the test goes on.
            Application.DoEvents();
        }

        private void Scan()
        {
            mWindow.lstFolders.Items.Add(mFolder);
            mWindow.btnScan.PerformClick();
            // The scan counts as finished once the scan button is enabled again.
            Pump(() => mWindow.btnScan.Enabled);
        }

        /// <summary>
        /// Polls the condition while pumping messages, so UI-thread work posted by workers can run.
        /// The test fails after 30 seconds.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static DataGridView View(RadGridView grid)
        {
            // The RadGridView's first child control is the DataGridView that holds its rows.
            return (DataGridView)grid.Controls[0];
        }

        private static void ClickCell(RadGridView grid, int column, int row)
        {
            // OnCellClick is protected, so it is called through reflection to raise CellClick as a
            // real click on that cell would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(View(grid), new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        private dffFile Copy(int group, int copy)
        {
            // group indexes the top-level group rows, and copy indexes the file rows under that
            // group.
            return (dffFile)mWindow.gridEngine.ChildRows[group].ChildRows[copy].DataBoundItem;
        }

        private dffFile[] Reported()
        {
            return mWindow.gridEngine.ChildRows.SelectMany(row => row.ChildRows).Select(row => (dffFile)row.DataBoundItem).ToArray();
        }

        /// <summary>
        /// Runs the action, closing the message box it shows; returns that box's text, or null.
        /// </summary>
        private static string CloseMessageBox(Action action)
        {
            string text = null;
            // A Windows Forms timer ticks only while messages are pumped. The modal box pumps them
            // while action is blocked in it, so the tick can find and close the box. If no box
            // appears while action runs, text stays null.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        // The box's text is read from its private msgbox_text field through
                        // reflection before the box is closed.
                        text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }

        [Fact]
        public void StartLoadsTheSavedDatabaseAndShowsItsDuplicates()
        {
            dffSystem saved = new dffSystem();
            foreach (string path in Directory.GetFiles(mFolder, "*", SearchOption.AllDirectories))
            {
                dffFile file = new dffFile(new FileInfo(path));
                file.CalculateSHA1Hash();
                saved.AddFile(file);
            }
            // The database is saved before the window opens, so the window has to load it at
            // start. The test waits until the status shows Ready.
            Database.Save(saved, Framework.DatabasePath());

            Open();
            Pump(() => mWindow.lblStatus.Text == enmMessageStatus.Ready.Localize());

            Assert.Equal(2, mWindow.gridEngine.ChildRows.Count);
            Assert.Equal("1 - 12 Bytes", mWindow.lblTotals.Text);
        }

        [Fact]
        public void SecondStartShowsAlreadyRunningAndEnds()
        {
            // Holding the named mutex makes Program.Main find another instance. The test expects
            // the AlreadyRunning text in its message box.
            using (new Mutex(true, "DuplicatedFilesFinder"))
            {
                Assert.Equal(enmMessageBox.AlreadyRunning.Localize(), CloseMessageBox(Program.Main));
            }
        }

        [Fact]
        public void TheTreeOpensFoldersLazilyAndTheChosenOneGoesToTheList()
        {
            // The empty folder checks that a folder with no subfolders still appears as a child.
            Directory.CreateDirectory(Path.Combine(mFolder, "empty"));
            Open();
            Assert.Equal("Desktop", mWindow.tvComputer.Nodes[0].Text);
            // The tree holds Desktop first and then one node per drive, so Nodes[1] is the first
            // drive.
            Assert.Equal(DriveInfo.GetDrives().Length + 1, mWindow.tvComputer.Nodes.Count);

            TreeNode node = mWindow.tvComputer.Nodes[1];
            foreach (string name in mFolder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(child => child.Text == name);
            }
            // Expanding, collapsing and expanding again must not add the children twice. The
            // assertion expects exactly "empty" and "sub".
            node.Expand();
            node.Collapse();
            node.Expand();
            Assert.Equal(new[] { "empty", "sub" }, node.Nodes.Cast<TreeNode>().Select(child => child.Text).OrderBy(name => name));

            mWindow.tvComputer.SelectedNode = node;
            mWindow.btnAddFolder.PerformClick();
            // The folder is added in backslash form with a trailing backslash, whatever the host's
            // separator is.
            Assert.Equal(new object[] { mFolder.Replace('/', '\\') + "\\" }, mWindow.lstFolders.Items.Cast<object>());
            mWindow.lstFolders.SelectedIndex = 0;
            mWindow.btnRemoveFolder.PerformClick();
            Assert.Empty(mWindow.lstFolders.Items);
        }

        [Fact]
        public void ScanHashesCheckedSizesWithTheirEngineAndGroupsEqualFiles()
        {
            // At 2000 bytes this file falls in the 1K-10K range, which the test unchecks, so it
            // must not be hashed.
            File.WriteAllText(Path.Combine(mFolder, "skipped.txt"), new string('x', 2000));
            Open();
            Assert.Equal(DriveInfo.GetDrives().Length, mWindow.clbDevices.CheckedItems.Count);
            Assert.Equal(enmSizeFilter.Less_05K.Localize(), mWindow.clbSizes.GetItemText(enmSizeFilter.Less_05K));

            mWindow.clbSizes.SetItemChecked(mWindow.clbSizes.Items.IndexOf(enmSizeFilter.Between_1K_To_10K), false);
            // The test selects Less_05K and then MD5, and expects each of the three files, all
            // under 512 bytes, to get an MD5 hash.
            mWindow.clbSizes.SelectedItem = enmSizeFilter.Less_05K;
            mWindow.cmbEngine.SelectedItem = enmEngineType.MD5;
            Scan();

            dffFile[] hashed = mWindow.gridHash.ChildRows.Select(row => (dffFile)row.DataBoundItem).ToArray();
            Assert.Equal(3, hashed.Length);
            Assert.All(hashed, file => Assert.NotEqual(string.Empty, file.HashMD5));
            Assert.Equal(new[] { 1, 2 }, mWindow.gridEngine.ChildRows.Select(row => row.ChildRows.Count).OrderBy(count => count));
        }

        [Fact]
        public void StopEndsTheWorkers()
        {
            string large = Path.Combine(mFolder, "large.bin");
            using (FileStream stream = File.Create(large))
            {
                // A 1 GiB file of zeros keeps the workers busy long enough for Stop to land during
                // the scan.
                stream.SetLength(1L << 30);
            }
            Open();
            mWindow.lstFolders.Items.Add(mFolder);

            mWindow.btnScan.PerformClick();
            mWindow.btnStop.PerformClick();
            // After Stop, the large file must not have reached the report.
            Pump(() => mWindow.btnScan.Enabled);

            Assert.DoesNotContain(large, Reported().Select(file => file.FullName));
        }

        [Fact]
        public void ReportExpandsCollapsesAndShowsTotalsAndTheSelectedFile()
        {
            Open();
            Scan();

            mWindow.btnExpand.PerformClick();
            Assert.All(mWindow.gridEngine.ChildRows, row => Assert.True(row.IsExpanded));
            Assert.Equal("1 - 12 Bytes", mWindow.lblTotals.Text);

            // Row 1 is the first copy of the first group once all groups are expanded. Making it
            // current puts its name and size in the status label.
            View(mWindow.gridEngine).CurrentCell = View(mWindow.gridEngine).Rows[1].Cells[3];
            Assert.Equal(string.Format(enmMessageStatus.SelectedFileInfo.Localize(), Copy(0, 0).FileInfo.Name, Copy(0, 0).FormatBytes()), mWindow.lblStatus.Text);

            mWindow.btnCollapse.PerformClick();
            Assert.All(mWindow.gridEngine.ChildRows, row => Assert.False(row.IsExpanded));
        }

        [Fact]
        public void GoToFolderOpensExplorerOnTheCopy()
        {
            string bin = Directory.CreateDirectory(Path.Combine(mRoot, "bin")).FullName;
            string log = Path.Combine(mRoot, "explorer.log");
            // The fake explorer writes its arguments to a temporary file and then renames it. The
            // log therefore appears complete, and Pump cannot read it half written.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$@\" > " + log + ".tmp && mv " + log + ".tmp " + log + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the bin folder first on PATH makes the window start this script when it asks
            // for explorer. PATH is restored in finally.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Open();
                Scan();
                mWindow.btnExpand.PerformClick();

                // A click on column 1 of the first copy's row should start explorer with
                // "/select," and that copy's path.
                ClickCell(mWindow.gridEngine, 1, 1);
                Pump(() => File.Exists(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Equal("/select," + Copy(0, 0).FullName, File.ReadAllText(log).Trim());
        }

        [Fact]
        public void CopiesAreMarkedByTickOrByCleanOptionsAndUnselected()
        {
            Open();
            Scan();
            mWindow.btnExpand.PerformClick();

            // Column 2 holds the tick box, so this click marks the first copy.
            ClickCell(mWindow.gridEngine, 2, 1);
            Assert.True(Copy(0, 0).Checked);
            mWindow.btnUnselect.PerformClick();
            Assert.DoesNotContain(Reported(), file => file.Checked);

            // With the missing-files option off, Select should mark only c.txt, the one file
            // without a copy.
            mWindow.clbClean.SetItemChecked(mWindow.clbClean.Items.IndexOf(enmCleanOption.UnexistingFiles), false);
            mWindow.btnSelect.PerformClick();
            Assert.Equal(new[] { "c.txt" }, Reported().Where(file => file.Checked).Select(file => file.FileInfo.Name));
        }

        [Fact]
        public void RemoveTakesTheMarkedEntriesOutOfTheDatabase()
        {
            Open();
            Scan();
            mWindow.clbClean.SetItemChecked(mWindow.clbClean.Items.IndexOf(enmCleanOption.UnexistingFiles), false);
            mWindow.btnSelect.PerformClick();

            // Remove takes c.txt out of the report and database but leaves the file on disk.
            mWindow.btnRemove.PerformClick();

            Assert.Equal(new[] { "a.txt", "b.txt" }, Reported().Select(file => file.FileInfo.Name).OrderBy(name => name));
            Assert.True(File.Exists(Path.Combine(mFolder, "c.txt")));
        }

        [Fact]
        public void DeleteIsRefusedWhenAGroupWouldLoseItsLastCopyElseDeletesTheMarkedFiles()
        {
            Open();
            Scan();
            // The default options mark c.txt, which is its group's only copy, so Delete is refused
            // with InvalidSelectionsFiles and the file stays.
            mWindow.btnSelect.PerformClick();
            Assert.Equal(enmMessageBox.InvalidSelectionsFiles.Localize(), CloseMessageBox(mWindow.btnDelete.PerformClick));
            Assert.True(File.Exists(Path.Combine(mFolder, "c.txt")));

            mWindow.btnUnselect.PerformClick();
            mWindow.btnExpand.PerformClick();
            int group = mWindow.gridEngine.ChildRows.ToList().FindIndex(row => row.ChildRows.Count == 2);
            dffFile copy = Copy(group, 0);
            // The view row index counts one header row plus the copy rows for each group before
            // this one, then 1 for the first copy. If a one-file group comes first, 2 + 1 gives
            // row 3.
            ClickCell(mWindow.gridEngine, 2, mWindow.gridEngine.ChildRows.Take(group).Sum(row => 1 + row.ChildRows.Count) + 1);
            // A valid deletion shows no message box, so the text is null.
            Assert.Null(CloseMessageBox(mWindow.btnDelete.PerformClick));

            Assert.False(File.Exists(copy.FullName));
            Assert.DoesNotContain(copy, Reported());
            Assert.Contains(copy.FullName, mWindow.txtLog.Text);
        }

        [Fact]
        public void SaveWritesTheDatabaseAndClosingSavesUnsavedChanges()
        {
            Open();
            // Save is enabled only while there are unsaved changes: off at start, on after a scan,
            // off after saving, and on again after Select.
            Assert.False(mWindow.btnSave.Enabled);
            Scan();
            Assert.True(mWindow.btnSave.Enabled);

            mWindow.btnSave.PerformClick();
            Assert.True(Database.Exist(Framework.DatabasePath()));
            Assert.False(mWindow.btnSave.Enabled);

            mWindow.btnSelect.PerformClick();
            Assert.True(mWindow.btnSave.Enabled);
            // Closing with the Select marks unsaved must write them, so the reloaded database has
            // c.txt marked.
            mWindow.Close();

            dffSystem saved = new dffSystem();
            saved.Load(Database.Load(Framework.DatabasePath()), count => { }, count => { }, () => { });
            Assert.True(saved.Files[Path.Combine(mFolder, "c.txt")].Checked);
        }
    }
}
