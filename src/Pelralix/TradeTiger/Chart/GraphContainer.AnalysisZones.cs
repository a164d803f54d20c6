/*
 * Handles chart-analysis actions of the graph container: switching the view to one of four
 * zone-analysis keys and attaching the matching zone rectangles, starting and stopping the refresh
 * timer, deleting tools that carry trade alerts, and entering drawing modes for supply zones,
 * demand zones and pitchforks. The delete paths share one sequence: each alert is logged as a
 * trade-cancel user-analysis command, the alerts leave the serialized alert store and the tool
 * leaves LatestToolHolder.liTool, and then the alerts are saved. The two prompted delete paths
 * then take the tool out of lstTools, and out of oToolHolder in MyAnalysis mode, before the holder
 * redraws. Zone analysis writes shared static flags on Constants, so exactly one of the four is
 * true after any recognised key. Every method catches its own exceptions and logs them through
 * GeneralErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Input;
using System.Threading;
using System.Timers;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using System.Windows;
using System.Data;
using Timer = System.Threading.Timer;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Public_Methods

        /// <summary>
        /// Switches the chart to the view tied to one of four zone-analysis keys and adds the
        /// ZoneRectangleNew tools of that key's zone types to lstTools. An interval that matches
        /// none of the four cases leaves the flags, the view and lstTools untouched, because the
        /// switch has no default.
        /// </summary>
        public void DrawZonesForAnalysis(string interval)
        {
            try
            {
                switch (interval)
                {
                    // For the first key the chart goes to end-of-day data with graph type 0 and a
                    // daily visible range instead of a minute redraw, and it attaches the
                    // ZoneAnalysis1, ZoneAnalysis8 and ZoneAnalysis9 zones.
                    case Constants.ZoneAnalysis1:
                        // Each case sets exactly one of the four static flags. They live on
                        // Constants, so the chosen analysis is visible to any code that reads
                        // them.
                        Constants.IsZoneAnalysis1 = true;
                        Constants.IsZoneAnalysis2 = false;
                        Constants.IsZoneAnalysis3 = false;
                        Constants.IsZoneAnalysis4 = false;
                        this.GraphKey.HighlightZoneStatus(Constants.ZoneAnalysis1);
                        this.GraphKey.SetActiveGraphDataType(Constants.GraphDataType.EndOfDay);
                        this.GraphKey.SetGraphType(0);
                        this.ResetVisibleRangeForTrendLines(GraphIntervalType.DAILY);
                        // This runs after the view change and before any zones are appended, so
                        // the reset sees lstTools as it stood before this key's zones were added.
                        TrendLineHelper.ResetLinesForExtendTimer(lstTools);
                        foreach (var x in oToolHolder.OfType<ZoneRectangleNew>())
                        {
                            if (x.ZoneType == Constants.ZoneAnalysis1 || x.ZoneType == Constants.ZoneAnalysis8 || x.ZoneType == Constants.ZoneAnalysis9)
                            {
                                // Count with reference == keeps lstTools free of duplicates: a
                                // zone already on the chart, for example from an earlier call with
                                // the same key, is not added twice. This loop only adds, so zones
                                // from a previously chosen key stay in lstTools.
                                if (lstTools.Count(xx => xx == x) == 0) { lstTools.Add(x); }
                            }
                        }
                        break;
                    case Constants.ZoneAnalysis2:
                        Constants.IsZoneAnalysis1 = false;
                        Constants.IsZoneAnalysis2 = true;
                        Constants.IsZoneAnalysis3 = false;
                        Constants.IsZoneAnalysis4 = false;
                        // The second, third and fourth keys redraw through DrawGraphForMinutes
                        // with 240, 60 and 30 respectively, each passing false. ZoneAnalysis2 then
                        // brings in the ZoneAnalysis1, 2 and 9 zones.
                        this.DrawGraphForMinutes(240, false);
                        TrendLineHelper.ResetLinesForExtendTimer(lstTools);
                        foreach (var x in oToolHolder.OfType<ZoneRectangleNew>())
                        {
                            if (x.ZoneType == Constants.ZoneAnalysis1 || x.ZoneType == Constants.ZoneAnalysis2 || x.ZoneType == Constants.ZoneAnalysis9)
                            {
                                if (lstTools.Count(xx => xx == x) == 0) { lstTools.Add(x); }
                            }
                        }
                        break;
                    case Constants.ZoneAnalysis3:
                        Constants.IsZoneAnalysis1 = false;
                        Constants.IsZoneAnalysis2 = false;
                        Constants.IsZoneAnalysis3 = true;
                        Constants.IsZoneAnalysis4 = false;
                        this.DrawGraphForMinutes(60, false);
                        TrendLineHelper.ResetLinesForExtendTimer(lstTools);
                        foreach (var x in oToolHolder.OfType<ZoneRectangleNew>())
                        {
                            // ZoneAnalysis3 attaches the ZoneAnalysis1, 2 and 3 zones, and
                            // ZoneAnalysis4 below attaches the ZoneAnalysis2, 3 and 4 zones.
                            if (x.ZoneType == Constants.ZoneAnalysis3 || x.ZoneType == Constants.ZoneAnalysis2 || x.ZoneType == Constants.ZoneAnalysis1)
                            {
                                if (lstTools.Count(xx => xx == x) == 0) { lstTools.Add(x); }
                            }
                        }
                        break;
                    case Constants.ZoneAnalysis4:
                        Constants.IsZoneAnalysis1 = false;
                        Constants.IsZoneAnalysis2 = false;
                        Constants.IsZoneAnalysis3 = false;
                        Constants.IsZoneAnalysis4 = true;
                        this.DrawGraphForMinutes(30, false);
                        TrendLineHelper.ResetLinesForExtendTimer(lstTools);
                        foreach (var x in oToolHolder.OfType<ZoneRectangleNew>())
                        {
                            if (x.ZoneType == Constants.ZoneAnalysis3 || x.ZoneType == Constants.ZoneAnalysis2 || x.ZoneType == Constants.ZoneAnalysis4)
                            {
                                if (lstTools.Count(xx => xx == x) == 0) { lstTools.Add(x); }
                            }
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged with their text and stack trace and not rethrown, so a
                // failure partway through a case can leave the flags set without the zones
                // attached.
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.DrawZonesForAnalysis() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes one tool-delete user-activity record for SelectedTool, carrying the chart's
        /// exchange, the scrip name and the tool's ToString text. It changes no tool lists and does
        /// nothing when no tool is selected.
        /// </summary>
        private void RemoveIgnitedToolsFromUserAnalysis()
        {
            try
            {
                if (SelectedTool != null)
                {
                    UserActivity.UATToolDelete uatAddAlert = new UserActivity.UATToolDelete();
                    uatAddAlert.Exchange = GraphHelper.GetExchange(this.GraphKey);
                    uatAddAlert.ScripName = this.GetScripName(this.GraphKey);
                    uatAddAlert.ToolType = SelectedTool.ToString();
                    UserActivity.Write(uatAddAlert);
                }
            }
            catch (Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.RemoveIgnitedToolsFromUserAnalysis() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the refresh timer only when asked to and the chart is neither paused nor still
        /// loading its container. In every other case it stops the timer if it is running, so
        /// SetTimer(true) on a paused chart acts as a stop.
        /// </summary>
        public void SetTimer(bool timerStatus)
        {
            try
            {
                if (timerStatus && !IsPaused && !IsLoadChartContainer)
                {
                    aTimer.Start();
                }
                else
                {
                    if (aTimer.Enabled == true)
                        aTimer.Stop();
                }

            }
            catch (Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.SetTimer() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// After a Yes/No confirmation, removes every tool in lHideTools from the chart. For tools
        /// that carry trade alerts, it first logs a trade-cancel for each alert and drops the
        /// alerts from the serialized store and from LatestToolHolder. Any answer other than Yes
        /// changes nothing.
        /// </summary>
        public void DeleteAllHideUnHideTools(List<ITool> lHideTools)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                mbr = CustomMessageBox.CustomMessageBox.Show("confirm to clear all hide/ unhide trends.", $"Chart Message",CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                if (mbr == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    foreach (ITool tool in lHideTools)
                    {

                        ITradeAlertNew atool = tool as ITradeAlertNew;

                        if (atool != null)
                        {


                            foreach (AlertList al in atool.Alerts)
                            {
                                string BrokerOrderId = al.BrokerOrderID;
                                // The cancel command carries the current exchange time as day,
                                // month and four-digit year, followed directly by
                                // hours:minutes:seconds with no separator between date and time.
                                string date = GraphHelper.ConvertToDateTime(Constants.ExchangeTime).ToString("ddMMyyyyHH:mm:ss");
                                string cmd = string.Empty;
                                cmd = GraphHelper.GetTicker(GraphHelper.GetExchange(GraphKey));
                                // The command is laid out as ticker, delimiter, the integer value
                                // of TradeCancel, delimiter, tool type, delimiter, time,
                                // delimiter, broker order id, and then a fixed LTP field of 0.00.
                                cmd += UserActivity.Delimiter + (int)UserAnalysis.UserAction.TradeCancel + UserActivity.Delimiter;
                                cmd += al.ToolType + UserActivity.Delimiter + date + UserActivity.Delimiter + BrokerOrderId + "|LTP;" + "0.00";
                                GeneralErrors.Write(GeneralEvents.Reference, this, GeneralMessage.Inform("SendingTradeCancelUAT", cmd));
                                UserAnalysis.Write(this, cmd);
                            }

                            // The store cleanup runs only when LatestToolHolder.liTool exists.
                            // When it is null the alerts stay in SerializedAlerts, but
                            // SaveSerializedAlerts and the chart removal below still run.
                            if (LatestToolHolder.liTool != null)
                            {// we do remove alerts form the altert list both phase 
                                AlertList.RemoveSerializedAlerts(atool);
                                foreach (AlertList list in atool.Alerts)
                                {
                                    AlertList AlertElement = list;
                                    // After RemoveSerializedAlerts, each alert is also removed one
                                    // by one from SerializedAlerts; the returned flag is not used.
                                    bool RemoveCancelItems = AlertList.SerializedAlerts.Remove(AlertElement);
                                }
                                // An entry is removed only when both its hash code and its Alerts
                                // match the tool's. i is stepped back after each removal so that
                                // the element which slid into slot i is tested next rather than
                                // skipped.
                                for (int i = 0; i < LatestToolHolder.liTool.Count; i++)
                                {
                                    if (LatestToolHolder.liTool[i].GetHashCode() == atool.GetHashCode())
                                    {
                                        if (LatestToolHolder.liTool[i].Alerts.Equals(atool.Alerts))
                                        {
                                            bool found = LatestToolHolder.liTool.Remove(LatestToolHolder.liTool[i]);
                                            i--;
                                        }
                                    }
                                }
                            }
                            // Saving happens once per alert-bearing tool, inside the loop, after
                            // both the alert store and liTool have been updated.
                            OrderHelper.SaveSerializedAlerts();
                            lstTools.Remove(tool);
                            // The tool leaves the shared oToolHolder only in MyAnalysis mode. In
                            // other modes it is taken off this chart's lstTools but stays in the
                            // holder.
                            if (this.GraphMode == Mode.MyAnalysis)
                            {
                                oToolHolder.Remove(tool);
                            }
                            oToolHolder.RefreshTool(this);
                        }


                    }
                    // This second pass covers tools that are not ITradeAlertNew. For alert tools
                    // already taken out above, List.Remove finds nothing and returns false, and
                    // the holder is refreshed again for every tool in the list.
                    foreach (ITool tool in lHideTools)
                    {
                        lstTools.Remove(tool);
                        if (this.GraphMode == Mode.MyAnalysis)
                        { oToolHolder.Remove(tool); }
                        oToolHolder.RefreshTool(this);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.DeleteAllHideUnHideTools() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes the alerts of one tool without asking the user. It logs a trade-cancel per
        /// alert, marks each alert Alert2Trade.Cancelled, clears the alerts from the serialized
        /// store and LatestToolHolder, saves, and records a tool-delete user activity. It leaves
        /// lstTools and oToolHolder alone, returns true when every step finishes and returns false
        /// once an exception has been logged.
        /// </summary>
        public bool DeleteIndividualIgniteToolWithAlertForRemoveAllIgniteTools(ITradeAlertNew al)
        {
            try
            {
                foreach (AlertList list in al.Alerts)
                {
                    string date = GraphHelper.ConvertToDateTime(Constants.ExchangeTime).ToString("ddMMyyyyHH:mm:ss");
                    string cmd = string.Empty;
                    // The ticker comes from _graphKey here, not from GraphKey as in the other delete
                    // paths.
                    cmd = GraphHelper.GetTicker(GraphHelper.GetExchange(_graphKey));
                    cmd += UserActivity.Delimiter + (int)UserAnalysis.UserAction.TradeCancel + UserActivity.Delimiter;
                    cmd += list.ToolType + UserActivity.Delimiter + date + UserActivity.Delimiter + list.BrokerOrderID + "|LTP;" + "0.00";
                    GeneralErrors.Write(GeneralEvents.Reference, this, GeneralMessage.Inform("SendingTradeCancelUAT", cmd));
                    UserAnalysis.Write(this, cmd);
                }
                if (LatestToolHolder.liTool != null)
                {
                    AlertList.RemoveSerializedAlerts(al);
                    foreach(var alert in al.Alerts)
                    {
                        // Unlike DeleteAllHideUnHideTools, this path marks each alert Cancelled
                        // before it leaves SerializedAlerts, so any other holder of the same alert
                        // object sees the cancelled state.
                        alert.Alert2Trade = Constants.Alert2Trade.Cancelled;
                        bool RemoveCancelItems = AlertList.SerializedAlerts.Remove(alert);
                    }
                    for (int i = 0; i < LatestToolHolder.liTool.Count; i++)
                    {
                        if (LatestToolHolder.liTool[i].GetHashCode() == al.GetHashCode())
                        {
                            if (LatestToolHolder.liTool[i].Alerts.Equals(al.Alerts))
                            {
                                bool found = LatestToolHolder.liTool.Remove(LatestToolHolder.liTool[i]);
                                i--;
                            }
                        }
                    }

                }
                OrderHelper.SaveSerializedAlerts();
                UserActivity.UATToolDelete uatDelete = new UserActivity.UATToolDelete();
                uatDelete.Exchange = GraphHelper.GetExchange(this.GraphKey);
                uatDelete.ScripName = this.GetScripName(this.GraphKey);
                // The activity record names the tool through al's ToString rather than through
                // SelectedTool, so this path does not depend on what is currently selected.
                uatDelete.ToolType = al.ToString();
                UserActivity.Write(uatDelete);
                return true;
            }
            catch (Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.DeleteAllHideUnHideTools() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Deletes an alert tool after the user confirms, and returns true only when the Yes branch
        /// runs to its end.
        /// </summary>
        public bool DeleteIndividualToolWithAlert(ITradeAlertNew al)
        {
            try
            {
                bool blnNeedToDelete = false;
                CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                // Which prompt appears depends on the alert statuses. The first shows when at
                // least one alert is outside Alerted, None and PriceTargetReachedAndRemoved; for
                // example, statuses {Alerted, Executed} give 1 < 2. The second shows when no alert
                // is Cancelled, PriceTargetReachedAndRemoved, SystemCancelled or Executed, and
                // that includes a tool with no alerts (0 == 0).
                if (al.Alerts.Count(a => a.NewAlertStatus == "Alerted" || a.NewAlertStatus == "None" || a.NewAlertStatus == "PriceTargetReachedAndRemoved") < al.Alerts.Count)
                {

                    mbr = CustomMessageBox.CustomMessageBox.Show("Some of the Alerts are not Executed as Pending orders do not cancel without confirmation. Do you want to cancel all Alerts?", $"Chart Message",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);

                }
                else if (al.Alerts.Count(a => a.NewAlertStatus != "Cancelled" && a.NewAlertStatus != "PriceTargetReachedAndRemoved"
                        && a.NewAlertStatus != "SystemCancelled" && a.NewAlertStatus != "Executed") == al.Alerts.Count)
                {
                    mbr = CustomMessageBox.CustomMessageBox.Show("Unexecuted Alerts are Avaliable. Pending order do not cancel without confirmation. Do you want to cancel all Alerts?", $"Chart Message",
                       CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);

                }
                // If neither prompt applied, mbr stays None. For statuses {Alerted,
                // PriceTargetReachedAndRemoved} the first test gives 2 < 2 and the second gives 1
                // == 2, both false, so nothing is deleted and the method returns false.
                if (mbr == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    foreach (AlertList list in al.Alerts)
                    {
                        // Here the logged order field is the BrokerOrderID, as in the other
                        // delete paths.
                        string date = GraphHelper.ConvertToDateTime(Constants.ExchangeTime).ToString("ddMMyyyyHH:mm:ss");
                        string cmd = string.Empty;
                        cmd = GraphHelper.GetTicker(GraphHelper.GetExchange(GraphKey));
                        cmd += UserActivity.Delimiter + (int)UserAnalysis.UserAction.TradeCancel + UserActivity.Delimiter;
                        cmd += list.ToolType + UserActivity.Delimiter + date + UserActivity.Delimiter + list.BrokerOrderID + "|LTP;" + "0.00";
                        GeneralErrors.Write(GeneralEvents.Reference, this, GeneralMessage.Inform("SendingTradeCancelUAT", cmd));
                        UserAnalysis.Write(this, cmd);
                    }

                    if (LatestToolHolder.liTool != null)
                    {
                        // we do remove alerts form the altert list both phase ( memory and file)
                        AlertList.RemoveSerializedAlerts(al);
                        foreach (var alert in al.Alerts)
                        {
                            alert.Alert2Trade = Constants.Alert2Trade.Cancelled;
                            bool RemoveCancelItems = AlertList.SerializedAlerts.Remove(alert);
                        }
                        for (int i = 0; i < LatestToolHolder.liTool.Count; i++)
                        {
                            if (LatestToolHolder.liTool[i].GetHashCode() == al.GetHashCode())
                            {
                                if (LatestToolHolder.liTool[i].Alerts.Equals(al.Alerts))
                                {
                                    bool found = LatestToolHolder.liTool.Remove(LatestToolHolder.liTool[i]);
                                    i--;
                                }
                            }
                        }
                    }
                    // The activity record and the list removals below act on SelectedTool rather
                    // than on al, so they touch whichever tool is currently selected.
                    RemoveIgnitedToolsFromUserAnalysis();
                    lstTools.Remove(SelectedTool);
                    if (this.GraphMode == Mode.MyAnalysis)
                    {
                        oToolHolder.Remove(SelectedTool);
                    }
                    oToolHolder.RefreshTool(this);
                    blnNeedToDelete = true;
                }
               
                return blnNeedToDelete;
            }
            catch (Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.DeleteAllHideUnHideTools() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Enters supply-zone drawing mode when access allows it and otherwise falls back to select
        /// or crosshair mode. The trade-zone tooltip is added in both cases.
        /// </summary>
        public void AddSupplyZone()
        {
            try
            {
                Global.RoleCalculator.IsShowDemandSupplyZoneAlert(0);

                // Because && binds tighter than ||, drawing is allowed in any of three cases: the
                // trade account is null and the MarketData module is valid, data comes from file
                // on live, or the ChartOnly module is valid.
                if (this.IsTradeAccountNull() && ProductCatalogHelper.IsValidModule(UserInfo.DicModule, Constants.eAccessModule.MarketData) || UserActivity.IsDataFromFileOnLive() || ProductCatalogHelper.IsValidModule(UserInfo.DicModule, Constants.eAccessModule.ChartOnly))
                {
                    UiTraceManager.Report("GraphContainer_Draw_SupplyZone");
                    // The Cursor(Type, string) constructor loads Zone.cur as a resource from the
                    // assembly of this control's type.
                    this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "Zone.cur");
                    this.oGraphView.InitWithPoints(IndicatorType.SupplyZone);


                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    // Without access, the view returns to crosshair mode if the crosshair is on,
                    // and to plain selection if it is not.
                    if (!isCrossHair)
                        this.oGraphView.InitWithPoints(IndicatorType.Select);
                    else
                        this.oGraphView.InitWithPoints(IndicatorType.CrossHair);
                }
                ToolTipHelper.AddNewTradeZoneToolTip(baj, this, "SupplyZone");


            }
            catch (System.Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.AddSupplyZone() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same flow as AddSupplyZone, with the DemandZone indicator, trace key and
        /// tooltip.
        /// </summary>
        public void AddDemandZone()
        {
            try
            {
                Global.RoleCalculator.IsShowDemandSupplyZoneAlert(0);

                if (this.IsTradeAccountNull() && ProductCatalogHelper.IsValidModule(UserInfo.DicModule, Constants.eAccessModule.MarketData) || UserActivity.IsDataFromFileOnLive() || ProductCatalogHelper.IsValidModule(UserInfo.DicModule, Constants.eAccessModule.ChartOnly))
                {
                    UiTraceManager.Report("GraphContainer_Draw_DemandZone");
                    this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "Zone.cur");
                    this.oGraphView.InitWithPoints(IndicatorType.DemandZone);


                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    if (!isCrossHair)
                        this.oGraphView.InitWithPoints(IndicatorType.Select);
                    else
                        this.oGraphView.InitWithPoints(IndicatorType.CrossHair);
                }
                ToolTipHelper.AddNewTradeZoneToolTip(baj, this, "DemandZone");
            }
            catch (System.Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.AddSupplyZone() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Enters pitchfork drawing mode without the access check the zone methods make, and passes
        /// MaximumRange as the second argument to InitWithPoints.
        /// </summary>
        public void AddPitchFork()
        {
            try
            {
                GraphHelper.AddPitchFork(0);

                this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "PitchFork.cur");
                this.oGraphView.InitWithPoints(IndicatorType.PitchFork, this.MaximumRange);
                // The plotted-point counter is reset after the mode is set, so each new pitchfork
                // counts its points from zero whatever the previous drawing left behind.
                NumberOfPointsPlottedForPitchFork = 0;
                // All tool windows are told that the advance-tools window is now in the selected
                // state.
                AppEvents.NotifyAllToolsWindows(ApplicationConstants.AdvanceToolsActiveWindow, WindowState.Seleted.ToString());

                // The parent tool window is activated so that it holds focus while the user draws.
                // The chart's Tag holds the tool window that hosts it.
                ToolWindow m_toolWindow = this.Tag as ToolWindow;
                if (m_toolWindow != null)
                {
                    m_toolWindow.Activate();
                    var focusElement = FocusManager.GetFocusedElement(m_toolWindow);
                }
                // The magnifier is shown last, after the drawing mode, the notification and the
                // window activation are in place.
                this.ShowMagnifierDuringDraw();
            }
            catch (System.Exception ex)
            {
                GeneralErrors.Write(GeneralEvents.Reference, this, "GraphContainer.AddSupplyZone() Exception Error : " + ex.ToString() + ",StackTrace : " + ex.StackTrace);
            }
        }
        #endregion
    }
}
