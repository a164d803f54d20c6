using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        private void BCExchange_OnHeckylDataUpdated(List<NewsDataStore> e)
        {
        }

        /// <summary>
        /// Posts an empty delegate and never reads the index data, so this event has no visible
        /// effect.
        /// </summary>
        void BCExchange_OnAdvIndiciesComplete(object sender, MarketIndex e)
        {
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { });
            }
        }

        void BCExchange_OnExchangeMessage(object sender, ExchMessage e)
        {
            // Messages are queued on the message board rather than shown here, so no dispatcher
            // hop is needed in this handler.
            MainWindow.Reference.MessageBoard.msgQueue.Enqueue(e);
        }

        void BCExchange_OnTickQueryData(object sender, TickQueryData e)
        {
        }

        void BCExchange_OnActionWatchd(object sender, ActionWatchItem e)
        {
        }

        void Ncexchnage_OnLMasterProgress(object sender, string fileName)
        {
        }

        void BCExchange_OnexchngMsg(object sender, Constants.ExCode ex, long msgId)
        {

        }

        /// <summary>
        /// Runs when the scrip master is loaded from a local file or downloaded (ConnectFeedExchanges hooks it to both of
        /// the BSE cash exchange's master completions): the master is handed to an open add scrip pane (its LoadScrip takes
        /// it under "BSE", as NSE cash's handler hands its master) and to MarketData. Its other steps, which read names
        /// nothing declares, are in an uncompiled copy of this handler.
        /// </summary>
        void BCExchange_OnMasterCompletedFromFile(object sender, char source, int scripMasterVersion, string filePath)
        {
            try
            {
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.LoadScrip(ExchangeNames.BSE, BCExchange.DicScripMaster);
                }
                // Published globally only after the open windows are updated; other code reading
                // Global.MarketData keeps seeing the previous master until these two assignments.
                Global.MarketData.BCScripmaster = BCExchange.DicScripMaster;
                Global.MarketData.ReverseBCScripMaster = BCExchange.ReverseScripMaster;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

    }
}
