using System;
using System.IO;
using System.Text;
using FeedStructures;
using Xunit;

namespace TradeTiger.Tests
{
    public class FeedPathTests
    {
        // The 17-byte binary header: exchange, date-time, transaction code, request id, compression indicator.
        private static void WriteHeader(BinaryWriter w, string exchange, int tranCode)
        {
            w.Write(Encoding.ASCII.GetBytes(exchange));
            w.Write(0d);
            w.Write(tranCode);
            w.Write((short)7);
            w.Write((byte)'U');
        }

        // An NSE cash market picture (7208) as the feed server broadcasts it: size, header length, header, body.
        private static byte[] MarketPicturePacket(int scripCode, int lastTradePrice, int volume)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            w.Write(Encoding.ASCII.GetBytes("NC"));
            w.Write(86400d);                 // date-time: seconds since 1 Jan 1980
            w.Write(7208);
            w.Write(scripCode);
            w.Write((short)1);               // book type
            w.Write((short)2);               // trading status
            w.Write(volume);
            w.Write(lastTradePrice);
            w.Write((byte)'+');              // change indicator
            w.Write(150);                    // price difference
            w.Write(25);                     // last trade quantity
            w.Write(90000d);                 // last traded time
            w.Write(123300);                 // average price
            w.Write(400);                    // best buy quantity
            w.Write(123400);                 // best buy rate
            w.Write(300);                    // best sell quantity
            w.Write(123500);                 // best sell rate
            w.Write(121950);                 // close
            w.Write(122000);                 // open
            w.Write(124000);                 // high
            w.Write(121000);                 // low
            for (int i = 0; i < 4; i++) w.Write(0);
            w.Write(0d);
            w.Write(0);
            w.Write(5000d);                  // total buy quantity
            w.Write(6000d);                  // total sell quantity
            w.Write(0);
            w.Write(0);

            MemoryStream packet = new MemoryStream();
            BinaryWriter p = new BinaryWriter(packet);
            p.Write(8 + Constants.HeaderLength + (int)body.Length);
            p.Write((int)Constants.HeaderLength);
            WriteHeader(p, "NC", 7208);
            p.Write(body.ToArray());
            return packet.ToArray();
        }

        [Fact]
        public void BroadcastMarketPictureIsDecodedIntoTheScripQuote()
        {
            NC7208 quote = new NC7208();
            quote.ByteToStruct(MarketPicturePacket(2885, 123450, 98765));

            Assert.Equal("NC", quote.Header.Exchange);
            Assert.Equal(7208, quote.Header.TranCode);
            Assert.Equal(2885, quote.ScripCode);
            Assert.Equal(98765, quote.Volume);
            Assert.Equal(123450, quote.LastTradePrice);
            Assert.Equal("+", quote.ChangeIndicator);
            Assert.Equal(123400, quote.BestBuyRate);
            Assert.Equal(123500, quote.BestSellRate1);
            Assert.Equal(6000d, quote.TotalSellQuantity);
            Assert.Equal(1234.50f.ToString("0.00"), quote.GetPropertyValueNew(9));
        }

        // A market summary (top traded) packet: header, count, then each record with a length-prefixed name.
        private static byte[] SummaryPacket(string exchange, params string[] names)
        {
            MemoryStream packet = new MemoryStream();
            BinaryWriter w = new BinaryWriter(packet);
            WriteHeader(w, exchange, 7202);
            w.Write(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                w.Write(500 + i);            // scrip code
                w.Write(10000 * (i + 1));    // price
                w.Write(1.5e7);              // turnover
                w.Write(2.5e5);              // volume
                w.Write(1.25f);              // percent change
                byte[] name = Encoding.ASCII.GetBytes(names[i]);
                w.Write((short)name.Length);
                w.Write(name);
            }
            return packet.ToArray();
        }

        [Fact]
        public void SummaryPacketYieldsOneRowPerRecordWithItsOwnNameLength()
        {
            MarketSummaryNew summary = new MarketSummaryNew();
            summary.ByteToStruct(SummaryPacket("NC", "RELIANCE  ", "SBIN"));

            Assert.Equal(2, summary.TopTraded);
            Assert.Equal(2, summary.SummaryData.Count);
            SummaryDataNew second = (SummaryDataNew)summary.SummaryData[1];
            Assert.Equal("RELIANCE", ((SummaryDataNew)summary.SummaryData[0]).ScripName);
            Assert.Equal(501, second.ScripCode);
            Assert.Equal(20000, second.Price);
            Assert.Equal("SBIN", second.ScripName);
        }

        [Fact]
        public void SummaryPacketCutInsideARecordIsRejected()
        {
            byte[] whole = SummaryPacket("NC", "RELIANCE", "SBIN");
            byte[] cut = new byte[whole.Length - 6];
            Buffer.BlockCopy(whole, 0, cut, 0, cut.Length);

            Assert.ThrowsAny<ArgumentException>(() => new MarketSummaryNew().ByteToStruct(cut));
        }

        [Fact]
        public void SummaryOfAnExchangeWithoutARecordLayoutStaysEmpty()
        {
            MarketSummaryNew summary = new MarketSummaryNew();
            summary.ByteToStruct(SummaryPacket("ZZ", "RELIANCE"));

            Assert.Empty(summary.SummaryData);
        }

        [Fact]
        public void ReusedSummaryOfAnExchangeWithoutARecordLayoutIsStillWritten()
        {
            MarketSummaryNew summary = new MarketSummaryNew();
            summary.ByteToStruct(SummaryPacket("NC", "RELIANCE"));
            summary.ByteToStruct(SummaryPacket("ZZ", "RELIANCE"));

            Assert.Equal(0, summary.TopTraded);
            Assert.Contains("No Data Found", summary.ToString());
        }

        [Fact]
        public void TruncatedMarketPictureIsRejected()
        {
            byte[] whole = MarketPicturePacket(2885, 123450, 98765);
            // Cut inside the price difference: the read fails instead of leaving a partly filled quote.
            byte[] cut = new byte[8 + Constants.HeaderLength + 34];
            Buffer.BlockCopy(whole, 0, cut, 0, cut.Length);

            Assert.ThrowsAny<ArgumentException>(() => new NC7208().ByteToStruct(cut));
        }

        [Fact]
        public void TextRecordReadsBackWhatToStringWrote()
        {
            NC7208 quote = new NC7208();
            quote.ByteToStruct(MarketPicturePacket(2885, 123450, 98765));
            quote.Header.SessionID = "S1";

            NC7208 copy = new NC7208();
            copy.SetValue(quote.ToString());

            Assert.Equal("S1", copy.Header.SessionID);
            Assert.Equal(7208, copy.Header.TranCode);
            Assert.Equal(2885, copy.ScripCode);
            Assert.Equal(123450, copy.LastTradePrice);
            Assert.Equal(quote.DateTime, copy.DateTime);
        }

        [Fact]
        public void IndexStatisticsTakeBreadthRecordsInGroupsOfFive()
        {
            string fixedPart = "~~~|S1|7207|7|U|NC|01/02/1980 00:00:00|7207|1|26000|NIFTY|1|2|3|4|5|6|7|8|9|10|11|+";
            NC7207 index = new NC7207();
            index.SetValue(fixedPart + "|NC|1.5|A:10|D:20|S:3|BC|2.5|A:11|D:21|S:4|###");

            Assert.Equal(2, index.ADSData.Count);
            Assert.Equal(21, index.ADSData[1].Decline);

            Assert.ThrowsAny<Exception>(() => new NC7207().SetValue(fixedPart + "|NC|1.5|A:10|###"));
        }

        // The smallest tick the market watch can hold: the feed parsers are not needed here.
        private class QuoteTick : Pelralix.TradeTiger.DataModel.Tick
        {
            public override void ParseFeed(string[] data) { }
            public override void ParseFeedByte(byte[] bdata) { }
        }

        [Fact]
        public void PreviousDayOhlcSetsPivotLevelsAlsoFromAMessageWithoutQuantity()
        {
            // "520|$|OHLC|$|NSE|..." split on "|$|": open, high, low, close and quantity in fields 9 to 13.
            string[] ohlc = "520|OHLC|NSE|TATAMOTORS|C|I|N|S|EQ|100|110|90|100|5000".Split('|');
            QuoteTick tick = new QuoteTick();
            tick.UpdateOHLC(ohlc);

            Assert.Equal(100f, tick.Pivot);
            Assert.Equal(110f, tick.PvtResistance1);
            Assert.Equal(90f, tick.PvtSupport1);
            Assert.Equal(5000, tick.PrevDayQuantity);
            Assert.Equal(100f, tick.Close);

            // Thirteen fields pass the length check: the open, high, low and close are taken and
            // the pivots are recomputed.
            string[] noQuantity = "520|OHLC|NSE|TATAMOTORS|C|I|N|S|EQ|200|220|180|200".Split('|');
            tick.UpdateOHLC(noQuantity);
            Assert.Equal(220f, tick.PrevDayHigh);
            Assert.Equal(200f, tick.Pivot);
        }
    }
}
