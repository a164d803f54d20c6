/*
 * Opens report tool windows in the main dock site, or brings an already open one forward, and
 * tells Client that a report was opened. Each report method first asks dockSiteMain whether a
 * document with the given key is open. If none is, it builds a new ToolWindow, registers the key,
 * sets its docking abilities, adds it to the dock site and places it near the screen centre. If
 * one is, it fetches that window. Both paths then select the tab, turn floating on, fill in a
 * default title when none is set, mark the document tab and pass a UATReportOpen carrying the
 * layout name to Client.WindowOpeningReport. The details method instead builds a
 * CashOrderRptDetails view from one data row and staggers new windows through the shared
 * Constants.DetailsWndLastLocation.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.ServiceModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TraderLibrary;
using ActiproSoftware.Windows.Controls.Docking;
using System.Data;
using System.ServiceModel.Dispatcher;
using System.Windows.Input.StylusPlugIns;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Media.Media3D;
using System.Windows.Markup;
using System.Security.Claims;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Contexts;
using System.ComponentModel.Design;
// ReSharper disable ExtractCommonBranchingCode

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shows the ULWise report window under toolWndKey, creating it the first time it is asked
        /// for. The result is kept in ToolWndULWiseReport, which is reassigned on every call.
        /// layoutName defaults to empty and goes unchanged into the UATReportOpen request at the
        /// end, on both the create path and the reuse path.
        /// </summary>
        public void CreateULMarginReportToolWindow(string toolWndKey, string layoutName = "")
        {
            // Any exception from the steps below is logged with its stack trace and message and is
            // not rethrown. The caller therefore always returns normally, even if
            // ToolWndULWiseReport was only partly set up when the failure happened.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndULWiseReport = new ToolWindow();
                    // The handler is attached only when the window is created, so opening the same
                    // report again does not subscribe it a second time.
                    ToolWndULWiseReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // The key is registered against the ULWiseRptWindow reference only on first
                    // creation; the reuse path does not register it again.
                    Constants.SetToolWindowKey(TradeTigerClient.Reference.ULWiseRptWindow, toolWndKey);
                    
                    UIHelper.SetToolTipLabel(ToolWndULWiseReport, TradeTigerClient.Reference.ULWiseRptWindow);
                    // Floating stays off through setup and tab selection on both paths; it is
                    // switched on only after SelectTabByKey further down.
                    ToolWndULWiseReport.CanFloat = false;
                    ToolWndULWiseReport.CanDrag = true;
                    ToolWndULWiseReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndULWiseReport, true);
                    ToolWndULWiseReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndULWiseReport, true);
                    UIHelper.SetCanAutoHide(ToolWndULWiseReport, true);
                    ToolWndULWiseReport.CanAttach = true;
                    ToolWndULWiseReport.CanBecomeDocument = true;
                    // The image key and Name both take toolWndKey, the same key that
                    // IsDocumentOpen and DockSite.GetToolWindow are given on later calls.
                    UIHelper.SetImageKey(ToolWndULWiseReport, toolWndKey);
                    ToolWndULWiseReport.Name = toolWndKey;
                    // After tab ID 0 is set, the window is added to dockSiteMain and placed at 987
                    // by 550, with its top-left corner 450 left of and 207 above the centre
                    // reported by ApiData. For a width of 1920 and a height of 1080 this gives the
                    // point (510, 333).
                    UIHelper.SetToolWindowTabID(ToolWndULWiseReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndULWiseReport);

                   //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndULWiseReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 550));
                   

                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndULWiseReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // On the reuse path the window keeps its current position and size. Only
                    // floating is turned off and the tooltip label set again before the shared
                    // steps below.
                    ToolWndULWiseReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndULWiseReport, TradeTigerClient.Reference.ULWiseRptWindow);
                }

                // Runs on both paths, so calling the method for a report that is already open
                // brings its tab forward instead of creating a second window.
                UIHelper.SelectTabByKey(ToolWndULWiseReport);
                ToolWndULWiseReport.CanFloat = true;
                // A default title is written only when the window has none, so a title the window
                // already carries survives repeated calls.
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndULWiseReport)))
                {
                    ToolWndULWiseReport.Title = "ul.Common.ULWiseRpt";
                }

                // The document tab is chosen through the ULWiseRptWindow reference, not through
                // the window object itself.
                UIHelper.SetDocumentTab(TradeTigerClient.Reference.ULWiseRptWindow);

                // A new UATReportOpen is sent on every call, including when the window was already
                // open, so each reactivation also reaches Client.WindowOpeningReport with the
                // given layoutName.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);
               

            }
            catch (Exception ex)
            {
                // Logging is the only error handling; the message names this method so the entry
                // can be traced in the log.
                Logger.Logger.Instance.ErrorLog("Error in open CreateULMarginReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Follows the same create-or-reuse sequence and the same 987 by 550 placement as the
        /// ULWise opener, for the currencyLimitstmt report held in ToolWndcurrencyLimitstmtReport.
        /// </summary>
        public void CreateCurrLimitStmtReportToolWindow(string toolWndKey, string layoutName = "")
        {
            // Failures are logged and swallowed, so the caller cannot tell whether the window
            // opened.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndcurrencyLimitstmtReport = new ToolWindow();
                    // Subscribed only on creation, so repeated calls do not stack handlers.
                    ToolWndcurrencyLimitstmtReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // The key is tied to the currencyLimitstmtRptWindow reference once, before the
                    // window joins the dock site.
                    Constants.SetToolWindowKey(TradeTigerClient.Reference.currencyLimitstmtRptWindow, toolWndKey);

                    UIHelper.SetToolTipLabel(ToolWndcurrencyLimitstmtReport, TradeTigerClient.Reference.currencyLimitstmtRptWindow);
                    ToolWndcurrencyLimitstmtReport.CanFloat = false;
                    ToolWndcurrencyLimitstmtReport.CanDrag = true;
                    ToolWndcurrencyLimitstmtReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndcurrencyLimitstmtReport, true);
                    ToolWndcurrencyLimitstmtReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndcurrencyLimitstmtReport, true);
                    UIHelper.SetCanAutoHide(ToolWndcurrencyLimitstmtReport, true);
                    ToolWndcurrencyLimitstmtReport.CanAttach = true;
                    ToolWndcurrencyLimitstmtReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndcurrencyLimitstmtReport, toolWndKey);
                    ToolWndcurrencyLimitstmtReport.Name = toolWndKey;
                    // Tab ID 0 is set before the window is added and centred with the same offsets
                    // of 450 and 207 used by the other report windows.
                    UIHelper.SetToolWindowTabID(ToolWndcurrencyLimitstmtReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndcurrencyLimitstmtReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndcurrencyLimitstmtReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 550));
                     
                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndcurrencyLimitstmtReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // An already open window is reused as it stands, keeping the place and size
                    // the user left it at.
                    ToolWndcurrencyLimitstmtReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndcurrencyLimitstmtReport, TradeTigerClient.Reference.currencyLimitstmtRptWindow);
                }

                UIHelper.SelectTabByKey(ToolWndcurrencyLimitstmtReport);
                // Floating is enabled only now, after the tab has been selected.
                ToolWndcurrencyLimitstmtReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndcurrencyLimitstmtReport)))
                {
                    // Applied only when no title is present.
                    ToolWndcurrencyLimitstmtReport.Title = "currencyLimitstmt.Common.RepClimitstmt";
                }

                // Uses SetDocumentTab, like the ULWise, commodity, exercise and position reports;
                // the two cash reports below use SetDocumentTabReport.
                UIHelper.SetDocumentTab(TradeTigerClient.Reference.currencyLimitstmtRptWindow);

                // Sent on both paths, so reopening an open window also notifies Client.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreateCurrLimitStmtReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Opens or reactivates the CommLimit report window held in ToolWndCommLimitReport, using
        /// the same steps and layout as the limit statement opener above.
        /// </summary>
        public void CreateCommLimitStmtReportToolWindow(string toolWndKey, string layoutName = "")
        {
            // Errors are logged with stack trace and message and then dropped.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndCommLimitReport = new ToolWindow();
                    // Attached once per created window, never on reuse.
                    ToolWndCommLimitReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // The CommLimitRptWindow reference receives toolWndKey only when the window is
                    // new.
                    Constants.SetToolWindowKey(TradeTigerClient.Reference.CommLimitRptWindow, toolWndKey);

                    UIHelper.SetToolTipLabel(ToolWndCommLimitReport, TradeTigerClient.Reference.CommLimitRptWindow);
                    ToolWndCommLimitReport.CanFloat = false;
                    ToolWndCommLimitReport.CanDrag = true;
                    ToolWndCommLimitReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndCommLimitReport, true);
                    ToolWndCommLimitReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndCommLimitReport, true);
                    UIHelper.SetCanAutoHide(ToolWndCommLimitReport, true);
                    ToolWndCommLimitReport.CanAttach = true;
                    ToolWndCommLimitReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndCommLimitReport, toolWndKey);
                    ToolWndCommLimitReport.Name = toolWndKey;
                    // Tab ID 0 is set before the window is added to dockSiteMain and placed at 987
                    // by 550 around the screen centre.
                    UIHelper.SetToolWindowTabID(ToolWndCommLimitReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndCommLimitReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndCommLimitReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 550));
                     
                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndCommLimitReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // The reused window is neither moved nor resized.
                    ToolWndCommLimitReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndCommLimitReport, TradeTigerClient.Reference.CommLimitRptWindow);
                }

                UIHelper.SelectTabByKey(ToolWndCommLimitReport);
                // Floating is turned on only after selection, on both paths.
                ToolWndCommLimitReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndCommLimitReport)))
                {
                    // Set only if the window had no title, so an existing one is never replaced.
                    ToolWndCommLimitReport.Title = "CommLimitRpt.Common.RepClimitstmt";
                }

                UIHelper.SetDocumentTab(TradeTigerClient.Reference.CommLimitRptWindow);

                // The layout name reaches Client whether the window was created now or already
                // open.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreateCommLimitStmtReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Opens or reactivates the exercise/assignment report window in
        /// ToolWndExcerciseAssignReport, following the same create-or-reuse flow as the other
        /// report openers.
        /// </summary>
        public void CreateExerciseAssignReportToolWindow(string toolWndKey,string layoutName="")
        {
            // The catch below logs the failure and returns, leaving the caller unaware of it.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndExcerciseAssignReport = new ToolWindow();
                    // Only new windows get this handler.
                    ToolWndExcerciseAssignReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // The key is registered against ExcerciseAssignRptwindow on first creation
                    // only.
                    Constants.SetToolWindowKey(TradeTigerClient.Reference.ExcerciseAssignRptwindow, toolWndKey);

                    UIHelper.SetToolTipLabel(ToolWndExcerciseAssignReport, TradeTigerClient.Reference.ExcerciseAssignRptwindow);
                    ToolWndExcerciseAssignReport.CanFloat = false;
                    ToolWndExcerciseAssignReport.CanDrag = true;
                    ToolWndExcerciseAssignReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndExcerciseAssignReport, true);
                    ToolWndExcerciseAssignReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndExcerciseAssignReport, true);
                    UIHelper.SetCanAutoHide(ToolWndExcerciseAssignReport, true);
                    ToolWndExcerciseAssignReport.CanAttach = true;
                    ToolWndExcerciseAssignReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndExcerciseAssignReport, toolWndKey);
                    ToolWndExcerciseAssignReport.Name = toolWndKey;
                    // The window is then added and positioned at 987 by 550, offset 450 left and
                    // 207 up from the screen centre.
                    UIHelper.SetToolWindowTabID(ToolWndExcerciseAssignReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndExcerciseAssignReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndExcerciseAssignReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 550));

                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndExcerciseAssignReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // Reuse keeps the window's current placement; floating is off until after
                    // selection.
                    ToolWndExcerciseAssignReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndExcerciseAssignReport, TradeTigerClient.Reference.ExcerciseAssignRptwindow);
                }

                UIHelper.SelectTabByKey(ToolWndExcerciseAssignReport);
                // Floating is enabled once the tab is selected.
                ToolWndExcerciseAssignReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndExcerciseAssignReport)))
                {
                    // Default title, applied only when the window has none.
                    ToolWndExcerciseAssignReport.Title = "ExcerciseAssign.Common.ExcerciseAssignRpt";
                }

                UIHelper.SetDocumentTab(TradeTigerClient.Reference.ExcerciseAssignRptwindow);

                // Sent on every call, including reactivation of an open window.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreateExerciseAssignReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }



        /// <summary>
        /// Opens or reactivates the position analysis report window in
        /// ToolWndPositionAnalysisReport with the same steps, size and placement as the other
        /// report windows.
        /// </summary>
        public void CreatePositionAnalysisReportToolWindow(string toolWndKey, string layoutName = "")
        {
            // Exceptions are logged and not passed on.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndPositionAnalysisReport = new ToolWindow();
                    // Subscribed on creation only.
                    ToolWndPositionAnalysisReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // Key registration against PositionAnalysisRptWindow happens only for a new
                    // window.
                    Constants.SetToolWindowKey(TradeTigerClient.Reference.PositionAnalysisRptWindow, toolWndKey);

                    UIHelper.SetToolTipLabel(ToolWndPositionAnalysisReport, TradeTigerClient.Reference.PositionAnalysisRptWindow);
                    ToolWndPositionAnalysisReport.CanFloat = false;
                    ToolWndPositionAnalysisReport.CanDrag = true;
                    ToolWndPositionAnalysisReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndPositionAnalysisReport, true);
                    ToolWndPositionAnalysisReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndPositionAnalysisReport, true);
                    UIHelper.SetCanAutoHide(ToolWndPositionAnalysisReport, true);
                    ToolWndPositionAnalysisReport.CanAttach = true;
                    ToolWndPositionAnalysisReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndPositionAnalysisReport, toolWndKey);
                    ToolWndPositionAnalysisReport.Name = toolWndKey;
                    // The window is added and placed at 987 by 550 near the screen centre after
                    // this.
                    UIHelper.SetToolWindowTabID(ToolWndPositionAnalysisReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndPositionAnalysisReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndPositionAnalysisReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 550));

                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndPositionAnalysisReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // Reused windows keep the position and size they already have.
                    ToolWndPositionAnalysisReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndPositionAnalysisReport, TradeTigerClient.Reference.PositionAnalysisRptWindow);
                }

                UIHelper.SelectTabByKey(ToolWndPositionAnalysisReport);
                ToolWndPositionAnalysisReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndPositionAnalysisReport)))
                {
                    // Unlike the other reports, the default title here is a plain literal and not
                    // a dotted string; it is applied only when no title exists.
                    ToolWndPositionAnalysisReport.Title = "Position Analysis";
                }

                UIHelper.SetDocumentTab(TradeTigerClient.Reference.PositionAnalysisRptWindow);

                // Client is notified on both the create path and the reuse path.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreatePositionAnalysisReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Opens or reactivates the all-cash report window in ToolWndAllCashReport, taking an extra
        /// report name argument alongside the key and layout name.
        /// </summary>
        public void CreateAllCashReportToolWindow(string toolWndKey, ReportsName reportsName,string layoutName = "")
        {
            // Failures are logged with this method's name and are not rethrown.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndAllCashReport = new ToolWindow();
                    // Attached only to newly created windows.
                    ToolWndAllCashReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // Uses Constants.PrefixToolWindowKey rather than SetToolWindowKey; the cash
                    // order report below does the same, while the other reports call
                    // SetToolWindowKey.
                    Constants.PrefixToolWindowKey(TradeTigerClient.Reference.AllCashRptWindow, toolWndKey);
                    
                    UIHelper.SetToolTipLabel(ToolWndAllCashReport, TradeTigerClient.Reference.AllCashRptWindow);
                    ToolWndAllCashReport.CanFloat = false;
                    ToolWndAllCashReport.CanDrag = true;
                    ToolWndAllCashReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndAllCashReport, true);
                    ToolWndAllCashReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndAllCashReport, true);
                    UIHelper.SetCanAutoHide(ToolWndAllCashReport, true);
                    ToolWndAllCashReport.CanAttach = true;
                    ToolWndAllCashReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndAllCashReport, toolWndKey);
                    ToolWndAllCashReport.Name = toolWndKey;
                    // After tab ID 0 the window is added and placed at the usual 450 and 207
                    // offsets, but 987 by 600, taller than the 550 used by the limit, exercise and
                    // position reports.
                    UIHelper.SetToolWindowTabID(ToolWndAllCashReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndAllCashReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndAllCashReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(987, 600));
                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndAllCashReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // The existing window keeps its placement; only floating and the tooltip label
                    // are touched.
                    ToolWndAllCashReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndAllCashReport, TradeTigerClient.Reference.AllCashRptWindow);
                }

                UIHelper.SelectTabByKey(ToolWndAllCashReport);
                // Floating is turned on after selection.
                ToolWndAllCashReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndAllCashReport)))
                {
                    // Applied only when the window has no title yet.
                    ToolWndAllCashReport.Title = "Margin.Common.AllCashRpt";
                }

                // Uses SetDocumentTabReport instead of SetDocumentTab, matching the cash order
                // report.
                UIHelper.SetDocumentTabReport(TradeTigerClient.Reference.AllCashRptWindow);

                // The request is built and sent on every call.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreateAllCashReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Opens or reactivates the cash order report window in ToolWndCashOrderReport using the
        /// all-cash pattern of PrefixToolWindowKey and SetDocumentTabReport.
        /// </summary>
        public void CreateCashOrderReportToolWindow(string toolWndKey, string layoutName = "")
        {
            // Exceptions are logged and swallowed.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set initial setting for toolwindow
                    ToolWndCashOrderReport = new ToolWindow();
                    // Subscribed once, when the window is created.
                    ToolWndCashOrderReport.KeyUp += ToolWindow_KeyUp; //for ESC key close window

                    // The key is prefixed against CashOrderRptWindow, as in the all-cash report.
                    Constants.PrefixToolWindowKey(TradeTigerClient.Reference.CashOrderRptWindow, toolWndKey);
                    
                    UIHelper.SetToolTipLabel(ToolWndCashOrderReport, TradeTigerClient.Reference.CashOrderRptWindow);
                    ToolWndCashOrderReport.CanFloat = false;
                    ToolWndCashOrderReport.CanDrag = true;
                    ToolWndCashOrderReport.CanMove = true;
                    UIHelper.SetCanClose(ToolWndCashOrderReport, true);
                    ToolWndCashOrderReport.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolWndCashOrderReport, true);
                    UIHelper.SetCanAutoHide(ToolWndCashOrderReport, true);
                    ToolWndCashOrderReport.CanAttach = true;
                    ToolWndCashOrderReport.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolWndCashOrderReport, toolWndKey);
                    ToolWndCashOrderReport.Name = toolWndKey;
                    // The window is then added and placed with the same 450 and 207 offsets, at
                    // 1105 by 550, wider than the 987 of the other reports.
                    UIHelper.SetToolWindowTabID(ToolWndCashOrderReport, 0);

                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolWndCashOrderReport);

                    //the below is showing window location on screen as required
                    UIHelper.SetLocationAndSize(ToolWndCashOrderReport, new Point(ApiData.GetWidth() / 2 - 450, ApiData.GetHeight() / 2 - 207), new Size(1105, 550));
                     
                }
                else //if window already opened
                {
                    //get toolwindow with key toolWndKey
                    ToolWndCashOrderReport = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    // The reused window is not moved or resized.
                    ToolWndCashOrderReport.CanFloat = false;
                    UIHelper.SetToolTipLabel(ToolWndCashOrderReport, TradeTigerClient.Reference.CashOrderRptWindow);
                }

                UIHelper.SelectTabByKey(ToolWndCashOrderReport);
                // Floating is enabled only after the tab is selected.
                ToolWndCashOrderReport.CanFloat = true;
                if (Utilities.isNull(UIHelper.GetTitle(ToolWndCashOrderReport)))
                {
                    // Default title used only if none is set.
                    ToolWndCashOrderReport.Title = "Order.Common.CashRpt";
                }

                UIHelper.SetDocumentTabReport(TradeTigerClient.Reference.CashOrderRptWindow);

                // Client is notified on both paths with the given layoutName.
                UATReportOpen wb = new UATReportOpen();
                wb.LayoutName = layoutName;
                Client.WindowOpeningReport(wb);

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.ErrorLog("Error in open CreateCashOrderReportToolWindow: " + ex.StackTrace +
                    " " + ex.Message);
            }

        }

        /// <summary>
        /// Shows a details window for one row dr of report rpt under toolWndKey. A new window gets
        /// a CashOrderRptDetails view, a title built from the row and a staggered position. A
        /// window that is already open only has its view refilled from rpt and dr, and its title
        /// and place stay as they are.
        /// </summary>
        public void CreateCashOrderRptDetailsToolWnd(string toolWndKey, ReportsName rpt, DataRow dr)
        {
            // Used only on the create path to hold the computed top-left corner.
            Point loc;
            // Any failure, including a missing column in dr, is logged and the method returns
            // without selecting a window.
            try
            {
                //if window is not already opened
                if (!dockSiteMain.IsDocumentOpen(toolWndKey))
                {
                    //set intitial setting for report details toolwindow and report details window
                    CashOrderRptDetails rptDetails = new CashOrderRptDetails();
                    // The view is filled before the window exists. The reuse path repeats the same
                    // SetDetailsTitle call with false, so either path shows the passed row.
                    rptDetails.SetDetailsTitle(rpt, dr, false);
                     
                    ToolCashOrderRptDetails = new ToolWindow();
                    ToolCashOrderRptDetails.KeyUp += ToolWindow_KeyUp; //for ESC key close window
                    
                    // Floating is allowed from the start here, unlike the report windows, and no
                    // tooltip label or key registration is set.
                    ToolCashOrderRptDetails.CanFloat = true;
                    ToolCashOrderRptDetails.CanDrag = true;
                    ToolCashOrderRptDetails.CanMove = true;
                    UIHelper.SetCanClose(ToolCashOrderRptDetails, true);
                    ToolCashOrderRptDetails.CanMaximize = true;
                    UIHelper.SetCanMinimize(ToolCashOrderRptDetails, true);
                    UIHelper.SetCanAutoHide(ToolCashOrderRptDetails, true);
                    ToolCashOrderRptDetails.CanAttach = true;
                    ToolCashOrderRptDetails.CanBecomeDocument = true;
                    UIHelper.SetImageKey(ToolCashOrderRptDetails, toolWndKey);
                    ToolCashOrderRptDetails.Name = toolWndKey;

                    // The title is the details prefix plus the trading symbol. The order type is
                    // appended after Constants.Dot only when MfOrderType is not null, is not empty
                    // by Utilities.isNull and equals Constants.BSE. Any other type, or none, gives
                    // prefix and symbol alone. A row lacking either column makes the indexer throw
                    // before the window is added to dockSiteMain.
                    if (dr[Constants.MfOrderType] != null && !Utilities.isNull(CHelper.ToSafeString(dr[Constants.MfOrderType])))
                    {
                        if (CHelper.IsEqual(CHelper.ToSafeString(dr[Constants.MfOrderType]), Constants.BSE))
                        {
                            ToolCashOrderRptDetails.Title = "OrderDetails.Common.Details" + CHelper.ToSafeString(dr[Constants.TradingSymbolCol]) + Constants.Dot + CHelper.ToSafeString(dr[Constants.MfOrderType]);
                        }
                        else
                        {
                            ToolCashOrderRptDetails.Title = "OrderDetails.Common.Details" + CHelper.ToSafeString(dr[Constants.TradingSymbolCol]);
                        }
                    }
                    else
                    {
                        ToolCashOrderRptDetails.Title = "OrderDetails.Common.Details" + CHelper.ToSafeString(dr[Constants.TradingSymbolCol]);
                    }

                    // Tab ID 0 is set, then the window is added to dockSiteMain before its
                    // position is worked out.
                    UIHelper.SetToolWindowTabID(ToolCashOrderRptDetails, 0);
                    //add toolwindow on toolwindowgrouptabcontrol
                    UIHelper.AddToToolWindow(dockSiteMain, ToolCashOrderRptDetails);

                    // DetailsWndLastLocation is a static point on Constants that persists between
                    // calls. While it still equals (450, -260) it is reset to (900, 190) before
                    // use.
                    if (Constants.DetailsWndLastLocation.Equals(new Point(450, -260)))
                    {
                        Constants.DetailsWndLastLocation.X = 900;
                        Constants.DetailsWndLastLocation.Y = 190;
                    }
                    else
                    {
                        // Each later new details window lowers both coordinates by 50, which after
                        // the halving below moves the window 25 right and 25 down. With an ApiData
                        // width of 1920 and height of 1080, (900, 190) gives (510, 445), and the
                        // next value (850, 140) gives (535, 470).
                        Constants.DetailsWndLastLocation.X = Constants.DetailsWndLastLocation.X - 50;
                        Constants.DetailsWndLastLocation.Y = Constants.DetailsWndLastLocation.Y - 50;
                    }

                    //the below is showing window location on screen as required
                    loc = new Point(ApiData.GetWidth() / 2 - (Constants.DetailsWndLastLocation.X / 2), ApiData.GetHeight() / 2 - (Constants.DetailsWndLastLocation.Y / 2));
                    // Details windows are 870 by 200, much smaller than the report windows.
                    UIHelper.SetLocationAndSize(ToolCashOrderRptDetails, loc, new Size(870, 200));
                
                    // The prepared view is attached as content after placement.
                    UIHelper.SetContent(ToolCashOrderRptDetails, rptDetails);
                }
                else
                {
                    // On reuse nothing is repositioned or retitled, even if dr holds a different
                    // symbol.
                    ToolCashOrderRptDetails = DockSite.GetToolWindow(dockSiteMain, toolWndKey);
                    Object content = UIHelper.GetContent(ToolCashOrderRptDetails);
                    
                    // The content is refreshed only if it is a CashOrderRptDetails; any other
                    // content is left untouched.
                    CashOrderRptDetails rptDetails = content as CashOrderRptDetails;
                    if(rptDetails != null)
                        rptDetails.SetDetailsTitle(rpt, dr, false);
                }

                // Selection happens on both paths. Unlike the report openers, nothing is sent to
                // Client and floating is not toggled here.
                UIHelper.SelectTabByKey(ToolCashOrderRptDetails);
            }
            catch (Exception ex)
            {
                // The log entry names this method and records the stack trace and message.
                Logger.Logger.Instance.ErrorLog("Error in CreateCashOrderRptDetailsToolWnd: " + ex.StackTrace +
                     " " + ex.Message);
            }
        }
    }
}
