namespace Pelralix.TradeTiger.Links
{
    /// <summary>The pages the cash report openers show, each the appSettings value of its name.</summary>
    public static partial class WebLinks
    {
        public static string DigioEsign => Link();
    }
}
