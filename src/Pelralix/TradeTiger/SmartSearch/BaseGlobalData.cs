namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Headers of the research and corporate actions search modules (CorporateActionsModule and its
    /// neighbours). Each holds its own name.
    /// </summary>
    internal static class BaseGlobalData
    {
        public const string CorporateActionsHeaderText = "CorporateActionsHeaderText";
        public const string AlphaDeliveryPicksHeaderText = "AlphaDeliveryPicksHeaderText";
    }
}
