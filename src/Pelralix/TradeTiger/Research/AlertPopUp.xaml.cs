/*
 * Fills and shows a pop-up for research alerts. showAlertType runs on the window's dispatcher. It
 * sets the status labels, picks one of three detail panels by looking up the alert status in a
 * static map that is built on first use, then sets the border brushes through highlightColor and
 * enables or disables Previous and Next. At the end it saves the call's status, id, type and scrip
 * code in fields, which the later click handlers pass on to the UI controller. Result strings are
 * parsed into CloseCallStatus values, which choose the result text, the colours and some of the
 * border brushes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for AlertPopUp.xaml
    /// </summary>
    internal partial class MainForm : WPFTaskBar_Library.WPFTaskBarNotifier, INotifyPropertyChanged
    {
        /// <summary>
        /// Signature of the request to edit pop-up settings; it takes no arguments, so listeners
        /// read any settings themselves.
        /// </summary>
        public delegate void BOnEditPopUpSettings();

        /// <summary>
        /// Raised by EditSettings when the settings button is pressed; with no handler attached,
        /// pressing the button does nothing.
        /// </summary>
        public event BOnEditPopUpSettings OnEditPopUpSettings;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by every pop-up instance, and built on the first highlightColor call whose status
        /// is not null. It maps a status string to a case index from 0 to 17 that selects the inner
        /// border brush. Its numbers do not match statusViewMap for the same keys: the string under
        /// id 8293 is 5 here but 4 there, so indexes must not be reused between the two maps.
        /// </summary>
        private static Dictionary<string, int> statusBrushMap;

        /// <summary>
        /// Also static and built on first use, with 19 keys mapped to 0–18. showAlertType groups
        /// the indexes into three ranges to choose which detail panel to show. The key under id
        /// 8548 appears only here, so a status with that key still gets a panel but falls back to
        /// the default border brush.
        /// </summary>
        private static Dictionary<string, int> statusViewMap;

        /// <summary>
        /// These start empty and are overwritten only at the end of a successful showAlertType
        /// pass. Until then a click on the pop-up sees an empty call type and does nothing, and a
        /// failed update leaves the previous alert's values in place.
        /// </summary>
        private string currentCallStatus = string.Empty, currentCallId = string.Empty, currentCallType = string.Empty, currentScripCode = string.Empty;

        public MainForm()
        {
            InitializeComponent();
            // Attaches the handler below to this window's own dispatcher, so it only sees
            // exceptions raised on this window's thread.
            Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
        }

        void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
        }

        //*** Detail alert event [new] ***
        private void wndPopUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opening the call detail needs two things: the user type is not HNI, and the call
            // type saved by the last showAlertType equals the string under id 4754, compared after
            // upper-casing and trimming. Any other click on the pop-up is ignored.
            if (UserInfo.UserType != Constants.UserType.HNI)
            {
                if (currentCallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4754)))
                {
                    // The mouse handler already runs on this dispatcher's thread, so this Invoke
                    // runs CallBackCallEvent at once. The empty array supplies no arguments.
                    Dispatcher.Invoke(new ThreadStart(CallBackCallEvent), new object[0]);
                }
            }
        }


        //*** Close button click ***
        private void Border_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            // Closing goes through the parent window's dispatcher rather than this pop-up's. It is
            // synchronous at Normal priority, so the click handler waits until KillDispose has
            // finished on the parent's thread.
            Utility.WPFParent.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(KillDispose));
        }


        //*** Settings button click ***
        private void bSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            EditSettings();
        }


        /// <summary>
        /// Chooses two brushes. brShouldFlashColor, for border1 and border2, comes from the status.
        /// brBlueColor, for the outer wndPopUp border, comes from the call type, the flash and bold
        /// flags and the parsed result. Example: a status missing from the map with sResult "t1"
        /// and call type 4754, flash and bold both false, ends with the inner borders on resource
        /// 23022 and the outer border on 23070.
        /// </summary>
        private void highlightColor(string sStatus, string sCallType, bool bShouldFlash, string sResult, bool isBoldRed)
        {
            LinearGradientBrush brBlueColor = null;

            LinearGradientBrush brShouldFlashColor = null;

            try
            {
                ResearchUtility.CloseCallStatus closeCallStatus;

                string sStatusFromServer = sStatus;


                int iStatus;
                // A null status skips the lookup entirely and falls through to the fallback brush
                // below.
                if (sStatusFromServer != null)
                {
                    // Built only once per process; later calls reuse the same dictionary.
                    if (statusBrushMap == null)
                    {
                        Dictionary<string, int> dictionary = new Dictionary<string, int>(18);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8229), 0);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8277), 1);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8286), 2);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8353), 3);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8635), 4);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8293), 5);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8684), 6);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8401), 7);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8428), 8);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8453), 9);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8484), 10);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8515), 11);
                        dictionary.Add(global::TradeTiger.StringTable.Get(5586), 12);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8571), 13);
                        dictionary.Add(global::TradeTiger.StringTable.Get(5642), 14);
                        dictionary.Add(global::TradeTiger.StringTable.Get(5103), 15);
                        dictionary.Add(global::TradeTiger.StringTable.Get(5617), 16);
                        dictionary.Add(global::TradeTiger.StringTable.Get(8604), 17);
                        statusBrushMap = dictionary;
                    }
                    // A status string missing from the map leaves the brush null, so the fallback
                    // below applies.
                    if (statusBrushMap.TryGetValue(sStatusFromServer, out iStatus))
                    {
                        // Each case names its own resource. FindResource throws if a key is
                        // missing, which sends control to the catch with whatever brushes were
                        // already set.
                        switch (iStatus)
                        {
                            case 0:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22418)) as LinearGradientBrush);
                                break;
                            case 1:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22445)) as LinearGradientBrush);
                                break;
                            case 2:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22464)) as LinearGradientBrush);
                                break;
                            case 3:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22481)) as LinearGradientBrush);
                                break;
                            case 4:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22508)) as LinearGradientBrush);
                                break;
                            case 5:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22525)) as LinearGradientBrush);
                                break;
                            case 6:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22556)) as LinearGradientBrush);
                                break;
                            case 7:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22593)) as LinearGradientBrush);
                                break;
                            case 8:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22628)) as LinearGradientBrush);
                                break;
                            case 9:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22671)) as LinearGradientBrush);
                                break;
                            case 10:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22708)) as LinearGradientBrush);
                                break;
                            case 11:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22745)) as LinearGradientBrush);
                                break;
                            case 12:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22784)) as LinearGradientBrush);
                                break;
                            case 13:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22823)) as LinearGradientBrush);
                                break;
                            case 14:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22866)) as LinearGradientBrush);
                                break;
                            case 15:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22911)) as LinearGradientBrush);
                                break;
                            case 16:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22952)) as LinearGradientBrush);
                                break;
                            case 17:
                                brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(22985)) as LinearGradientBrush);
                                break;
                        }
                    }
                }
                // Fallback inner brush, used for a null status, an unmapped status or a resource
                // that is not a LinearGradientBrush.
                if (brShouldFlashColor == null)
                {
                    brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(23022)) as LinearGradientBrush);
                }

                // The parse ignores case and trims first. An empty or unknown result throws here
                // after the inner brush is already chosen, so the catch keeps that brush and gives
                // only the outer border the 23022 fallback.
                closeCallStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), sResult.Trim(), true);

                // The order of steps matters for call type 4754. The flash flag first picks 23047,
                // otherwise the status brush. The bold flag then overrides with 23047. Without
                // bold, a T1 or SL1 result replaces the choice again. Example: flash true, bold
                // false, result T1 gives 23070, not 23047.
                if (sCallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4754)))
                {
                    if (bShouldFlash)
                        brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23047)) as LinearGradientBrush);
                    else
                        brBlueColor = brShouldFlashColor;

                    if (isBoldRed)
                        brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23047)) as LinearGradientBrush);
                    else
                    {
                        if (closeCallStatus == ResearchUtility.CloseCallStatus.T1)
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23070)) as LinearGradientBrush);

                        if (closeCallStatus == ResearchUtility.CloseCallStatus.SL1)
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23095)) as LinearGradientBrush);
                    }
                }
                else if (sCallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4763)))
                {
                    // For call type 4763 only the result counts. EX and the default branch share
                    // resource 23178, so BP, BL and any other value look like EX, while OP uses
                    // the same brush as a flashing alert.
                    switch (closeCallStatus)
                    {
                        case ResearchUtility.CloseCallStatus.T1:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23070)) as LinearGradientBrush);
                            break;

                        case ResearchUtility.CloseCallStatus.TA:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23124)) as LinearGradientBrush);
                            break;

                        case ResearchUtility.CloseCallStatus.SL1:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23095)) as LinearGradientBrush);
                            break;

                        case ResearchUtility.CloseCallStatus.SL:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23149)) as LinearGradientBrush);
                            break;

                        case ResearchUtility.CloseCallStatus.EX:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23178)) as LinearGradientBrush);
                            break;

                        case ResearchUtility.CloseCallStatus.OP:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23047)) as LinearGradientBrush);
                            break;

                        default:
                            brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23178)) as LinearGradientBrush);
                            break;

                    }
                }
            }
            catch
            {
                // Only the brushes that are still null are replaced, so a brush chosen before the
                // exception stays.
                if (brShouldFlashColor == null)
                {
                    brShouldFlashColor = (this.FindResource(global::TradeTiger.StringTable.Get(23022)) as LinearGradientBrush);
                }
                if (brBlueColor == null)
                {
                    brBlueColor = (this.FindResource(global::TradeTiger.StringTable.Get(23022)) as LinearGradientBrush);
                }
            }

            // These assignments sit outside the try and run after a failure too. If the call type
            // matched neither id, brBlueColor is still null and the outer border gets no brush.
            this.wndPopUp.BorderBrush = brBlueColor;
            this.border2.BorderBrush = brShouldFlashColor;
            this.border1.BorderBrush = brShouldFlashColor;
            return;
        }

        /// <summary>
        /// alertIndex is zero-based and alertCount is the total. The whole update runs inside a
        /// delegate passed to a synchronous Dispatcher.Invoke, so a background caller blocks until
        /// the window is filled. An exception inside the delegate goes to the out feed with its
        /// message and stack trace. The outer catch covers failures of the Invoke itself.
        /// </summary>
        internal void showAlertType(ResearchPopUpItem currentItem, int alertCount, int alertIndex)
        {
            try
            {
                ThreadStart callback = delegate
                {
                    try
                    {
                        // The header status line comes from ResearchUtility, while the three info
                        // blocks below show the raw Status string.
                        this.lblStatus.Text = ResearchUtility.GetCallStatusText(currentItem.Status);

                        // Exactly one of the three info blocks stays visible: derivative for call
                        // type 4763, otherwise the status block for non-flashing alerts, otherwise
                        // the flash block.
                        if (currentItem.CallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4763)))
                        {
                            this.txtDerivativeInfo.Visibility = Visibility.Visible;
                            this.txtStatusInfo.Visibility = Visibility.Collapsed;
                            this.txtFlashInfo.Visibility = Visibility.Collapsed;
                            this.lblDerivativeStatus.Text = currentItem.Status.ToString();
                            this.lblDerivativeResult.Text = currentItem.Result;
                            // An unparsable Result throws inside SetResult. That skips every later
                            // step, ShowAlert included, and the pop-up keeps its previous content.
                            SetResult(this.lblDerivativeResult, currentItem.Result);
                        }
                        else if (!currentItem.ShouldFlash)
                        {
                            this.txtDerivativeInfo.Visibility = Visibility.Collapsed;
                            this.txtStatusInfo.Visibility = Visibility.Visible;
                            this.txtFlashInfo.Visibility = Visibility.Collapsed;
                            this.lblStatusInfo.Text = currentItem.Status.ToString();

                            // For these three statuses the amount row is hidden. The same three
                            // keys map to the enlarged-result panel below, which has no amount
                            // field.
                            if (currentItem.Status == global::TradeTiger.StringTable.Get(5642)
                                || currentItem.Status == global::TradeTiger.StringTable.Get(5617)
                                || currentItem.Status == global::TradeTiger.StringTable.Get(5103))
                            {
                                this.lblAmt.Visibility = Visibility.Collapsed;
                                this.lblAmtPrice.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                this.lblAmt.Visibility = Visibility.Visible;
                                this.lblAmtPrice.Visibility = Visibility.Visible;
                                this.lblAmtPrice.Text = currentItem.Action;
                            }
                        }
                        else
                        {
                            this.txtDerivativeInfo.Visibility = Visibility.Collapsed;
                            this.txtStatusInfo.Visibility = Visibility.Collapsed;
                            this.txtFlashInfo.Visibility = Visibility.Visible;
                            this.lblFlashStatus.Text = currentItem.Status.ToString();
                        }

                        string sCallStatus = currentItem.Status;
                        int iView;
                        if (sCallStatus != null)
                        {
                            // Built on the first call with a non-null status and kept for the life
                            // of the process.
                            if (statusViewMap == null)
                            {
                                Dictionary<string, int> dictionary = new Dictionary<string, int>(19);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8229), 0);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8277), 1);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8286), 2);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8353), 3);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8293), 4);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8571), 5);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8453), 6);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8484), 7);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8515), 8);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8604), 9);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8635), 10);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8684), 11);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8401), 12);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8428), 13);
                                dictionary.Add(global::TradeTiger.StringTable.Get(8548), 14);
                                dictionary.Add(global::TradeTiger.StringTable.Get(5586), 15);
                                dictionary.Add(global::TradeTiger.StringTable.Get(5642), 16);
                                dictionary.Add(global::TradeTiger.StringTable.Get(5103), 17);
                                dictionary.Add(global::TradeTiger.StringTable.Get(5617), 18);
                                statusViewMap = dictionary;
                            }
                            // A status missing from the map changes no panel visibility, so
                            // whichever panel the previous alert used stays on screen.
                            if (statusViewMap.TryGetValue(sCallStatus, out iView))
                            {
                                // Indexes 0–11 open the call detail, 12–14 the entry detail and
                                // 15–18 the enlarged result. Example: the status under id 8428 is
                                // 13, so ShowEntryDetail runs and swaps the entry caption to id
                                // 23384.
                                switch (iView)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                    case 11:
                                        ShowCallDetail(currentItem);
                                        break;
                                    case 12:
                                    case 13:
                                    case 14:
                                        ShowEntryDetail(currentItem);
                                        break;
                                    case 15:
                                    case 16:
                                    case 17:
                                    case 18:
                                        ShowEnlargedResult(currentItem);
                                        break;
                                }
                            }
                        }

                        // CreatedDate is converted twice, once for the date part through
                        // DateFormat and once for the time pattern 23367, joined by the string
                        // under id 2810. A value Convert.ToDateTime cannot read throws and ends
                        // the update here.
                        this.txtAlertDate.Text = DateFormat(Convert.ToDateTime(currentItem.CreatedDate).Date) + global::TradeTiger.StringTable.Get(2810) + Convert.ToDateTime(currentItem.CreatedDate).ToString(global::TradeTiger.StringTable.Get(23367));

                        // The bold flag is true only when LastUpdatedStatus is non-empty and
                        // equals AlertStatus ignoring case. The Trim calls mean a null Status,
                        // CallType or Result throws before highlightColor runs.
                        if (string.IsNullOrEmpty(currentItem.LastUpdatedStatus))
                        {
                            highlightColor(currentItem.Status.Trim(), currentItem.CallType.Trim(), currentItem.ShouldFlash, currentItem.Result.Trim(), false);
                        }
                        else if (currentItem.LastUpdatedStatus.ToUpper() == currentItem.AlertStatus.ToUpper())
                        {
                            highlightColor(currentItem.Status.Trim(), currentItem.CallType.Trim(), currentItem.ShouldFlash, currentItem.Result.Trim(), true);
                        }
                        else
                        {
                            highlightColor(currentItem.Status.Trim(), currentItem.CallType.Trim(), currentItem.ShouldFlash, currentItem.Result.Trim(), false);
                        }

                        // Shown one-based. Example: alertIndex 0 and alertCount 3 show "1", the
                        // separator string, then "3"; Previous is greyed and disabled and Next
                        // stays enabled.
                        int displayIndex = alertIndex + 1;
                        this.txtAlertCount.Text = displayIndex.ToString() + global::TradeTiger.StringTable.Get(21358) + alertCount.ToString();

                        if (alertIndex <= 0)
                        {
                            this.txtPrevious.IsEnabled = false;
                            this.txtPrevious.Foreground = Brushes.Gray;
                        }
                        else
                        {
                            this.txtPrevious.IsEnabled = true;
                            this.txtPrevious.Foreground = Brushes.White;
                        }

                        // With a count of 0 or 1 this disables Next; together with index 0 both
                        // buttons end up disabled.
                        if (alertIndex >= alertCount - 1)
                        {
                            this.txtNext.IsEnabled = false;
                            this.txtNext.Foreground = Brushes.Gray;
                        }
                        else
                        {
                            this.txtNext.IsEnabled = true;
                            this.txtNext.Foreground = Brushes.White;
                        }

                        // Saved only after every step above succeeded, so the click handlers act
                        // on the alert that is actually displayed.
                        this.currentCallStatus = currentItem.Status;
                        this.currentCallId = currentItem.CallId;
                        this.currentCallType = currentItem.CallType;
                        this.currentScripCode = currentItem.ScripCode;
                        // Called last so the window appears only after its text, panels and
                        // brushes are set.
                        ShowAlert();
                    }
                    catch (Exception ex)
                    {
                        MessageOutFeedUtility.PutMessageIntoOutFeed(GeneralEvents.Reference, this, global::TradeTiger.StringTable.Get(23197) + ex.Message + global::TradeTiger.StringTable.Get(2645) + ex.StackTrace);
                    }
                };

                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, callback);
            }
            catch (Exception ex1)
            {
                MessageOutFeedUtility.PutMessageIntoOutFeed(GeneralEvents.Reference, this, global::TradeTiger.StringTable.Get(23197) + ex1.Message + global::TradeTiger.StringTable.Get(2645) + ex1.StackTrace);
            }
        }

        internal void showAlertType(Visibility result)
        {
            try
            {
                ThreadStart callback = delegate
                {
                    try
                    {
                        Visibility vis = result;
                    }
                    catch { }
                };

                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, callback);
            }
            catch { }
        }

        //*** Enlarged Result section ***
        private void ShowEnlargedResult(ResearchPopUpItem item)
        {
            // Shows only vgNoResult and hides the other three panels, so this panel never overlaps
            // an earlier alert's panel.
            vgResult.Visibility = System.Windows.Visibility.Collapsed;
            vgBuyOnly.Visibility = System.Windows.Visibility.Collapsed;
            tblNoCall_Call_EnlargedView.Visibility = Visibility.Collapsed;
            vgNoResult.Visibility = System.Windows.Visibility.Visible;
            this.noResultHeading.Text = item.Title;
            this.noResultRationale.Text = global::TradeTiger.StringTable.Get(23339) + item.Rationale;
            // The segment list is bound directly. Resetting SelectedIndex to -1 keeps a row from
            // appearing selected after the source changes.
            this.noResultLstRecommendForBuyDetail.ItemsSource = item.Segements;
            this.noResultLstRecommendForBuyDetail.SelectedIndex = -1;
            // This date uses separator 23360, while the header date above uses 2810.
            this.noResultDate.Text = DateFormat(Convert.ToDateTime(item.CreatedDate).Date) + global::TradeTiger.StringTable.Get(23360) + Convert.ToDateTime(item.CreatedDate).ToString(global::TradeTiger.StringTable.Get(23367));
        }

        /// <summary>
        /// Shows only the entry panel. Derivative calls (4763) also show the result and exit-price
        /// rows; any other call type hides all six of them.
        /// </summary>
        private void ShowEntryDetail(ResearchPopUpItem item)
        {
            vgResult.Visibility = Visibility.Collapsed;
            vgBuyOnly.Visibility = Visibility.Collapsed;
            tblNoCall_Call_EnlargedView.Visibility = Visibility.Visible;
            vgNoResult.Visibility = Visibility.Collapsed;

            if (item.CallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4763)))
            {
                this.entResult.Visibility = Visibility.Visible;
                this.entResultCaption.Visibility = Visibility.Visible;
                this.entResultSeparator.Visibility = Visibility.Visible;
                // Runs before the other fields are filled, so a bad Result leaves the rest of this
                // panel holding the previous alert's text.
                SetResult(this.entResult, item.Result);
                this.entExitPriceCaption.Visibility = Visibility.Visible;
                this.entExitPriceSeparator.Visibility = Visibility.Visible;
                this.entExitPrice.Visibility = Visibility.Visible;
            }
            else
            {
                this.entResult.Visibility = Visibility.Collapsed;
                this.entResultCaption.Visibility = Visibility.Collapsed;
                this.entResultSeparator.Visibility = Visibility.Collapsed;
                this.entExitPriceCaption.Visibility = Visibility.Collapsed;
                this.entExitPriceSeparator.Visibility = Visibility.Collapsed;
                this.entExitPrice.Visibility = Visibility.Collapsed;
            }

            this.entTitle.Text = item.Title;
            this.entAction.Text = item.Action;
            this.entScrip.Text = item.ScripName;
            // CMP is trimmed before formatting, so a null CMP throws here.
            this.entPrice.Text = SetResultPrice(item.CMP.Trim());
            this.entDuration.Text = item.Duration;
            this.entExitPrice.Text = item.ExitPrice;

            // For the status under id 8428 the entry row shows CallBuyAbove with caption 23384;
            // every other status shows CallEntryPrice with caption 307.
            if (item.Status == global::TradeTiger.StringTable.Get(8428))
            {
                this.txtEntryTitle.Text = global::TradeTiger.StringTable.Get(23384);
                this.txtEntryValue.Text = item.CallBuyAbove;
            }
            else
            {
                this.txtEntryTitle.Text = global::TradeTiger.StringTable.Get(307);
                this.txtEntryValue.Text = item.CallEntryPrice;
            }

            this.entRationale.Text = item.Rationale;
            ToolTipService.SetToolTip(this.entRationale, item.Rationale);

            // Upper-cased and trimmed, the action is green if it equals either of the two table
            // strings and red otherwise. The early return keeps the green from being overwritten.
            if (item.Action.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4738).ToUpper()) || item.Action.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(5028).ToUpper()))
            {
                this.entAction.Foreground = Brushes.Green;
                return;
            }
            this.entAction.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Hides the entry and enlarged panels first, then shows vgBuyOnly for derivative calls
        /// (4763) or vgResult for the others, so only one of the four panels is visible.
        /// </summary>
        private void ShowCallDetail(ResearchPopUpItem item)
        {
            tblNoCall_Call_EnlargedView.Visibility = Visibility.Collapsed;
            vgNoResult.Visibility = Visibility.Collapsed;

            if (item.CallType.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4763)))
            {
                vgResult.Visibility = Visibility.Collapsed;
                vgBuyOnly.Visibility = Visibility.Visible;
                this.drvAction.Text = item.Action;
                this.drvScrip.Text = item.ScripName;
                this.drvDuration.Text = item.Duration;
                // CallCloseDate must be readable by Convert.ToDateTime, or the exception skips the
                // rest of this branch and the rest of the update.
                this.drvCloseDate.Text = DateFormat(Convert.ToDateTime(item.CallCloseDate).Date) + global::TradeTiger.StringTable.Get(23360) + Convert.ToDateTime(item.CallCloseDate).ToString(global::TradeTiger.StringTable.Get(23367));
                this.drvRationale.Text = item.Rationale;
                this.drvExitPrice.Text = item.ExitPrice;
                ToolTipService.SetToolTip(this.drvRationale, item.Rationale);
                // Placed last in the branch, so a parse failure here still leaves the other
                // derivative fields filled.
                SetResult(this.drvResult, item.Result);
                return;
            }

            vgResult.Visibility = Visibility.Visible;
            vgBuyOnly.Visibility = Visibility.Collapsed;
            this.eqPrice.Text = SetResultPrice(item.CMP.Trim());
            this.eqDuration.Text = item.Duration;
            this.eqAction.Text = item.Action;
            this.eqScrip.Text = item.ScripName;
            // The stop loss and both targets go through SetResultPrice, so non-numeric values such
            // as an empty string are shown trimmed and unchanged.
            this.eqStopLoss.Text = SetResultPrice(item.StopLoss1.Trim());
            this.eqTarget1.Text = SetResultPrice(item.Target1.Trim());
            this.eqTarget2.Text = SetResultPrice(item.Target2.Trim());
            this.eqValidity.Text = item.CallEndDate;
            this.eqRationale.Text = item.Rationale;
            ToolTipService.SetToolTip(this.eqRationale, item.Rationale);

            if (item.Action.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(4738).ToUpper()) || item.Action.ToUpper().Trim().Equals(global::TradeTiger.StringTable.Get(5028).ToUpper()))
            {
                this.eqAction.Foreground = Brushes.Green;
                return;
            }
            this.eqAction.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Parses the result into CloseCallStatus ignoring case and chooses a label and colour:
        /// green for T1, TA and BP, red for SL1, SL, EX and BL. A null string throws on Trim, and
        /// an empty or unknown name throws from Enum.Parse. OP changes nothing, so the block keeps
        /// whatever text and colour it had from the previous alert.
        /// </summary>
        private static void SetResult(TextBlock txtBlock, string resultString)
        {
            ResearchUtility.CloseCallStatus closeCallStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), resultString.Trim(), true);

            switch (closeCallStatus)
            {
                case ResearchUtility.CloseCallStatus.T1:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(2818);
                    txtBlock.Foreground = Brushes.Green;
                    return;

                case ResearchUtility.CloseCallStatus.TA:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(2853);
                    txtBlock.Foreground = Brushes.Green;
                    return;

                case ResearchUtility.CloseCallStatus.SL1:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(2921);
                    txtBlock.Foreground = Brushes.Red;
                    return;

                case ResearchUtility.CloseCallStatus.SL:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(3009);
                    txtBlock.Foreground = Brushes.Red;
                    return;

                case ResearchUtility.CloseCallStatus.EX:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(3089);
                    txtBlock.Foreground = Brushes.Red;
                    return;

                case ResearchUtility.CloseCallStatus.BP:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(3173);
                    txtBlock.Foreground = Brushes.Green;
                    return;

                case ResearchUtility.CloseCallStatus.BL:
                    txtBlock.Text = global::TradeTiger.StringTable.Get(3225);
                    txtBlock.Foreground = Brushes.Red;
                    return;

                case ResearchUtility.CloseCallStatus.OP:
                    break;

                default:
                    // Any other enum value gets the same text as EX, in red.
                    txtBlock.Text = global::TradeTiger.StringTable.Get(3089);
                    txtBlock.Foreground = Brushes.Red;
                    break;
            }
        }

        private static string DateFormat(DateTime disp)
        {
            // The pattern comes from the string table and is applied with the current culture.
            return disp.ToString(global::TradeTiger.StringTable.Get(23405));
        }

        /// <summary>
        /// Reformats numeric strings and passes other text through trimmed. A value that parses as
        /// a double goes through its string form into a decimal and then into format 4506, both
        /// steps using the current culture. Example: " 1234.5 " parses to 1234.5 and gets
        /// formatted, while "NA" comes back as "NA".
        /// </summary>
        private static string SetResultPrice(string strResultPrice)
        {
            double resultPrice;
            if (double.TryParse(strResultPrice.Trim(), out resultPrice))
            {
                string strResultValue = string.Format(global::TradeTiger.StringTable.Get(4506), Convert.ToDecimal(resultPrice.ToString()));
                return strResultValue;
            }
            return strResultPrice.Trim();
        }

        // Editpopup settings
        private void EditSettings()
        {
            // With no listener attached the settings button does nothing.
            if (OnEditPopUpSettings != null) OnEditPopUpSettings();
        }

        private void MainForm_MouseEnter(object sender, MouseEventArgs e)
        {

            // Only the child's opacity changes, so the border brushes from highlightColor stay at
            // their own opacity while hovering.
            wndPopUp.Child.Opacity = 1.0;
        }

        private void MainForm_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the pop-up restores the opacity from the user settings, which are read anew
            // each time the mouse leaves.
            wndPopUp.Child.Opacity = Global.UserSettings.Reference.ResAlertOpacity;
        }

        private void CallBackCallEvent()
        {
            // Uses the fields saved by the last successful showAlertType; the call type serves
            // only as the gate in wndPopUp_MouseDown and is not passed on.
            IUIController.GetInstance().ShowCallEvent(this.currentCallStatus, this.currentCallId, this.currentScripCode);
        }

        private void KillDispose()
        {
            try
            {
                // Any exception from this call goes to the out feed under prefix 23563 instead of
                // leaving the close handler.
                GetBooleanForAlertAccessApi();
            }
            catch (Exception ex)
            {
                MessageOutFeedUtility.PutMessageIntoOutFeed(GeneralEvents.Reference, this, global::TradeTiger.StringTable.Get(23563) + ex.Message + global::TradeTiger.StringTable.Get(2645) + ex.StackTrace);
            }
        }



        /// <summary>
        /// This method is used for Selection Changed 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstDetail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast expects the sender to be a ListBox. A selection change refreshes the
            // bottom status only when IsWheelSelection is true; clicks are handled by the
            // left-button-up handler below.
            ListBox lstBx = sender as ListBox;
            if (lstBx.IsWheelSelection())
            {
                UpdateBottomStatus(null, null);
            }
        }

        private void lstDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void lstDetail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Refreshes the bottom status after a click in the list, passing null for both
            // arguments as the wheel path does.
            UpdateBottomStatus(null, null);
        }
    }
}
