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

        // A reply of the events calendar as the feed writes it is read back field for field.
        [Fact]
        public void EventsReportIsWrittenAndReadBack()
        {
            EventsReports report = new EventsReports { Exchange = "NC", TranCode = 3040, ID = 4, TotalPocket = 2, TotalColumn = 5, NewsType = "EVENTS", MaxVersion = 9 };
            report.Earnings.Add("INFY Q3 RESULTS");

            EventsReports copy = new EventsReports();
            copy.ByteToStruct(report.StructToByteArray());

            Assert.Equal("NC", copy.Exchange);
            Assert.Equal(new[] { 3040, 4, 2, 5 }, new[] { copy.TranCode, copy.ID, copy.TotalPocket, copy.TotalColumn });
            Assert.Equal(9, copy.MaxVersion);
            Assert.Equal("INFY Q3 RESULTS", copy.Earnings[0].Trim());
        }

        // The trade limits of a scrip, with its price band and mandate flag, are written and read back.
        [Fact]
        public void MaxTradeInfoIsWrittenAndReadBack()
        {
            MaxTradeInfo info = new MaxTradeInfo { Exchange = "NC", ScripCode = 2885, Max_Trading_Allowed = "5000", Max_Mti_Allowed = "100" };
            info.DPR.Band = 20;
            info.PMF.ScripCode = "2885";
            info.PMF.PhyMandateFlag = "Y";

            MaxTradeInfo copy = new MaxTradeInfo();
            copy.ByteToStruct(info.StructToByteArray());

            Assert.Equal(2885, copy.ScripCode);
            Assert.Equal("5000", copy.Max_Trading_Allowed);
            Assert.Equal(20, copy.DPR.Band);
            Assert.Equal("Y", copy.PMF.PhyMandateFlag.Trim());
        }

        // The last packet of the company master carries its companies under their keys.
        [Fact]
        public void CompanyMasterRecordsAreWrittenAndReadBack()
        {
            CompanyMaster master = new CompanyMaster { Exchange = "NC", IsLastPacket = 1 };
            master.CNData.Add("INFY", new System.Collections.Generic.List<CompanyNameData> { new CompanyNameData { ScripSymbol = "INFY", CompName = "INFOSYS LTD", UpdDate = 20240102, UpdVersion = 3, Flag = "A" } });

            CompanyMaster copy = new CompanyMaster();
            copy.ByteToStruct(master.StructToByteArray());

            CompanyNameData company = Assert.Single(copy.CNData["INFY"]);
            Assert.Equal("INFOSYS LTD", company.CompName.Trim());
            Assert.Equal(3, company.UpdVersion);
        }

        // An MCX quote whose open interest passes the 32-bit range keeps it when read back.
        [Fact]
        public void McxQuoteKeepsAnOpenInterestBeyondTheIntRange()
        {
            MX7208 quote = new MX7208 { OpenInterest = 5000000000L, LastTradePrice = 612345 };

            MX7208 copy = new MX7208();
            copy.ByteToStruct(quote.StructToByteArray());

            Assert.Equal(5000000000L, copy.OpenInterest);
            Assert.Equal(612345, copy.LastTradePrice);
        }

        // Open interest chart replies carry their rows 64 bytes apart, each as OIChart writes it.
        [Fact]
        public void OpenInterestChartRowsAreReadBack()
        {
            Chart3021 chart = new Chart3021 { Exchange = "NF", CurrentRecord = 2 };
            chart.OIChart.Add(new OIChart { Time = 33300, CurrentOI = 1500, OIDiff = 7 });
            chart.OIChart.Add(new OIChart { Time = 33360, CurrentOI = 1650, OIDiff = 150 });

            Chart3021 copy = new Chart3021();
            copy.ByteToStruct(chart.StructToByteArray());

            Assert.Equal(new[] { 33300, 33360 }, new[] { copy.OIChart[0].Time, copy.OIChart[1].Time });
            Assert.Equal(new[] { 1500L, 1650L }, new[] { copy.OIChart[0].CurrentOI, copy.OIChart[1].CurrentOI });
            Assert.Equal(150, copy.OIChart[1].OIDiff);
        }

        // A derivatives summary taken from its text is written and read back row for row, turnover included.
        [Fact]
        public void DerivativesSummaryRowsAreWrittenAndReadBack()
        {
            MarketSummary2 summary = new MarketSummary2();
            summary.SetValue("NF|01/02/2024 09:15:00|3014|2|35001|215.50|12500000.75|58000|1.25|NIFTY 25-Jan-2024 CE 22000|35002|48010.00|96016000|2000|-0.5|BANKNIFTY 25-Jan-2024 FUT |");

            MarketSummary2 copy = new MarketSummary2();
            copy.ByteToStruct(summary.StructToByteArray());

            Assert.Equal(2, copy.SummaryData.Count);
            Assert.Equal(summary.SummaryData[0].ToString(), copy.SummaryData[0].ToString());
            Assert.Equal(summary.SummaryData[1].ToString(), copy.SummaryData[1].ToString());
        }
    }
}
