using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel;
using WinForms = System.Windows.Forms;
using System.Security.Principal;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void mnuPriceAlert_Click(MarketWatchItem mktItem)
        {
            try
            {
                MarketWatchVO _tick = null;
                string strExCode = string.Empty;
                string strExType = mktItem.Exchange;

                // Each exchange string maps to its own exchange object for the subscription
                // lookup. An unknown exchange leaves _tick null, which falls through to the
                // SendScrip request below.
                switch (strExType)
                {
                    case "NSE":
                        FeedServerExchanges.NCExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "NFO":
                        FeedServerExchanges.NFExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "BSE":
                        FeedServerExchanges.BCExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "BFO":
                        FeedServerExchanges.BFExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "MCX":
                        FeedServerExchanges.MXExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "NCX":
                        FeedServerExchanges.NXExchange.GetSymbol(mktItem.Token, out _tick);
                        break;
                    case "CDS":
                        FeedServerExchanges.RNExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    case "BCD":
                        FeedServerExchanges.RMExchange.GetSymbol(mktItem.Token, out _tick);
                        break;

                    default:
                        break;
                }

                // A subscribed tick supplies the last traded price. Without a tick, the scrip is
                // requested with the Price_Alert code and strExCode stays empty, so the alert
                // window gets an empty price.
                if (_tick != null)
                {
                    float todayPrice = Convert.ToSingle(_tick.Tick.LTP);
                    strExCode = todayPrice.ToString();
                    // float.ToString never returns an empty string, so this request only runs if
                    // that changes. The returned tick is not used; the price shown comes from the
                    // subscribed tick alone.
                    if (strExCode.Trim().Length == 0)
                    {
                        Tick streamLtp = GraphHeadRequest(mktItem.Exchange, mktItem.Token, Constants.RequestTranCode.Price_Alert);
                    }
                }
                else
                {
                    Tick streamLtp = GraphHeadRequest(mktItem.Exchange, mktItem.Token, Constants.RequestTranCode.Price_Alert);
                }

                // The docking window is opened before scrip and price are set, so
                // PriceAlertControl exists when AddScrip and SetPrice run.
                MainWindow.Reference.CreatePriceAlertToolWindow(Constants.STR_Exe_PriceAlert, null, false);
                bool isExists = GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.STR_Exe_PriceAlert, true);
                PriceAlertWindow.SetScrip(mktItem.Exchange, mktItem.Token, mktItem.Symbol);
                PriceAlertWindow.SetPrice(strExCode);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }
    }
}
