/*
 * Handles dragging an entry, stop or target line that belongs to buy/sell zones on a chart, and
 * bulk-clearing those levels, by revalidating, recomputing and rewriting the conditional alerts
 * stored on each zone. ModifyEntryStopTargetAlert finds the zones tied to the moved line and
 * checks each alert with MapTypeValidation. It submits each through the axj delegate, and only
 * after one Yes confirmation applies the new price and rewrites the alerts.
 * DeleteEntryStopTargetAllAlert runs the same rewrite path over every zone in lstTools after its
 * own confirmation. Both finish with the same order of steps: save chart storage, reset the select
 * tool, write the temp tool file and call LocalTokenChecl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using ActiproSoftware.Windows.Controls.Docking;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Security.Cryptography;
using DevExpress.Xpf.Core.Native;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using CommonMessageBoxBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using CommonMessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using CommonMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using Control = System.Windows.Controls.Control;
using TextBlock = System.Windows.Controls.TextBlock;
using Type = System.Type;
using Point = System.Windows.Point;
using UserControl = System.Windows.Forms.UserControl;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;
namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// This is one tradeTiger chart window
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Area

        /// <summary>
        /// This function modifies the alerts of the entry, stop or target of all
        /// buy / sell zones that belong to the moved line.
        /// </summary>
        /// <returns>true if the modification was confirmed</returns>
        public bool ModifyEntryStopTargetAlert(ref decimal alertPrice, ref StringBuilder sb, int itIme, Target1New oLine, float val1)
        {
            // The return value. It becomes true only after the user answers Yes and the new line
            // price has been applied, or when a triggered alert matches the line type. Every other
            // exit returns false.
            bool flag = false;
            try
            {
                // Overwritten by each axj call, so after the loops it holds the result of the last
                // submitted alert only. It stays false if every alert was skipped, and then no
                // confirmation dialog is shown.
                bool IsSuccessStatus = false;
                List<ZoneRectangleNew> listFindedArea = GetBuySellZoneRectangler(oLine);
                // With no zones tied to the line, the new price is still applied to the line, but
                // no alert is touched and false is returned.
                if (listFindedArea == null || listFindedArea.Count() == 0)
                {
                    UpdatePriceTargetAndEntryStopLossValue(oLine, val1);
                    return flag;
                }
                if (listFindedArea != null || listFindedArea.Count() > 0)
                {
                    // Each zone is validated and submitted alert by alert before anything is
                    // committed. Nothing is written back to the zones until the confirmation
                    // dialog further down.
                    foreach (ZoneRectangleNew item in listFindedArea)
                    {
                        foreach (AlertList itemFound in item.isConditionalAlert)
                        {
                            decimal? alertPriceNew = itemFound.Price;
                            // Alerts that carry a price go on to the trigger check. Each alert,
                            // triggered or not, then reaches the isRemovable/axj filter below.
                            if (!(alertPriceNew == 0 && itemFound.Price == null))
                            {
                                DateTime? triggerTime = itemFound.TriggerTime;
                                if (triggerTime.HasValue)
                                {
                                    // Remarks must be at least 18 characters long here, or the
                                    // indexer throws and the outer catch returns false. When the
                                    // character at index 17 equals the first letter of the line's
                                    // tool type name, the method returns true at once. In that
                                    // case no validation, confirmation or update takes place.
                                    char actionChar = itemFound.Remarks[17];
                                    if (actionChar.ToString() == oLine.TTYPE.ToString().Substring(0, 1).ToString())
                                    {
                                        return true;
                                    }
                                }
                            }

                            // Alerts with an empty isRemovable, and every alert when axj is not
                            // set, bypass validation and submission entirely. Such alerts
                            // therefore cannot set IsSuccessStatus.
                            if (string.IsNullOrEmpty(itemFound.isRemovable) || axj == null)
                            {
                                continue;
                            }
                            // val1 is passed into the parameter slot matching the dragged line:
                            // entry for firestarRectangle, stop for SLRectangle, target for
                            // TarRectangle. MapTypeValidation then substitutes it for that line's
                            // current price. For example, dragging a stop line to 95 calls
                            // MapTypeValidation(..., 0, 95, 0), so only the stop price is
                            // replaced.
                            if (oLine.TTYPE == ToolType.firestarRectangle)
                            {
                                if (MapTypeValidation(item.ztype.ToString(), item.SP, item.EP, itemFound, val1, 0, 0) == false)
                                {
                                    ChartToolBox.SelectTool(IndicatorType.Select);
                                    // A rejected level ends the method before any confirmation,
                                    // so the remaining zones are not checked and nothing is
                                    // applied.
                                    return flag;
                                }
                            }
                            if (oLine.TTYPE == ToolType.SLRectangle)
                            {
                                if (MapTypeValidation(item.ztype.ToString(), item.SP, item.EP, itemFound, 0, val1, 0) == false)
                                {
                                    ChartToolBox.SelectTool(IndicatorType.Select);
                                    return flag;
                                }
                            }
                            if (oLine.TTYPE == ToolType.TarRectangle)
                            {
                                if (MapTypeValidation(item.ztype.ToString(), item.SP, item.EP, itemFound, 0, 0, val1) == false)
                                {
                                    ChartToolBox.SelectTool(IndicatorType.Select);
                                    return flag;
                                }
                            }

                            // alertPrice is a ref parameter and is overwritten for each alert. The
                            // value computed for one alert is therefore the input to
                            // CalculatedPrice for the next, and the caller sees the last one.
                            alertPrice = CalculatedPrice(alertPrice, item, item.SP, item.EP, itemFound);
                            // The final false argument and this chart are passed along with the
                            // alert, its zone and the chart's ScriptToken. A false result stops
                            // submission for this zone.
                            IsSuccessStatus = axj(itemFound, item, ScriptToken, alertPrice, false, this);

                            if (!IsSuccessStatus)
                            {
                                ChartToolBox.SelectTool(IndicatorType.Select);
                                // break leaves only the current zone's alert loop. The outer loop
                                // continues with the next zone, whose axj results can set
                                // IsSuccessStatus back to true.
                                break;
                            }
                        }
                    }
                    if (IsSuccessStatus)
                    {
                        // A single Yes/No question covers all zones and alerts found above.
                        // Nothing has been changed yet at this point.
                        var result = MessageBoxAlert.ShowMessageBox(ResourcesMessage.AlertModifyTP, "Alert" + "", CommonMessageBoxBoxButton.YesNo, CommonMessageBoxIcon.Question);
                        if (result == CommonMessageBoxResult.Yes)
                        {
                            // The line price is applied first, so the alert rewrite and the saves
                            // below work against the moved line.
                            UpdatePriceTargetAndEntryStopLossValue(oLine, val1);
                            flag = true;
                            foreach (ZoneRectangleNew item in listFindedArea)
                            {
                                bool isNoAlert;
                                // Sell zones take their no-alert flag from SELLNOALERT, and every
                                // other zone type takes it from NOALERT. The chosen value goes
                                // into the copy built next.
                                if (item.ztype == ToolType.SellRectangle)
                                {
                                    isNoAlert = item.SELLNOALERT;
                                }
                                else
                                {
                                    isNoAlert = item.NOALERT;
                                }
                                // A fresh zone built from the current zone's orders, IDs, prices
                                // and gain/loss fields, plus the current Mode, is handed to
                                // UpdateOrderReferenceInZone together with the original zone after
                                // its alerts are rewritten.
                                Pelralix.TradeTiger.Chart.ZoneRectangleNew oZoneNew = new Pelralix.TradeTiger.Chart.ZoneRectangleNew(
                                            item.EntryOrder, item.StopLossOrder, item.Target1Order, item.toolID, item.squareoffToolID, item.squareoffOrderID, item.lineFirestarOrder, true, item.entryOrderID, item.slOrderID, item.SP, item.EP, item.TargetSp, item.TargetEp, item.Target1Order, item.Stop_OrderId, item.StopLossCancelOrderId,
                                            item.EntryDw_Loss, item.Entry_Gain, item.Entry_Loss, item.Stop_Loss_Gain, item.Stop_Loss_Loss, item.Target1_Gain, item.Target1_Loss, item.Target2_Gain, item.Target2_Loss, item.Target3_Gain, item.Target3_Loss,
                                            item.mTarget2, isNoAlert, item.mTarget3, item.TargetIsBuy, item.StopIsBuy, item.EntryIsBuy,
                                            item.EntryGainCalcInOverallProfitLoss, item.EntryLossCalcInOverallProfitLoss, item.Stop_Loss_Loss_CalcInOverallProfitLoss, item.Stop_Loss_Gain_CalcInOverallProfitLoss,
                                            Mode.ToString(), false, "", "", item.gRectangleNo2);

                                foreach (AlertList alertLst in item.isConditionalAlert)
                                {
                                    if (oLine.TTYPE == ToolType.firestarRectangle)
                                    {
                                        // Moving an entry line to 0 sets all three modified values
                                        // on every alert of the zone to "0". This happens before
                                        // the skip rules, so skipped alerts get the values as
                                        // well.
                                        if (val1 == 0)
                                        {
                                            alertLst.ModifiedEntry = val1.ToString();
                                            alertLst.ModifiedStop = val1.ToString();
                                            alertLst.ModifiedTarget = val1.ToString();
                                        }
                                    }
                                    // Each line type skips the alerts for which IsModifyActionType
                                    // reports its action, plus the alerts whose matching remarks
                                    // field is empty. Entry lines pair with
                                    // isTargetEntry2Remarks3, stop lines with
                                    // isTargetEntry2Remarks1 and target lines with
                                    // isTargetEntry2Remarks, the same pairing MapTypeValidation
                                    // uses.
                                    if (IsModifyActionType(alertLst, "EntryAction") && oLine.TTYPE == ToolType.firestarRectangle)
                                    {
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(alertLst.isTargetEntry2Remarks3) && oLine.TTYPE == ToolType.firestarRectangle)
                                    {
                                        continue;
                                    }
                                    if (IsModifyActionType(alertLst, "StopAction") && oLine.TTYPE == ToolType.SLRectangle)
                                    {
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(alertLst.isTargetEntry2Remarks1) && oLine.TTYPE == ToolType.SLRectangle)
                                    {
                                        continue;
                                    }
                                    if (IsModifyActionType(alertLst, "TargetAction") && oLine.TTYPE == ToolType.TarRectangle)
                                    {
                                        continue;
                                    }
                                    if (string.IsNullOrEmpty(alertLst.isTargetEntry2Remarks) && oLine.TTYPE == ToolType.TarRectangle)
                                    {
                                        continue;
                                    }
                                    // Alerts without isRemovable only get their no-alert value
                                    // reset. Alerts with it are rebuilt through
                                    // UpdateOrCreateAlert.
                                    if (string.IsNullOrEmpty(alertLst.isRemovable))
                                    {
                                        SetIsNoAlertValueInSplInstruction(alertLst);
                                        // The helper-rectangle reset has its own try so a failure
                                        // is logged and the loop continues with the next alert.
                                        // Without it, the outer catch would abandon the remaining
                                        // zones and the saves.
                                        try
                                        {
                                            ResetIsNoAlertValueInHelperRectangle();
                                        }
                                        catch (Exception wtfe)
                                        {
                                            GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Concat(ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
                                        }
                                    }
                                    else
                                    {
                                        // sb is filled by reference and, when axk is set, its text
                                        // is passed to axk once per rebuilt alert.
                                        UpdateOrCreateAlert(ref alertPrice, ref sb, itIme, item, alertLst);
                                        if (axk != null)
                                        {
                                            axk(sb.ToString());
                                        }
                                    }
                                }
                                // Runs once per zone, after all of that zone's alerts are
                                // rewritten.
                                UpdateOrderReferenceInZone(oZoneNew, item);
                            }
                            // Persisting storage, returning to the select tool, writing the temp
                            // tool file and calling LocalTokenChecl happen once, after all zones
                            // are done.
                            SaveChartStorageAfterValidation(this, Constant.GetConstantInstance());
                            ToolBox.SelectTool(IndicatorType.Select, DrawingArea);
                            ChartToolBox.SetSelectToolSelection(eSelectToolSelection.SelectedButReleased);
                            ChartToolBox.SaveChartToolsAndIndicatorInTempFile(oToolHolder, this);
                            LocalTokenChecl(this, false);
                        }
                        else
                        {
                            // Answering No leaves prices and alerts unchanged and only restores
                            // the select tool, so the method returns false.
                            ChartToolBox.SelectTool(IndicatorType.Select);
                        }
                    }
                }
                return flag;
            }
            catch (Exception wtfe)
            {
                // Any exception is logged and the current flag is returned. If the exception
                // happens after confirmation, the result is true even though the remaining zones
                // and saves were skipped.
                GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Format(ErrorMessages.Component_Event_Exception_Message,ClassAndMethodName,ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
                return flag;
            }
        }
        /// <summary>
        /// Clears the modified entry, stop and target values of the conditional alerts on every
        /// zone in lstTools, not just those tied to one line. Confirmation is asked before anything
        /// changes, and the same rewrite and save sequence as the modify path is reused. Returns
        /// true once the user answers Yes.
        /// </summary>
        public bool DeleteEntryStopTargetAllAlert(ref decimal alertPrice, ref StringBuilder sb, int itIme)
        {
            bool flag = false;
            try
            {
                var result = MessageBoxAlert.ShowMessageBox(ResourcesMessage.AlertDeleteAllTP, "Alert" + "", CommonMessageBoxBoxButton.YesNo, CommonMessageBoxIcon.Question);
                if (result == CommonMessageBoxResult.Yes)
                {
                    bool isNoAlert;
                    // Set before the loop, so an exception during the rewrite still returns true
                    // from the catch below.
                    flag = true;
                    // Every zone on the chart is processed, regardless of its type or the line
                    // that triggered the call.
                    foreach (ZoneRectangleNew item in lstTools.OfType<ZoneRectangleNew>())
                    {
                        if (item.ztype == ToolType.SellRectangle)
                        {
                            isNoAlert = item.SELLNOALERT;
                        }
                        else
                        {
                            isNoAlert = item.NOALERT;
                        }
                         Pelralix.TradeTiger.Chart.ZoneRectangleNew oZoneNew = new Pelralix.TradeTiger.Chart.ZoneRectangleNew(
                            item.EntryOrder, item.StopLossOrder, item.Target1Order, item.toolID, item.squareoffToolID, item.squareoffOrderID, item.lineFirestarOrder, true, item.entryOrderID, item.slOrderID, item.SP, item.EP, item.TargetSp, item.TargetEp, item.Target1Order, item.Stop_OrderId, item.StopLossCancelOrderId,
                            item.EntryDw_Loss, item.Entry_Gain, item.Entry_Loss, item.Stop_Loss_Gain, item.Stop_Loss_Loss, item.Target1_Gain, item.Target1_Loss, item.Target2_Gain, item.Target2_Loss, item.Target3_Gain, item.Target3_Loss,
                            item.mTarget2, isNoAlert, item.mTarget3, item.TargetIsBuy, item.StopIsBuy, item.EntryIsBuy,
                            item.EntryGainCalcInOverallProfitLoss, item.EntryLossCalcInOverallProfitLoss, item.Stop_Loss_Loss_CalcInOverallProfitLoss, item.Stop_Loss_Gain_CalcInOverallProfitLoss,
                            Mode.ToString(), false, "", "", item.gRectangleNo2);

                        foreach (AlertList alertLst in item.isConditionalAlert)
                        {
                            if (!string.IsNullOrEmpty(alertLst.isRemovable))
                            {
                                // Remarks must hold at least 15 '$'-separated fields, or the index
                                // below throws and the outer catch ends the method without saving.
                                // For example, "a$b" splits into 2 fields, and remarks[12] throws.
                                string[] remarks = alertLst.Remarks.Split(new char[] { '$' });
                                // Only alerts with something in field 12, 13 or 14 are rebuilt.
                                // Alerts whose three fields are all empty are left as they are.
                                if (remarks[12] != "" || remarks[13] != "" || remarks[14] != "")
                                {
                                    // Clearing the three modified values before
                                    // UpdateOrCreateAlert makes the rebuilt alert carry no
                                    // modified entry, stop or target.
                                    alertLst.ModifiedEntry = "";
                                    alertLst.ModifiedStop = "";
                                    alertLst.ModifiedTarget = "";

                                    UpdateOrCreateAlert(ref alertPrice, ref sb, itIme, item, alertLst);
                                    if (axk != null)
                                    {
                                        axk(sb.ToString());
                                    }
                                }
                            }
                            else
                            {
                                // Non-removable alerts get the same no-alert reset as in the
                                // modify path, with a separate catch so one failure does not stop
                                // the loop.
                                SetIsNoAlertValueInSplInstruction(alertLst);
                                try
                                {
                                    ResetIsNoAlertValueInHelperRectangle();
                                }
                                catch (Exception wtfe)
                                {
                                    GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Concat(ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
                                }
                            }
                        }
                        UpdateOrderReferenceInZone(oZoneNew, item);
                    }
                    // Same closing order as the modify path, run once after all zones.
                    SaveChartStorageAfterValidation(this, Constant.GetConstantInstance());
                    ToolBox.SelectTool(IndicatorType.Select, DrawingArea);
                    ChartToolBox.SetSelectToolSelection(eSelectToolSelection.SelectedButReleased);
                    ChartToolBox.SaveChartToolsAndIndicatorInTempFile(oToolHolder, this);
                    LocalTokenChecl(this, false);
                }
                else
                {
                    ChartToolBox.SelectTool(IndicatorType.Select);
                }
                return flag;
            }
            catch (Exception wtfe)
            {
                GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Format(ErrorMessages.Component_Event_Exception_Message, ClassAndMethodName, ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
                return flag;
            }
        }

        /// <summary>
        /// Returns the text after the last '$' in s, or the whole string when it has no '$'. For
        /// example, "x$y$StopAction" gives "StopAction". A null s throws inside the try, is logged,
        /// and an empty string is returned.
        /// </summary>
        private string GetModifyActionType(string s)
        {
            string result = string.Empty;
            try
            {
                result = s.Split(new char[] { '$' }).ToList().Last();
            }
            catch (Exception wtfe)
            {
                 GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Format(ErrorMessages.Component_Event_Exception_Message, ClassAndMethodName, ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
            }

            return result;
        }

        #region SELL TO BUY , BUY TO SELL SWITCH MODE BETWEEN TRIGGER PRICE IN SL %:
        /// <summary>
        /// This method validates the mouse hovering over the entry line , 
        /// target line and stoploss line is with in the range .
        /// </summary>
        /// <param name="zoneTooltype">takes account of tool type</param>
        /// <param name="modifiedSp">takes account of modified entry area</param>
        /// <param name="modifiedEp">takes account of modifide target</param>
        /// <param name="alert">takes account of alert</param>
        /// <param name="ModifiedEntry">takes account of modifide entry area</param>
        /// <param name="ModifiedStop">takes account of modifide stop area</param>
        /// <param name="ModifiedTarget">takes account of modifide target area</param>
        /// <returns></returns>
        public bool MapTypeValidation(string zoneTooltype, float modifiedSp, float modifiedEp, Pelralix.TradeTiger.Global.AlertList alert, float ModifiedEntry=0, float ModifiedStop=0, float ModifiedTarget=0)
        {
            try
            {
                if (this != null)
                {
                    Target1New target1NewBuyZone = new Target1New();
                    Target1New target1NewSellZone = new Target1New();
                    Target1New target1NewStopZone = new Target1New();
                    string token = Token;
                    // In MyAnalysis mode the lines are looked up in oToolHolder, and otherwise in
                    // lstTools. Only lines whose Token_ID equals this chart's Token are
                    // considered.
                    if (this.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        // If several lines of one type share the token, the last one enumerated
                        // wins. If none matches, that slot keeps the freshly constructed
                        // Target1New.
                        foreach (Target1New target1New in oToolHolder.OfType<Target1New>())
                        {
                            if (target1New.TTYPE.ToString().Equals(ToolType.firestarRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewBuyZone = target1New;
                                }
                            }
                            if (target1New.TTYPE.ToString().Equals(ToolType.SLRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewStopZone = target1New;
                                }
                            }
                            if (target1New.TTYPE.ToString().Equals(ToolType.TarRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewSellZone = target1New;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Target1New target1New in lstTools.OfType<Target1New>())
                        {
                            if (target1New.TTYPE.ToString().Equals(ToolType.firestarRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewBuyZone = target1New;
                                }
                            }
                            if (target1New.TTYPE.ToString().Equals(ToolType.SLRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewStopZone = target1New;
                                }
                            }
                            if (target1New.TTYPE.ToString().Equals(ToolType.TarRectangle.ToString()))
                            {
                                if (target1New.Token_ID == token)
                                {
                                    target1NewSellZone = target1New;
                                }
                            }
                        }
                    }
                    float buyzonePrice = 0;
                    float stopzonePrice = 0;
                    float sellzonePrice = 0;
                    // A nonzero override replaces the found line's price, so only the dragged line
                    // uses its new position. Zero is treated as no override. For example,
                    // ModifiedStop 95 gives stopzonePrice 95, while buy and sell keep their lines'
                    // prices.
                    if (ModifiedEntry != 0)
                    {
                        buyzonePrice = ModifiedEntry;
                    }
                    else
                    {
                        buyzonePrice = target1NewBuyZone.Price;
                    }
                    if (ModifiedStop != 0)
                    {
                        stopzonePrice = ModifiedStop;
                    }
                    else
                    {
                        stopzonePrice = target1NewStopZone.Price;
                    }
                    if (ModifiedTarget != 0)
                    {
                        sellzonePrice = ModifiedTarget;
                    }
                    else
                    {
                        sellzonePrice = target1NewSellZone.Price;
                    }
                    /*BUY TYPE TOOL Type TOOLTIP*/
                    if(zoneTooltype.Equals(ToolType.BuyRectangle.ToString()))
                    {
                        // For buy zones, an entry price below the target price is rejected, but
                        // only when both prices are nonzero and the alert has a non-empty
                        // isTargetEntry2Remarks. For example, entry 100 with target 110 fails.
                        if (target1NewBuyZone != null && target1NewSellZone != null && sellzonePrice != 0 && buyzonePrice != 0)
                        {
                            if (buyzonePrice < sellzonePrice)
                            {
                                if (alert.isTargetEntry2Remarks != null)
                                {
                                    if (alert.isTargetEntry2Remarks != "")
                                    {
                                        var result = MessageBoxAlert.ShowMessageBox("sell area cannot be above buy area");
                                        return false;
                                    }
                                }
                            }
                        }
                        // For buy zones, an entry above the stop is rejected when both are nonzero
                        // and isTargetEntry2Remarks1 is non-empty. For example, entry 100 with
                        // stop 95 fails.
                        if (target1NewBuyZone != null && target1NewStopZone != null && buyzonePrice > stopzonePrice && stopzonePrice != 0 && buyzonePrice != 0)
                        {
                            if (alert.isTargetEntry2Remarks1 != null)
                            {
                                if (alert.isTargetEntry2Remarks1 != "")
                                {
                                    var result = MessageBoxAlert.ShowMessageBox("sell area cannot be above buy area");
                                    return false;
                                }
                            }
                        }
                        // For buy zones, an entry price above the zone's SP is rejected when
                        // isTargetEntry2Remarks3 is non-empty. For example, entry 102 with SP 100
                        // fails.
                        if (target1NewBuyZone != null && buyzonePrice != 0 && buyzonePrice > modifiedSp) 
                        {
                          if (alert.isTargetEntry2Remarks3 != null)
                            {
                                if (alert.isTargetEntry2Remarks3 != "")
                                {
                                    var result = MessageBoxAlert.ShowMessageBox("current price is below buy area");
                                    return false;
                                }
                            }
                        }
                    }
                    /*SELL TYPE TOOL Type TOOLTIP*/
                    if (zoneTooltype.Equals(ToolType.SellRectangle.ToString()))
                    {
                        // Sell zones use the mirror comparisons, and the same remarks field gates
                        // each check. An entry above the target is rejected, for example entry 110
                        // with target 100.
                        if (target1NewBuyZone != null && target1NewSellZone != null && buyzonePrice > sellzonePrice && sellzonePrice != 0 && buyzonePrice != 0)
                        {
                                if (alert.isTargetEntry2Remarks != null)
                                {
                                    if (alert.isTargetEntry2Remarks != "")
                                    {
                                        var result = MessageBoxAlert.ShowMessageBox("buy area cannot be below sell area");
                                        return false;
                                    }
                                }
                        }
                        // For sell zones, an entry below the stop is rejected when both are
                        // nonzero and isTargetEntry2Remarks1 is non-empty. For example, entry 100
                        // with stop 105 fails.
                        if (target1NewBuyZone != null && target1NewStopZone != null && buyzonePrice < stopzonePrice && stopzonePrice != 0 && buyzonePrice != 0)
                        {
                                if (alert.isTargetEntry2Remarks1 != null)
                                {
                                    if (alert.isTargetEntry2Remarks1 != "")
                                    {
                                        var result = MessageBoxAlert.ShowMessageBox("buy area cannot be below sell area");
                                        return false;
                                    }
                                }
                        }
                        // For sell zones, the entry is compared with EP instead of SP. For
                        // example, entry 98 with EP 100 fails when isTargetEntry2Remarks3 is
                        // non-empty.
                        if (target1NewBuyZone != null && buyzonePrice != 0 && buyzonePrice < modifiedEp) 
                        {
                                if (alert.isTargetEntry2Remarks3 != null)
                                {
                                    if (alert.isTargetEntry2Remarks3 != "")
                                    {
                                        var result = MessageBoxAlert.ShowMessageBox("current price is above buy area");
                                        return false;
                                    }
                                }
                        }
                    }
                }
                // Zone types other than buy and sell, and alerts whose gating remarks are null or
                // empty, always pass.
                return true;
            }
            catch (Exception wtfe)
            {
                // Any exception counts as a failed validation, so the calling modify path stops
                // without applying the move.
                GeneralErrorLog.WriteLog(GeneralEvents.Reference, this, string.Format(ErrorMessages.Component_Event_Exception_Message, ClassAndMethodName, ExceptionHelper.GetExceptionMessage(wtfe), ExceptionHelper.GetExceptionStackTrace(wtfe)));
                return false;
            }
        }
        #endregion
        #endregion
    }
}
