using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using System.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Runs on the feed thread and marshals onto the UI thread with a blocking Invoke, so the
        /// feed thread waits until the cover-order update and any message box it shows have
        /// finished. Only transaction codes LF215 and LF210 are handled; every other code is
        /// dropped without logging.
        /// </summary>
        public void NCExchange_OnAlertToTrade(object sender, string[] data, string reqID, string tranCode)
        {
            try
            {
                // Invoke rather than BeginInvoke: the caller does not continue until
                // UpdateCoverOrderStatus returns. Exceptions thrown inside the delegate come back
                // through Invoke and are logged by the catch below.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (tranCode == IgniteConst.LF215 || tranCode == IgniteConst.LF210)
                    {
                        UpdateCoverOrderStatus(data);
                    }
                }));
            }
            catch (Exception ex) { GeneralEvents.Reference.LogException(GlobalConstants.STR_EXCEPTION + ex.Message + " " + ex.StackTrace); }
        }
    }
}
