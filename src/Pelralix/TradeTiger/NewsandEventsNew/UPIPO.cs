/*
 * Carries the same properties as TObeListed, and each setter raises PropertyChanged under its
 * property's name through the inherited notifier. Text values are stored as given. Only _DateOpen
 * and _DateClose are DateTime values; they wrap the inherited _open and _close fields and are not
 * kept in step with the strings DateOpen, DateClose or Opendate.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable()]
    public partial class UPIPO : IPOModle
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
        /// Public field behind Lversion; direct writes skip the notification.
        /// </summary>
        public string lversion;

        private string offerprice;
        private string opendate;

        public string Issue
        {
            get { return issue; }
            set { issue = value; NotifyPropertyChanged("Issue"); }
        }

        public string Offerprice
        {
            get { return offerprice; }
            set { offerprice = value; NotifyPropertyChanged("Offerprice"); }
        }
        /// <summary>
        /// It has its own opendate field, so it is independent of DateOpen even though both hold
        /// text.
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

        /// <summary>
        /// Reads and writes the base class's _open field and raises "_DateOpen", a different name
        /// from the string DateOpen's notification, so bindings must use the exact name.
        /// </summary>
        public DateTime _DateOpen
        {
            get { return _open; }
            set { _open = value; NotifyPropertyChanged("_DateOpen"); }
        }

        public string DateClose
        {
            get { return close; }
            set { close = value; NotifyPropertyChanged("DateClose"); }
        }
        /// <summary>
        /// Same as above for the close date, over the inherited _close field.
        /// </summary>
        public DateTime _DateClose
        {
            get { return _close; }
            set { _close = value; NotifyPropertyChanged("_DateClose"); }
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
    }
}
