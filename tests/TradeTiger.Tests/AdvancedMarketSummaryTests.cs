using System;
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
}
