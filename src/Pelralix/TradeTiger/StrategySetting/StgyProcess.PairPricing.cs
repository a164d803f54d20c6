using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// A strategy started on the strategy monitor (its OnStartStgy and OnStartAllStgy): registered with the process once
        /// (Subscribe2LStgy, which asks for its legs' ticks and leaves the pair stopped), then its pair activated
        /// (Start2LStgy); its monitor row shows it active while the process holds its pair.
        /// </summary>
        public void StartStrategy(CStrategyMaster stgy)
        {
            Subscribe2LStgy(stgy);
            Start2LStgy(stgy.StgyMasterId);
            stgy.isActive = dic2LegStgys.ContainsKey(stgy.StgyMasterId);
            RaiseonStgyUpdate(stgy);
        }

        /// <summary>A strategy stopped on the strategy monitor (OnStopStgy, OnStopAllStgy): its pair is stopped (Stop2LStgy).</summary>
        public void StopStrategy(CStrategyMaster stgy)
        {
            Stop2LStgy(stgy.StgyMasterId);
            stgy.isActive = false;
            RaiseonStgyUpdate(stgy);
        }

        /// <summary>
        /// The book of a leg as its tick gives it (FeedEnqueue): the tick's best bid and offer with their quantities
        /// at the first level.
        /// </summary>
        private static DepthVO DepthOfTick(Tick tick)
        {
            DepthVO depth = new DepthVO { Exchange = tick.ExchangeName, Token = tick.ScripCode, tick = tick, depth = new Depth() };
            depth.depth.BuyPrice[0] = tick.BidPrice1;
            depth.depth.BuyQty[0] = tick.BidQty1;
            depth.depth.SellPrice[0] = tick.OfferPrice1;
            depth.depth.SellQty[0] = tick.OfferQty1;
            return depth;
        }

        /// <summary>The order processor's information lines (ProcessOrder.Oninfo), written to the strategy master log.</summary>
        private void Handle_OnInfo(string Message)
        {
            StrategyMasterLogger.StrategyMasterLogInfo(Message);
        }

        /// <summary>The order processor's failures (ProcessOrder.OnException), written to the strategy master log with their message.</summary>
        private void Handle_OnException(Exception ex, string Message)
        {
            StrategyMasterLogger.StrategyMasterLogInfo(Message, ex);
        }

        /// <summary>
        /// A reply to a single-leg strategy's order (ProcessOrder.Order1LResponse): the strategy that placed it
        /// (dicUserIDvs1LStgyId, by the order's User_Ref_Id) keeps the order as the reply leaves it
        /// (dicStgyID1LOrderDetails), and its monitor row is redrawn. A reply to an order of no strategy is logged.
        /// </summary>
        private void Handle_Order1LgResp(Order1Leg objOrder, int OrderRespFlag)
        {
            int stgyId;
            if (!dicUserIDvs1LStgyId.TryGetValue(objOrder.User_Ref_Id, out stgyId))
            {
                StrategyMasterLogger.StrategyMasterLogInfo("1 leg order reply " + OrderRespFlag + " of no strategy: " + objOrder.User_Ref_Id);
                return;
            }
            lock (dicStgyID1LOrderDetails)
            {
                if (!dicStgyID1LOrderDetails.ContainsKey(stgyId))
                    dicStgyID1LOrderDetails.Add(stgyId, new OrderMaster1L());
                dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise[objOrder.User_Ref_Id] = objOrder;
            }
            RaiseStrategyUpdate(stgyId);
        }

        /// <summary>
        /// A reply to a paired strategy's order (ProcessOrder.Order2LResponse): the strategy that placed it
        /// (dicUserIDvs2LStgyId, by the order's User_Ref_Id) keeps the order as the reply leaves it
        /// (dicStgyID2LOrderDetails), and its monitor row is redrawn. A reply to an order of no strategy is logged.
        /// </summary>
        private void Handle_Order2LgResp(Order2Leg objOrder, int OrderRespFlag)
        {
            long stgyId;
            if (!dicUserIDvs2LStgyId.TryGetValue(objOrder.User_Ref_Id, out stgyId))
            {
                StrategyMasterLogger.StrategyMasterLogInfo("2 leg order reply " + OrderRespFlag + " of no strategy: " + objOrder.User_Ref_Id);
                return;
            }
            lock (dicStgyID2LOrderDetails)
            {
                if (!dicStgyID2LOrderDetails.ContainsKey(stgyId))
                    dicStgyID2LOrderDetails.Add(stgyId, new OrderMaster2L());
                dicStgyID2LOrderDetails[stgyId].dicOrder2LStgywise[objOrder.User_Ref_Id] = objOrder;
            }
            RaiseStrategyUpdate(stgyId);
        }

        /// <summary>
        /// A paired strategy of order type 1 whose legs' depth changed (ProcessTick2Leg): its entries are priced at the
        /// depth (PricePair). This version has no order rule of its own for the type.
        /// </summary>
        private void ProcessBBT(long stgyId)
        {
            PricePair(stgyId);
        }

        /// <summary>A paired strategy of order type 2 (pro margin) whose legs' depth changed: its entries are priced at the depth (PricePair).</summary>
        private void Process2LegStgyProMargin(long stgyId)
        {
            PricePair(stgyId);
        }

        /// <summary>A paired strategy of order type 3 (smart) whose legs' depth changed: its entries are priced at the depth (PricePair).</summary>
        private void Process2LegStgySmart(long stgyId)
        {
            PricePair(stgyId);
        }

        /// <summary>A paired strategy of order type 4 (fixed profit) whose legs' depth changed: its entries are priced at the depth (PricePair).</summary>
        private void Process2LegStgyFixedProfit(long stgyId)
        {
            PricePair(stgyId);
        }

        /// <summary>
        /// Prices each custom entry of a paired strategy (dic2LegCustomEntr) at its depth levels (Depth1, Depth2; 1 the
        /// best, 5 the deepest held) from the legs' latest depth (dicTokenVsDepth): a leg the strategy buys at the offer, a leg it sells at
        /// the bid. The entry's current difference (CurrDiff) is leg 1's price times its ratio less leg 2's price times
        /// its ratio (a ratio of 0 counts as 1); its MTM is what its held quantities (ExistingQty1, ExistingQty2) would
        /// make if closed at the other side of the book against their average prices.
        /// </summary>
        private void PricePair(long stgyId)
        {
            PairOrder pair = dic2LegStgys[stgyId];
            CustomPairs entries;
            if (!dic2LegCustomEntr.TryGetValue(stgyId, out entries))
                return;
            Depth depth1 = dicTokenVsDepth[pair.Token1].depth, depth2 = dicTokenVsDepth[pair.Token2].depth;
            foreach (CustomPairParameters entry in entries.objCustomPairs.Values)
            {
                int level1 = Math.Min(Math.Max(entry.Depth1, 1), Depth.Levels) - 1, level2 = Math.Min(Math.Max(entry.Depth2, 1), Depth.Levels) - 1;
                double entry1 = pair.BuySell1 == 1 ? depth1.SellPrice[level1] : depth1.BuyPrice[level1];
                double entry2 = pair.BuySell2 == 1 ? depth2.SellPrice[level2] : depth2.BuyPrice[level2];
                double exit1 = pair.BuySell1 == 1 ? depth1.BuyPrice[level1] : depth1.SellPrice[level1];
                double exit2 = pair.BuySell2 == 1 ? depth2.BuyPrice[level2] : depth2.SellPrice[level2];
                entry.CurrDiff = entry1 * Math.Max(pair.Price1Ratio, 1) - entry2 * Math.Max(pair.Price2Ratio, 1);
                entry.MTM = (pair.BuySell1 == 1 ? exit1 - entry.AvgExecPrice1 : entry.AvgExecPrice1 - exit1) * entry.ExistingQty1
                    + (pair.BuySell2 == 1 ? exit2 - entry.AvgExecPrice2 : entry.AvgExecPrice2 - exit2) * entry.ExistingQty2;
            }
        }

        /// <summary>
        /// After a depth change of its legs (ProcessTick2Leg): the paired strategy's monitor row (CStgyHolder) takes its
        /// entries' figures, the current difference of its first entry and the MTM of all (M2M), and is redrawn.
        /// </summary>
        private void Update2LegStgyTracker(long stgyId)
        {
            CStrategyMaster master;
            CustomPairs entries;
            if (!CStgyHolder.Reference.kStgyidvStrategyMaster.TryGetValue(stgyId, out master) || !dic2LegCustomEntr.TryGetValue(stgyId, out entries) || entries.objCustomPairs.Count == 0)
                return;
            master.CurrDiff = entries.objCustomPairs.Values.First().CurrDiff;
            master.M2M = entries.objCustomPairs.Values.Sum(entry => entry.MTM);
            RaiseonStgyUpdate(master);
        }

        /// <summary>
        /// The exchanges of a strategy's legs (CStrategyMaster.Scrip1Exchange/Scrip2Exchange, the feed's codes of the
        /// scrips the setting screen was given) whose scrip masters Subscribe2LStgy reads a leg's details from: the
        /// commodity masters (MCX, NCDEX), the derivative master of BSE and the currency masters (NSE's, MCX's). The BSE
        /// currency segment, which no feed of the program carries, keeps its name.
        /// </summary>
        private static class ExchangeSegments
        {
            internal const string NCDEX = "NX", MCX = "MX", BSEFno = "BF", BSECurrency = "BSECURR", CDSLCurrency = "NR", CDSLFno = "RM";
        }

        /// <summary>
        /// A pair strategy's initial position (CStrategyMaster.OrderType), as the strategy monitor signs the legs'
        /// quantities by it (InsertRowInGrid): BUY buys leg 1 and sells leg 2, SELL sells leg 1 and buys leg 2, ABSOLUTE
        /// buys both.
        /// </summary>
        private static class NewInitPosition
        {
            internal const string NewMarketLstInt = "BUY", NewMarketSecInt = "SELL", NewLimitLstInt = "ABSOLUTE";
        }

        /// <summary>The segment of a cash leg (Subscribe2LStgy): equity.</summary>
        private static class WPFConstants
        {
            internal const string DefaultSegment = "EQ";
        }

        /// <summary>The pair's engine status when registered: 0, the status ProcessTick2Leg prices a pair in.</summary>
        private static class EntryExitEngineStatus
        {
            internal const int Initial = 0;
        }

        /// <summary>The immediate execution of a pair's entries: the regular execution type (ExecutionType.REGULAR).</summary>
        private enum NewExecutionType
        {
            NewImmediate = (int)ExecutionType.REGULAR
        }

        /// <summary>An entry's new-order hit status: not hit yet, 0 (the starting state, as TestSubsribe sets it).</summary>
        private enum HitCEEStatusNew
        {
            NotHit = 0
        }

        /// <summary>An entry's square-off hit status: not hit yet, 0.</summary>
        private enum HitCEEStatusSqOff
        {
            NotHit = 0
        }

        /// <summary>The strategy's monitor row (CStgyHolder) is redrawn (onStgyUpdate), when the holder has it.</summary>
        private void RaiseStrategyUpdate(long stgyId)
        {
            CStrategyMaster master;
            if (CStgyHolder.Reference.kStgyidvStrategyMaster.TryGetValue(stgyId, out master))
                RaiseonStgyUpdate(master);
        }
    }
}
