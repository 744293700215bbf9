/*
 * Exercises the burner wrappers with no disc recorder attached: the engine and its device
 * enumerator, and DataDisc layout, sizing, merging and writing. xUnit constructs and disposes the
 * class once per test, so each test gets its own temp folder, deleted with everything in it
 * afterwards. Files are filled with zero bytes of the wanted length. Folder entries point at no
 * real path, so only file entries are checked against the disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolteLin.Burner;
using Xunit;

namespace Syravex.Tests.Burner
{
    public class BurnerTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "burner-" + Guid.NewGuid().ToString("N"));

        public BurnerTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private DataFile NewFile(string name, int length)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllBytes(path, new byte[length]);
            return new DataFile { FilePath = path, LongFilename = name };
        }

        /// <summary>
        /// FilePath is "\\" plus the name and is never created; children are attached in the order
        /// given.
        /// </summary>
        private static DataFile NewFolder(string name, params DataFile[] children)
        {
            DataFile folder = new DataFile { IsDirectory = true, FilePath = "\\" + name, LongFilename = name };
            foreach (DataFile child in children) folder.Children.Add(child);
            return folder;
        }

        [Fact]
        public void EngineFindsNoRecorderAndWrappersGuardTheirHandles()
        {
            Engine engine = new Engine();
            // Before Initialize no enumerator is made and the error is reported under the Engine
            // facility.
            Assert.Null(engine.CreateDeviceEnumerator());
            Assert.Equal(ErrorFacility.Engine, engine.Error.Facility);

            Assert.True(engine.Initialize());
            DeviceEnumerator devices = engine.CreateDeviceEnumerator();
            Assert.Equal(0, devices.Count);
            // With no recorder the count is 0, so index 0 is already out of range and gives null
            // with a Device error.
            Assert.Null(devices.CreateDevice(0));
            Assert.Equal(ErrorFacility.Device, devices.Error.Facility);

            devices.Dispose();
            Assert.Throws<ObjectDisposedException>(() => devices.Count);
            engine.Shutdown();
            engine.Dispose();
            // A second Dispose is allowed, but any use after Dispose throws.
            engine.Dispose();
            Assert.Throws<ObjectDisposedException>(() => engine.Initialize());
        }

        [Fact]
        public void ImageSizeCountsWholeBlocksForFilesAndOneBlockPerFolder()
        {
            DataFile root = NewFolder("\\", NewFile("a.mp4", 1), NewFolder("Review", NewFile("b.xml", 2048), NewFile("c.dat", 2049)));
            DataDisc disc = new DataDisc();
            Assert.Equal(0, disc.ImageSizeInBytes);

            Assert.True(disc.SetImageLayout(root));

            // Sizes round up to 2048-byte blocks and each folder takes one block. Root and Review
            // give 2, a.mp4 (1 byte) 1, b.xml (2048) 1 and c.dat (2049) 2, so 6 × 2048 = 12288.
            Assert.Equal((1 + 1 + 2 + 2) * 2048L, disc.ImageSizeInBytes);
            Assert.Equal(ErrorFacility.Success, disc.Error.Facility);
        }

        [Fact]
        public void LayoutWithMissingSourceOrRepeatedNameIsRefused()
        {
            DataDisc disc = new DataDisc();
            DataFile missing = new DataFile { FilePath = Path.Combine(m_dir, "gone.mp4"), LongFilename = "gone.mp4" };
            Assert.False(disc.SetImageLayout(NewFolder("\\", NewFolder("x", missing))));
            Assert.Equal(ErrorFacility.DataDisc, disc.Error.Facility);
            Assert.Contains("gone.mp4", disc.Error.Message);

            // A folder "A.MP4" beside the file "a.mp4" clashes, so names in one folder are
            // compared without regard to case.
            Assert.False(disc.SetImageLayout(NewFolder("\\", NewFile("a.mp4", 1), NewFolder("A.MP4"))));
            // The layout root must be a directory.
            Assert.False(disc.SetImageLayout(NewFile("a.mp4", 1)));
            // The refused layouts leave the size at 0.
            Assert.Equal(0, disc.ImageSizeInBytes);
        }

        [Fact]
        public void MergeJoinsFoldersAndReplacesFilesOfTheSameName()
        {
            DataDisc previous = new DataDisc();
            previous.SetImageLayout(NewFolder("\\", NewFolder("Review", NewFile("old.mp4", 10), NewFile("same.xml", 10))));
            DataFile newer = NewFile("same2.xml", 4096);
            newer.LongFilename = "same.xml";
            DataDisc added = new DataDisc();
            added.SetImageLayout(NewFolder("\\", NewFolder("review", NewFile("new.mp4", 10), newer)));

            // The "review" folder joins "Review", and the 4096-byte file named same.xml replaces
            // the 10-byte one. That gives root 1 + Review 1 + old.mp4 1 + same.xml 2 + new.mp4 1 =
            // 6 blocks.
            Assert.True(previous.Merge(added));

            Assert.Equal((1 + 1 + 1 + 2 + 1) * 2048L, previous.ImageSizeInBytes);
            // Merging an empty disc is reported as a failure.
            Assert.False(previous.Merge(new DataDisc()));
        }

        [Fact]
        public void WriteWithoutRecorderFailsBeforeAnyStage()
        {
            DataDisc disc = new DataDisc();
            disc.SetImageLayout(NewFolder("\\", NewFile("a.mp4", 1)));
            List<DataDiscStatus> stages = new List<DataDiscStatus>();
            disc.OnStatus += (s, e) => stages.Add(e.Status);

            Assert.False(disc.WriteToDisc());
            Assert.False(disc.LoadFromDisc(1));

            // Both calls fail before raising OnStatus even once.
            Assert.Empty(stages);
            Assert.Equal(ErrorFacility.DataDisc, disc.Error.Facility);
        }
    }
}
