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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// To process option chain based on search option for entered Scrip.
        /// </summary>
        public void ProcessOptionChainRequestSmartSearch(Global.OptionChainInfo optInfo)
        {
            // Two paths: the new layout hands optInfo straight to PopulateNewOptionChain, while
            // the old layout resolves the scrip in the NF scrip master and raises a price alert on
            // the option chain instead. Any exception is logged and swallowed, so nothing reaches
            // the caller.
            try
            {
                if (DataManager.GetInstance().IsNewOptionChainLayout == true)
                {
                    PopulateNewOptionChain(this, optInfo);
                }

                else
                {
                    // The match needs all three of name, exchange and instrument to agree. Only
                    // optInfo.Scrip is trimmed, so any surrounding spaces on optInfo.Exchange or
                    // optInfo.Instrument make the lookup fail.
                    var scrip = (from pair in TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values
                                 where pair.Name == optInfo.Scrip.Trim() && pair.ExchangeType.ToString() == optInfo.Exchange && pair.InstType.ToString() == optInfo.Instrument
                                 select pair).FirstOrDefault();

                    // If nothing matches, the user sees the invalid scrip warning and no alert is
                    // created.
                    if (scrip == null)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(InformationManager.iObject.InfoMessage.InvalidScrip, Constants.STR_ERROR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return;
                    }
                    MarketWatchVO eachMarketWatch = null;
                    // A scrip already subscribed in a market watch already has live tick data, so
                    // its last traded price can be used as the spot price. Otherwise a detail tick
                    // is built below.
                    if (TTMainPageVM.GetInstance().MarketWatchScripSubscriptionList.Contains(scrip.ScripName))
                    {
                        // isSuccess is not checked. The null test on eachMarketWatch is the only
                        // guard.
                        bool isSuccess = TradeTigerClient.Reference.FeedServerExchanges.NFExchange.GetMarketWatchVO(scrip.ScripName, out eachMarketWatch);
                        if (eachMarketWatch != null)
                        {
                            float ltp = eachMarketWatch.TickData.LastTradedPrice;
                            // A last traded price of zero or less means no tick has arrived yet.
                            // The alert is skipped and an error is logged, because a zero spot
                            // price would centre the chain on nothing.
                            if (ltp > 0)
                            {
                                optInfo.SpotPrice = ltp;
                                PriceAlertHandler.Instance.CreateAlert(this, optInfo);
                            }
                            else
                            {
                                HelperManager.Instance().Error(InformationManager.iObject.ErrorMessage.TickValueZero + optInfo.Scrip);
                            }
                        }
                    }
                    else
                    {
                        // For an unsubscribed scrip, a detail broadcast tick is built for NFO and
                        // run through the normal tick pipeline. The alert is then keyed to the
                        // last focused option chain window, for example "OC" followed by that
                        // window's number.
                        Tick tickValue = new Tick(Constants.ExCode.NFO);
                        tickValue.Name = scrip.ScripName;
                        tickValue.BroadcastType = Constants.STR_DETAIL;
                        eachMarketWatch = new MarketWatchVO();
                        PageStatusHandler.NormalTickToMarketWatchProcessFunction(eachMarketWatch, tickValue);
                        string optName = Constants.STR_OC + Constants.LastFocusedOptionChainNumber;
                        PriceAlertHandler.Instance.CreateAlert(this, optName, tickValue, scrip.Name);
                        // The local view object only carried the tick through processing. It is
                        // not added to any dictionary here, unlike in ProcessEzyOptionRequest.
                        eachMarketWatch = null;
                    }
                }
            }
            catch (Exception ex)
            {
                HelperManager.Instance().Error(InformationManager.iObject.ErrorMessage.ERROR_SMART_SEARCH_NEW + HelperMethods.GetErrorMessage(ex));
            }
        }
    }
}
