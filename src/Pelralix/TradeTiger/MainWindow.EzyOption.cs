using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.SpanCalculator;
using System.Timers;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Chart;
using System.IO.Compression;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.BulkOrder;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.MarketDepth;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the smart search window for the first scrip-master entry whose name contains
        /// NIFTY. Because Contains is used, any scrip with NIFTY in its name can be picked,
        /// whichever one the dictionary enumerates first.
        /// </summary>
        public void ProcessEzyOptionRequest()
        {
            try
            {
                var scrip = (from pair in TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values
                             where pair.Name.Contains(Constants.NIFTY)
                             select pair.Name).FirstOrDefault();
                MarketWatchVO eachMarketWatch = null;
                // With no match, the window is still attached with a null tick so it opens empty,
                // and the error is logged with the user id.
                if (string.IsNullOrEmpty(scrip))
                {
                    HandleSmartSeacrhWindow(Constants.ATTACH_HANDLE_SMART_SEARCH, null);
                    HelperManager.Instance().Error(InformationManager.iObject.InformationMessage.UNABLE_TO_RECEIVE_SCRIP + ProcessEventHandler.GetInstance().GetLoginInformation().StrUserId);
                    return;
                }
                else if (TTMainPageVM.GetInstance().MarketWatchScripSubscriptionList.Contains(scrip))
                {
                    // Reuses the subscribed view's tick. If no view is returned, only an error is
                    // logged and the window is not attached.
                    bool isSuccess = TradeTigerClient.Reference.FeedServerExchanges.NFExchange.GetMarketWatchVO(scrip, out eachMarketWatch);
                    if (eachMarketWatch != null)
                    {
                        HandleSmartSeacrhWindow(Constants.ATTACH_HANDLE_SMART_SEARCH, eachMarketWatch.TickData);
                    }
                    else
                    {
                        HelperManager.Instance().Error(InformationManager.iObject.ErrorMessage.TickValueZero + ProcessEventHandler.GetInstance().GetLoginInformation().StrUserId);
                    }
                }
                else
                {
                    // For an unsubscribed scrip, a detail tick is built and run through the tick
                    // pipeline. It is registered in the NF view dictionary before the window is
                    // attached, so later lookups by name find it.
                    Tick tickValue = new Tick(Constants.ExCode.NFO);
                    tickValue.Name = scrip;
                    tickValue.BroadcastType = Constants.STR_DETAIL;
                    // AlertValue is taken from ScripSymbol after Name is set, so it depends on the
                    // Tick class deriving ScripSymbol from Name.
                    tickValue.AlertValue = tickValue.ScripSymbol.Trim();
                    eachMarketWatch = new MarketWatchVO();
                    PageStatusHandler.NormalTickToMarketWatchProcessFunction(eachMarketWatch, tickValue);
                    TradeTigerClient.Reference.FeedServerExchanges.NFExchange.AddToMarketWatchVODictionary(tickValue.Name, eachMarketWatch);
                    HandleSmartSeacrhWindow(Constants.ATTACH_HANDLE_SMART_SEARCH, tickValue);
                    eachMarketWatch = null;
                }
            }
            catch (Exception ex)
            {
                HelperManager.Instance().Error(HelperMethods.GetErrorMessage(ex));
            }
        }

        private void mnuIgniteBuy_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                // The Ignite pair are the only handlers that pass true as the last argument. They
                // use the BIGTRADE advanced type with the MIS product.
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_IgniteON, Global.AdvOrderType.BIGTRADE, Global.ProductType.MIS, true);
            }
        }

        private void mnuIgniteSell_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewOrderControl == true)
            {
                LaunchOrderWindow(this, "", "", false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_IgniteON, Global.AdvOrderType.BIGTRADE, Global.ProductType.MIS, true);
            }
        }
    }
}
