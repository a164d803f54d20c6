namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// What the option sheet's layout save (OptionSheet.SaveLayout) keeps of the chain's selection.
    /// </summary>
    public partial class OptionChainFilterCriteria
    {
        /// <summary>The index of the selected expiry in the chain's expiry list (the first one unless another is picked).</summary>
        public int SelectedIndex { get; set; }
    }
}
