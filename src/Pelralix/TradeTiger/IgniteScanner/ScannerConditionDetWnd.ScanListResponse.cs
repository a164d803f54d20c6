/*
 * Handles the scan-list request and response for the scanner condition window. CheckScanList
 * raises OnScanListRequest with the last mentor and user update stamps. ScanLisResponse later
 * deserializes the reply on the UI dispatcher, rebuilds igMain and opens the scan details. igMain
 * is the shared state: both paths read or replace it, and MentorScreen binds controls to its
 * AllConditions. Other methods map server interval codes to time-frame names, route errors to a
 * popup or a container check, report which panel or tab is showing, and push keyboard focus from
 * grid cell editors onto their operator combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Xpf;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global.Subcription;
using System.Threading;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Indicators;
using Xceed.Zip; 
using Xceed.FileSystem;


namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {

        /// <summary>
        /// Returns igMain only when the framework is started. If the framework is not started, it
        /// still replaces igMain and sends a request, but returns null, as it also does after any
        /// logged exception. When the user has neither STSCAN permission nor the Elite module, each
        /// condition set first has every collection removed except those whose Logic is BULLRUN.
        /// </summary>
        public IGNITEMain CheckScanList()
        {
            try
            {
                if (RTFramework.IsStarted())
                {
                    bool scanAccess = SubscriptionManager.Reference.CheckModulePermission(ModuleID.STSCAN);
                    bool elite = UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Elite);
                    if (!scanAccess && !elite)
                    {
                        foreach (ConditionSet cs in igMain.AllConditions)
                        {
                            // Despite its name, this list holds the collections to remove. They
                            // are collected first and removed in a second loop, because removing
                            // from ConditionList inside its own foreach would invalidate the
                            // enumerator.
                            List<ConditionCollection> lstClonedConditionCollection = new List<ConditionCollection>();
                            foreach (ConditionCollection cc in cs.ConditionList)
                            {
                                // Only Logic is uppercased, so a lowercase "bullrun" is kept,
                                // provided Constants.BULLRUN is itself uppercase.
                                if (cc.Logic.ToUpper() != Constants.BULLRUN)
                                    lstClonedConditionCollection.Add(cc);
                            }

                            foreach (ConditionCollection cc in lstClonedConditionCollection)
                            {
                                cs.ConditionList.Remove(cc);
                            }
                        }
                    }
                    // A MentorUpdatedTime or UserUpdatedTime of zero is reported to OnScanListRequest as Constants.Default rather
                    // than as "0".
                    if (igMain != null)
                        OnScanListRequest?.Invoke(igMain.MentorUpdatedTime != 0 ? igMain.MentorUpdatedTime.ToString() : Constants.Default, igMain.UserUpdatedTime != 0 ? igMain.UserUpdatedTime.ToString() : Constants.Default);
                    else
                    {
                        // With no igMain yet, an empty one is created so later callers have
                        // something to bind to, and both stamps go out as Default.
                        igMain = new IGNITEMain();
                        OnScanListRequest?.Invoke(Constants.Default, Constants.Default);
                    }
                    return igMain;
                }
                else
                {
                    // Not started: igMain is reset and a request is sent, but control falls
                    // through to return null.
                    igMain = new IGNITEMain();
                    OnScanListRequest?.Invoke(Constants.Default, Constants.Default);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "CheckScanList()" + ex.Message + " : " + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Translates a server interval code into the name of the matching IgniteScannerTimeFrame
        /// member via ToString. For example, Constants.INTERVAL_5M yields "FiveMinutesTimeFrame". A
        /// null or unrecognised code returns string.Empty. The case labels must be compile-time
        /// constants for this switch to build.
        /// </summary>
        public string GetTimeFrameFromServerResponse(string interval)
        {
            string timeFrame = string.Empty;
            try
            {
                if (interval != null)
                {
                    switch (interval)
                    {
                        case Constants.INTERVAL_1M:
                            timeFrame = Constants.IgniteScannerTimeFrame.OneMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_3M:
                            timeFrame = Constants.IgniteScannerTimeFrame.ThreeMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_5M:
                            timeFrame = Constants.IgniteScannerTimeFrame.FiveMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_10M:
                            timeFrame = Constants.IgniteScannerTimeFrame.TenMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_15M:
                            timeFrame = Constants.IgniteScannerTimeFrame.FifteenMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_30M:
                            timeFrame = Constants.IgniteScannerTimeFrame.ThirtyMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_60M:
                            timeFrame = Constants.IgniteScannerTimeFrame.SixtyMinutesTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_D:
                            timeFrame = Constants.IgniteScannerTimeFrame.DailyTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_W:
                            timeFrame = Constants.IgniteScannerTimeFrame.WeeklyTimeFrame.ToString();
                            break;
                        case Constants.INTERVAL_M:
                            timeFrame = Constants.IgniteScannerTimeFrame.MonthlyTimeFrame.ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "GetTimeFrameFromServerResponse()" + ex.Message + " : " + ex.StackTrace);
            }
            return timeFrame;
        }
         
        /// <summary>
        /// Dispatcher.Invoke is synchronous, so conditionSetData is assigned before the return. The
        /// nested Invoke at Send priority is already on the dispatcher thread, so it runs at once
        /// rather than queueing. The method returns the deserialized set after CheckSuspiciousData,
        /// or null if deserialization failed.
        /// </summary>
        public ConditionSet ScanLisResponse(string dataPart)
        {
            ConditionSet conditionSetData = null;
            try
            {
                this.Dispatcher.Invoke(DispatcherPriority.Send, (ThreadStart)(delegate
                {
                    try
                    {
                        // A deserialization failure is logged by the inner catch and leaves
                        // conditionSetData null, and execution continues below.
                        conditionSetData = ConditionSet.DeSerializeBonusConditionSetData(dataPart);

                        // The result of CheckSuspiciousData replaces the deserialized set, so
                        // callers and FillScanData see the checked version.
                        if (conditionSetData != null)
                            conditionSetData = CheckSuspiciousData(conditionSetData);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnLogGenerator(this, "ScanLisResponse()->De-serialized" + ex.Message + " : " + ex.StackTrace);
                    }
 
                    // Runs even when conditionSetData is null. Anything it throws is caught by the
                    // outer handler, which then skips rebuilding igMain.
                    IGNITEMainData igmaindata = IgniteDataProvider.FillScanData(conditionSetData);
                    this.Dispatcher.Invoke(DispatcherPriority.Send, (ThreadStart)(delegate
                    {
                        // igMain is replaced wholesale. Any reference obtained earlier from
                        // CheckScanList now points to the old object.
                        igMain = igmaindata.ToIGNITEMain();
                        IgniteDataProvider.AddConditionSetCollections(igMain, conditionSetData);


                        OpenScanDetails(igMain.AllConditions); 

                    }));

                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in ScanLisResponse()" + ex.Message + " : " + ex.StackTrace);
            }
            return conditionSetData;
        }

        /// <summary>
        /// Empty or null scanData means there is nothing to report. In that case message is ignored
        /// and CheckscanContainer runs instead. Otherwise the message is shown as an error. Both
        /// paths block the caller until the UI thread has finished.
        /// </summary>
        public void ErrorMessagePopup(string message, string scanData)
        {
            try
            {
                {
                    if (string.IsNullOrEmpty(scanData)) { 
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)(delegate
                        { 
                            CheckscanContainer(); 
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)(delegate
                        {
                            ScannerMessage.ShowError(message);
                        }));
                    } 
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in ErrorMessagePopup" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when eg is Visible, so Hidden and Collapsed both count as false.
        /// MentorScreen collapses eg, so this returns false after it runs.
        /// </summary>
        public bool GetScreen()
        {
            if (eg.Visibility == Visibility.Visible)
                return true;
            else
                return false;
        }

        public bool IsScanResultOpen()
        {
            // If Scan result open set it to True
            if (this.fk.IsSelected)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
             
         
        /// <summary>
        /// Loads the predefined scanners, then switches the window's controls into editable mode.
        /// igMain must be non-null before the call. Otherwise binding AllConditions throws, and the
        /// exception is only logged, leaving the controls half configured.
        /// </summary>
        public void MentorScreen()
        {
            try
            {
                CommonData.LoadPredefinedScannerData(ScannerConstant.PredefinedScanners);

                ee.IsSelected = true;
                es.Visibility = System.Windows.Visibility.Visible;
                fc.IsEnabled = true;
                fj.AllowEditing = true;
                fj.IsEnabled = true;
                eg.Visibility = Visibility.Collapsed;
                ef.Width = GridLength.Auto;
                eg.Width = double.NaN;
                ew.Content = Constants.INSERT_ROW;
                ew.Visibility = System.Windows.Visibility.Visible;
 
                ev.Visibility = System.Windows.Visibility.Collapsed;
                ex.Visibility = Visibility.Collapsed;
                fb.Visibility = System.Windows.Visibility.Collapsed;
                fa.Visibility = System.Windows.Visibility.Collapsed;

                ep.IsEditable = true;
                eq.Visibility = System.Windows.Visibility.Collapsed;
                er.SelectedItem = null;
                er.Visibility = Visibility.Visible;

                es.Content = Constants.IMPORT;
                er.Text = string.Empty;
                ep.DataContext = igMain.AllConditions;
                ep.DisplayMemberPath = Constants.NEW_SCAN;
                ey.Visibility = Visibility.Visible;
                ep.IsEnabled = true;
                // Resetting to -1 before 0 forces a real selection change, so SelectionChanged
                // handlers fire even when index 0 was already selected.
                ep.SelectedIndex = -1;
                ep.SelectedIndex = 0;
                er.SelectedIndex = 0;
                fg.Text = cy;
                fd.SelectedItem = null;
                fk.Visibility = Visibility.Collapsed;
                fe.SelectedItem = null;
                eq.IsEnabled = true; 
                // Acts as the default when no set contains a matching collection. The loop below
                // may overwrite it.
                et.IsChecked = true;

                // Each matching set overwrites et and eu, so the last set in AllConditions with a
                // matching collection decides them. Mentor or Elite users check BullRun then
                // Grover collections, and other users check CashWave then Purple. et and eu always
                // end up opposite.
                foreach (ConditionSet condSet in igMain.AllConditions)
                {                   
                    
                    ConditionCollection con = null;

                    if (UserInfo.IsMentor || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Elite))
                    {
                        con = condSet.ConditionList.Where(x => IsBullRunConditions(x)).FirstOrDefault();
                        if (con == null)
                        {
                            con = condSet.ConditionList.Where(x => IsGroverConditions(x)).FirstOrDefault();
                        }
                    }
                    else
                    {
                        con = condSet.ConditionList.Where(x => IsCashWaveConditions(x)).FirstOrDefault();
                        if (con == null)
                        {
                            con = condSet.ConditionList.Where(x => IsPurpleConditions(x)).FirstOrDefault();
                        }
                    }
                    if (con != null)
                    {
                        et.IsChecked = IsSegmentWise(con);
                        eu.IsChecked = !IsSegmentWise(con);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in MentorScreen" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Links an operator combo box to the CellEditor that hosts it. The combo is stored in the
        /// editor's Tag and a focus handler is attached. A sender that is not a ComboBox, or one
        /// whose parent is not a CellEditor, is ignored.
        /// </summary>
        private void cmbRightOp_Initialized(object sender, EventArgs e)
        {
            try
            {
                // operator combo boxes 
                ComboBox box = sender as ComboBox;
                if (box == null)
                {
                    return;
                }
                CellEditor se = box.Parent as CellEditor;
                if (se == null)
                {
                    return;
                }
                se.Tag = sender;
                se.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ScannerConditionDetWnd_GotKeyboardFocus);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in cmb RightOp Initialized" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes null event args, so btnnEdit_Click must not read them.
        /// </summary>
        public void EditItem()
        {
            btnnEdit_Click(this, null);
        }

        /// <summary>
        /// Redirects keyboard focus that lands on the cell editor to the combo box stored in its
        /// Tag. GotKeyboardFocus bubbles, so calling box.Focus() raises this handler again on the
        /// same editor. The dy flag blocks that re-entry. An editor whose Tag holds no ComboBox is
        /// left alone.
        /// </summary>
        void ScannerConditionDetWnd_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                if (sender is CellEditor)
                {
                    // Get the operator combo box in focus to determine behaviour
                    ComboBox box = (sender as CellEditor).Tag as ComboBox;
                    if (box == null)
                    {
                        return;
                    }

                    // dy must be reset after Focus. If it stayed true, every later focus redirect
                    // would be skipped.
                    if (!box.IsKeyboardFocused && !dy)
                    {
                        dy = true;
                        box.Focus();
                        dy = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in Scanner Condition Det KeyBoard Focus" + ex.Message + " : " + ex.StackTrace);
            }
        }

    }
}
