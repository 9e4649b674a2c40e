/*
 * Represents one file under examination: its path, its size captured at creation, a size band,
 * three hash strings, a calculation status and a checked flag. Assigning a hash, the status or the
 * checked flag sets Changed, and every assignment to Changed raises ChangeEvent, so the owner
 * learns of unsaved edits. The Calculate methods run on dffHashThread worker threads. They set the
 * status to InProgress, compute a hash, report through the caller's status and error callbacks,
 * and finish with Done or Error. Node and the XmlNode constructor write and read the same XML
 * attributes, so a file's state survives a save and reload.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


using System.Security.Cryptography;

using System.IO;
using System.Threading;

using System.Xml;

namespace DuplicatedFilesFinder
{
    internal class dffFile
    {
        //************************************************
        public delegate void FileStatus_Handler(dffFile sender);
        public delegate void FileError_Handler(dffFile sender, Exception e);

        public delegate void FileChange_Handler(dffFile sender);
        /// <summary>
        /// Raised on every assignment to Changed, including resets to false. It runs on the thread
        /// doing the assignment, which is a worker thread during hashing.
        /// </summary>
        public event FileChange_Handler ChangeEvent;

        public delegate void FileDelete_Handler(dffFile sender);

        //************************************************
        private string mFullName = string.Empty;
        /// <summary>
        /// Taken from the FileInfo at construction or from XML and never refreshed, while the
        /// FileInfo property always reads the disk anew.
        /// </summary>
        private long mLength;
        private string mHashSHA1 = string.Empty;
        private string mHashMD5 = string.Empty;
        /// <summary>
        /// Holds either the SHA1 of length plus CRC text or the SHA1 of the length alone, depending
        /// on which Calculate method ran last.
        /// </summary>
        private string mHashCR32 = string.Empty;
        private enmCalculatingStatus mStatus;
        private enmRangeSize mRangeSize;
        private bool mChecked;
        private bool mChanged;

        public dffFile(FileInfo fileInfo)
        {
            mFullName = fileInfo.FullName;
            mLength = fileInfo.Length;

            mRangeSize = GetRangeSize(mLength);
        }

        public dffFile(FileInfo fileInfo, FileChange_Handler changeevent)
        {
            ChangeEvent += changeevent;

            mFullName = fileInfo.FullName;
            mLength = fileInfo.Length;

            mRangeSize = GetRangeSize(mLength);
        }

        /// <summary>
        /// Restores a file from a File element written by Node. A missing attribute or a malformed
        /// number throws, and dffFiles then drops the element. Fields are set directly, so loading
        /// neither marks the file changed nor raises ChangeEvent. Checked is stored as "0" or "1".
        /// </summary>
        public dffFile(XmlNode Nodo, FileChange_Handler changeevent)
        {
            ChangeEvent += changeevent;
            this.mFullName = Nodo.Attributes["FullName"].InnerText;
            this.mHashSHA1 = Nodo.Attributes["HashSHA1"].InnerText;
            this.mHashCR32 = Nodo.Attributes["HashCR32"].InnerText;
            this.mHashMD5 = Nodo.Attributes["HashMD5"].InnerText;
            this.mLength = Convert.ToInt64(Nodo.Attributes["Length"].InnerText);
            this.mStatus = (enmCalculatingStatus)Convert.ToInt32(Nodo.Attributes["Status"].InnerText);
            this.mChecked = Convert.ToBoolean(Convert.ToInt32(Nodo.Attributes["Checked"].InnerText));

            // The size band is not stored in the XML; it is recomputed from Length on every load.
            mRangeSize = GetRangeSize(mLength);
        }

        //************************************************
        public FileInfo FileInfo
        {
            // A new FileInfo is built on each access, so it reflects the file's current state on
            // disk and can disagree with the cached Length.
            get { return new FileInfo(mFullName); }
        }
        public string FullName
        {
            get { return mFullName; }
        }
        public long Length
        {
            get { return mLength; }
        }
        public string LengthToString
        {
            get { return mLength.ToString(); }
            set { }
        }
        public string HashSHA1
        {
            get { return mHashSHA1; }
            // Goes through Changed, so every new hash value raises ChangeEvent.
            internal set
            {
                mHashSHA1 = value;
                this.Changed = true;
            }
        }
        public string HashMD5
        {
            get { return mHashMD5; }
            internal set
            {
                mHashMD5 = value;
                this.Changed = true;
            }
        }
        public string HashCR32
        {
            get { return mHashCR32; }
            internal set
            {
                mHashCR32 = value;
                this.Changed = true;
            }
        }
        public enmCalculatingStatus Status
        {
            get { return mStatus; }
            internal set
            {
                mStatus = value;
                this.Changed = true;
            }
        }
        public enmRangeSize RangeSize
        {
            get { return mRangeSize; }
            // Does not touch Changed, because the band is derived from Length and is not saved.
            internal set
            {
                mRangeSize = value;
            }
        }
        public bool Checked
        {
            get { return mChecked; }
            set
            {
                mChecked = value;
                this.Changed = true;
            }
        }
        public bool Changed
        {
            get { return mChanged; }
            // Raises the event even when the new value equals the old one.
            internal set
            {
                mChanged = value;

                if (this.ChangeEvent != null)
                {
                    this.ChangeEvent(this);
                }
            }
        }

        /// <summary>
        /// Upper bounds are inclusive. For example, 512 bytes gives Less_05K and 513 gives
        /// Between_05K_To_1K, and 5 MB gives Between_1M_To_10M.
        /// </summary>
        private enmRangeSize GetRangeSize(long bytes)
        {
            // Zero and negative sizes also fall in the smallest band.
            if (bytes <= 512)
            {
                return enmRangeSize.Less_05K;
            }

            if (bytes <= 1024)
            {
                return enmRangeSize.Between_05K_To_1K;
            }
            if (bytes <= 10240)
            {
                return enmRangeSize.Between_1K_To_10K;
            }
            if (bytes <= 102400)
            {
                return enmRangeSize.Between_10K_To_100K;
            }

            if (bytes <= 1048576)
            {
                return enmRangeSize.Between_100K_To_1M;
            }

            if (bytes <= 10485760)
            {
                return enmRangeSize.Between_1M_To_10M;
            }

            if (bytes <= 104857600)
            {
                return enmRangeSize.Between_10M_To_100M;
            }

            if (bytes <= 1073741824)
            {
                return enmRangeSize.Between_100M_To_1G;
            }
            if (bytes <= 10737418240)
            {
                return enmRangeSize.Between_1G_To_10G;
            }
            if (bytes <= 107374182400)
            {
                return enmRangeSize.Between_10G_To_100G;
            }

            if (bytes <= 1099511627776)
            {
                return enmRangeSize.Between_100G_To_1T;
            }

            // Sizes above 1099511627776 bytes (1 TB) end here.
            return enmRangeSize.Over_1T;
        }
        /// <summary>
        /// Returns the first non-empty hash in the order SHA1, MD5, CRC-based. A file that only has
        /// HashCR32 set returns that value, and a file with no hash returns an empty string.
        /// </summary>
        public string Hash
        {
            get
            {
                if (!string.IsNullOrEmpty(mHashSHA1))
                {
                    return mHashSHA1;
                }
                if (!string.IsNullOrEmpty(mHashMD5))
                {
                    return mHashMD5;
                }
                if (!string.IsNullOrEmpty(mHashCR32))
                {
                    return mHashCR32;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// InQueue shows an empty cell and Done shows the hash. Any other status, such as
        /// InProgress or Error, shows the status name localized through EnumExtensions.
        /// </summary>
        public string GridCellHash
        {
            get
            {
                if (mStatus == enmCalculatingStatus.InQueue)
                {
                    return string.Empty;
                }
                if (mStatus == enmCalculatingStatus.Done)
                {
                    return this.Hash;
                }
                else
                {
                    return EnumExtensions.Localize(mStatus);
                }
            }
        }

        /// <summary>
        /// Deletes the file from disk and calls filedeleteevent only after the delete succeeds. Any
        /// exception goes to errorevent instead. The file is not removed from any collection here.
        /// </summary>
        [TypeConverter(typeof(FileSizeConverter))]
        public void Delete(FileDelete_Handler filedeleteevent, FileError_Handler errorevent)
        {
            try
            {
                this.FileInfo.Delete();

                filedeleteevent(this);
            }
            catch (Exception ex)
            {
                errorevent(this, ex);
            }
        }

        //************************************************
        public void CalculateSHA1Hash(FileStatus_Handler HashStatus, FileError_Handler HashError)
        {
            this.Status = enmCalculatingStatus.InProgress;
            HashStatus(this);

            try
            {
                this.HashSHA1 = ComputeHash(mFullName, new SHA1CryptoServiceProvider());
            }
            catch (Exception Ex) when (!(Ex is ThreadAbortException))
            {
                this.HashSHA1 = string.Empty;
                HashError(this, Ex);
            }

            if (this.mHashSHA1 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }

            HashStatus(this);
        }
        /// <summary>
        /// Has no try block: a read failure propagates to the caller and leaves the status
        /// InProgress.
        /// </summary>
        public void CalculateSHA1Hash()
        {
            this.Status = enmCalculatingStatus.InProgress;
            this.HashSHA1 = ComputeHash(mFullName, new SHA1CryptoServiceProvider());

            if (this.mHashSHA1 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }
        }

        public void CalculateMD5Hash(FileStatus_Handler HashStatus, FileError_Handler HashError)
        {
            this.Status = enmCalculatingStatus.InProgress;
            HashStatus(this);

            try
            {
                this.HashMD5 = ComputeHash(mFullName, new MD5CryptoServiceProvider());
            }
            catch (Exception Ex) when (!(Ex is ThreadAbortException))
            {
                this.HashMD5 = string.Empty;
                HashError(this, Ex);
            }

            if (this.mHashMD5 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }

            HashStatus(this);
        }
        public void CalculateMD5Hash()
        {
            this.Status = enmCalculatingStatus.InProgress;
            this.HashMD5 = ComputeHash(mFullName, new MD5CryptoServiceProvider());

            if (this.mHashMD5 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }
        }

        /// <summary>
        /// The step is passed unchanged to dffCrc32.Crc. The CRC text is prefixed with the file
        /// length, zero-padded to 19 digits, for example "0000000000000001536" for 1536 bytes. That
        /// string is encoded as UTF-16 and hashed with SHA1, so files of different sizes cannot
        /// share a key.
        /// </summary>
        public void CalculateCRC32Hash(long step, FileStatus_Handler HashStatus, FileError_Handler HashError)
        {
            this.Status = enmCalculatingStatus.InProgress;
            HashStatus(this);

            try
            {
                long FileCRC32;
                using (FileStream fs = System.IO.File.OpenRead(mFullName))
                {
                    FileCRC32 = dffCrc32.Crc(fs, step);
                }

                // A zero CRC leaves HashCR32 unassigned, so the status below then depends on
                // whatever value the field already held.
                if (FileCRC32 != 0)
                {
                    // The length is read again from disk here, not taken from the cached mLength.
                    string CRC32 = new FileInfo(mFullName).Length.ToString("0000000000000000000") + dffCrc32.CrcToString(FileCRC32);

                    this.HashCR32 = ComputeHash(new UnicodeEncoding().GetBytes(CRC32), new SHA1CryptoServiceProvider());
                }
            }
            catch (Exception Ex) when (!(Ex is ThreadAbortException))
            {
                this.HashCR32 = string.Empty;
                HashError(this, Ex);
            }

            if (this.mHashCR32 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }

            HashStatus(this);
        }
        /// <summary>
        /// Same as the overload above, but calls dffCrc32.Crc without a step.
        /// </summary>
        public void CalculateCRC32Hash(FileStatus_Handler HashStatus, FileError_Handler HashError)
        {
            this.Status = enmCalculatingStatus.InProgress;
            HashStatus(this);

            try
            {
                long FileCRC32;
                using (FileStream fs = System.IO.File.OpenRead(mFullName))
                {
                    FileCRC32 = dffCrc32.Crc(fs);
                }

                if (FileCRC32 != 0)
                {
                    string CRC32 = new FileInfo(mFullName).Length.ToString("0000000000000000000") + dffCrc32.CrcToString(FileCRC32);

                    this.HashCR32 = ComputeHash(new UnicodeEncoding().GetBytes(CRC32), new SHA1CryptoServiceProvider());
                }
            }
            catch (Exception Ex) when (!(Ex is ThreadAbortException))
            {
                this.HashCR32 = string.Empty;
                HashError(this, Ex);
            }

            if (this.mHashCR32 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }

            HashStatus(this);
        }

        /// <summary>
        /// Hashes only the zero-padded length, so every file of the same size gets the same key.
        /// For example, any two 4096-byte files match. It calls no callbacks and catches nothing,
        /// so errors go to the caller.
        /// </summary>
        public void CalculateSIZEHash()
        {
            this.Status = enmCalculatingStatus.InProgress;
            string CRC32 = new FileInfo(mFullName).Length.ToString("0000000000000000000");

            this.HashCR32 = ComputeHash(new UnicodeEncoding().GetBytes(CRC32), new SHA1CryptoServiceProvider());

            if (this.mHashCR32 != string.Empty)
            {
                this.Status = enmCalculatingStatus.Done;
            }
            else
            {
                this.Status = enmCalculatingStatus.Error;
            }
        }

        //************************************************
        public XmlNode Node(XmlDocument Document)
        {
            XmlNode Nodo = Document.CreateElement("File");

            XmlAttribute XmlAttribute;

            XmlAttribute = Document.CreateAttribute("HashSHA1");
            XmlAttribute.InnerText = mHashSHA1;
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("HashCR32");
            XmlAttribute.InnerText = mHashCR32;
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("HashMD5");
            XmlAttribute.InnerText = mHashMD5;
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("FullName");
            XmlAttribute.InnerText = mFullName;
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("Length");
            XmlAttribute.InnerText = mLength.ToString();
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("Status");
            XmlAttribute.InnerText = ((int)mStatus).ToString();
            Nodo.Attributes.Append(XmlAttribute);

            XmlAttribute = Document.CreateAttribute("Checked");
            XmlAttribute.InnerText = Convert.ToInt32(Checked).ToString();
            Nodo.Attributes.Append(XmlAttribute);

            return Nodo;
        }

        public string FormatBytes()
        {
            return Framework.FormatBytes(Length);
        }
        /// <summary>
        /// Returns the digest as uppercase hex without dashes, for example bytes 0A FF become
        /// "0AFF": 40 characters for SHA1 and 32 for MD5.
        /// </summary>
        private string ComputeHash(string fileName, HashAlgorithm hashAlgorithm)
        {
            byte[] hashBytes;
            using (FileStream fs = System.IO.File.OpenRead(fileName))
            {
                hashBytes = hashAlgorithm.ComputeHash(fs);
            }

            return BitConverter.ToString(hashBytes).Replace("-", "");
        }
        private string ComputeHash(byte[] buffer, HashAlgorithm hashAlgorithm)
        {
            byte[] hashBytes = hashAlgorithm.ComputeHash(buffer);

            return BitConverter.ToString(hashBytes).Replace("-", "");
        }

    }
}
