using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Portfolio name raises change notification for binding; the other properties do not.
    /// </summary>
    [Serializable]
    public class Portfolio : Notifier
    {
        private string portfolio_Name;

        public Portfolio()
        {            
        }
        
        public string Portfolio_ID { get; set; }
        public string Portfolio_Name
        {
            get { return portfolio_Name; }
            set { NotifyPropertyChanged("Portfolio_Name", ref portfolio_Name, value); }
        }

        /// <summary>
        /// True marks the live portfolio, false a custom one; see GetLivePortfolio and
        /// GetCustomPortfolio.
        /// </summary>
        public bool Portfolio_Type { get; set; }

        /// <summary>
        /// The text a list shows for the entry (the summary's "ALL" entry sets it).
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// False for an entry the user may not rename or delete (the summary's "ALL" entry).
        /// </summary>
        public bool UserEditable { get; set; }
    }
}
