using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Windows.Controls.Ribbon;
using NSpring.Logging;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
		public void InitialStatusBarTexts(bool isAbrupt = false)
        {
            try
            {
                txtStatusBar1.Text = Messages.WELCOME_TITLE;
                txtStatusBar3.Text = Messages.FO_STATUS;
                txtStatusBar3.ToolTip = Messages.FO_STATUS_TOOLTIP;
                txtStatusBar4.Text = Messages.CUR_STATUS;
                txtStatusBar4.ToolTip = Messages.CUR_STATUS_TOOLTIP;

                // For auto or one-time logins the current trader text is kept. The tooltip is
                // reset on every call either way.
                if (!Constants.IsAutoLoggedIn && !Constants.IsOneTimeLogin)
                    txtStatusBar5.Text = Messages.TRADER;
                txtStatusBar5.ToolTip = Messages.TRADER;

                txtStatusBar7.Text = Messages.OFF_TIME;
                txtStatusBar8.Text = Messages.OFF_TIME_LTC;

                // Internet available: the exchange status changes only on an abrupt call;
                // otherwise the current status is left as it is. No internet but network flagged:
                // a one-time login shows disconnected, any other login shows connected. Neither
                // available: network failed.
                if (Utilities.Utilities.IsInternetConnectionAvailable())
                {
                    if (isAbrupt)
                    {
                        if (Constants.IsNetworkAvailable)
                            ModeDisplay(Messages.EXCHANGE_DISCONNECTED, Messages.EXCHANGE_DISCONNECTED_TOOLTIP, Constants.DisConnectRedCOLOR);
                        else
                            ModeDisplay(Messages.NETWORK_FAILED, Messages.NETWORK_FAILED_TOOLTIP, Constants.DisConnectRedCOLOR);
                    }
                }
                else if (Constants.IsNetworkAvailable)
                {
                    if (Constants.IsOneTimeLogin)
                        ModeDisplay(Messages.EXCHANGE_DISCONNECTED, Messages.EXCHANGE_DISCONNECTED_TOOLTIP, Constants.DisConnectRedCOLOR);
                    else
                        ModeDisplay(Messages.EXCHANGE_CONNECTED, Messages.EXCHANGE_CONNECTED, Constants.ConnectGreenCOLOR);
                }
                else
                {
                    ModeDisplay(Messages.NETWORK_FAILED, Messages.NETWORK_FAILED_TOOLTIP, Constants.DisConnectRedCOLOR);
                }

                // The welcome tooltip copies the final text of akt, so it must stay after every
                // assignment to akt.Text.
                txtStatusBar1.ToolTip = txtStatusBar1.Text;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// UpdateTimeExchangeWise()
        /// </summary>
        private void UpdateTimeExchangeWise()
        {
            try
            {
                // UpdateTime can be called from any thread, but the status bar text blocks belong
                // to the window's dispatcher. Off the UI thread the method queues itself and
                // returns. The queued call runs on the dispatcher thread, so it takes the else
                // branch and does not loop.
                if (Dispatcher.CheckAccess() != true)
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                       UpdateTimeExchangeWise();
                    }));
                }
                else
                {
                    txtStatusBar7.Text = Constants.ExchangeTime.ToString(Messages.DATE_TIME_FORMAT_UH_MM_SS);
                    txtStatusBar8.Text = Constants.ExchangeTime.ToString(Messages.DATE_TIME_FORMAT_U39H_MM_SS);
                    lbLoginDateTime.Text = Constants.ExchangeTime.ToString(Messages.DATE_TIME_FORMAT_UH_MM_SS);
                }
           
    }
            catch (Exception ex)
            {
                // Only the exception message is logged here, without the stack trace that the
                // other handlers in this file record.
                Logger.Logger.Error(ex.Message);
            }
        }
    }
}
