/*
 * Holds one open-interest point. TradeDate is in seconds since 1970 and is converted and formatted
 * by OIChartDataDFTRespStruct.ToFSString. Open_Interest is written unchanged.
 */
#region Using
using System.Xml.Serialization;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class OIChartData
    {
        #region Data Members
        private long _TradeDate;
        private long _Open_Interest;
        #endregion

        #region Accessors & Mutators
        public long TradeDate
        {
            get { return _TradeDate; }
            set { _TradeDate = value; }
        }
        public long Open_Interest
        {
            get { return _Open_Interest; }
            set { _Open_Interest = value; }
        }
        #endregion
    }
}
