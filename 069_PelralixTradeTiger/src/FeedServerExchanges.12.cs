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

    }
}
