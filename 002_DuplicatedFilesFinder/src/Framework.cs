/*
 * Static helpers for the Windows Forms interface: they locate the executable and per-user data
 * folders, convert list contents, format byte counts and fill controls. ComputerTree and
 * DirectoriesTree work as a pair to browse folders lazily. Every node that may have children gets
 * an empty placeholder child, so the tree shows an expand marker. When the node is expanded,
 * DirectoriesTree swaps that placeholder for the real subfolders. The tree builders send errors to
 * the caller's UiAddLog delegate instead of throwing them.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;


namespace DuplicatedFilesFinder
{
    internal static class Framework
    {
        public static string ApplicationPath()
        {
            return new FileInfo(Application.ExecutablePath).DirectoryName;
        }
        /// <summary>
        /// Creates the per-user roaming folder named after the product on first use, so callers
        /// such as Database.Save can write into it straight away.
        /// </summary>
        public static string DatabasePath()
        {
            string ApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Application.ProductName;

            if (!System.IO.Directory.Exists(ApplicationData))
            {
                System.IO.Directory.CreateDirectory(ApplicationData);
            }

            return ApplicationData;
        }
        /// <summary>
        /// Each item is cast to string by the foreach, so a non-string item in the collection
        /// throws InvalidCastException.
        /// </summary>
        public static List<string> ListBoxToList(ListBox.ObjectCollection items)
        {
            List<string> lstItems = new List<string>();

            foreach (string item in items)
            {
                lstItems.Add(item);
            }

            return lstItems;
        }
        /// <summary>
        /// Picks the largest binary unit the value reaches and prints at most two decimals, with
        /// trailing zeros dropped. For example, 1536 gives 1.5 KB, 1048576 gives 1 MB and 5 gives 5
        /// Bytes. Zero and negative lengths give "0 Bytes".
        /// </summary>
        public static string FormatBytes(long Length)
        {
            string BytesFormated;

            if (Length >= 0x40000000)
            {
                decimal GigaB = decimal.Divide(Length, 0x40000000);

                BytesFormated = string.Format("{0:##.##} GB", GigaB);
            }
            else if (Length >= 0x100000)
            {
                decimal MegaB = decimal.Divide(Length, 0x100000);

                BytesFormated = string.Format("{0:##.##} MB", MegaB);
            }
            else if (Length >= 0x400)
            {
                decimal KiloB = decimal.Divide(Length, 0x400);

                BytesFormated = string.Format("{0:##.##} KB", KiloB);
            }

            else if (Length > 0 && Length < 1024)
            {
                decimal Bytes = Length;

                BytesFormated = string.Format("{0:##.##} Bytes", Bytes);
            }
            else
            {
                BytesFormated = "0 Bytes";
            }

            return BytesFormated;
        }
        /// <summary>
        /// Returns the numeric values as strings, not the member names; an enum with values 0 and 1
        /// yields "0" and "1". Unboxing each value to int requires an enum whose underlying type is
        /// int.
        /// </summary>
        public static object[] EnumToObjects(Type enumtype)
        {
            List<string> lstItems = new List<string>();

            foreach (int value in Enum.GetValues(enumtype))
            {
                lstItems.Add(value.ToString());
            }

            return lstItems.ToArray();
        }
        /// <summary>
        /// Rebuilds the root level of the tree: a Desktop node followed by one node per drive. Each
        /// node has a placeholder child so that DirectoriesTree can fill it on expansion.
        /// </summary>
        public static void ComputerTree(TreeView tw, UiAddLog addLog)
        {

            try
            {
                tw.Nodes.Clear();

                TreeNode treeNode = new TreeNode();
                treeNode.Text = "Desktop";
                treeNode.Tag = "Desktop";
                // The empty child exists only to make the node expandable; DirectoriesTree removes
                // it when it loads the real folders.
                treeNode.Nodes.Add("");

                tw.Nodes.Add(treeNode);
                treeNode.ImageIndex = (int)enmImageType.Desktop;
                treeNode.SelectedImageIndex = (int)enmImageType.Desktop;

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    TreeNode tn = new TreeNode();
                    if (drive.DriveType == DriveType.Fixed)
                    {
                        tn.ImageIndex = (int)enmImageType.ComputerDrive;
                        tn.SelectedImageIndex = (int)enmImageType.ComputerDrive;
                    }
                    else if (drive.DriveType == DriveType.CDRom)
                    {
                        tn.ImageIndex = (int)enmImageType.CDRom;
                        tn.SelectedImageIndex = (int)enmImageType.CDRom;
                    }
                    else if (drive.DriveType == DriveType.Network)
                    {
                        tn.ImageIndex = (int)enmImageType.Network;
                        tn.SelectedImageIndex = (int)enmImageType.Network;
                    }
                    else if (drive.DriveType == DriveType.Removable)
                    {
                        tn.ImageIndex = (int)enmImageType.Removable;
                        tn.SelectedImageIndex = (int)enmImageType.Removable;
                    }
                    else 
                    {
                        tn.ImageIndex = (int)enmImageType.Unknown;
                        tn.SelectedImageIndex = (int)enmImageType.Unknown;
                    }

                    // Drops the trailing separator from the drive name, so "C:\" is shown as "C:".
                    // Tree paths such as "C:\Windows" then come out with a single separator.
                    tn.Text = drive.Name.Substring(0, drive.Name.Length - 1);
                    tn.Nodes.Add(string.Empty);
                    tw.Nodes.Add(tn);
                }
            }
            catch (Exception ex)
            {
                addLog(ex.Message);
            }
        }
        /// <summary>
        /// Fills an expanding node with its subfolders and returns the same node. It assumes the
        /// first child is the placeholder added when the node was created.
        /// </summary>
        public static TreeNode DirectoriesTree(TreeNode tn, UiAddLog addLog)
        {

            try
            {
                DirectoryInfo oDir;
                char[] ca = { '\\' };
                string[] arrSplit;
                string strPath = "";
                // The split relies on the tree's path separator being a backslash. A path starting
                // at the Desktop root node is mapped onto the real desktop folder. For example,
                // "Desktop\Photos\2020" becomes the desktop directory followed by "Photos\2020\".
                if (tn.FullPath.Split(ca)[0] == "Desktop")
                {
                    strPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)+@"\";

                    arrSplit = tn.FullPath.Split(ca);
                    for (int i = 1; i < arrSplit.Length; i++)
                    {
                        strPath = strPath + arrSplit[i] + @"\";
                    }

                    oDir = new DirectoryInfo(strPath);
                }
                else
                {
                    oDir = new DirectoryInfo(tn.FullPath + @"\");
                }

                // The placeholder is removed before listing, so if GetDirectories then fails, the
                // node is left with no children and the error is logged.
                tn.Nodes[0].Remove();

                foreach (DirectoryInfo di in oDir.GetDirectories())
                {
                    // Folders with the System attribute are not shown.
                    if ((di.Attributes & FileAttributes.System) != FileAttributes.System)
                        try
                        {
                            TreeNode dirNode = new TreeNode();
                            dirNode.Text = di.Name;
                            dirNode.ImageIndex = (int)enmImageType.Directory;
                            dirNode.SelectedImageIndex = (int)enmImageType.Directory;
                            // A child gets its own placeholder only when it has subfolders, so
                            // leaf folders show no expand marker.
                            if (di.GetDirectories().Length > 0)
                                dirNode.Nodes.Add(string.Empty);
                            tn.Nodes.Add(dirNode);
                        }
                        catch
                        {
                        }
                }
            }
            catch (Exception ex)
            {
                addLog(ex.Message);
            }

            return tn;
        }
        public static void LoadDevicesToCheckedListBox(CheckedListBox clb)
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Every drive is added already checked, with the trailing separator removed as in
                // ComputerTree.
                clb.Items.Add(drive.Name.Substring(0,drive.Name.Length-1), true);
            }
        }
        public static void LoadCleanOptionsToCheckedListBox(CheckedListBox clb)
        {
            // Binds the enum values as items and then checks every one, so all options start
            // selected.
            clb.DataSource = Enum.GetValues(typeof(enmCleanOption));

            for (int Item = 0; Item < clb.Items.Count; Item++)
            {
                clb.SetItemChecked(Item, true);
            }
        }
        public static void LoadSizesToCheckedListBox(CheckedListBox clb)
        {
            clb.DataSource = Enum.GetValues(typeof(enmSizeFilter));

            for (int Item = 0; Item < clb.Items.Count; Item++)
            {
                clb.SetItemChecked(Item, true);
            }
        }
    }
}
