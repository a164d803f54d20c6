using System.ComponentModel;
using System.Data;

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
        /// The report table's rows of the view's exchange: those whose Exchange column holds it. No exchange, the
        /// names of all and of the user's derivatives, or a table without an Exchange column show every row.
        /// </summary>
        public DataView ExchangeRows(DataTable table)
        {
            DataView rows = new DataView(table);
            if (!string.IsNullOrEmpty(Exchange) && Exchange != MainWindow.StringResources.AllDerivativesExchangeName
                && Exchange != MainWindow.StringResources.MyDerivatives && table.Columns.Contains("Exchange"))
            {
                rows.RowFilter = "Exchange = '" + Exchange.Replace("'", "''") + "'";
            }
            return rows;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
