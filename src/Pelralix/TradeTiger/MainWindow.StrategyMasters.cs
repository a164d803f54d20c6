using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using System.Windows.Ink;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using System.Data.SqlClient;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;



namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Replaces existing strategy masters in the collection and re-adds each one to the
        /// monitor. A failure on one item is logged and the loop moves on to the rest. Ids not yet
        /// in the collection are still added to the monitor.
        /// </summary>
        private void SaveStrategyMasters(List<CStrategyMaster> strategyMasters)
        {
            foreach (CStrategyMaster strategyMaster in strategyMasters)
            {
                try
                {
                    if (StrategyCollection.GetInstance().kStgyidvStrategyMaster.ContainsKey(strategyMaster.StgyMasterId))
                    {
                        StrategyCollection.GetInstance().kStgyidvStrategyMaster[strategyMaster.StgyMasterId] = strategyMaster;
                        StrategyCollection.GetInstance().UpdateStrategyMaster(strategyMaster);
                    }
                    // Unlike the other two update methods, this one removes the master through
                    // RemoveStrategyMaster instead of RemoveStrategy before re-adding it.
                    StrategyMonitorCollection.GetInstance().RemoveStrategyMaster(strategyMaster.StgyMasterId);
                    StrategyMonitorCollection.GetInstance().AddStrategyMaster(strategyMaster);
                }
                catch (Exception ex)
                {
                    _log.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        private void UpdateStrategyMaster(CStrategyMaster strategyMaster)
        {
            try
            {
                if (StrategyCollection.GetInstance().kStgyidvStrategyMaster.ContainsKey(strategyMaster.StgyMasterId))
                {
                    StrategyCollection.GetInstance().kStgyidvStrategyMaster[strategyMaster.StgyMasterId] = strategyMaster;
                    StrategyCollection.GetInstance().UpdateStrategyMaster(strategyMaster);
                }
                // The entry is removed before it is re-added, so the monitor keeps a single entry
                // per id rather than a duplicate.
                StrategyMonitorCollection.GetInstance().RemoveStrategy(strategyMaster.StgyMasterId);
                StrategyMonitorCollection.GetInstance().AddStrategyMaster(strategyMaster);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Does the same as UpdateStrategyMaster for each item. A failure on one master does not
        /// stop the others.
        /// </summary>
        private void UpdateStrategyMasters(List<CStrategyMaster> strategyMasters)
        {
            foreach (CStrategyMaster strategyMaster in strategyMasters)
            {
                try
                {
                    if (StrategyCollection.GetInstance().kStgyidvStrategyMaster.ContainsKey(strategyMaster.StgyMasterId))
                    {
                        StrategyCollection.GetInstance().kStgyidvStrategyMaster[strategyMaster.StgyMasterId] = strategyMaster;
                        StrategyCollection.GetInstance().UpdateStrategyMaster(strategyMaster);
                    }
                    StrategyMonitorCollection.GetInstance().RemoveStrategy(strategyMaster.StgyMasterId);
                    StrategyMonitorCollection.GetInstance().AddStrategyMaster(strategyMaster);
                }
                catch (Exception ex)
                {
                    _log.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public void CreateBlankAdvanceOptionChainWindow()
        {
            try
            {
                // The caption is built from the current index before the overload below increments
                // it. Caption and key therefore share the same number.
                string key = null;
                key = Constants.kAdvOptionChainWindow + AdvOptionChainIndex;
                AdvanceOptionChainControl advOptionControl = CreateBlankAdvanceOptionChainWindow(key, true);
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }

}
