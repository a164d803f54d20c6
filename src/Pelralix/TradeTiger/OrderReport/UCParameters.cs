using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The order a derivative order-detail view shows: which report it opened from, the order's
    /// keys and status, and which detail panes (F&amp;O, RD) the view binds visible.
    /// </summary>
    public class UCParameters : GeneralVM
    {
        private bool isNFReport;
        private bool isRdReport;

        public ReportsName Report { get; set; }
        public string PersonalisedXMLPath { get; set; }
        public string ClientGroup { get; set; }
        public string ORef { get; set; }
        public string OrderId { get; set; }
        public string IsTransactionModified { get; set; }
        public string Exchange { get; set; }

        public bool IsNFReport
        {
            get { return isNFReport; }
            set { isNFReport = value; NotifyPropertyChanged("IsNFReport"); }
        }

        public bool IsRdReport
        {
            get { return isRdReport; }
            set { isRdReport = value; NotifyPropertyChanged("IsRdReport"); }
        }
    }
}
