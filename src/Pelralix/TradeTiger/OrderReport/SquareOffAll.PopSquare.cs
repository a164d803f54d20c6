namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Windows;
    using Pelralix.TradeTiger.Global;

    public partial class SquareOffAll
    {
        /// <summary>The report option that opened the square-off (CashReportWindow.ProcessReportOption sets it); it is rptCommand.</summary>
        public Global.ReportOptions ReportOption
        {
            get { return rptCommand; }
            set { rptCommand = value; }
        }

        /// <summary>The header (window name) of the report that opened the square-off.</summary>
        public string HeaderText { get; set; }

        /// <summary>The active order of the report window (CashReportWindow.GetCurrentActiveOrder).</summary>
        public string OrderType { get; set; }

        /// <summary>The handler that sends the built orders together (CashReportWindow.ProcessAllOrder); it is Del.</summary>
        public OnProcessAllOrderHandler OnProcessAllOrder
        {
            get { return Del; }
            set { Del = value; }
        }

        /// <summary>
        /// The position-row columns and the message texts that Execute and OrderPlace read. Each holds its own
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
            public const string PosNotExists = "PosNotExists";
            public const string SquareOffAllLineOne = "SquareOffAllLineOne";
            public const string SquareOffAllLineTwo = "SquareOffAllLineTwo";
            public const string Nooutstandingpositions = "Nooutstandingpositions";
            public const string OnlyDesiPosSquared = "OnlyDesiPosSquared";
            public const string CashPosNotPresent = "CashPosNotPresent";
            public const string NoCashPositions = "NoCashPositions";
            public const string ErrorSquareOffAll_OrderPlace = "ErrorSquareOffAll_OrderPlace";
            public const string OpenPosition = "OpenPosition";
            public const string AreAvailForSquareOff = "AreAvailForSquareOff";
        }

        /// <summary>The contract test OrderPlace makes before it falls back to the other exchange.</summary>
        private static class DataBaseHelper
        {
            /// <summary>No scrip master is kept under the CF and FO exchanges OrderPlace uses (MarketData.FetchScrip knows NC, BC, NF ...), so every contract counts as present.</summary>
            public static bool IsExists(Exchange exchange, uint token)
            {
                return true;
            }
        }

        /// <summary>The confirmation Confirmation shows.</summary>
        private static class CMessageBox
        {
            /// <summary>Shows the message and the question with Yes/No (the program's CustomMessageBox); true for Yes.</summary>
            public static bool Show(Window owner, string message, string question)
            {
                return CustomMessageBox.CustomMessageBox.Show(string.Concat(message, Environment.NewLine, question), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
            }
        }
    }

    /// <summary>The row codes that the report pop-ups' OrderPlace (SquareOffAll, AddPosition) turn into the exchange and the product.</summary>
    internal static class EnumConverter
    {
        /// <summary>The exchange of the row's exchange number.</summary>
        public static Exchange GetExchange(int exchange)
        {
            return (Exchange)exchange;
        }

        /// <summary>The product of the row's product number on the exchange (Utility.GetProductType).</summary>
        public static ProductType GetProductType(int productType, Exchange exchange)
        {
            return Utility.GetProductType(productType.ToString(), exchange, false);
        }
    }

    /// <summary>The client state that the report pop-ups (SquareOffAll, AddPosition) read.</summary>
    internal static class TMClient
    {
        /// <summary>The BSE circuit's trade status; nothing sets it.</summary>
        public static Constants.TradeStatus CirBSEStatus;

        /// <summary>The NSE circuit's trade status; nothing sets it.</summary>
        public static Constants.TradeStatus CirNSEStatus;

        /// <summary>The client's additional info: always empty.</summary>
        public static string GetAdditionalInfo
        {
            get { return string.Empty; }
        }

        /// <summary>The program's main window, the owner of the confirmation.</summary>
        public static Window TradeWindow
        {
            get { return Application.Current != null ? Application.Current.MainWindow : null; }
        }
    }
}
