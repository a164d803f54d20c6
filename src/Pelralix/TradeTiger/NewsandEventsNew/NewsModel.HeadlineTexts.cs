using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The headline row's texts that the news screen (NewsEvents) reads off the feed and binds by name:
    /// the scrip's name (Symbol holds the exchange code joined to it), the headers and the short header.
    /// Each setter notifies, as Symbol and HeadLines do.
    /// </summary>
    public partial class NewsModel
    {
        private string scripname;
        private string scripheaders;
        private string shortheader;

        public string ScripName
        {
            get { return scripname; }
            set { scripname = value; Notify("ScripName"); }
        }

        public string ScripHeaders
        {
            get { return scripheaders; }
            set { scripheaders = value; Notify("ScripHeaders"); }
        }

        public string ShortHeader
        {
            get { return shortheader; }
            set { shortheader = value; Notify("ShortHeader"); }
        }

        private float previouschange;

        /// <summary>The scrip's change in value (the tick's NetChange) that the news screen's feed sets beside Current and PerChange.</summary>
        public float PreviousChange
        {
            get { return previouschange; }
            set { previouschange = value; Notify("PreviousChange"); }
        }
    }
}
