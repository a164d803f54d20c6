using System;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// One demand/supply zone of an XLT option call, as the call and the chart read it.
    /// </summary>
    public class XltOptDSZoneDetail
    {
        public long CallID { get; set; }
        public int ZoneID { get; set; }
        public int ActionID { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public int ScripCode { get; set; }
        public int BuySell { get; set; }
        public DateTime DSDate { get; set; }
        public string Interval { get; set; }
        public float Price1 { get; set; }
        public float Price2 { get; set; }
        public int Qty { get; set; }
        public string DSZoneText { get; set; }
        public float LTP { get; set; }
    }

    /// <summary>
    /// One leg (trade strategy) of an XLT option call, as the dashboard lists it.
    /// </summary>
    public class XltOptTradeStrategy
    {
        public long CallID { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public string ExchangeCode { get; set; }
        public string ExSegment { get; set; }
        public int Token { get; set; }
        public string OrderType { get; set; }
        public int LotQty { get; set; }
        public int ContractLotSize { get; set; }
        public string Status { get; set; }
        public int SortOrder { get; set; }
        public float StopLossTrigger { get; set; }
        public float StrategyPNL { get; set; }
        public float LTP { get; set; }
    }

    /// <summary>
    /// One log line of an XLT option call.
    /// </summary>
    public class XltOptLogDetail
    {
        public long CallID { get; set; }
        public string Log { get; set; }
        public DateTime ExecDateTime { get; set; }
    }

    /// <summary>
    /// One remark of an XLT option call under its title.
    /// </summary>
    public class XltOptRemark
    {
        public int RemarkTitleID { get; set; }
        public string RemarkTitle { get; set; }
        public string ActualRemark { get; set; }
    }
}

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// The data context the add-remark window's markup sets on itself; the window reads nothing
    /// from it.
    /// </summary>
    public class DummyData
    {
    }
}
