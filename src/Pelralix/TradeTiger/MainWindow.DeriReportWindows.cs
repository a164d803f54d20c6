using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        public void MWLoadScripListForCMW(string mktWatchName, string extn)
        {
            try
            {
                // A "DMW" watch with this caption that is already loaded is brought to the front
                // instead of opened a second time.
                if (Grt.Local.Common.MarketList.Count > 0)
                {
                    foreach (KeyValuePair<string, MarketWatchControl> item in Grt.Local.Common.MarketList)
                    {
                        if (item.Value.DiffMWName.Equals("DMW"))
                        {
                            if (item.Value.Caption.Equals(mktWatchName))
                            {
                                if (item.Value.isLoaded)
                                {
                                    mainWindowGlueObj.SetActiveToolWindow(dockSiteMain.ValueById(item.Key));
                                    return;
                                }
                            }
                        }
                    }
                }
                MarketWatchControl tempMwControl = Grt.Local.Common.addNewTab(this, mktWatchName, true, null, null, false, false, false, true);
                // Marked as loaded before filling so a repeat request finds it in the loop above.
                tempMwControl.isLoaded = true;
                // The caption is prefixed with a localized string for global-list watches.
                dockSiteMain.ValueById(Constants.LastFocusedMarketWatch).Title = LocalStrings.ValueById(118575) + tempMwControl.Caption;

                Grt.Local.IO.FileIOHelper.LoadFromFile(tempMwControl, mktWatchName, false);

                Grt.Local.Common.CreateTimer(tempMwControl, false);
                Grt.Local.Common.CreateTimerForMktWahchItemSync(tempMwControl, false);
                Grt.Local.Common.CreateTimerForSync5Paisa(tempMwControl, false);

            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        public void CreateSquareOffMaxTradeToolWindow(string toolWndKey, List<SquareOffQty> lst)
        {
            try
            {
                // The square-off control is created once per login and reused; later calls only
                // replace its selected scrips.
                if (TradeTigerClient.Reference.squareOffMaxTrade == null)
                {
                    Grt.Local.opentWindow.OpenSquareOffMaxTrade(TradeTigerClient.Reference, lst);
                }
                else
                {
                    TradeTigerClient.Reference.squareOffMaxTrade.setLstSelectedScrips(lst);
                }

                // The tool window is built only when the key is not yet in the dock; otherwise the
                // existing one gets the current control.
                if (!dockSiteMain.ContainsKey(toolWndKey))
                {
                    kk = new ToolWindow();
                    kk.KeyUp += new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp);
                    // The square-off window cannot be closed by the user, unlike the report
                    // windows, which enable close after activation.
                    kk.CanClose = false;
                    kk.Content = TradeTigerClient.Reference.squareOffMaxTrade;
                    kk.Key = toolWndKey;
                    kk.ToolTipTitle = toolWndKey;
                    kk.ToolTipIndex = 0;
                    kk.Title = LocalStrings.ValueById(143671);
                    dockSiteMain.AddToolWindow(kk);
                    // Floats near the screen centre at 480x200, its left edge 10 pixels left of
                    // the midpoint.
                    kk.Float(new System.Windows.Point(Common.GetScreenWidth() / 2 - 10, Common.GetScreenHeight() / 2 - 0), new System.Windows.Size(480, 200));
                }
                else
                {
                    kk = dockSiteMain.ValueById(toolWndKey);
                    kk.Content = TradeTigerClient.Reference.squareOffMaxTrade;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(LocalStrings.ValueById(143744), ex);
            }
        }

        public void CreateAllDeriReportToolWindow(string toolWndKey, ReportsName reportsName, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ContainsKey(toolWndKey))
                {
                    ToolWndAllDerivativesReport = new ToolWindow();
                    ToolWndAllDerivativesReport.KeyUp += new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp);
                    Grt.Local.opentWindow.OpenReportWindow(TradeTigerClient.Reference.AllDerivativesRptWindow, toolWndKey);
                    // Close stays disabled while the window is set up and activated, then turns on
                    // again once it is active.
                    ToolWndAllDerivativesReport.CanClose = false;
                    ToolWndAllDerivativesReport.Content = TradeTigerClient.Reference.AllDerivativesRptWindow;
                    ToolWndAllDerivativesReport.CanHide = true;
                    ToolWndAllDerivativesReport.CanMove = true;
                    ToolWndAllDerivativesReport.CanPin = true;
                    ToolWndAllDerivativesReport.CanMin = true;
                    ToolWndAllDerivativesReport.CanMax = true;
                    ToolWndAllDerivativesReport.CanResize = true;
                    ToolWndAllDerivativesReport.CanResizeVertically = true;
                    ToolWndAllDerivativesReport.CanResizeHorizontally = true;
                    ToolWndAllDerivativesReport.Key = toolWndKey;
                    ToolWndAllDerivativesReport.ToolTipTitle = toolWndKey;
                    ToolWndAllDerivativesReport.ToolTipIndex = 0;
                    dockSiteMain.AddToolWindow(ToolWndAllDerivativesReport);
                    // Floats at 987x550, offset 450 left and 207 up from the screen centre so the
                    // panel sits about centred.
                    ToolWndAllDerivativesReport.Float(new System.Windows.Point(Common.GetScreenWidth() / 2 - 450, Common.GetScreenHeight() / 2 - 207), new System.Windows.Size(987, 550));
                }
                else
                {
                    ToolWndAllDerivativesReport = dockSiteMain.ValueById(toolWndKey);
                    ToolWndAllDerivativesReport.CanClose = false;
                    ToolWndAllDerivativesReport.Content = TradeTigerClient.Reference.AllDerivativesRptWindow;
                }
                mainWindowGlueObj.SetActiveToolWindow(ToolWndAllDerivativesReport);
                ToolWndAllDerivativesReport.CanClose = true;
                // A title already set, such as one restored with a layout, is kept; only an empty
                // title gets the default.
                if (String.IsNullOrEmpty(ToolWndAllDerivativesReport.Title))
                {
                    ToolWndAllDerivativesReport.Title = LocalStrings.ValueById(143827);
                }

                mainWindowGlueObj.UpdateUIStatesOfToolWindow(TradeTigerClient.Reference.AllDerivativesRptWindow);

                // Records the report opening with its layout name; an empty name is passed when no
                // layout was given.
                Pelralix.TradeTiger.Global.UAT.UATReportOpen uatRep = new Pelralix.TradeTiger.Global.UAT.UATReportOpen();
                uatRep.LayoutName = layoutName;
                Grt.Local.Common.InitializeMethodForUAT(uatRep);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(LocalStrings.ValueById(143866) + ex.StackTrace + LocalStrings.ValueById(44108) + ex.Message);
            }
        }

        public void CreateFOrderReportToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ContainsKey(toolWndKey))
                {
                    ToolWndDeriOrderReport = new ToolWindow();
                    ToolWndDeriOrderReport.KeyUp += new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp);
                    Grt.Local.opentWindow.OpenReportWindow(TradeTigerClient.Reference.FOOrderRptWindow, toolWndKey);
                    ToolWndDeriOrderReport.CanClose = false;
                    ToolWndDeriOrderReport.Content = TradeTigerClient.Reference.FOOrderRptWindow;
                    ToolWndDeriOrderReport.CanHide = true;
                    ToolWndDeriOrderReport.CanMove = true;
                    ToolWndDeriOrderReport.CanPin = true;
                    ToolWndDeriOrderReport.CanMin = true;
                    ToolWndDeriOrderReport.CanMax = true;
                    ToolWndDeriOrderReport.CanResize = true;
                    ToolWndDeriOrderReport.CanResizeVertically = true;
                    ToolWndDeriOrderReport.CanResizeHorizontally = true;
                    ToolWndDeriOrderReport.Key = toolWndKey;
                    ToolWndDeriOrderReport.ToolTipTitle = toolWndKey;
                    ToolWndDeriOrderReport.ToolTipIndex = 0;
                    dockSiteMain.AddToolWindow(ToolWndDeriOrderReport);
                    ToolWndDeriOrderReport.Float(new System.Windows.Point(Common.GetScreenWidth() / 2 - 450, Common.GetScreenHeight() / 2 - 207), new System.Windows.Size(987, 550));
                }
                else
                {
                    ToolWndDeriOrderReport = dockSiteMain.ValueById(toolWndKey);
                    ToolWndDeriOrderReport.CanClose = false;
                    ToolWndDeriOrderReport.Content = TradeTigerClient.Reference.FOOrderRptWindow;
                }
                mainWindowGlueObj.SetActiveToolWindow(ToolWndDeriOrderReport);
                ToolWndDeriOrderReport.CanClose = true;
                if (String.IsNullOrEmpty(ToolWndDeriOrderReport.Title))
                {
                    ToolWndDeriOrderReport.Title = LocalStrings.ValueById(143957);
                }
                mainWindowGlueObj.UpdateUIStatesOfToolWindow(TradeTigerClient.Reference.FOOrderRptWindow);
                Pelralix.TradeTiger.Global.UAT.UATReportOpen uatRep = new Pelralix.TradeTiger.Global.UAT.UATReportOpen();
                uatRep.LayoutName = layoutName;
                Grt.Local.Common.InitializeMethodForUAT(uatRep);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(LocalStrings.ValueById(143994) + ex.StackTrace + LocalStrings.ValueById(44108) + ex.Message);
            }
        }

        public void CreateTurnOverReportToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ContainsKey(toolWndKey))
                {
                    ToolWndTurnOverReport = new ToolWindow();
                    ToolWndTurnOverReport.KeyUp += new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp);
                    Grt.Local.opentWindow.OpenReportWindow(TradeTigerClient.Reference.TurnOverRptWindow, toolWndKey);
                    ToolWndTurnOverReport.CanClose = false;
                    ToolWndTurnOverReport.Content = TradeTigerClient.Reference.TurnOverRptWindow;
                    ToolWndTurnOverReport.CanHide = true;
                    ToolWndTurnOverReport.CanMove = true;
                    ToolWndTurnOverReport.CanPin = true;
                    ToolWndTurnOverReport.CanMin = true;
                    ToolWndTurnOverReport.CanMax = true;
                    ToolWndTurnOverReport.CanResize = true;
                    ToolWndTurnOverReport.CanResizeVertically = true;
                    ToolWndTurnOverReport.CanResizeHorizontally = true;
                    ToolWndTurnOverReport.Key = toolWndKey;
                    ToolWndTurnOverReport.ToolTipTitle = toolWndKey;
                    ToolWndTurnOverReport.ToolTipIndex = 0;
                    dockSiteMain.AddToolWindow(ToolWndTurnOverReport);
                    ToolWndTurnOverReport.Float(new System.Windows.Point(Common.GetScreenWidth() / 2 - 450, Common.GetScreenHeight() / 2 - 207), new System.Windows.Size(987, 550));
                }
                else
                {
                    ToolWndTurnOverReport = dockSiteMain.ValueById(toolWndKey);
                    ToolWndTurnOverReport.CanClose = false;
                    ToolWndTurnOverReport.Content = TradeTigerClient.Reference.TurnOverRptWindow;
                }
                mainWindowGlueObj.SetActiveToolWindow(ToolWndTurnOverReport);
                ToolWndTurnOverReport.CanClose = true;
                if (String.IsNullOrEmpty(ToolWndTurnOverReport.Title))
                {
                    // Uses the same default title string as the derivatives order report.
                    ToolWndTurnOverReport.Title = LocalStrings.ValueById(143957);
                }
                mainWindowGlueObj.UpdateUIStatesOfToolWindow(TradeTigerClient.Reference.TurnOverRptWindow);
                Pelralix.TradeTiger.Global.UAT.UATReportOpen uatRep = new Pelralix.TradeTiger.Global.UAT.UATReportOpen();
                uatRep.LayoutName = layoutName;
                Grt.Local.Common.InitializeMethodForUAT(uatRep);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(LocalStrings.ValueById(144089) + ex.StackTrace + LocalStrings.ValueById(44108) + ex.Message);
            }
        }
    }
}
