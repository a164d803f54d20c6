/*
 * Holds one intraday price bar and formats it as a separator-delimited text row through
 * ToFSString. It follows the chart bar type above, except that TradedValue is kept as a string.
 * ToFSString converts the seconds-since-1970 timestamp to a date written in two formats, scales
 * Open, High, Low and Close by the caller's denominator, and writes Qty and TradedValue as stored.
 */
#region Using
using System.Xml.Serialization;
using System.Linq;
using System.Text;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class IntradayChartDataDFTRespStruct
    {
        #region Data Members
        private long _TradeDateTime;
        private int _Open;
        private int _High;
        private int _Low;
        private int _Close;
        private long _Qty;
        /// <summary>
        /// TradedValue is text, so it is appended verbatim and never divided by the denominator; a
        /// null value appends nothing, but the separator still follows.
        /// </summary>
        private string _TradedValue;
        private int _LTP;
        #endregion

        #region Accessors & Mutators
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
        public string TradedValue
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

        #region Method
        /// <summary>
        /// Every field is followed by the separator, leaving one at the end, and both date formats
        /// are written for every row. With denominator 100, a Close of 12399 is written as 123.99.
        /// If the denominator is zero, the first division throws, the catch logs the exception, and
        /// only the two date fields come back.
        /// </summary>
        public string ToFSString(decimal denominator, SubTransCode subTransCode)
        {
            StringBuilder OutBuffer = new StringBuilder();
            try
            {

                System.DateTime TempTradeDateTimeDateTime = UtilFunctions.GetDateTimeFrom1970Seconds(this.TradeDateTime);
                OutBuffer.Append(TempTradeDateTimeDateTime.ToString(AppGlobal.StringConstants[20328])).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append(TempTradeDateTimeDateTime.ToString(AppGlobal.StringConstants[81129])).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Open / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.High / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Low / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Close / denominator)).Append(AppGlobal.StringConstants[4212]);
                // Qty is a count and is written without scaling.
                OutBuffer.Append(this.Qty).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append(this.TradedValue).Append(AppGlobal.StringConstants[4212]);
            }
            catch (System.Exception e)
            {
                Logger.Logger.HandleException(GeneralEvents.Reference, this, e);
            }
            return OutBuffer.ToString();
        }

        #endregion
    }
}
