namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of OptionSheet that OptionSheet.4 reads and no piece declares.
    /// </summary>
    public partial class OptionSheet
    {
        /// <summary>Whether the sheet shows the greeks columns (ShowGreeksColumns reads it when no
        /// choice is passed). Nothing sets it, so the price columns show.</summary>
        private bool _isGreeksView;

        /// <summary>
        /// The sheet's log texts (OptionSheet.4's CalculateIV and ShowGreeksColumns). No file gives
        /// their texts, so each holds its own name, as ResourceOrderManager's keys do.
        /// </summary>
        private static class Messages
        {
            internal static string error_OptionSheet_CalculateIV = "error_OptionSheet_CalculateIV";
            internal static string error_messagebox_title = "error_messagebox_title";
        }
    }
}
