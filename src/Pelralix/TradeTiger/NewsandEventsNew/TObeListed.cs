/*
 * Holds one row for binding, and each setter raises PropertyChanged under the property's name
 * through the inherited notifier. All values are text except _DateOpen and _DateClose, which wrap
 * the inherited _open and _close DateTime fields. The strings DateOpen, DateClose and Opendate are
 * stored separately and are never parsed into those fields.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class TObeListed : IPOModle
    {
        private string issue;
        private string open;
        private string close;
        private string report;
        private string prospectus;
        private string exchange;
        private string sskicode;
        private string iopflash;
        /// <summary>
        /// Public field behind Lversion; assigning it directly raises no notification.
        /// </summary>
        public string lversion;
        private string offerprice;
        private string opendate;

        public string Issue
        {
            get { return issue; }
            set { issue = value; NotifyPropertyChanged("Issue"); }
        }

        /// <summary>
        /// Kept as text; nothing here parses it into a number.
        /// </summary>
        public string Offerprice
        {
            get { return offerprice; }
            set { offerprice = value; NotifyPropertyChanged("Offerprice"); }
        }

        /// <summary>
        /// It has its own opendate field, so Opendate and DateOpen are independent values and
        /// setting one does not change the other.
        /// </summary>
        public string Opendate
        {
            get { return opendate; }
            set { opendate = value; NotifyPropertyChanged("Opendate"); }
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

        public string SSKIcode
        {
            get { return sskicode; }
            set { sskicode = value; NotifyPropertyChanged("SSKIcode"); }
        }

        public string Iopflash
        {
            get { return iopflash; }
            set { iopflash = value; NotifyPropertyChanged("Iopflash"); }
        }


        /// <summary>
        /// Uses the base-class field, so the value is shared with anything that writes _open
        /// directly, and such writes raise no "_DateOpen" notification.
        /// </summary>
        public DateTime _DateOpen
        {
            get { return _open; }
            set { _open = value; NotifyPropertyChanged("_DateOpen"); }
        }
        public DateTime _DateClose
        {
            get { return _close; }
            set { _close = value; NotifyPropertyChanged("_DateClose"); }
        }
    }
}
