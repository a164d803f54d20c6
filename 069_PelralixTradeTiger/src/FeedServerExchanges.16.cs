using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using System.Threading;
using System.ServiceModel;
using System.IO;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region//All Events Methods here=======================
        private void OnIndicesCompleteUpdate(object sender, MarketIndex mktidx)
        {
            ThreadStart ThrUpdateMarketSummaryinUI = () =>
            {
            };

            // The queued delegate is empty, so this call only posts a no-op when off the UI
            // thread.
            if (!MainWindow.Reference.Dispatcher.CheckAccess())
            {
                DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketSummaryinUI);
            }
        }





        private void OnFacilityUpdate(object sender, string Sym)
        {
            Logger.Logger.Instance.Debug(Sym);
        }
        #endregion



        private void OnMFSMasterVersionUpdate(object sender, ExCode ExchangeCode, long RecordCount)
        {

        }

        /// <summary>
        /// Fires when scrip master download is progressing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>


        private void OnMFLMasterProgressUpdate(object sender, string state)
        {

        }





        private void OnLoggerUpdate(object sender, string InstrumentID)
        {
            Logger.Logger.Instance.Debug(InstrumentID);
        }
        private void OnMFIndicesCompleteUpdate(object sender, MarketIndex MarketIndices)
        {

        }

        private void OnGraphProgressData(object sender, string Symbol, GraphDataType Datatype, string LTP)
        {

        }
        #region OrderBook

        #endregion
    }
}
