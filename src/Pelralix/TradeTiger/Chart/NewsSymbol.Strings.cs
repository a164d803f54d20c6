namespace Pelralix.TradeTiger.Chart
{
    public partial class NewsSymbol
    {
        /// <summary>
        /// Texts of the news and events markers: the label of each category and the name of the
        /// news-and-events panel.
        /// </summary>
        private static class Strings
        {
            internal const string News = "News";
            internal const string BoardMeeting = "Board Meeting";
            internal const string ExchangeAnnouncement = "Exchange Announcement";
            internal const string ExMessage = "Exchange Message";
            internal const string ExMessageXml = "Exchange Message";
            internal const string Capitalization = "Capitalization";
            internal const string Newsandevents = "NewsAndEvents";
        }
    }
}
