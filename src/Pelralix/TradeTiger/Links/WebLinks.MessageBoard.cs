namespace Pelralix.TradeTiger.Links
{
    /// <summary>The pages that the message board and its research tab open, each the appSettings value of its name.</summary>
    public static partial class WebLinks
    {
        public static string LinkPatternFinder => Link();
        public static string LinkResearchAfterLogin => Link();
        public static string LinkResearchBeforeLogin => Link();
        public static string LinkResearchComm => Link();
        public static string LinkResearchBannerComm => Link();
    }
}
