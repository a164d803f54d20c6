/*
 * Builds the pipe-delimited alert messages that a chart sends when a zone target is reached or a
 * horizontal line carrying alerts is moved, and removes selected zones. WriteTargetAlert looks up
 * the stored copies of an alert by ID and picks the one with the earliest last target time. For
 * some of those alerts it recomputes itEnergyConsumed from the zone bounds, then writes zone
 * fields and the prices of the Target1, Target2 and Target3 tools into msg, ending with character
 * 27. HorLineModifyAlert passes each unhit alert to axj and uses its bool result, asks the user to
 * confirm, and sends one modify message per alert through axk or reports hit alerts. It then moves
 * the line and saves the drawings. The three zone methods run only when the Key21 module flag is
 * set, remove matching selected zones from lstTools, and then call WriteTargetAlert with 1, 2 or
 * 3.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Chart.Properties;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.CustomMessageBox;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Pelralix.TradeTiger.Research;
    /// <summary>
    /// Summary description for GraphContainer.
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Writes the target alert.
        /// </summary>
        /// <param name="itEnergyConsumed">The it energy consumed.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="i">The i.</param>
        /// <param name="oZoneRectangle">The o zone rectangle.</param>
        /// <param name="al">The al.</param>
        private void WriteTargetAlert(ref decimal itEnergyConsumed, ref StringBuilder msg, int i, ZoneRectangleNew oZoneRectangle, AlertList al)
        {
            // Any exception here is logged and swallowed, so the caller may get a msg that is only
            // partly built, or still its old value if the failure came before msg was replaced,
            // while itEnergyConsumed may already be updated.
            try
            {
                // Every entry in AlertList.SerializedAlerts with the same AlertID is collected,
                // duplicates included, so the minimum search below compares all stored copies of
                // this alert.
                List<AlertList> lstAlerts = new List<AlertList>();
                // Starts at DateTime.MaxValue, so when al has no target time the earliest copy
                // found by the minimum search below is kept.
                DateTime? dtTrigger = DateTime.MaxValue;

                // Seeding the minimum with al's own time means a stored copy can only be chosen if
                // its time is at or before al's.
                if (al.DtLastTargetTime != null)
                {
                    dtTrigger = al.DtLastTargetTime;
                }

                foreach (var alert in AlertList.SerializedAlerts)
                {
                    if (al.AlertID == alert.AlertID)
                    {
                        lstAlerts.Add(alert);
                    }
                }

                // Copies with a null last target time are skipped, so they never lower the
                // minimum.
                foreach (AlertList alert in lstAlerts)
                {
                    if (alert.DtLastTargetTime != null)
                    {
                        if (alert.DtLastTargetTime < dtTrigger)
                        {
                            dtTrigger = alert.DtLastTargetTime;
                        }
                    }
                }

                // Picks the alert copy whose last target time equals the earliest one found; if no
                // copy matched by AlertID, dtTrigger keeps al's own time or DateTime.MaxValue and
                // FirstOrDefault returns null, so al itself is used below.
                AlertList altarget = lstAlerts.FirstOrDefault(e => e.DtLastTargetTime == dtTrigger);

                if (altarget != null)
                {
                    // The energy value is recomputed only for a chosen copy whose BuyOrSell is 6,
                    // and only for the two zone tool types; otherwise itEnergyConsumed keeps the
                    // caller's value.
                    if (altarget.BuyOrSell == 6)
                    {
                        // This compares against the four-letter string "null", not a null
                        // reference, so a null U falls through to the subtraction branch.
                        if (altarget.U == "null")
                        {
                            if (oZoneRectangle.toolType == Constants.ToolType.RECTANGLE)
                            {
                                itEnergyConsumed = Math.Round((decimal)oZoneRectangle.Value1, 2) - ((altarget.I * 100) / Math.Round((decimal)oZoneRectangle.Value1, 2));
                            }
                            else if (oZoneRectangle.toolType == Constants.ToolType.ROUNDEDRECTANGLE)
                            {
                                itEnergyConsumed = Math.Round((decimal)oZoneRectangle.Value2, 2) - ((altarget.I * 100) / Math.Round((decimal)oZoneRectangle.Value2, 2));
                            }
                        }
                        else
                        {
                            if (oZoneRectangle.toolType == Constants.ToolType.RECTANGLE)
                            {
                                itEnergyConsumed = Math.Round((decimal)oZoneRectangle.Value1, 2) - Math.Abs(altarget.I);
                            }
                            else if (oZoneRectangle.toolType == Constants.ToolType.ROUNDEDRECTANGLE)
                            {
                                itEnergyConsumed = Math.Round((decimal)oZoneRectangle.Value2, 2) - Math.Abs(altarget.I);
                            }
                        }
                    }
                }

                // If no stored copy was found, the alert passed in supplies the ID, message and
                // other fields written below.
                if (altarget == null)
                {
                    altarget = al;
                }

                // Constants.ExchangeTime is parsed with Convert.ToDateTime and written with a
                // 24-hour HH field as the target hit time.
                string strTargetHitTime = Convert.ToDateTime(Constants.ExchangeTime).ToString("yyyy-MM-dd:HH:mm:ss");

                // A new builder replaces whatever the caller passed in. The settings string is
                // followed directly by GeneralFunctions.ID() with no separator, and every later
                // field ends with "|".
                msg = new StringBuilder();
                msg.Append(Convert.ToString(GeneralFunctions.DictAlertSettings(ChartID)));
                msg.Append(GeneralFunctions.ID()); msg.Append("|");
                msg.Append(2); msg.Append("|");
                msg.Append(altarget.AlertID); msg.Append("|");
                msg.Append(strTargetHitTime); msg.Append("|");
                msg.Append(altarget.Message); msg.Append("|");

                // Any tool type other than RECTANGLE is written as the ROUNDEDRECTANGLE code.
                if (oZoneRectangle.toolType == Constants.ToolType.RECTANGLE)
                { msg.Append((int)Constants.ToolType.RECTANGLE); msg.Append("|"); }
                else
                { msg.Append((int)Constants.ToolType.ROUNDEDRECTANGLE); msg.Append("|"); }

                // A null S or T description is written as an empty field, so the field count stays
                // fixed.
                string sDescription = string.Empty;
                string sDescription1 = string.Empty;
                if (oZoneRectangle.S != null)
                {
                    sDescription = oZoneRectangle.S;
                }
                if (oZoneRectangle.T != null)
                {
                    sDescription1 = oZoneRectangle.T;
                }
                msg.Append(ShareValueAlert(Getxltscrip("ShowLiveRates"))); msg.Append("|");
                msg.Append(oZoneRectangle.ZoneName); msg.Append("|");
                msg.Append(Convert.ToInt32(oZoneRectangle.Time1)); msg.Append("|");
                // Pipe characters are stripped from the descriptions so free text cannot add extra
                // fields to the message.
                msg.Append(Convert.ToString(sDescription).Replace("|", "")); msg.Append("|");
                msg.Append(oZoneRectangle.Value1); msg.Append("|");
                msg.Append(Convert.ToInt32(oZoneRectangle.Time2)); msg.Append("|");
                msg.Append(Convert.ToString(sDescription1).Replace("|", "")); msg.Append("|");
                msg.Append(oZoneRectangle.Value2); msg.Append("|");
                // Boolean display flags are written as "1" or "0".
                msg.Append(oZoneRectangle.BDisplay ? "1" : "0"); msg.Append("|");
                msg.Append(oZoneRectangle.ADisplay ? "1" : "0"); msg.Append("|");
                msg.Append(i); msg.Append("|");

                // These placeholders give the StartPoint.Y reads below an object to read when no
                // matching target tool exists. When several tools match, the last one in
                // oToolHolder wins.
                Target1New target1Alert1 = new Target1New();
                Target1New target2Alert1 = new Target1New();
                Target1New target3Alert1 = new Target1New();

                string scripAlert = SelectedScripForAlert;

                // Stays 0 in MyAnalysis mode, when the container three parents up is not a
                // GraphBaseContainer, or when none of the update sources is set.
                long time = 0;

                if (TypeOfTrigger == WinFormChartConstant.Mode.MyAnalysis)
                {
                    foreach (Target1New targetAlert in oToolHolder.OfType<Target1New>())
                    {
                        if (targetAlert.Name.Equals("Target1"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target1Alert1 = targetAlert;
                            }
                        }
                        if (targetAlert.Name.Equals("Target2"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target2Alert1 = targetAlert;
                            }
                        }
                        if (targetAlert.Name.Equals("Target3"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target3Alert1 = targetAlert;
                            }
                        }
                    }
                }
                else
                {
                    // Both branches scan the target tools in the same way. Only this branch reads
                    // an update time, from the GraphBaseContainer three parents up, and as leaves
                    // baseContainer null for any other type.
                    GraphBaseContainer baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                    if (baseContainer != null)
                    {
                        if (TypeOfTrigger == WinFormChartConstant.Mode.XLT || TypeOfTrigger == WinFormChartConstant.Mode.XLTCalls)
                        {
                            // For XLT and XLTCalls, igcUpdateCall takes precedence and igcUpdateHL
                            // is used only when it is null.
                            if (baseContainer.igcUpdateCall != null)
                                time = baseContainer.igcUpdateCall.UpdateTime;
                            else if (baseContainer.igcUpdateHL != null)
                                time = baseContainer.igcUpdateHL.UpdateTime;
                        }
                        else if (TypeOfTrigger == WinFormChartConstant.Mode.XLTOption)
                        {
                            if (baseContainer.xltoptUpdateCall != null)
                                time = baseContainer.xltoptUpdateCall.UpdateTime;
                        }
                    }

                    foreach (Target1New targetAlert in oToolHolder.OfType<Target1New>())
                    {
                        if (targetAlert.Name.Equals("Target1"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target1Alert1 = targetAlert;
                            }
                        }
                        if (targetAlert.Name.Equals("Target2"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target2Alert1 = targetAlert;
                            }
                        }
                        if (targetAlert.Name.Equals("Target3"))
                        {
                            if (targetAlert.ToolScrips == scripAlert)
                            {
                                target3Alert1 = targetAlert;
                            }
                        }
                    }
                }

                string samco = SearchScrip(altarget.IGCCode);

                // A nonzero Target1 price writes each of the three target prices, or 0 when that
                // alert's DtTargetTime field is null or the string "0". Otherwise Target1's price
                // is written followed by two zeros. Both branches write the same six fields, so
                // the field positions stay the same.
                if (target1Alert1.StartPoint.Y != 0)
                {
                    if (altarget.DtTargetTime1 != null && altarget.DtTargetTime1 != "0")
                    { msg.Append(target1Alert1.StartPoint.Y); msg.Append("|"); }
                    else
                    { msg.Append(0); msg.Append("|"); }
                    if (altarget.DtTargetTime2 != null && altarget.DtTargetTime2 != "0")
                    { msg.Append(target2Alert1.StartPoint.Y); msg.Append("|"); }
                    else
                    { msg.Append(0); msg.Append("|"); }
                    if (altarget.DtTargetTime3 != null && altarget.DtTargetTime3 != "0")
                    { msg.Append(target3Alert1.StartPoint.Y); msg.Append("|"); }
                    else
                    { msg.Append(0); msg.Append("|"); }

                    // The trigger mode, update time and the SearchScrip result for the alert's
                    // IGCCode close the target section.
                    msg.Append(TypeOfTrigger); msg.Append("|");
                    msg.Append(time.ToString()); msg.Append("|");
                    msg.Append(samco);
                }
                else
                {
                    msg.Append(target1Alert1.StartPoint.Y); msg.Append("|");
                    msg.Append(0); msg.Append("|");
                    msg.Append(0); msg.Append("|");
                    msg.Append(TypeOfTrigger); msg.Append("|");
                    msg.Append(time.ToString()); msg.Append("|");
                    msg.Append(samco);
                }

                // The tail matches the one in HorLineModifyAlert: U, TradingScrip, the alert's
                // Unix Date written with the 12-hour hh field, then "|" and character 27 as the
                // terminator.
                msg.Append("|"); msg.Append(altarget.U);
                msg.Append("|"); msg.Append(altarget.TradingScrip);
                msg.Append("|");
                string time1 = (ConstantsClass.FromUnixTime(altarget.Date)).ToString("yyyy-MM-dd:hh:mm:ss");
                msg.Append(time1);
                msg.Append('|');
                msg.Append(((char)27).ToString());
            }
            catch (Exception ven)
            {
                // The message and stack trace are logged, and nothing is rethrown to the caller.
                Logger.Logger.LogException(GeneralEvents.Reference, this, "Chart target alert exception: " + ven.Message + " " + ven.StackTrace);
            }
        }

        /// <summary>
        /// Horizontals the line modify alert.
        /// </summary>
        /// <param name="e">The point of the mouse event.</param>
        /// <param name="sb">The sb.</param>
        /// <param name="itIme">The it ime.</param>
        /// <param name="value">The value.</param>
        /// <param name="flagHor">if set to <c>true</c> [flag hor].</param>
        /// <param name="oHorizontalLine">The o horizontal line.</param>
        /// <param name="oldHor">The old hor.</param>
        public void HorLineModifyAlert(System.Drawing.Point e, ref System.Text.StringBuilder sb, int itIme, float value, ref bool flagHor, HorizontalLineNew oHorizontalLine, HorizontalLineNew oldHor)
        {
            try
            {
                // A blank symbol means the line is not tied to a graph, and the method returns
                // without moving it or touching its alerts.
                string graphName = GetSymbol(oHorizontalLine);

                if (graphName.Trim().Length == 0)
                {
                    return;
                }
                else
                {
                    // The alert path runs only if at least one alert has V equal to 1 and is not
                    // target hit; otherwise the line is just moved in the else branch below.
                    if (oHorizontalLine.oAlerts.Count(e1 => (e1.V == 1 && !e1.IsTargetHit)) > 0)
                    {
                        foreach (AlertList alert in oHorizontalLine.oAlerts)
                        {
                            // This uses the same skip test as the modify loop further down, so
                            // both loops pass over the same alerts.
                            if ((alert.A != 0 || alert.A != null) && alert.DtTriggerTime != null)
                            {
                                continue;
                            }
                            else if (!IsHeartHit(alert.AlertID))
                            {
                                // When axj is not set, the alert is only logged and the loop goes
                                // on, so flagHor keeps the value the caller passed in if no alert
                                // reaches axj.
                                if (axj != null)
                                {
                                    // The price is rounded to two decimals first; for example
                                    // 123.456 becomes 123.46.
                                    flagHor = axj(alert, oHorizontalLine, ChartID, Math.Round((decimal)value, 2), false, this);

                                    // The first alert for which axj returns false stops the loop
                                    // and redraws. flagHor is then false, so the line is not moved
                                    // and no message is sent.
                                    if (!flagHor)
                                    {
                                        refreshdrawing(IndicatorType.Select);
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                }
                                else
                                {
                                    Logger.Logger.LogException(GeneralEvents.Reference, this, "Chart alert error: " + alert.AlertID + " for chart " + Convert.ToString(ChartID));
                                }

                            }
                        }//foreach

                        if (flagHor)
                        {
                            // Only reached after every checked alert returned true, or when no
                            // alert reached axj and the caller's flagHor was true.
                            String oMessage = "Do you want to modify the level of the alert ProvideAlerts?";
                            String caption = "Confirm";


                            CustomMessageBox.CustomMessageBox.MessageBoxResult result;
                            result = CustomMessageBox.CustomMessageBox.Show(oMessage, caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                // The new level is stored globally before the alerts are
                                // processed.
                                GlobalChartSettings.SelectedHoriZontalVal = value;

                                #region Start modify alert proc
                                foreach (AlertList al in oHorizontalLine.oAlerts)
                                {
                                    // Each alert message carries the exchange time, not local
                                    // time, formatted with a 24-hour HH.
                                    string strTriggerTime = Convert.ToDateTime(Constants.ExchangeTime).ToString("yyyy-MM-dd:HH:mm:ss");

                                    if ((al.A != 0 || al.A != null) && al.DtTriggerTime != null) { continue; } //condition for target alert

                                    // Unhit alerts get a modify message; alerts already hit are
                                    // reported with SendHitAlertToServer and followed by
                                    // DeleteAlert.
                                    if (!(IsHeartHit(al.AlertID)))    // check if alert is hit or not.
                                    {
                                        // A new builder is made for each alert, so after the loop
                                        // sb holds only the last message built. The fields are
                                        // settings plus ID, type 2, alert ID, exchange time,
                                        // message, 6, scrip name, user ID, new price, time, U,
                                        // TradingScrip, date and character 27.
                                        sb = new StringBuilder();
                                        sb.Append(Convert.ToString(GeneralFunctions.DictAlertSettings(ChartID)));
                                        sb.Append(GeneralFunctions.ID()); sb.Append("|");
                                        int alertType = 2;
                                        sb.Append(alertType); sb.Append("|");
                                        sb.Append(al.AlertID); sb.Append("|");
                                        sb.Append(strTriggerTime); sb.Append("|");
                                        sb.Append(al.Message); sb.Append("|");
                                        sb.Append(6); sb.Append("|");  //modify alert
                                        sb.Append(ScripNameAlert); sb.Append("|");
                                        sb.Append(UserInfo.UserID); sb.Append("|");
                                        sb.Append(value); sb.Append("|");
                                        sb.Append(itIme);
                                        sb.Append("|"); sb.Append(al.U);
                                        sb.Append("|"); sb.Append(al.TradingScrip);
                                        sb.Append("|");
                                        string time = (ConstantsClass.FromUnixTime(al.Date)).ToString("yyyy-MM-dd:hh:mm:ss");
                                        sb.Append(time);
                                        sb.Append('|');
                                        sb.Append(((char)27).ToString());
                                        // When axk is not set, the message is built but not sent.
                                        if (axk != null)
                                            axk(Convert.ToString(sb));
                                    }
                                    else
                                    {
                                        SendHitAlertToServer(al);
                                        // DeleteAlert has its own catch, so a failure there is
                                        // logged and the remaining alerts are still processed.
                                        try
                                        {
                                            DeleteAlert();
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.LogException(GeneralEvents.Reference, this, "Chart alert modify exception: " + ex.Message + ex.StackTrace);
                                        }
                                    }
                                }
                                #endregion


                                // The line is moved to the price under the mouse Y, the change is
                                // pushed to linked charts, a small area is redrawn, the selection
                                // point and release state are recorded, and the drawings are saved
                                // before the mouse-leave handling.
                                oHorizontalLine.SetLocation(ConvertfromScreen(e.Y, graphName));
                                Update(EventArgs.Empty);

                                DataSendEventHandler.PerformAction(getKSG(), IndicatorType.Select, ChartLinked);

                                // Only a 10 by 10 square around the horizontal centre at the mouse
                                // Y is invalidated; with a client width of 800 it starts at x 395
                                // and y e.Y - 5.
                                Invalidate(new Rectangle(this.ClientSize.Width / 2 - 5, e.Y - 5, 10, 10));
                                SelectTool.SelectedPt.X = e.X;
                                SelectTool.SelectedPt.Y = e.Y;
                                SelectToolSelection.SelectedButReleased = eSelectToolSelection.SelectedButReleased;

                                ConstantsClass.GetFileSize(oldHor, oHorizontalLine);

                                oToolHolder.FireDrawingSaveEvent(this);

                                ParentMouseLeave(this, false);
                            }
                            else
                            {
                                // Choosing No only redraws, so the line keeps its old location and
                                // no alert messages are sent.
                                refreshdrawing(IndicatorType.Select);

                                return;
                            }
                        }
                    }
                    else
                    {
                        // Same move sequence as the confirmed path, without the GetFileSize call,
                        // because there are no live alerts to update.
                        oHorizontalLine.SetLocation(ConvertfromScreen(e.Y, graphName));
                        Update(EventArgs.Empty);

                        DataSendEventHandler.PerformAction(getKSG(), IndicatorType.Select, ChartLinked);

                        Invalidate(new Rectangle(this.ClientSize.Width / 2 - 5, e.Y - 5, 10, 10));
                        SelectTool.SelectedPt.X = e.X;
                        SelectTool.SelectedPt.Y = e.Y;
                        SelectToolSelection.SelectedButReleased = eSelectToolSelection.SelectedButReleased;
                        oToolHolder.FireDrawingSaveEvent(this);

                        ParentMouseLeave(this, false);
                    }
                }
            }
            catch (Exception en)
            {
                // The whole method logs and swallows exceptions, so a failure partway through can
                // leave the line moved but not saved, or some alerts updated and others not.
                Logger.Logger.LogException(GeneralEvents.Reference, this, "Chart alert modify exception: " + en.Message + " " + en.StackTrace);
            }

        }

        /// <summary>
        /// Make selected zone as open zone
        /// </summary>
        private void setOpenToSelectedZoneOne()
        {
            // ContainsKey is checked first so a missing Key21 entry skips the work instead of
            // throwing on the indexer.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Key21))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.Key21])
                {
                    List<ZoneRectangleNew> lstZones = new List<ZoneRectangleNew>();
                    // Zones are first copied to a separate list, because removing items from a
                    // standard .NET collection during its own foreach throws.
                    foreach (ITool oItool in lstTools)
                    {
                        if (oItool.ToolType == Constants.ToolType.ROUNDEDRECTANGLE || oItool.ToolType == Constants.ToolType.RECTANGLE)
                            lstZones.Add((ZoneRectangleNew)oItool);
                    }

                    // Only zones that are currently selected are removed; unselected zones stay in
                    // lstTools.
                    foreach (ZoneRectangleNew oZoneRectangle in lstZones)
                    {
                        if (oZoneRectangle.IsSelected)
                        {
                            bool result = lstTools.Remove(oZoneRectangle);
                        }
                    }

                    // The overload that takes a number is called with 1 whether or not any zone
                    // was removed.
                    WriteTargetAlert(1);
                }
            }
        }

        /// <summary>
        /// Make selected zone as closed zone
        /// </summary>
        private void setClosedToSelectedZoneOne()
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Key21))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.Key21])
                {
                    // Only zones with Iscenter set are candidates, and ToList takes a copy so that
                    // lstTools can be changed in the loop.
                    var result = from toolitem in lstTools.OfType<ZoneRectangleNew>()
                                 where toolitem.Iscenter == true
                                 select toolitem;
                    List<ZoneRectangleNew> lstZones = result.ToList();
                    foreach (ZoneRectangleNew oZoneRectangle in lstZones)
                    {
                        if (oZoneRectangle.IsSelected)
                        {
                            bool status = lstTools.Remove(oZoneRectangle);
                        }
                    }
                    // Called with 2 even when no selected zone matched.
                    WriteTargetAlert(2);
                }
            }
        }

        /// <summary>
        /// Delete all zones
        /// </summary>
        private void DeleteAllZones()
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Key21))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.Key21])
                {
                    // Only zones with Isright set are candidates, and only the selected ones among
                    // them are removed, not every zone.
                    var result = from toolitem in lstTools.OfType<ZoneRectangleNew>()
                                 where toolitem.Isright == true
                                 select toolitem;
                    List<ZoneRectangleNew> lstZones = result.ToList();
                    foreach (ZoneRectangleNew oZoneRectangle in lstZones)
                    {
                        if (oZoneRectangle.IsSelected)
                        {
                            bool status = lstTools.Remove(oZoneRectangle);
                        }
                    }
                    // Called with 3 even when no selected zone matched.
                    WriteTargetAlert(3);
                }
            }
        }
    }
}
