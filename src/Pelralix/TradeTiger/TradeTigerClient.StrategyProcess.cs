#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Order;
using System.Xml.Serialization;
using Pelralix.TradeTiger.TraderLibrary;
using System.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.MFOrder;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using System.ServiceModel;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.MarketWatch;


#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {







        public void SheruAmiSettingWindow_OnAddFromStgyMktwt(StgyMarketWatchItem e)
        {
        }





        #region Private Methods
        #endregion

        /// <summary>
        /// The strategy process shares DController_OnOrder with the plugin path, so both order
        /// sources go through the same send call. Hooked once, when the client is made (InitApp).
        /// </summary>
        private void SubscribeStgyProcessEvents()
        {
            StgyProcess.StgyRef.objProcess.OnOrder += new StrategySetting.ProcessOrder.OnOrderHandler(DController_OnOrder);
            StgyProcess.StgyRef.OnTickReq += new StgyProcess.OnTickRequest(StgyProcess_OnTickRequest);
            StgyProcess.StgyRef.OnMarketDepthReq += new StgyProcess.OnMktDepRequest(StgyProcess_OnMktDepRequest);
        }

        /// <summary>
        /// Sends the order text on the trading link (TradingServer.SendToPrimary, as the order window sends its orders)
        /// with false as the second argument. Failures are logged, not rethrown to the strategy.
        /// </summary>
        private void DController_OnOrder(string order)
        {
            try
            {
                TradingServer.SendToPrimary(order, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// The strategy process asks for (or drops) the ticks of a strategy's legs: the scrips are subscribed on the
        /// feed for the strategy market watch module, and their ticks reach the process (StgyProcess.FeedEnqueue).
        /// </summary>
        private void StgyProcess_OnTickRequest(List<MarketWatchItem> Scrip, bool Status)
        {
            try
            {
                var tickvo = FeedServerExchanges.SubscribeUnsubscribeScrip(Scrip, Status, Constants.TTModules.STRATEGY_MARKETWATCH);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }

        /// <summary>
        /// The strategy setting screen closed itself (its close button, or after a save): its tool window is closed.
        /// </summary>
        public void StgySettingWindow_OnCloseStgySetting()
        {
            MainWindow.Reference.OpenToolWindow(Constants.kSettings, false);
        }

        /// <summary>
        /// A strategy saved on the setting screen (it is already in the strategy holder): the strategy monitor is shown
        /// and lists the holder's strategies, the saved one with them, ready to be started.
        /// </summary>
        public void StgySettingWindow_OnAddStgySetting(string sender, List<CStrategyMaster> stgyMaster)
        {
            ToolWindow cmdStgyMktw = MainWindow.Reference.CreateStrategyMonitorToolWindow(Constants.TTModules.StrategyMonitor.ToString());
            ((StrategyMonitorControl)cmdStgyMktw.Content).InsertRowInGrid();
        }

        /// <summary>
        /// Strategy depth requests are filed under STRATEGY_SETTING, not STRATEGY_MARKETWATCH as
        /// ticks are.
        /// </summary>
        private void StgyProcess_OnMktDepRequest(MarketDepthRequest Req, Boolean status)
        {
            try
            {
                MarketDepthVO MktDepth = GetMarketDepthSnapshot(Req, status, Constants.TTModules.STRATEGY_SETTING);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod().ToString(), ex);
            }
        }
    }
}
