using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The MF tab's buttons (the ribbon attaches this handler to btnMutualFund01 ... btnMutualFund20 and one unnamed
        /// button, giving none of them a label, tag or page): each opens the MF report window, ToolWndMFReport ("MF
        /// Reports", under Constants.STR_Exe_MFOrderReport), whose control the client makes once
        /// (TradeTigerClient.InitializeMFOrderReport), and shows its order report, which asks the trading link for the
        /// orders (MFOrderReportControlRep.CreateOrderReportDataGrid); the control's report list picks the other reports.
        /// </summary>
        private void rbMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient client = TradeTigerClient.Reference;
                if (client.oMFOrderReportControl == null)
                    client.InitializeMFOrderReport();
                if (ToolWndMFReport == null)
                {
                    ToolWndMFReport = new ToolWindow { Key = Constants.STR_Exe_MFOrderReport, Title = "MF Reports", CanClose = true, Content = client.oMFOrderReportControl };
                    dockSiteMain.ToolWindows.Add(ToolWndMFReport);
                }
                ToolWndMFReport.Activate();
                client.oMFOrderReportControl.CreateOrderReportDataGrid(ReportData.MFOrder);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// A new MF watch for the MF report's schemes (TradeTigerClient.OMFOrderReportControl_OnAddInMarketWatch) under the
        /// caption, made and registered as the ribbon's blank MF watch is (MFBlankWindow_Click); the exchange is not read.
        /// </summary>
        internal MFMarketWatchControl AddtheMFMarketWatch(string caption, string exchange, bool show)
        {
            MFMarketWatchControl watch = ModuleCommunicationHelper.ShowOrCreateMFMarketWatchWithName(this, caption, caption, show);
            TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[caption] = watch;
            return watch;
        }
    }
}
