using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The schemes chosen in the MF add-scheme window (MFAddScripControl.SchemesAdding, which the client's
        /// InitializeMFAddScripWindow wires here) go into the MF market watch the
        /// user last focused, or into a new blank MF watch when none is open.
        /// </summary>
        public void MFAddScripControl_OnSchemesAddingHandler(List<MarketWatchItem> mfMarketWatchItems)
        {
            if (mfMarketWatchItems == null || mfMarketWatchItems.Count == 0)
                return;
            MFMarketWatchControl watch = UIHelper.GetMFMarketWatch(TradeTigerClient.Reference);
            if (watch == null)
            {
                MFBlankWindow_Click(null, null);
                watch = UIHelper.GetMFMarketWatch(TradeTigerClient.Reference);
            }
            if (watch != null)
                watch.AddSchemesInWatchWindow(mfMarketWatchItems);
        }
    }
}
