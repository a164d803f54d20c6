using System.IO;
using System.Text;
using FeedStructures;
using Xunit;

namespace TradeTiger.Tests
{
    public class FeedStructureTests
    {
        // A feed server heartbeat: the 17-byte header, then a fixed 25-byte text.
        private static byte[] HeartBeatFrame(string text)
        {
            MemoryStream frame = new MemoryStream();
            BinaryWriter w = new BinaryWriter(frame);
            w.Write(Encoding.ASCII.GetBytes("NC"));
            w.Write(86400d);
            w.Write(9999);
            w.Write((short)3);
            w.Write((byte)'U');
            w.Write(Encoding.ASCII.GetBytes(text));
            return frame.ToArray();
        }

        [Fact]
        public void HeartBeatFrameIsReadAndAShortFrameKeepsTheLastText()
        {
            HeartBeat beat = new HeartBeat();
            beat.ByteToStruct(HeartBeatFrame("FEED SERVER 2 ALIVE      "));

            Assert.Equal("NC", beat.Header.Exchange);
            Assert.Equal(9999, beat.Header.TranCode);
            Assert.Equal("FEED SERVER 2 ALIVE      ", beat.Message);

            beat.ByteToStruct(HeartBeatFrame("CUT"));
            Assert.Equal("FEED SERVER 2 ALIVE      ", beat.Message);
        }
    }
}
