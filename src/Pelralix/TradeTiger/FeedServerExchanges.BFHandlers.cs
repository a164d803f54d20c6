/*
 * Receives exchange notifications as sender-plus-payload callbacks (action watch, tick queries,
 * errors, master-window counts, master status) plus a list of news data. Only the master-status
 * callback acts on its input, writing it to the debug log; the other five bodies are empty, so
 * their data is dropped here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Pelralix.TradeTiger.Downloader;

using System.IO;
using System.Threading;
using System.Windows;

using Pelralix.TradeTiger.Ignite;
using System.IO.Compression;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;

using Pelralix.TradeTiger.TraderLibrary;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {










        void BFExchange_OnActionWatch(object sender, Global.ActionWatchItem ActionWatchItemData)
        {

        }


        private void OnTickQueryData(object sender, Pelralix.TradeTiger.Global.TickQueryData tickquerydata)
        {        
        }



        private void BFExchange_OnErrorMessage(object sender, string message)
        {
        }



        private void BFExchange_OnAddInMasterWindow(object sender, Constants.ExCode exchCode, long count)
        {
        }






        /// <summary>
        /// Logs the status text unchanged at debug level. The sender is not recorded, so each log
        /// line holds only what the status string itself carries.
        /// </summary>
        private void BFExchange_MasterStatus(object sender, string status)
        {
            Constants.logger.DebugCS(status);
        }



        private void OnNewsData(List<NewsDataStore> newsdetail)
        {
        }

    }
}
