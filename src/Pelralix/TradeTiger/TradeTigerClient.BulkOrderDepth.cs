using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The bulk order composer's market depth request: opens a new market depth window of the
        /// scrip on the given exchange.
        /// </summary>
        private void BulkOrderControl_ShowMarketDepth(string scripcode, string exch)
        {
            InvokeMarketDepth(exch, scripcode, true, null, Constants.TTModules.BulkOrder);
        }

        /// <summary>
        /// Opens the add scrip window for a module's request (the bulk order composer's "BulkOrder"), the module as the
        /// pane's OpenFrom (the sender of its added scrips).
        /// </summary>
        internal void ShowAddScripWindow(string module)
        {
            MainWindow.Reference.CreateAddScripToolWindow(Constants.AddScripWindow);
            AddScripWindow.OpenFrom = module;
        }
    }
}
