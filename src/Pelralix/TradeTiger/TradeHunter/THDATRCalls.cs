using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// One row of the TradeHunter DATR scanner. Fields of a download row: 0 scrip name (ticker),
    /// 1 exchange id, 2 exchange name, 3 series id, 4 security code (contract token), 5 total quantity.
    /// Ticks keep LTP and UpdatedDateTime current.
    /// </summary>
    public class THDATRCalls : Notifier
    {
        float ltp;
        DateTime updatedDateTime;

        public THDATRCalls(string[] values)
        {
            ApplyValues(values);
        }

        public string strScripName { get; set; }
        public int intExchangeID { get; set; }
        public string Exchange { get; set; }
        public int intSeriesID { get; set; }
        public int SecurityCode { get; set; }
        public long TotalQuantity { get; set; }
        public string Ticker { get { return strScripName; } }
        public int contractToken { get { return SecurityCode; } }
        public float LTP { get { return ltp; } set { NotifyPropertyChanged("LTP", ref ltp, value); } }
        public DateTime UpdatedDateTime { get { return updatedDateTime; } set { NotifyPropertyChanged("UpdatedDateTime", ref updatedDateTime, value); } }

        /// <summary>Takes the fields present in the row; a shorter row leaves the rest as they were.</summary>
        public void ApplyValues(string[] values)
        {
            if (values.Length > 0) strScripName = values[0];
            if (values.Length > 1) intExchangeID = Convert.ToInt32(values[1]);
            if (values.Length > 2) Exchange = values[2];
            if (values.Length > 3) intSeriesID = Convert.ToInt32(values[3]);
            if (values.Length > 4) SecurityCode = Convert.ToInt32(values[4]);
            if (values.Length > 5) TotalQuantity = Convert.ToInt64(values[5]);
        }
    }
}
