using Pelralix.TradeTiger.TradeHunter;
using Xunit;

namespace TradeTiger.Tests
{
    // TradeHunter level watch: each row holds up to four levels of one scrip, trade type and zone master.
    public class IgniteTests
    {
        private static THZoneDetails Level(long id, int zoneTypeCode, bool active = true)
        {
            return new THZoneDetails { ID = id, ScripCode = 500325, intTradeType = 2, intZoneMasterID = 7, ZoneTypeCode = zoneTypeCode, isActive = active, strScripName = "RELIANCE", strExchange = "NSE" };
        }

        [Fact]
        public void LevelReceivedFillsItsSlotAndTheRowTakesItsIdAndLiveState()
        {
            THZoneDetails level = Level(41, 2);
            ZoneDataItem row = new ZoneDataItem(level);
            row.SetData(level);

            Assert.Equal(500325, row.ScripCode);
            Assert.Equal(2, row.tradeTypeID);
            Assert.Equal(41, row.ZoneId);
            Assert.True(row.IsLive);
            Assert.Same(level, row.zoneList[2]);
            Assert.Null(row.zoneList[0]);
        }

        [Fact]
        public void RemovingALevelClearsOnlyItsSlot()
        {
            ZoneDataItem row = new ZoneDataItem(Level(1, 0));
            row.SetData(Level(1, 0));
            row.SetData(Level(2, 3));

            row.RemoveLevel(Level(2, 3));

            Assert.Null(row.zoneList[3]);
            Assert.NotNull(row.zoneList[0]);
        }

        [Fact]
        public void LevelWithAnUnknownZoneTypeGoesToTheFirstSlot()
        {
            ZoneDataItem row = new ZoneDataItem(Level(5, 9));
            row.SetData(Level(5, 9));

            Assert.NotNull(row.zoneList[0]);
        }
    }
}
