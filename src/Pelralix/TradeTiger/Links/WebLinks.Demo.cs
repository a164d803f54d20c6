namespace Pelralix.TradeTiger.Links
{
    /// <summary>
    /// The tutorial (demo) pages that the help menu's demo handlers open, each the appSettings
    /// value of its name, as the other demo links of WebLinks.
    /// </summary>
    public static partial class WebLinks
    {
        public static string LinkOneClickFltrDemo => Link();
        public static string LinkFeelITSayItDemo => Link();
        public static string LinkWorldIndicesDemo => Link();
        public static string LinkResearchDemo => Link();
        public static string LinkCndOrderBracketDemo => Link();
        public static string LinkWatsNew => Link();
        public static string LinkMWDemo => Link();
        public static string LinkBuyDemo => Link();
        public static string LinkSellDemo => Link();
        public static string LinkMoreOrderDemo => Link();
        public static string LinkBscChartDemo => Link();
        public static string LinkChartStudy => Link();
        public static string LinkSetPriceDemo => Link();
        public static string LinkBasicFltrDemo => Link();
    }
}
