/*
 * Each test gets a fresh folder under the system temp path, since xUnit builds a new CoreTests per
 * test and Dispose deletes that folder. Small text files written there become dffFile objects;
 * NewSystem hashes them with SHA1 and adds them to a dffSystem. The tests then check size ranges,
 * every hash engine, the CRC32 sampling step, database save and load, the clean and selection
 * rules, rescans and localized texts. The assembly attribute makes all tests in the assembly run
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DuplicatedFilesFinder.Tests
{
    /// <summary>
    /// The rules under the main window's features, on files made in a temporary folder.
    /// </summary>
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format has no dashes, so each folder name is unique and never clashes
        /// with another run's folder.
        /// </summary>
        private readonly string mFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dff-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // The recursive delete also removes every file the test wrote into the folder.
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// The file is written before the FileInfo is built, so the dffFile describes a file that
        /// already holds this content.
        /// </summary>
        private dffFile NewFile(string name, string content)
        {
            File.WriteAllText(Path.Combine(mFolder, name), content);
            return new dffFile(new FileInfo(Path.Combine(mFolder, name)));
        }

        /// <summary>
        /// Each file is hashed before AddFile because the tests then look groups up by the file's
        /// Hash, as in loaded[a.Hash].
        /// </summary>
        private dffSystem NewSystem(params dffFile[] files)
        {
            dffSystem system = new dffSystem();
            foreach (dffFile file in files)
            {
                file.CalculateSHA1Hash();
                system.AddFile(file);
            }
            return system;
        }

        /// <summary>
        /// Each boundary pair shows the upper bound belongs to the lower range: 512 bytes is
        /// Less_05K but 513 is the next range, and 10485760 (10 MB) is still 1M-10M while one byte
        /// more is 10M-100M.
        /// </summary>
        [Theory]
        [InlineData(512, enmRangeSize.Less_05K)]
        [InlineData(513, enmRangeSize.Between_05K_To_1K)]
        [InlineData(1048576, enmRangeSize.Between_100K_To_1M)]
        [InlineData(10485760, enmRangeSize.Between_1M_To_10M)]
        [InlineData(10485761, enmRangeSize.Between_10M_To_100M)]
        public void SizeRangeUpperBoundsAreInclusive(long length, enmRangeSize expected)
        {
            string path = Path.Combine(mFolder, "sized.bin");
            using (FileStream stream = File.Create(path))
            {
                // SetLength gives the file an exact length without writing any data.
                stream.SetLength(length);
            }

            Assert.Equal(expected, new dffFile(new FileInfo(path)).RangeSize);
        }

        [Theory]
        [InlineData(enmEngineType.SHA1)]
        [InlineData(enmEngineType.MD5)]
        [InlineData(enmEngineType.CR32)]
        [InlineData(enmEngineType.CR32_1MB)]
        [InlineData(enmEngineType.CR32_5MB)]
        [InlineData(enmEngineType.CR32_10MB)]
        [InlineData(enmEngineType.CR32_50MB)]
        [InlineData(enmEngineType.CR32_100MB)]
        [InlineData(enmEngineType.SIZE)]
        public void EachEngineGivesEqualContentOneKeyAndDifferentContentAnother(enmEngineType engine)
        {
            // All three files are under 512 bytes, so the single Less_05K entry in the engine map
            // covers them. "same content" is 12 bytes and the other text is 21, so even the SIZE
            // engine must separate c.
            dffFile a = NewFile("a.txt", "same content");
            dffFile b = NewFile("b.txt", "same content");
            dffFile c = NewFile("c.txt", "other, longer content");
            dffHashThread thread = new dffHashThread(string.Empty);
            foreach (dffFile file in new[] { a, b, c })
            {
                thread.Files.Add(file.FullName, file);
            }
            List<Exception> errors = new List<Exception>();
            // The completion callback is awaited through an event, with a 10 second limit, because
            // hashing happens on the worker's own thread.
            ManualResetEvent completed = new ManualResetEvent(false);
            thread.HashThreadCompleted = sender => completed.Set();

            // The last argument collects per-file exceptions, which must stay empty. The per-file
            // callback before it is ignored here.
            thread.Start(new Dictionary<enmRangeSize, enmEngineType> { { enmRangeSize.Less_05K, engine } }, file => { }, (file, ex) => errors.Add(ex));

            Assert.True(completed.WaitOne(10000));
            Assert.Empty(errors);
            Assert.NotEqual(string.Empty, a.Hash);
            Assert.Equal(a.Hash, b.Hash);
            Assert.NotEqual(a.Hash, c.Hash);
        }

        [Fact]
        public void Crc32IsTheStandardOneAndItsSamplingStepCountsKilobytes()
        {
            // "123456789" is the usual CRC-32 check input, and CBF43926 is its standard result.
            Assert.Equal("CBF43926", dffCrc32.CrcToString(dffCrc32.Crc(new MemoryStream(Encoding.ASCII.GetBytes("123456789")))));

            // 3172 bytes span four kilobytes. With step 1 every kilobyte is read, so the result
            // equals the full CRC.
            byte[] data = new byte[3 * 1024 + 100];
            new Random(1).NextBytes(data);
            Assert.Equal(dffCrc32.Crc(new MemoryStream(data)), dffCrc32.Crc(new MemoryStream(data), 1));

            byte[] changed = (byte[])data.Clone();
            // Byte 1500 lies in the second kilobyte (1024-2047). Step 2 skips that kilobyte, so
            // the CRC does not change.
            changed[1500] ^= 1;
            Assert.Equal(dffCrc32.Crc(new MemoryStream(data), 2), dffCrc32.Crc(new MemoryStream(changed), 2));
            // Byte 2100 lies in the third kilobyte (2048-3071). Step 2 reads that one, so the CRC
            // changes.
            changed[2100] ^= 1;
            Assert.NotEqual(dffCrc32.Crc(new MemoryStream(data), 2), dffCrc32.Crc(new MemoryStream(changed), 2));
        }

        [Fact]
        public void SavedDatabaseLoadsBackWithItsGroupsAndMarks()
        {
            dffFile a = NewFile("a.txt", "x");
            dffFile b = NewFile("b.txt", "x");
            dffSystem system = NewSystem(a, b);
            // b is marked after hashing, so the saved file must carry the mark and not just the
            // group.
            b.Checked = true;

            Database.Save(system, mFolder);
            dffSystem loaded = new dffSystem();
            // The three callbacks report load progress and completion. They are ignored here.
            loaded.Load(Database.Load(mFolder), count => { }, count => { }, () => { });

            Assert.False(system.Changed);
            Assert.Single(loaded);
            Assert.Equal(2, loaded[a.Hash].Count);
            Assert.True(loaded.Files[b.FullName].Checked);
        }

        [Fact]
        public void CleanOptionsMarkCopiesMissingFromDiskAndFilesWithoutCopies()
        {
            dffFile a = NewFile("a.txt", "x");
            dffFile b = NewFile("b.txt", "x");
            dffFile c = NewFile("c.txt", "y");
            dffSystem system = NewSystem(a, b, c);
            // b stays in the system but is gone from disk, while c has no copy. Each clean option
            // must pick out just one of them.
            File.Delete(b.FullName);

            system.CleanFiles(true, false);
            Assert.Equal(new[] { false, true, false }, new[] { a.Checked, b.Checked, c.Checked });

            // Marks are cleared between runs, since otherwise they would add up across the three
            // calls.
            system.UnselectFiles();
            system.CleanFiles(false, true);
            Assert.Equal(new[] { false, false, true }, new[] { a.Checked, b.Checked, c.Checked });

            system.UnselectFiles();
            system.CleanFiles(true, true);
            Assert.Equal(new[] { false, true, true }, new[] { a.Checked, b.Checked, c.Checked });
        }

        [Fact]
        public void SelectionIsValidWhileEachGroupKeepsAnUncheckedCopyOnDisk()
        {
            dffFile a = NewFile("a.txt", "x");
            dffFile b = NewFile("b.txt", "x");
            dffFile c = NewFile("c.txt", "x");
            dffSystem system = NewSystem(a, b, c);

            // Three 1-byte copies give 2 extra copies and 2 extra bytes.
            Assert.Equal(2, system.CountFilesDuplicated());
            Assert.Equal(2, system.CountSpaceDuplicated());

            a.Checked = true;
            // The selection stays valid while c is an unmarked copy still on disk. Marking c
            // leaves the group with none.
            File.Delete(b.FullName);
            Assert.True(system.IsValidSelectionsFiles());
            c.Checked = true;
            Assert.False(system.IsValidSelectionsFiles());
        }

        [Fact]
        public void RescanKeepsTheMarkOfAFileAlreadyInTheDatabase()
        {
            dffFile a = NewFile("a.txt", "x");
            dffSystem system = NewSystem(a);
            a.Checked = true;

            // The file's content changes, so the rescanned entry gets a new hash, while a keeps
            // its old one.
            File.WriteAllText(a.FullName, "changed");
            dffFile rescanned = new dffFile(new FileInfo(a.FullName));
            rescanned.CalculateSHA1Hash();
            system.ImportsScanResult(new Dictionary<string, dffFile> { { a.FullName, rescanned } });

            Assert.Same(rescanned, system.Files[a.FullName]);
            Assert.True(rescanned.Checked);
            // The group under the old hash must be gone once its only file moved to a new hash.
            Assert.False(system.ContainsKey(a.Hash));
        }

        [Fact]
        public void EnumsReadInTheirLanguageTextOrTheirNameWithoutOne()
        {
            Assert.Equal("1 MB - 10 MB", enmSizeFilter.Between_1M_To_10M.Localize());
            Assert.Equal("Directory", enmImageType.Directory.Localize());
            Assert.Equal("No data to display", new RadGridLocalizeProvider().GetLocalizedString("NoDataText"));

            dffFile file = NewFile("a.txt", "x");
            // The hash cell stays blank while a file waits in the queue and shows a text while it
            // is being hashed.
            file.Status = enmCalculatingStatus.InQueue;
            Assert.Equal(string.Empty, file.GridCellHash);
            file.Status = enmCalculatingStatus.InProgress;
            Assert.Equal("In progress", file.GridCellHash);
        }
    }
}
