using System.ComponentModel;

namespace Pelralix.Chat
{
    /// <summary>
    /// One messenger service the user is signed in to (the house service "sski", Yahoo,
    /// MSN, GTalk), as ServiceData keeps it: its groups of contacts and the user's status there.
    /// The contact tree shows the services in DisplayNo order.
    /// </summary>
    public class IMService : INotifyPropertyChanged
    {
        string onlineStatus;
        bool isSelected, isExpanded;

        public int DisplayNo { get; set; }
        public string ServiceName { get; set; }
        public string ServiceShortName { get; set; }
        public string LoginName { get; set; }
        public ObservableCollectionEx<CGroup> ServiceGroup { get; set; }
        public string YourNickName { get; set; }
        public string Destination { get; set; }

        public string OnlineStatus
        {
            get { return onlineStatus; }
            set
            {
                onlineStatus = value;
                Notify("OnlineStatus");
            }
        }

        public bool IsSelected { get { return isSelected; } set { isSelected = value; Notify("IsSelected"); } }
        public bool IsExpanded { get { return isExpanded; } set { isExpanded = value; Notify("IsExpanded"); } }

        void Notify(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
