/*
 * Per-order record seeded from a strategy's settings. The constructor copies the strategy's id,
 * both tokens and scrip names, the order type, difference thresholds, depths, order flag, maximum
 * and existing quantities, and both tolerances. It starts every id, price, executed, blocked,
 * cancelled and P&L field at zero.
 */
using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    [Serializable]
    public class OrderDetails
    {
        public int OrderId;
        public int SheruOrderId;
        public long ExchOrderId;
        public int Token1;
        public string ScripName1;
        public int Token2;
        public string ScripName2;

        public long StgyId;
        public string OrderType;

        public double NewOrderDiff;
        public double SqOffDiff;

        public int depth1;
        public double Price1;
        public int depth2;
        public double Price2;

        public int FinalOrderQty;
        public int OrderFlag;

        public int MaxQty;
        public int BlockedQty;
        public int BlockedSqOffQty;
        public int CancelledQty;
        public int ExecutedQty1;
        public double ExecutedPrice1;
        public int ExecutedQty2;
        public double ExecutedPrice2;
        public int ExistingQty;
        public double AvgDiff;
        public double PL;

        public double OrderTolScrip1;
        public double OrderTolScrip2;

        public int OrderStatus;

        public string Remarks;
        /// <summary>
        /// Separate per-leg cancelled counts kept beside the single CancelledQty; the constructor
        /// zeroes all three.
        /// </summary>
        public int CancelledQty1;
        public int CancelledQty2;

        /// <summary>
        /// Blocked quantities and AvgDiff start at zero rather than taking the strategy's
        /// BlockedQty, BlockedSqOffQty or AvgExistingDiff, while ExistingQty is carried over.
        /// Fields such as isActive, LotSize, CurrDiff and M2M are not copied at all. A null objStgy
        /// throws NullReferenceException.
        /// </summary>
        public OrderDetails(CStrategyDetails objStgy)
        {
            OrderId = 0;
            SheruOrderId = 0;
            ExchOrderId = 0;
            Token1 = objStgy.Token1;
            ScripName1 = objStgy.ScripName1;
            Token2 = objStgy.Token2;
            ScripName2 = objStgy.ScripName2;
            StgyId = objStgy.StgyId;
            OrderType = objStgy.OrderType;
            NewOrderDiff = objStgy.NewOrderDiff;
            SqOffDiff = objStgy.SqOffDiff;
            depth1 = objStgy.Scrip1Depth;
            Price1 = 0;
            depth2 = objStgy.Scrip2Depth;
            Price2 = 0;
            FinalOrderQty = 0;
            OrderFlag = objStgy.OrderFlag;
            MaxQty = objStgy.MaxQty;
            BlockedQty = 0;
            BlockedSqOffQty = 0;
            CancelledQty = 0;
            ExecutedQty1 = 0;
            ExecutedPrice1 = 0;
            ExecutedQty2 = 0;
            ExecutedPrice2 = 0;
            ExistingQty = objStgy.ExistingQty;
            AvgDiff = 0;
            OrderTolScrip1 = objStgy.OrderTolScrip1;
            OrderTolScrip2 = objStgy.OrderTolScrip2;
            PL = 0;
            OrderStatus = 0;
            // Remarks starts as an empty string rather than null, so appending to it needs no null
            // check.
            Remarks = "";
            CancelledQty1 = 0;
            CancelledQty2 = 0;
        }
    }
}
