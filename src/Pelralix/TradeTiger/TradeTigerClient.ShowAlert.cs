/*
 * Adds to the partial TradeTigerClient class a private alert handler that routes any alert message
 * into the trace log at error severity. The handler keeps no state and opens no window, so an
 * alert raised through it reaches only whatever output the trace log writes to.
 */
using ActiproSoftware.Windows.Controls.Docking;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.AdvanceOptionChain;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Singleton class to manage data and to call services and connect to them for TradeTiger client
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        #region CashReport and FNO and DeRiReport

        #region DeRiReport in LiveMode

        #endregion

        #region DeRiReport in Simulation Mode

        #endregion

        #region CashReport in Livemode
        #endregion

        #region CashReport in SimulationMode

        #endregion

        #region FNO in LiveMode
        #endregion

        #region FNO in SimulationMode

        #endregion

        #endregion

        #region Initialize Entities

        #endregion

        #region Common Methods

        #region Position Square Off

        #endregion

        #region PuK pRiCe CHANGE
        #endregion

        /// <summary>
        /// Takes a sender-first argument pair, so it can match delegates of the (object, string)
        /// shape. The sender is never read, so every source of an alert is treated the same way and
        /// a null sender changes nothing. The message is passed on as given, with no check for null
        /// or empty text.
        /// </summary>
        private void ShowAlert(object sender, string message)
        {
            // Every alert is written at TraceLevel.Error whatever its content, so informational
            // and failure messages look alike in the log. Filtering by level cannot split them
            // apart, and anyone reading the log has to tell them apart from the message text
            // itself.
            TraceLog.Write(TraceLevel.Error, message);
        }

        #region MARKETWATCH separation

        #endregion

        #region FNOREPORT separation

        #endregion

        #region ORDER separation

        #endregion

        #region ORDERBRODCAST separation

        #endregion

        #endregion
    }
}
