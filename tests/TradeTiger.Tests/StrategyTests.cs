using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalroVia;
using Pelralix.TradeTiger.StrategySetting;
using Xunit;

namespace TradeTiger.Tests
{
    // The strategy settings line the strategy log writes for a pair strategy.
    public class StrategySettingTests
    {
        // Every field stands between separators, the id first after its label.
        [Fact]
        public void SettingsLineHoldsTheFieldsInOrderBetweenSeparators()
        {
            var master = new CStrategyMaster { StgyMasterId = 7, customerid = 12, customer = "C1", StgyName = "Pair", Token1 = 101, Token2 = 102 };

            string[] fields = master.ToString().Split(new[] { CStrategyMaster.sep }, StringSplitOptions.None);

            Assert.Equal("", fields[0]);
            Assert.Equal("StrategyMaster: 7", fields[1]);
            Assert.Equal(new[] { "12", "C1", "Pair", "101", "102" }, fields.Skip(2).Take(5));
            Assert.Equal("", fields.Last());
        }

        // A strategy whose scrips expired before yesterday is not loaded and leaves the saved file.
        [Fact]
        public void ExpiredStrategyIsDroppedOnLoad()
        {
            var holder = CStgyHolder.Reference;
            holder.kStgyidvStrategyMaster.Clear();
            holder.kStgyidvStrategyMaster.Add(9, new CStrategyMaster { StgyMasterId = 9, customerid = 12, customer = "C1", StgyName = "Pair", ScripName1 = "NIFTY 27-Jan-2000", ScripName2 = "BANKNIFTY 27-Jan-2000", Scrip1Exchange = "NFO", Scrip2Exchange = "NFO", OrderType = "L", Scrip1Remarks = "", Scrip2Remarks = "" });
            holder.CreateStgyXMl();
            // The folder path is written with '\\': under Mono the XML reader takes it as a URI with '/', the writer as one name.
            string file = Path.Combine(Pelralix.TradeTiger.Tools.FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml"), read = file.Replace('\\', '/');
            if (read != file) { Directory.CreateDirectory(Path.GetDirectoryName(read)); File.WriteAllText(read, File.ReadAllText(file)); }

            holder.LoadFromXML();

            Assert.Empty(holder.kStgyidvStrategyMaster);
            Assert.DoesNotContain("<StgyMasterId>9</StgyMasterId>", File.ReadAllText(file));
        }
    }

    // A pair strategy set up for this login, with no strategy file yet, is kept in the file with the position its run leaves, and read back.
    public class StrategyKeptTests
    {
        private static string File => Path.Combine(Pelralix.TradeTiger.Tools.FoldersPath.Reference.StgyMasterFolderPath, "StrategyMaster.xml");

        // The folder path is written with '\\': under Mono the XML reader takes it as a URI with '/', the writer as one name.
        private static void Mirror()
        {
            string read = File.Replace('\\', '/');
            if (read != File) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(read))); System.IO.File.WriteAllText(read, System.IO.File.ReadAllText(File)); }
        }

        private static CStrategyMaster Pair(long id, int customer)
        {
            return new CStrategyMaster { StgyMasterId = id, customerid = customer, customer = "C" + customer, StgyName = "Pair", ScripName1 = "NIFTY 27-Jan-2099", ScripName2 = "BANKNIFTY 27-Jan-2099", Scrip1Exchange = "NFO", Scrip2Exchange = "NFO", OrderType = "L", Scrip1Remarks = "", Scrip2Remarks = "", isActive = true };
        }

        [Fact]
        public void AStrategyOfThisLoginIsReadBackWithThePositionItsRunLeft()
        {
            string login = Pelralix.TradeTiger.Global.UserInfo.LoginID;
            var holder = CStgyHolder.Reference;
            try
            {
                Pelralix.TradeTiger.Global.UserInfo.LoginID = "12";
                holder.kStgyidvStrategyMaster.Clear();
                foreach (string file in new[] { File, File.Replace('\\', '/') })
                    if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
                CStrategyMaster mine = Pair(21, 12);
                holder.AddStgyXml(mine);
                Mirror();
                holder.AddStgyXml(Pair(22, 13));
                Mirror();
                mine.Scrip1ExistingQty = 50;
                mine.Scrip1AvgPrice = 101.25;
                mine.PL = 125.5;
                holder.UpdateXMLRecord(mine);
                Mirror();

                holder.LoadFromXML();

                // Only the strategy of this login is loaded; the other customer's stays in the file.
                CStrategyMaster kept = holder.kStgyidvStrategyMaster.Values.Single();
                Assert.Equal(21, kept.StgyMasterId);
                Assert.Equal(new object[] { 50, 101.25, 125.5, true }, new object[] { kept.Scrip1ExistingQty, kept.Scrip1AvgPrice, kept.PL, kept.isActive });
                Assert.Contains("<StgyMasterId>22</StgyMasterId>", System.IO.File.ReadAllText(File));
            }
            finally
            {
                Pelralix.TradeTiger.Global.UserInfo.LoginID = login;
                holder.kStgyidvStrategyMaster.Clear();
            }
        }
    }

    // The strategy process (StgyProcess, made with its constructor: the order processor's replies hooked, the queue
    // threads and the timer started): a depth update of a pair strategy's leg is queued, the depth thread keeps it and
    // hands its token on, and the pair thread prices the strategy's entry and redraws its monitor row.
    public class StrategyProcessTests
    {
        private static Pelralix.TradeTiger.DataModel.DepthVO Depth(int token, double bid, double ask)
        {
            var depth = new Pelralix.TradeTiger.DataModel.DepthVO { Token = token.ToString() };
            depth.depth.BuyPrice[0] = bid;
            depth.depth.SellPrice[0] = ask;
            return depth;
        }

        [Fact]
        public void ALegsDepthIsQueuedAndPricesTheActivePairOnly()
        {
            const long id = 71;
            StgyProcess process = StgyProcess.StgyRef;
            var pair = new PairOrder { StgyId = id, Token1 = 9101, Token2 = 9102, BuySell1 = 1, BuySell2 = 2, OrderType = 1, isActive = true };
            var entry = new CustomPairParameters { C_ID = 1, StgyId = id, Depth1 = 1, Depth2 = 1, ExistingQty1 = 10, AvgExecPrice1 = 100, ExistingQty2 = 10, AvgExecPrice2 = 98 };
            var updates = new System.Collections.Concurrent.BlockingCollection<double>();
            StgyProcess.onStgyUpdateHandler redraw = master => { if (master.StgyMasterId == id) updates.Add(master.CurrDiff); };
            CStgyHolder.Reference.kStgyidvStrategyMaster[id] = new CStrategyMaster { StgyMasterId = id, StgyName = "Pair" };
            process.dic2LegCustomEntr[id] = new CustomPairs();
            process.dic2LegCustomEntr[id].objCustomPairs[1] = entry;
            lock (process.dicTokenVsStgys2Leg)
            {
                process.dic2LegStgys[id] = pair;
                process.dicTokenVsStgys2Leg[9101] = new System.Collections.ArrayList { id };
                process.dicTokenVsStgys2Leg[9102] = new System.Collections.ArrayList { id };
            }
            process.onStgyUpdate += redraw;
            try
            {
                process.BBT_DepthEnqueue(Depth(9101, 101.0, 101.5));
                process.BBT_DepthEnqueue(Depth(9102, 99.0, 99.5));

                // Leg 1 is bought at the offer, leg 2 sold at the bid: 101.5 - 99 = 2.5 (before the second leg's
                // depth is in, the row is redrawn unpriced). The held legs would make (101 - 100) * 10 + (98 - 99.5) * 10.
                double diff;
                do Assert.True(updates.TryTake(out diff, 10000)); while (diff == 0);
                Assert.Equal(2.5, diff, 6);
                Assert.Equal(-5, entry.MTM, 6);

                // An inactive pair's row is still redrawn, but its entry is not priced again.
                pair.isActive = false;
                process.BBT_DepthEnqueue(Depth(9101, 103.0, 103.5));
                Assert.True(updates.TryTake(out diff, 10000));
                Assert.Equal(2.5, diff, 6);
            }
            finally
            {
                process.onStgyUpdate -= redraw;
                CStgyHolder.Reference.kStgyidvStrategyMaster.Remove(id);
                lock (process.dicTokenVsStgys2Leg)
                {
                    process.dic2LegStgys.Remove(id);
                    process.dicTokenVsStgys2Leg.Remove(9101);
                    process.dicTokenVsStgys2Leg.Remove(9102);
                }
            }
        }
    }

    // A strategy started on the strategy monitor (the handler its start button is hooked to, StgyProcess.StartStrategy)
    // is registered with the process (Subscribe2LStgy), which asks for its legs' ticks; the legs' ticks, as the feed's
    // tick consumer hands them on (FeedEnqueue), price the pair and redraw its monitor row; a stopped strategy's pair stops.
    public class StrategyStartTests
    {
        [Fact]
        public void AStrategyStartedOnTheMonitorAsksForItsLegsAndIsPricedFromTheirTicks()
        {
            const long id = 72;
            StgyProcess process = StgyProcess.StgyRef;
            var master = new CStrategyMaster { StgyMasterId = id, StgyName = "Started", customerid = 5, Token1 = 9201, Token2 = 9202, Scrip1Exchange = "NC", Scrip2Exchange = "NC",
                Scrip1LotSize = 25, Scrip2LotSize = 50, Scrip1Maxqty = 100, Scrip2Maxqty = 100, Scrip1Depth = 1, Scrip2Depth = 1, OrderType = "BUY", ExecutionType = 2 };
            var asked = new List<string>();
            var updates = new System.Collections.Concurrent.BlockingCollection<double>();
            StgyProcess.OnTickRequest ask = (items, subscribe) => asked.AddRange(items.Select(item => item.Exchange + item.ScripCode + subscribe));
            StgyProcess.onStgyUpdateHandler redraw = row => { if (row.StgyMasterId == id) updates.Add(row.CurrDiff); };
            CStgyHolder.Reference.kStgyidvStrategyMaster[id] = master;
            process.OnTickReq += ask;
            process.onStgyUpdate += redraw;
            try
            {
                process.StartStrategy(master);

                Assert.Equal(new[] { "NC9201True", "NC9202True" }, asked);
                PairOrder pair = process.dic2LegStgys[id];
                Assert.True(pair.isActive && master.isActive);
                // BUY buys leg 1 and sells leg 2; each leg opens with the other's lot at the 1:1 quantity ratio, in whole lots.
                Assert.Equal(new[] { 1, 2, 50, 50 }, new[] { pair.BuySell1, pair.BuySell2, pair.MinInitQty1, pair.MinInitQty2 });

                // Leg 1 is bought at its offer, leg 2 sold at its bid: 101.5 - 99 = 2.5.
                process.FeedEnqueue(new Pelralix.TradeTiger.DataModel.NCTick { ScripCode = "9201", BidPrice1 = 101f, OfferPrice1 = 101.5f });
                process.FeedEnqueue(new Pelralix.TradeTiger.DataModel.NCTick { ScripCode = "9202", BidPrice1 = 99f, OfferPrice1 = 99.5f });
                double diff;
                do Assert.True(updates.TryTake(out diff, 10000)); while (diff == 0);
                Assert.Equal(2.5, diff, 6);

                process.StopStrategy(master);
                Assert.False(pair.isActive || master.isActive);
            }
            finally
            {
                process.OnTickReq -= ask;
                process.onStgyUpdate -= redraw;
                CStgyHolder.Reference.kStgyidvStrategyMaster.Remove(id);
                lock (process.dicTokenVsStgys2Leg)
                {
                    process.dic2LegStgys.Remove(id);
                    process.dic2LegCustomEntr.Remove(id);
                    process.dicTokenVsStgys2Leg.Remove(9201);
                    process.dicTokenVsStgys2Leg.Remove(9202);
                }
            }
        }

        [Fact]
        public void TwoStrategiesOfImmediateExecutionStartedOnTheMonitorAreBothRegistered()
        {
            StgyProcess process = StgyProcess.StgyRef;
            var first = new CStrategyMaster { StgyMasterId = 73, StgyName = "First", customerid = 5, Token1 = 9301, Token2 = 9302, Scrip1Exchange = "NC", Scrip2Exchange = "NC",
                Scrip1LotSize = 25, Scrip2LotSize = 50, Scrip1Maxqty = 100, Scrip2Maxqty = 100, Scrip1Depth = 1, Scrip2Depth = 1, OrderType = "BUY", ExecutionType = (int)ExecutionType.REGULAR };
            var second = new CStrategyMaster { StgyMasterId = 74, StgyName = "Second", customerid = 5, Token1 = 9303, Token2 = 9304, Scrip1Exchange = "NC", Scrip2Exchange = "NC",
                Scrip1LotSize = 25, Scrip2LotSize = 50, Scrip1Maxqty = 100, Scrip2Maxqty = 100, Scrip1Depth = 1, Scrip2Depth = 1, OrderType = "BUY", ExecutionType = (int)ExecutionType.REGULAR };
            CStgyHolder.Reference.kStgyidvStrategyMaster[73] = first;
            CStgyHolder.Reference.kStgyidvStrategyMaster[74] = second;
            try
            {
                process.StartStrategy(first);
                process.StartStrategy(second);

                // Each pair has its own entry, keyed apart, so the second registers as the first did.
                Assert.True(first.isActive && second.isActive);
                Assert.NotEqual(process.dic2LegCustomEntr[73].objCustomPairs.Keys.Single(), process.dic2LegCustomEntr[74].objCustomPairs.Keys.Single());
            }
            finally
            {
                foreach (long id in new[] { 73L, 74L })
                {
                    CStgyHolder.Reference.kStgyidvStrategyMaster.Remove(id);
                    lock (process.dicTokenVsStgys2Leg)
                    {
                        CustomPairs entries;
                        if (process.dic2LegCustomEntr.TryGetValue(id, out entries))
                            foreach (int cId in entries.objCustomPairs.Keys)
                            {
                                process.dicHitCEEStatusNew.Remove(cId);
                                process.dicHitCEEStatusSqOff.Remove(cId);
                            }
                        process.dic2LegStgys.Remove(id);
                        process.dic2LegCustomEntr.Remove(id);
                    }
                }
                lock (process.dicTokenVsStgys2Leg)
                    foreach (int token in new[] { 9301, 9302, 9303, 9304 })
                        process.dicTokenVsStgys2Leg.Remove(token);
            }
        }
    }

    // The AmiBroker plug-in, run against a stand-in of AmiBroker's automation object.
    public class AmiBrokerPlugInTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "amibroker" + Guid.NewGuid().ToString("N"));
        private string Formats => Path.Combine(root, "Formats");

        public AmiBrokerPlugInTests()
        {
            Directory.CreateDirectory(Formats);
            File.WriteAllText(Formats + "\\import.types", "Default (*.*)|*.*|default.format" + Environment.NewLine);
            File.WriteAllText(Path.Combine(root, "dorridex.format"), "$FORMAT Ticker,DateTime,Close,Volume");
            DorridexAmiBrokerPlugIn.AmiBroker = new Broker.Application { DatabasePath = Path.Combine(root, "Data") };
        }

        public void Dispose()
        {
            DorridexAmiBrokerPlugIn.AmiBroker = null;
            Directory.Delete(root, true);
        }

        // Starting registers the import format once, copies the format file and shows AmiBroker.
        [Fact]
        public void StartRegistersTheFormatOnceAndShowsAmiBroker()
        {
            var plugIn = new DorridexAmiBrokerPlugIn();

            Assert.Equal("SUCCESS", plugIn.StartAmiBroker(Path.Combine(root, "dorridex.format")));
            Assert.Equal("SUCCESS", plugIn.StartAmiBroker(Path.Combine(root, "dorridex.format")));

            Assert.Equal(1, File.ReadAllLines(Formats + "\\import.types").Count(l => l == "dorridex Format (*.*)|*.*|dorridex.format"));
            Assert.True(File.Exists(Formats + "\\dorridex.format"));
            Assert.Equal(1, (int)DorridexAmiBrokerPlugIn.AmiBroker.visible);
        }

        // A format file of another name is saved under the name that is checked and imported.
        [Fact]
        public void StartSavesAFormatOfAnotherNameUnderTheImportedName()
        {
            File.Move(Path.Combine(root, "dorridex.format"), Path.Combine(root, "sheru.format"));

            Assert.Equal("SUCCESS", new DorridexAmiBrokerPlugIn().StartAmiBroker(Path.Combine(root, "sheru.format")));

            Assert.True(File.Exists(Formats + "\\dorridex.format"));
        }

        // A "Data" in a parent folder stays: only the database folder gives way to Formats.
        [Fact]
        public void StartFindsFormatsBesideADatabaseUnderAParentNamedData()
        {
            string parent = Path.Combine(root, "Data");
            Directory.CreateDirectory(Path.Combine(parent, "Formats"));
            File.Copy(Formats + "\\import.types", Path.Combine(parent, "Formats", "import.types"));
            DorridexAmiBrokerPlugIn.AmiBroker.DatabasePath = Path.Combine(parent, "Data");

            Assert.Equal("SUCCESS", new DorridexAmiBrokerPlugIn().StartAmiBroker(Path.Combine(root, "dorridex.format")));

            Assert.True(File.Exists(Path.Combine(parent, "Formats", "dorridex.format")));
        }

        // A tick becomes the quotation of its second, all four prices at the traded price.
        [Fact]
        public void TickBecomesAQuotationAtTheTradedPrice()
        {
            var plugIn = new DorridexAmiBrokerPlugIn();

            Assert.Equal("1", plugIn.Tick("NIFTY", new DateTime(2024, 1, 5, 9, 15, 3), "21750.5", "75"));

            Broker.Quotation quote = ((Broker.Application)DorridexAmiBrokerPlugIn.AmiBroker).Stocks["NIFTY"].Quotations[new DateTime(2024, 1, 5, 9, 15, 3)];
            Assert.Equal(21750.5f, quote.Open);
            Assert.Equal(21750.5f, quote.Close);
            Assert.Equal(75f, quote.Volume);
        }

        // Back-fill hands the lines to AmiBroker's import under the registered format.
        [Fact]
        public void BackfillImportsTheLinesUnderTheRegisteredFormat()
        {
            var plugIn = new DorridexAmiBrokerPlugIn();

            Assert.Equal("SUCCESS", plugIn.Backfilldata(new List<string> { "NIFTY,2024-01-05 09:15:00,21750,10", "NIFTY,2024-01-05 09:16:00,21752,5" }));

            var host = (Broker.Application)DorridexAmiBrokerPlugIn.AmiBroker;
            Assert.Equal(new[] { "NIFTY,2024-01-05 09:15:00,21750,10", "NIFTY,2024-01-05 09:16:00,21752,5" }, host.Imported["dorridex.format"]);
            Assert.Equal(1, host.RefreshCount);
        }

        // Without a running AmiBroker a tick is not taken: the error text comes back instead of "1".
        [Fact]
        public void TickWithoutAmiBrokerReturnsTheError()
        {
            DorridexAmiBrokerPlugIn.AmiBroker = null;

            string result = new DorridexAmiBrokerPlugIn().Tick("NIFTY", DateTime.Now, "1", "1");

            Assert.NotEqual("1", result);
            Assert.False(string.IsNullOrEmpty(result));
        }
    }
}
