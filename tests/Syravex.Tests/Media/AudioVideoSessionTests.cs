/*
 * Checks how an audio and video session is written to and read back from a clip list file, and how
 * it builds the clip list XML for a time range, including which clips are kept and how file names
 * are escaped. Each fact gets its own temporary directory with a clips subfolder; the constructor
 * creates it and Dispose deletes it with its contents. Touch writes zero-filled files of a chosen
 * size there, so the expected FileSize values are known.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Syravex.MelroVex.Media;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Media.Common;
using Xunit;

namespace Syravex.Tests.Media
{
    public class AudioVideoSessionTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "avsession-" + Guid.NewGuid().ToString("N"));

        public AudioVideoSessionTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "clips"));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string Touch(string name, int size)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        [Fact]
        public void ClipListFileLoadsWithDirectoriesExpandedAndAudioDropped()
        {
            // b is written before a, so the expected a-then-b order shows the directory is
            // expanded sorted by name; notes.txt must not appear among the expanded clips.
            Touch(Path.Combine("clips", "b.AVI"), 1);
            Touch(Path.Combine("clips", "a.AVI"), 1);
            Touch(Path.Combine("clips", "notes.txt"), 1);
            var session = new AudioVideoSession
            {
                Name = "night",
                Quality = PredefinedQualityProfiles.Best,
                VideoClips = new List<MediaContentClipInfo> { new MediaContentClipInfo("clips") },
                AudioClips = new List<MediaContentClipInfo> { new MediaContentClipInfo("sound.wav") },
            };
            string file = Path.Combine(m_dir, "night.cl");
            // The session goes through Base64 and back before its XML is written, so one file
            // covers both round trips; on load, the relative clips directory is resolved against
            // the file's own directory.
            File.WriteAllText(file, AudioVideoSession.FromBase64(session.ToBase64()).ToXml());

            AudioVideoSession loaded = AudioVideoSession.FromCLFile(file, false);

            Assert.Equal(new[] { Path.Combine(m_dir, "clips", "a.AVI"), Path.Combine(m_dir, "clips", "b.AVI") },
                loaded.VideoClips.ConvertAll(c => c.FileName));
            Assert.Empty(loaded.AudioClips);
            Assert.Equal(PredefinedQualityProfiles.Best, loaded.Quality);
            Assert.Equal(file, loaded.SessionFileName);
            // Loading gives the session a new Id instead of the saved one.
            Assert.NotEqual(session.Id, loaded.Id);
        }

        [Fact]
        public void ClipListHoldsOverlappingTimedClipsAndEveryUntimedOne()
        {
            var start = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            var inside = new MediaContentClipInfo(Touch("in.avi", 3)) { StartTime = start.AddMinutes(-1), EndTime = start.AddMinutes(1) };
            var outside = new MediaContentClipInfo(Touch("out.avi", 3)) { StartTime = start.AddHours(2), EndTime = start.AddHours(3) };
            var untimed = new MediaContentClipInfo("live.avi");
            var session = new AudioVideoSession { VideoClips = new List<MediaContentClipInfo> { inside, outside, untimed } };

            // The range is the hour from start. inside begins a minute before it and overlaps;
            // outside begins an hour after the range ends and is left out; the untimed clip is
            // listed without times.
            string xml = session.GetClipList(start, start.AddHours(1), true);

            Assert.StartsWith("<MediaData xmlns=\"http://www.syravex.example/video/1.0\"><Type>Video</Type><BeginTime>2020-01-01T10:00:00.0000000Z</BeginTime>", xml);
            // Times are written as whole seconds, 120 apart for the clip's two minutes, and
            // FileSize is the 3 bytes Touch wrote.
            Assert.Contains("<Clip FileName='" + inside.FileName + "' StartTime='1577872740' EndTime='1577872860' FileSize='3'/>", xml);
            Assert.DoesNotContain("out.avi", xml);
            Assert.Contains("<Clip FileName='live.avi' />", xml);
            var none = new AudioVideoSession { AudioClips = new List<MediaContentClipInfo> { outside } };
            // When no clip falls in the range, the result is an empty string, not an empty
            // MediaData element.
            Assert.Equal(string.Empty, none.GetClipList(start, start.AddHours(1), false));
        }

        [Fact]
        public void ClipListStreamInfoListsTheRequestedRange()
        {
            var start = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            var clip = new MediaContentClipInfo(Touch("late.avi", 3)) { StartTime = start.AddHours(2), EndTime = start.AddHours(3) };
            var info = new ClipListStreamInfo(new[] { clip }, start, start.AddHours(1));

            // GetClipList uses the range passed to it, not the one given to the constructor, which
            // would have excluded this clip.
            Assert.Contains("late.avi", info.GetClipList(start.AddHours(2), start.AddHours(4)));
        }

        [Fact]
        public void ClipListKeepsFileNamesWithQuotesAndAmpersands()
        {
            var session = new AudioVideoSession { VideoClips = new List<MediaContentClipInfo> { new MediaContentClipInfo("Lobby & O'Neil.avi") } };
            var start = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);

            var doc = new System.Xml.XmlDocument();
            // LoadXml parses the output and gives back the original name, which shows the
            // ampersand and apostrophe were escaped inside the single-quoted attribute.
            doc.LoadXml(session.GetClipList(start, start.AddHours(1), true));

            Assert.Equal("Lobby & O'Neil.avi", doc.GetElementsByTagName("Clip")[0].Attributes["FileName"].Value);
        }
    }
}
