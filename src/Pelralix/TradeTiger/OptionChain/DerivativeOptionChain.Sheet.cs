namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of a chain row that the option sheet's double click on a row's text (OptionSheet.TextBlock_MouseDown) reads.
    /// </summary>
    public partial class DerivativeOptionChain
    {
        /// <summary>The exchange (segment) of the row's contracts, under which its strike and underlying are looked up.</summary>
        public string SelectedOption
        {
            get { return Exchange; }
        }

        /// <summary>The code of the row's strike contract, as the chain that fills the row gives it.</summary>
        public string InstrumentName { get; set; }

        /// <summary>The underlying of the row (its name and token), as the chain that fills the row gives it.</summary>
        public CallsNPuts Underlying { get; set; }

        /// <summary>The row's label: its strike as text (OptionSheet.PopulateDerivativeOptionChainCollection sets it).</summary>
        public string Description { get; set; }
    }
}
