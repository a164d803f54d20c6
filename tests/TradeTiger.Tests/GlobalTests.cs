using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class GlobalTests
    {
        [Fact]
        public void FeedStatisticsAddEachSampleAndKeepItsExtremes()
        {
            var size = new BitSize { Name = "NC7208" };
            size.Tot = 120;
            size.Tot = 80.9;

            Assert.Equal(200.9, size.Tot, 6);
            Assert.Equal(120, size.Max);
            Assert.Equal(80, size.Min);
        }

        [Fact]
        public void ARequestHeaderGoesOutAndComesBackWithTheFieldsSet()
        {
            var header = new OrderReportHeader { TranCode = "1221", UserID = "U1", TotalRecords = 3 };
            string id = RequestIDGen.RequestID(header.TranCode, "NC");
            header.RequestID = id;

            var back = OrderReportHeader.Parse(header.ToString());

            Assert.StartsWith("1221NC", id);
            Assert.NotEqual(id, RequestIDGen.RequestID("1221", "NC"));
            Assert.Equal("1221", back.TranCode);
            Assert.Equal(id, back.RequestID);
            Assert.Equal(3, back.TotalRecords);
            Assert.Null(back.ClientCode);
            Assert.True(OrderReportHeader.IsFromPelralix(back));
            Assert.False(OrderReportHeader.IsFromPelralix(OrderReportHeader.Parse("noise|UserID=U2")));
        }

        [Fact]
        public async Task AQueueConsumerWaitsForTheNextItemAndIsReleasedWhenTheQueueCloses()
        {
            var queue = new CQueue<string>("test");
            var consumer = Task.Run(() => queue.Dequeue());
            Thread.Sleep(100);
            Assert.False(consumer.IsCompleted);
            queue.Enqueue("trade");
            Assert.Equal("trade", await consumer);

            var waiting = Task.Run(() => queue.DeQueue());
            Thread.Sleep(100);
            queue.Dispose();
            Assert.Null(await waiting);
            Assert.DoesNotContain(queue, CQueue<string>.CQue);
        }

        [Fact]
        public void SavedTextIsCompressedAndEncryptedReversiblyAndOnlyWithItsKey()
        {
            var xceed = new CXceed("key-1");
            string text = "NC|RELIANCE|2450.50";

            Assert.Equal(text, xceed.Decompress(Encoding.Default.GetBytes(xceed.Compress(text))));
            string secret = xceed.Encrypt(text);
            Assert.NotEqual(text, secret);
            Assert.Equal(text, xceed.Decrypt(Encoding.UTF8.GetBytes(secret)));
            Assert.Throws<CryptographicException>(() => new CXceed("key-2").Decrypt(Encoding.UTF8.GetBytes(secret)));
            Assert.Equal("2450.50", CXceed.RightStr(text, 7));
        }
    }
}
