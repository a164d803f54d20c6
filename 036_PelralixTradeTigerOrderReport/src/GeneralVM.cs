using System.ComponentModel;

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

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
