using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Used In TT- Chart Component, 
    /// Holds Page wise Scrip Details
    /// </summary>
    [Serializable]
    public class ChartPage : INotifyPropertyChanged
    {
        GraphKey pageKey;
        string scripName;
        string pageContent = string.Empty;
        /// <summary>
        /// Not set by the constructor; it stays empty until assigned.
        /// </summary>
        string scripTimeFrame = string.Empty;
        bool isFavourite;
        long xLTCallId;
        public ChartPage(GraphKey PageKey, string ScripName, bool IsFavourite,long XLTCallId = 0)
        {
            try
            {
                // Stores a new GraphKey built from the key's string form rather than the caller's
                // instance. A null key throws here and skips every later assignment.
                this.PageKey = new GraphKey(PageKey.ToString());
                this.ScripName = ScripName;
                this.IsFavourite = IsFavourite;
                // The content id is the common prefix followed by the scrip name.
                this.PageContent = string.Format(Constants.COMMON_ID_PREFIX + ScripName);
                this.XLTCallId = XLTCallId;
            }
            catch (Exception Ex)
            {
                // Errors are logged and swallowed, so the page may keep its field defaults.
                TTTrace.Write(GeneralEvents.Reference, this, "ChartPage" + Ex.ToString());
            }

        }
        public ChartPage()
        {
        }

        public GraphKey PageKey
        {
            get { return pageKey; }
            set
            {
                pageKey = value;
                NotifyPropertyChanged("PageKey");
            }
        }
        public string ScripName
        {
            get { return scripName; }
            set
            {
                scripName = value;
                NotifyPropertyChanged("ScripName");
            }
        }
        public bool IsFavourite
        {
            get { return isFavourite; }
            set
            {
                isFavourite = value;
                NotifyPropertyChanged("IsFavourite");
            }
        }
        public string PageContent
        {
            get { return pageContent; }
            set
            {
                pageContent = value;
                NotifyPropertyChanged("PageContent");
            }
        }
        public string ScripTimeFrame
        {
            get { return scripTimeFrame; }
            set
            {
                scripTimeFrame = value;
                NotifyPropertyChanged("ScripTimeFrame");
            }
        }

        /// <summary>
        /// Changes to this value raise no PropertyChanged, unlike the other properties.
        /// </summary>
        public long XLTCallId
        {
            get { return xLTCallId; }
            set { xLTCallId = value; }
        }

        /// <summary>
        /// Subscribers are usually UI handlers, so the event is left out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
