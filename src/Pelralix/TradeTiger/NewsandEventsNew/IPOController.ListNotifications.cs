using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// What the IPO page tells its controller once a reply is read (IPO.UpdateData): which list changed, raised as the
    /// change of that list, and whether a reply's version is another than the one held.
    /// </summary>
    public partial class IPOController : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The new listings changed (IPOList).</summary>
        public void NotifyPropertyChanged()
        {
            Changed("IPOList");
        }

        /// <summary>The issues to be listed changed (IPOListtobelisted).</summary>
        public void NotifyPropertyChanged1()
        {
            Changed("IPOListtobelisted");
        }

        /// <summary>The upcoming issues changed (IPOListupcoming).</summary>
        public void NotifyPropertyChanged2()
        {
            Changed("IPOListupcoming");
        }

        /// <summary>The issues open now changed (IPOListOpennow).</summary>
        public void NotifyPropertyChanged3()
        {
            Changed("IPOListOpennow");
        }

        private void Changed(string list)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(list));
        }

        /// <summary>
        /// Whether a reply's version of an IPO list (Constants.ModuleType) is another than the version held for that list
        /// (Maxversionupcoming and the others); false for another module.
        /// </summary>
        public bool CompareversionNo(int moduleType, string version)
        {
            switch ((Global.Constants.ModuleType)moduleType)
            {
                case Global.Constants.ModuleType.NEWLISTINGIPO:
                    return MaxversionNewlisting != version;
                case Global.Constants.ModuleType.UPCOMINGIPO:
                    return Maxversionupcoming != version;
                case Global.Constants.ModuleType.OPENNOWIPO:
                    return MaxversionOpennow != version;
                case Global.Constants.ModuleType.TOBELISTEDIPO:
                    return MaxversionTobelisted != version;
            }
            return false;
        }
    }
}
