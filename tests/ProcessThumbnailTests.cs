/*
 * Runs ProcessThumbnail on a .wmv file that holds nothing but a hand-built ASF header. It checks
 * that the thumbnail exists when Stopped fires and that GetVideoDuration reports whole seconds.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace MireNia.Tests
{
    public class ProcessThumbnailTests
    {
        /// <summary>
        /// An ASF Header Object holding only a File Properties Object with the given play duration
        /// (100 ns units) and preroll (milliseconds).
        /// </summary>
        static byte[] AsfHeader(long playDuration, long preroll)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C").ToByteArray());
            // Header Object size: its own 30 bytes (GUID 16, size 8, object count 4, two reserved
            // bytes) plus the 104-byte File Properties Object, so 134.
            writer.Write(30L + 104L);
            writer.Write(1);
            writer.Write((byte)1);
            writer.Write((byte)2);
            writer.Write(new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365").ToByteArray());
            writer.Write(104L);
            writer.Write(Guid.NewGuid().ToByteArray());
            // The file size is the whole 134-byte buffer; the creation date and data packet count
            // that follow stay zero.
            writer.Write(30L + 104L);
            writer.Write(0L);
            writer.Write(0L);
            writer.Write(playDuration);
            writer.Write(playDuration);
            writer.Write(preroll);
            // Sixteen zero bytes fill the flags, the minimum and maximum packet size and the
            // maximum bitrate, which completes the 104 bytes.
            writer.Write(new byte[16]);
            return stream.ToArray();
        }

        [Fact]
        public void StartRaisesStoppedOnceTheThumbnailIsWrittenAndTheDurationComesFromTheAsfHeader()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string video = Path.Combine(folder, "clip.wmv");
            string thumbnail = Path.Combine(folder, "clip.png");
            // 98 s of play duration less a 3 s preroll.
            File.WriteAllBytes(video, AsfHeader(980000000L, 3000L));

            var process = new ProcessThumbnail(video, thumbnail);
            var stopped = new ManualResetEventSlim();
            bool thumbnailWritten = false;
            // The file check runs inside the handler, so it tests whether the thumbnail existed
            // when Stopped was raised, not at some later point.
            process.Stopped += (sender, e) => { thumbnailWritten = File.Exists(thumbnail); stopped.Set(); };
            process.Start();

            // Start may return before Stopped fires, so the test waits up to ten seconds and fails
            // if the event never comes.
            Assert.True(stopped.Wait(10000));
            Assert.True(thumbnailWritten);
            Assert.Equal(95, process.GetVideoDuration(video));
            Directory.Delete(folder, true);
        }
    }
}
