/*
 * Groups a series of open-interest points for one scrip and flattens them into a
 * separator-delimited text row through ToFSString. Exchange, Scripcode and IsContinuousChart
 * describe the series, but ToFSString does not write them. It emits only the date and open
 * interest of each point, in array order.
 */
#region Using
using System.Xml.Serialization;
using System.Linq;
using System.Text;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class OIChartDataDFTRespStruct
    {
        #region Data Members
        private short _Exchange;
        private int _Scripcode;
        private short _IsContinuousChart;
        private OIChartData[] _OIData;
        #endregion

        #region Accessors & Mutators
        public short Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; }
        }
        public int Scripcode
        {
            get { return _Scripcode; }
            set { _Scripcode = value; }
        }
        public short IsContinuousChart
        {
            get { return _IsContinuousChart; }
            set { _IsContinuousChart = value; }
        }
        public OIChartData[] OIData
        {
            get { return _OIData; }
            set { _OIData = value; }
        }
        #endregion

        #region Method
        /// <summary>
        /// Each non-null point adds two fields, the formatted date and the open interest, each
        /// followed by the separator, and null entries are skipped. If OIData itself is null, the
        /// foreach throws, the catch logs it, and an empty string is returned. An empty array also
        /// yields an empty string.
        /// </summary>
        public string ToFSString()
        {
            StringBuilder OutBuffer = new StringBuilder();
            try
            {
                foreach (OIChartData OI in this.OIData)
                {
                    if (OI != null)
                    {
                        System.DateTime TempOITradeDateDateTime = UtilFunctions.GetDateTimeFrom1970Seconds(OI.TradeDate);
                        OutBuffer.Append(TempOITradeDateDateTime.ToString(AppGlobal.StringConstants[20328])).Append(AppGlobal.StringConstants[4212]);
                        OutBuffer.Append(OI.Open_Interest).Append(AppGlobal.StringConstants[4212]);
                    }
                }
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
