using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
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
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public void MWNewsNEventsSettings(object sender, EventArgs e)
        {
            UserSettings.GeneralHelper.CreateThemeFlag(this, MW_NewsandEvents);
            bool isFlagUpdated = UserSettings.GeneralHelper.UpdateThemeFlag(this, MW_NewsandEvents, true);
        }

        /// <summary>
        /// This Method decides whether to Reconnect or go for Auto Login Server Selection Method.
        /// </summary>
        public void ReconnectTradeServer(bool IsReConnect = false, bool IsCountAccountable = true)
        {
            // Outside a reconnect, a counter above zero means an earlier attempt has already
            // failed, so a server is chosen again instead of simply reconnecting.
            if (!IsReConnect)
            {
                Logger.Logger.WriteToLogInfo(Keys.TERMINALAUTOLOGGINGMESSAGE + CounterTSDisconnected);

                if (CounterTSDisconnected > 0)
                {
                    if (Global.Constants.IsLDAvailable && Global.Constants.IsAutoServerSelection)
                    {
                        SelectBestServer(this);
                    }
                    else
                    {
                        Logger.Logger.WriteToLogInfo(Keys.LDSERVERFAILMSG);
                        ReconnectClient(this, false);
                    }

                }
                else
                {
                    Logger.Logger.WriteToLogInfo(Keys.STAYLOGGEDINORDINARYMODE);

                    // The first attempt only reconnects the primary trade client if it is down.
                    // IsCountAccountable false lets a caller retry without spending an attempt.
                    if (!(TradeTigerClient.Reference.TradingServer.PrimSClient.Connected))
                    {
                        if (IsCountAccountable)
                        {
                            CounterTSDisconnected++;
                        }

                        TradeTigerClient.Reference.TradingServer.ConnectPrimary();
                    }
                }
            }
            else if (IsReConnect)
            {
                if (Global.Constants.IsLDAvailable)
                {
                    // When the live server is already the best server, only a dropped link is
                    // reconnected and the counter is left unchanged.
                    if (StayLoginHelper.IsBestServer(Global.Constants.BestServer.LiveServer))
                    {
                        if (!TradeTigerClient.Reference.TradingServer.PrimSClient.Connected)
                        {
                            ConnectClient(Global.Constants.TradeRequest.AutoLogin, BuildStaySignInRequest(false).ToString());
                        }
                    }
                    else
                    {
                        try
                        {
                            // Escalation by counter: 0 and 1 pick a server again and add one, 2
                            // opens the login window with automatic server selection and adds one,
                            // and 3 or more opens it with automatic selection turned off.
                            if (this.CounterTSDisconnected < 2)
                            {
                                this.CounterTSDisconnected++;

                                if (Global.Constants.IsLDAvailable && Global.Constants.IsAutoServerSelection)
                                {
                                    SelectBestServer(this);
                                }
                                else
                                {
                                    Logger.Logger.WriteToLogInfo(Keys.LDSERVERFAILRECONNECTMSG);
                                    ReconnectClient(this, false);
                                }
                            }
                            else
                            {
                                if (this.CounterTSDisconnected < 3)
                                {
                                    this.CounterTSDisconnected++;
                                    ShowConnectingStatus(false);
                                    SendLoginRequest(true);
                                }
                                else
                                {
                                    Logger.Logger.WriteToLogInfo(Keys.RECONNECTLIMITREACHEDMSG + CounterTSDisconnected);
                                    ShowConnectingStatus(false);
                                    SendLoginRequest(false);
                                }

                                // Both login-window branches end by logging, showing the
                                // disconnected balloon and updating the logged-status theme flag.
                                Logger.Logger.WriteToLogInfo(Keys.LOGINWINDOWREQUESTMSG);
                                System.Diagnostics.Trace.WriteLine("GetLDServerInfo_BackUPServerT専敷拭毎 from SelectBestServerHelper");
                                ShowBalloonMessage(Keys.TRADESERVERDISCONNECTEDTITLE, Keys.TRADESERVERDISCONNECTEDMSG, DateTime.Now);
                                bool isFlagUpdated = UserSettings.GeneralHelper.UpdateThemeFlag(this, Global.Constants.TerminalLoggedStatus, true);
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Logger.WriteToLogInfo(e.ToString());
                        }
                    }
                }
                else
                {
                    Logger.Logger.WriteToLogInfo(Keys.TERMINALAUTOLOGGINGMESSAGE + CounterTSDisconnected);
                    // Without the load distribution server, later attempts reconnect to the same
                    // client with no server selection.
                    if (CounterTSDisconnected > 0)
                    {
                        Logger.Logger.WriteToLogInfo(Keys.LDUNAVAILABLEMSG);
                        ReconnectClient(this, false);
                    }
                    else
                    {
                        Logger.Logger.WriteToLogInfo(Keys.LDUNAVAILABLEORDINARYMODE);

                        if (!(TradeTigerClient.Reference.TradingServer.PrimSClient.Connected))
                        {
                            if (IsCountAccountable)
                            {
                                CounterTSDisconnected++;
                            }

                            TradeTigerClient.Reference.TradingServer.ConnectPrimary();
                        }
                    }
                }
            }
        }
    }
}
