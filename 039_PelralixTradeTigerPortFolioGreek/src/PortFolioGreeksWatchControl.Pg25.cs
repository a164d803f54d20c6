using System.Collections.Generic;
using System.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class PortFolioGreeksWatchControl
    {
        /// <summary>
        /// Distinct symbol names (the text before the first space of each scrip name) that
        /// onFNOTurnoverReport collects and binds to eu.
        /// </summary>
        private List<string> dc = new List<string>();

        /// <summary>
        /// Distinct exchange short names that onFNOTurnoverReport collects and binds to et.
        /// </summary>
        private List<string> dx = new List<string>();

        /// <summary>
        /// Thread started under the key "updateMarketWatchItemThread" (runs
        /// PortfolioGreekWatch_CalculatePNL); KillThread clears it.
        /// </summary>
        private Thread dw;

        /// <summary>
        /// Thread started under the key "calculatePLThread" (runs Processdatagrid); KillThread
        /// clears it.
        /// </summary>
        private Thread dj;

        /// <summary>
        /// Set by a left press on grdView1 and cleared once a drag has been tried or the button
        /// is released.
        /// </summary>
        private bool cv;

        /// <summary>
        /// Set with gr on every drop on grdView1 and reset only on the position path of
        /// DragDropItemOnGrid.
        /// </summary>
        private bool dy;

        /// <summary>
        /// The scrip key last handled: a scrip master key, a row's token, or "FINCLEANPORTFOLIO"
        /// after RemoveAllScrips.
        /// </summary>
        private string cu;

        /// <summary>
        /// The implied volatilities of the hedge rows CreateDeltaNeutralPosition builds, each
        /// recorded once.
        /// </summary>
        private List<double> subscribed = new List<double>();

        /// <summary>
        /// Each underlying to the token of its nearest-expiry contract; the first
        /// token added for an underlying is kept.
        /// </summary>
        private Dictionary<string, int> dd = new Dictionary<string, int>();

        /// <summary>
        /// The option strikes (times 100) of the chosen underlying, rebuilt by
        /// cmbunderlying_SelectionChanged, and handed to the pay-off as its token list.
        /// </summary>
        private List<int> db = new List<int>();

        /// <summary>
        /// The manual trade report of each token (or message id), locked while its averages and
        /// quantities are updated; ticks of tokens not in it are not queued for the profit and
        /// loss loop.
        /// </summary>
        private Dictionary<int, ManualTradeReport> dm = new Dictionary<int, ManualTradeReport>();

        /// <summary>
        /// Tokens already counted by btnRefreshPNL_Click, so a second press adds none twice.
        /// </summary>
        private List<int> ds = new List<int>();

        /// <summary>
        /// The market watch items btnRefreshPNL_Click builds for new tokens and hands on through
        /// OnGetScripFeed.
        /// </summary>
        private List<MarketWatchItem> du = new List<MarketWatchItem>();
    }
}
