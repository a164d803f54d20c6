using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Row model for one exchange's master download. Setters raise PropertyChanged on every
    /// assignment, even when the value is unchanged.
    /// </summary>
    public class MasterDateItem : INotifyPropertyChanged
    {

        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; SetProperty("IsChecked"); }
        }

        private string exchange;

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; SetProperty("Exchange"); }
        }
        private long serverversion;

        public long ServerVersion
        {
            get { return serverversion; }
            // The notified name contains a space and differs from the property name ServerVersion,
            // so bindings to ServerVersion do not refresh from this event.
            set { serverversion = value; SetProperty("Server Version"); }
        }

        private long localversion;
        private long localversion1;

        public long LocalVersion
        {
            get { return localversion; }
            // The notified name "Local Version" does not match the property name LocalVersion, so
            // bindings to LocalVersion do not refresh from this event.
            set { localversion = value; SetProperty("Local Version"); }
        }

        /// <summary>
        /// Has no change notification, so screen bindings to this property show only the value
        /// present when the binding was made.
        /// </summary>
        public long LocalVersion1
        {
            get { return localversion1; }
            set { localversion1 = value; }
        }

        private int percentage;

        public int Percentage
        {
            get { return percentage; }
            set { percentage = value; SetProperty("Percentage"); }
        }
        private int count;

        public int Count
        {
            get { return count; }
            set { count = value; SetProperty("Count"); }
        }

        private int percentage1;

        /// <summary>
        /// Also raises no notification, unlike Percentage.
        /// </summary>
        public int Percentage1
        {
            get { return percentage1; }
            set { percentage1 = value; }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void SetProperty(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
