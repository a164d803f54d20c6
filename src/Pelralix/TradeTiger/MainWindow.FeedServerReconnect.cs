namespace Pelralix.TradeTiger
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Windows.Threading;

    using Microsoft.Win32;


    using Microsoft.Windows.Controls.Ribbon;


    using System.Management;
    using System.Windows.Forms;


    #region NameSpace Pelralix
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.Indices;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.MFOrderReport;
    using Pelralix.TradeTiger.TS.Equity;
    #endregion

    using System.Net.Http;
    using Microsoft.Web.WebView2.WinForms;
    using Microsoft.Web.WebView2.Core;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.MarketWatch;
    using Newtonsoft.Json.Linq;
    using Pelralix.TradeTiger.MarketDepth;
    using System.IO.Packaging;
    using Pelralix.TradeTiger.Links;
    public partial class MainWindow
    {
    

        /// <summary>
        /// Decides the next feed-server step from CounterFSDisconnected. With IsReConnect false, or
        /// true without IsLDAvailable, up to maxReconnectAttempts counted retries are made before
        /// ServerUnavailable is shown. With IsLDAvailable and IsReConnect true, the counter moves
        /// through stages instead: below 2 it reselects a server, 2 calls GetFS(true), and 3 or
        /// more calls GetFS(false).
        /// </summary>
        public void ReconnectFeedServer(bool IsReConnect = false, bool IsCountAccountable = true)
        {
            int maxReconnectAttempts = 2;
            if (!IsReConnect)
            {

                Logger.Logger.LogInfo("Reconnect status, Feed socket: CounterFSDisconnected = " + CounterFSDisconnected.ToString());
                // With IsLDAvailable the limit drops to zero, so any counter above 0 skips the
                // direct retry and goes to server selection or ServerUnavailable.
                if (Constants.IsLDAvailable)
                    maxReconnectAttempts = 0;
                // The check is strictly greater, so with the default limit of 2 the counter values
                // 0, 1 and 2 each still retry. Counted retries can therefore run the counter up to
                // 3 before this branch is taken.
                if (CounterFSDisconnected > maxReconnectAttempts)
                {
                    if (Constants.IsLDAvailable && Constants.IsAutoServerSelection)
                        GetBestFeedServer();
                    else
                    {
                        Logger.Logger.LogInfo("Reconnect status, Feed socket: All servers are disconnected");
                        ServerConnectionFailed(false);
                    }
                }
                else
                {
                    Logger.Logger.LogInfo("Reconnect status, Feed socket: Connect to FS");
                    // A new connection is only started when PrimClient is false, and the counter
                    // is only raised in that case as well.
                    if (!TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                    {
                        // IsCountAccountable false retries without using up one of the counted
                        // attempts.
                        if (IsCountAccountable)
                            CounterFSDisconnected++;
                        TradeTigerClient.Reference.FeedServer.Initialize();
                    }

                }
            }

            else if (IsReConnect)
            {
                if (Constants.IsLDAvailable)
                {

                    // This path connects to PrimaryServer() only when Ignite accepts
                    // BestServer.PrimaryServer. Otherwise the counter escalates below.
                    if (ProxySettings.Reference.SetServerReconnect(Constants.BestServer.PrimaryServer))
                    {
                        if (!TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                        {
                            TradeTigerClient.Reference.FeedServer.Initialize();
                        }
                    }
                    else
                    {
                        try
                        {
                            // This check uses literal limits and not maxReconnectAttempts, which
                            // is zero here under IsLDAvailable. Counter 0 or 1 gives server
                            // reselection, 2 gives GetFS(true) and 3 or more gives GetFS(false).
                            if (CounterFSDisconnected < 2)
                            {
                                CounterFSDisconnected++;

                                if (Constants.IsLDAvailable && Constants.IsAutoServerSelection)
                                    GetBestFeedServer();
                                else
                                {
                                    Logger.Logger.LogInfo("Feed server is disconnected.");
                                    ServerConnectionFailed(false);
                                }
                            }
                            else
                            {
                                // After the third stage the counter is no longer raised, so every
                                // later failure repeats the GetFS(false) path.
                                if (CounterFSDisconnected < 3)
                                {
                                    CounterFSDisconnected++;
                                    UpdateMsgDesk(false);
                                    GetFS(true);

                                }
                                else
                                {
                                    UpdateMsgDesk(false);
                                    GetFS(false);
                                }
                                Logger.Logger.LogInfo("Disconnecting from Feed Server");

                                // The reloader is closed first and the downloader is shown
                                // afterwards, with the two QHUVUD texts and ServerDT.
                                TTFReLoader.ForceClose("Reloader");
                                ShowDownloader(QHUVUD.GWs(74296), QHUVUD.GWs(74323), Constants.ExchangeTime);
                                bool isCreate = CheckChildWindow(this, ExchangeWindows.CommodityDerivativeCash, true);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Logger.LogException(ex);
                        }
                    }
                }
                else
                {
                    // This is the same counted retry as the non-reconnect path, but here the limit
                    // stays at 2 because IsLDAvailable is false in this branch.
                    if (CounterFSDisconnected > maxReconnectAttempts)
                    {
                        Logger.Logger.LogInfo("Reconnect status, Feed socket: All servers are disconnected");
                        ServerConnectionFailed(false);
                    }
                    else
                    {
                        Logger.Logger.LogInfo("Reconnect status, Feed socket: Connect to FS");
                        if (!TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                        {
                            if (IsCountAccountable)
                                CounterFSDisconnected++;
                            TradeTigerClient.Reference.FeedServer.Initialize();
                        }
                    }
                }
            }
        }
}
}
