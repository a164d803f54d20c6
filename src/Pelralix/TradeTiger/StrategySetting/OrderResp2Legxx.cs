/*
 * Holds the response for a two-leg order. SheruId, ExchID, the RMS code, ErrorCode and OrderStatus
 * are shared by both legs. Each leg's instrument and fill values sit in parallel fields ending in
 * 1 or 2, one set per leg, rather than in two Order1Leg objects.
 */
using System.Windows;

namespace Pelralix.TradeTiger.StrategySetting
{
    public class OrderResp2Legxx
    {
        public int SheruId { get; set; }
        public long ExchID { get; set; }
        public string objRMSCode { get; set; }
        public string Exchange1 { get; set; }
        public string Segment1 { get; set; }
        public string Symbol1 { get; set; }
        public int Token1 { get; set; }
        public string OptionType1 { get; set; }
        public int StrikePrice1 { get; set; }
        public int BuySellIndicator1 { get; set; }
        public int ExecutedQty1 { get; set; }
        public double ExecutedPrice1 { get; set; }
        public int CancelledQty1 { get; set; }

        public string Exchange2 { get; set; }
        public string Segment2 { get; set; }
        public string Symbol2 { get; set; }
        public int Token2 { get; set; }
        public string OptionType2 { get; set; }
        public int StrikePrice2 { get; set; }
        public int BuySellIndicator2 { get; set; }
        public int ExecutedQty2 { get; set; }
        public double ExecutedPrice2 { get; set; }
        public int CancelledQty2 { get; set; }

        /// <summary>
        /// ErrorCode and OrderStatus are public fields rather than properties.
        /// </summary>
        public string ErrorCode;
        public int OrderStatus;
    }
}
