using Pelralix.PridaNia.Global;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    // The order settings screen starts an edit on each setting it shows; Cancel reverts it, OK keeps it.
    public class UserSettingsTests
    {
        [Fact]
        public void ASettingChangedThenCancelledGoesBackAndOneConfirmedKeepsTheChange()
        {
            var setting = new OrderSetting { SettingExchang = Constants.SettingsExchanges.EquityFutures, IsBuyOrder = true, BuyQtyonTradeValue = 5000m };
            Assert.Equal(1, setting.AValue);

            setting.BeginEdit();
            setting.IsBuyOrder = false;
            setting.IsVisible = true;
            setting.CancelEdit();

            Assert.True(setting.AEnabled);
            Assert.Equal(1, setting.AValue);
            Assert.Equal(5000m, setting.BuyQtyonTradeValue);
            Assert.False(setting.IsVisible);

            setting.BeginEdit();
            setting.BuyQtyonTradeValue = 7000m;
            setting.EndEdit();

            Assert.Equal(7000m, setting.BuyQtyonTradeValue);
        }
    }
}
