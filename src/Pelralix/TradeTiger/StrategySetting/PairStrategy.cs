namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// A single-leg strategy as the tick and order paths read it: its scrip, side, quantities and
    /// limits, the entry, exit and stop rules, its position and the hedge leg.
    /// </summary>
    public class SingleOrder
    {
        public bool isActive;
        public int StgyStatus;
        public int OrderType;
        public int StgyId;
        public string StgyName;
        public string Exchange, Segment, Scrip, Expiry, OptType, StrikePrice;
        public int Token, FutToken, LotSize, BuySellIndicator, Depth, OrderPref;
        public int MaxQty, MaxLots, MaxVolume, MaxOrderQty, MinOrderQty, ExistingQty, PendingQty;
        public bool isNewOrderAllowed, isSqOffAllowed, isSqOffByPL, isWtAvg, isByVolume, flagMaxHit, flagHedge;
        public double NewOrder_Price_IV_Delta, SqOfOrder_Price_IV_Delta, StopLoss_Price_IV_Delta;
        public long Profit, StopLoss;
        public double AvgExecPrice, FinalPL;
        public bool isHedgeAllowed;
        public int OrdHedgeType, HedgeFillPercent, HedgeToken, HedgeFutToken, HedgeLotSize, HedgeBuySell, ExistingHedgeQty;
        public string HedgeExch, HedgeSegment, HedgeScrip, HedgeStrikePrice, HedgeExpiry, HedgeOptType;
        public double ExecHedgePrice;
    }

    /// <summary>
    /// A paired (two-leg) strategy: both legs' scrips and sides, quantities and ratios, the hedge
    /// leg and the rules for entry and square-off.
    /// </summary>
    public class PairOrder
    {
        public long StgyId;
        public string StgyName, CustId, Token;
        public string Exchange1, Segment1, Scrip1, Expiry1, OptType1, StrikePrice1;
        public string Exchange2, Segment2, Scrip2, Expiry2, OptType2, StrikePrice2;
        public int Token1, LotSize1, MinInitQty1, BuySell1, Price1Ratio, Multipier1, Ratio1;
        public int Token2, LotSize2, MinInitQty2, BuySell2, Price2Ratio, Multipier2, Ratio2;
        public int FutToken, MinOrderQty, NoOfEnts, OrderType, OrderPref, StgyStatus;
        public bool isActive, isCustomEE, isSqdAllowed, isQtyRatio, isLeg1First, SqOff_1L_Allowed;
        public double MinPL1Leg;
        public bool isHedgeAllowed;
        public int OrdHedgeType, HedgeFillPercent, HedgeToken, HedgeFutToken, HedgeLotSize, HedgeBuySell;
        public string HedgeExch, HedgeSegment, HedgeScrip, HedgeStrikePrice, HedgeExpiry, HedgeOptType;
        public bool isStoplossOrder, isSqOffLeg1First;
    }

    /// <summary>
    /// One custom entry/exit parameter set (C_ID) of a paired strategy: depth, tolerances and
    /// price-difference ratios for new, retry, square-off and stop-loss orders, and its position.
    /// </summary>
    public class CustomPairParameters
    {
        public int C_ID;
        public long StgyId;
        public string Token;
        public int MaxQty, Depth1, Depth2, NoOfTries, OrderRange;
        public int OptMktTol1, OptMktTol2, Tol1, Tol2;
        public double Leg1FillPct;
        public bool isWtAvg, isNewOrderAllowed, isSqOffAllowed;
        public double NewOrder_Diff_Ratio, RetryOrder_Diff_Ratio, SqOffOrder_Diff_Ratio, RetrySqOfOrder_Diff_Ratio, StopLoss_Diff_Ratio;
        public double Profit, StopLoss;
        public int BlockedQtyNew1, BlockedQtyNew2, ExistingQty1, ExistingQty2;
        public double AvgExecPrice1, AvgExecPrice2, CurrDiff, MTM;
        public bool isSqOfByPL, isStopLossByPL, isStopLossAllowed, IsStoplossHit, IsRMSRejection;
        public int BlockedQtySqOf1, BlockedQtySqOf2, HedgeQty;
        public double AvgHedgePrice, FinalPL;
        public string Scrip1Remarks, Scrip2Remarks;
    }

    /// <summary>
    /// The legs in flight for one custom pair entry (C_ID): new-entry and square-off legs with their
    /// ids, prices and quantities, retries, and the hedge.
    /// </summary>
    public class PairHitTracker
    {
        public int C_ID, User_Ref_Id, SqOfUser_Ref_Id;
        public bool isNewLeg1inProcess, isSqOffLeg1inProcess, isHedgeinProcess;
        public int NewLeg1Qty, NewLeg1ExecQty, NewLeg1SheruId, NewLeg2Qty, NewLeg2ExecQty, NewLeg2RetryCounter;
        public double NewLeg1Price, NewLeg1ExecPrice, NewLeg2Price, NewLeg2ExecPrice;
        public long NewLeg1ExchID;
        public string NewLeg1TTSheruId, NewLeg1OrderRMSCode;
        public int SqOffLeg1Qty, SqOffLeg1ExecQty, SqOffLeg1SheruId, SqOffLeg2Qty, SqOffLeg2ExecQty, SqOffLeg2RetryCounter;
        public double SqOffLeg1Price, SqOffLeg1ExecPrice, SqOffLeg2Price, SqOffLeg2ExecPrice;
        public long SqOffLeg1ExchID;
        public string SqOffLeg1TTSheruId, SqOffLeg1OrderRMSCode;
        public int HedgeQty;
        public double HedgePrice;
        public bool isNewLeg2inProcess, isSqOffLeg2inProcess;
        public int NewLeg1RetryCounter, SqOffLeg1RetryCounter, NewLeg1RetryOrderDiffRatio, NewLeg2RetryOrderDiffRatio;
        public int Tol1, Tol2, OptMktTol1, OptMktTol2, NewLeg1Tolerance;
        public int Leg1LmtOrder_Tolerance, Leg2LmtOrder_Tolerance, Leg1MktOrder_Tolerance, Leg2MktOrder_Tolerance;
        public double SlippageOrderModify;
    }
}
