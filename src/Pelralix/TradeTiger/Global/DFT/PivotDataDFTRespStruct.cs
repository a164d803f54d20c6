/*
 * Holds one price bar tagged with a ChartType: timestamp, open, high, low, close, quantity, traded
 * value and last traded price. It has no formatting method and all prices are raw integers, so a
 * reader must apply the same denominator scaling that the chart bar types in this namespace use.
 * Every property stores its value without checks.
 */
#region Using
using System.Xml.Serialization;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class PivotDataDFTRespStruct
    {
        #region Data Members
        /// <summary>
        /// ChartType is a plain int, so any value is accepted.
        /// </summary>
        private int _ChartType;
        private long _TradeDateTime;
        private int _Open;
        private int _High;
        private int _Low;
        private int _Close;
        private long _Qty;
        private int _TradedValue;
        private int _LTP;
        #endregion

        #region Accessors & Mutators
        public int ChartType
        {
            get { return _ChartType; }
            set { _ChartType = value; }
        }
        public long TradeDateTime
        {
            get { return _TradeDateTime; }
            set { _TradeDateTime = value; }
        }
        public int Open
        {
            get { return _Open; }
            set { _Open = value; }
        }
        public int High
        {
            get { return _High; }
            set { _High = value; }
        }
        public int Low
        {
            get { return _Low; }
            set { _Low = value; }
        }
        public int Close
        {
            get { return _Close; }
            set { _Close = value; }
        }
        public long Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }
        public int TradedValue
        {
            get { return _TradedValue; }
            set { _TradedValue = value; }
        }
        public int LTP
        {
            get { return _LTP; }
            set { _LTP = value; }
        }
        #endregion
    }
}
