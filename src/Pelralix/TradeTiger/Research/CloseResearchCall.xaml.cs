/*
 * Lets the user close one or more selected research calls by choosing a close status and, where
 * shown, entering stop-loss values and a reason. InitilizeCloseCallWindow runs SetWindowDetailss
 * on the control's dispatcher thread. That method has setCloseCallData load the chosen rows into
 * the private _objAdvResCall, then fills the labels and boxes through one of two layouts, picked
 * by exchange. btnSubmit_Click writes the status and stop loss back into those rows, raises
 * OnResearchCall with the IDs that _objAdvResCall returns, and publishes the close event. The
 * three string fields set during initialization drive key filtering and the two link clicks, so
 * initialization must come before submit or the links. ResetWindow clears the state for the next
 * opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for CloseResearchCall.xaml
    /// </summary>
    public partial class CloseResearchCall : UserControl
    {
        #region Instance Variable

        /// <summary>
        /// Working call for this panel: header fields are copied into it, but its detail rows are
        /// the caller's own row objects, so status and stop-loss changes made on submit show up in
        /// the caller's list.
        /// </summary>
        private AdvancedResearchCall _objAdvResCall;
        /// <summary>
        /// Upper-cased order quantity key of the selected call. It stays empty until
        /// initialization, picks the key filter in textbox_PreviewKeyDown, and is passed as the
        /// reference to GetBelviNo, which does nothing while it is empty.
        /// </summary>
        private string _strDefaultOrderQty = string.Empty;
        /// <summary>
        /// Live rate passed by the buy link; when empty, GetBelviNo returns without raising
        /// OnAction.
        /// </summary>
        private string _strBuyCMP = string.Empty;
        /// <summary>
        /// Live rate passed by the sell link; only the paired-exchange setup assigns it.
        /// </summary>
        private string _strSellCMP = string.Empty;
        #endregion

        #region Constructor

        public CloseResearchCall()
        {
            InitializeComponent();
            // The list is created up front so that Clear, Count and foreach work before any call
            // has been loaded.
            _objAdvResCall = new AdvancedResearchCall();
            _objAdvResCall.ListResDetail = new System.ComponentModel.BindingList<ResearchCallBaseData>();
        }

        #endregion

        #region Events

        public delegate void OnActionHandler(object sender, OrderEventArgs e);
        public delegate void OnResearchCallHandler(object sender, List<string> e);
        public delegate void OnResearchWindowSizeHandler(object sender, int height);
        public delegate void OnUnlockHandler();

        /// <summary>
        /// Raised on submit with the ID list from _objAdvResCall.CloseResearchCall, and only when
        /// that list is not null.
        /// </summary>
        public event OnResearchCallHandler OnResearchCall;
        /// <summary>
        /// Raised by SetHeight with the submit button's top offset plus 33, so the host can size
        /// its window.
        /// </summary>
        public event OnResearchWindowSizeHandler OnResearchWindowSize;
        /// <summary>
        /// Raised by either link click through GetBelviNo, carrying ConstantsEvent.OPEN_BELVINO.
        /// </summary>
        public event OnActionHandler OnAction;
        /// <summary>
        /// Raised in place of submitting while the terminal is locked; nothing is changed and the
        /// panel stays open.
        /// </summary>
        public event OnUnlockHandler OnResearchUnlock;

        #endregion

        #region Private Method

        private void DoEvent(List<string> lstResearchID)
        {
            // Skips the event when nothing is subscribed.
            if (OnResearchCall != null) OnResearchCall(this, lstResearchID);
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A locked terminal stops the submit before validation, so no row is changed.
                if (Constants.IsTerminalLocked)
                {
                    if (OnResearchUnlock != null)
                        OnResearchUnlock();
                    return;
                }

                // At least one close option must be checked; otherwise a warning is shown and the
                // panel stays open with its entries kept.
                if ((rbtnMatchingExit.IsChecked != true) &&
                    (rbtnMatchingSL.IsChecked != true) &&
                    (rbtnMatchingTA.IsChecked != true) &&
                    (rbtnMatchingBL.IsChecked != true) &&
                    (rbtnMatchingBP.IsChecked != true))
                {
                    CustomMessageBox.CustomMessageBox.Show(Constants.RESEARCH_CLOSE_CALL_OPTION_MSG, Constants.ProductName,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }

                // Options are tested in the order Exit, SL, TA, BP, BL and the first checked one
                // wins; EX is only the starting value, since validation above ensures one option
                // is set.
                ResearchUtility.CloseCallStatus objCloseCallstatus = ResearchUtility.CloseCallStatus.EX;

                if (rbtnMatchingExit.IsChecked == true) objCloseCallstatus = ResearchUtility.CloseCallStatus.EX;
                else if (rbtnMatchingSL.IsChecked == true) objCloseCallstatus = ResearchUtility.CloseCallStatus.SL;
                else if (rbtnMatchingTA.IsChecked == true) objCloseCallstatus = ResearchUtility.CloseCallStatus.TA;
                else if (rbtnMatchingBP.IsChecked == true) objCloseCallstatus = ResearchUtility.CloseCallStatus.BP;
                else if (rbtnMatchingBL.IsChecked == true) objCloseCallstatus = ResearchUtility.CloseCallStatus.BL;

                // Every held row gets the same status, stored as the enum name, for example "SL".
                foreach (ResearchCallBaseData objResCallData in _objAdvResCall.ListResDetail)
                {
                    objResCallData.CallStatus = objCloseCallstatus.ToString();

                    // On the paired exchange each row takes the box for its segment: NFO rows take
                    // the buy box and NSE rows take the sell box. Any non-empty text, NA included,
                    // replaces the stop loss, and an empty box leaves it as it was. Example: buy
                    // box "105.5" and an empty sell box changes only the NFO row.
                    if (_objAdvResCall.Exchange == Constants.EXCHANGE_NSEFO)
                    {
                        if (objResCallData.Segment == Constants.EXCHANGE_NFO)
                        {
                            if (!string.IsNullOrEmpty(txtBuyUpTo.Text.ToString()))
                            {
                                if (txtBuyUpTo.Text.ToString().Equals(Constants.strNA) || txtBuyUpTo.Text.ToString().Length > 0)
                                    objResCallData.StopLoss = txtBuyUpTo.Text.ToString();
                            }
                        }

                        if (objResCallData.Segment == Constants.EXCHANGE_NSE)
                        {
                            if (!string.IsNullOrEmpty(txtSellAtLeast.Text.ToString()))
                            {
                                if (txtSellAtLeast.Text.ToString().Equals(Constants.strNA) || txtSellAtLeast.Text.ToString().Length > 0)
                                    objResCallData.StopLoss = txtSellAtLeast.Text.ToString();
                            }
                        }
                    }
                }

                // With a single call outside the paired exchange the first box wins; on the paired
                // exchange the loop above has already set the stop loss by segment.
                if (_objAdvResCall.ListResDetail.Count == 1 && _objAdvResCall.Exchange != Constants.EXCHANGE_NSEFO)
                {
                    // Only a lone row on another exchange takes the buy box; when several rows are
                    // held, the box showed NA and every row keeps its stop loss.
                    if (!string.IsNullOrEmpty(txtBuyUpTo.Text.ToString()))
                    {
                        if (txtBuyUpTo.Text.ToString().Equals(Constants.strNA) || txtBuyUpTo.Text.ToString().Length > 0)
                            _objAdvResCall.ListResDetail[0].StopLoss = txtBuyUpTo.Text.ToString();
                    }
                }

                // The reason is taken as typed, so an empty box clears any reason copied in from
                // the caller.
                _objAdvResCall.ReasonToClose = txtReasonClose.Text.ToString();

                // The CloseResearchCall getter produces the IDs to report; a null result skips the
                // event, but the panel still closes.
                List<string> lstUnqResearch = _objAdvResCall.CloseResearchCall;
                if (lstUnqResearch != null) DoEvent(lstUnqResearch);
                // Closing comes after the event, so subscribers act while the rows still hold the
                // new values.
                CloseWindow();
            }
            catch (Exception ex)
            {
                // A failure anywhere above is only traced, and the panel stays open.
                GeneralEvents.Reference.Trace(this, "btnSubmit_Click() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the header fields of objResCall and keeps only the rows whose ID string exactly
        /// equals an entry in lstCloseCallResUnqID. Unlike the lookups in SetWindowDetailss,
        /// nothing is trimmed here, so " 12 " selects a row for display but does not load it for
        /// submit.
        /// </summary>
        private void setCloseCallData(AdvancedResearchCall objResCall, List<string> lstCloseCallResUnqID)
        {
            try
            {
                _objAdvResCall.StrategyName = objResCall.StrategyName;
                _objAdvResCall.Moreinfo = objResCall.Moreinfo;
                _objAdvResCall.Tradingtype = objResCall.Tradingtype;
                _objAdvResCall.ReasonToClose = objResCall.ReasonToClose;
                _objAdvResCall.Exchange = objResCall.Exchange;
                _objAdvResCall.OptionType = objResCall.OptionType;
                _objAdvResCall.Script = objResCall.Script;
                _objAdvResCall.Strikeprice = objResCall.Strikeprice;
                _objAdvResCall.Month = objResCall.Month;
                _objAdvResCall.Instrumenttype = objResCall.Instrumenttype;
                _objAdvResCall.Sector = objResCall.Sector;
                _objAdvResCall.Relevance = objResCall.Relevance;
                // Rows from an earlier opening are dropped before the new selection is added.
                _objAdvResCall.ListResDetail.Clear();

                foreach (ResearchCallBaseData objResData in objResCall.ListResDetail)
                {
                    if (lstCloseCallResUnqID.Contains(objResData.ResearchUniqueID.ToString()))
                    {
                        objResData.StopLoss = objResData.StopLoss;
                        // The same row object is added, not a copy.
                        _objAdvResCall.ListResDetail.Add(objResData);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "setCloseCallData() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Empties every header field and the row list of the working call; called only from
        /// ResetWindow.
        /// </summary>
        private void ResetWindowData()
        {
            try
            {
                _objAdvResCall.StrategyName = string.Empty;
                _objAdvResCall.Moreinfo = string.Empty;
                _objAdvResCall.Tradingtype = string.Empty;
                _objAdvResCall.ReasonToClose = string.Empty;
                _objAdvResCall.Exchange = string.Empty;
                _objAdvResCall.OptionType = string.Empty;
                _objAdvResCall.Script = string.Empty;
                _objAdvResCall.Strikeprice = string.Empty;
                _objAdvResCall.Month = string.Empty;
                _objAdvResCall.Instrumenttype = string.Empty;
                _objAdvResCall.Sector = string.Empty;
                _objAdvResCall.Relevance = string.Empty;
                _objAdvResCall.ListResDetail.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "ResetWindowData() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CloseWindow();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "btnCancel_Click() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        #endregion

        #region textBox methods

        /// <summary>
        /// Selects the box's whole text on focus, so the first keystroke replaces the old value.
        /// </summary>
        void textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txtBox = sender as TextBox;
                if (txtBox != null) ((TextBox)sender).SelectAll();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "textbox_GotFocus() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to Initialize Cross Currency Window
        /// </summary>
        public void InitializeCrossCurrencyWindow(AdvancedResearchCall objAdvResCall, List<string> lstResUnqID)
        {
            try
            {
                // Both boxes are blanked first, so a failure below leaves them empty rather than
                // showing the previous call's values.
                txtBuyUpTo.Text = string.Empty;
                txtSellAtLeast.Text = string.Empty;

                // Ids are trimmed on both sides before matching, so " 12 " and "12" select the
                // same call. Only the first matching call of each segment is used; if no selected
                // call has that segment the result is null and that segment's rate, label and box
                // are left empty.
                ResearchCallBaseData objResearchDataNSFT = objAdvResCall.ListResDetail.Where(R => lstResUnqID.Select(A => A.Trim()).Contains(R.ResearchUniqueID.Trim()) && R.Segment == Constants.EXCHANGE_NFO).FirstOrDefault();
                ResearchCallBaseData objResearchDataNSST = objAdvResCall.ListResDetail.Where(R => lstResUnqID.Select(A => A.Trim()).Contains(R.ResearchUniqueID.Trim()) && R.Segment == Constants.EXCHANGE_NSE).FirstOrDefault();

                // These rates feed the buy and sell links; a segment with no selected row gives an
                // empty rate, and its link then does nothing.
                _strBuyCMP = (objResearchDataNSFT != null) ? objResearchDataNSFT.ResCallLIVERate : string.Empty;
                _strSellCMP = (objResearchDataNSST != null) ? objResearchDataNSST.ResCallLIVERate : string.Empty;

                // The quantity key comes from the selected calls, the futures one first; only when
                // none is found does it fall back to the first call in the full list.
                ResearchCallBaseData objSelResData = objResearchDataNSFT ?? objResearchDataNSST ?? objAdvResCall.ListResDetail[0];
                // If the full list is empty and neither segment matched, indexing throws; the
                // catch traces it and the labels below keep their earlier text.
                _strDefaultOrderQty = objSelResData.OrderQty.ToUpper();

                // The labels show each segment's ResLive text, and the boxes are pre-filled with
                // that segment's current stop loss.
                lblCloseCall.Text = Constants.RESEARCH_CLOSE_CALL_MSG;
                lblRate.Text = (objResearchDataNSFT != null) ? objResearchDataNSFT.ResLive : string.Empty;
                lblRate1.Text = (objResearchDataNSST != null) ? objResearchDataNSST.ResLive : string.Empty;
                txtBuyUpTo.Text = (objResearchDataNSFT != null) ? objResearchDataNSFT.StopLoss : string.Empty;
                txtSellAtLeast.Text = (objResearchDataNSST != null) ? objResearchDataNSST.StopLoss : string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("Error InitializeCrossCurrencyWindow()", ex);
            }
        }

        private void SetWindowDetailss(AdvancedResearchCall objResCall, List<string> lstCloseCallResUnqID)
        {
            try
            {
                // The held rows are loaded before any label is filled, so submit sees the same
                // selection even if display setup fails later.
                setCloseCallData(objResCall, lstCloseCallResUnqID);

                lblRequestType.Text = objResCall.Exchange;
                // An empty strategy name is shown as NA.
                lblStrategyName.Text = (!string.IsNullOrEmpty(objResCall.StrategyName)) ? objResCall.StrategyName : Constants.strNA;

                string strCallStatus = string.Empty;
                IEnumerable<string> objResearchDataList;

                // The paired exchange shows the stop-loss grid with one box per segment; the
                // window-size event is raised only from the other branch.
                if (objResCall.Exchange == Constants.EXCHANGE_NSEFO)
                {
                    StopLossGrid.Visibility = Visibility.Visible;
                    InitializeCrossCurrencyWindow(objResCall, lstCloseCallResUnqID);
                }
                else
                {
                    StopLossGrid.Visibility = Visibility.Collapsed;

                    // This is a deferred query, so each Count() and ToArray below runs the filter
                    // again over the selected rows' ResLive values.
                    objResearchDataList = objResCall.ListResDetail.Where(R => lstCloseCallResUnqID.Select(A => A.Trim()).Contains(R.ResearchUniqueID.Trim())).Select(R => R.ResLive);

                    // Example: two selected rows with ResLive "X" and "Y" give "X and Y", and the
                    // heading switches to the multi-call message.
                    strCallStatus = string.Join(" and ", objResearchDataList.ToArray());

                    ResearchCallBaseData objSelResData = objResCall.ListResDetail.Where(R => lstCloseCallResUnqID.Select(A => A.Trim()).Contains(R.ResearchUniqueID.Trim())).FirstOrDefault();
                    // With no match it falls back to the first row; an empty list throws here and
                    // the outer catch traces it.
                    if (objSelResData == null) objSelResData = objResCall.ListResDetail[0];
                    _strBuyCMP = objSelResData.ResCallLIVERate;
                    _strDefaultOrderQty = objSelResData.OrderQty.ToUpper();

                    // Zero matches also take the single-call heading, but the count == 1 test
                    // below hides the data rows for them.
                    if (objResearchDataList.Count() > 1)
                    {
                        lblCloseCall.Text = Constants.CLOSE_RESEARCH_CALL_HDG_MSG;
                    }
                    else
                    {
                        lblCloseCall.Text = Constants.CALL_LIVE_PRC;
                    }

                    lblRate.Text = strCallStatus;

                    if (objResearchDataList.Count() == 1)
                    {
                        // Exactly one call opens the data row (5) and title row (25) and pre-fills
                        // the box with the RMS value of the row whose ResLive equals the joined
                        // text.
                        CloseCallWindowRowData.Height = new GridLength(5);
                        CloseCallWindowRowTittle.Height = new GridLength(25);

                        try
                        {
                            IEnumerable<string> strRMSValueList = objResCall.ListResDetail.Where(R => lstCloseCallResUnqID.Select(A => A.Trim()).Contains(R.ResearchUniqueID.Trim()) && R.ResLive.Trim() == strCallStatus.Trim()).Select(R => R.RMS);
                            // Last() throws when no row matches; the inner catch keeps that from
                            // stopping the layout and SetHeight below, and the box keeps its
                            // earlier text.
                            txtBuyUpTo.Text = strRMSValueList.Last();
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Trace("Error SetWindowDetailss() : ", ex);
                        }
                    }
                    else
                    {
                        // With several calls, or none, both rows collapse to zero height and the
                        // box shows NA, which submit does not use in that case.
                        CloseCallWindowRowData.Height = new GridLength(0);
                        CloseCallWindowRowTittle.Height = new GridLength(0);

                        txtBuyUpTo.Text = Constants.strNA;
                    }

                    // Height is measured only after the row heights above have changed.
                    SetHeight();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("Error SetWindowDetailss()", ex);
            }
        }

        /// <summary>
        /// Method to Initilize Close Call Window
        /// </summary>
        public void InitilizeCloseCallWindow(AdvancedResearchCall objAdvResCall, List<string> lstResUnqID)
        {
            try
            {
                // Compares the control's thread with the calling thread; a call from another
                // thread is queued and returns before any field is set.
                if (this.Dispatcher.Thread != System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread)
                {
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        SetWindowDetailss(objAdvResCall, lstResUnqID);
                    }));
                }
                else
                {
                    SetWindowDetailss(objAdvResCall, lstResUnqID);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "InitilizeCloseCallWindow() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to Set Height
        /// </summary>
        private void SetHeight()
        {
            try
            {
                // UpdateLayout forces measure and arrange, so TranslatePoint sees the new row
                // heights rather than the previous layout.
                this.UpdateLayout();
                btnSubmit.UpdateLayout();
                var point = btnSubmit.TranslatePoint(new Point(0, 0), this);
                // Example: a button top at 212.4 rounds to 212, and the event reports 245.
                int Height = (int)Math.Round(point.Y);

                if (OnResearchWindowSize != null)
                {
                    OnResearchWindowSize(this, Height + 33);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "SetHeight() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method To Reset Window
        /// </summary>
        public void ResetWindow()
        {
            try
            {
                // Same thread handling as InitilizeCloseCallWindow; the queued delegate needs its
                // own try because the outer catch has returned before the delegate runs.
                if (this.Dispatcher.Thread != System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread)
                {
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        try
                        {
                            ResetWindowData();

                            // The stop-loss boxes and second rate label are not cleared here; the
                            // next initialization overwrites them.
                            lblRequestType.Text = string.Empty;
                            lblStrategyName.Text = string.Empty;
                            lblRate.Text = string.Empty;
                            txtReasonClose.Clear();

                            // The BP and BL options are cleared with the others, so no choice
                            // carries over to the next opening of the panel.
                            rbtnMatchingBP.IsChecked = false;
                            rbtnMatchingBL.IsChecked = false;
                            rbtnMatchingTA.IsChecked = false;
                            rbtnMatchingSL.IsChecked = false;
                            rbtnMatchingExit.IsChecked = false;
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Trace(this, "ResetWindow() delegate : " + ex.Message + " | " + ex.StackTrace);
                        }
                    }));
                }
                else
                {
                    ResetWindowData();

                    lblRequestType.Text = string.Empty;
                    lblStrategyName.Text = string.Empty;
                    lblRate.Text = string.Empty;
                    txtReasonClose.Clear();

                    rbtnMatchingBP.IsChecked = false;
                    rbtnMatchingBL.IsChecked = false;
                    rbtnMatchingTA.IsChecked = false;
                    rbtnMatchingSL.IsChecked = false;
                    rbtnMatchingExit.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "ResetWindow() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to close window.
        /// </summary>
        private void CloseWindow()
        {
            // Only publishes the close request with false; it resets nothing, so the host must
            // call ResetWindow itself.
            GeneralEvents.Reference.Publish(this, ConstantsEvent.CloseCloseCallWindow, false);
        }

        #endregion

        #region TextBox Events

        /// <summary>
        /// method to stop drag drop
        /// </summary>
        private void textbox_PreviewDrop(object sender, DragEventArgs e)
        {
            // A drop is blocked unless its text equals ConstantsLogger.COPY_PASTE_ALLOWED; setting
            // Handled keeps the drop from reaching the box.
            if (!ConstantsLogger.COPY_PASTE_ALLOWED.Equals(Convert.ToString(e.Data.GetData(DataFormats.Text)))) e.Handled = true;
        }
        #endregion

        #region Keyboard Events
        /// <summary>
        /// Method to capture key press event
        /// </summary>
        private void textbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            // Key filtering follows the order quantity key of the selected call; a key outside both
            // lists leaves typing unfiltered.
            switch (_strDefaultOrderQty)
            {
                // Fourteen keys allow decimal entry.
                case Constants.DECIMAL_ENTRY_KEY_01:
                case Constants.DECIMAL_ENTRY_KEY_02:
                case Constants.DECIMAL_ENTRY_KEY_03:
                case Constants.DECIMAL_ENTRY_KEY_04:
                case Constants.DECIMAL_ENTRY_KEY_05:
                case Constants.DECIMAL_ENTRY_KEY_06:
                case Constants.DECIMAL_ENTRY_KEY_07:
                case Constants.DECIMAL_ENTRY_KEY_08:
                case Constants.DECIMAL_ENTRY_KEY_09:
                case Constants.DECIMAL_ENTRY_KEY_10:
                case Constants.DECIMAL_ENTRY_KEY_11:
                case Constants.DECIMAL_ENTRY_KEY_12:
                case Constants.DECIMAL_ENTRY_KEY_13:
                case Constants.DECIMAL_ENTRY_KEY_14:
                    KeyBoardEvents.EnableDecimal(txtBox, e);
                    break;
                // Five keys allow numeric entry only.
                case Constants.NUMERIC_ENTRY_KEY_01:
                case Constants.NUMERIC_ENTRY_KEY_02:
                case Constants.NUMERIC_ENTRY_KEY_03:
                case Constants.NUMERIC_ENTRY_KEY_04:
                case Constants.NUMERIC_ENTRY_KEY_05:
                    KeyBoardEvents.EnableNumeric(txtBox, e, false);
                    break;
            }
        }
        #endregion

        #region hyperlink Event
        /// <summary>
        /// Returns without raising OnAction when reference is empty or contex is null or empty;
        /// otherwise it wraps both in OrderEventArgs with OPEN_BELVINO.
        /// </summary>
        private void GetBelviNo(string reference, string contex)
        {
            if ((reference.Length <= 0) || (contex == null) || (!(contex.Length > 0)))
            {
                return;
            }

            OrderEventArgs orderParam = new OrderEventArgs(reference, contex, ConstantsEvent.OPEN_BELVINO);

            if (OnAction != null) OnAction(this, orderParam);
        }

        /// <summary>
        /// Uses the buy-side rate, which on other exchanges comes from the first selected call.
        /// </summary>
        private void lnkMarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GetBelviNo(_strDefaultOrderQty, _strBuyCMP);
                // Focus moves to lblMarketDepth after the click.
                lblMarketDepth.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "lnkMarketDepth_Click() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Uses the sell-side rate, which only the paired-exchange setup assigns.
        /// </summary>
        private void lnkMarketDepthSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GetBelviNo(_strDefaultOrderQty, _strSellCMP);
                lblMarketDepth.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "lnkMarketDepth_Click() methods : " + ex.Message + " | " + ex.StackTrace);
            }
        }

        #endregion
    }
}
