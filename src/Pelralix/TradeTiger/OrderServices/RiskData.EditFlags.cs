namespace Pelralix.TradeTiger.OrderServices
{
    // Members RiskPositionAnalyze reads and sets on a plan's risk row.
    public partial class RiskData
    {
        /// <summary>The row's values were saved from the risk analyser, so it opens with them (not zeroed).</summary>
        public bool IsEditable { get; set; }

        /// <summary>The row's trade plan was edited by the user in the risk analyser.</summary>
        public bool TradePlanEditable { get; set; }
    }
}
