using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The opening of the advance option chain from other screens (the scanner's option chain).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens a new advance option chain window through the ribbon's Advance Option Chain (with its access check);
        /// the window takes no scrip from outside, so the underlying of item is chosen in it.
        /// </summary>
        public void OpenAdvanceOptionChain(OptionChainInfo item)
        {
            AdvanceOptionChain_Click(this, null);
        }
    }
}
