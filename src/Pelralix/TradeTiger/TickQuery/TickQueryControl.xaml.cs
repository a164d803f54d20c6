using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.TickQuery
{
    /// <summary>
    /// Interaction logic for TickQueryControl.xaml
    /// </summary>
    public partial class TickQueryControl : UserControl
    {
        private Thread TickerRecThread = null;
        private bool ContinueThread = false;
        public ThreadSafeObservableCollection<TickQueryData> tickQueryView;
        private GridViewColumn _lastHeaderClicked = null;
        private bool IsloadSettting = false;
        public delegate void CriteriaExpandHandler();
        private CriteriaExpandHandler _criteriaExpandHandler = null;
        public event CriteriaExpandHandler OnCriteriaExpand
        {
            add { _criteriaExpandHandler = (CriteriaExpandHandler)Delegate.Combine(_criteriaExpandHandler, value); }
            remove { _criteriaExpandHandler = (CriteriaExpandHandler)Delegate.Remove(_criteriaExpandHandler, value); }
        }

        public delegate void CriteriaCollapseHandler();
        private CriteriaCollapseHandler _criteriaCollapseHandler = null;
        public event CriteriaCollapseHandler OnCriteriaCollapse
        {
            add { _criteriaCollapseHandler = (CriteriaCollapseHandler)Delegate.Combine(_criteriaCollapseHandler, value); }
            remove { _criteriaCollapseHandler = (CriteriaCollapseHandler)Delegate.Remove(_criteriaCollapseHandler, value); }
        }

        public delegate void ExchangeExpandHandler();
        ExchangeExpandHandler _exchangeExpandHandler = null;
        public event ExchangeExpandHandler OnExchangeExpand
        {
            add { _exchangeExpandHandler = (ExchangeExpandHandler)Delegate.Combine(_exchangeExpandHandler, value); }
            remove { _exchangeExpandHandler = (ExchangeExpandHandler)Delegate.Remove(_exchangeExpandHandler, value); }
        }

        public delegate void ExchangeCollapseHandler();
        ExchangeCollapseHandler _exchangeCollapseHandler = null;
        public event ExchangeCollapseHandler OnExchangeCollapse
        {
            add { _exchangeCollapseHandler = (ExchangeCollapseHandler)Delegate.Combine(_exchangeCollapseHandler, value); }
            remove { _exchangeCollapseHandler = (ExchangeCollapseHandler)Delegate.Remove(_exchangeCollapseHandler, value); }
        }


        public delegate void OnTickerReqHandler(object sender, string e);
        OnTickerReqHandler _onTickerReqHandler = null;
        public event OnTickerReqHandler OnTickerReq
        {
            add { _onTickerReqHandler = (OnTickerReqHandler)Delegate.Combine(_onTickerReqHandler, value); }
            remove { _onTickerReqHandler = (OnTickerReqHandler)Delegate.Remove(_onTickerReqHandler, value); }
        }


        public delegate void OnLoggerHandler(object sender, string s);
        OnLoggerHandler _onLoggerHandler = null;
        public event OnLoggerHandler OnLogger
        {
            add { _onLoggerHandler = (OnLoggerHandler)Delegate.Combine(_onLoggerHandler, value); }
            remove { _onLoggerHandler = (OnLoggerHandler)Delegate.Remove(_onLoggerHandler, value); }
        }

        public delegate void OnActionHandler(object sender, TickQueryEventArgs e);
        OnActionHandler _onActionHandler = null;
        public event OnActionHandler OnAction
        {
            add { _onActionHandler = (OnActionHandler)Delegate.Combine(_onActionHandler, value); }
            remove { _onActionHandler = (OnActionHandler)Delegate.Remove(_onActionHandler, value); }
        }
        Global.CQueue<TickQueryData> _CQueue = null;
        int _index = 0;

        public delegate void OnOptionChainHandler(OptionChainInfo optInfo);
        OnOptionChainHandler _onOptionChainHandler = null;
        public event OnOptionChainHandler OnOptionChain
        {
            add { _onOptionChainHandler = (OnOptionChainHandler)Delegate.Combine(_onOptionChainHandler, value); }
            remove { _onOptionChainHandler = (OnOptionChainHandler)Delegate.Remove(_onOptionChainHandler, value); }
        }

        public bool IsChkNC { get; set; }
        public bool IsChkBC { get; set; }
        public bool IsChkNF { get; set; }
        public bool IsChkNO { get; set; }
        public bool IsChkBF { get; set; }
        public bool IsChkBO { get; set; }
        public bool IsChkMX { get; set; }
        public bool IsChkNX { get; set; }
        public bool IsChkNRF { get; set; }
        public bool IsChkNRO { get; set; }
        public bool IsChkQty { get; set; }
        public bool IsChkValue { get; set; }
        public bool IsRdoAnd { get; set; }
        public bool IsRdoOr { get; set; }
        public double FilterQty { get; set; }
        public double FilterValue { get; set; }

        public TickQueryControl()
        {
            // These are the starting filter thresholds: a quantity of at least 1 and a value of at
            // least 0.01, matching the minimums the text boxes enforce.
            FilterQty = 1;
            FilterValue = 0.01;
            InitializeComponent();
            // Apply starts disabled and is enabled only when an exchange selection differs from
            // the saved one.
            btnApply.IsEnabled = false;
            SetListViewDefualtItemSelection();
        }

        #region PUBLIC_EVENTS

        /// <summary>
        /// Events to be raised on cancel of the view
        /// Gets called on cancel button is clicked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Utility.UpdateWindowPos(this);
            GeneralEvents.Reference.RaiseFillTreeInWindowEvents(this, (int)TabTotalTemplate.UAT_TICK_QUERY, false);
        }

        /// <summary>
        /// Gets called when Clear button is clicked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearData();
        }

        /// <summary>
        /// Event to be raised when Apply button is clicked
        /// Gets called when Apply button is clicked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GetCriteriaValues();
                InitThread();
                IsloadSettting = true;
                btnApply.IsEnabled = false;

                #region QUERY_STRING
                StringBuilder sbQuery = new StringBuilder();
                if (chkNC.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.NC).Append(',');
                }
                if (chkBC.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.BC).Append(',');
                }

                if (chkBF.IsChecked == true || chkBO.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.BFO).Append(',');
                }

                if (chkNF.IsChecked == true || chkNO.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.NFO).Append(',');
                }

                if (chkNRF.IsChecked == true || chkNRO.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.NRFO).Append(',');
                }

                if (chkMX.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.MX).Append(',');
                }

                if (chkNX.IsChecked == true)
                {
                    sbQuery = sbQuery.Append(CommonKi.Messagebox.NX).Append(',');
                }

                // This removes the trailing comma. When no exchange is checked there is no comma,
                // LastIndexOf returns -1, and Remove throws. That lands in the catch below, which
                // only logs, so the rest of Apply still runs.
                sbQuery = sbQuery.Remove(sbQuery.ToString().LastIndexOf(','), 1);
                #endregion
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_BUTTON_APPLY_EXCEPTION1, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }

            // The exchange string is built from the grid children in XAML order. Each checked
            // box's Tag is followed by the NSE suffix, with no separator between entries.
            string EXE = string.Empty;
            for (int i = 0; i < uniGrdExchangeSelect.Children.Count; i++)
            {
                EXE += ((uniGrdExchangeSelect.Children[i] as CheckBox).IsChecked == true ? ((uniGrdExchangeSelect.Children[i] as CheckBox).Tag.ToString()) + CommonKi.Messagebox.NSE : string.Empty);
            }

            UATTickQuery_Data tickQueryData = new UATTickQuery_Data()
            {
                Exchanges = EXE,
                Condition = (rbAND.IsChecked == true ? rbAND.Content.ToString() : rbOR.Content.ToString()),
                LTQ = (chkQuantityFilter.IsChecked == true ? txtQuantity.Text : string.Empty),
                Value = (chkValueFilter.IsChecked == true ? txtValue.Text : string.Empty)
            };

            GeneralEvents.Reference.RaiseTickQueryUATActionEvents(this, tickQueryData);
        }

        /// <summary>
        /// Gets called on key down in the quantity textbox
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtQTY_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Utility.IntegerCheck((sender as TextBox).Text, (sender as TextBox).CaretIndex, e);
            // The key-down check sees the text before the new key is applied, so the minimum of 1
            // is applied only to what was already typed.
            if (!string.IsNullOrEmpty((sender as TextBox).Text))
            {
                if ((Convert.ToDecimal((sender as TextBox).Text) < 1))
                {
                    (sender as TextBox).Text = CommonKi.Messagebox.ONE;
                }
            }
        }

        /// <summary>
        /// Gets called when textbox is lost focus if textbox text is blank then init with 1
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtQty_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtQuantity.Text))
            {
                txtQuantity.Text = CommonKi.Messagebox.ONE;
                txtQuantity.SelectAll();
            }
        }


        /// <summary>
        /// Gets called on key up in the quantity textbox
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtQTY_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // FilterQty keeps its last value when the box is empty. Non-numeric text makes
            // double.Parse throw, and this handler has no catch.
            FilterQty = string.IsNullOrEmpty(txtQuantity.Text) ? FilterQty : double.Parse(txtQuantity.Text);
            if (!string.IsNullOrEmpty((sender as System.Windows.Controls.TextBox).Text))
            {
                // Any value below 1 is reset to 1, and the method returns before the empty-text
                // check below.
                if (Convert.ToDouble((sender as TextBox).Text) < 1)
                {
                    (sender as TextBox).Text = CommonKi.Messagebox.ONE;
                    return;
                }
            }
            if (string.IsNullOrEmpty((sender as TextBox).Text))
            {
                (sender as TextBox).Text = CommonKi.Messagebox.ONE;
                txtQuantity.SelectAll();
            }
        }

        /// <summary>
        /// Gets called on Query And is checked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void rbAND_Checked(object sender, RoutedEventArgs e)
        {
            IsRdoAnd = true;
        }

        /// <summary>
        /// Gets called on Query And is unchecked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void rbAND_Unchecked(object sender, RoutedEventArgs e)
        {
            IsRdoAnd = false;
        }

        /// <summary>
        /// Gets called on Query Or is checked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void rbOR_Checked(object sender, RoutedEventArgs e)
        {
            IsRdoOr = true;
        }


        /// <summary>
        /// Gets called on Query Or Is unchecked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void rbOR_Unchecked(object sender, RoutedEventArgs e)
        {
            IsRdoOr = false;
        }

        /// <summary>
        /// Gets called on key down in textbox(txtValue)
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Utility.NumericCheck(txtValue, e);
                if (txtValue.Text.Length > Constants.MAX_LENGHT_ZERO)
                {
                    if (txtValue.Text != CommonKi.Messagebox.DOT)
                    {
                        if (Convert.ToDouble(txtValue.Text) < 0)
                        {
                            txtValue.Text = CommonKi.Messagebox.PRICE_VALUE;
                            txtValue.SelectAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisePageLogEvents(this, ex.ToString());
            }

        }


        /// <summary>
        /// Gets called on key up in textbox(txtValue)
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtValue_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The parse happens before the length check, so empty or partial text such as a
                // lone dot throws here and goes to the page log.
                FilterValue = double.Parse(txtValue.Text);
                if (txtValue.Text.Length > Constants.MAX_LENGHT_ZERO)
                {
                    if (txtValue.Text != CommonKi.Messagebox.DOT)
                    {
                        if (Convert.ToDouble(txtValue.Text) < 0)
                        {
                            txtValue.Text = CommonKi.Messagebox.PRICE_VALUE;
                            txtValue.SelectAll();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaisePageLogEvents(this, ex.ToString());
            }
        }

        /// <summary>
        /// Gets called on lost focus of textbox(txtValue)
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void txtValue_LostFocus(object sender, RoutedEventArgs e)
        {
            double value;
            if (string.IsNullOrEmpty(txtValue.Text) || !double.TryParse(txtValue.Text, out value) || (value <= 0))
            {
                txtValue.Text = CommonKi.Messagebox.PRICE_VALUE;
                txtValue.SelectAll();
            }
        }

        /// <summary>
        /// Gets called on click of any list item header
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void lvwDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GridViewColumn column = ((GridViewColumnHeader)e.OriginalSource).Column;

                // The previous column's arrow is cleared before the new one is set, so only one
                // header shows a direction at a time.
                if (_lastHeaderClicked != null)
                {
                    _lastHeaderClicked.HeaderTemplate = null;
                }

                SortDescriptionCollection msrts = lvwDetails.Items.SortDescriptions;
                ReSort(msrts, column, GetSortDirection(msrts, column));
            }

            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_RESORT_EXCEPTION, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        /// <summary>
        ///  Default selection
        /// </summary>
        private void SetListViewDefualtItemSelection()
        {
            SortDescriptionCollection sortCollection = lvwDetails.Items.SortDescriptions;
            // Rows start sorted newest first by the date-time field until a header is clicked.
            sortCollection.Add(new SortDescription(CommonKi.Messagebox.TxtDateTime, ListSortDirection.Descending));
        }


        /// <summary>
        /// Gets called on mouse move over the grid
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void grdTikerQuery_MouseMove(object sender, MouseEventArgs e)
        {
            Utility.RaiseGridMouseDrag(0);
        }

        /// <summary>
        /// Click event raised on Save Data To Excel
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void mnuItemSaveDataToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog sfd = CommonUtility.InitSaveFileDialog();
                sfd.Title = CommonKi.Messagebox.EXPORT_FILE_NAME;
                sfd.InitialDirectory = Utility.GetUserPath();
                sfd.FilterIndex = Constants.MAX_LENGHT_ONE;
                System.Windows.Forms.DialogResult dr = sfd.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    string Delimiter = string.Empty;
                    // Filter index 2 writes comma-separated output. Any other choice writes
                    // tab-separated output.
                    if (sfd.FilterIndex == 2)
                    {
                        Delimiter = Constants.CSV;
                    }
                    else
                    {
                        Delimiter = Constants.TAB;
                    }

                    // The file is overwritten, not appended. If an exception is thrown during the
                    // export, the writer is left open, because Close is reached only on success.
                    StreamWriter sw = new StreamWriter(sfd.FileName, false);
                    sw.WriteLine(CommonKi.Messagebox.EXCHANGE + Delimiter + CommonKi.Messagebox.SYMBOL + Delimiter + CommonKi.Messagebox.EXPIRY + Delimiter + CommonKi.Messagebox.LAST_PRICE + Delimiter + CommonKi.Messagebox.NET_CHANGE + Delimiter + CommonKi.Messagebox.TIME + Delimiter + CommonKi.Messagebox.INTERVAL);
                    // The items are read under a lock on the list view. The listener thread
                    // changes the bound collection, not this object, so the lock does not block
                    // it.
                    lock (lvwDetails)
                    {
                        for (int i = 0; i <= lvwDetails.Items.Count - Constants.MAX_LENGHT_ONE; i++)
                        {
                            TickQueryData itmLst = (TickQueryData)lvwDetails.Items[i];
                            // Each data row ends with a trailing delimiter, which the header row
                            // does not have.
                            sw.WriteLine(itmLst.ExchangeName + Delimiter + itmLst.ItemName + Delimiter + itmLst.ExpiryOption + Delimiter + itmLst.LTP.ToString(Constants.FORMAT_TWO_POINT) + Delimiter + itmLst.Change.ToString(Constants.FORMAT_TWO_POINT) + Delimiter + itmLst.DateTimeString + Delimiter + itmLst.TimeInterval.ToString(Constants.FORMAT_TWO_POINT) + Delimiter);
                            sw.Flush();
                        }
                    }

                    sw.Close();
                    GeneralEvents.Reference.RaiseMessageBoxEvents(this, CommonKi.Messagebox.FILE_EXPORT_SUCCESS, CommonKi.Messagebox.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                Logger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets called on Double click of any listview
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">arguments of the event that will be passed on to subscribers</param>
        private void lvwDetails_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if ((((FrameworkElement)(e.OriginalSource))).DataContext != null)
            {
                // The double-click acts only when the clicked element's data context type name
                // matches the configured value, which filters out clicks that do not land on a
                // row.
                if (((((FrameworkElement)(e.OriginalSource)).DataContext.GetType().ToString()) == CommonKi.Messagebox.BORDER))
                {
                    if (lvwDetails.SelectedIndex >= Constants.MAX_LENGHT_ZERO)
                    {
                        if (lvwDetails.Items.Count > Constants.MAX_LENGHT_ZERO)
                        {
                            TickQueryData recRow = (TickQueryData)lvwDetails.Items[lvwDetails.SelectedIndex];
                            GeneralEvents.Reference.RaiseOnRawDataCriteriaDoubleClickEvent(this, this, CommonUtility.GetDBrow(recRow.ScripCode, recRow.ExchangeName), (int)TabTotalTemplate.UAT_TICK_QUERY);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// handles mouse click -left
        /// </summary>
        /// <param name="sender">Object of the container</param>
        /// <param name="e">Object of the Mouse Button Event Args</param>
        private void lvwDetails_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (lvwDetails.SelectedIndex >= Constants.MAX_LENGHT_ZERO)
            {
                // A single left click on a selected row raises the raw-data click event for that
                // row's scrip and exchange.
                TickQueryData recRow = (TickQueryData)lvwDetails.Items[lvwDetails.SelectedIndex];
                GeneralEvents.Reference.RaiseOnRawDataCriteriaClickEvent(this, this, CommonUtility.GetDBrow(recRow.ScripCode, recRow.ExchangeName), (int)TabTotalTemplate.UAT_TICK_QUERY);
            }
        }

        #endregion PUBLIC_EVENTS

        #region PRIVATE EVENTS

        /// <summary>
        /// Enable / Disable Syste Exchange based on ExchangeName
        /// </summary>
        /// <param name="exchange">Exchange Name</param>
        /// <param name="status">Enable / Disable Status</param>
        public void EnableDisableExcahange(string exchange, bool status)
        {
            // Exchange names that are not listed leave every box as it is. The NRF and NRO boxes
            // are never changed here.
            switch (exchange)
            {
                case CommonKi.Messagebox.FOE:
                    chkNX.IsEnabled = status;
                    break;
                case CommonKi.Messagebox.FCM:
                    chkMX.IsEnabled = status;
                    break;
                case CommonKi.Messagebox.NSEF:
                    chkNF.IsEnabled = status;
                    chkNO.IsEnabled = status;
                    break;
                case CommonKi.Messagebox.BSEF:
                    chkBF.IsEnabled = status;
                    chkBO.IsEnabled = status;
                    break;
                case CommonKi.Messagebox.BSEC:
                    chkBC.IsEnabled = status;
                    break;
                case CommonKi.Messagebox.NSEC:
                    chkNC.IsEnabled = status;
                    break;
            }
        }

        /// <summary>
        /// Trims the tick query list to the number of items to be displayed
        /// </summary>
        public void SetDataToDisplay()
        {
            // Rows are removed from the tail until the count is below the limit. With a limit of 0
            // or less the loop also removes from an empty list, which throws.
            while (tickQueryView.Count >= TtGlobal.Settings.TickQryItm2Disp)
            {
                tickQueryView.RemoveAt(tickQueryView.Count - Constants.MAX_LENGHT_ONE);
            }
        }

        /// <summary>
        /// Gets called on Logger Event
        /// </summary>
        /// <param name="s">Msg to be logged</param>
        private void Logger(string s)
        {
            if ((_onLoggerHandler != null))
            {
                _onLoggerHandler(this, s);
            }
        }

        /// <summary>
        /// Gets called on expend of Criteria DropDown
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void exp_Expanded(object sender, RoutedEventArgs e)
        {
            if (_criteriaExpandHandler != null)
            {
                _criteriaExpandHandler();
            }
        }

        /// <summary>
        /// Gets called on Collapsed of Criteria DropDown
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void exp_Collapsed(object sender, RoutedEventArgs e)
        {
            if (_criteriaCollapseHandler != null)
            {
                _criteriaCollapseHandler();
            }
        }

        /// <summary>
        /// Gets called on Expanded of Exchange DropDown
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void exp2_Expanded(object sender, RoutedEventArgs e)
        {
            if (_exchangeExpandHandler != null)
            {
                _exchangeExpandHandler();
            }
        }

        /// <summary>
        /// Gets called on Collapsed of Exchange DropDown
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void exp2_Collapsed(object sender, RoutedEventArgs e)
        {
            if (_exchangeCollapseHandler != null)
            {
                _exchangeCollapseHandler();
            }
        }

        /// <summary>
        /// Gets called on chkValue checkbox
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void chkValue_Checked(object sender, RoutedEventArgs e)
        {
            IsChkValue = true;
            // The AND and OR buttons are usable only while both filters are on. Joining one filter
            // has no meaning.
            if (IsChkQty)
            {
                rbAND.IsEnabled = true;
                rbOR.IsEnabled = true;
            }
            else
            {
                rbAND.IsEnabled = false;
                rbOR.IsEnabled = false;
            }
            if (rbOR.IsChecked == true)
            {
                rbOR.Focus();
                return;
            }
            rbAND.Focus();
        }

        /// <summary>
        /// Gets called on chkValue Uncheck
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void chkValue_Unchecked(object sender, RoutedEventArgs e)
        {
            IsChkValue = false;
            rbAND.IsEnabled = false;
            rbOR.IsEnabled = false;
            check(sender);
        }

        /// <summary>
        /// Gets called on chkQTY checkbox check
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void chkQTY_Checked(object sender, RoutedEventArgs e)
        {
            IsChkQty = true;
            if (IsChkValue)
            {
                rbAND.IsEnabled = true;
                rbOR.IsEnabled = true;
            }
            else
            {
                rbAND.IsEnabled = false;
                rbOR.IsEnabled = false;
            }

            if (rbOR.IsChecked == true)
            {
                rbOR.Focus();
                return;
            }
            rbAND.Focus();
        }

        /// <summary>
        /// Gets called on chkQTY Uncheck
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void chkQTY_Unchecked(object sender, RoutedEventArgs e)
        {
            IsChkQty = false;
            rbAND.IsEnabled = false;
            rbOR.IsEnabled = false;
            check(sender);
        }

        /// <summary>
        /// Keeps at least one of the quantity and value filters checked
        /// </summary>
        /// <param name="sender">Object of Container</param>
        private void check(object sender)
        {
            // This applies only when both filters have just been turned off. The one the user
            // unchecked is checked again, chosen by comparing the sender's name, and a message is
            // shown.
            if ((chkValueFilter.IsChecked == false) && (chkQuantityFilter.IsChecked == false))
            {
                CheckBox chk = sender as CheckBox;
                if (chk.Name == CommonKi.Messagebox.QNTY_PARENT_STACK)
                {
                    chkQuantityFilter.IsChecked = true;
                }
                else
                {
                    chkValueFilter.IsChecked = true;
                }
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(CommonKi.Messagebox.TICKQUERY_CHECKBOX_ATLEAST_ONE, CommonKi.Messagebox.APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gets called on mouse click on listview
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e"> arguments of the event that will be passed on to subscribers</param>
        private void lvwDetails_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Export is offered only when the list has rows.
                if (lvwDetails.Items.Count > Constants.MAX_LENGHT_ZERO)
                {
                    mnuItemSaveDataToExcel.IsEnabled = true;
                }
                else
                {
                    mnuItemSaveDataToExcel.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_LIST_EVENTS_RIGHT_CLICK_EXCEPTION2, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        /// <summary>
        /// Gets called on checkbox check thats checked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void Checkbox_Checked(object sender, RoutedEventArgs e)
        {
            // Apply is enabled only while at least one exchange box differs from the state saved
            // at the last Apply, so re-checking the same set disables it again.
            if ((IsChkNC == (chkNC.IsChecked == true)) && (IsChkBC == (chkBC.IsChecked == true)) && (IsChkNF == (chkNF.IsChecked == true)) && (IsChkNO == (chkNO.IsChecked == true)) && (IsChkBF == (chkBF.IsChecked == true)) && (IsChkBO == (chkBO.IsChecked == true)) && (IsChkMX == (chkMX.IsChecked == true)) && (IsChkNX == (chkNX.IsChecked == true)) && (IsChkNRF == (chkNRF.IsChecked == true)) && (IsChkNRO == (chkNRO.IsChecked == true)))
            {
                btnApply.IsEnabled = false;
            }
            else
            {
                btnApply.IsEnabled = true;
            }
        }

        /// <summary>
        /// Gets called on usercontrol initial load
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">arguments of the event that will be passed on to subscribers</param>
        private void ucTickQueryControl_Loaded(object sender, RoutedEventArgs e)
        {
            // At least one filter must be active. Quantity is the default when Value is not set on
            // load.
            if (chkValueFilter.IsChecked == false)
            {
                chkQuantityFilter.IsChecked = true;
            }
        }

        /// <summary>
        /// Gets called on MenuItem click of Open Option Chain
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">  arguments of the event that will be passed on to subscribers</param>
        private void mnuOpenOptionchain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lvwDetails.SelectedIndex >= Constants.MAX_LENGHT_ZERO)
                {
                    if (lvwDetails.Items.Count > Constants.MAX_LENGHT_ZERO)
                    {
                        TickQueryData SplittedValues = (TickQueryData)lvwDetails.Items[lvwDetails.SelectedIndex];
                        OptionChainInfo optInfo = new OptionChainInfo();
                        optInfo.ExchangeName = CommonUtility.UpperCaseValue(SplittedValues.ExchangeName);
                        // The instrument is set only for NC and NFO. For NFO it is the first
                        // space-separated part of the expiry text. For other exchanges it is left
                        // unset.
                        if (optInfo.ExchangeName == CommonKi.Messagebox.NC)
                        {
                            optInfo.Instrument = SplittedValues.ExpiryOption.ToString();
                        }
                        else if (optInfo.ExchangeName == CommonKi.Messagebox.NFO)
                        {
                            optInfo.Instrument = SplittedValues.ExpiryOption.Split(CommonKi.Messagebox.SPACE.ToCharArray())[Constants.MAX_LENGHT_ZERO];
                        }
                        optInfo.Symbol = SplittedValues.ItemName;
                        optInfo.ScripCode = SplittedValues.ScripCode;

                        if (_onOptionChainHandler != null)
                        {
                            _onOptionChainHandler(optInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_LIST_EVENTS_RIGHT_CLICK_EXCEPTION3, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        /// <summary>
        /// Gets called on ListView right button clicked
        /// </summary>
        /// <param name="sender">the object from where the event is raised</param>
        /// <param name="e">arguments of the event that will be passed on to subscribers</param>
        private void lvwDetails_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (lvwDetails.Items.Count > Constants.MAX_LENGHT_ZERO)
                {
                    if (lvwDetails.SelectedIndex >= Constants.MAX_LENGHT_ZERO)
                    {
                        // Option chain stays disabled while the trade connection status is NONE or
                        // INACTIVE. Otherwise it is enabled when the selected row's exchange and
                        // scrip have an option chain.
                        if ((TtGlobal.tcpIP.Status == Constants.TradeStatus.NONE) || (TtGlobal.tcpIP.Status == Constants.TradeStatus.INACTIVE))
                        {
                            mnuOpenOptionchain.IsEnabled = false;
                        }
                        else
                        {
                            TickQueryData recRow = (TickQueryData)lvwDetails.Items[lvwDetails.SelectedIndex];
                            mnuOpenOptionchain.IsEnabled = OptionChainInfo.IsEnableOptionChainScripName(recRow.ExchangeName, recRow.ScripName);
                        }
                    }
                    else
                    {
                        mnuOpenOptionchain.IsEnabled = false;
                    }
                }
                else
                {
                    mnuOpenOptionchain.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_LIST_EVENTS_RIGHT_CLICK_EXCEPTION2, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }

        }

        #endregion

        #region PRIVATE_FUNCTION

        /// <summary>
        /// Removes all existing criteria where user has selected for tick-query
        /// </summary>
        public void UnSubscripTickQuery(bool IsRemoveScrip = false)
        {
            // Every exchange saved at the last Apply sends a request. NF and NO both send NFO, BF
            // and BO both send BFO, and NRF and NRO both send NRFO, so a pair can send the same
            // criteria twice.
            if (IsChkNC)
                UnsubscribeTickQuery(CommonKi.Messagebox.NC, IsRemoveScrip);
            if (IsChkBC)
                UnsubscribeTickQuery(CommonKi.Messagebox.BC, IsRemoveScrip);
            if (IsChkNF)
                UnsubscribeTickQuery(CommonKi.Messagebox.NFO, IsRemoveScrip);
            if (IsChkNO)
                UnsubscribeTickQuery(CommonKi.Messagebox.NFO, IsRemoveScrip);
            if (IsChkBF)
                UnsubscribeTickQuery(CommonKi.Messagebox.BFO, IsRemoveScrip);
            if (IsChkBO)
                UnsubscribeTickQuery(CommonKi.Messagebox.BFO, IsRemoveScrip);
            if (IsChkMX)
                UnsubscribeTickQuery(CommonKi.Messagebox.MX, IsRemoveScrip);
            if (IsChkNX)
                UnsubscribeTickQuery(CommonKi.Messagebox.NX, IsRemoveScrip);
            if (IsChkNRF)
                UnsubscribeTickQuery(CommonKi.Messagebox.NRFO, IsRemoveScrip);
            if (IsChkNRO)
                UnsubscribeTickQuery(CommonKi.Messagebox.NRFO, IsRemoveScrip);
        }

        /// <summary>
        /// To raise event to back-end
        /// </summary>        
        private void RaiseOnAction(object sender, TickQueryEventArgs e)
        {
            if ((_onActionHandler != null))
            {
                _onActionHandler(sender, e);
            }

        }


        /// <summary>
        /// Applies given theme
        /// </summary>
        /// <param name="themeData">data of the theme</param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            UserControl uc = this;
            // The themes that were merged before are cleared, so only the given theme applies.
            uc.Resources.MergedDictionaries.Clear();
            uc.Resources.MergedDictionaries.Add(themeData);
        }

        #endregion

        #region PRIVATE_METHODS

        /// <summary>
        ///  get criteria values to save in query
        /// </summary>
        private void GetCriteriaValues()
        {
            #region CONDITIONS_FOR_EVENT_RAISING

            // Each exchange box is compared with the state saved at the last Apply, and a request
            // is sent only for boxes that changed. The box's new state is passed as the status,
            // which picks between the two request codes in UnsubscribeTickQuery.
            if ((IsChkNC != (chkNC.IsChecked == true)))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.NC, (chkNC.IsChecked == true));
            }
            if ((IsChkBC != (chkBC.IsChecked == true)))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.BC, (chkBC.IsChecked == true));
            }
            if ((IsChkNF != (chkNF.IsChecked == true)) && ((IsChkNF || IsChkNO) != ((chkNF.IsChecked == true) || (chkNO.IsChecked == true))))
            {
                // NF and NO both map to the NFO criteria (BF and BO to BFO, NRF and NRO to NRFO),
                // so a request goes out only when the combined state of the two boxes changes.
                UnsubscribeTickQuery(CommonKi.Messagebox.NFO, (chkNF.IsChecked == true));
            }
            if ((IsChkNO != (chkNO.IsChecked == true)) && !IsChkNF && (chkNF.IsChecked != true))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.NFO, (chkNO.IsChecked == true));
            }
            if ((IsChkBF != (chkBF.IsChecked == true)) && ((IsChkBF || IsChkBO) != ((chkBF.IsChecked == true) || (chkBO.IsChecked == true))))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.BFO, (chkBF.IsChecked == true));
            }
            if ((IsChkBO != (chkBO.IsChecked == true)) && !IsChkBF && (chkBF.IsChecked != true))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.BFO, (chkBO.IsChecked == true));
            }
            if ((IsChkMX != (chkMX.IsChecked == true)))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.MX, (chkMX.IsChecked == true));
            }
            if ((IsChkNX != (chkNX.IsChecked == true)))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.NX, (chkNX.IsChecked == true));
            }
            if ((IsChkNRF != (chkNRF.IsChecked == true)) && ((IsChkNRF || IsChkNRO) != ((chkNRF.IsChecked == true) || (chkNRO.IsChecked == true))))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.NRFO, (chkNRF.IsChecked == true));
            }
            if ((IsChkNRO != (chkNRO.IsChecked == true)) && !IsChkNRF && (chkNRF.IsChecked != true))
            {
                UnsubscribeTickQuery(CommonKi.Messagebox.NRFO, (chkNRO.IsChecked == true));
            }
            #endregion CONDITIONS_FOR_EVENT_RAISING

            // The saved state is updated only after the requests above, since the comparisons
            // depend on the old values.
            IsChkQty = (chkQuantityFilter.IsChecked == true);
            IsChkValue = (chkValueFilter.IsChecked == true);
            IsRdoAnd = (rbAND.IsChecked == true);
            IsRdoOr = (rbOR.IsChecked == true);
            IsChkNC = (chkNC.IsChecked == true);
            IsChkBC = (chkBC.IsChecked == true);
            IsChkNF = (chkNF.IsChecked == true);
            IsChkNO = (chkNO.IsChecked == true);
            IsChkBF = (chkBF.IsChecked == true);
            IsChkBO = (chkBO.IsChecked == true);
            IsChkMX = (chkMX.IsChecked == true);
            IsChkNX = (chkNX.IsChecked == true);
            IsChkNRF = (chkNRF.IsChecked == true);
            IsChkNRO = (chkNRO.IsChecked == true);
        }

        /// <summary>
        /// To update unsubscribe tick query 
        /// </summary>
        /// <param name="criteria">criteria</param>
        /// <param name="status">status</param>
        private void UnsubscribeTickQuery(string criteria, bool status)
        {
            try
            {
                StringBuilder sbRequest = new StringBuilder();
                sbRequest = sbRequest.Append(SERVICE.SERVICE_START_TAG).Append(Tags.RIGHTANGLE).Append(Constants.SessionID).Append(Tags.RIGHTANGLE);

                // The status decides the request code: 3019 when the exchange is now selected and
                // 3020 when it was cleared.
                if (status)
                {
                    sbRequest = sbRequest.Append(3019).Append(Tags.RIGHTANGLE);
                }
                else
                {
                    sbRequest = sbRequest.Append(3020).Append(Tags.RIGHTANGLE);
                }

                sbRequest = sbRequest.Append(TagsTickQuery.TICK_QUERY_ITEM_UNSUBSCRIBE_EVENT_TAG).Append(Tags.RIGHTANGLE).Append(Tags.LEFTANGLE).Append(Tags.RIGHTANGLE).Append(criteria).Append(Tags.FORWARDSLASH).Append(CommonKi.Messagebox.SPACE).Append(Tags.RIGHTANGLE).Append(SERVICE.SERVICE_END_TAG);

                // The request is sent only through OnTickerReq. With no subscriber, the request is
                // built and then dropped.
                if (_onTickerReqHandler != null)
                {
                    _onTickerReqHandler(null, sbRequest.ToString());
                }


            }
            catch (Exception ex)
            {
                Logger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to get sort direction
        /// </summary>
        /// <param name="coll">sort description of the collection</param>
        /// <param name="headerClicked">header of the column</param>
        /// <returns>sorting direction</returns>
        private ListSortDirection GetSortDirection(SortDescriptionCollection coll, GridViewColumn headerClicked)
        {
            // Clicking the same column again flips an ascending sort to descending. Any other
            // click, or a second click on a descending column, gives ascending. This reads
            // coll[0], so it relies on a sort description already existing; the constructor adds
            // one.
            if (headerClicked == _lastHeaderClicked)
            {
                SortDescription rs = coll[0];
                if (rs.Direction == ListSortDirection.Ascending)
                {
                    return ListSortDirection.Descending;
                }
            }
            return ListSortDirection.Ascending;
        }

        /// <summary>
        /// Method to resort the items according to direction changed
        /// </summary>
        /// <param name="_SortInfo">sort description of the collection</param>
        /// <param name="headerClicked">header of the column</param>
        /// <param name="direction">sorting direction</param>
        private void ReSort(SortDescriptionCollection _SortInfo, GridViewColumn headerClicked, ListSortDirection direction)
        {
            try
            {
                // The arrow template is looked up by resource key, formatted with the direction
                // name. A missing resource throws and is caught below, and the sort then is not
                // changed.
                headerClicked.HeaderTemplate = (DataTemplate)lvwDetails.FindResource(string.Format(CommonKi.Messagebox.COLUMN_ARROW, direction));
                // Columns bound by DisplayMemberBinding sort on their binding path. The other
                // branches handle columns whose header is custom.
                Binding srtBinding = headerClicked.DisplayMemberBinding as Binding;

                if (srtBinding != null)
                {
                    _SortInfo.Clear();
                    _SortInfo.Add(new SortDescription(srtBinding.Path.Path, direction));
                }
                else if (CommonKi.Messagebox.COL_SEPARATOR == headerClicked.Header.ToString())
                {
                    _SortInfo.Clear();
                    _SortInfo.Add(new SortDescription(CommonKi.Messagebox.ITEM_NAME, direction));
                }
                else if (headerClicked.Header.ToString() == CommonKi.Messagebox.INTERVAL)
                {
                    _SortInfo.Clear();
                    _SortInfo.Add(new SortDescription(CommonKi.Messagebox.TIME_INTERVAL, direction));
                }
                else
                {
                    _SortInfo.Clear();
                    // This cast chain expects the header to be a StackPanel whose first child is a
                    // bound TextBlock. Any other header throws and is logged.
                    _SortInfo.Add(new SortDescription(((Binding)((TextBlock)(((StackPanel)(headerClicked).Header)).Children[0]).GetBindingExpression(TextBlock.TextProperty).ParentBinding).Path.Path, direction));
                }
                // The column is remembered only after a sort has succeeded, so GetSortDirection
                // can toggle on the next click.
                _lastHeaderClicked = headerClicked;
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_RESORT_EXCEPTION, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        /// <summary>
        /// Initializes thread for rec-ticker
        /// </summary>
        private void InitThread()
        {
            try
            {                
                // The flag is set on every Apply, but a thread, queue and view are created only
                // when no live thread exists. Later Applies reuse the same ones.
                ContinueThread = true;
                if (TickerRecThread == null || !TickerRecThread.IsAlive)
                {
                    TickerRecThread = new Thread(ListenTThread);
                    TickerRecThread.Name = CommonKi.Messagebox.TICK_QUERY_THREAD;
                    TickerRecThread.IsBackground = true;
                    // The queue and the view are created before Start so that ListenTThread never
                    // sees them unset on its first pass.
                    _CQueue = new Global.CQueue<TickQueryData>(CommonKi.Messagebox.TICKQUERY_QUEUE_NAME);
                    tickQueryView = new ThreadSafeObservableCollection<TickQueryData>();
                    TickerRecThread.Start();
                }
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_THREAD_EXCEPTION, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        //To stop tick-query thread

        private void EndThread()
        {
            if (TickerRecThread != null && !TickerRecThread.IsAlive)
            {
                TickerRecThread = null;
            }
            if (TickerRecThread != null)
            {
                // The thread is aborted only while it is running or waiting. A thread that has
                // already exited is released above; in any other state the reference is kept,
                // and InitThread starts a new thread only once it has exited.
                if (TickerRecThread.ThreadState == ThreadState.Running || TickerRecThread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    try
                    {
                        TickerRecThread.Abort();
                        if (TickerRecThread != null)
                        {
                            TickerRecThread = null;
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                        TickerRecThread = null;
                        Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.THREAD_END_EXCEPTION1, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
                    }
                    catch (Exception ex)
                    {
                        TickerRecThread = null;
                        Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.THREAD_END_EXCEPTION1, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Ends TickQuery Thread
        /// </summary>
        public void StopProcess()
        {
            try
            {
                if (chkNC.IsChecked == true)
                {
                    chkNC.IsChecked = false;
                }
                if (chkBC.IsChecked == true)
                {
                    chkBC.IsChecked = false;
                }
                if (chkMX.IsChecked == true)
                {
                    chkMX.IsChecked = false;
                }
                if (chkNX.IsChecked == true)
                {
                    chkNX.IsChecked = false;
                }
                if (chkNF.IsChecked == true)
                {
                    chkNF.IsChecked = false;
                }
                if (chkBF.IsChecked == true)
                {
                    chkBF.IsChecked = false;
                }
                if (chkNO.IsChecked == true)
                {
                    chkNO.IsChecked = false;
                }
                if (chkBO.IsChecked == true)
                {
                    chkBO.IsChecked = false;
                }
                if (chkNRF.IsChecked == true)
                {
                    chkNRF.IsChecked = false;
                }
                if (chkNRO.IsChecked == true)
                {
                    chkNRO.IsChecked = false;
                }
                // The exchange boxes are unchecked first so that GetCriteriaValues sees each
                // subscribed exchange change to unchecked and sends its unsubscribe request, with
                // status false, before the thread and queue are torn down.
                GetCriteriaValues();
                ContinueThread = false;

                // The queue is disposed before the thread is ended, so the listener's pending
                // Dequeue fails and the loop exits.
                if (_CQueue != null)
                {
                    _CQueue.Dispose();
                }

                EndThread();

                if (tickQueryView != null)
                {
                    tickQueryView.ClearAll();
                }

                // Both are set to null so that the next Apply, through InitThread, builds a fresh
                // queue and view.
                _CQueue = null;
                tickQueryView = null;
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.STOP_TICK_EXCETION, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        /// <summary>
        /// TickQueryTread
        /// </summary>
        private void ListenTThread()
        {
            while (ContinueThread)
            {
                Global.CQueue<TickQueryData> queue = _CQueue;
                try
                {
                    // The loop calls Dequeue each time round, so an exception here, including one
                    // thrown after StopProcess disposes the queue, stops the loop for good, unless
                    // ClearData has already put a new queue in place.
                    TickQueryData TickDump = queue.Dequeue();
                    AddData(TickDump);
                }
                catch (Exception ex)
                {
                    Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_QUERY_THREAD_EXCEPTION1, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
                    // The flag is cleared so that one failure ends the listener instead of looping
                    // on the same error.
                    if (queue == _CQueue)
                        ContinueThread = false;
                }
            }
        }

        /// <summary>
        /// to set tick query data
        /// </summary>
        /// <param name="data">log data</param>
        public void SetData(TickQueryData data)
        {
            // Ticks are queued only after Apply has run once; before that, incoming data is
            // dropped, because the queue and the list do not exist until InitThread creates them.
            Global.CQueue<TickQueryData> queue = _CQueue;
            if(true == IsloadSettting && queue != null)
            queue.Enqueue(data);
        }

        /// <summary>
        /// To add tickquery data
        /// </summary>
        /// <param name="data">tickquery data</param>
        public void AddData(TickQueryData data)
        {
            try
            {                
                // Trimming runs before the insert, so the list holds at most TickQryItm2Disp - 1
                // old rows plus the new one. For example, with a limit of 50, rows are removed
                // from the tail until 49 remain, and the new row makes 50.
                SetDataToDisplay();
                // The exchange name is upper-cased before matching so that a row from the same
                // exchange and scrip is found and replaced, whatever case the feed sends.
                data.ExchangeName = data.ExchangeName.ToUpper();
                // A row is keyed on exchange plus scrip code. A repeat tick replaces the row in
                // place, and only a new key is inserted at the top.
                TickQueryData tickQuery = tickQueryView.FirstOrDefault(t => ((t.ExchangeName == data.ExchangeName) && (t.ScripCode == data.ScripCode)));
                if (tickQuery == null)
                {
                    tickQueryView.Insert(Constants.MAX_LENGHT_ZERO, data);
                }
                else
                {
                    _index = tickQueryView.IndexOf(tickQuery);
                    tickQueryView[_index] = data;
                }

                // AddData normally runs on the listener thread, so the list position update is
                // posted to the UI dispatcher. A direct call is made only when already on the UI
                // thread.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate() { SetListviewDataPosition(tickQueryView); }));
                }
                else
                {
                    SetListviewDataPosition(tickQueryView);
                }
            }
            catch (Exception ex)
            {
                Logger(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the tick rows in the list (the first call binds them; the sort stays as set)
        /// </summary>
        private void SetListviewDataPosition(ThreadSafeObservableCollection<TickQueryData> view)
        {
            if (lvwDetails.ItemsSource != view)
            {
                lvwDetails.ItemsSource = view;
            }
        }

        /// <summary>
        /// To clear tickquery data
        /// </summary>
        public void ClearData()
        {
            try
            {
                if (_CQueue != null)
                {
                    Global.CQueue<TickQueryData> oldQueue = _CQueue;
                    _CQueue = new Global.CQueue<TickQueryData>(CommonKi.Messagebox.TICKQUERY_QUEUE_NAME);
                    oldQueue.Dispose();
                }

                if (tickQueryView != null)
                {
                    tickQueryView.ClearAll();
                }
            }
            catch (Exception ex)
            {
                Logger(CommonUtility.GetErrorMessage(CommonKi.Messagebox.TICK_CLEAR_EXCEPTION1, ex.Message, CommonKi.Messagebox.PAGE, ex.StackTrace));
            }
        }

        #endregion
    }
}
