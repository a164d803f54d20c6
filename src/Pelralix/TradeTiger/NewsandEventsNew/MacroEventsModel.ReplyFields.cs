namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The macro event row's fields as the macro events page reads its reply into them (MacroEvents.UpdateData) and
    /// its grid binds them: the title is the event's name, the event date its DateTime, with the description and
    /// whether the event is completed.
    /// </summary>
    public partial class MacroEventsModel
    {
        private string description;
        private string status;

        public string TITLE
        {
            get { return EventName; }
            set { EventName = value; }
        }

        public System.DateTime EVENT_DT
        {
            get { return DateTime; }
            set { DateTime = value; }
        }

        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; NotifyPropertyChanged("DESCRIPTION"); }
        }

        public string STATUS
        {
            get { return status; }
            set { status = value; NotifyPropertyChanged("STATUS"); }
        }
    }
}
