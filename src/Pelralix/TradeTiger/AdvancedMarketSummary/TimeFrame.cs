/*
 * A time frame entry for the market summary. Caption and Value raise PropertyChanged so bound
 * controls refresh, while TimeFrom and TimeTo are plain auto-properties with no notification.
 * ToString joins the hour bounds into the "start-end" text.
 */
using System.ComponentModel;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class TimeFrame : INotifyPropertyChanged
    {
        #region Variable

        private string _caption;
        private string _value;

        #endregion
        #region Constructor and Properties
        public TimeFrame()
        {

        }
        /// <summary>
        /// Each setter stores the new value first and then notifies, so handlers always read the
        /// updated value.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; OnPropChanged("Caption"); }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; OnPropChanged("Value"); }
        }

        /// <summary>
        /// The start and end of an hour frame (AdvanceMarketSummary.TimeInterval fills them); the frame reads
        /// "start-end", the form the market summary's request splits at '-'.
        /// </summary>
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }

        /// <summary>
        /// For example, TimeFrom "09" and TimeTo "10" give "09-10". If both are null, the result is
        /// just "-".
        /// </summary>
        public override string ToString()
        {
            return TimeFrom + "-" + TimeTo;
        }
        #endregion

        #region INotify Members...
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An exception thrown by any subscriber is caught and passed to the general error
        /// reporter, so a property setter never throws because of a handler.
        /// </summary>
        private void OnPropChanged(string propName)
        {
            // With no subscribers nothing is raised, which keeps the setters usable outside
            // bindings.
            if (PropertyChanged != null)
            {
                try
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
                catch (System.Exception ex)
                {
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnGeneralError(this, ex.ToString());
                }
            }
        }
        #endregion
    }
}
