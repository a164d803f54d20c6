namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>The scanner indicators' help page: the address of this name in the settings.</summary>
        public static string LinkToRohitIndicator => Link();
    }
}
