namespace Pelralix.TradeTiger.Links
{
    /// <summary>The page that the research watches' "know this product" link opens, the appSettings value of its name.</summary>
    public static partial class WebLinks
    {
        public static string LinkResearchRptKnowthisProduct => Link();
    }
}
