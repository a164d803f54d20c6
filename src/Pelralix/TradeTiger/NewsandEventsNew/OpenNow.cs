/*
 * Holds one row for binding, with text fields for issue, price band, dates, reports, prospectus,
 * version and exchange. The open and close dates appear twice: as strings here and as DateTime
 * values kept in the inherited _open and _close fields, with no conversion between the two forms.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class OpenNow : IPOModle
    {
        private string issue;
        private string band;
        private string open;
        private string close;
        private string report;
        private string prospectus;
        private string exchange;
        /// <summary>
        /// Public field behind Lversion; direct writes skip the notification.
        /// </summary>
        public string lversion;

        public string Issue
        {
            get { return issue; }
            set { issue = value; NotifyPropertyChanged("Issue"); }
        }

        public string PriceBand
        {
            get { return band; }
            set { band = value; NotifyPropertyChanged("PriceBand"); }
        }

        public string DateOpen
        {
            get { return open; }
            set { open = value; NotifyPropertyChanged("DateOpen"); }
        }
        public string DateClose
        {
            get { return close; }
            set { close = value; NotifyPropertyChanged("DateClose"); }
        }


        public string Reports
        {
            get { return report; }
            set { report = value; NotifyPropertyChanged("Reports"); }
        }

        public string ProsPectus
        {
            get { return prospectus; }
            set { prospectus = value; NotifyPropertyChanged("ProsPectus"); }
        }
        public string Lversion
        {
            get { return lversion; }
            set { lversion = value; NotifyPropertyChanged("Lversion"); }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; NotifyPropertyChanged("Exchange"); }
        }

        /// <summary>
        /// Reads and writes the inherited _open field and raises "_DateOpen", which differs from
        /// the "DateOpen" name raised by the string property.
        /// </summary>
        public DateTime _DateOpen
        {
            get { return _open; }
            set { _open = value; NotifyPropertyChanged("_DateOpen"); }
        }
        /// <summary>
        /// The close date is paired the same way, over the inherited _close field.
        /// </summary>
        public DateTime _DateClose
        {
            get { return _close; }
            set { _close = value; NotifyPropertyChanged("_DateClose"); }
        }
    }
}
