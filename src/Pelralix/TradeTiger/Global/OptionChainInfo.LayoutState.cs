namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// What the option sheet's layout save (OptionSheet.SaveLayout) writes of the chain besides its exchange name.
    /// </summary>
    public partial class OptionChainInfo
    {
        /// <summary>The index of the selected expiry in the chain's expiry list.</summary>
        public int SelectedIndex { get; set; }

        /// <summary>The strike range around the reference price that the chain shows.</summary>
        public int CurrentStrikeIndex { get; set; }

        /// <summary>Whether the chain's total row is shown.</summary>
        public bool IsTotalVisible { get; set; }
    }
}
