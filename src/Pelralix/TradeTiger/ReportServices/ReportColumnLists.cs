using System.Linq;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// One column of a report table: its name (ID) and its type code (Constants.TypeInt …); a null
    /// type leaves the DataColumn a string, as PreRequest.GridViewFormation reads it.
    /// </summary>
    public class ReportColumnDef
    {
        public string ID;
        public string Type;
    }

    /// <summary>
    /// A report's column list, one instance per report. PreRequest.GridViewFormation is
    /// its only caller: it holds just the columns that the program reads by name (keys, expressions),
    /// each named as its own member name; it is not the report's full list.
    /// </summary>
    public abstract class ReportColumnList<T> where T : ReportColumnList<T>, new()
    {
        public static readonly T Instance = new T();

        private readonly ReportColumnDef[] columns;

        protected ReportColumnList(params string[] names)
        {
            columns = names.Select(name => new ReportColumnDef { ID = name }).ToArray();
        }

        public ReportColumnDef[] Get()
        {
            return columns;
        }
    }

    public class ColOrderBook : ReportColumnList<ColOrderBook>
    {
        public ColOrderBook() : base("ClOrdId", "ExchOrderId", "OrderStatus", "OrderStatusCode", "StatusOrder") { }
    }

    public class ColEquityNetPosition : ReportColumnList<ColEquityNetPosition>
    {
        public ColEquityNetPosition() : base("Exchange", "SecurityAlias") { }
    }

    public class ColUnSettledPos : ReportColumnList<ColUnSettledPos>
    {
        public ColUnSettledPos() : base() { }
    }

    public class ColIntradayLimits : ReportColumnList<ColIntradayLimits>
    {
        public ColIntradayLimits() : base() { }
    }

    public class ColEquityDpsr : ReportColumnList<ColEquityDpsr>
    {
        public ColEquityDpsr() : base("Exchange", "SecurityAlias", "Quantity") { }
    }

    public class ColOrderBookNF : ReportColumnList<ColOrderBookNF>
    {
        public ColOrderBookNF() : base("ClOrdId") { }

        /// <summary>
        /// The F&amp;O order report's columns: the names its header message carries (ReportData.NFOrderReportColumnName,
        /// which NFOrders stores before it forms the table and sizes each row by), else ClOrdId alone.
        /// </summary>
        public new ReportColumnDef[] Get()
        {
            string[] names = Global.ReportData.Instance.NFOrderReportColumnName;
            return names == null ? base.Get() : names.Select(name => new ReportColumnDef { ID = name }).ToArray();
        }
    }

    public class ColUnderlyingLimit : ReportColumnList<ColUnderlyingLimit>
    {
        public ColUnderlyingLimit() : base("UnderlyingName", "Exchange", "SecurityAlias", "ExpiryDate") { }
    }

    public class ColFONetPosition : ReportColumnList<ColFONetPosition>
    {
        public ColFONetPosition() : base("ContractSymbol", "ExpiryDate") { }

        /// <summary>
        /// The F&amp;O net position's columns: the names its header message carries (ReportHeadersStorageUtility's
        /// NFNetPositionReportHeader, which NFNetPostion stores before it forms the table and sizes each row by), else
        /// the key's columns alone.
        /// </summary>
        public new ReportColumnDef[] Get()
        {
            string[] names = ReportHeadersStorageUtility.NFNetPositionReportHeader.Header;
            return names == null ? base.Get() : names.Select(name => new ReportColumnDef { ID = name }).ToArray();
        }
    }

    public class ColTrailingConf : ReportColumnList<ColTrailingConf>
    {
        public ColTrailingConf() : base("BracketOrderNumber", "followerClOrdId") { }
    }

    public class ColNewOrderBook : ReportColumnList<ColNewOrderBook>
    {
        public ColNewOrderBook() : base() { }
    }

    public class ColTradeConfirm : ReportColumnList<ColTradeConfirm>
    {
        public ColTradeConfirm() : base("NSEExchangeTradeNo") { }
    }

    public class ColOrderDetails : ReportColumnList<ColOrderDetails>
    {
        public ColOrderDetails() : base() { }
    }

    public class ColTradeDetailsNF : ReportColumnList<ColTradeDetailsNF>
    {
        public ColTradeDetailsNF() : base("NSEExchangeTradeNo") { }
    }

    public class ColClientavailableLimit : ReportColumnList<ColClientavailableLimit>
    {
        public ColClientavailableLimit() : base() { }
    }
}
