/*
 * Groups the files that share one hash key, keyed by full path, and stores that key in mKey. Node
 * writes the group as a Files element with the key in a HashSHA1 attribute and one File child per
 * member. The XmlNode constructor reads that layout back and wires each restored file to the given
 * change handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;

using System.Xml;

namespace DuplicatedFilesFinder
{
    internal class dffFiles : Dictionary<string, dffFile>
    {
        private string mKey;

        public dffFiles(string Key)
        {
            mKey = Key;
        }

        /// <summary>
        /// Child elements that fail to load are skipped silently, whether from a missing attribute,
        /// a bad number or a path already in the group, and the rest still load.
        /// </summary>
        public dffFiles(XmlNode Nodo, dffFile.FileChange_Handler changeevent)
        {
            this.mKey = Nodo.Attributes["HashSHA1"].InnerText;

            dffFile dfile;
            foreach (XmlNode nodo in Nodo.ChildNodes)
            {
                try
                {
                    dfile = new dffFile(nodo, changeevent);

                    this.Add(dfile.FullName, dfile);
                }
                catch (Exception)
                {
                }
            }
        }

        public string Key
        {
            get { return mKey; }
        }
        /// <summary>
        /// Throws ArgumentException if a file with the same full path is already in the group.
        /// </summary>
        public void AddFile(dffFile File)
        {
            this.Add(File.FullName, File);
        }
        /// <summary>
        /// Removing a path that is not in the group does nothing.
        /// </summary>
        public void RemoveFile(dffFile File)
        {
            this.Remove(File.FullName);
        }
        public XmlNode Node(XmlDocument Document)
        {
            XmlNode Nodo = Document.CreateElement("Files");

            XmlAttribute XmlAttribute;

            XmlAttribute = Document.CreateAttribute("HashSHA1");

            XmlAttribute.InnerText = this.mKey;

            Nodo.Attributes.Append(XmlAttribute);

            foreach (dffFile File in this.Values)
            {
                Nodo.AppendChild(File.Node(Document));
            }

            return Nodo;
        }
        /// <summary>
        /// An empty group returns true, since 0 checked equals 0 files.
        /// </summary>
        public bool AllFilesChecked()
        {
            int FilesChecked = 0;

            foreach (dffFile f in this.Values)
            {
                if (f.Checked)
                {
                    FilesChecked++;
                }
            }

            return (this.Values.Count == FilesChecked);
        }
        /// <summary>
        /// Throws InvalidOperationException on an empty group. Which file comes first follows the
        /// dictionary's enumeration order.
        /// </summary>
        public dffFile GetFirstFile()
        {
            return this.Values.First();
        }
    }
}
