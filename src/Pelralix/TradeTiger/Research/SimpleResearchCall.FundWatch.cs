namespace Pelralix.TradeTiger.Research
{
    public partial class SimpleResearchCall
    {
        /// <summary>
        /// The terminal type the call was made from, compared by the fund watch's context menus with the terminal's own.
        /// No message carries it, so it stays empty.
        /// </summary>
        public string TTCTerminalType { get; set; } = string.Empty;
    }
}
