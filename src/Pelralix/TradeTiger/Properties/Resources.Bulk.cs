namespace Pelralix.TradeTiger.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// The prefix of the main window's logged exceptions, under its resource name (the
        /// program's resources hold no text for it; the name is the text, as the Constants strings
        /// are).
        /// </summary>
        internal static string TwmMainWindow
        {
            get { return "TwmMainWindow"; }
        }
    }
}
