namespace Pelralix.TradeTiger.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// The log text of a currency order reply that failed to parse, under its resource name (the
        /// program's resources hold no text for it; the name is the text, as the Constants strings
        /// are).
        /// </summary>
        internal static string Error_closeTrade
        {
            get { return "Error_closeTrade"; }
        }
    }
}
