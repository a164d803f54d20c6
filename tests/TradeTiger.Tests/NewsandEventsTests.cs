using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.NewsandEventsNew;
using Xunit;
using RequestTranCode = Pelralix.TradeTiger.Global.Constants.RequestTranCode;
using ChartNews = Pelralix.TradeTiger.Global.ChartNewsAndEvents;
using ChartNewsHolder = Pelralix.TradeTiger.Global.NewsAndEventsHolder;

namespace TradeTiger.Tests
{
    public class NewsandEventsTests
    {
        // A news request is the header, then its five fields in their fixed order joined by \x0001,
        // then the end marker; fields left unset go out empty so every field keeps its place.
        [Fact]
        public void NewsRequestsSendTheHeaderAndTheFieldsInTheirFixedOrder()
        {
            var request = new NewEvents { Scripcode = "500325", Header = "NEWS", Exchcode = "NC", Version = "7" };
            string header = new HeaderRequest().ToString();

            Assert.Equal(header + "NC\x0001\x0001NEWS\x00017\x0001500325" + CConstants.EndDataDelimeter, request.ToString());
            Assert.Equal(header + "\x0001\x0001\x0001\x0001" + CConstants.EndDataDelimeter, new NewEvents().ToString());
        }

        // A news search reply's date (NewsEvents.UpdateData reads it with MarketWatchConstants.DateFormatConvert) is read on
        // the 24-hour clock: an afternoon time keeps its hour, and noon stays 12.
        [Fact]
        public void ASearchReplysAfternoonDateKeepsItsHour()
        {
            MethodInfo convert = typeof(CConstants).Assembly.GetType("Pelralix.TradeTiger.NewsandEventsNew.MarketWatchConstants")
                .GetMethod("DateFormatConvert", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal(new DateTime(2026, 12, 21, 14, 5, 0), convert.Invoke(null, new object[] { "21/12/2026 14:05:00" }));
            Assert.Equal(new DateTime(2026, 12, 21, 12, 30, 0), convert.Invoke(null, new object[] { "21/12/2026 12:30:00" }));
        }

        // The macro events backup is read back with the types of its model only: a backup holding an event of another
        // type loads nothing, and a backup of the model's own events loads them with the model's marker.
        [Fact]
        public void TheMacroEventsBackupLoadsOnlyTheTypesOfItsModel()
        {
            string backup = Pelralix.TradeTiger.Tools.FoldersPath.Reference.NewsNEventsFolderPath + @"\Macros.dat";
            Action<MacroEventsModel> save = macroEvent =>
            {
                using (Stream stream = File.Create(backup))
                    new BinaryFormatter().Serialize(stream, new NewsNEventsModel<MacroEventsModel> { NEModel = new ObservableCollection<MacroEventsModel> { macroEvent }, MaxVersion = "7" });
            };
            try
            {
                var controller = new MacroEventsController();
                save(new OtherMacroEvent { EventName = "RBI policy rate decision" });
                controller.LoadData();
                Assert.Empty(controller.MacrosList);

                save(new MacroEventsModel { EventName = "RBI policy rate decision", DateTime = new DateTime(2031, 3, 5, 10, 0, 0) });
                controller.LoadData();
                Assert.Equal(new DateTime(2031, 3, 5, 10, 0, 0), controller.MacrosList.Single(m => m.EventName == "RBI policy rate decision").DateTime);
                Assert.Equal("7", controller.getMacrodata.MaxVersion);
            }
            finally
            {
                File.Delete(backup);
            }
        }

        // A chart news packet that completes an exchange's total saves that exchange's list to its file, which loads back
        // as that exchange's list: another exchange's news held in the combined list stays out of it.
        [Fact]
        public void AnExchangesChartNewsFileHoldsOnlyThatExchangesNews()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "NCChartNewsAndEvents.bin";
            var bseNews = new ChartNews { Version = 4001, Exchange = "BC", HeadLine = "BSE results", NewsType = Pelralix.TradeTiger.Global.Constants.NewsTypes.Nw };
            ChartNewsHolder.LstChartNewsAndEvents.Add(bseNews);
            ChartNewsHolder.LstNCChartNewsAndEvents.Add(new ChartNews { Version = 5001, Exchange = "NC", HeadLine = "NSE results", NewsType = Pelralix.TradeTiger.Global.Constants.NewsTypes.Nw });
            try
            {
                // The packet's one record (5001) is one the NC list holds already.
                ChartNewsHolder.SerailizeChartNewsAndEvents("STKALL|1|3047101|3047101NC|x|NC|||1|1|4|Nw|Nw||5001|R|RELIANCE|Results|".Split('|'));
                ChartNewsHolder.LstNCChartNewsAndEvents = new List<ChartNews>();
                ChartNewsHolder.DeSerailizeChartNewsAndEvents(file, "NC");

                Assert.Equal(new[] { "NSE results" }, ChartNewsHolder.LstNCChartNewsAndEvents.Select(news => news.HeadLine));
            }
            finally
            {
                ChartNewsHolder.LstChartNewsAndEvents.Remove(bseNews);
                ChartNewsHolder.LstNCChartNewsAndEvents = new List<ChartNews>();
                File.Delete(file);
            }
        }

        [Serializable]
        private class OtherMacroEvent : MacroEventsModel
        {
        }
    }

    // The news pages' requests, built with the program's request class (NewEvents) as the pages build them, go over the
    // feed link to the stand-in server of stubs/TradeServer, which answers from its news.txt in the layout the pages'
    // UpdateData read (the pages themselves are WPF controls and do not load under Mono).
    public class NewsPagesServerTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly TradeServer.Server server;
        private readonly Pelralix.TradeTiger.CRawSClient link = new Pelralix.TradeTiger.CRawSClient();
        private readonly List<byte> received = new List<byte>();

        public NewsPagesServerTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000" });
            server = new TradeServer.Server(TradeServer.Scrip.Load(scripsFile), 0);
            server.Start();
            var connected = new ManualResetEventSlim();
            link.OnConnected += (sender, e) => connected.Set();
            link.OnDataIn += (sender, e) => { lock (received) { received.AddRange(e.TextA); Monitor.PulseAll(received); } };
            link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
        }

        public void Dispose()
        {
            link.Disconnect();
            server.Dispose();
            File.Delete(scripsFile);
        }

        // The request as the feed link writes it (CRawClient.CompressRequest); the reply's fields, read off its raw packet.
        private string[] Ask(string request)
        {
            link.SendBytes(Encoding.Default.GetBytes(Pelralix.TradeTiger.CRawClient.CompressRequest(request)));
            lock (received)
            {
                while (received.Count < 4 || received.Count < BitConverter.ToInt32(received.ToArray(), 0))
                    Assert.True(Monitor.Wait(received, Wait));
                byte[] packet = received.Take(BitConverter.ToInt32(received.ToArray(), 0)).ToArray();
                received.RemoveRange(0, packet.Length);
                string message = Encoding.Default.GetString(packet, 5, packet.Length - 5);
                Assert.EndsWith("EOT", message);
                return message.Substring(0, message.Length - 3).Split('|');
            }
        }

        // NewsEvents.SendRequest's fields: add, the receiver, id 1, the headlines (code 0), the marker held, 0.
        private static string Headlines(string marker)
        {
            return new NewEvents { Operation = 'A', UCD = "ANRcvrClient", ID = "1", RequestCode = "0", Parameter3 = marker, Parameter4 = "0" }.ToString();
        }

        // The news page's job: its request brings the headlines it does not hold, each in six fields from field 15 on,
        // routed back to the page by its request's code (field 7); the last news id becomes its marker (field 14).
        [Fact]
        public void TheNewsPagesRequestIsAnsweredWithTheHeadlinesNewerThanItsMarker()
        {
            string[] reply = Ask(Headlines("0"));

            Assert.Equal(((int)RequestTranCode.SubscribeData).ToString(), reply[7]);
            Assert.Equal(DateTime.Today, DateTime.ParseExact(reply[6], "dd-MM-yyyy", CultureInfo.InvariantCulture));
            Assert.Equal(new[] { "3", "3", "0", "1003" }, new[] { reply[8], reply[9], reply[13], reply[14] });
            Assert.Equal(new[] { "1001", "Board approves quarterly results", "RELIANCE" }, reply.Skip(15).Take(3));
            DateTime date;
            Assert.True(DateTime.TryParseExact(reply[18], CConstants.DateFormats, null, DateTimeStyles.None, out date));
            Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(20), date);
            Assert.Equal(new[] { "1003", "Dividend record date fixed", "RELIANCE" }, reply.Skip(27).Take(3));

            // Held up to 1002: only the newer headline; held up to the last: none, the marker stays.
            string[] newer = Ask(Headlines("1002")), none = Ask(Headlines("1003"));
            Assert.Equal(new[] { "1", "1003", "1003" }, new[] { newer[9], newer[14], newer[15] });
            Assert.Equal(new[] { "0", "1003", "###" }, new[] { none[9], none[14], none[15] });
        }

        // The IPO page's first request (IPO.SendRequest: the upcoming list, from version 0) brings that list's records
        // in the fields the page reads, with its version; a page that holds the list (its version sent) gets none.
        [Fact]
        public void TheIPOPagesListIsAnsweredOnceWithItsVersion()
        {
            Func<string, string> upcoming = version => new NewEvents { TS_Index = "0", TranCode = "", Module = ((int)Pelralix.TradeTiger.Global.Constants.ModuleType.UPCOMINGIPO).ToString(), ExchangeTime = "0", StartVersion = version, EndVersion = "0" }.ToString();

            string[] reply = Ask(upcoming("0"));

            Assert.Equal(((int)RequestTranCode.Subscribe).ToString(), reply[7]);
            Assert.Equal(new[] { "2", "2", "1", "3", "1" }, new[] { reply[8], reply[9], reply[11], reply[12], reply[13] });
            Assert.Equal(new[] { "501", "Northwind Traders", "25", "N", "310", "325", "10-03-2031", "12-03-2031", "46", "14950", "502" }, reply.Skip(14).Take(11));

            string[] held = Ask(upcoming("1"));
            Assert.Equal(new[] { "0", "0", "", "###" }, new[] { held[8], held[9], held[13], held[14] });
        }

        // The macro events page's request (MacroEvents.SendRequest's parameters, NewEvents.Format) brings the day's
        // events, four fields each, with the batch's sequence number; with that number held, an empty batch ("0").
        [Fact]
        public void TheMacroEventsRequestIsAnsweredWithTheDaysEvents()
        {
            Func<object, string> macro = sequence =>
            {
                var request = new NewEvents();
                request.parameters.AddRange(new[] { null, ClientType.Common, 2, "EXTERNAL", sequence, "EXTERNAL" }.Select(value => new LoginRequestParameter { parameterData = value }));
                return request.Format();
            };

            string[] reply = Ask(macro("EXTERNAL"));

            Assert.Equal(((int)RequestTranCode.EventsNews).ToString(), reply[7]);
            Assert.Equal(new[] { "2", "2", "2", "1" }, new[] { reply[8], reply[9], reply[12], reply[13] });
            Assert.Equal(new[] { "RBI policy rate decision", DateTime.Today.AddHours(10).ToString("d-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), "Repo rate announcement", "y" }, reply.Skip(14).Take(4));

            string[] held = Ask(macro(1));
            Assert.Equal(new[] { "0", "0", "0", "###" }, new[] { held[8], held[9], held[13], held[14] });
        }
    }
}
