/*
 * Groups files that share a hash and keeps a second index of the same files by full path. AddFile
 * and RemoveFile keep both in step: a group is created for a new hash and dropped once its last
 * file leaves. Setting Changed raises ChangeEvent, and a change on any file sets it. Load rebuilds
 * everything from XML, on the caller's thread or on a new one, and reports start, progress and end
 * through callbacks; Node writes the groups back as XML. The other methods walk the groups and
 * read or set each file's Checked flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
namespace DuplicatedFilesFinder
{
	internal class dffSystem : Dictionary<string, dffFiles>
	{
		/// <summary>
		/// Index by full path that has to hold the same files as the hash groups.
		/// </summary>
		private Dictionary<string, dffFile> mFiles = new Dictionary<string, dffFile>();
		public delegate void SystemChange_Handler(dffSystem sender);
		public event SystemChange_Handler ChangeEvent;
		public Dictionary<string, dffFile> Files { get { return this.mFiles; } }

		private bool mChanged = false;
		/// <summary>
		/// The setter raises ChangeEvent on every assignment, including false and an unchanged
		/// value.
		/// </summary>
		public bool Changed
		{
			get
			{
				return this.mChanged;
			}
			internal set
			{
				this.mChanged = value;

				if (this.ChangeEvent != null)
				{
					ChangeEvent(this);
				}
			}
		}

		public dffSystem()
		{

		}

		public dffSystem(SystemChange_Handler changeevent)
		{
			this.ChangeEvent += changeevent;
		}

		/// <summary>
		/// The path must already be indexed, or the indexer throws KeyNotFoundException. The old
		/// entry is removed first, so a file whose hash changed moves to its new group and keeps
		/// its old Checked flag.
		/// </summary>
		public void UpdateFile(dffFile file)
		{
			dffFile mfile = this.mFiles[file.FullName];
			RemoveFile(mfile);
			file.Checked = mfile.Checked;
			AddFile(file);
		}

		/// <summary>
		/// A path that is already indexed makes mFiles.Add throw ArgumentException before any group
		/// is touched.
		/// </summary>
		public void AddFile(dffFile file)
		{
			file.ChangeEvent += FileChangeEvent;
			mFiles.Add(file.FullName, file);
			dffFiles filesd = null;

			if (this.ContainsKey(file.Hash))
			{
				filesd = this[file.Hash];
			}

			else
			{
				filesd = new dffFiles(file.Hash);
				Add(file.Hash, filesd);
			}

			filesd.AddFile(file);

			this.Changed = true;
		}

		/// <summary>
		/// The indexer throws if no group has this hash, and a group is removed once its last file
		/// leaves.
		/// </summary>
		public void RemoveFile(dffFile file)
		{
			mFiles.Remove(file.FullName);
			this[file.Hash].RemoveFile(file);

			if (this[file.Hash].Values.Count < 1)
			{
				Remove(file.Hash);
			}

			this.Changed = true;
		}

		public delegate void SystemLoadStart_Handler(int elements);
		public delegate void SystemLoadProgress_Handler(int count);
		public delegate void SystemLoadEnd_Handler();

		/// <summary>
		/// Returns at once and runs Load on a new MTA thread, so the callbacks and ChangeEvent run
		/// on that thread.
		/// </summary>
		public void LoadAsync(XmlNode nodo, SystemLoadStart_Handler loadstart, SystemLoadProgress_Handler loadprogress, SystemLoadEnd_Handler loadend)
		{
			ThreadStart loadThread = new ThreadStart(
				() =>
				{
					this.Load(nodo, loadstart, loadprogress, loadend);
				});

			// create and configure the thread 
			var thread = new Thread(loadThread);
			thread.SetApartmentState(ApartmentState.MTA);
			thread.Start();
		}


		public void Load(XmlNode nodo, SystemLoadStart_Handler loadstart, SystemLoadProgress_Handler loadprogress, SystemLoadEnd_Handler loadend)
		{
			// loadstart gets the number of XML children before the old contents are cleared.
			loadstart(nodo.ChildNodes.Count);
			RemoveFiles();

			try
			{
				// A child with no HashSHA1 attribute throws a NullReferenceException, which the
				// IOException catch below does not handle.
				List<XmlNode> xList = nodo.ChildNodes.Cast<XmlNode>().OrderBy(n => n.Attributes["HashSHA1"].InnerText).ToList();
				dffFiles filesdup;

				foreach (XmlNode xFiles in xList)
				{
					filesdup = new dffFiles(xFiles, FileChangeEvent);
					Add(filesdup.Key, filesdup);
					loadprogress(this.Count);
				}

				// The path index is filled directly here rather than through AddFile, so no change
				// event fires for each loaded file.
				foreach (dffFiles files in Values)
				{
					foreach (dffFile file in files.Values)
					{
						mFiles.Add(file.FullName, file);
					}
				}

				// Keys are gathered first because removing entries while enumerating Values would
				// throw.
				List<string> valueremove = new List<string>();

				foreach (dffFiles filedup in Values)
				{
					if (filedup.Values.Count == 0)
					{
						valueremove.Add(filedup.Key);
					}
				}

				foreach (string remove in valueremove)
				{
					Remove(remove);
				}
			}

			catch (IOException ex) { MessageBox.Show(ex.Message, Application.ProductName); }

			// loadend also runs after an IOException, but any other exception skips it.
			loadend();
		}

		public XmlNode Node(XmlDocument Document)
		{
			XmlNode nodo = Document.CreateElement("System");

			foreach (dffFiles files in Values)
			{
				nodo.AppendChild(files.Node(Document));
			}

			return nodo;
		}

		/// <summary>
		/// When both flags are set, files in groups of two or more are checked only if missing from
		/// disk, and files in single-file groups are always checked. unexist alone checks missing
		/// files and unchecks existing ones. single alone checks files in single-file groups and
		/// leaves the rest untouched.
		/// </summary>
		public void CleanFiles(bool unexist, bool single)
		{
			if (unexist && single)
			{
				foreach (dffFiles files in Values)
				{
					if (files.Values.Count > 1)
					{
						foreach (dffFile file in files.Values)
						{
							file.Checked = !File.Exists(file.FullName);
						}
					}

					else
					{
						foreach (dffFile file in files.Values)
						{
							file.Checked = true;
						}
					}
				}
			}

			else if (unexist)
			{
				foreach (dffFiles files in Values)
				{
					foreach (dffFile file in files.Values)
					{
						file.Checked = !File.Exists(file.FullName);
					}
				}
			}

			else if (single)
			{
				foreach (dffFiles files in Values)
				{
					if (files.Values.Count == 1)
					{
						foreach (dffFile file in files.Values)
						{
							file.Checked = true;
						}
					}
				}
			}
		}

		public void UnselectFiles()
		{
			foreach (dffFiles files in Values)
			{
				foreach (dffFile file in files.Values)
				{
					file.Checked = false;
				}
			}
		}

		public void RemoveFilesChecked()
		{
			// Copies the checked files to a list first, because RemoveFile changes mFiles during
			// the loop.
			List<dffFile> removes = new List<dffFile>();

			foreach (dffFile file in mFiles.Values)
			{
				if (file.Checked)
				{
					removes.Add(file);
				}
			}

			foreach (dffFile remove in removes)
			{
				RemoveFile(remove);
			}
		}

		public void RemoveFiles()
		{
			List<dffFile> removes = new List<dffFile>();

			foreach (dffFile file in mFiles.Values)
			{
				removes.Add(file);
			}

			foreach (dffFile remove in removes)
			{
				RemoveFile(remove);
			}
		}

		/// <summary>
		/// Each file's Delete does the deletion, and nothing is removed from the groups or the
		/// index here.
		/// </summary>
		public void DeleteFiles(dffFile.FileDelete_Handler filedeleteevent, dffFile.FileError_Handler fileerrorevent)
		{
			foreach (dffFiles files in Values)
			{
				foreach (dffFile file in files.Values)
				{
					if (file.Checked)
					{
						file.Delete(filedeleteevent, fileerrorevent);
					}
				}
			}
		}

		public void ImportsScanResult(Dictionary<string, dffFile> ddfcollection)
		{
			foreach (dffFile file in ddfcollection.Values)
			{
				// Files with an empty hash are skipped, and a path that is already known goes
				// through UpdateFile, which keeps its Checked flag.
				if (file.Hash != string.Empty)
				{

					if (!mFiles.ContainsKey(file.FullName))
					{
						AddFile(file);
					}

					else
					{
						UpdateFile(file);
					}
				}
			}
		}

		public void FileChangeEvent(dffFile sender)
		{
			// Raises ChangeEvent only on the first file change after Changed was reset to false.
			if (!this.mChanged)
			{
				this.Changed = true;
			}
		}

		/// <summary>
		/// Returns true only if every group still keeps an unchecked file that exists on disk, and
		/// returns true when there are no groups.
		/// </summary>
		public bool IsValidSelectionsFiles()
		{
			foreach (dffFiles files in Values)
			{
				bool flag = false;

				foreach (dffFile file in files.Values)
				{
					if (!file.Checked && file.FileInfo.Exists)
					{
						flag = true;
						break;
					}
				}

				if (!flag)
				{
					return false;
				}
			}

			return true;
		}

		public int CountFilesDuplicated()
		{
			int count = 0;

			foreach (dffFiles files in Values)
			{
				// Each group counts every copy but one, so groups of 3, 1 and 2 files give 2 + 0 +
				// 1 = 3.
				count += files.Values.Count - 1;
			}

			return count;
		}

		public long CountSpaceDuplicated()
		{
			long count = 0;
			foreach (dffFiles files in Values)
			{
				// Uses only the first file's length in each group, so 3 copies of 100 bytes give
				// 200.
				foreach (dffFile file in files.Values)
				{
					count += (files.Values.Count - 1) * file.Length;
					break;
				}
			}
			return count;
		}
	}
}
