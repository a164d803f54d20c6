namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Headers of the research and corporate actions search modules (WIJ.cs). No file gives their
    /// texts, so each holds its own name.
    /// </summary>
    internal static class BaseGlobalData
    {
        public const string CorporateActionsHeaderText = "CorporateActionsHeaderText";
        public const string AlphaDeliveryPicksHeaderText = "AlphaDeliveryPicksHeaderText";
    }
}
