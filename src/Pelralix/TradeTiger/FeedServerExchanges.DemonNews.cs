/*
 * Adds two private handlers to the partial FeedServerExchanges class, one taking a list of news
 * items and one taking an exchange name and a server address; both bodies are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region #. Private Methods .#

        /// <summary>
        /// Returns at once without reading CommNewsBuffer, so a null, empty or full list has the
        /// same effect.
        /// </summary>
        private void DemonNewsHandler(List<NewsDataStore> CommNewsBuffer)
        {
        }

        /// <summary>
        /// Ignores both arguments and returns at once, so nothing is stored or changed.
        /// </summary>
        private void GenExchange_OnGetNewFeedServer(string exchange, string serverAddress)
        {
        }

        #endregion
    }
}
