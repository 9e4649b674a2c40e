/*
 * Uses WMI's Win32_LogicalDiskToPartition associations to group the mounted drive letters by the
 * physical disk that holds them. The constructor runs the query at once. For each association it
 * parses the disk, partition and letter, and files a partition under its disk, creating the disk
 * entry on first sight. The result is a sorted map from disk name to HardDiskDevice, which is in
 * turn a sorted map from partition name to HardDiskPartition. dffHashThread uses this map to give
 * each physical disk its own hashing queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Management;

namespace DuplicatedFilesFinder
{
    public class HardDiskDevices : SortedDictionary<string, HardDiskDevices.HardDiskDevice>
    {
        // usamos HardDiskDevices.HardDiskDevice.HardDiskPartition
        public HardDiskDevices()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_LogicalDiskToPartition"))
                using (ManagementObjectCollection queryObjs = searcher.Get())
                {
                    foreach (ManagementObject queryObj in queryObjs)
                    {
                        string a = queryObj.Properties["Antecedent"].Value.ToString();
                        string d = queryObj.Properties["Dependent"].Value.ToString();

                        this.AddHardDiskPartition(this.GetHardDiskPartition(a, d));
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure ends the scan. Whatever partitions were added before it stay in the
                // map, and the error only goes to the console.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The antecedent's quoted value holds the disk and partition separated by ", ". For
        /// example, DeviceID="Disk #0, Partition #1" gives disk "Disk #0" and partition "Partition
        /// #1", and the dependent's DeviceID="C:" gives the letter "C:".
        /// </summary>
        private HardDiskDevice.HardDiskPartition GetHardDiskPartition(string antecedent, string dependent)
        {
            string[] split = this.GetPropertyValue(antecedent).Split(new string[] { ", " }, StringSplitOptions.None);

            string disk = split[0];
            string partition = split[1];

            string letter = this.GetPropertyValue(dependent);

            return new HardDiskDevice.HardDiskPartition(disk, partition, letter);
        }
        /// <summary>
        /// Keeps the text after the first double quote and cuts off the last character, which is
        /// the closing quote. For example, X.DeviceID="C:" becomes C:.
        /// </summary>
        private string GetPropertyValue(string property)
        {
            property = property.Substring(property.IndexOf("\"") + 1);
            property = property.Substring(0, property.Length - 1);

            return property;
        }
        private void AddHardDiskPartition(HardDiskDevice.HardDiskPartition hdp)
        {
            if (!this.ContainsKey(hdp.Disk))
            {
                this.Add(hdp.Disk, new HardDiskDevice(hdp.Disk));
            }

            // Partition names must be unique within a disk. A duplicate throws ArgumentException,
            // which the constructor's catch reports before ending the scan.
            this[hdp.Disk].Add(hdp.Partition, hdp);
        }

        public class HardDiskDevice : SortedDictionary<string, HardDiskDevice.HardDiskPartition>
        {
            private string mDisk;

            public string Disk { get { return this.mDisk; } }

            public HardDiskDevice(string disk)
            {
                this.mDisk = disk;
            }

            public class HardDiskPartition
            {
                private string mDisk;
                private string mPartition;
                private System.IO.DriveInfo mDriveInfo;

                public string Disk { get { return this.mDisk; } }
                public string Partition { get { return this.mPartition; } }
                public System.IO.DriveInfo DriveInfo { get { return this.mDriveInfo; } }

                public HardDiskPartition(string disk, string partition, string letter)
                {
                    this.mDisk = disk;
                    this.mPartition = partition;
                    // The letter comes in as "C:", but DriveInfo.Name reports it as "C:\", the
                    // form that dffHashThread matches against file roots.
                    this.mDriveInfo = new System.IO.DriveInfo(letter);
                }

                /// <summary>
                /// Produces text such as "C:\ (System ) [Disk #0 - Partition #1]", leaving out the
                /// parenthesised part when the volume label is empty.
                /// </summary>
                public override string ToString()
                {
                    if (mDriveInfo.VolumeLabel != string.Empty)
                    {
                        return mDriveInfo.Name + " (" + mDriveInfo.VolumeLabel + " ) [" + mDisk + " - " + mPartition + "]";
                    }
                    else
                    {
                        return mDriveInfo.Name + " [" + mDisk + " - " + mPartition + "]";
                    }
                }
            }
        }
    }
}
