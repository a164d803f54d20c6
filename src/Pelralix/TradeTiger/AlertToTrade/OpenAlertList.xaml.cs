/*
 * Shows trading alerts in two grids, an open list and an archive list, backed by three static
 * collections (open, pending, archive) that every instance of the control shares. ProcessData
 * walks the global serialized alerts, fills display fields parsed from each alert's '$'-separated
 * token and tool data, and routes each one through AddAlertToCollection. After that, pending
 * alerts move to the open list when an open alert has the same unique key, and to the archive
 * otherwise. DeserializeArchiveData adds alerts read from a binary file to the archive. The delete
 * actions build a '$'-joined message per alert for OnDeleteAlertList subscribers before dropping
 * the alert locally, and refresh clears both lists and reruns the load steps in that order.
 */
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Interaction logic for OpenAlertList.xaml
    /// </summary>
    public partial class OpenAlertList : UserControl
    {
        /// <summary>
        /// Binds both grids to the static collections, so every instance shows the same shared
        /// lists; the pending collection is replaced on each construction, so anything still
        /// waiting in it is dropped.
        /// </summary>
        public OpenAlertList()
        {
            InitializeComponent();
            colAlertPending = new ObservableCollection<Global.AlertList>();
            // Replaces the open list with a copy of its current contents ordered by newest
            // download time first; the grid binds to this new collection, and alerts added later
            // are appended at the end rather than kept in that order.
            colAlertList = new ObservableCollection<Global.AlertList>(colAlertList.OrderByDescending(e => e.DownloadTime));
            gcTradeAlert.ItemsSource = colAlertList;
            gcTradeArchiveAlert.ItemsSource = colAlertArchieve;
            // PreviewKeyDown fires in the tunnelling phase, so Esc is seen here even when a child
            // control such as a grid cell has focus.
            this.PreviewKeyDown += HandleEsc;
            // The total summary is recomputed once the open-alert view has loaded; see
            // tblView_Loaded.
            tblAlertView.Loaded += tblView_Loaded;
        }

        /// <summary>
        /// Holds clones of alerts that triggered on an earlier day with StepSize "Yes" and a real
        /// unique key, until ProcessData moves each one to the open list or the archive.
        /// </summary>
        private static ObservableCollection<Global.AlertList> colAlertPending;
        /// <summary>
        /// Open alerts bound to gcTradeAlert; public and static, so code outside this control reads
        /// and changes the very list the grid shows.
        /// </summary>
        public static ObservableCollection<Global.AlertList> colAlertList = new ObservableCollection<Global.AlertList>();
        /// <summary>
        /// Archived alerts bound to gcTradeArchiveAlert, filled by AddAlertToCollection, by
        /// ProcessData's pending step and by DeserializeArchiveData.
        /// </summary>
        public static ObservableCollection<Global.AlertList> colAlertArchieve = new ObservableCollection<Global.AlertList>();

        /// <summary>
        /// Signature used when the user asks to view an alert's chart; the graph key is derived
        /// from the alert's token.
        /// </summary>
        public delegate void CheckforGraphOpenHandler(GraphKey graphKey, Global.AlertList alert);
        /// <summary>
        /// Signature for delete notifications: the alert key, its graph key, its raw tool data and
        /// the '$'-joined delete message built by the delete handlers.
        /// </summary>
        public delegate void OnDeleteAlertListHandler(object sender, string uniqueId, GraphKey graphKey, string toolKey, string data);
        /// <summary>
        /// Signature for opening several selected alerts together.
        /// </summary>
        public delegate void OpenAlertGroupHandler(List<Global.AlertList> alertList);

        /// <summary>
        /// Occurs when [on open alert group].
        /// </summary>
        public event OpenAlertGroupHandler OnOpenAlertGroup;
        /// <summary>
        /// Raised by hpView_Click with the graph key of the first selected alert.
        /// </summary>
        public event CheckforGraphOpenHandler CheckforGraphOpen;
        /// <summary>
        /// Raised once per deleted alert, before the alert is removed from the local lists.
        /// </summary>
        public event OnDeleteAlertListHandler OnDeleteAlertList;

        /// <summary>
        /// Posting at Render priority lets the view finish its current layout and data pass before
        /// the total summary is recomputed; the returned operation is not awaited.
        /// </summary>
        private void tblView_Loaded(object sender, RoutedEventArgs e)
        {
            DispatcherOperation op = this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(()
                   =>
            {
                tblAlertView.UpdateTotalSummary();
            }));
        }

        /// <summary>
        /// Handles the key down event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Escape is handled; every other key passes through unchanged and the event
                // is not marked handled.
                if (e.Key == Key.Escape)
                {
                    // Raises the shared toggle event for the panel named "Alert" with false as its
                    // state.
                    GeneralEvents.Reference.RaiseToggleOpenAlertPanelEvent(this, "Alert", false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("Exception While HandleEsc() in OpenAlertList.xaml.cs ", ex);
            }
        }


        /// <summary>
        /// Builds the fixed prefix of each delete message from labelled fields; only the session id
        /// and the number 3031 are filled in as values. Traced through the appends, a session id S
        /// gives "Siginr= , S, 3031, 3031UserType= , DisplayName= ,  NickName= $". If an append
        /// throws, the partial text built so far is returned after logging.
        /// </summary>
        private static string GetLogInStatus()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("Siginr= "); sb.Append(", "); sb.Append(Constants.SessionID); sb.Append(", ");
                sb.Append(3031.ToString()); sb.Append(", "); sb.Append(3031.ToString() + "UserType= "); sb.Append(", ");
                sb.Append("DisplayName= "); sb.Append(", "); sb.Append(" NickName= "); sb.Append("$");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("Exception While Creating Login Status in Alert List Window for the User ", ex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Processes the data.
        /// </summary>
        public void ProcessData()
        {
            // Any exception stops processing of the remaining alerts, and what was already added
            // to the collections stays there.
            try
            {
                // Each serialized alert is changed in place; the same object is what
                // AddAlertToCollection puts in the open list, while pending and archive receive
                // clones.
                foreach (Global.AlertList alert in Global.AlertList.SerializedAlerts)
                {
                    // An alert must already have a key to be processed, even though that key is
                    // replaced below by one derived from its token.
                    if (String.IsNullOrEmpty(alert.AlertKey)) continue;
                    // Alerts without a token are not added to any list, but the unique-key and
                    // pending steps further down still run for them.
                    if (alert.Token != null)
                    {
                        // The token must have at least eight '$'-separated fields and the tool
                        // data enough for the indexes used below (up to 17 for the condition grid
                        // types); a shorter string throws IndexOutOfRangeException and ends the
                        // whole pass.
                        String[] subscribedTokenData = alert.Token.Split('$');
                        String[] alertData = alert.Tooldata.Split('$');
                        // The new key joins token fields 2, 3 and 7 with no separator, so fields
                        // "A", "B" and "C" give the key "ABC".
                        string genKey = String.Concat(subscribedTokenData[2], subscribedTokenData[3], subscribedTokenData[7]);
                        // The scrip is looked up from token fields 0 and 1; when none is found,
                        // the alert is skipped, and this iteration's pending step is skipped with
                        // it.
                        ScripMaster scrip = Utility.GetScripMasterBySecurity(subscribedTokenData[0], subscribedTokenData[1]);
                        if (scrip == null) continue;
                        alert.Isactive = Utility.IsScripActive(scrip);
                        // "No" stands for "no unique key"; AddAlertToCollection and the
                        // ListAlertData query below both treat "No" as absent.
                        if (String.IsNullOrEmpty(alert.UniqueKey)) alert.UniqueKey = "No";
                        if (String.IsNullOrEmpty(alert.AlertDisplayName)) alert.AlertDisplayName = Global.AlertList.DefaulyAlertName;
                        alert.IsAlertActive = alert.IsScripActive;
                        // Tool data field 0 is parsed as a ToolType name and turned back into its
                        // canonical name; a value that is not a member throws, and the generic
                        // catch ends the pass.
                        alert.Tooltype = Enum.Parse(typeof(Constants.ToolType), alert.Tooldata.Split('$')[0]).ToString();
                        // StepSize is reused as a "Yes"/"No" copy of IsActive, and
                        // AddAlertToCollection decides where the alert goes from this value.
                        alert.StepSize = alert.IsActive == true ? "Yes" : "No";
                        // The key is replaced before AddAlertToCollection, so the duplicate check
                        // there compares these token-derived keys.
                        alert.AlertKey = genKey;

                        // These four tool types show "--"; every other type shows tool data field
                        // 3 rounded to two decimals, so "101.456" becomes "101.46" (parsing and
                        // formatting use the current culture).
                        if (alert.Tooltype != Constants.ToolType.Ignite.ToString() && alert.Tooltype != Constants.ToolType.FibonacciRetracement.ToString()
                            && alert.Tooltype != Constants.ToolType.FibonacciExtension.ToString() && alert.Tooltype != Constants.ToolType.CamarrilaPivot.ToString())
                        {
                            alert.ButtonType = Math.Round(Convert.ToDecimal(alert.Tooldata.Split('$')[3]), 2).ToString();
                        }
                        else { alert.ButtonType = "--"; }

                        // Only active alerts show their trigger value, rounded to two decimals;
                        // inactive ones show 0.
                        if (alert.IsActive == true)
                        {
                            alert.AlertCurrentValue = Math.Round(Convert.ToDecimal(alert.TriggerValue), 2);
                        }
                        else
                        {
                            alert.AlertCurrentValue = 0;
                        }

                        // Only FibonacciExtension and CamarrilaPivot alerts get condition rows,
                        // and seeing one makes the condition grid visible.
                        if (alert.Tooltype == Constants.ToolType.FibonacciExtension.ToString() || alert.Tooltype == Constants.ToolType.CamarrilaPivot.ToString())
                        {
                            gcAlertCondition.Visibility = Visibility.Visible;
                            // An existing condition list is emptied and then refilled by the
                            // branch below, so rows do not pile up across repeated ProcessData
                            // calls.
                            if (alert.AlertConditionGrid != null)
                            {
                                alert.AlertConditionGrid.Clear();
                            }

                            if (alert.AlertConditionGrid != null)
                            {
                                bool isBidCondition = false;
                                bool isAskCondition = false;
                                bool isBothSideCondition = false;
                                // Serialized alerts later in the list still carry the key they
                                // were loaded with, because their AlertKey is only rewritten when
                                // the outer loop reaches them.
                                List<Global.AlertList> sameKeyAlerts = new List<Global.AlertList>();
                                foreach (Global.AlertList data in Global.AlertList.SerializedAlerts)
                                {
                                    if (data.AlertKey == alert.AlertKey)
                                    {
                                        sameKeyAlerts.Add(data);
                                    }
                                }
                                // Each flag becomes true if any same-key alert has the matching
                                // field 17 text; the comparison is exact, including the leading
                                // space.
                                foreach (Global.AlertList data in sameKeyAlerts)
                                {
                                    string[] dataToolData = data.Tooldata.Split('$');
                                    // In this branch, same-key alerts whose field 15 equals the
                                    // ASTV mode name do not set any flag.
                                    if (dataToolData[15] != Chart.WinFormChartConstant.Mode.ASTV.ToString())
                                    {
                                        if (dataToolData[17] == " Bid Condition")
                                        {
                                            isBidCondition = true;
                                        }
                                        if (dataToolData[17] == " Ask Condition")
                                        {
                                            isAskCondition = true;
                                        }
                                        if (dataToolData[17] == " Both Side Condition")
                                        {
                                            isBothSideCondition = true;
                                        }
                                    }
                                }

                                // One row is added for each of tool data fields 12, 13 and 14
                                // whose value is not "Bid". For example, "Bid", "X", "Y" yields
                                // two rows: the Option row with the ask flag and the MarketStatus
                                // row with the both-side flag.
                                if (alertData[12] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.BidAskDepth.ToString(), Utility.GetAlertNotation(alert), alertData[12], isBidCondition, alert.TriggerTime));
                                }
                                if (alertData[13] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.Option.ToString(), Utility.GetAlertNotation(alert), alertData[13], isAskCondition, alert.TriggerTime));
                                }
                                if (alertData[14] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.MarketStatus.ToString(), Utility.GetAlertNotation(alert), alertData[14], isBothSideCondition, alert.TriggerTime));
                                }
                            }
                            else
                            {
                                // First time through for this alert: the collection is created and
                                // then filled the same way, from the same field 17 flags.
                                alert.AlertConditionGrid = new ObservableCollection<MappedAlertList>();
                                bool IsBid = false;
                                bool IsAsk = false;
                                bool IsBothSide = false;
                                List<Global.AlertList> sameKeyAlerts = new List<Global.AlertList>();
                                foreach (Global.AlertList data in Global.AlertList.SerializedAlerts)
                                {
                                    if (data.AlertKey == alert.AlertKey)
                                    {
                                        sameKeyAlerts.Add(data);
                                    }
                                }
                                // Unlike the branch above, every same-key alert takes part here,
                                // whatever its field 15 mode.
                                foreach (Global.AlertList data in sameKeyAlerts)
                                {
                                    string[] alertCheckData = data.Tooldata.Split('$');
                                    if (alertCheckData[17] == " Bid Condition")
                                    {
                                        IsBid = true;
                                    }
                                    if (alertCheckData[17] == " Ask Condition")
                                    {
                                        IsAsk = true;
                                    }
                                    if (alertCheckData[17] == " Both Side Condition")
                                    {
                                        IsBothSide = true;
                                    }
                                }

                                if (alertData[12] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.BidAskDepth.ToString(), Utility.GetAlertNotation(alert), alertData[12], IsBid, alert.TriggerTime));
                                }
                                if (alertData[13] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.Option.ToString(), Utility.GetAlertNotation(alert), alertData[13], IsAsk, alert.TriggerTime));
                                }
                                if (alertData[14] != "Bid")
                                {
                                    alert.AlertConditionGrid.Add(Utility.GetAlertConditionGrid(Constants.ToolType.MarketStatus.ToString(), Utility.GetAlertNotation(alert), alertData[14], IsBothSide, alert.TriggerTime));
                                }
                            }
                        }

                        // Notation is tool data field 1, set after the condition rows are built.
                        alert.Notation = alert.Tooldata.Split('$')[1];
                        // Goes to the open list, the pending list or the archive, or is skipped
                        // when its key is already listed.
                        this.AddAlertToCollection(alert);
                    }

                    // Rebuilt on every iteration as the distinct real unique keys of the open
                    // alerts; keys "K1", "K1", "No", "K2" give ["K1", "K2"].
                    Global.AlertList.ListAlertData = colAlertList.Where(e => e.UniqueKey != "No").Select(e => e.UniqueKey).Distinct().ToList();

                    // Iterating a snapshot lets the loop remove from colAlertPending without
                    // invalidating the enumerator.
                    foreach (Global.AlertList pendingAlert in colAlertPending.ToArray())
                    {
                        // A pending alert joins the open list when an open alert shares its unique
                        // key; for example, pending "K1" with an open "K1" moves it, while pending
                        // "K9" with no match goes to the archive.
                        List<Global.AlertList> retrievedAlert = colAlertList.ToArray().Where((e) => e.UniqueKey == pendingAlert.UniqueKey).ToList();
                        if (retrievedAlert != null)
                        {
                            if (retrievedAlert.Count > 0)
                            {
                                colAlertList.Add(pendingAlert);
                                bool isRemoved = colAlertPending.Remove(pendingAlert);
                                continue;
                            }
                        }
                        colAlertArchieve.Add(pendingAlert);
                        bool isArchived = colAlertPending.Remove(pendingAlert);
                    }
                    // Runs once per serialized alert, as part of the outer loop.
                    this.UpdateLayout();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A ThreadAbortException is logged here, and the runtime raises it again when this
                // catch block ends.
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While ProcessData() in OpenAlertList.xaml.cs ");
            }
            catch (IndexOutOfRangeException ex)
            {
                // Usually caused by a token or tool data string with fewer '$' fields than the
                // indexes above need.
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While ProcessData() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While ProcessData() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace);
            }
        }

        /// <summary>
        /// Puts the alert in the open, pending or archive list unless an alert with the same key is already listed.
        /// </summary>
        /// <param name="alert">The alert.</param>
        private void AddAlertToCollection(Global.AlertList alert)
        {
            // The order of checks decides placement: no trigger time or StepSize goes to the open
            // list, a trigger on the exchange day or StepSize "No" also goes to the open list, an
            // earlier trigger with "Yes" and a unique key goes to pending, and everything else
            // goes to the archive.
            try
            {
                // The first alert seen for a key wins in all three lists; later alerts with the
                // same key are ignored.
                var openAlerts = colAlertList.Where(a => a.AlertKey == alert.AlertKey);
                var archivedAlerts = colAlertArchieve.Where(a => a.AlertKey == alert.AlertKey);
                var pendingAlerts = colAlertPending.Where(a => a.AlertKey == alert.AlertKey);
                if (openAlerts.Count() > 0 || archivedAlerts.Count() > 0 || pendingAlerts.Count() > 0)
                {
                    return;
                }

                // Alerts that have never triggered, or whose StepSize was never set, always go to
                // the open list.
                if (!alert.TriggerTime.HasValue || alert.StepSize == null)
                {
                    colAlertList.Add(alert);
                }
                else
                {
                    DateTime triggerTime = Convert.ToDateTime(alert.TriggerTime);
                    // Days are compared as "ddMMyyyy" text, so only the calendar day counts; a
                    // trigger at any hour of the current exchange day keeps the alert open.
                    if (triggerTime.ToString("ddMMyyyy") == Constants.ExchangeTime.ToString("ddMMyyyy") || alert.StepSize == "No")
                    {
                        colAlertList.Add(alert);
                    }
                    else if (alert.StepSize == "Yes" && alert.TriggerTime <= DateTime.Now && alert.UniqueKey != "No")
                    {
                        // Pending and archive get a clone rather than the serialized object
                        // itself; ProcessData's pending step later moves that clone as it is.
                        colAlertPending.Add((Global.AlertList)alert.Clone());
                    }
                    else
                    {
                        colAlertArchieve.Add((Global.AlertList)alert.Clone());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While AddAlertToCollection() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void RemoveData(string[] data)
        {
            // Dispatcher.Invoke runs the removal synchronously on the UI thread, so callers on any
            // thread block until the bound collection has been changed.
            var addDataInsist = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                try
                {
                    // Each pass uses the same fields 10, 0 and 12 of data, so data needs at least
                    // 13 elements; removal happens on the first pass, and later passes only repeat
                    // the log entry.
                    foreach (string item in data)
                    {
                        // ToList takes a snapshot so that removing from colAlertList inside the
                        // loop is allowed.
                        foreach (var delItem in colAlertList.Where((e) => e.AlertKey == data[10]).ToList())
                        {
                            bool chk = colAlertList.Remove(delItem);
                        }
                        GeneralEvents.Reference.RaiseLogEvent("Removed From colAlertList" + data[0] + " Token Id " + data[12]);
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseLogEvent("Exception in RemoveData() in OpenAlertList.xaml.cs ", ex);
                }
            }));
        }

        /// <summary>
        /// Btns the create group_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCreateGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Row handles come from the open-alert view's current selection.
                var rowData = tblAlertView.GetSelectedRowHandles();
                if (rowData.Length == 0)
                {

                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please Select Atleast One Alert For Opening !", "Open Alert Group", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.None);
                    return;
                }
                else
                {
                    var selectedAlert = new List<Global.AlertList>();
                    foreach (var row in rowData)
                    {
                        // Each handle is turned into its bound alert object, in selection order.
                        selectedAlert.Add((Global.AlertList)this.gcTradeAlert.GetRow(row));
                    }
                    // Nothing happens when no one subscribes; the selection stays as it is.
                    if (this.OnOpenAlertGroup != null)
                        this.OnOpenAlertGroup(selectedAlert);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in RemoveData() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }
        }

        /// <summary>
        /// Btns the delete_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only selected rows of the open-alert grid are deleted.
                var rowData = tblAlertView.GetSelectedRowHandles();
                if (rowData.Length == 0)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please Select Alerts you would like to Delete...", "Delete Alert(s)", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.None);
                    return;
                }
                else
                {

                    Global.AlertList selectedAlert = null;
                    // The rows are turned into a list first, because removing alerts from the
                    // bound collection below changes the grid's row handles.
                    foreach (var row in rowData.Select(r => this.gcTradeAlert.GetRow(r)).ToList())
                    {
                        selectedAlert = (Global.AlertList)row;
                        if (!string.IsNullOrEmpty(selectedAlert.AlertKey))
                        {
                            if (selectedAlert.AlertKey != null)
                            {
                                string data = string.Empty;
                                // A 17-digit exchange-time stamp is taken per alert, down to
                                // milliseconds.
                                var newExchangeTime = Constants.ExchangeTime.ToString("yyyyMMddHHmmssfff");
                                data = GetLogInStatus();
                                // After the prefix, which already ends in '$', this appends "$3$",
                                // the key, the stamp and a '$'. With key K, stamp S and graph
                                // fields T, E, P and O, the message ends "…NickName=
                                // $$3$K$S$T$E$P$O$".
                                data = data + "$" + 3 + "$" + selectedAlert.AlertKey + "$" + newExchangeTime + "$";

                                var graphKey = Utility.GetGraphKeyFromToken(selectedAlert.Token);
                                data = data + graphKey.InstrumentToken + "$" + graphKey.ExpiryDate + "$" + graphKey.StrikePrice +
                                    "$" + graphKey.OptionType + "$";

                                // Subscribers are told before the local removal, so they can still
                                // find the alert in SerializedAlerts.
                                if (this.OnDeleteAlertList != null)
                                    this.OnDeleteAlertList(this, selectedAlert.AlertKey, graphKey, selectedAlert.Tooldata, data);


                                // Removing it from the global serialized list keeps a later
                                // ProcessData from bringing the alert back.
                                bool isSerialized = Pelralix.TradeTiger.Global.AlertList.SerializedAlerts.Remove(selectedAlert);
                                GeneralEvents.Reference.RaiseLogEvent("Alert Deleted" + selectedAlert.AlertKey);
                                if (colAlertList.Contains(selectedAlert))
                                {
                                    bool chk = colAlertList.Remove(selectedAlert);

                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in RemoveData() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }
        }

        /// <summary>
        /// Btns the delete all_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (colAlertList.Count > 0)
                {
                    // Event handlers run inside this loop over colAlertList, so they must not add
                    // to or remove from it; doing so would make the next step throw, and the catch
                    // would stop the remaining notifications.
                    foreach (var item in colAlertList)
                    {
                        var newExchangeTime = Constants.ExchangeTime.ToString("yyyyMMddHHmmssfff");
                        string data = string.Empty;
                        data = GetLogInStatus();
                        data = data + "$" + 3 + "$" + item.AlertKey + "$" + newExchangeTime + "$";
                        var graphKey = Utility.GetGraphKeyFromToken(item.Token);
                        // Unlike single delete, the strike price is cast to int here, so its
                        // fraction is dropped, for example 101.5 becomes 101.
                        data = data + graphKey.InstrumentToken + "$" + graphKey.ExpiryDate + "$" + (int)graphKey.StrikePrice +
                            "$" + graphKey.OptionType + "$";

                        if (this.OnDeleteAlertList != null)
                            this.OnDeleteAlertList(this, item.AlertKey, graphKey, item.Tooldata, data);
                    }

                    // Only the global serialized list and the open list are emptied; the archive
                    // keeps its alerts.
                    Global.AlertList.SerializedAlerts.Clear();
                }
                else
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("!!! Empty Alert List !!!", "Delete Alert(s)", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.None);
                }

                // Runs whether or not there were alerts, after the empty-list message when there
                // were none.
                colAlertList.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in RemoveData() in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }
        }


        /// <summary>
        /// Gcs the trade alert_ custom unbound column data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Grid.GridColumnDataEventArgs"/> instance containing the event data.</param>
        private void gcTradeAlert_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            try
            {
                // Only get-data requests are answered; nothing is stored when the grid writes back
                // to the column.
                if (e.IsGetData)
                {
                    if (e.Column.FieldName == "SerialNo")
                    {
                        // The serial number follows the position in the source collection, so the
                        // first item shows 1, whatever the grid's sort order.
                        e.Value = e.ListSourceRowIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While gcMarketWatchWin_CustomUnboundColumnData() in MarketWatchWin.xaml.cs " + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }
        }

        /// <summary>
        /// Gcs the trade archive alert_ custom unbound column data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Grid.GridColumnDataEventArgs"/> instance containing the event data.</param>
        private void gcTradeArchiveAlert_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            try
            {
                if (e.IsGetData)
                {
                    if (e.Column.FieldName == "SerialNo")
                    {
                        // Same numbering as the open grid: source index plus one.
                        e.Value = e.ListSourceRowIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception While gcMarketWatchWin_CustomUnboundColumnData() in MarketWatchWin.xaml.cs " + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }
        }

        /// <summary>
        /// Preview key down event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void gcTradeAlert_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // The delete handler ignores its arguments, so passing nulls gives the same result
                // as clicking the button.
                this.btnDelete_Click(null, null);
            }
        }


        /// <summary>
        /// Hps the view_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void hpView_Click(object sender, RoutedEventArgs e)
        {
            // Expects at least one selected row and uses only the first one.
            var selectedAlert = (Global.AlertList)this.gcTradeAlert.GetRow(tblAlertView.GetSelectedRowHandles()[0]);
            // The graph key is derived from the alert's token, as in the delete handlers.
            var graphKey = Utility.GetGraphKeyFromToken(selectedAlert.Token);
            if (this.CheckforGraphOpen != null)
                this.CheckforGraphOpen(graphKey, selectedAlert);


        }



        public void DeserializeArchiveData()
        {
            try
            {
                ObservableCollection<Global.AlertList> alerts = new ObservableCollection<Global.AlertList>();
                // The archive file is read from the Data folder under the application path.
                string path = Pelralix.TradeTiger.Tools.FoldersPath.Reference.ApplicationPath + @"\Data\pelralixalert.rp";

                // If there is no file, the archive is left as it is.
                if (File.Exists(path))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            // When the stream cannot be deserialized, the failure is logged and
                            // the empty collection created above is used, so nothing is added.
                            alerts = (ObservableCollection<Global.AlertList>)bf.Deserialize(fs);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseLogEvent(this, ex);

                        }
                    }
                    bf = null;

                    foreach (Global.AlertList alert in alerts)
                    {
                        if (alert != null)
                        {
                            // Alerts whose key is already archived are skipped, so repeated loads
                            // do not add duplicates.
                            if (colAlertArchieve.Where(e => e.AlertKey == alert.AlertKey).FirstOrDefault() == null)
                            {

                                // Adding through the dispatcher lets this method run on a
                                // background thread; when it is called on the UI thread, as from
                                // btnRefresh_Click, Invoke runs the add straight away.
                                this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                                {
                                    colAlertArchieve.Add(alert);
                                }));
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.RaiseLogEvent(this, "Exception while Deserialize in OpenAlertList.xaml.cs " + "," + ex.Message + "," + ex.StackTrace);
            }



        }


        /// <summary>
        /// Hides the default menu items of nonarchived grids.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridMenuEventArgs"/> instance containing the event data.</param>
        private void tblView_ShowGridMenu_1(object sender, GridMenuEventArgs e)
        {
            try
            {
                var tmpGridMenuType = e.MenuType;
                // Only column-header menus are changed; row, summary and other menus keep every
                // item.
                if (tmpGridMenuType != GridMenuType.Column)
                {
                    return;
                }
                int count = 0;
                // Matching items are hidden, not removed, so the item count and the indexes stay
                // fixed while the loop walks them.
                while (count < e.Menu.Items.Count)
                {
                    // Items are matched by their exact English caption text.
                    if ((e.Menu.Items[count] as BarItem).Content as string == "Filter Editor..." ||
                        (e.Menu.Items[count] as BarItem).Content as string == "Filter Criteria..." ||
                        (e.Menu.Items[count] as BarItem).Content as string == "Find Panel" ||
                        (e.Menu.Items[count] as BarItem).Content as string == "Automatic Filter Row" ||
                        (e.Menu.Items[count] as BarItem).Content as string == "Column Chooser" ||
                        (e.Menu.Items[count] as BarItem).Content as string == "Group By This Column")
                    {
                        (e.Menu.Items[count] as BarItem).IsVisible = false;
                    }
                    count++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in tblView_ShowGridMenu_1() in " + "Case :" + "," + ex.ToString());
            }
        }


        /// <summary>
        /// Archives the_ selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Archive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The sender is the tab control that holds the open and archive tabs.
                TabControl p = (TabControl)sender;
                if (p != null)
                {
                    // Tab 0 is the open-alert tab; the delete buttons are enabled only when some
                    // serialized alert counts as current.
                    if (p.SelectedIndex == 0)
                    {
                        if (Global.AlertList.SerializedAlerts.Count > 0)
                        {
                            // An alert counts when it is inactive, downloaded on the exchange day,
                            // or triggered on it, with days compared as "dd/MM/yyyy" text.
                            // DownloadTime is read only for active alerts, because the first test
                            // short-circuits, and it must have a value for them.
                            int count = Global.AlertList.SerializedAlerts.Where(a => a.IsActive != true
                                || a.DownloadTime.Value.ToString("dd/MM/yyyy") == Constants.ExchangeTime.ToString("dd/MM/yyyy")
                                || (a.TriggerTime.HasValue && a.TriggerTime.Value.ToString("dd/MM/yyyy") == Constants.ExchangeTime.ToString("dd/MM/yyyy"))).Count();
                            if (count == 0)
                            {
                                btnDelete.IsEnabled = false;
                                btnDeleteAll.IsEnabled = false;


                            }
                            else if (count > 0)
                            {
                                // Focusing the first row gives the delete button a current row to
                                // act on.
                                this.tblAlertView.FocusedRowHandle = 0;
                                btnDelete.IsEnabled = true;
                                btnDeleteAll.IsEnabled = true;

                            }
                        }
                        else if (Global.AlertList.SerializedAlerts.Count == 0)
                        {
                            btnDelete.IsEnabled = false;
                            btnDeleteAll.IsEnabled = false;
                        }
                    }
                }
                if (p != null)
                {
                    // Tab 1 is the archive tab; both date pickers are reset to the current
                    // exchange time each time it is selected.
                    if (p.SelectedIndex == 1)
                    {
                        this.tblAlertView.FocusedRowHandle = 0;
                        this.tblFromDate.EditValue = Constants.ExchangeTime;
                        this.tblDateAndTime.EditValue = Constants.ExchangeTime;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in Observable_SelectionChanged() in " + "Case :" + "," + ex.ToString());
            }

        }

        /// <summary>
        /// Refresh thisd window from tblAlertView.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // The order matters: both lists are cleared, ProcessData rebuilds the open, pending
            // and archive lists from the serialized alerts, and the file archive then adds only
            // keys not already archived.
            try
            {
                colAlertList.Clear();
                colAlertArchieve.Clear();
                this.ProcessData();
                this.DeserializeArchiveData();
                // Deferred to Render priority so the summary is computed after the grid has taken
                // in the reloaded rows.
                DispatcherOperation op = this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(()
                     =>
                {
                    tblAlertView.UpdateTotalSummary();
                }));
                if (Global.AlertList.SerializedAlerts.Count > 0)
                {

                    // Same rule as the open tab in Archive_SelectionChanged: inactive alerts, and
                    // alerts downloaded or triggered on the exchange day, count.
                    var onlineAlerts = Global.AlertList.SerializedAlerts.Where(a => a.IsActive != true
                        || a.DownloadTime.Value.ToString("dd/MM/yyyy") == Constants.ExchangeTime.ToString("dd/MM/yyyy")
                        || (a.TriggerTime.HasValue && a.TriggerTime.Value.ToString("dd/MM/yyyy") == Constants.ExchangeTime.ToString("dd/MM/yyyy"))).Count();
                    if (onlineAlerts == 0)
                    {
                        btnDelete.IsEnabled = false;
                        btnDeleteAll.IsEnabled = false;


                    }
                    else if (onlineAlerts > 0)
                    {
                        this.tblAlertView.FocusedRowHandle = 0;
                        btnDelete.IsEnabled = true;
                        btnDeleteAll.IsEnabled = true;

                    }
                }
                else if (Global.AlertList.SerializedAlerts.Count == 0)
                {
                    btnDelete.IsEnabled = false;
                    btnDeleteAll.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in btnRefresh_Click() in OpenAlertList" + "," + ex.ToString());
            }
        }


        /// <summary>
        /// Handles the SelectionChanged event of the tblArchiveView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Grid.GridSelectionChangedEventArgs"/> instance containing the event data.</param>
        private void tblArchiveView_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the archive alert list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both pickers are read as DateTime, so any time-of-day part they carry affects
                // the range.
                DateTime fromDate = Convert.ToDateTime(tblFromDate.EditValue);
                DateTime toDate = Convert.ToDateTime(tblDateAndTime.EditValue);
                // With from before or equal to to, the filter keeps trigger times from fromDate up
                // to, but not including, one day after toDate, so a toDate at midnight takes in
                // that whole day. For example, from D1 00:00 to D3 00:00 keeps everything until D4
                // 00:00.
                if (DateTime.Compare(fromDate, toDate) <= 0)
                {

                    var advanFilter = new GroupOperator()
                    {
                        Operator = GroupOperatorType.And,
                        Operands = { new BinaryOperator()
                       { Operator = BinaryOperatorType.GreaterOrEqual,Left = new OperandProperty("TriggerTime"), Right = new OperandValue(fromDate)},
                      new BinaryOperator()
                       { Operator = BinaryOperatorType.Less,Left = new OperandProperty("TriggerTime"), Right = new OperandValue(toDate.AddDays(1.0))}
                        }
                    };
                    // Setting FilterCriteria replaces any filter set earlier on the archive grid.
                    gcTradeArchiveAlert.FilterCriteria = advanFilter;

                }
                else if (DateTime.Compare(toDate, fromDate) <= 0)
                {
                    // When to falls before from, the range is the 24 hours starting at fromDate,
                    // and toDate is ignored.
                    var advanFilter = new GroupOperator()
                    {
                        Operator = GroupOperatorType.And,
                        Operands = { new BinaryOperator()
                       { Operator = BinaryOperatorType.GreaterOrEqual,Left = new OperandProperty("TriggerTime"), Right = new OperandValue(fromDate)},
                      new BinaryOperator()
                       { Operator = BinaryOperatorType.Less,Left = new OperandProperty("TriggerTime"), Right = new OperandValue(fromDate.AddDays(1.0))}
                        }
                    };
                    gcTradeArchiveAlert.FilterCriteria = advanFilter;

                }
                else
                {

                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("This Date & Time Not Getting In Sequence!", "Warning", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }

            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in btnRefresh_Click() in OpenAlertList" + "," + ex.Message + "," + ex.StackTrace + "-" + "Alert is Trying to Opening during the Setup of Alert{OpenAlertGroupHandler}");
            }

        }


    }
}
