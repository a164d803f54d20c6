using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Tools;
using Xunit;

namespace TradeTiger.Tests
{
    // The AmiBroker link keeps each strategy's signals in SignalHistory<id>.xml and its strategies in StrategyMaster.xml.
    public class AmiBrokerSignalTests : IDisposable
    {
        private static readonly string folder = FoldersPath.Reference + "\\";
        private readonly long stgyId = DateTime.Now.Ticks % 100000000 + new Random().Next(1000);

        public void Dispose()
        {
            foreach (string name in new[] { "SignalHistory" + stgyId + ".xml", "StrategyMaster.xml" })
                if (File.Exists(folder + name))
                    File.Delete(folder + name);
        }

        private SignalRequest Signal(int id, string side, int qty, decimal price) => new SignalRequest
        {
            SignalID = id, StgyMasterId = stgyId, CID = 42, BS = side, Qty = qty, Price = price,
            TimeStampHis = "2024-01-05 09:15:03", ExecutionType = "MARKET", Timeframe = "1m", ScripName = "NIFTY24JANFUT"
        };

        // A signal AmiBroker sent is stored and read back as the order it asks for: side, quantity, price and kind.
        [Fact]
        public void StoredSignalIsReadBackAsItsOrder()
        {
            CAmiStgyHolder.Reference.AddUpdateAmiSignalsInXML(Signal(7, "BUY", 50, 101.25m));
            CAmiStgyHolder.dicStgyIDvSignalHistory[stgyId] = new BindingList<SignalRequest>();

            CAmiStgyHolder.Reference.LoadAmiBrokerSignalsFromXML();

            SignalRequest read = CAmiStgyHolder.dicStgyIDvSignalHistory[stgyId].Single();
            Assert.Equal(7, read.SignalID);
            Assert.Equal(stgyId, read.StgyMasterId);
            Assert.Equal("BUY", read.BS);
            Assert.Equal(50, read.Qty);
            Assert.Equal(101.25m, read.Price);
            Assert.Equal("MARKET", read.ExecutionType);
            Assert.Equal("NIFTY24JANFUT", read.ScripName);
        }

        // Signals are only read for strategies already loaded; a history entry without quantity or price reads as zero.
        [Fact]
        public void SignalsAreReadOnlyForLoadedStrategiesAndMissingAmountsReadZero()
        {
            CAmiStgyHolder.Reference.AddUpdateAmiSignalsInXML(Signal(1, "SELL", 10, 99m));
            CAmiStgyHolder.Reference.LoadAmiBrokerSignalsFromXML();
            Assert.False(CAmiStgyHolder.dicStgyIDvSignalHistory.ContainsKey(stgyId));

            XDocument doc = XDocument.Load(folder + "SignalHistory" + stgyId + ".xml");
            XElement entry = doc.Root.Element("SignalHistory");
            entry.Element("Quantity").Remove();
            entry.Element("Price").Remove();
            doc.Save(folder + "SignalHistory" + stgyId + ".xml");
            CAmiStgyHolder.dicStgyIDvSignalHistory[stgyId] = new BindingList<SignalRequest>();

            CAmiStgyHolder.Reference.LoadAmiBrokerSignalsFromXML();

            SignalRequest read = CAmiStgyHolder.dicStgyIDvSignalHistory[stgyId].Single();
            Assert.Equal(0, read.Qty);
            Assert.Equal(0m, read.Price);
        }

        // Deleting a signal removes that one entry; "new" removes the strategy's whole history.
        [Fact]
        public void DeletingASignalRemovesItAndNewRemovesTheHistory()
        {
            CAmiStgyHolder.Reference.AddUpdateAmiSignalsInXML(Signal(1, "BUY", 10, 100m));
            CAmiStgyHolder.Reference.AddUpdateAmiSignalsInXML(Signal(2, "SELL", 10, 101m));

            CAmiStgyHolder.Reference.DeleteSignalsXMLRecord(1, stgyId, "old");
            XDocument doc = XDocument.Load(folder + "SignalHistory" + stgyId + ".xml");
            Assert.Equal(new[] { "2" }, doc.Root.Elements("SignalHistory").Select(e => e.Element("OrderId").Value));

            CAmiStgyHolder.Reference.DeleteSignalsXMLRecord(0, stgyId, "new");
            Assert.False(File.Exists(folder + "SignalHistory" + stgyId + ".xml"));
        }

        // A strategy is loaded only when it belongs to the logged-in user and its token is in its exchange's scrip master.
        [Fact]
        public void StrategiesLoadOnlyForTheUserAndKnownTokens()
        {
            UserInfo.dicUserInfo["LoginID"] = "42";
            MarketData.NFScripmaster["35001"] = null;
            var known = new CAmiStrategyMaster { customerid = 42, StgyMasterId = stgyId, StgyName = "A", Token = 35001, Exchange = Constants.bNFO, AvgPrice = 12.345m, IntraUpDate = "" };
            var unknown = new CAmiStrategyMaster { customerid = 42, StgyMasterId = stgyId + 1, StgyName = "B", Token = 35999, Exchange = Constants.bNFO, IntraUpDate = "" };
            var other = new CAmiStrategyMaster { customerid = 43, StgyMasterId = stgyId + 2, StgyName = "C", Token = 35001, Exchange = Constants.bNFO, IntraUpDate = "" };
            foreach (var stgy in new[] { known, unknown, other })
                CAmiStgyHolder.Reference.AddStgyXml(stgy);

            CAmiStgyHolder.Reference.LoadFromXML();

            Assert.Equal(new[] { stgyId }, CAmiStgyHolder.Reference.kStgyidvStrategyMaster.Keys.ToArray());
            Assert.Equal(12.35m, CAmiStgyHolder.Reference.kStgyidvStrategyMaster[stgyId].AvgPrice);
            Assert.False(CAmiStgyHolder.Reference.kStgyidvStrategyMaster[stgyId].isActive);
        }

        // An update rewrites the changeable fields of the strategy's record, matched by its id.
        [Fact]
        public void UpdateRewritesTheRecordOfTheStrategy()
        {
            var stgy = new CAmiStrategyMaster { customerid = 42, StgyMasterId = stgyId, StgyName = "A", Token = 35001, Depth = 1, Exchange = Constants.bNFO, IntraUpDate = "" };
            CAmiStgyHolder.Reference.AddStgyXml(stgy);
            stgy.Depth = 3;
            stgy.isActive = true;

            CAmiStgyHolder.Reference.UpdateXMLRecord(stgy);

            XElement record = XDocument.Load(folder + "StrategyMaster.xml").Root.Elements("StragyMaster").Single();
            Assert.Equal("3", record.Element("Depth").Value);
            Assert.Equal("True", record.Element("IsActive").Value);
        }
    }
}
