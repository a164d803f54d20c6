using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Runtime.Versioning;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Pelralix.TradeTiger.TS.Equity;
using A;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the share obligation report panel under toolWndKey, or reuses the open one with
        /// that key. The other cash report methods below follow the same steps for their own view
        /// and title.
        /// </summary>
        public void CreatecashShareObjToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndShareObligationReport = new ToolWindow();

                    ToolWndShareObligationReport.KeyUp += ToolWindow_KeyUp;
                    ToolWndShareObligationReport.CanBecomeDocument = true;
                    ToolWndShareObligationReport.CanClose = true;
                    ToolWndShareObligationReport.AllowHide = true;
                    ToolWndShareObligationReport.AllowFloat = true;
                    ToolWndShareObligationReport.AllowDock = true;
                    ToolWndShareObligationReport.CanPin = true;
                    ToolWndShareObligationReport.CanAutoHide = true;
                    ToolWndShareObligationReport.AllowMaximize = true;
                    ToolWndShareObligationReport.AllowMinimize = true;
                    ToolWndShareObligationReport.Key = toolWndKey;
                    ToolWndShareObligationReport.Tag = toolWndKey;
                    ToolWndShareObligationReport.ConsistentDimensionToken = 0;
                    // The panel is added to the host's collection before content is set and before
                    // it is floated, so floating acts on a registered window.
                    dockSiteMain.ToolWindows.Add(ToolWndShareObligationReport);
                    // The shared report view gets the key before it becomes the panel's content,
                    // so it knows which panel hosts it.
                    CHU.A().cashShareObligationRptWindow.ToolKey = toolWndKey;
                    ToolWndShareObligationReport.Content = CHU.A().cashShareObligationRptWindow;
                    // Floats the new panel at 980 x 415, offset from the primary screen's centre.
                    // On a 1920 x 1080 screen the top-left corner lands at (960 - 450, 540 - 207)
                    // = (510, 333). The vertical offset is about half the height; the horizontal
                    // offset is 40 less than half the width.
                    ToolWndShareObligationReport.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    // On reuse the existing panel is looked up by key and handed the same shared
                    // report view again, so only one instance of the view is ever shown.
                    ToolWndShareObligationReport = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndShareObligationReport.Content = CHU.A().cashShareObligationRptWindow;
                }
                // Shown on both paths, so a hidden or auto-hidden panel is brought back into view
                // as well as a new one.
                ToolWndShareObligationReport.ShowToolWindow();

                // The title is set only when empty, so a title already on a reused or restored
                // panel is kept.
                if (string.IsNullOrEmpty(ToolWndShareObligationReport.Title))
                {
                    ToolWndShareObligationReport.Title = Pelralix.TradeTiger.Global.Constants.StockView_ShareObligationRptModule;
                }
                // The report is reloaded every time the method runs, whether the panel was new or
                // reused.
                CHU.A().cashShareObligationRptWindow.LoadReport();
                // Usage is logged on every open, including reuse. An empty layoutName is logged as
                // given.
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers never see an exception from
                // opening this panel.
                GeneralEvents.Reference.LogException("CreateShareObligationToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_ShareObligationRptModule, ex);
            }
        }

        /// <summary>
        /// Same open-or-reuse steps as the share obligation panel, for the intraday limit report.
        /// </summary>
        public void CreatecashIntradayLmtToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndIntradayLmtReport = new ToolWindow();

                    ToolWndIntradayLmtReport.KeyUp += ToolWindow_KeyUp;
                    ToolWndIntradayLmtReport.CanBecomeDocument = true;
                    ToolWndIntradayLmtReport.CanClose = true;
                    ToolWndIntradayLmtReport.AllowHide = true;
                    ToolWndIntradayLmtReport.AllowFloat = true;
                    ToolWndIntradayLmtReport.AllowDock = true;
                    ToolWndIntradayLmtReport.CanPin = true;
                    ToolWndIntradayLmtReport.CanAutoHide = true;
                    ToolWndIntradayLmtReport.AllowMaximize = true;
                    ToolWndIntradayLmtReport.AllowMinimize = true;
                    ToolWndIntradayLmtReport.Key = toolWndKey;
                    ToolWndIntradayLmtReport.Tag = toolWndKey;
                    ToolWndIntradayLmtReport.ConsistentDimensionToken = 0;
                    dockSiteMain.ToolWindows.Add(ToolWndIntradayLmtReport);
                    CHU.A().CashIntradayLmtRptWindow.ToolKey = toolWndKey;
                    ToolWndIntradayLmtReport.Content = CHU.A().CashIntradayLmtRptWindow;
                    ToolWndIntradayLmtReport.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    ToolWndIntradayLmtReport = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndIntradayLmtReport.Content = CHU.A().CashIntradayLmtRptWindow;
                }
                ToolWndIntradayLmtReport.ShowToolWindow();

                if (string.IsNullOrEmpty(ToolWndIntradayLmtReport.Title))
                {
                    ToolWndIntradayLmtReport.Title = Pelralix.TradeTiger.Global.Constants.StockView_IntradayLmtRptModule;
                }
                CHU.A().CashIntradayLmtRptWindow.LoadReport();
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateIntradayLmtToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_IntradayLmtRptModule, ex);
            }
        }

        /// <summary>
        /// Same open-or-reuse steps, for the SR details report.
        /// </summary>
        public void CreatecashSRDetailsToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndSRDetailsReport = new ToolWindow();

                    ToolWndSRDetailsReport.KeyUp += ToolWindow_KeyUp;
                    ToolWndSRDetailsReport.CanBecomeDocument = true;
                    ToolWndSRDetailsReport.CanClose = true;
                    ToolWndSRDetailsReport.AllowHide = true;
                    ToolWndSRDetailsReport.AllowFloat = true;
                    ToolWndSRDetailsReport.AllowDock = true;
                    ToolWndSRDetailsReport.CanPin = true;
                    ToolWndSRDetailsReport.CanAutoHide = true;
                    ToolWndSRDetailsReport.AllowMaximize = true;
                    ToolWndSRDetailsReport.AllowMinimize = true;
                    ToolWndSRDetailsReport.Key = toolWndKey;
                    ToolWndSRDetailsReport.Tag = toolWndKey;
                    ToolWndSRDetailsReport.ConsistentDimensionToken = 0;
                    dockSiteMain.ToolWindows.Add(ToolWndSRDetailsReport);
                    CHU.A().CashSRDetailsRptWindow.ToolKey = toolWndKey;
                    ToolWndSRDetailsReport.Content = CHU.A().CashSRDetailsRptWindow;
                    ToolWndSRDetailsReport.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    ToolWndSRDetailsReport = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndSRDetailsReport.Content = CHU.A().CashSRDetailsRptWindow;
                }
                ToolWndSRDetailsReport.ShowToolWindow();

                if (string.IsNullOrEmpty(ToolWndSRDetailsReport.Title))
                {
                    ToolWndSRDetailsReport.Title = Pelralix.TradeTiger.Global.Constants.StockView_SRDetailsRptModule;
                }
                CHU.A().CashSRDetailsRptWindow.LoadReport();
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateSRDetailsToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_SRDetailsRptModule, ex);
            }
        }

        /// <summary>
        /// Same open-or-reuse steps, for the DP details report.
        /// </summary>
        public void CreatecashDPDetailsToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndDPDetailsRepoert = new ToolWindow();

                    ToolWndDPDetailsRepoert.KeyUp += ToolWindow_KeyUp;
                    ToolWndDPDetailsRepoert.CanBecomeDocument = true;
                    ToolWndDPDetailsRepoert.CanClose = true;
                    ToolWndDPDetailsRepoert.AllowHide = true;
                    ToolWndDPDetailsRepoert.AllowFloat = true;
                    ToolWndDPDetailsRepoert.AllowDock = true;
                    ToolWndDPDetailsRepoert.CanPin = true;
                    ToolWndDPDetailsRepoert.CanAutoHide = true;
                    ToolWndDPDetailsRepoert.AllowMaximize = true;
                    ToolWndDPDetailsRepoert.AllowMinimize = true;
                    ToolWndDPDetailsRepoert.Key = toolWndKey;
                    ToolWndDPDetailsRepoert.Tag = toolWndKey;
                    ToolWndDPDetailsRepoert.ConsistentDimensionToken = 0;
                    dockSiteMain.ToolWindows.Add(ToolWndDPDetailsRepoert);
                    CHU.A().CashDPDetailsRptWindow.ToolKey = toolWndKey;
                    ToolWndDPDetailsRepoert.Content = CHU.A().CashDPDetailsRptWindow;
                    ToolWndDPDetailsRepoert.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    ToolWndDPDetailsRepoert = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndDPDetailsRepoert.Content = CHU.A().CashDPDetailsRptWindow;
                }
                ToolWndDPDetailsRepoert.ShowToolWindow();

                if (string.IsNullOrEmpty(ToolWndDPDetailsRepoert.Title))
                {
                    ToolWndDPDetailsRepoert.Title = Pelralix.TradeTiger.Global.Constants.StockView_DPDetailsRptModule;
                }
                CHU.A().CashDPDetailsRptWindow.LoadReport();
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateDPDetailsToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_DPDetailsRptModule, ex);
            }
        }

        /// <summary>
        /// Same open-or-reuse steps, for the EMF details report.
        /// </summary>
        public void CreatecashEMFDetailsToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndEMFDetailsReport = new ToolWindow();

                    ToolWndEMFDetailsReport.KeyUp += ToolWindow_KeyUp;
                    ToolWndEMFDetailsReport.CanBecomeDocument = true;
                    ToolWndEMFDetailsReport.CanClose = true;
                    ToolWndEMFDetailsReport.AllowHide = true;
                    ToolWndEMFDetailsReport.AllowFloat = true;
                    ToolWndEMFDetailsReport.AllowDock = true;
                    ToolWndEMFDetailsReport.CanPin = true;
                    ToolWndEMFDetailsReport.CanAutoHide = true;
                    ToolWndEMFDetailsReport.AllowMaximize = true;
                    ToolWndEMFDetailsReport.AllowMinimize = true;
                    ToolWndEMFDetailsReport.Key = toolWndKey;
                    ToolWndEMFDetailsReport.Tag = toolWndKey;
                    ToolWndEMFDetailsReport.ConsistentDimensionToken = 0;
                    dockSiteMain.ToolWindows.Add(ToolWndEMFDetailsReport);
                    CHU.A().CashEMFDetailsRptWindow.ToolKey = toolWndKey;
                    ToolWndEMFDetailsReport.Content = CHU.A().CashEMFDetailsRptWindow;
                    ToolWndEMFDetailsReport.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    ToolWndEMFDetailsReport = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndEMFDetailsReport.Content = CHU.A().CashEMFDetailsRptWindow;
                }
                ToolWndEMFDetailsReport.ShowToolWindow();

                if (string.IsNullOrEmpty(ToolWndEMFDetailsReport.Title))
                {
                    ToolWndEMFDetailsReport.Title = Pelralix.TradeTiger.Global.Constants.StockView_EMFDetailsRptModule;
                }
                CHU.A().CashEMFDetailsRptWindow.LoadReport();
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateEMFDetailsToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_EMFDetailsRptModule, ex);
            }
        }

        /// <summary>
        /// Same open-or-reuse steps, for the EMF to DP details report.
        /// </summary>
        public void CreatecashEMFToDPDetailsToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    ToolWndEMFToDPDetailsReport = new ToolWindow();

                    ToolWndEMFToDPDetailsReport.KeyUp += ToolWindow_KeyUp;
                    ToolWndEMFToDPDetailsReport.CanBecomeDocument = true;
                    ToolWndEMFToDPDetailsReport.CanClose = true;
                    ToolWndEMFToDPDetailsReport.AllowHide = true;
                    ToolWndEMFToDPDetailsReport.AllowFloat = true;
                    ToolWndEMFToDPDetailsReport.AllowDock = true;
                    ToolWndEMFToDPDetailsReport.CanPin = true;
                    ToolWndEMFToDPDetailsReport.CanAutoHide = true;
                    ToolWndEMFToDPDetailsReport.AllowMaximize = true;
                    ToolWndEMFToDPDetailsReport.AllowMinimize = true;
                    ToolWndEMFToDPDetailsReport.Key = toolWndKey;
                    ToolWndEMFToDPDetailsReport.Tag = toolWndKey;
                    ToolWndEMFToDPDetailsReport.ConsistentDimensionToken = 0;
                    dockSiteMain.ToolWindows.Add(ToolWndEMFToDPDetailsReport);
                    CHU.A().CashEMFToDPDetailsRptWindow.ToolKey = toolWndKey;
                    ToolWndEMFToDPDetailsReport.Content = CHU.A().CashEMFToDPDetailsRptWindow;
                    ToolWndEMFToDPDetailsReport.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 450, (SystemParameters.PrimaryScreenHeight / 2) - 207), new Size(980, 415));
                }
                else
                {
                    ToolWndEMFToDPDetailsReport = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    ToolWndEMFToDPDetailsReport.Content = CHU.A().CashEMFToDPDetailsRptWindow;
                }
                ToolWndEMFToDPDetailsReport.ShowToolWindow();

                if (string.IsNullOrEmpty(ToolWndEMFToDPDetailsReport.Title))
                {
                    ToolWndEMFToDPDetailsReport.Title = Pelralix.TradeTiger.Global.Constants.StockView_EMFToDPDetailsRptModule;
                }
                CHU.A().CashEMFToDPDetailsRptWindow.LoadReport();
                var toolWndShareObligationReportData = new UATReportOpen();
                toolWndShareObligationReportData.LayoutName = layoutName;
                UATLogger.Log(toolWndShareObligationReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CreateEMFToDPDetailsToolwindow Func exception reportName======>" + Pelralix.TradeTiger.Global.Constants.StockView_EMFToDPDetailsRptModule, ex);
            }
        }

        public void CreateCurrFundamentalWatchToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                // The view is created on first use, so its DataContext can be set below.
                if (CHU.A().UCCurrFundWatch == null)
                {
                    CHU.A().KG();
                }
                // The DataContext is reassigned on every call, so a reused view also picks up the
                // current ResearchTab.
                CHU.A().UCCurrFundWatch.DataContext = ResearchTab;

                if (dockSiteMain.ToolWindows.IsToolWindowOpen(toolWndKey) == false)
                {
                    kl = new ToolWindow();

                    kl.KeyUp += ToolWindow_KeyUp;
                    kl.Content = CHU.A().UCCurrFundWatch;
                    kl.CanClose = true;
                    kl.AllowHide = true;
                    kl.AllowFloat = true;
                    kl.AllowDock = true;
                    // Maximize and auto-hide are turned off for this panel, unlike the cash report
                    // panels.
                    kl.AllowMaximize = false;
                    kl.CanAutoHide = false;
                    kl.CanPin = true;
                    kl.AllowMinimize = true;
                    kl.Key = toolWndKey;
                    kl.Tag = toolWndKey;
                    kl.ConsistentDimensionToken = 0;
                    kl.Title = Constants.MNU_CurrencyFundamentalWatch;
                    dockSiteMain.ToolWindows.Add(kl);
                    // The panel is docked into tabbedMdiContainer as content rather than floated.
                    kl.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    kl = dockSiteMain.ToolWindows.FindToolWindow(toolWndKey);
                    // On reuse the title and content are reapplied, so a restored panel shows the
                    // same title and view as a new one.
                    kl.Title = Constants.MNU_CurrencyFundamentalWatch;
                    kl.Content = CHU.A().UCCurrFundWatch;
                }
                // Usage is logged with report type CurrencyFundamentalWatch on both the new and
                // the reuse path.
                Pelralix.TradeTiger.Global.UAT.UATResearch_Open data = new Pelralix.TradeTiger.Global.UAT.UATResearch_Open(0);
                data.LayoutName = layoutName;
                data.ReportType = TTModules.CurrencyFundamentalWatch;
                UATLogger.Log(data);
            }
            catch (Exception c)
            {
                GeneralEvents.Reference.LogException("frm_FATradeAlert/CurrData/GetOverAllSettlementRPTData", c);
            }
        }
    }
}
