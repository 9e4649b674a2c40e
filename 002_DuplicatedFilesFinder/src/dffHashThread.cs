/*
 * Splits a set of files into work queues, one per physical disk, so that each disk is hashed by
 * its own thread. Files on drives that no disk accounts for go to an extra queue keyed by the
 * empty string. Start runs WorkThread on a new thread, which hashes each queued file with the
 * engine chosen for the file's size band. The dffFile objects are changed on that thread, and
 * every callback runs there too. HashThreadCompleted fires once the queue is done, or from Stop
 * when the thread is aborted.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DuplicatedFilesFinder
{
    internal class dffHashThread
    {
        private Thread mThreadHash;
        private Dictionary<string, dffFile> mFiles = new Dictionary<string, dffFile>();
        private string mKey;

        /// <summary>
        /// Invoked without a null check at the end of WorkThread and in Stop, so it must be
        /// assigned before Start.
        /// </summary>
        public HashThreadCompleted_Handler HashThreadCompleted;
        public delegate void HashThreadCompleted_Handler(dffHashThread sender);

        public Dictionary<string, dffFile> Files
        {
            get { return mFiles; }
        }
        public Thread ThreadHash
        {
            get { return mThreadHash; }
        }
        public string Key
        {
            get { return mKey; }
        }

        /// <summary>
        /// Builds one queue per physical disk and maps each drive root name, such as "C:\", to its
        /// disk's queue. C:\ and D:\ on the same disk therefore share one thread. The empty-key
        /// queue is always included, even when no file lands in it.
        /// </summary>
        public static Dictionary<string, dffHashThread> GetHashThreads(Dictionary<string, dffFile> ddfcollection)
        {
            // Se cicla por cada disco para crear las colas de procesos
            Dictionary<string, dffHashThread> HashTh = new Dictionary<string, dffHashThread>();
            Dictionary<string, dffHashThread> DriveTh = new Dictionary<string, dffHashThread>();

            HardDiskDevices HDDs = new HardDiskDevices();
            foreach (HardDiskDevices.HardDiskDevice HDD in HDDs.Values)
            {
                dffHashThread Th = new dffHashThread(HDD.Disk);
                HashTh.Add(Th.Key, Th);

                foreach (HardDiskDevices.HardDiskDevice.HardDiskPartition HDP in HDD.Values)
                {
                    DriveTh.Add(HDP.DriveInfo.Name, Th);
                }
            }

            dffHashThread TH = new dffHashThread(string.Empty);
            HashTh.Add(TH.Key, TH);
            DriveTh.Add(TH.Key, TH);
            foreach (dffFile f in ddfcollection.Values)
            {
                // The root comes out as, for example, "C:\", the same form as DriveInfo.Name. A
                // root with no entry in the map, such as a network share, falls back to the
                // empty-key queue.
                string s = f.FileInfo.Directory.Root.FullName;
                dffHashThread hashthread;

                if (DriveTh.ContainsKey(s))
                {
                    hashthread = DriveTh[s];
                }
                else
                {
                    hashthread = DriveTh[string.Empty];
                    // string.Empty es el key del dffHashThread de los archivos que están sobre disco que no son HDD
                }

                hashthread.Files.Add(f.FullName, f);
            }

            return HashTh;
        }
        public dffHashThread(string key)
        {
            mKey = key;
        }

        /// <summary>
        /// The arguments are captured by the closure and read on the new thread. HashType needs an
        /// entry for every RangeSize among the queued files; a missing one throws
        /// KeyNotFoundException, which WorkThread reports for that file before moving on.
        /// </summary>
        public void Start(Dictionary<enmRangeSize, enmEngineType> HashType, dffFile.FileStatus_Handler HashFileStatus, dffFile.FileError_Handler HashFileError)
        {
            ThreadStart start =
                    delegate()
                    {
                        this.WorkThread(HashType, HashFileStatus, HashFileError);
                    };

            mThreadHash = new Thread(start);
            mThreadHash.SetApartmentState(ApartmentState.MTA);
            mThreadHash.Start();
        }
        /// <summary>
        /// Must follow Start, since mThreadHash is null until then. Completion is signalled here
        /// because an aborted worker never reaches its own call at the end of WorkThread.
        /// </summary>
        public void Stop()
        {
            if( mThreadHash.IsAlive )
            {
                try
                {
                    mThreadHash.Abort();
                }
                catch(Exception)
                {
                    // Thread already terminated by itself
                }

                HashThreadCompleted(this);
            }
        }
        /// <summary>
        /// Enumerates mFiles directly, so the dictionary must not be changed while the thread runs.
        /// The SIZE engine calls no status callback, so HashFileStatus is not raised for those
        /// files.
        /// </summary>
        private void WorkThread( Dictionary<enmRangeSize, enmEngineType> HashType, dffFile.FileStatus_Handler HashFileStatus, dffFile.FileError_Handler HashFileError)
        {
            foreach (dffFile f in mFiles.Values)
            {
                try
                {
                    switch (HashType[f.RangeSize])
                    {
                        case enmEngineType.MD5:
                            {
                                f.CalculateMD5Hash(HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.CR32:
                            {
                                f.CalculateCRC32Hash(HashFileStatus, HashFileError);
                                break;
                            }
                        // Each CR32_ engine passes its own fixed step to CalculateCRC32Hash. The
                        // MD5 and CR32 cases call methods that take no step.
                        case enmEngineType.CR32_1MB:
                            {
                                f.CalculateCRC32Hash(1024, HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.CR32_5MB:
                            {
                                f.CalculateCRC32Hash(5120, HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.CR32_10MB:
                            {
                                f.CalculateCRC32Hash(10240, HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.CR32_50MB:
                            {
                                f.CalculateCRC32Hash(51200, HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.CR32_100MB:
                            {
                                f.CalculateCRC32Hash(102400, HashFileStatus, HashFileError);
                                break;
                            }
                        case enmEngineType.SIZE:
                            {
                                f.CalculateSIZEHash();
                                break;
                            }
                        // SHA1 and any engine value without its own case are hashed with SHA1.
                        default:
                            {
                                f.CalculateSHA1Hash(HashFileStatus, HashFileError);
                                break;
                            }
                    }
                }
                catch (Exception Ex) when (!(Ex is ThreadAbortException))
                {
                    HashFileError(f, Ex);
                }

            }

            // Runs on the worker thread after the last file, so handlers that touch controls must
            // marshal back to the UI thread.
            HashThreadCompleted(this);
        }
    }
}
