using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.TradeHunter;
using Xunit;
using CallStatuses = Pelralix.TradeTiger.TradeHunter.CallStatuses;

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

        // Ignite calls: the demand/supply zones of a call come from the server as pipe-separated rows.
        [Fact]
        public void ZoneRowIsReadFieldByFieldAndTheSameZoneUnderANewIdIsEqual()
        {
            IgniteDSZoneDetail zone = new IgniteDSZoneDetail("12|345|Demand|BUY|101.5|99.25|2021-02-01|2021-02-05|03/02/2021 02:30:00 PM|1".Split('|'));
            IgniteDSZoneDetail resent = new IgniteDSZoneDetail("13|345|Demand|BUY|101.5|99.25|2021-02-01|2021-02-05|04/02/2021 10:00:00 AM|2".Split('|'));

            Assert.Equal(12, zone.ZoneDetailId);
            Assert.Equal(345, zone.IgniteCallID);
            Assert.Equal(101.5f, zone.ZoneLevelOne);
            Assert.Equal(new DateTime(2021, 2, 3, 14, 30, 0), zone.ZoneUpdateDatetime);
            Assert.Equal(1, zone.UpdateFlag);
            Assert.Equal(zone, resent);
            Assert.NotEqual(zone, new IgniteDSZoneDetail("12|345|Supply|BUY|101.5|99.25|2021-02-01|2021-02-05|03/02/2021 02:30:00 PM|1".Split('|')));
        }

        [Fact]
        public void ZoneUpdateTimeOutsideTheTwelveHourPatternFallsBackToNow()
        {
            IgniteDSZoneDetail zone = new IgniteDSZoneDetail("12|345|Demand|BUY|101.5|99.25|2021-02-01|2021-02-05|2021-02-03 14:30|1".Split('|'));

            Assert.True((DateTime.Now - zone.ZoneUpdateDatetime).Duration() < TimeSpan.FromMinutes(1));
            Assert.Equal(1, zone.UpdateFlag);
        }

        // Ignite call alerts: the server sends each alert setting as a caret-separated row.
        [Fact]
        public void CallAlertRowIsReadWrittenBackTheSameAndItsCopyIsEqual()
        {
            CIgniteCallAlert alert = new CIgniteCallAlert("77^TRADER1^1^0^1^1^0^1^0^1^3^2021-02-03 14:30:05".Split('^'));

            Assert.Equal(77, alert.IgcCallID);
            Assert.True(alert.IsTT && alert.IsEntry && alert.IsStopLoss);
            Assert.False(alert.IsSMS || alert.IsTargetTwo);
            Assert.Equal(new DateTime(2021, 2, 3, 14, 30, 5), alert.UpdateDateTime);
            Assert.Equal("77^TRADER1^1^0^1^1^0^1^0^1^3^2021-02-03 14:30:05", alert.ToString());
            CIgniteCallAlert copy = (CIgniteCallAlert)alert.Clone();
            Assert.NotSame(alert, copy);
            Assert.Equal(alert, copy);
        }

        [Fact]
        public void CallAlertRowWithAStatusPastAByteIsRefused()
        {
            Assert.Throws<OverflowException>(() => new CIgniteCallAlert("77^TRADER1^1^0^1^1^0^1^0^1^300^2021-02-03 14:30:05".Split('^')));
        }

        // Ignite hit lists: each level of a hit list comes from the server as one row of fields.
        [Fact]
        public void HitListLevelRowIsReadFieldByFieldAndTheSameLevelUnderANewIdIsEqual()
        {
            IgniteHitListDetail level = new IgniteHitListDetail("8|31|Demand|Daily|101.5|99.25|2|Near support|2021-02-01|2021-02-05|2021-02-03 02:30:00|1".Split('|'));
            IgniteHitListDetail resent = new IgniteHitListDetail("9|31|Demand|Daily|101.5|99.25|2|Near support|2021-02-01|2021-02-05|2021-02-04 10:00:00|2".Split('|'));

            Assert.Equal(31, level.IhlHitListID);
            Assert.Equal(99.25m, level.PriceTwo);
            Assert.Equal(new DateTime(2021, 2, 3, 2, 30, 0), level.IghdUpdateDateTime);
            Assert.Equal(level, resent);
            Assert.NotEqual(level, new IgniteHitListDetail("8|31|Supply|Daily|101.5|99.25|2|Near support|2021-02-01|2021-02-05|2021-02-03 02:30:00|1".Split('|')));
        }

        // A level updated in the afternoon: the hit list reply's reader (IgniteReplyParsers.HitList) keeps its hour, and the
        // row the hit list generator sends back (IgniteHitListDetail.ToString) carries the same time.
        [Fact]
        public void HitListLevelUpdatedAfterNoonKeepsItsHourBothWays()
        {
            List<IgniteHitListDetail> rows;
            Pelralix.TradeTiger.IgniteReplyParsers.HitList("$8|31|Demand|Daily|101.5|99.25|2|Near support|2021-02-01|2021-02-05|2021-02-03 14:30:00|1#!", out rows);

            Assert.Equal(new DateTime(2021, 2, 3, 14, 30, 0), rows.Single().IghdUpdateDateTime);
            Assert.Equal("2021-02-03 14:30:00", rows.Single().ToString().Split('\t')[10]);
        }

        // TradeHunter call lists: a scrip is kept once per token and exchange, whatever its name.
        [Fact]
        public void ItemsWithTheSameTokenAndExchangeAreOneScrip()
        {
            MarketWatchItem[] items =
            {
                new MarketWatchItem { Token = "2885", Exchange = "NSE", ScripName = "RELIANCE" },
                new MarketWatchItem { Token = "2885", Exchange = "NSE", ScripName = "RELIANCE EQ" },
                new MarketWatchItem { Token = "2885", Exchange = "BSE", ScripName = "RELIANCE" }
            };

            Assert.Equal(2, items.Distinct(new ItemCompare()).Count());
        }

        // TradeHunter calls received: a batch is merged into the call watch by call id.
        private static THCallDetails Call(long id, CallStatuses status)
        {
            return new THCallDetails { CallID = id, CallStatus = (int)status, Symbol = "RELIANCE", tradeTypeID = 2 };
        }

        [Fact]
        public void CallsReceivedAreAddedThenReplacedByIdAndAClosedCallLeavesTheWatch()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.lstCallDetails.Clear();

            bo.AddTradeHunterCalls(new List<THCallDetails> { Call(1, CallStatuses.Pending_Ideas), Call(2, CallStatuses.Open_Ideas) });
            THCallDetails update = Call(1, CallStatuses.Open_Ideas);
            bo.AddTradeHunterCalls(new List<THCallDetails> { update });
            Assert.Equal(new long[] { 1, 2 }, bo.lstCallDetails.Select(c => c.CallID));
            Assert.Same(update, bo.lstCallDetails[0]);

            bo.AddTradeHunterCalls(new List<THCallDetails> { Call(2, CallStatuses.Closed_for_Loss) });
            Assert.Equal(new long[] { 1 }, bo.lstCallDetails.Select(c => c.CallID));
        }

        // TradeHunter zones received: levels of one scrip, trade type and zone master share a row.
        [Fact]
        public void LiveLevelsReceivedShareTheirRowAndTheRowGoesWhenItsLastLevelCloses()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.lstZoneList.Clear();
            THZoneDetails first = Level(1, 0), second = Level(2, 3);
            first.intStatus = second.intStatus = (int)LWCALLSTATUSTYPE.LIVE;

            bo.AddTradeHunterLevelWatch(new List<THZoneDetails> { first, second }, false);
            ZoneDataItem row = Assert.Single(bo.lstZoneList);
            Assert.Same(first, row.zoneList[0]);
            Assert.Same(second, row.zoneList[3]);

            first.intStatus = second.intStatus = (int)CallStatuses.Closed_for_Profit;
            bo.AddTradeHunterLevelWatch(new List<THZoneDetails> { first }, true);
            Assert.Single(bo.lstZoneList);
            bo.AddTradeHunterLevelWatch(new List<THZoneDetails> { second }, true);
            Assert.Empty(bo.lstZoneList);
        }

        [Fact]
        public void AnInactiveLevelIsNotAddedWhateverItsStatus()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.lstZoneList.Clear();
            THZoneDetails level = Level(3, 1, active: false);
            level.intStatus = (int)LWCALLSTATUSTYPE.WATCHLIST;

            bo.AddTradeHunterLevelWatch(new List<THZoneDetails> { level }, false);

            Assert.Empty(bo.lstZoneList);
        }

        // A call's performance: the report's calls are replaced as a whole by each download.
        [Fact]
        public void PerformanceDownloadReplacesTheReportsCalls()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.AddTradeHunterCallPerformance(new List<THCallDetails> { Call(5, CallStatuses.Closed_for_Profit), Call(6, CallStatuses.Closed_for_Loss) });

            bo.AddTradeHunterCallPerformance(new List<THCallDetails> { Call(7, CallStatuses.Closed_for_No_entry) });

            Assert.Equal(new long[] { 7 }, bo.GetTHPerformanceCalls().Select(c => c.CallID));
            Assert.Equal(7, bo.GetPerfCallbyID(7).CallID);
        }

        // TradeHunter DATR scanner rows received: a row is kept once per series and scrip, later rows update it.
        [Fact]
        public void DatrRowsReceivedAreAddedOncePerSeriesAndScripAndTheScannerIsTold()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.lstTHDATRCalls.Clear();
            Constants.eAccessModule? told = null;
            TradeHunterBusinessObjects.OnTHScannerDataCompletedArgs handler = module => told = module;
            TradeHunterBusinessObjects.OnTHScannerDataCompleted += handler;
            try
            {
                bo.AddData(new[] { "RELIANCE|1|NSE|7|2885|100", "INFY|1|NSE|7|1594|50" }, Constants.TradeRequestTranCode.ForwardingDATRRequest);
                bo.AddData(new[] { "RELIANCE|1|NSE|7|2885|250" }, Constants.TradeRequestTranCode.SPTradeHunterDeltaDownload);
            }
            finally
            {
                TradeHunterBusinessObjects.OnTHScannerDataCompleted -= handler;
            }

            Assert.Equal(new[] { "RELIANCE", "INFY" }, bo.GetTHDATRCalls().Select(c => c.Ticker));
            Assert.Equal(250, bo.GetTHDATRCalls()[0].TotalQuantity);
            Assert.Equal(Constants.eAccessModule.TradeHunterScanner, told);
        }

        [Fact]
        public void ACallLookedUpForTheChartIsACopyOfTheStoredCall()
        {
            TradeHunterBusinessObjects bo = TradeHunterBusinessObjects.Reference;
            bo.lstCallDetails.Clear();
            THCallDetails stored = Call(9, CallStatuses.Open_Ideas);
            bo.lstCallDetails.Add(stored);

            THCallDetails copy = bo.GetTHCallTradeWise("RELI", 2);

            Assert.NotSame(stored, copy);
            Assert.Equal(9, copy.CallID);
            Assert.Null(bo.GetTHCallTradeWise("RELI", 3));
        }

        // Ignite call performance row received (IgniteBusinessObjects reads WPF-bound settings, so the row alone): a closed long call gains from its entry to its exit price.
        [Fact]
        public void IgnitePerformanceRowOfAClosedLongCallGainsFromEntryToExit()
        {
            string[] row = { "11", "1", "1", "2", "1", "NSE", "2885", "RELIANCE", "0", "130", "100-105", "120", "140", "90", "Daily", "", "20240102091500", "20240105153000", "125", "A", "user" };
            IgniteCallPerformanceVM call = new IgniteCallPerformanceVM(row, Constants.TradeRequestTranCode.TickerSelectedIgniteCallRecord_Response);

            Assert.Equal(25m, call.ProfitLoss);
        }

        // A closed short call of a trade type other than 1 gains from its entry to its exit price, not to the live price.
        [Fact]
        public void IgnitePerformanceRowOfAClosedShortCallGainsFromEntryToExit()
        {
            string[] row = { "12", "1", "2", "2", "1", "NSE", "2885", "RELIANCE", "1", "95", "100", "90", "80", "110", "Daily", "", "20240102091500", "20240105153000", "90", "A", "user" };
            IgniteCallPerformanceVM call = new IgniteCallPerformanceVM(row, Constants.TradeRequestTranCode.TickerSelectedIgniteCallRecord_Response);

            Assert.Equal(10m, call.ProfitLoss);
        }

        // Ignite trade performance (the report and its chart share IgnitePerfData): a customer's trades of one plan in the date range, by order date.
        [Fact]
        public void PerformanceStoreGivesTheCustomersTradesOfThePlanInTheRangeByDate()
        {
            IgnitePerfData store = IgnitePerfData.RefIgnitePerformance;
            store.ClearIgnitePerformanceData();
            store.AddPerformanceData(new List<IgnitePerformance>
            {
                Trade("C1", "Intraday", 20240305, 110m),
                Trade("C1", "Intraday", 20240301, 90m),
                Trade("C1", "Positional", 20240302, 120m),
                Trade("C2", "Intraday", 20240303, 130m),
                Trade("C1", "Intraday", 20240410, 140m),
            });

            List<IgnitePerformance> rows = store.GetSpecificCustomerPerfData("C1", "Intraday", "All", 20240301, 20240331);
            store.ClearIgnitePerformanceData();

            Assert.Equal(new[] { 20240301, 20240305 }, rows.Select(r => r.IgomSKOrderDate));
            Assert.Equal(new[] { -100m, 100m }, rows.Select(r => r.ProfitLoss));
        }

        private static IgnitePerformance Trade(string customer, string plan, int orderDate, decimal exitPrice)
        {
            return new IgnitePerformance { IgomCustomerId = customer, IgtTradeType = plan, IgomSKOrderDate = orderDate, IgomBuySell = "B", IgomExecPrice = 100m, IgomSqOffPrice = exitPrice, IgomExecQty = 10, IgomExchange = "NSE" };
        }
    }
}
