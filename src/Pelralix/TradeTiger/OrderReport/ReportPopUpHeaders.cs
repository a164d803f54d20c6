namespace Pelralix.TradeTiger.OrderReport
{
    public partial class BigToInvest
    {
        /// <summary>The header (window name) of the report that opened the transfer pop-up.</summary>
        public string HeaderText { get; set; }
    }

    public partial class DPtoMargin
    {
        /// <summary>The header (window name) of the report that opened the transfer pop-up.</summary>
        public string HeaderText { get; set; }
    }

    public partial class MargintoDP
    {
        /// <summary>The header (window name) of the report that opened the transfer pop-up.</summary>
        public string HeaderText { get; set; }
    }

    public partial class AddtoMarketWatch
    {
        /// <summary>The header (window name) of the report whose scrips are added.</summary>
        public string HeaderText { get; set; }
    }

    public partial class TrailingSquareOff
    {
        /// <summary>The header (window name) of the report that opened the square-off.</summary>
        public string HeaderText { get; set; }

        /// <summary>The active order of the report window (CashReportWindow.GetCurrentActiveOrder).</summary>
        public string OrderType { get; set; }
    }

    public partial class LoadWindow
    {
        /// <summary>The window name for admins with advance orders; null for everyone else.</summary>
        public string OrderType { get; set; }
    }

    public partial class RptOrderDetails
    {
        /// <summary>The header of the report window that opened the order details.</summary>
        public string PopupHeader { get; set; }
    }

    public partial class RptTradeDetails
    {
        /// <summary>The header of the report window that opened the trade details.</summary>
        public string PopupHeader { get; set; }
    }

    public partial class RptTRLDetails
    {
        /// <summary>The header of the report window that opened the trailing history.</summary>
        public string PopupHeader { get; set; }
    }

    public partial class ChartBook
    {
        /// <summary>The selected scrip key: the exchange name followed by the scrip code.</summary>
        public string SelectedScrip { get; set; }
    }
}
