/*
 * Holds one order leg as a mutable record: instrument identity, the order request, and its fill
 * state. Request values are public read-write properties. The blocked, executed, cancelled and
 * extra quantities are internal fields, so only code in the same assembly can change them. Outside
 * code reads four of them through read-only properties.
 */
using System;
using System.Windows;

namespace Pelralix.TradeTiger.StrategySetting
{
    public class Order1Leg
    {
        // Add Sheru_ID Param
        public int User_Ref_Id { get; set; }
        public int SheruId { get; set; }

        //Add TT Sheru_Id String
        public string TTSheruId { get; set; }        

        public string Exchange { get; set; }
        public string Segment { get; set; }
        public string Symbol { get; set; }
        public int Token { get; set; }
        public string OptionType { get; set; }
        /// <summary>
        /// StrikePrice is a string here but an int in OrderResp2Legxx, so copying between them
        /// needs a conversion.
        /// </summary>
        public string StrikePrice { get; set; }
        public int LotSize { get; set; }
        public int BuySellIndicator { get; set; }
        public int OrderFlag { get; set; }
        public int OrderQty { get; set; }
        /// <summary>
        /// OrderPrice is a float while ExecutedPrice is a double, so comparing them widens the
        /// float.
        /// </summary>
        public float OrderPrice { get; set; }
        public bool isRaiseTrade { get; set; }
        public string OrderRMSCode { get; set; }
        public long ExchID { get; set; }

        internal int blockedQty;
        internal int executedQty;
        internal double executedPrice;
        internal int cancelledQty;
        /// <summary>
        /// extraQty has no public getter, so it is visible only inside the assembly.
        /// </summary>
        internal int extraQty;

        public int BlockedQty { get { return blockedQty; } }
        public int ExecutedQty { get { return executedQty; } }
        public double ExecutedPrice { get { return executedPrice; } }
        public int CancelledQty { get { return cancelledQty; } }
        public int OrderEntry { get; set; }
        // Add REMARKS Param
        public string Remarks { get; set; }
        public bool ConfirmFlag { get; set; }
        public bool TradeFlag { get; set; }
        public bool CancelFlag { get; set; }
        public int OrderExchFlag { get; set; }
        public int OrderInitQty { get; set; }
        public string ErrorCode;
    }
}
