namespace Pelralix.TradeTiger.Global
{
    public partial class BrowserOptions
    {
        /// <summary>
        /// The left edge of the browser window.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The header the page is shown under.
        /// </summary>
        public string HeaderContent { get; set; }

        /// <summary>
        /// How the page is requested with PostData ("POST" sends it as the body).
        /// </summary>
        public string Method { get; set; }
    }
}
