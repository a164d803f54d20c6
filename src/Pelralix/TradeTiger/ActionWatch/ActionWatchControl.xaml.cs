/*
 * Shows a live list of price alerts that another part of the program pushes in through
 * AddInActionWatch, and keeps a server subscription for each exchange group the user has applied.
 * Each incoming item is first checked against the segment choices saved at the last Apply and
 * against the live High/Low boxes. It is then inserted or updated on the UI thread, and the list
 * is trimmed to a configured size. btnApply_Click compares the ticked boxes with the saved fields
 * and sends a pipe-delimited request through OnRequest for each group whose on/off state changed.
 * The saved fields then hold the new state until the next Apply. Other handlers control the Apply
 * and Clear buttons, stop the user from unticking the last segment box or both High and Low, and
 * export the list to CSV or pass the selected row out through events.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.CustomMessageBox;
using System.IO;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.ActionWatch
{
    /// <summary>
    /// Interaction logic for ActionWatchControl.xaml
    /// </summary>
    public partial class ActionWatchControl : UserControl
    {
        /// <summary>
        /// These fields hold the checkbox states as of the last successful Apply, not the live
        /// boxes. Only btnApply_Click writes them. AddInActionWatch filters on them,
        /// UnSubscripActionWatch decides from them which groups to drop, and CheckBox_Checked
        /// compares them with the live boxes to decide whether Apply should be enabled.
        /// </summary>
        bool chkNSEVal = false;
        bool chkBSEVal = false;
        bool chkNSEFnoVal = false;
        bool chkNSECurVal = false;
        bool chkIdxFutVal = false;
        bool chkIdxOptVal = false;
        /// <summary>
        /// Set just before ChkHighLow_Unchecked re-ticks a High/Low box. chkHigh_Checked reads it
        /// to skip enabling Apply for that re-tick and then resets it to false.
        /// </summary>
        bool chkHighLowVal = false;
        bool chkMCXVal = false;
        bool chkNCDEVal = false;
        bool chkUCXVal = false;
        bool chkUCXOptVal = false;
        /// <summary>
        /// Bound as the ListView's ItemsSource. AddInActionWatch, ClearAll and btnClear_Click lock
        /// on this instance while they change it.
        /// </summary>
        public ObservableCollection<ActionWatchItem> lstActionWatchItems;
        /// <summary>
        /// OnRequest carries the pipe-delimited message built by UnRegisterActionWatch, and the
        /// host is expected to send it on. If there are no subscribers, the message is dropped.
        /// </summary>
        public delegate void OnRequestHandler(object sender, ActionWatchEventArgs e);
        public event OnRequestHandler OnRequest;
        public delegate void OnLoggerHanldler(object sender, string data);
        public event OnLoggerHanldler OnLogger;
        public delegate void OnMouseUpHanlder(object sender, ActionWatchItem awItem);
        public event OnMouseUpHanlder OnMouseUp;
        public delegate void OnMouseDoubleClickHanlder(object sender, ActionWatchItem awItem);
        public event OnMouseDoubleClickHanlder OnMouseDoubleClick;
        public delegate void OnOptionChainHandler(OptionChainInfo optInfo);
        public event OnOptionChainHandler OnOptionChain;

        /// <summary>
        /// Only used inside AddInActionWatch to hold the position of the row being replaced.
        /// </summary>
        int IndexRow;

#region Constructor
        public ActionWatchControl()
        {
            InitializeComponent();

            // Replaces the control's whole resource dictionary with the application theme before
            // any bindings look up styles.
            Resources = ApplicationTheme.ApplyTheme();

            // Apply stays disabled until CheckBox_Checked sees a box that differs from the saved
            // state. Clear stays disabled until AddInActionWatch leaves at least one row.
            btnApply.IsEnabled = false;
            btnClear.IsEnabled = false;

            lstActionWatchItems = new ObservableCollection<ActionWatchItem>();
            lvActionData.ItemsSource = lstActionWatchItems;
            // The default view is what the ListView shows. The sort is applied to the view, so the
            // displayed order can differ from the order in the collection, where new rows go in at
            // index 0.
            ICollectionView view = CollectionViewSource.GetDefaultView(lvActionData.ItemsSource);
            // DateTime is a string (AddInActionWatch tests it with IsNullOrEmpty), so this sort
            // compares text, not time values.
            view.SortDescriptions.Add(new SortDescription("DateTime", ListSortDirection.Descending));
            view.Refresh();
        }
#endregion Constructor

        /// <summary>
        /// This and the next three helpers raise their event only when a handler is attached, so a
        /// missing subscriber is never an error.
        /// </summary>
        private void OnMouseUpAction(ActionWatchItem e)
        {
            if (OnMouseUp != null)
            {
                OnMouseUp(this, e);
            }
        }

        private void OnMouseDoubleClickAction(ActionWatchItem e)
        {
            if (OnMouseDoubleClick != null)
            {
                OnMouseDoubleClick(this, e);
            }
        }

        private void OnLoggerAction(string data)
        {
            if (OnLogger != null)
            {
                OnLogger(this, data);
            }
        }

        /// <summary>
        /// Wraps the raw request text in ActionWatchEventArgs for subscribers.
        /// </summary>
        private void OnRequestAction(string data)
        {
            if (OnRequest != null)
            {
                OnRequest(this, new ActionWatchEventArgs(data));
            }
        }

        /// <summary>
        /// Acts on the visual parent, not on this control. It clears the parent's resources and
        /// merges in themeData. Precondition: the parent must be a UserControl, because the "as"
        /// cast would otherwise give null and the member access would throw.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            (VisualTreeHelper.GetParent(this) as UserControl).Resources.Clear();
            (VisualTreeHelper.GetParent(this) as UserControl).Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// UnSubscrip Realtime on Disposal.
        /// </summary>
        public void UnSubscripActionWatch(bool IsRemoveRequest=false)
        {
            // Sends one request per group that is on in the saved state. With the default
            // IsRemoveRequest of false, each request carries type 3018, and with true, each
            // carries 3017. The saved fields are left unchanged.
            if (chkNSEVal)
            {
                UnRegisterActionWatch("NSE", IsRemoveRequest);
            }
            if (chkBSEVal)
            {
                UnRegisterActionWatch("BSE", IsRemoveRequest);
            }
            // F&O and currency share one FUT_OPT subscription, so the group gets one request if
            // either saved box is on. FUTCOM and Indices are grouped the same way below.
            if (chkNSEFnoVal || chkNSECurVal)
            {
                UnRegisterActionWatch("FUT_OPT", IsRemoveRequest);
            }
            if (chkMCXVal)
            {
                UnRegisterActionWatch("MCXFUT", IsRemoveRequest);
            }
            if (chkNCDEVal)
            {
                UnRegisterActionWatch("NCDX", IsRemoveRequest);
            }
            if (chkUCXVal || chkUCXOptVal)
            {
                UnRegisterActionWatch("FUTCOM", IsRemoveRequest);
            }
            if (chkIdxFutVal || chkIdxOptVal)
            {
                UnRegisterActionWatch("Indices", IsRemoveRequest);
            }
        }

        /// <summary>
        /// Trims from the end of the collection until Count is below DOCFItm2Dip. This leaves room
        /// for exactly one insert. Example: a limit of 50 and a count of 50 removes one row,
        /// leaving 49, and the following insert brings it back to 50.
        /// </summary>
        public void SetDataToDisplay()
        {
            // When the caller is not on the UI thread, the trim is queued with BeginInvoke and
            // runs later. The call returns before any rows are removed.
            if (lvActionData.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate()
                {
                    // New rows go in at index 0, so removing from the last index drops the rows
                    // that have been in the collection longest, whatever their DateTime.
                    while (lstActionWatchItems.Count >= CommonAppSettings.Settings.DOCFItm2Dip)
                    {
                        lstActionWatchItems.RemoveAt(lstActionWatchItems.Count - 1);
                    }
                }));
            }
            else
            {
                while (lstActionWatchItems.Count >= CommonAppSettings.Settings.DOCFItm2Dip)
                {
                    lstActionWatchItems.RemoveAt(lstActionWatchItems.Count - 1);
                }
            }
        }

        /// <summary>
        /// The exchange filter below runs on the calling thread and reads the saved Apply fields.
        /// The High/Low filter and the list change run on the UI thread inside addItem.
        /// </summary>
        public void AddInActionWatch(ActionWatchItem aw)
        {
            try
            {
                // Items with no symbol or no timestamp are dropped silently. Without a timestamp
                // there is nothing to sort on, and without a symbol there is nothing to match on.
                if (string.IsNullOrEmpty(aw.Symbol) || string.IsNullOrEmpty(aw.DateTime))
                {
                    return;
                }

                // Each group accepts two exchange spellings. Any exchange not listed here,
                // including null, falls to default and is dropped.
                switch (aw.Exchange)
                {
                    case "NSE":
                    case "NSE_EQ":
                        if (!chkNSEVal)
                        {
                            return;
                        }
                        break;
                    case "BSE":
                    case "BSE_EQ":
                        if (!chkBSEVal)
                        {
                            return;
                        }
                        break;
                    case "FUT_OPT":
                    case "NSE_FUT_OPT":
                        // The number of space-separated words in the symbol picks the segment.
                        // Three or more words need the saved NSECur state, exactly two need
                        // NSEFno, and a one-word symbol passes with no segment check.
                        string[] NseIdxSymbol = aw.Symbol.Split(' ');
                        if (NseIdxSymbol.Length >= 3 && !chkNSECurVal)
                        {
                            return;
                        }
                        if (NseIdxSymbol.Length == 2 && !chkNSEFnoVal)
                        {
                            return;
                        }
                        break;
                    case "Indices":
                    case "NSE_INDICES":
                    case "BSE_INDICES":
                        // Same word-count split for indices: three or more words are options and
                        // need IdxOpt, two words are futures and need IdxFut.
                        string[] BseIdxSymbol = aw.Symbol.Split(' ');
                        if (BseIdxSymbol.Length >= 3 && !chkIdxOptVal)
                        {
                            return;
                        }
                        if (BseIdxSymbol.Length == 2 && !chkIdxFutVal)
                        {
                            return;
                        }
                        // Unlike the FUT_OPT and FUTCOM groups, a one-word index symbol is always
                        // rejected, even when both index boxes are applied.
                        if (BseIdxSymbol.Length == 1)
                        {
                            return;
                        }
                        break;
                    case "FUTCOM":
                    case "COM_FUT_OPT":
                        // Three or more words need the saved UCXOpt state, and two words need UCX.
                        // A one-word symbol passes.
                        string[] CDSIdxSymbol = aw.Symbol.Split(' ');
                        if (CDSIdxSymbol.Length >= 3 && !chkUCXOptVal)
                        {
                            return;
                        }
                        if (CDSIdxSymbol.Length == 2 && !chkUCXVal)
                        {
                            return;
                        }
                        break;
                    case "MCXFUT":
                    case "MCX":
                        if (!chkMCXVal)
                        {
                            return;
                        }
                        break;
                    case "NCDX":
                    case "NCDE":
                        if (!chkNCDEVal)
                            return;
                        break;
                    default:
                        return;
                }

                // Bundled as a delegate so that the same code can run directly on the UI thread or
                // be queued. When it is queued, any exception it throws is raised on the
                // dispatcher after this method has returned, not in the catch below.
                System.Threading.ThreadStart addItem = delegate()
                {
                    // High/Low filtering reads the live checkboxes, so a change to them takes
                    // effect at once without pressing Apply.
                    if ((aw.DataType == "H" && !chkHighVal.IsChecked.Value) || (aw.DataType == "L" && !chkLowVal.IsChecked.Value))
                    {
                        return;
                    }

                    // The short code is expanded in place on the incoming object. "H" becomes High
                    // and every other value becomes Low.
                    if (aw.DataType == "H")
                    {
                        aw.DataType = "High";
                    }
                    else
                    {
                        aw.DataType = "Low";
                    }

                    // A row counts as a duplicate when both Exchange and Symbol match. DataType
                    // and DateTime are not compared, so a Low alert replaces an earlier High alert
                    // for the same symbol.
                    ActionWatchItem awItm = lstActionWatchItems.FirstOrDefault(e=>e.Exchange == aw.Exchange && e.Symbol == aw.Symbol);

                    // The lookup above runs before the lock is taken. The lock only excludes other
                    // code that locks the same collection.
                    lock (lstActionWatchItems)
                    {
                        if (awItm == null)
                        {
                            // Makes room before the add.
                            SetDataToDisplay();
                            // The delegate already runs on the UI thread here, so the trim above
                            // completes synchronously before this insert.
                            lstActionWatchItems.Insert(0, aw);
                        }
                        else
                        {
                            // The replacement keeps the old row's position in the collection, and
                            // the sorted view then moves it by its new DateTime.
                            IndexRow = lstActionWatchItems.IndexOf(awItm);
                            lstActionWatchItems[IndexRow] = aw;
                        }
                    }

                    // Only enables Clear. Disabling it is left to btnClear_Click.
                    if (lstActionWatchItems.Count > 0)
                    {
                        btnClear.IsEnabled = true;
                    }
                };

                // Compares against the ListView's dispatcher thread to decide between queuing and
                // running at once.
                if (lvActionData.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, addItem);
                }
                else
                {
                    addItem();
                }
            }
            catch (Exception excp)
            {
                // Errors are reported through OnLogger and never reach the caller.
                OnLoggerAction(excp.ToString());
            }
        }

        /// <summary>
        /// Empties the list and returns true, or returns false if Clear throws. Unlike
        /// btnClear_Click, it leaves the Clear button's enabled state unchanged.
        /// </summary>
        public bool ClearAll()
        {
            try
            {
                lock (lstActionWatchItems)
                {
                    lstActionWatchItems.Clear();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The order of steps matters. Requests are sent by comparing the saved fields with the
        /// live boxes, and only after that are the saved fields overwritten. Doing it the other way
        /// round would detect no changes.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result;
                // Rejects an Apply with no segment box ticked. High and Low are not part of this
                // check because ChkHighLow_Unchecked already keeps one of them ticked.
                if (chkNSE.IsChecked != true && chkBSE.IsChecked != true && chkNSEFno.IsChecked != true && chkNSECur.IsChecked != true && chkUCX.IsChecked != true && chkUCXOpt.IsChecked != true && chkIdxFut.IsChecked == false && chkIdxOpt.IsChecked == false && chkMCX.IsChecked != true && chkNCDE.IsChecked != true)
                {
                    result = CustomMessageBox.CustomMessageBox.Show("Select atleast on exchange or Segment", CommonAppSettings.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                // A request goes out only when a group changes state. Its flag is the new checked
                // state, so turning a group on sends type 3017 and turning it off sends 3018.
                if (chkNSEVal != chkNSE.IsChecked)
                {
                    UnRegisterActionWatch("NSE", chkNSE.IsChecked.Value);
                }
                // Grouped boxes are ORed before they are compared. Example: saved UCX on and
                // UCXOpt off, live UCX off and UCXOpt on, gives true against true, so no FUTCOM
                // request is sent even though both boxes changed.
                if ((chkUCXVal || chkUCXOptVal) != (chkUCX.IsChecked.Value || chkUCXOpt.IsChecked.Value))
                {
                    UnRegisterActionWatch("FUTCOM", chkUCX.IsChecked.Value || chkUCXOpt.IsChecked.Value);
                }
                if (chkBSEVal != chkBSE.IsChecked)
                {
                    UnRegisterActionWatch("BSE", chkBSE.IsChecked.Value);
                }
                if ((chkNSEFnoVal || chkNSECurVal) != (chkNSEFno.IsChecked.Value || chkNSECur.IsChecked.Value))
                {
                    UnRegisterActionWatch("FUT_OPT", chkNSEFno.IsChecked.Value || chkNSECur.IsChecked.Value);
                }
                if ((chkIdxFutVal || chkIdxOptVal) != (chkIdxFut.IsChecked.Value || chkIdxOpt.IsChecked.Value))
                {
                    UnRegisterActionWatch("Indices", chkIdxFut.IsChecked.Value || chkIdxOpt.IsChecked.Value);
                }
                if (chkMCXVal != chkMCX.IsChecked)
                {
                    UnRegisterActionWatch("MCXFUT", chkMCX.IsChecked.Value);
                }
                if (chkNCDEVal != chkNCDE.IsChecked)
                {
                    UnRegisterActionWatch("NCDX", chkNCDE.IsChecked.Value);
                }

                // Records the new applied state that AddInActionWatch and UnSubscripActionWatch
                // will use from now on.
                chkNSEVal = chkNSE.IsChecked.Value;
                chkBSEVal = chkBSE.IsChecked.Value;
                chkNSEFnoVal = chkNSEFno.IsChecked.Value;
                chkNSECurVal = chkNSECur.IsChecked.Value;
                chkMCXVal = chkMCX.IsChecked.Value;
                chkNCDEVal = chkNCDE.IsChecked.Value;
                chkUCXVal = chkUCX.IsChecked.Value;
                chkUCXOptVal = chkUCXOpt.IsChecked.Value;
                chkIdxFutVal = chkIdxFut.IsChecked.Value;
                chkIdxOptVal = chkIdxOpt.IsChecked.Value;

                // Apply stays disabled until CheckBox_Checked or a High/Low handler sees a new
                // change.
                btnApply.IsEnabled = false;

                StringBuilder sbExchanges;
                sbExchanges = new StringBuilder();

                if (chkNSE.IsChecked.Value)
                {
                    sbExchanges.Append("NSE");
                    sbExchanges.Append(",");
                }
                if (chkBSE.IsChecked.Value)
                {
                    sbExchanges.Append("BSE");
                    sbExchanges.Append(",");
                }
                if (chkUCX.IsChecked.Value || chkUCXOpt.IsChecked.Value)
                {
                    sbExchanges.Append("FUTCOM");
                    sbExchanges.Append(",");
                }
                if (chkNSEFno.IsChecked.Value || chkNSECur.IsChecked.Value)
                {
                    sbExchanges.Append("FUT_OPT");
                    sbExchanges.Append(",");
                }

                if (chkNCDE.IsChecked.Value)
                {
                    sbExchanges.Append("NCDX");
                    sbExchanges.Append(",");
                }

                if (chkMCX.IsChecked.Value)
                {
                    sbExchanges.Append("MCXFUT");
                    sbExchanges.Append(",");
                }

                if (chkIdxFut.IsChecked.Value || chkIdxOpt.IsChecked.Value)
                {
                    sbExchanges.Append("Indices");
                    sbExchanges.Append(",");
                }

                sbExchanges = sbExchanges.Remove(sbExchanges.Length - 1, 1);

                if (chkIdxOpt.IsChecked.Value || chkIdxFut.IsChecked.Value)
                {
                    sbExchanges.Append("IDX");
                    sbExchanges.Append(",");
                }

                string params1 = string.Empty;

                // Joins the Content of each ticked CheckBox in clbExchSeg, with a comma after each
                // one. Example: two ticked boxes give "A,B," with a trailing comma.
                for (int i = 0; i < clbExchSeg.Children.Count; i++)
                {
                    params1 = params1 + ((clbExchSeg.Children[i] as CheckBox).IsChecked.Value ? ((clbExchSeg.Children[i] as CheckBox).Content  + ",") : (string.Empty));
                }

                // Records the applied High/Low flags and the ticked box captions through
                // UATLogger. It has no effect on the subscriptions sent above.
                UATActionWatch_Data Obj = new UATActionWatch_Data()
                {
                    IsHigh = chkHighVal.IsChecked.Value,
                    IsLow = chkLowVal.IsChecked.Value,
                    Exchanges = params1
                };

                UATLogger.Log(Obj);
            }
            catch (Exception excp)
            {
                OnLoggerAction(excp.ToString());
            }
        }

        /// <summary>
        /// Builds DOCF2|session|type|type+request|0|request*1|DOCFE and raises it through
        /// OnRequest. The flag chooses the type code for every caller: 3017 when true, 3018 when
        /// false. Example: request "NSE" with false gives DOCF2|session|3018|3018NSE|0|NSE*1|DOCFE.
        /// </summary>
        private void UnRegisterActionWatch(string request, bool val)
        {
            StringBuilder sbMessage = new StringBuilder();
            sbMessage.Append("DOCF2").Append("|");
            sbMessage.Append(Constants.SessionID).Append("|");
            string type = string.Empty;
            if (val) { type = Convert.ToString(3017); } else { type = Convert.ToString(3018); }
            sbMessage.Append(type).Append("|");
            // The fourth field joins the type code and request name with no separator, as in
            // 3017MCXFUT.
            sbMessage.Append(string.Concat(type, request)).Append("|").Append("0").Append("|");
            sbMessage.Append(request).Append("*").Append("1");
            sbMessage.Append("|").Append("DOCFE");
            OnRequestAction(sbMessage.ToString());
        }

        /// <summary>
        /// Clears the rows under the same lock as AddInActionWatch and disables the button until a
        /// new row arrives.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                lock (lstActionWatchItems)
                {
                    lstActionWatchItems.Clear();
                    btnClear.IsEnabled = false;
                }
            }
            catch (Exception excp)
            {
                OnLoggerAction(excp.ToString());
            }
        }

        private void grdActionWatch_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Enables Apply when any segment box differs from its saved state. The boxes are checked
        /// in a fixed order and the first difference wins, and if there is none, Apply is disabled.
        /// A box counts only when its Tag holds the expected text.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (chkNSE.Tag.ToString() == "NSE" && chkNSE.IsChecked.Value != chkNSEVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkBSE.Tag.ToString() == "BSE" && chkBSE.IsChecked.Value != chkBSEVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkNSEFno.Tag.ToString() == "NSEFno" && chkNSEFno.IsChecked.Value != chkNSEFnoVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkNSECur.Tag.ToString() == "NSECur" && chkNSECur.IsChecked.Value != chkNSECurVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkMCX.Tag.ToString() == "MCX" && chkMCX.IsChecked.Value != chkMCXVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkNCDE.Tag.ToString() == "NCDE" && chkNCDE.IsChecked.Value != chkNCDEVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkUCX.Tag.ToString() == "UCX" && chkUCX.IsChecked.Value != chkUCXVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkUCXOpt.Tag.ToString() == "UCXOpt" && chkUCXOpt.IsChecked.Value != chkUCXOptVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkIdxFut.Tag.ToString() == "IdxFut" && chkIdxFut.IsChecked.Value != chkIdxFutVal)
            {
                btnApply.IsEnabled = true;
            }
            else if (chkIdxOpt.Tag.ToString() == "IdxOpt" && chkIdxOpt.IsChecked.Value != chkIdxOptVal)
            {
                btnApply.IsEnabled = true;
            }
            else
            {
                btnApply.IsEnabled = false;
            }
        }

        /// <summary>
        /// Exports the rows in the order the ListView shows them, which is the DateTime-sorted
        /// view, to a CSV file that the user picks.
        /// </summary>
        private void mnuItemSaveDataToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Makes sure the WatchData folder under the application directory exists so that
                // the dialog can open there.
                string filePath = (AppDomain.CurrentDomain.BaseDirectory + @"\WatchData\");
                DirectoryInfo dir = new DirectoryInfo(filePath);
                if (!dir.Exists)
                {
                    dir.Create();
                }

                System.Windows.Forms.SaveFileDialog filepath = new System.Windows.Forms.SaveFileDialog();
                filepath.Filter = "CSV files (.csv)|*.csv";
                // The dialog's starting file name is the folder path itself, which points the
                // dialog at that folder.
                filepath.FileName = filePath;
                filepath.DefaultExt = ".csv";

                System.Windows.Forms.DialogResult result = filepath.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Write to CSV
                    StreamWriter sw = new StreamWriter(filepath.FileName, false);

                    // The header names six columns. The price columns are filled from
                    // OpenTradePrice and HighTradePrice, each formatted with two decimals.
                    sw.WriteLine("DateTime,Exchange,Symbol,OpenPrice,HighPrice,DataType");

                    lock (lvActionData)
                    {
                        // Reads lvActionData.Items, the sorted view, not lstActionWatchItems, so
                        // the file matches what is on screen.
                        for (int i = 0; i <= lvActionData.Items.Count - 1; i++)
                        {
                            ActionWatchItem actionWatchItem = (ActionWatchItem)lvActionData.Items[i];
                            // Fields are joined with bare commas and are not quoted.
                            sw.WriteLine(actionWatchItem.DateTime + "," +

                                         actionWatchItem.Exchange + "," +

                                         actionWatchItem.Symbol + "," +

                                         actionWatchItem.OpenTradePrice.ToString("0.00") + "," +

                                         actionWatchItem.HighTradePrice.ToString("0.00") + "," +

                                         actionWatchItem.DataType);
                            sw.Flush();
                        }
                    }

                    sw.Close();

                    GeneralEvents.Reference.ShowMessageBox(this, "File successfully saved.", CommonAppSettings.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message and source are logged here, not the full stack trace
                // used elsewhere.
                OnLoggerAction(ex.Message + ex.Source);
            }
        }

        /// <summary>
        /// Reacts only to clicks whose original source is a TextBlock, which is the text inside a
        /// row. Clicks anywhere else are marked handled and stop here.
        /// </summary>
        private void lvActionData_MouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.ListView listView = sender as System.Windows.Controls.ListView;
            if (e.OriginalSource != null)
            {
                if (e.OriginalSource.GetType().Name == "TextBlock")
                {
                    // A right click or a click with no selection only refreshes the Save menu
                    // item, which is enabled when the list has rows. The ContextMenuOpening
                    // handler can disable it again, but enabling it is done only here.
                    if (listView.SelectedIndex < 0 || e.ChangedButton == MouseButton.Right)
                    {
                        if (listView.Items.Count > 0)
                            mnuItemSaveDataToExcel.IsEnabled = true;
                        else
                            mnuItemSaveDataToExcel.IsEnabled = false;
                    }
                    else
                    {
                        // A left or middle click on a selected row passes that item to OnMouseUp
                        // subscribers.
                        ActionWatchItem aw = listView.SelectedItem as ActionWatchItem;
                        OnMouseUpAction(aw);
                    }
                    return;
                }
            }
            e.Handled = true;
        }

        private void lvActionData_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {

        }

        private void lvActionData_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Uses the same TextBlock filter as the mouse-up handler. Only a non-right double-click on
        /// a selected row raises OnMouseDoubleClick.
        /// </summary>
        private void lvActionData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.ListView listView = sender as System.Windows.Controls.ListView;
            if (e.OriginalSource != null)
            {
                if (e.OriginalSource.GetType().Name == "TextBlock")
                {
                    if (listView.SelectedIndex < 0 || e.ChangedButton == MouseButton.Right)
                    {
                        return;
                    }
                    ActionWatchItem aw = listView.SelectedItem as ActionWatchItem;
                    OnMouseDoubleClickAction(aw);
                }
            }
        }

        /// <summary>
        /// Changes only whether the boxes can be clicked. Their checked state and the saved Apply
        /// state stay as they are. Exchange names not listed, and the two index boxes, are not
        /// affected.
        /// </summary>
        public void EnableDisableExcahange(string exchange, bool status)
        {
            switch (exchange)
            {
                case "NSE":
                    chkNSE.IsEnabled = status;
                    break;
                case "BSE":
                    chkBSE.IsEnabled = status;
                    break;
                case "MCX":
                    chkMCX.IsEnabled = status;
                    break;
                case "NCDE":
                    chkNCDE.IsEnabled = status;
                    break;
                // Some names control a pair of boxes: "UCX" switches both UCX boxes and "NSEFNO"
                // switches both the F&O and currency boxes.
                case "UCX":
                    chkUCX.IsEnabled = status;
                    chkUCXOpt.IsEnabled = status;
                    break;
                case "NSEFNO":
                    chkNSEFno.IsEnabled = status;
                    chkNSECur.IsEnabled = status;
                    break;

            }
        }

        /// <summary>
        /// Keeps at least one of High and Low ticked. If this uncheck leaves both clear, the box
        /// that raised it is ticked again and a warning is shown, and Apply is left as it was.
        /// </summary>
        private void ChkHighLow_Unchecked(object sender, RoutedEventArgs e)
        {
            // Reads the state after the uncheck. Example: High already off and Low just cleared
            // gives false and false, so Low is ticked again.
            if (chkLowVal.IsChecked == false && chkHighVal.IsChecked == false)
            {
                chkHighLowVal = true;
                // The flag is set before the re-tick so that chkHigh_Checked does not treat it as
                // a user change.
                CheckBox chk = sender as CheckBox;
                if (chk.Name == "chkHighVal")
                {
                    chkHighVal.IsChecked = true;
                }
                else
                {
                    chkLowVal.IsChecked = true;
                }

                CustomMessageBox.CustomMessageBox.MessageBoxResult result;
                result = CustomMessageBox.CustomMessageBox.Show("Both Low and High prices can not be un-checked", CommonAppSettings.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
            }
            else
                btnApply.IsEnabled = true;
        }

        /// <summary>
        /// Builds an OptionChainInfo from the selected row. Only companies mapped to NSE or FUT_OPT
        /// get Symbol and ExpiryDate set, and any other company leaves both at their defaults.
        /// </summary>
        private void mnuOpenOptionchain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lvActionData.SelectedIndex >= 0)
                {
                    if (lvActionData.Items.Count > 0)
                    {
                        ActionWatchItem aw = (ActionWatchItem)lvActionData.SelectedItem;
                        OptionChainInfo optInfo = new OptionChainInfo();
                        // The row's exchange name is mapped to a company ID by CommonAppSettings,
                        // and that ID picks the branch below.
                        optInfo.CompanyID = CommonAppSettings.ConvertNameToCompanyID(aw.Exchange);

                        if (optInfo.CompanyID == "NSE")
                        {
                            optInfo.Symbol = aw.Symbol.ToString();
                            optInfo.ExpiryDate = "NSE" + optInfo.Symbol;
                        }
                        else if (optInfo.CompanyID == "FUT_OPT")
                        {
                            // For derivatives the full symbol goes into ExpiryDate after the
                            // FUT_OPT prefix, and Symbol keeps only the first space-separated
                            // word.
                            optInfo.ExpiryDate = "FUT_OPT" + aw.Symbol;
                            optInfo.Symbol = aw.Symbol.Split(" ".ToCharArray())[0];
                        }

                        // The row's OpenTradePrice is passed as the trade price whichever branch
                        // was taken.
                        optInfo.TradePrice = aw.OpenTradePrice;

                        if (OnOptionChain != null)
                        {
                            OnOptionChain(optInfo);
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                OnLoggerAction("ActionWatch : mnuOpenOptionchain_Click : " + excp.Message + excp.Source);
            }
        }

        /// <summary>
        /// Sets the context menu items before the menu is shown. Option chain needs a selected row
        /// and an exchange setting that is neither -1 nor Logout. An empty list disables both
        /// items.
        /// </summary>
        private void lvActionData_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (lvActionData.Items.Count > 0)
                {
                    if (lvActionData.SelectedIndex >= 0)
                    {
                        ActionWatchItem aw = (ActionWatchItem)lvActionData.SelectedItem;
                        // The setting is cast to int so that the -1 value, which is not compared
                        // as a named status, can be tested.
                        if ((int)OptionChainSettings.CurrentExchangeScripSetting == -1
                            || OptionChainSettings.CurrentExchangeScripSetting == Pelralix.TradeTiger.Global.Constants.TradeStatus.Logout)
                        {
                            mnuOpenOptionchain.IsEnabled = false;
                        }
                        else
                        {
                            // With a usable setting, OptionChainInfo decides from the row's
                            // exchange and symbol whether option chain applies.
                            mnuOpenOptionchain.IsEnabled = OptionChainInfo.IsEnableOptionChainScripName(aw.Exchange, aw.Symbol);
                        }
                    }
                    else
                    {
                        mnuOpenOptionchain.IsEnabled = false;
                    }
                }
                else
                {
                    mnuItemSaveDataToExcel.IsEnabled = false;
                    mnuOpenOptionchain.IsEnabled = false;
                }
            }
            catch (Exception excp)
            {
                OnLoggerAction("ActionWatch : lvActionData_ContextMenuOpening : " + excp.Message + excp.Source);
            }
        }
        
        /// <summary>
        /// Enables Apply for a High/Low tick made by the user. When ChkHighLow_Unchecked set
        /// chkHighLowVal for its own re-tick, Apply is left alone. The flag is then always reset.
        /// The null test covers the Checked event firing before btnApply exists.
        /// </summary>
        private void chkHigh_Checked(object sender, RoutedEventArgs e)
        {
            if (!chkHighLowVal)
            {
                if (btnApply != null)
                {
                    btnApply.IsEnabled = true;
                }
            }
            chkHighLowVal = false;

        }

        /// <summary>
        /// Keyboard counterpart of CheckBox_PreviewMouseDown. It stops Space, Subtract or OemMinus
        /// from clearing the only ticked segment box.
        /// </summary>
        private void CheckBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true && (e.Key == System.Windows.Input.Key.Space || e.Key == System.Windows.Input.Key.Subtract || e.Key == System.Windows.Input.Key.OemMinus))
            {
                string checkboxName = (sender as CheckBox).Name;
                // True only when no other segment box is ticked. Each term skips the focused box
                // by name, so the ORed terms ask whether any other box is on. Example: only chkMCX
                // ticked and focused gives false for every term, and the negation turns that into
                // true.
                if (!(checkboxName != "chkNSE" && chkNSE.IsChecked == true
                    || checkboxName != "chkBSE" && chkBSE.IsChecked == true
                    || checkboxName != "chkNSEFno" && chkNSEFno.IsChecked == true
                    || checkboxName != "chkNSECur" && chkNSECur.IsChecked == true
                    || checkboxName != "chkMCX" && chkMCX.IsChecked == true
                    || checkboxName != "chkNCDE" && chkNCDE.IsChecked == true
                    || checkboxName != "chkUCX" && chkUCX.IsChecked == true
                    || checkboxName != "chkUCXOpt" && chkUCXOpt.IsChecked == true
                    || checkboxName != "chkIdxFut" && chkIdxFut.IsChecked == true
                    || checkboxName != "chkIdxOpt" && chkIdxOpt.IsChecked == true))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show("At least one exchange of one segment is needed!. Please select another Exchange & Segment to deselect current one.", CommonAppSettings.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    // The event is marked handled, which keeps the last box ticked.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Checks before the click reaches the box. If it is the only ticked segment box, a warning
        /// is shown and marking the event handled stops the uncheck. Any mouse button triggers the
        /// check.
        /// </summary>
        private void CheckBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true)
            {
                string checkboxName = (sender as CheckBox).Name;
                if (!(checkboxName != "chkNSE" && chkNSE.IsChecked == true
                   || checkboxName != "chkBSE" && chkBSE.IsChecked == true
                   || checkboxName != "chkNSEFno" && chkNSEFno.IsChecked == true
                   || checkboxName != "chkNSECur" && chkNSECur.IsChecked == true
                   || checkboxName != "chkMCX" && chkMCX.IsChecked == true
                   || checkboxName != "chkNCDE" && chkNCDE.IsChecked == true
                   || checkboxName != "chkUCX" && chkUCX.IsChecked == true
                   || checkboxName != "chkUCXOpt" && chkUCXOpt.IsChecked == true
                   || checkboxName != "chkIdxFut" && chkIdxFut.IsChecked == true
                   || checkboxName != "chkIdxOpt" && chkIdxOpt.IsChecked == true))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show("At least one exchange of one segment is needed!. Please select another Exchange & Segment to deselect current one.", CommonAppSettings.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    e.Handled = true;
                }
            }
        }  
    }
}
