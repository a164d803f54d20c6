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
    }
}
