using System;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>Filters of the management dashboard: the date range and the query type sent with its request.</summary>
    public class ManagementDashboardVM : Notifier
    {
        private DateTime fromDate = DateTime.Today, toDate = DateTime.Today;
        private string queryType = "0";

        public DateTime FromDate { get { return fromDate; } set { NotifyPropertyChanged("FromDate", ref fromDate, value); } }
        public DateTime ToDate { get { return toDate; } set { NotifyPropertyChanged("ToDate", ref toDate, value); } }
        public string QueryType { get { return queryType; } set { NotifyPropertyChanged("QueryType", ref queryType, value); } }

        /// <summary>True (and the user is told) when the range is not valid, so the request must not go.</summary>
        public bool ValidateDateFilters()
        {
            if (FromDate.Date <= ToDate.Date)
                return false;
            CustomMessageBox.CustomMessageBox.Show("From Date must not be later than To Date.", "Management Dashboard", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
            return true;
        }
    }
}
