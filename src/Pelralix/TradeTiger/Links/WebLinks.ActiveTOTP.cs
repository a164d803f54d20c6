namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>The Active TOTP page (the ribbon's Active TOTP item), read from the settings as every link is.</summary>
        public static string GetKeyResults() => Link();
    }
}
