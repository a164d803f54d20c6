using System.ComponentModel;
using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Base of the report view models: raises PropertyChanged for the property a setter names.
    /// </summary>
    public class GeneralVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private System.TimeSpan timeSpan;

        /// <summary>
        /// The time the report's request timer has run: set to zero when the timer starts, a second
        /// added on each tick (CashReportWindow.AddTimeSpanSecond).
        /// </summary>
        public System.TimeSpan TimeSpan
        {
            get { return timeSpan; }
            set
            {
                timeSpan = value;
                NotifyPropertyChanged("TimeSpan");
            }
        }

        /// <summary>
        /// The exchange whose report the view shows, as the report's opener names it (FNOReportWindow.ShowReport,
        /// read back as FNOReportWindow.SelectedExchange).
        /// </summary>
        public string Exchange { get; set; }

        /// <summary>
        /// The codes a report row's Exchange column holds (the window reads the column as the row's ExchangeCode,
        /// FNOReportWindow.CreatingMarketWatchItems) on the commodity reports, which open under the NCDEX name
        /// (MainWindow.StringResources.NCDName): MCX and NCDEX (Global.ExchangeCode).
        /// </summary>
        private static readonly string[] CommodityCodes = { ExchangeCode.MX.ToString(), ExchangeCode.NX.ToString() };

        /// <summary>
        /// The report table's rows of the view's exchange: those whose Exchange column holds one of its exchange codes
        /// (CommodityCodes, ExchangeCodes). No exchange, the names of all and of the user's derivatives, or a table without
        /// an Exchange column show every row.
        /// </summary>
        public DataView ExchangeRows(DataTable table)
        {
            DataView rows = new DataView(table);
            if (!string.IsNullOrEmpty(Exchange) && Exchange != MainWindow.StringResources.AllDerivativesExchangeName
                && Exchange != MainWindow.StringResources.MyDerivatives && table.Columns.Contains("Exchange"))
            {
                string[] codes = Exchange == MainWindow.StringResources.NCDName ? CommodityCodes : ExchangeCodes(Exchange);
                rows.RowFilter = "Exchange IN ('" + string.Join("','", codes) + "')";
            }
            return rows;
        }

        /// <summary>
        /// The codes a report row's Exchange column holds for another exchange the openers name: the currency reports'
        /// (Constants.Currency) NSE and MCX currency (Global.ExchangeCode); any other name stands for itself.
        /// </summary>
        private static string[] ExchangeCodes(string exchange)
        {
            if (exchange == Constants.Currency)
                return new[] { ExchangeCode.RN.ToString(), ExchangeCode.RM.ToString() };
            return new[] { exchange.Replace("'", "''") };
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
