/*
 * Stores the application's data as one XML file with a fixed name inside a folder the caller
 * supplies. Save serializes a dffSystem under an XML declaration and clears its Changed flag. Load
 * reads the file back and returns its root element, or null when the file is absent. Exist only
 * tests whether the file is there.
 */
using System.Windows.Forms;

using System.IO;


using System.Xml;

namespace DuplicatedFilesFinder
{
    internal static class Database
    {
        private const string mcstNomeDatabase = "DupicatedFilesFinderDB.xml";

        public static XmlNode Load(string path)
        {
            try
            {
                if (!System.IO.File.Exists(path + @"\" + mcstNomeDatabase))
                {
                    return null;
                }
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the document does not load external DTDs or entities
                // referenced by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path + @"\" + mcstNomeDatabase);

                // Index 0 is the XML declaration that Save writes first, so index 1 is the root
                // element built by dffSystem.Node.
                return xmlDoc.ChildNodes[1];
            }
            catch (IOException e)
            {
                MessageBox.Show(e.Message, Application.ProductName);
                return null;
            }
        }
        public static void Save(dffSystem system, string path)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-16", string.Empty);
            xmlDoc.AppendChild(xmldecl);
            xmlDoc.AppendChild(system.Node(xmlDoc));

            try
            {
                xmlDoc.Save(path + @"\" + mcstNomeDatabase);

                // Changed is cleared only after the write succeeds, so a failed save leaves the
                // data marked as unsaved.
                system.Changed = false;
            }
            catch (IOException e)
            {
                MessageBox.Show(e.Message, Application.ProductName);
            }
        }
        public static bool Exist(string path)
        {
            return System.IO.File.Exists(path + @"\" + mcstNomeDatabase);
        }
    }
}
