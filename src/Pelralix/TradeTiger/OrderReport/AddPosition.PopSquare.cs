namespace Pelralix.TradeTiger.OrderReport
{
    using Pelralix.TradeTiger.Global;

    public partial class AddPosition
    {
        /// <summary>The header (window name) of the report that opened the pop-up.</summary>
        public string HeaderText { get; set; }

        /// <summary>The active order of the report window (CashReportWindow.GetCurrentActiveOrder).</summary>
        public string OrderType { get; set; }

        /// <summary>The handler that opens the order pop-up (CashReportWindow.ProcessPopUpOrder); it is Del.</summary>
        public OnPopUpOrderHandler OnPopUpOrder
        {
            get { return Del; }
            set { Del = value; }
        }

        /// <summary>
        /// The position-row columns OrderPlace reads. Each holds its own
        /// name, as the order report's other keys do, but the open quantity.
        /// </summary>
        private static class Config
        {
            public const string Exchange = "Exchange";
            public const string Token = "Token";
            public const string LTP = "LTP";
            public const string ProductType = "ProductType";
            /// <summary>The open quantity: the position report's "Quantity" column (as ProcessReportOption reads it).</summary>
            public const string NetOpenPostion = "Quantity";
            public const string TakeProfitLev = "TakeProfitLev";
            public const string Cash = "Cash";
            public const string ErrorAddPosition = "ErrorAddPosition";
        }
    }
}
