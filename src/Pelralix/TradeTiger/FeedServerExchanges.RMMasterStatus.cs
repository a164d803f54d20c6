/*
 * Event handlers for the RM exchange within FeedServerExchanges: log messages are passed to the
 * user as a message box, while master download, master status and news flash notifications are
 * accepted but cause no action here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;
using FeedExchange = Pelralix.TradeTiger.TraderLibrary.FeedExchange;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        void RMExchange_OnMasterDwnldCompleted(object sender, string symbol)
        {            
            
        }


        void RMExchange_OnMasterStatus(object sender, Constants.ExCode ex, long dataLen)
        {
        }
        void RMExchange_OnLogMessage(object sender, string message)
        {
            // The text is shown unchanged and unfiltered, so each log message from the exchange
            // opens its own dialog.
            GeneralEvents.Reference.ShowMessageBox(message);
        }

        void RMExchange_OnNewsFlashUpdate(List<NewsDataStore> NSEdataStore)
        {
        }

        #region BFExchangeMethods

        #endregion
    }

}
