using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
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
        /// depth (PricePair). The type's order rule stands in no file of this version.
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

        /// <summary>The strategy's monitor row (CStgyHolder) is redrawn (onStgyUpdate), when the holder has it.</summary>
        private void RaiseStrategyUpdate(long stgyId)
        {
            CStrategyMaster master;
            if (CStgyHolder.Reference.kStgyidvStrategyMaster.TryGetValue(stgyId, out master))
                RaiseonStgyUpdate(master);
        }
    }
}
