/*
 * Tests ClipList's ordering, duplicate removal and coverage checks on clips timed relative to one
 * fixed UTC start. It also checks that MediaData.Encrypt output can be unprotected with the local
 * machine's data protection and read back as XML. NewClip turns second offsets into Unix-time
 * start and end values, so all the clips share one time base.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Syravex.Video.Services.Common;
using Xunit;

namespace Syravex.Tests.ContentManager
{
    /// <summary>
    /// The clip list rules the content manager's clip retrieval rests on, and the clip list handed
    /// to the recorders' RPC callers.
    /// </summary>
    public class ClipListTests
    {
        private static readonly DateTime s_start = new DateTime(2021, 3, 1, 10, 0, 0, DateTimeKind.Utc);

        private static Clip NewClip(string file, int fromSecond, int toSecond)
        {
            long start = Clip.ToUnixTime(s_start);
            return new Clip { FileName = file, StartTime = start + fromSecond, EndTime = start + toSecond };
        }

        [Fact]
        public void OptimizeOrdersClipsAndDropsTheOnesThatAddNothing()
        {
            ClipList clips = new ClipList
            {
                NewClip(@"\\rec1\v\b.avi", 60, 120),
                NewClip(@"\\rec1\v\a.avi", 0, 60),
                NewClip(@"\\rec2\v\inner.avi", 70, 110),
                NewClip(@"\\REC1\v\A.avi", 0, 60),
            };

            // The expected result drops inner.avi, whose 70 to 110 lies inside b.avi's 60 to 120.
            // It also drops the upper-case copy of a.avi, so paths are matched regardless of case.
            // It then lists the clips in start order.
            clips.Optimize();

            Assert.Equal(new[] { @"\\rec1\v\a.avi", @"\\rec1\v\b.avi" }, clips.ConvertAll(c => c.FileName));
        }

        [Theory]
        [InlineData(0, 120, true)]
        [InlineData(30, 90, true)]
        [InlineData(0, 200, false)]
        [InlineData(-10, 60, false)]
        public void RangeIsCoveredOnlyWithoutGaps(int fromSecond, int toSecond, bool expected)
        {
            // The clips cover 0 to 120 with no gap, plus 150 to 200. So 0 to 200 fails on the 120
            // to 150 gap, and -10 to 60 fails because no clip starts before 0.
            ClipList clips = new ClipList { NewClip("b", 60, 120), NewClip("a", 0, 60), NewClip("c", 150, 200) };

            Assert.Equal(expected, clips.ContainsRangeWithoutGaps(s_start.AddSeconds(fromSecond), s_start.AddSeconds(toSecond)));
        }

        [Fact]
        public void EncryptedClipListReadsBackOnThisMachine()
        {
            MediaData media = new MediaData { MediaId = 12, BeginTime = s_start, EndTime = s_start.AddMinutes(2) };
            media.Clips.Add(NewClip(@"\\rec1\v\a.avi", 0, 60));
            media.Recorders.Add(new Recorder { RecorderId = 3, RpcEndpoint = "127.0.0.1" });

            // Encrypt returns Base64 of UTF-16 XML protected with LocalMachine scope and no
            // entropy. Unprotecting the same way only works on the machine that encrypted it.
            byte[] xml = ProtectedData.Unprotect(Convert.FromBase64String(media.Encrypt()), null, DataProtectionScope.LocalMachine);
            MediaData read = (MediaData)new XmlSerializer(typeof(MediaData)).Deserialize(new StringReader(Encoding.Unicode.GetString(xml)));

            Assert.Equal(12, read.MediaId);
            Assert.Equal(@"\\rec1\v\a.avi", read.Clips[0].FileName);
            Assert.Equal(Clip.ToUnixTime(s_start) + 60, read.Clips[0].EndTime);
            Assert.Equal("127.0.0.1", read.Recorders[0].RpcEndpoint);
        }
    }
}
