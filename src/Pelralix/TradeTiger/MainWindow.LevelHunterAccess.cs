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
        private void rbadvToolsLevelHunter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As written, the restriction window opens when level hunter is granted and
                // alert-to-trade is absent or false. Every other combination shows the generic
                // advanced-tools notice.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_LEVEL_HUNTER) && UserInfo.DicModule[Constants.eAccessModule.TOOL_LEVEL_HUNTER]
                    && (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_ALERT_TO_TRADE) || !UserInfo.DicModule[Constants.eAccessModule.TOOL_ALERT_TO_TRADE]))
                {
                    Utilities.ShowRestrictionWindow(this, Messages.ALERT_TO_TRADE, Constants.eAccessModule.TOOL_ALERT_TO_TRADE, "");
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void StartAutoDownloading(eDownloadFileListType eType)
        {
            try
            {
                if (eType == eDownloadFileListType.MasterDownload)
                {
                    // Background priority runs after all pending normal-priority UI work, so the
                    // window is created once the dispatcher is otherwise idle. Only MasterDownload
                    // does anything; other list types are ignored.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(() =>
                    {
                        ToolsDownloader downloaderWindow = new ToolsDownloader();
                    }));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }
    }
}
