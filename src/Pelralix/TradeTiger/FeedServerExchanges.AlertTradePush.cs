/*
 * Dispatches alert and feed messages pushed by the signal server: DMessageReceived parses the
 * alert type name into Constants.Alert2Trade and runs exactly one switch case, which reads fields
 * from msg by fixed position. Most cases split each entry on character code 127. They pass IDs,
 * scrip details, times and prices to SignalAlertHelper. They refresh the alert, subscription,
 * chart or popup windows held by the ControlRoom singleton only when those windows exist, and then
 * call CommonTickerHelper.ChangeLastDataSentTime. The Feed case can also send a subscription
 * request through ControlRoom's SignalClient. The Combined_Zone_Trigger case builds an AlertList
 * entry from the message and from any saved alert with the same ID. Any exception, including an
 * unrecognised type name or a message with too few fields, is logged and ends processing of that
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ticker;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The layout of msg depends on the alert type: single-record cases (Forming, InZone,
        /// Signal, Strategy_Signal, Combined_Zone_Trigger) read fields straight from msg, while the
        /// list cases treat each entry of msg as one record to split. Nothing is returned; all
        /// results go to helpers, singletons and open windows.
        /// </summary>
        public void DMessageReceived(string alertType, string[] msg)
        {
            try
            {
                // Enum.Parse is case-sensitive and throws on a name that matches no member, and
                // the outer catch logs that exception. The default branch therefore sees only
                // names that parse to a member with no case of its own.
                Constants.Alert2Trade trade = (Constants.Alert2Trade)Enum.Parse(typeof(Constants.Alert2Trade), alertType);
                // Shared by the Feed and TriggeredFeed loops across iterations within one call:
                // each record that passes the INDEX test clears it and refills it with that
                // record's fields, so it holds the fields of the latest passing record or stays
                // empty.
                List<string> allCompressedScrips = new List<string>();
                // Collects the raw TriggeredFeed entries that passed the INDEX test, so the popup
                // can show only those entries.
                List<string> allValidSym = new List<string>();
                int AlertCount;
                string[] AlertIds;
                // Nullable, so each later check uses "== true" and a null setting counts as off.
                bool? showPopup;

                switch (trade)
                {
                    case Constants.Alert2Trade.Inactivation:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Inactivation" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Raw Message from TF" + "::" + string.Join<string>(",", msg));

                        // The whole message goes to UpdateInActAlert. The alert window is
                        // refreshed only if it is open, and the last-data time is stamped in every
                        // case.
                        SignalAlertHelper.UpdateInActAlert(msg, trade);
                        if (ControlRoom.GetInstance().AlertWindow != null)
                        {
                            ControlRoom.GetInstance().AlertWindow.RefreshAlerts();
                        }
                        CommonTickerHelper.ChangeLastDataSentTime();
                        break;
                    case Constants.Alert2Trade.Forming:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Forming" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.Forming::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // Forming acts only when field 11 is "1" or "2"; any other value leaves
                        // this case with nothing done but logging. Field 9 and field 13 are passed
                        // through, the time comes from field 14, and DateTime.MinValue and 0 are
                        // passed as the expiry and price.
                        if (msg[11] == "1" || msg[11] == "2")
                        {
                            SignalAlertHelper.UpdateScripList(msg[9], msg[13], TradeTigerUtility.Convert2DateTime(msg[14]), DateTime.MinValue, 0m, trade, false);

                            // The stamp is wrapped so that a failure there is logged under this
                            // case's name instead of reaching the outer catch; the scrip list
                            // update above has already happened by then.
                            try
                            {
                                CommonTickerHelper.ChangeLastDataSentTime();
                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.Forming::{0}\n{1}", ex.Message, ex.StackTrace));
                            }
                        }
                        break;
                    case Constants.Alert2Trade.InZone:
                        Logger.Logger.GetInstance.Info("Alert2Trade.InZone" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.InZone::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // InZone acts when field 11 is "1" or "Y". The alert window, if open, gets
                        // the whole message, and the ID in field 10 is marked triggered at the
                        // time in field 13.
                        if (msg[11] == "1" || Convert.ToString(msg[11]) == "Y" || Convert.ToString(msg[11]) == "Y")
                        {
                            if (ControlRoom.GetInstance().AlertWindow != null)
                            {
                                ControlRoom.GetInstance().AlertWindow.UpdateInZoneAlert(msg);
                            }
                            SignalAlertHelper.UpdateSignalTriggered(msg[10], TradeTigerUtility.Convert2DateTime(msg[13]), trade);

                            try
                            {
                                CommonTickerHelper.ChangeLastDataSentTime();
                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.InZone::{0}\n{1}", ex.Message, ex.StackTrace));
                            }
                        }
                        break;
                    case Constants.Alert2Trade.Strategy_Signal:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Strategy_Signal" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.Strategy_Signal::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // The count in field 9 only gates the loop; the number of IDs marked is
                        // the number of pieces that field 10 splits into. Example: a count of 2
                        // with three IDs in field 10 marks all three, and a count of 0 marks none.
                        AlertCount = TradeTigerUtility.SafeParse<int>(msg[9]);
                        // Split treats each character of ALERT_SEPERATOR as a separator on its
                        // own, not the whole sequence as one delimiter.
                        AlertIds = msg[10].Split(WinFormChartConstant.ALERT_SEPERATOR.ToArray());
                        if (AlertCount > 0)
                        {
                            for (int j = 0; j < AlertIds.Count(); j++)
                            {
                                SignalAlertHelper.UpdateSignalTriggered(AlertIds[j], TradeTigerUtility.Convert2DateTime(msg[13]), trade);
                            }

                            try
                            {
                                CommonTickerHelper.ChangeLastDataSentTime();
                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.Strategy_Signal::{0}\n{1}", ex.Message, ex.StackTrace));
                            }
                        }
                        break;
                    case Constants.Alert2Trade.Signal:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Signal" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.Signal::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // Same handling as Strategy_Signal; only the trade value passed to
                        // UpdateSignalTriggered and the log text differ.
                        AlertCount = TradeTigerUtility.SafeParse<int>(msg[9]);
                        AlertIds = msg[10].Split(WinFormChartConstant.ALERT_SEPERATOR.ToArray());
                        if (AlertCount > 0)
                        {
                            for (int i = 0; i < AlertIds.Count(); i++)
                            {
                                SignalAlertHelper.UpdateSignalTriggered(AlertIds[i], TradeTigerUtility.Convert2DateTime(msg[13]), trade);
                            }

                            try
                            {
                                CommonTickerHelper.ChangeLastDataSentTime();
                            }
                            catch (Exception ex)
                            {
                                Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.Signal::{0}\n{1}", ex.Message, ex.StackTrace));
                            }
                        }
                        break;
                    case Constants.Alert2Trade.AlertSubscriptionRequest:
                        Logger.Logger.GetInstance.Info("Alert2Trade.AlertSubscriptionRequest" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.AlertSubscriptionRequest::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // The message is dropped when the subscription window is not open, and
                        // this case never stamps the last-data time.
                        if (ControlRoom.GetInstance().SubscriptionWindow != null)
                        {
                            ControlRoom.GetInstance().SubscriptionWindow.InsertIntoSubscribedAlert(msg);
                        }
                        break;
                    case Constants.Alert2Trade.Feed:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Feed" + "::" + string.Join<string>(",", msg));

                        // Each entry is one record split on character code 127. Field 0 is passed
                        // first to UpdateScripList, and field 1 holds a name that is split on code
                        // 177, whose first part is formatted for the subscription. Field 2 holds
                        // '$'-separated scrip info, and field 4 is a flag tested below.
                        foreach (string scripFeed in msg)
                        {
                            string[] strData = scripFeed.Split((char)127);
                            string[] strScripInfo = strData[2].Split('$');
                            string[] strScripName = strData[1].Split((char)177);

                            // Only futures records, where info field 0 is FUTIDX or FUTSTK, can
                            // send a subscription request. Info field 15 selects the mode, and
                            // info field 16 is converted to the enum that is looked up together
                            // with the GUID.
                            if (strScripInfo[0] == "FUTIDX" || strScripInfo[0] == "FUTSTK")
                            {
                                List<IgniteCall> lstGraph1 = GraphHelper.GetIgniteCalls();

                                // In Pending mode a request is sent only when GetIgniteCall
                                // returns null for this GUID and enum.
                                if (strScripInfo[15] == WinFormChartConstant.Mode.Pending.ToString())
                                {
                                    lstGraph1 = GraphHelper.GetIgniteCall(CommonFunctions.GetGUID(), CommonFunctions.ConvertStringToEnum(strScripInfo[16]));

                                    if (lstGraph1 == null)
                                    {
                                        // The request carries the server's broadcast time for
                                        // ExchangeTime in 24-hour HH:mm:ss form, for example
                                        // 14:05:09.
                                        DateTime serverTime = CommonFunctions.ServerDateTimeAtBroadcast(Constants.ExchangeTime);
                                        string sTime = serverTime.ToString("HH:mm:ss");

                                        string nameUsed = string.Empty;
                                        nameUsed = SignalAlertHelper.FormatToTradeTigerExchangeSubscription(strScripName[0]);

                                        // The message is built as: formatted name plus client
                                        // code, then the literal 3, then record field 0, then the
                                        // broadcast time as HH:mm:ss, then the name field. Parts are
                                        // joined by ALERT_SEPERATOR and the whole is terminated by
                                        // "#".
                                        string message = nameUsed + Constants.ClientCode + WinFormChartConstant.ALERT_SEPERATOR + 3.ToString() + WinFormChartConstant.ALERT_SEPERATOR + strData[0].ToString() + WinFormChartConstant.ALERT_SEPERATOR + sTime + WinFormChartConstant.ALERT_SEPERATOR + strData[1] + "#";
                                        Logger.Logger.GetInstance.Debug("FORM_5 MSG" + message);
                                        ControlRoom.GetInstance().SignalClient.SendMessage(message, false);
                                    }
                                }
                                else if (strScripInfo[15] == WinFormChartConstant.Mode.Monitor.ToString())
                                {
                                    // In Monitor mode the hit list is fetched. A subscription
                                    // is sent only when no hit list exists for this GUID and enum.
                                    IgniteHitList idList = GraphHelper.GetMonitorHitList(CommonFunctions.GetGUID(), CommonFunctions.ConvertStringToEnum(strScripInfo[16]));

                                    if (idList == null)
                                    {
                                        // Builds and sends the same request, in the same format,
                                        // as the Pending branch.
                                        DateTime serverTime = CommonFunctions.ServerDateTimeAtBroadcast(Constants.ExchangeTime);
                                        string sTime = serverTime.ToString("HH:mm:ss");

                                        string nameUsed = string.Empty;
                                        nameUsed = SignalAlertHelper.FormatToTradeTigerExchangeSubscription(strScripName[0]);

                                        string message = nameUsed + Constants.ClientCode + WinFormChartConstant.ALERT_SEPERATOR + 3.ToString() + WinFormChartConstant.ALERT_SEPERATOR + strData[0].ToString() + WinFormChartConstant.ALERT_SEPERATOR + sTime + WinFormChartConstant.ALERT_SEPERATOR + strData[1] + "#";
                                        Logger.Logger.GetInstance.Debug("FORM_5 MSG" + message);
                                        ControlRoom.GetInstance().SignalClient.SendMessage(message, false);
                                    }
                                }
                            }

                            // A record whose field 4 is "N" makes the whole method return at once.
                            // Later records in msg are not processed, and the
                            // ChangeLastDataSentTime call after the loop is skipped.
                            if (strData[4] == "N")
                            {
                                return;
                            }

                            // For Evolution and Nimble, a record passes only if field 1 contains
                            // INDEX. A passing record clears allCompressedScrips and copies in all
                            // of its own fields.
                            if (AppID == AppIDs.Evolution)
                            {
                                if (strData[1].Contains("INDEX") || strData[1].Contains("NFOINDEX"))
                                {
                                    allCompressedScrips.Clear();
                                    foreach (string s in strData)
                                    {
                                        allCompressedScrips.Add(s);
                                    }
                                }
                            }
                            else if (AppID == AppIDs.Nimble)
                            {
                                if (strData[1].Contains("INDEX") || strData[1].Contains("NFOINDEX"))
                                {
                                    allCompressedScrips.Clear();
                                    foreach (string s in strData)
                                    {
                                        allCompressedScrips.Add(s);
                                    }
                                }
                            }

                            // For any app other than TradeTigerLayer, the record is replaced by
                            // allCompressedScrips. A record that failed the INDEX test is then
                            // processed with the fields of the last record that passed, or is
                            // skipped if none has passed yet. TradeTigerLayer uses each record as
                            // received.
                            if (AppID != AppIDs.TradeTigerLayer)
                            {
                                strData = allCompressedScrips.ToArray();
                            }

                            // The array is empty only when no record has passed yet, and then
                            // neither the subscription nor the scrip list update runs.
                            if (strData.Length > 0)
                            {
                                // A failure in the subscription goes to the outer catch and stops
                                // the message. A failure in the scrip list update below is logged
                                // under Feed, and the loop goes on to the next record.
                                AddSubScribeScripsIntial(strData, trade);

                                try
                                {
                                    // An empty field 14 becomes a null expiry; any other value is
                                    // parsed as a date. The time comes from field 17 and the price
                                    // from field 13.
                                    DateTime? expDate = (Convert.ToString(strData[14]) == string.Empty) ? (DateTime?)null : TradeTigerUtility.Convert2DateTime(strData[14]);
                                    SignalAlertHelper.UpdateScripList(strData[0], strData[2], TradeTigerUtility.Convert2DateTime(strData[17]), expDate, TradeTigerUtility.SafeParse<decimal>(strData[13]), trade, false);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.Feed::{0}\n{1}", ex.Message, ex.StackTrace));
                                }
                            }
                        }

                        // Stamped once, after all records, and only if no record returned early.
                        CommonTickerHelper.ChangeLastDataSentTime();
                        break;
                    case Constants.Alert2Trade.TriggeredFeed:
                        Logger.Logger.GetInstance.Info("Alert2Trade.TriggeredFeed" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.TriggeredFeed::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // Each entry splits on code 127. Here field 2 holds the scrip text that is
                        // tested for INDEX and later split on code 177 into symbol, exchange and,
                        // at index 3, series.
                        foreach (string scrip in msg)
                        {
                            string[] details = scrip.Split((char)127);

                            // As in Feed, a passing record replaces the contents of
                            // allCompressedScrips with its fields, and its raw text is also added
                            // to allValidSym.
                            if (AppID == AppIDs.Evolution)
                            {
                                if (details[2].Contains("INDEX") || details[2].Contains("NFOINDEX"))
                                {
                                    allCompressedScrips.Clear();
                                    foreach (string s in details)
                                    {
                                        allCompressedScrips.Add(s);
                                    }
                                    allValidSym.Add(scrip);
                                }
                            }
                            else if (AppID == AppIDs.Nimble)
                            {
                                if (details[2].Contains("INDEX") || details[2].Contains("NFOINDEX"))
                                {
                                    allCompressedScrips.Clear();
                                    foreach (string s in details)
                                    {
                                        allCompressedScrips.Add(s);
                                    }
                                    allValidSym.Add(scrip);
                                }
                            }

                            // The same replacement as in Feed applies: apps other than
                            // TradeTigerLayer work on the latest passing record's fields.
                            if (AppID != AppIDs.TradeTigerLayer)
                            {
                                details = allCompressedScrips.ToArray();
                            }

                            if (details.Length > 0)
                            {
                                // sc[3] is read only after both the symbol and the exchange match.
                                // A split with fewer than four parts then throws to the outer
                                // catch, and the remaining records are not processed.
                                string[] sc = details[2].Split((char)177);
                                // The dictionary's enumerator is walked by hand and disposed in
                                // the finally block, so the break on a match still releases it. If
                                // the dictionary changes during the walk, MoveNext throws.
                                Dictionary<string, GraphContainer>.Enumerator DicGraphCollection = ControlRoom.GetInstance().ChartManager.DicGraphCollection.GetEnumerator();
                                try
                                {
                                    while (DicGraphCollection.MoveNext())
                                    {
                                        KeyValuePair<string, GraphContainer> graphEntry = DicGraphCollection.Current;
                                        if (graphEntry.Value.ScripDetails.symbol == sc[0])
                                        {
                                            if (graphEntry.Value.ScripDetails.exchange == sc[1])
                                            {
                                                if (graphEntry.Value.ScripDetails.series == sc[3])
                                                {
                                                    // Only the first open chart whose symbol, exchange
                                                    // and series all match gets the alert formed; the
                                                    // break ends the search.
                                                    GraphHelper.FormAlertFromCompressedData(details);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    DicGraphCollection.Dispose();
                                }

                                // Runs whether or not a chart matched. Fields 1 and 3 are passed
                                // first, field 9 serves as both dates, and field 8 is the price.
                                // The last argument is true here, while the other cases pass
                                // false.
                                SignalAlertHelper.UpdateScripList(details[1], details[3], TradeTigerUtility.Convert2DateTime(details[9]), TradeTigerUtility.Convert2DateTime(details[9]), TradeTigerUtility.SafeParse<decimal>(details[8]), trade, true);
                            }
                        }

                        // After all records, the scrip list is updated with ExchangeTime and the
                        // last-data time is stamped. A failure in either is logged under this
                        // case's name and does not stop the popup step.
                        try
                        {
                            MainWindow.UpdateScripListWith(Constants.ExchangeTime);
                            CommonTickerHelper.ChangeLastDataSentTime();
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.TriggeredFeed::{0}\n{1}", ex.Message, ex.StackTrace));
                        }

                        // A non-empty allCompressedScrips means at least one record passed the
                        // INDEX test, so the popup shows only the raw entries in allValidSym.
                        // Otherwise, which is always the case for TradeTigerLayer, it shows every
                        // entry in msg. Either way the popup appears only when AlertShowPopup is
                        // true.
                        if (allCompressedScrips.Count > 0)
                        {
                            string[] validScrips = allValidSym.ToArray();
                            showPopup = AlertSettings.GetInstance().AlertShowPopup;
                            if (showPopup == true)
                            {
                                AlertPopupWindow.GetInstance().ShowTriggeredAlerts(validScrips);
                            }
                        }
                        else
                        {
                            showPopup = AlertSettings.GetInstance().AlertShowPopup;
                            if (showPopup == true)
                            {
                                AlertPopupWindow.GetInstance().ShowTriggeredAlerts(msg);
                            }
                        }
                        break;
                    case Constants.Alert2Trade.Combined_Breakout:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Combined_Breakout" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.Combined_Breakout::Raw with TF: " + "::" + string.Join<string>(",", msg));

                        // Each entry splits on code 127. Field 1 equal to "1" or field 2 equal to
                        // "Y" marks the entry triggered, with field 0 as the ID and field 4 as the
                        // time. The alert window receives the split fields, not the raw entry.
                        foreach (string alertMessage in msg)
                        {
                            string[] alertData = alertMessage.Split((char)127);
                            if (alertData[1] == "1" || Convert.ToString(alertData[2]) == "Y")
                            {
                                if (ControlRoom.GetInstance().AlertWindow != null)
                                {
                                    ControlRoom.GetInstance().AlertWindow.UpdateInZoneAlert(alertData);
                                }
                                SignalAlertHelper.UpdateSignalTriggered(alertData[0], TradeTigerUtility.Convert2DateTime(alertData[4]), trade);
                            }
                        }

                        // Stamped once after all entries. A failure here is logged under this
                        // case's name, but a failure inside the loop goes to the outer catch.
                        try
                        {
                            CommonTickerHelper.ChangeLastDataSentTime();
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.GetInstance.Error(string.Format("Alert2Trade.Combined_Breakout::{0}\n{1}", ex.Message, ex.StackTrace));
                        }
                        break;
                    case Constants.Alert2Trade.Combined_Zone_Trigger:
                        {
                            Logger.Logger.GetInstance.Info("Alert2Trade.Combined_Zone_Trigger" + "::" + string.Join<string>(",", msg));
                            Logger.Logger.GetInstance.Debug("Alert2Trade.Combined_Zone_Trigger, Raw from TF" + "::" + string.Join<string>(",", msg));

                            // For Evolution, a message whose field 11 lacks INDEX leaves the case
                            // at the break. No popup, alert list or scrip list update happens, and
                            // the last-data time is not stamped.
                            if (AppID == AppIDs.Evolution)
                            {
                                if (!(msg[11].Contains("INDEX") || msg[11].Contains("NFOINDEX")))
                                {
                                    break;
                                }
                            }
                            else if (AppID == AppIDs.Nimble)
                            {
                                // For Nimble the test is the other way round: a message whose
                                // field 11 contains INDEX leaves the case here.
                                if (msg[11].Contains("INDEX") || msg[11].Contains("NFOINDEX"))
                                {
                                    break;
                                }
                            }

                            // The popup is shown only when AlertShowPopup is true, but the message
                            // is always added to TriggeredAlerts.
                            showPopup = AlertSettings.GetInstance().AlertShowPopup;
                            if (showPopup == true)
                            {
                                AlertPopupWindow.GetInstance().ShowTriggeredAlert(msg);
                            }
                            AlertPopupWindow.GetInstance().TriggeredAlerts.AddAlert(msg);

                            string[] scripInfo = msg[12].Split('$');
                            string alertId = msg[10];

                            // The scrip list is refreshed with the trigger time from field 18
                            // before the alert-specific update below.
                            MainWindow.UpdateScripListWith(TradeTigerUtility.Convert2DateTime(msg[18]));

                            // Non-futures scrips get a direct scrip list update. Field 10 is the
                            // ID and field 12 the details, field 18 serves as both dates, and
                            // field 17 is the price.
                            if (scripInfo[0] != "FUTIDX" && scripInfo[0] != "FUTSTK")
                            {
                                SignalAlertHelper.UpdateScripList(msg[10], msg[12], TradeTigerUtility.Convert2DateTime(msg[18]), TradeTigerUtility.Convert2DateTime(msg[18]), TradeTigerUtility.SafeParse<decimal>(msg[17]), trade, false);
                            }
                            else
                            {
                                // For futures an AlertList entry is built from the message. The
                                // '$'-separated details supply strike, option type, expiry and lot
                                // size at indexes 12 to 15, and index 17 is read below, so the
                                // details need at least 18 parts or the outer catch ends the
                                // message.
                                string[] scripDetails = msg[12].Split('$');
                                AlertList triggeredAlert = new AlertList();
                                // The first saved alert with the same ID as field 10, or null if
                                // there is none.
                                AlertList existingAlert = AlertList.SerializedAlerts.Where(alert => alert.AlertID == alertId).FirstOrDefault();

                                triggeredAlert.AlertID = msg[10];
                                triggeredAlert.ScripDetails = msg[12];
                                triggeredAlert.ExchangeCode = msg[13];
                                triggeredAlert.CreatedDate = TradeTigerUtility.Convert2DateTime(msg[6]);
                                triggeredAlert.TriggeredDate = TradeTigerUtility.Convert2DateTime(msg[18]);
                                triggeredAlert.TriggeredPrice = TradeTigerUtility.SafeParse<decimal>(msg[17]);
                                triggeredAlert.AlertType = msg[14];
                                triggeredAlert.ZoneCondition = msg[15];
                                triggeredAlert.ScripName = msg[11];
                                triggeredAlert.Remarks = msg[19];
                                triggeredAlert.TriggerInfo1 = msg[20];
                                triggeredAlert.TriggerInfo2 = msg[21];
                                triggeredAlert.StrikePriceInfo = scripDetails[12];
                                triggeredAlert.OptionTypeInfo = scripDetails[13];
                                triggeredAlert.ExpiryInfo = scripDetails[14];
                                triggeredAlert.LotSizeInfo = scripDetails[15];

                                // Saved values are copied only when the saved alert exists and has
                                // AlertSettings. In that case its Remarks replace the ones taken
                                // from field 19.
                                if (existingAlert != null && existingAlert.AlertSettings != null)
                                {
                                    triggeredAlert.AlertName = existingAlert.AlertName;
                                    // Field 14 is parsed as an int and cast to ZAlertType to get
                                    // its description.
                                    triggeredAlert.AlertTypeName = CommonFunctions.GetEnumDescription((Constants.ZAlertType)TradeTigerUtility.SafeParse<int>(msg[14]));

                                    // Field 15 picks the enum used for the zone-condition text:
                                    // "0" and "1" use Alert1ZoneCondition, "2" uses
                                    // Alert2ZoneCondition, "3" and "4" use Alert3ZoneCondition,
                                    // and "5" uses ZBreakOut. Example: "3" is cast to
                                    // Alert3ZoneCondition value 3. Any other value leaves
                                    // ZoneConditionName unset.
                                    switch (msg[15])
                                    {
                                        case "0":
                                        case "1":
                                            triggeredAlert.ZoneConditionName = CommonFunctions.GetEnumDescription((Constants.Alert1ZoneCondition)TradeTigerUtility.SafeParse<int>(msg[15]));
                                            break;
                                        case "2":
                                            triggeredAlert.ZoneConditionName = CommonFunctions.GetEnumDescription((Constants.Alert2ZoneCondition)TradeTigerUtility.SafeParse<int>(msg[15]));
                                            break;
                                        case "3":
                                        case "4":
                                            triggeredAlert.ZoneConditionName = CommonFunctions.GetEnumDescription((Constants.Alert3ZoneCondition)TradeTigerUtility.SafeParse<int>(msg[15]));
                                            break;
                                        case "5":
                                            triggeredAlert.ZoneConditionName = CommonFunctions.GetEnumDescription((Constants.ZBreakOut)TradeTigerUtility.SafeParse<int>(msg[15]));
                                            break;
                                    }

                                    triggeredAlert.TimeFrame = existingAlert.TimeFrame;
                                    triggeredAlert.Entry1 = existingAlert.Entry1;
                                    triggeredAlert.Entry2 = existingAlert.Entry2;
                                    triggeredAlert.Target1 = existingAlert.Target1;
                                    triggeredAlert.Target2 = existingAlert.Target2;
                                    triggeredAlert.StopLoss = existingAlert.StopLoss;
                                    triggeredAlert.Quantity = existingAlert.Quantity;
                                    triggeredAlert.Remarks = existingAlert.Remarks;
                                    triggeredAlert.ZoneHigh = existingAlert.ZoneHigh;
                                    triggeredAlert.ZoneLow = existingAlert.ZoneLow;
                                    triggeredAlert.Zone2High = existingAlert.Zone2High;
                                    triggeredAlert.Zone2Low = existingAlert.Zone2Low;
                                    triggeredAlert.Zone3High = existingAlert.Zone3High;
                                    triggeredAlert.Zone3Low = existingAlert.Zone3Low;
                                    triggeredAlert.BreakoutPrice = existingAlert.BreakoutPrice;
                                    triggeredAlert.Line1Start = existingAlert.Line1Start;
                                    triggeredAlert.Line1End = existingAlert.Line1End;
                                    triggeredAlert.Line2Start = existingAlert.Line2Start;
                                    triggeredAlert.Line2End = existingAlert.Line2End;
                                    triggeredAlert.DrawingDate = existingAlert.DrawingDate;
                                    triggeredAlert.ChartType = existingAlert.ChartType;
                                    triggeredAlert.Interval = existingAlert.Interval;
                                    triggeredAlert.CreatedBy = existingAlert.CreatedBy;
                                    triggeredAlert.AlertStatus = existingAlert.AlertStatus;
                                    triggeredAlert.BreakoutPrice = existingAlert.BreakoutPrice;
                                    triggeredAlert.IsActive = existingAlert.IsActive;
                                }

                                // When details index 17 is "Y" or "1", the trigger goes to
                                // UpdateScripList with AlertSubscriptionRequest as the trade type
                                // instead of Combined_Zone_Trigger. Otherwise the built alert may
                                // be added to SerializedAlerts.
                                if (scripDetails[17] == "Y" || scripDetails[17] == "1")
                                {
                                    // FirstTriggeredTime is set from field 18 when it has no
                                    // value, or moved back when field 18 is earlier, so it keeps
                                    // the earliest time seen.
                                    if (!triggeredAlert.FirstTriggeredTime.HasValue)
                                    {
                                        triggeredAlert.FirstTriggeredTime = TradeTigerUtility.Convert2DateTime(msg[18]);
                                    }
                                    else if (TradeTigerUtility.Convert2DateTime(msg[18]) < triggeredAlert.FirstTriggeredTime)
                                    {
                                        triggeredAlert.FirstTriggeredTime = TradeTigerUtility.Convert2DateTime(msg[18]);
                                    }

                                    SignalAlertHelper.UpdateScripList(msg[10], msg[12], TradeTigerUtility.Convert2DateTime(msg[18]), TradeTigerUtility.Convert2DateTime(msg[18]), TradeTigerUtility.SafeParse<decimal>(msg[17]), Constants.Alert2Trade.AlertSubscriptionRequest, false);
                                }
                                else
                                {
                                    if (!triggeredAlert.FirstTriggeredTime.HasValue)
                                    {
                                        triggeredAlert.FirstTriggeredTime = TradeTigerUtility.Convert2DateTime(msg[18]);
                                    }
                                    else if (TradeTigerUtility.Convert2DateTime(msg[18]) < triggeredAlert.FirstTriggeredTime)
                                    {
                                        triggeredAlert.FirstTriggeredTime = TradeTigerUtility.Convert2DateTime(msg[18]);
                                    }

                                    // The entry is added only if no saved alert has this ID. A
                                    // repeat trigger for an alert that is already saved leaves the
                                    // saved entry as it was and adds no duplicate.
                                    if (AlertList.SerializedAlerts.Count(alert => alert.AlertID == msg[10]) == 0)
                                    {
                                        AlertList.SerializedAlerts.Add(triggeredAlert);
                                    }
                                }
                            }

                            // Reached on both branches of this case, but not when the Evolution or
                            // Nimble filter above has already left the case.
                            CommonTickerHelper.ChangeLastDataSentTime();
                            break;
                        }
                    case Constants.Alert2Trade.OHLC:
                        Logger.Logger.GetInstance.Info("Alert2Trade.OHLC" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Raw Message from TF" + "::" + string.Join<string>(",", msg));

                        // OHLC data goes to the chart window, with this instance as the source,
                        // only if the window is open; this case does not stamp the last-data time.
                        if (ControlRoom.GetInstance().ChartWindow != null)
                        {
                            ControlRoom.GetInstance().ChartWindow.UpdateContainer(this, msg);
                        }
                        break;
                    case Constants.Alert2Trade.Notification:
                        Logger.Logger.GetInstance.Info("Alert2Trade.Notification" + "::" + string.Join<string>(",", msg));
                        Logger.Logger.GetInstance.Debug("Alert2Trade.Notification::Raw Message from TF: " + "::" + string.Join<string>(",", msg));

                        // Each entry splits on code 127. Fields 0 and 4 and the time in field 5 go
                        // to UpdateScripList, with DateTime.MinValue as the expiry and zero as the
                        // price. A failure on any entry goes to the outer catch, so later entries
                        // and the stamp are skipped.
                        foreach (string notification in msg)
                        {
                            string[] formingData = notification.Split((char)127);
                            SignalAlertHelper.UpdateScripList(formingData[0], formingData[4], TradeTigerUtility.Convert2DateTime(formingData[5]), DateTime.MinValue, 0m, trade, false);
                        }

                        CommonTickerHelper.ChangeLastDataSentTime();
                        break;
                    default:
                        // Logged at Debug level only, and nothing else is done with the message.
                        Logger.Logger.GetInstance.Debug("UnHandled Alert Type : " + trade.ToString());
                        break;
                }
            }
            catch (StackOverflowException ex)
            {
                Logger.Logger.GetInstance.Error("StackOverflowException in FeedServer_FromSignalMessageReceived" + "::" + ex.Message + "\nStack Trace::" + ex.StackTrace);
            }
            catch (Exception ex)
            {
                // Every other exception ends the message here. Changes already made by the case
                // stay in place, because nothing is rolled back.
                Logger.Logger.GetInstance.Error("Exception in FeedServer_FromSignalMessageReceived" + "::" + ex.Message + "\nStack Trace::" + ex.StackTrace);
            }
        }
    }
}
