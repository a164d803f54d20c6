using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEvents : UserControl
    {
        /// <summary>
        /// Both lists are cleared before the controller is dropped, so any view still bound to them
        /// shows nothing rather than stale rows.
        /// </summary>
        public void DisposeMacroObject()
        {
            try
            {
                if (MacroEventsController.Reference != null)
                {
                    MacroEventsController.Reference.getMacrodata.Clear();
                    MacroEventsController.Reference.MacroEventBase.Clear();
                    MacroEventsController.Reference = null;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        /// <summary>
        /// The server reads these parameters by position, so their order must not change.
        /// </summary>
        public void SendRequest()
        {
            NewEvents Events = new NewEvents();
            Events.parameters.Add(new LoginRequestParameter { parameterData = null, parameterType = ValueType.System_string });
            Events.parameters.Add(new LoginRequestParameter { parameterData = ClientType.Common, parameterType = ValueType.System_ClientType });
            Events.parameters.Add(new LoginRequestParameter { parameterData = 2, parameterType = ValueType.System_int });
            Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });
            // A blank or "EXTERNAL" sequence number is sent as that literal; any other value must
            // be numeric, since Convert.ToInt32 throws on it.
            if (MacroEventsController.Reference.getMacrodata.MaxVersion == "EXTERNAL" || string.IsNullOrWhiteSpace(MacroEventsController.Reference.getMacrodata.MaxVersion))
            {
                Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });
            }
            else
            {
                Events.parameters.Add(new LoginRequestParameter { parameterData = Convert.ToInt32(MacroEventsController.Reference.getMacrodata.MaxVersion), parameterType = ValueType.System_int });
            }
            Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });

            if (OnRequest != null) OnRequest(RequestTranCode.EventsNews, Events.Format());
        }

        public void UpdateData(string[] data)
        {
            try
            {
                // Header fields sit at fixed positions 8 to 13, so a change in the server's layout
                // shifts every read below; a non-numeric field throws and drops the whole packet
                // through the outer catch.
                int totalCount = Convert.ToInt32(data[8]);
                int RecordCount = Convert.ToInt32(data[9]);
                int PacketCount = Convert.ToInt32(data[10]);
                int OBRecCount = Convert.ToInt32(data[11]);
                int count = Convert.ToInt32(data[12]);
                // The start date is taken only from the first packet after a reset; later packets
                // keep it until the reconnect branch replaces it.
                if (startDateLocal == CConstants.DefaultDate)
                {
                    startDateLocal = DateTime.ParseExact(data[6], "dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                }
                // A default value at index 13 means this packet has no records, so only its record
                // count is added; the sequence field is then replaced with the stored one so the
                // completion step below removes and stores that value.
                if (StringLibrary.Parse(data[13]) != defaultValue)
                {
                    int length = data.Length;
                    // Records start at index 14, four fields each in the order title, date,
                    // description, status. For example, RecordCount 3 reads fields 14 to 25.
                    int startindex = 14;
                    int LastSucessfullIndex = 14;
                    // Day and hour may be one or two digits, the year two or four, and the clock
                    // 24-hour or 12-hour with AM/PM. A date matching none of these leaves EVENT_DT
                    // at its default instead of failing the record.
                    string[] date = new string[10];
                    date[0] = "d-MMM-yy HH:mm:ss";
                    date[1] = "d-MMM-yyyy HH:mm:ss";
                    date[2] = "dd-MMM-yy HH:mm:ss";
                    date[3] = "dd-MMM-yyyy HH:mm:ss";
                    date[4] = "d-MMM-yy H:mm:ss";
                    date[5] = "d-MMM-yyyy H:mm:ss";
                    date[6] = "dd-MMM-yy H:mm:ss";
                    date[7] = "dd-MMM-yy H:mm:ss";
                    date[8] = "d-MMM-yy hh:mm:ss tt";
                    date[9] = "d-MMM-yyyy hh:mm:ss tt";
                    for (int i = 0; i < RecordCount; i++)
                    {
                        try
                        {
                            // Records are built only when count is 2; otherwise the loop adds
                            // nothing and startindex does not move.
                            if (count == 2)
                            {
                                MacroEventsModel macroEventsmodel = new MacroEventsModel();
                                macroEventsmodel.TITLE = data[startindex++];
                                DateTime dt;
                                if (DateTime.TryParseExact(data[startindex++], date, null, DateTimeStyles.None, out dt))
                                {
                                    macroEventsmodel.EVENT_DT = dt;
                                }
                                macroEventsmodel.DESCRIPTION = data[startindex++];
                                // Status is compared in lower case, so "Y" or "y" both give
                                // "Completed" and any other value gives "Not Completed".
                                macroEventsmodel.STATUS = StringLibrary.Parse(data[startindex++].ToLower()) == "y" ? "Completed" : "Not Completed";
                                MacroEventsController.Reference.AddRecord(macroEventsmodel);
                            }
                            // Records the first field after the last record that parsed in full,
                            // so a failing record can be skipped by jumping four fields past it.
                            LastSucessfullIndex = startindex;
                        }
                        catch (Exception ex)
                        {
                            if (length < LastSucessfullIndex)
                            {
                                startindex = LastSucessfullIndex + 4;
                            }
                            Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
                        }
                    }
                    // Counts records across packets until the batch is complete. For example, with
                    // totalCount 250 sent as 100, 100 and 50, the third packet brings the sum to
                    // 250.
                    LastSucessfullSequenceNo += StringLibrary.Parse(data[9]);
                }
                else
                {
                    LastSucessfullSequenceNo += StringLibrary.Parse(data[9]);
                    data[13] = MacroEventsController.Reference.getMacrodata.MaxVersion;
                }
                if (count == 2)
                {
                    // Only the packet that completes the batch reaches this point. The counter
                    // goes back to zero so the next batch starts counting again.
                    if (LastSucessfullSequenceNo == totalCount)
                    {
                        LastSucessfullSequenceNo = 0;
                        // The rest touches the grid and controls, so it runs on the UI thread, and
                        // the smart search is told only after this work is done.
                        Dispatcher.Invoke(new Action(() =>
                        {
                            // The two reconnect checks run in this order. The first clears the
                            // flag when the start day is on or after the exchange day, so the
                            // second runs only when it is strictly earlier and then moves the
                            // start date to the exchange time before refreshing.
                            if (IsMacroReconnect)
                            {
                                if (new DateTime(startDateLocal.Year, startDateLocal.Month, startDateLocal.Day, 0, 0, 0) >= new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0))
                                {
                                    IsMacroReconnect = false;
                                    SendMacroConROrdRequest();
                                }
                            }
                            if (IsMacroReconnect)
                            {
                                if (new DateTime(startDateLocal.Year, startDateLocal.Month, startDateLocal.Day, 0, 0, 0) <= new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0))
                                {
                                    IsMacroReconnect = false;
                                    startDateLocal = Constants.ExchangeTime;
                                    SendMacroConROrdRequest();
                                }
                            }
                            // Without a reconnect, the filter falls back to the exchange day
                            // alone.
                            if (!IsMacroReconnect)
                            {
                                MacroEventsController.Reference.SetMacroEvents(Constants.ExchangeTime, Constants.ExchangeTime);
                            }
                            bool value = MacroEventsController.Reference.getMacrodata.Remove(data[13]);
                            UpdateDataToSharedFile(data[13]);
                            UpdateStatusText();
                        }));
                        if (UpdateInSmartSearch != null)
                        {
                            UpdateInSmartSearch("Smart_Search_SwitchCase_News_Event");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        private void SendMacroConROrdRequest()
        {
            try
            {
                Dispatcher.Invoke(new Action(RefreshMacroEvents));
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        /// <summary>
        /// The sequence number is stored only when the current one is null or "EXTERNAL"; once it
        /// holds a real value, this returns without a change.
        /// </summary>
        private void UpdateDataToSharedFile(string value)
        {
            try
            {
                if (MacroEventsController.Reference.getMacrodata.MaxVersion != null)
                {
                    if (MacroEventsController.Reference.getMacrodata.MaxVersion != "EXTERNAL")
                    {
                        return;
                    }
                }
                MacroEventsController.Reference.getMacrodata.updateSequenceNumber(value);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        /// <summary>
        /// Returns null when isNewsModule is false or on any error, including an event name that
        /// does not parse. The name is matched without regard to case, and a blank one means
        /// today's events.
        /// </summary>
        public IEnumerable<MacroEventsModel> GetDataForSmartSearch(bool isNewsModule, object[] parameter)
        {
            try
            {
                DateTime startdate, enddate;
                startdate = enddate = DateTime.Now;
                IEnumerable<MacroEventsModel> newsEvents = null;
                if (isNewsModule)
                {
                    string id = StringLibrary.Parse(parameter[0]);
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        var check = (Events)Enum.Parse(typeof(Events), id, true);
                        GetDateRange(check, out startdate, out enddate);
                    }
                    else
                    {
                        GetDateRange(Events.TodaysEvents, out startdate, out enddate);
                    }
                    // The range is widened to whole days, from midnight on the start day to
                    // 23:59:59 on the end day, so events at any time on those days are included.
                    var fromDateLocal = new DateTime(startdate.Year, startdate.Month, startdate.Day, 0, 0, 0);
                    var toDateLocal = new DateTime(enddate.Year, enddate.Month, enddate.Day, 23, 59, 59);
                    // The query is lazy; Count() and the caller's enumeration each rerun it
                    // against the live list.
                    newsEvents = MacroEventsController.Reference.getMacrodata.Where(c => c.EVENT_DT >= fromDateLocal && c.EVENT_DT <= toDateLocal);
                    if (newsEvents != null)
                    {
                        if (newsEvents.Count() > 0)
                        {
                            newsEvents = newsEvents.OrderByDescending(k => k.EVENT_DT);
                        }
                    }
                }
                return newsEvents;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog("MacroEvents.GetDataForSmartSearch", ex.GetFullException());
                return null;
            }
        }

        /// <summary>
        /// The focused row is passed to the filter along with the range of the current selection,
        /// and the grid is rebound afterwards.
        /// </summary>
        private void RefreshMacroEvents()
        {
            DateTime startDate, endDate;
            startDate = endDate = CConstants.DefaultDate;
            GetDateRange((Events)cbxMacroEvents.SelectedItem, out startDate, out endDate);
            MacroEventsModel focusedModel = gridControlMacroEvents.GetRow(gridControlMacroEvents.View.FocusedRowHandle) as MacroEventsModel;
            MacroEventsController.Reference.FilterRecords(startDate, endDate, focusedModel, 0, null);
            UpdateCollectionViewSource();
        }
    }
}
