using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class OptionChainInfoTests
    {
        [Fact]
        public void ACashScripOffersTheOptionChainOnlyOnceADerivativeOfItsNameIsLoaded()
        {
            MarketData.NFScripmaster["OCT-35001"] = new DerScripMaster { Name = "OCTINFY" };
            try
            {
                MarketData.IsNFScripmasterLoaded = false;
                Assert.False(OptionChainInfo.IsEnableOptionChainScripName("NSE", "OCTINFY"));

                MarketData.IsNFScripmasterLoaded = true;
                Assert.True(OptionChainInfo.IsEnableOptionChainScripName("NSE", "OCTINFY"));
                Assert.True(OptionChainInfo.IsEnableOptionChainScripName("NSE_EQ", "OCTINFY"));
                Assert.False(OptionChainInfo.IsEnableOptionChainScripName("NSE", "OCTNODERIV"));
                Assert.True(OptionChainInfo.IsEnableOptionChainScripName("FUT_OPT", "OCTNODERIV"));
                Assert.False(OptionChainInfo.IsEnableOptionChainScripName("BSE", "OCTINFY"));
            }
            finally
            {
                MarketData.NFScripmaster.Remove("OCT-35001");
                MarketData.IsNFScripmasterLoaded = false;
            }
        }

        [Fact]
        public void InstrumentTypesAreSortedIntoTheOptionChainCategories()
        {
            var categories = OptionChainInfo.GetDistinctFutOptionType(new System.Collections.Generic.List<string>
                { GeneralMessages.FutureStock, GeneralMessages.OptionIndex, GeneralMessages.OptionsTradingType, "unknown" });

            Assert.Equal(new[] { GeneralMessages.Futures, GeneralMessages.FutureIndex, GeneralMessages.Options, GeneralMessages.GreeksOption }, categories);
        }
        // A BSE future offers the option chain by its name as it does by its code (its action watch, tick query and
        // market summary menus, and the option chain key).
        [Fact]
        public void ABseFutureOffersTheOptionChainByNameAsByCode()
        {
            Assert.True(OptionChainInfo.IsEnableOptionChain(ExchangeNames.BSEFuture, "1"));
            Assert.True(OptionChainInfo.IsEnableOptionChainScripName(ExchangeNames.BSEFuture, "OCTSENSEX"));
            Assert.True(OptionChainInfo.IsEnableOptionChainScripName(ExchangeNames.BFUT, "OCTSENSEX"));
        }

        // The option chain's scrip box (SmartOption) takes another scrip's settings through GetSetting: that scrip's
        // first expiry and strike, while the saved settings, whose lists the settings window shows, keep their own.
        [Fact]
        public void AnotherScripsChainSettingsLeaveTheSavedScripsLists()
        {
            MarketData.NFScripmaster["OCT-E1"] = new DerScripMaster { Name = "OCTNIFTY", Expiry = "25-Apr-2024", StrikePrice = 22000 };
            MarketData.NFScripmaster["OCT-E2"] = new DerScripMaster { Name = "OCTNIFTY", Expiry = "02-May-2024", StrikePrice = 22100 };
            MarketData.NFScripmaster["OCT-E3"] = new DerScripMaster { Name = "OCTBANK", Expiry = "24-Apr-2024", StrikePrice = 48000 };
            EzyOptionSettingVM saved = EzyOptionSettingVM.Instance;
            try
            {
                saved.InitializeEzyOptionSetting(new EzyOptionSetting { Symbol = "OCTNIFTY", Expiry = "02-May-2024", StrikePrice = "22100" });

                EzyOptionSettingVM other = saved.GetSetting("OCTBANK");

                Assert.Equal(new[] { "OCTBANK", "24-Apr-2024", "48000" }, new[] { other.GetSymbol, other.GetExpiry, other.GetStrikePrice });
                Assert.Equal(new[] { "OCTNIFTY", "02-May-2024", "22100" }, new[] { saved.GetSymbol, saved.GetExpiry, saved.GetStrikePrice });
                Assert.Equal(new[] { "25-Apr-2024", "02-May-2024" }, saved.GetExpiryDates());
                Assert.Equal(new[] { "22100" }, saved.GetStrikePrices());
            }
            finally
            {
                Clear(MarketData.NFScripmaster);
                saved.ClearEzyOptionSetting();
            }
        }

        // The scrip master check finds a scrip by its name in the master of the exchange's segment, and misses one that
        // is not there.
        [Fact]
        public void TheScripMasterCheckMissesOnlyANameItsSegmentsMasterLacks()
        {
            MarketData.ReverseNCScripMaster["OCTRELIANCE"] = "OCT-2885";
            MarketData.ReverseMXScripMaster["OCTGOLD"] = "OCT-4001";
            try
            {
                Assert.False(OptionChainInfo.CheckScripMaster(ExchangeNames.NSECash, "OCTRELIANCE"));
                Assert.True(OptionChainInfo.CheckScripMaster(ExchangeNames.NSE, "OCTNOSUCH"));
                Assert.False(OptionChainInfo.CheckScripMaster(ExchangeNames.MCXFuture, "OCTGOLD"));
                Assert.True(OptionChainInfo.CheckScripMaster(ExchangeNames.MCX, "OCTRELIANCE"));
            }
            finally
            {
                MarketData.ReverseNCScripMaster.Remove("OCTRELIANCE");
                MarketData.ReverseMXScripMaster.Remove("OCTGOLD");
            }
        }

        private static void Contract(Dictionary<string, DerScripMaster> master, string code, string name, string expiry, string optionType, float strike)
        {
            master["OCT-" + code] = new DerScripMaster { ScripCode = code, Name = name, ExpiryDate = expiry, OptionType = optionType, StrikePrice = strike };
        }

        private static void Clear(Dictionary<string, DerScripMaster> master)
        {
            foreach (string key in master.Keys.Where(k => k.StartsWith("OCT-")).ToList())
                master.Remove(key);
        }

        // The option sheet's chain: the scrip's calls and puts of its nearest expiry (by date, not by text) from the F&O
        // scrip master, by strike; other scrips, futures and later expiries stay out.
        [Fact]
        public void TheChainListsTheStrikesOfTheScripsNearestExpiryFromTheScripMaster()
        {
            Contract(MarketData.NFScripmaster, "1", "OCTNIFTY", "02-May-2024", "CE", 110);
            Contract(MarketData.NFScripmaster, "2", "OCTNIFTY", "25-Apr-2024", "PE", 105);
            Contract(MarketData.NFScripmaster, "3", "OCTNIFTY", "25-Apr-2024", "CE", 100);
            Contract(MarketData.NFScripmaster, "4", "OCTNIFTY", "25-Apr-2024", "XX", 0);
            Contract(MarketData.NFScripmaster, "5", "OCTBANK", "25-Apr-2024", "CE", 100);
            try
            {
                List<DerScripMaster> chain = new OptionChainInfo { Exchange = "NSE", ScripName = "OCTNIFTY" }.GetOptionContracts();

                Assert.Equal(new[] { "3", "2" }, chain.Select(contract => contract.ScripCode));
                Assert.Equal(new[] { "1" }, new OptionChainInfo { Exchange = "NSE", ScripName = "OCTNIFTY", Expiry = "02-May-2024" }.GetOptionContracts().Select(contract => contract.ScripCode));
            }
            finally
            {
                Clear(MarketData.NFScripmaster);
            }
        }

        // With a range and the underlying's price, only the 2 × range + 1 strikes nearest the price are listed (both
        // sides of each); a BSE request reads BSE's F&O master.
        [Fact]
        public void ARangeKeepsTheStrikesNearestThePriceAndBseReadsItsOwnMaster()
        {
            foreach (float strike in new float[] { 90, 100, 110, 120 })
            {
                Contract(MarketData.BFScripmaster, "C" + strike, "OCTSENSEX", "25-Apr-2024", "CE", strike);
                Contract(MarketData.BFScripmaster, "P" + strike, "OCTSENSEX", "25-Apr-2024", "PE", strike);
            }
            try
            {
                OptionChainInfo request = new OptionChainInfo { Exchange = "BSE", ScripName = "OCTSENSEX", Range = 1, LTP = 103 };

                Assert.Equal("BF", request.DerivativeExchange);
                Assert.Equal(new float[] { 90, 90, 100, 100, 110, 110 }, request.GetOptionContracts().Select(contract => contract.StrikePrice));
                Assert.Empty(new OptionChainInfo { Exchange = "NSE", ScripName = "OCTSENSEX" }.GetOptionContracts());
            }
            finally
            {
                Clear(MarketData.BFScripmaster);
            }
        }
    }
}
