using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SheruAmibroker;
using Xunit;

namespace TradeTiger.Tests
{
    public class SheruAmibrokerTests
    {
        // The pair strategy line of the AmiBroker strategy log: every field between separators, the name before the scrips.
        [Fact]
        public void StrategyLineHoldsTheFieldsInOrderBetweenSeparators()
        {
            var details = new CAmiStrategyDetails { StgyId = 7, Token1 = 101, Token2 = 102, StgyName = "Pair", ScripName1 = "NIFTY", ScripName2 = "BANKNIFTY", OrderType = "L", isActive = true };

            string[] fields = details.ToString().Split(new[] { CAmiStrategyDetails.sep }, StringSplitOptions.None);

            Assert.Equal(new[] { "", "7", "101", "102", "Pair", "NIFTY", "BANKNIFTY", "L" }, fields.Take(8));
            Assert.Equal(29, fields.Length);
            Assert.Equal("True", fields[25]);
            Assert.Equal("", fields.Last());
        }
        // A signal AmiBroker sends for a strategy is kept in the strategy's history file and read back into its list.
        [Fact]
        public void ASignalIsKeptInItsStrategysHistoryAndReadBack()
        {
            var holder = CAmiStgyHolder.Reference;
            var signal = new SignalRequest { SignalID = 31, StgyMasterId = 907, CID = 12, BS = "B", Qty = 75, Price = 101.5m, TimeStampHis = "09:15:03", ExecutionType = "L", Timeframe = "1", ScripName = "NIFTY" };
            string file = Pelralix.TradeTiger.Tools.FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory907.xml", read = file.Replace('\\', '/');
            holder.DeleteSignalsXMLRecord(0, 907, "new");
            holder.AddUpdateAmiSignalsInXML(signal);
            Assert.True(File.Exists(file));
            // The file name is written with '\\': under Mono the XML reader takes it as a URI with '/', the writer as one name.
            if (read != file) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(read))); File.WriteAllText(read, File.ReadAllText(file)); }
            CAmiStgyHolder.dicStgyIDvSignalHistory[907] = new BindingList<SignalRequest>();
            try
            {
                holder.LoadAmiBrokerSignalsFromXML();
                SignalRequest kept = CAmiStgyHolder.dicStgyIDvSignalHistory[907].Single();
                Assert.Equal(new object[] { 31, 907L, 12, "B", 75, 101.5m, "09:15:03", "L", "1", "NIFTY" },
                    new object[] { kept.SignalID, kept.StgyMasterId, kept.CID, kept.BS, kept.Qty, kept.Price, kept.TimeStampHis, kept.ExecutionType, kept.Timeframe, kept.ScripName });
                // A new strategy run drops the whole history file.
                holder.DeleteSignalsXMLRecord(0, 907, "new");
                Assert.False(File.Exists(file));
            }
            finally
            {
                CAmiStgyHolder.dicStgyIDvSignalHistory.Remove(907);
                if (read != file) File.Delete(read);
            }
        }

        private static string StrategyFile => Pelralix.TradeTiger.Tools.FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\StrategyMaster.xml";

        // The file name is written with '\\': under Mono the XML reader takes it as a URI with '/', the writer as one name.
        private static void Mirror()
        {
            string read = StrategyFile.Replace('\\', '/');
            if (read != StrategyFile) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(read))); File.WriteAllText(read, File.ReadAllText(StrategyFile)); }
        }

        // Saves the strategies of login 12 with the holder's own writer and loads them back as that login.
        private static void SaveAndLoad(CAmiStgyHolder holder, params CAmiStrategyMaster[] strategies)
        {
            foreach (CAmiStrategyMaster stgy in strategies) holder.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
            holder.CreateStgyXMl();
            Mirror();
            holder.LoadFromXML();
        }

        private static CAmiStrategyMaster Currency(long id, int token)
        {
            return new CAmiStrategyMaster { StgyMasterId = id, customerid = 12, customer = "C12", StgyName = "Usd" + id, Token = token, ScripName = "USDINR", Exchange = Constants.bRMF };
        }

        // A currency strategy whose contract the currency master lists is loaded, and the expiry sweep keeps it.
        [Fact]
        public void ACurrencyStrategyWhoseContractIsListedOutlastsTheExpirySweep()
        {
            string login = UserInfo.LoginID;
            var holder = new CAmiStgyHolder();
            try
            {
                UserInfo.LoginID = "12";
                MarketData.NRScripmaster["98811"] = new CurrencyScripMaster();
                MarketData.RMScripmaster["98812"] = new CurrencyScripMaster();
                SaveAndLoad(holder, Currency(9877, 98811));
                Assert.True(holder.kStgyidvStrategyMaster.ContainsKey(9877));

                holder.checkForExpiryStgy();

                Assert.True(holder.kStgyidvStrategyMaster.ContainsKey(9877));
                Assert.Contains("<StgyMasterId>9877</StgyMasterId>", File.ReadAllText(StrategyFile));
            }
            finally
            {
                UserInfo.LoginID = login;
                MarketData.NRScripmaster.Remove("98811");
                MarketData.RMScripmaster.Remove("98812");
                CAmiStgyHolder.dicStgyIDvSignalHistory.Remove(9877);
            }
        }

        // Loading the strategies a second time (the signal histories of the first load still held) loads every one again.
        [Fact]
        public void LoadingTheStrategiesAgainLoadsEveryOne()
        {
            string login = UserInfo.LoginID;
            var holder = new CAmiStgyHolder();
            try
            {
                UserInfo.LoginID = "12";
                MarketData.NRScripmaster["98821"] = new CurrencyScripMaster();
                SaveAndLoad(holder, Currency(9878, 98821), Currency(9879, 98821));

                holder.LoadFromXML();

                Assert.Equal(new long[] { 9878, 9879 }, holder.kStgyidvStrategyMaster.Keys.OrderBy(k => k));
            }
            finally
            {
                UserInfo.LoginID = login;
                MarketData.NRScripmaster.Remove("98821");
                CAmiStgyHolder.dicStgyIDvSignalHistory.Remove(9878);
                CAmiStgyHolder.dicStgyIDvSignalHistory.Remove(9879);
            }
        }

        private class GreeksTick : Tick
        {
            public override void ParseFeed(string[] data) { }
            public override void ParseFeedByte(byte[] bdata) { }
        }

        // A call ten in the money two weeks out, traded at its intrinsic value of 10: the option chain's greeks (the
        // AmiBroker greeks model) find a volatility that prices it at 10 and give it a delta of about 1.
        [Fact]
        public void ACallTradedAtItsIntrinsicValueGetsItsGreeks()
        {
            double rate = CCOmmon.customGreeksSetting.InterestRate;
            var chain = new CCOmmon();
            chain.kcalltokenVcallputpair[301] = new CCOmmon.CallPutPair { CallToken = 301, PutToken = 302, StrikePrice = 90, FutToken = 300, Expiry = "E1", Symbol = "X" };
            chain.KFuttokenvLTP[300] = 100;
            chain.KExpiryVDaysRemaining["E1"] = 15;
            try
            {
                CCOmmon.customGreeksSetting.InterestRate = 0;

                CCOmmon.greeks greeks = new FoGreeksCal().GetGreeks(new MarketWatchVO { Tick = new GreeksTick { Token = "301", LTP = 10 } }, chain);

                Assert.Equal(10, greeks.CalcValue, 2);
                Assert.True(greeks.delta > 0.99);
            }
            finally
            {
                CCOmmon.customGreeksSetting.InterestRate = rate;
            }
        }
    }
}
