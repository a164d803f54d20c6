using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Xunit;

namespace TradeTiger.Tests
{
    // The DOCF view applies a saved setting of an exchange onto the one it shows.
    public class AdvancedMarketSummaryTests
    {
        [Fact]
        public void ASavedSettingIsMergedIntoTheShownOne()
        {
            var shown = new DOCFSetting("NFO");
            var saved = new DOCFSetting("NFO");
            saved.AWSettings.ShowSellAction = true;
            saved.TickQuerySettings.Duration = 15;
            saved.TickQuerySettings.IsSinceOpen = true;
            saved.TickQuerySettings.IsCustomRange = true;
            saved.TickQuerySettings.ToTime = new DateTime(2024, 1, 31, 15, 30, 0);
            saved.OCFSettings.ShowPriceGainers = true;
            saved.OCFSettings.MinPriceChangePercent = 2.5f;

            shown.ApplySettings(saved);

            Assert.True(shown.AWSettings.ShowSellAction);
            Assert.False(shown.AWSettings.ShowBuyAction);
            Assert.Equal(15, shown.TickQuerySettings.Duration);
            // Since-open and a custom range exclude each other; the custom range wins.
            Assert.True(shown.TickQuerySettings.IsCustomRange);
            Assert.False(shown.TickQuerySettings.IsSinceOpen);
            Assert.Equal(saved.TickQuerySettings.ToTime, shown.TickQuerySettings.ToTime);
            Assert.True(shown.OCFSettings.ShowPriceGainers);
            Assert.Equal(2.5f, shown.OCFSettings.MinPriceChangePercent);
        }

        [Fact]
        public void FiltersAnExchangeDoesNotOfferAreNotTakenAndNothingIsTurnedOff()
        {
            Func<string, OCFSetting> apply = exchange =>
            {
                var shown = new DOCFSetting(exchange);
                shown.OCFSettings.ShowPriceLosers = true;
                shown.OCFSettings.MinPriceChangePercent = 5f;
                var saved = new DOCFSetting(exchange);
                saved.OCFSettings.ShowOIGainers = saved.OCFSettings.ShowPremium = saved.OCFSettings.ShowDeliveryGainers = true;
                saved.OCFSettings.MinOIValue = 500f;
                saved.TickQuerySettings.Duration = 30;
                shown.ApplySettingsWithoutTQ(saved);
                Assert.Equal(0, shown.TickQuerySettings.Duration);
                return shown.OCFSettings;
            };

            OCFSetting nse = apply("NSE"), nfo = apply("NFO");

            // NSE has no open interest or premium lists; NFO has no delivery list.
            Assert.False(nse.ShowOIGainers || nse.ShowPremium || nse.MinOIValue > 0);
            Assert.True(nse.ShowDeliveryGainers);
            Assert.True(nfo.ShowOIGainers && nfo.ShowPremium && nfo.MinOIValue == 500f);
            Assert.False(nfo.ShowDeliveryGainers);
            // A saved false or zero keeps what is shown.
            Assert.True(nse.ShowPriceLosers);
            Assert.Equal(5f, nse.MinPriceChangePercent);

            // A damaged saved setting is reported, not thrown.
            new DOCFSetting("NSE").ApplySettingsWithoutTQ(new DOCFSetting("NSE") { OCFSettings = null });
        }
    }

    // The advanced market summary's data: the client's market summary request (TradeTigerClient.RequestAdvanceMarketSummary's
    // layout of the feed link) answered by the stand-in, read record by record as the summary's view reads them
    // (UpdateMktSummaryData: from field 9, six fields a record, into the program's MarketSummaryData).
    public class AdvancedMarketSummaryFeedTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = System.IO.Path.GetTempFileName();
        private readonly TradeServer.Server server;
        private readonly Pelralix.TradeTiger.CRawSClient link = new Pelralix.TradeTiger.CRawSClient();
        private readonly List<byte> received = new List<byte>();

        public AdvancedMarketSummaryFeedTests()
        {
            System.IO.File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE INDUSTRIES LTD|245000", "NC|EQ|1594|INFOSYS LTD|152000", "BC|EQ|500325|RELIANCE|245100" });
            server = new TradeServer.Server(TradeServer.Scrip.Load(scripsFile), 0) { TickInterval = 20 };
            server.Start();
            var connected = new System.Threading.ManualResetEventSlim();
            link.OnConnected += (sender, e) => connected.Set();
            link.OnDataIn += (sender, e) => { lock (received) { received.AddRange(e.TextA); System.Threading.Monitor.PulseAll(received); } };
            link.Connect(System.Net.IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
        }

        public void Dispose()
        {
            link.Disconnect();
            server.Dispose();
            System.IO.File.Delete(scripsFile);
        }

        // A request of the feed link as the client writes it: "T=T", session, code, body, "T", exchange between RequestSplit.
        private void Send(int code, string body, string exchange)
        {
            string request = string.Join("RequestSplit", "T=T", "7", code, body, "T", exchange) + "RequestEnd";
            link.SendBytes(System.Text.Encoding.Default.GetBytes(Pelralix.TradeTiger.CRawClient.CompressRequest(request)));
        }

        // The next message of that code from the raw packets of the feed link (ticks in between are passed over).
        private string[] Next(int code)
        {
            lock (received)
            {
                while (true)
                {
                    while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                        Assert.True(System.Threading.Monitor.Wait(received, Wait));
                    byte[] packet = received.Take(BitConverter.ToInt32(received.ToArray(), 0)).ToArray();
                    received.RemoveRange(0, packet.Length);
                    foreach (string message in System.Text.Encoding.Default.GetString(packet, 5, packet.Length - 5).Split(new[] { "EOT" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] fields = message.Split('|');
                        if (fields[7] == code.ToString())
                            return fields;
                    }
                }
            }
        }

        private string[] Summary(string exchange, string feedExchange)
        {
            Send((int)Constants.RequestTranCode.MarketSummary, exchange, feedExchange);
            return Next((int)Constants.RequestTranCode.MarketSummary);
        }

        // The records as the view takes them: from field 9 up to the closing field, six fields a record (scrip code, last
        // price, turnover, volume, change, name). MarketSummaryData, which the view fills from them, reads its numbers
        // through Global.Utility, whose class does not load where WPF is missing.
        private static List<string[]> Records(string[] reply)
        {
            var records = new List<string[]>();
            for (int i = 9; i < reply.Length - 1; i += 6)
                records.Add(reply.Skip(i).Take(6).ToArray());
            return records;
        }

        private static decimal Number(string text)
        {
            return decimal.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void AnExchangesMarketSummaryListsItsScripsPricedByTheFeedsRound()
        {
            // The feed runs a few rounds for a subscribed scrip before the summary is asked for.
            Send((int)Constants.RequestTranCode.MultiFeedSubscribe, "2885", "NC");
            for (int tick = 0; tick < 3; tick++)
                Next((int)Constants.RequestTranCode.MarketFeed);

            string[] reply = Summary("NSECH", "NC");
            List<string[]> records = Records(reply);

            Assert.Equal("NC", reply[5]);
            Assert.Equal("2", reply[8]);
            Assert.Equal("###", reply.Last());
            Assert.Equal(new[] { "2885", "1594" }, records.Select(r => r[0]));
            Assert.Equal("INFOSYS LTD", records[1][5]);
            // The day's volume tells the round: the price is 5 paise a round up from the base, the turnover volume
            // times price, the change in percent of the base.
            string[] infosys = records[1];
            long round = long.Parse(infosys[3]) / 100;
            Assert.True(round >= 2);
            decimal price = 1520m + 0.05m * (round % 20);
            Assert.Equal(price, Number(infosys[1]));
            Assert.Equal(long.Parse(infosys[3]) * price, Number(infosys[2]));
            Assert.Equal(Math.Round((price - 1520m) * 100 / 1520m, 2), Number(infosys[4]));
            Assert.Equal(infosys[3], records[0][3]);
        }

        [Fact]
        public void EachExchangeGetsItsOwnScripsAndOneWithoutScripsGetsNoData()
        {
            Assert.Equal(new[] { "500325" }, Records(Summary("BSECH", "BC")).Select(r => r[0]));
            string[] none = Summary("MCXFO", "MX");
            Assert.Equal("No Data", none[9]);
        }
    }
}
