namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Texts of the news and events markers: the label of each category and the name of the
    /// news-and-events panel.
    /// </summary>
    internal static class Strings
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
