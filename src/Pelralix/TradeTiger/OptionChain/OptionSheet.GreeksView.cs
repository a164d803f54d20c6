namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of OptionSheet that its IV and greeks steps (CalculateIV, ShowGreeksColumns) read.
    /// </summary>
    public partial class OptionSheet
    {
        /// <summary>Whether the sheet shows the greeks columns (ShowGreeksColumns reads it when no
        /// choice is passed). Nothing sets it, so the price columns show.</summary>
        private bool _isGreeksView;

        /// <summary>
        /// The sheet's log texts (CalculateIV and ShowGreeksColumns). Each holds its own name, as
        /// ResourceOrderManager's keys do.
        /// </summary>
        private static class Messages
        {
            internal static string error_OptionSheet_CalculateIV = "error_OptionSheet_CalculateIV";
            internal static string error_messagebox_title = "error_messagebox_title";
        }
    }
}
