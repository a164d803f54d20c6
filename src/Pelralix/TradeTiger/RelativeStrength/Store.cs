using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.RelativeStrength
{
    #region Class Store
    
    /// <summary>
    /// Class to store latest Selections
    /// </summary>
    public partial class CStore
    {

        /// <summary>
        /// Holds the latest index pair and time period chosen in the panel. All values start null.
        /// </summary>
        public CStore()
        {}
        public string Index1
        {
            get;
            set;
        }
        public string Index2
        {
            get;
            set;
        }
        public string TimePeriod
        {
            get;
            set;
        }
    }

    /// <summary>
    /// To Store the Previous Selection selected from combobox
    /// </summary>
    public partial class PreviousState
    {
        /// <summary>
        /// Old All Selective Index
        /// </summary>
        public string oldAllIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Old Selective Index
        /// </summary>
        public string oldSelectiveIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Old Time Period
        /// </summary>
        public string oldTimePeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Request type
        /// </summary>
        public int ReqType
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Holds the per-series values: the scrip name, the period, the percent change and the RSI.
    /// </summary>
    public class SeriesTag
    {
        public string ScripName
        {
            get;
            set;
        }

        public string PeriodName
        {
            get;
            set;
        }
        /// <summary>
        /// PerChange and RSI default to 0 when they are not set.
        /// </summary>
        public double PerChange
        {
            get;
            set;
        }
        public double RSI
        {
            get;
            set;
        }

        public string Symbol { get; set; }
        public string Expiry { get; set; }
        public double CMP { get; set; }


    }
    #endregion Class Store
}
