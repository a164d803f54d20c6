/*
 * Holds one price bar (open, high, low, close, quantity, traded value, last traded price) stamped
 * with seconds since 1970. ToFSString turns the bar into a separator-delimited text row for
 * charting. Prices are stored as scaled integers, and ToFSString divides them by the caller's
 * denominator to produce decimal prices. Qty is written unscaled and LTP is not written at all.
 */
#region Using
using System.Xml.Serialization;
using System.Linq;
using System.Text;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class ChartDataDFTRespStruct
    {
        #region Data Members
        /// <summary>
        /// TradeDateTime counts seconds from 1970 and is converted to a DateTime by
        /// UtilFunctions.GetDateTimeFrom1970Seconds during formatting.
        /// </summary>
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

        #region Method
        /// <summary>
        /// Builds the row field by field and appends the shared separator after every field, so the
        /// result ends with a trailing separator. For example, with denominator 100 an Open of
        /// 12345 is written as 123.45. A zero denominator throws DivideByZeroException at the first
        /// price; the catch logs it and the method returns the date fields already written instead
        /// of failing.
        /// </summary>
        public string ToFSString(decimal denominator, SubTransCode subTransCode)
        {
            StringBuilder OutBuffer = new StringBuilder();
            try
            {
                System.DateTime TempTradeDateTimeDateTime = UtilFunctions.GetDateTimeFrom1970Seconds(this.TradeDateTime);
                OutBuffer.Append(TempTradeDateTimeDateTime.ToString(AppGlobal.StringConstants[20328])).Append(AppGlobal.StringConstants[4212]);
                // Only HISTORY_CHART rows get a second date/time field in another format, so
                // history rows carry one more column than other chart rows.
                if(subTransCode == SubTransCode.HISTORY_CHART)
                    OutBuffer.Append(TempTradeDateTimeDateTime.ToString(AppGlobal.StringConstants[81129])).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Open / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.High / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Low / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Close / denominator)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.Qty)).Append(AppGlobal.StringConstants[4212]);
                OutBuffer.Append((this.TradedValue / denominator)).Append(AppGlobal.StringConstants[4212]);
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
