/*
 * Shows live and custom ("virtual equity") portfolio grids and builds the text requests that fetch
 * their data. Each request is handed out through OnOrderReportRequest for a subscriber to send.
 * The view model becomes the DataContext, and its IsNetPosition flag decides on Loaded which path
 * runs: either net-position and turnover requests plus the live grid, or the custom grid. Two
 * static view-model events swap the custom grid's source; the handlers are attached in the
 * constructor, re-attached on Loaded and detached on Unloaded. Expanding a master row locates the
 * detail control by name once rendering has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Portfolio
{
    /// <summary>
    /// Interaction logic for PortfolioMarketWatchView.xaml
    /// </summary>

    public partial class PortfolioMarketWatchView : UserControl
    {
        #region Members

        /// <summary>
        /// Shared by the DataContext bindings and every handler here; its IsNetPosition flag is the
        /// live/custom switch.
        /// </summary>
        private PortfolioMarketWatchViewModel _portfolioMWatchViewModel;
        /// <summary>
        /// Tab control found inside the live grid's detail area after a row expands. It stays null
        /// until that lookup has run, which is why the History and Expiry handlers test it.
        /// </summary>
        private TabControl cmbPortfolioList;
        /// <summary>
        /// Detail grid found inside the custom grid after a row expands; it is bound to the view
        /// model's scripwise list.
        /// </summary>
        private GridControl gcCustomPortfolioMktWatch;
        /// <summary>
        /// PortfolioId of the last custom row expanded, reused by the IsLivePortfolio callback. It
        /// is empty until a custom row has been expanded.
        /// </summary>
        private string _customPortfolioRequest = string.Empty;

        #endregion

        /// <summary>
        /// Receives the transaction code and the serialized request text.
        /// </summary>
        public delegate void OnOrderReportRequestHandler(Constants.TradeRequestTranCode sender, string e);

        #region Events

        /// <summary>
        /// Each Process method raises this only when a subscriber is attached; with none, the
        /// request is built and then dropped. Unloaded clears it.
        /// </summary>
        public event OnOrderReportRequestHandler OnOrderReportRequest;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PortfolioMarketWatchView(bool isLive)
        {
            _portfolioMWatchViewModel = new PortfolioMarketWatchViewModel();
            // Assigned before InitializeComponent, so XAML bindings resolve against this view
            // model as the layout loads.
            base.DataContext = _portfolioMWatchViewModel;

            InitializeComponent();
          
            // enable events
            PortfolioMarketWatchViewModel.LivePortfolioSelectionChanged += new Action(PortfolioMWatchViewModel_LivePortfolioSelectionChanged);
            // These events are static on the view model class, so they hold this view until
            // removed. UserControl_Loaded removes and re-adds both handlers, and Unloaded removes
            // them.
            PortfolioMarketWatchViewModel.VirtualEquityPortfolioSelectionChanged += new Action(PortfolioMWatchViewModel_VirtualEquityPortfolioSelectionChanged);
            // Set after InitializeComponent; UserControl_Loaded reads it to choose which grid to
            // fill.
            _portfolioMWatchViewModel.IsNetPosition = isLive;            
        }

        /// <summary>
        /// Sets the live/custom flag, then passes the view model a callback. The callback reselects
        /// the custom portfolio from the global SelectedPortfolioId and the last expanded
        /// PortfolioId. When the callback runs is up to the view model.
        /// </summary>
        public void IsLivePortfolio(bool isLive)
        {
            _portfolioMWatchViewModel.IsNetPosition = isLive;
            _portfolioMWatchViewModel.IsLivePortfolio(() =>
            {
                _portfolioMWatchViewModel.SetSelectedVirtualEquityPortfolioItemSelection(Constants.SelectedPortfolioId, _customPortfolioRequest.ToString());
            });
        }

        #region Events Implementation

        /// <summary>
        /// Fills the custom grid, not the live one, with the virtual equity portfolio list when
        /// this event fires.
        /// </summary>
        private void PortfolioMWatchViewModel_LivePortfolioSelectionChanged()
        {
            gcPortfolioMktWatchCustom.ItemsSource = _portfolioMWatchViewModel.GetVirtualEquityPortfolioList();
        }

        /// <summary>
        /// Refills the custom grid with the custom portfolio group list.
        /// </summary>
        private void PortfolioMWatchViewModel_VirtualEquityPortfolioSelectionChanged()
        {
            gcPortfolioMktWatchCustom.ItemsSource = _portfolioMWatchViewModel.GetCustomPortfolioGroupList();
        }

        #endregion

        private void mnuItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;
            // Moves the text one pixel right and down, from (7,2) to (8,3), while the button is
            // held; MouseUp puts it back. The sender must be a TextBlock, or the cast throws.
            textBlock.Padding = new Thickness(8, 3, 7, 0);
        }

        private void mnuItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;
            textBlock.Padding = new Thickness(7, 2, 7, 0);
        }

        //Get Net Position
        public void ProcessNetPosition()
        {
            // Builds a header whose AlertMsg joins the TradeDataRequest code, a semicolon
            // separator, GET_NETPOSITION and a column separator. Price, quantity and action are
            // set to Operation.NONE. The header is wrapped in a DynaPreRequestHeader with
            // TransCode GetOrderReport, and the event is raised with TradeDataRequest as its code.
            // Exceptions are logged and not rethrown.
            try
            {
                //Get Order Report (NetPosition) after BackOffice is connected and Sent to Server.
                OrderReportHeader _orderReportHeader = new OrderReportHeader();

                // The header's Filler carries the current session id.
                _orderReportHeader.Filler = Constants.SessionID.ToString();
                _orderReportHeader.TransactionCode = ((int)Constants.TradeRequestTranCode.TradeDataRequest).ToString();

                _orderReportHeader.AlertMsg = ((int)Constants.TradeRequestTranCode.TradeDataRequest).ToString() + Seperator.SEMI_COLON + Operation.GET_NETPOSITION + Seperator.COL_SEPERATOR;

                _orderReportHeader.Price = Operation.NONE;
                _orderReportHeader.Quantity = Operation.NONE;
                _orderReportHeader.Action = Operation.NONE;
                _orderReportHeader.AvgPrice = string.Empty;
                _orderReportHeader.TranType = Operation.GET_NETPOSITION;

                //Send Request To Get OrderReport
                DynaPreRequestHeader _request = new DynaPreRequestHeader();
                _request.Header = _orderReportHeader;
                _request.RefGuid = string.Empty;
                _request.PreRequests = string.Empty;
                // Only the client id is filled in the envelope; the reference, pre-request, filler
                // and session fields stay empty.
                _request.ClientID = BackOfficeSession.ClientId;
                _request.Filler = string.Empty;
                _request.UserSessionID = string.Empty;

                _request.TransCode = ((int)Constants.TradeRequestTranCode.GetOrderReport).ToString();
                string request = _request.ToString();

                // With no subscriber the request is not sent anywhere.
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.TradeDataRequest, _request.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        //Get Turn Over
        public void ProcessTurnOver()
        {
            // Same shape as ProcessNetPosition, except that AlertMsg names GET_TURNOVER and the
            // envelope TransCode is TurnoverRequest. The event is still raised with
            // TradeDataRequest as its code.
            try
            {
                //Get Order Report (TurnOver) after BackOffice is connected and Sent to Server.
                OrderReportHeader _orderReportHeader = new OrderReportHeader();

                _orderReportHeader.Filler = Constants.SessionID.ToString();
                _orderReportHeader.TransactionCode = ((int)Constants.TradeRequestTranCode.TradeDataRequest).ToString();

                _orderReportHeader.AlertMsg = ((int)Constants.TradeRequestTranCode.TradeDataRequest).ToString() + Seperator.SEMI_COLON + Operation.GET_TURNOVER + Seperator.COL_SEPERATOR;

                _orderReportHeader.Price = Operation.NONE;
                _orderReportHeader.Quantity = Operation.NONE;
                _orderReportHeader.Action = Operation.NONE;
                _orderReportHeader.AvgPrice = string.Empty;
                _orderReportHeader.TranType = Operation.GET_NETPOSITION;

                //Send Request To Get OrderReport
                DynaPreRequestHeader _request = new DynaPreRequestHeader();
                _request.Header = _orderReportHeader;
                _request.RefGuid = string.Empty;
                _request.PreRequests = string.Empty;
                _request.ClientID = BackOfficeSession.ClientId;
                _request.Filler = string.Empty;
                _request.UserSessionID = string.Empty;

                _request.TransCode = ((int)Constants.TradeRequestTranCode.TurnoverRequest).ToString();
                string request = _request.ToString();

                // Raised only when a subscriber exists, as in ProcessNetPosition.
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.TradeDataRequest, _request.ToString());
                }
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Request for live portfolio portfolio.
        /// </summary>
        /// <param name="transCode">Tran Code</param>
        public void ProcessGetPortfolio(Constants.TradeRequestTranCode transCode)
        {
            //Send Request To Get Portfolio.
            try
            {
                // Runs before the client check, so the cached live client profiles are emptied
                // even when no client is connected and nothing is requested.
                BackOfficeSession.LiveClientProfiles.Clear();

                string clientId = BackOfficeSession.ClientId;
                // Without a back-office client id, the method shows a not-connected message and
                // returns without raising the event.
                if (string.IsNullOrEmpty(clientId))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult userSelection = CustomMessageBox.CustomMessageBox.Show(
                        Messages.PF_NOT_CONNECTED_CUSTOMSERVER, Constants.INFORMATION, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }
                // raise event
                if (OnOrderReportRequest != null)
                {
                    // BackOfficeSession builds the request text from the code and the client id;
                    // the same code is passed as the event's first argument.
                    OnOrderReportRequest(transCode, BackOfficeSession.GetLivePortfolioDetailRequest(transCode, clientId));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Request for custom portfolio's Summary portfolio.
        /// </summary>
        /// <param name="transCode">Tran Code</param>
        /// <param name="portfolioId">Unique portfolio id</param>
        public void ProcessGetVirtualEquityTabAllPosition(Constants.TradeRequestTranCode transCode, string portfolioId)
        {
            try
            {
                // Only the portfolio id and a header holding the numeric transaction code are set
                // on this request.
                GetVirtualEquityTabAllPosition virtualEquityScripRequest = new GetVirtualEquityTabAllPosition();
                virtualEquityScripRequest.PortfolioID = portfolioId;
                virtualEquityScripRequest.Header = new OrderReportHeader { TransactionCode = ((int)transCode).ToString() };

                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(transCode, virtualEquityScripRequest.ToString());
                }
                // Writes the request text through the error log after the raise, whether or not
                // anyone subscribed.
                GeneralEvents.Reference.Error(null, "Request RCVD - STEP2 [GetVirtualEquityTabAllPosition] :" + virtualEquityScripRequest.ToString());

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Request for portfolio scripwisedetails
        /// </summary>
        /// <param name="transCode">Tran Code</param>
        /// <param name="portfolioId">Unique portfolio id</param>
        public void ProcessGetVirtualEquityDetailsScripwise(Constants.TradeRequestTranCode transCode, string portfolioId, string scripID)
        {
            try
            {
                // Same as the all-position request, with the scrip id added. The custom-grid
                // expand handler passes the global SelectedPortfolioId as the portfolio and the
                // expanded row's id as the scrip.
                GetVirtualEquityDetailsScripwise virtualEquityScripRequest = new GetVirtualEquityDetailsScripwise();
                virtualEquityScripRequest.PortfolioID = portfolioId;
                virtualEquityScripRequest.Header = new OrderReportHeader { TransactionCode = ((int)transCode).ToString() };
                virtualEquityScripRequest.ScripID = scripID;

                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(transCode, virtualEquityScripRequest.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removing before adding leaves one handler on each static event, however often
                // Loaded fires. It also covers the handlers the constructor already attached.
                PortfolioMarketWatchViewModel.LivePortfolioSelectionChanged -= PortfolioMWatchViewModel_LivePortfolioSelectionChanged;
                PortfolioMarketWatchViewModel.LivePortfolioSelectionChanged += PortfolioMWatchViewModel_LivePortfolioSelectionChanged;
                PortfolioMarketWatchViewModel.VirtualEquityPortfolioSelectionChanged -= PortfolioMWatchViewModel_VirtualEquityPortfolioSelectionChanged;
                PortfolioMarketWatchViewModel.VirtualEquityPortfolioSelectionChanged += PortfolioMWatchViewModel_VirtualEquityPortfolioSelectionChanged;
                // Live mode requests net position and turnover, then binds the live grid to groups
                // built from LiveClientProfiles as they stand at this moment. Custom mode only
                // binds the custom grid.
                if (_portfolioMWatchViewModel.IsNetPosition)
                {
                    ProcessNetPosition();
                    ProcessTurnOver();
                    gcPortfolioMktWatch.ItemsSource = PortfolioHelper.GetPortfolioGroupList(BackOfficeSession.LiveClientProfiles);
                }
                else
                {
                    gcPortfolioMktWatchCustom.ItemsSource = _portfolioMWatchViewModel.GetCustomPortfolioGroupList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Expands the focused row and selects its first tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Acts only on a non-negative focused row handle; otherwise nothing expands and no
                // tab changes.
                if (tvPortfolioMktWatch.FocusedRowHandle >= 0)
                {
                    gcPortfolioMktWatch.ExpandMasterRow(tvPortfolioMktWatch.FocusedRowHandle, null);
                    // cmbPortfolioList is set only after the expand handler's queued lookup has
                    // run, so on a first click it may still be null and no tab is chosen.
                    if (cmbPortfolioList != null)
                    {
                        cmbPortfolioList.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Expands the focused row and selects its second tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExpiry_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (tvPortfolioMktWatch.FocusedRowHandle >= 0)
                {
                    gcPortfolioMktWatch.ExpandMasterRow(tvPortfolioMktWatch.FocusedRowHandle, null);

                    if (cmbPortfolioList != null)
                    {
                        // Index 1 selects the second tab of the expanded detail.
                        cmbPortfolioList.SelectedIndex = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method is used to look up the child tab control on expand.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcPortfolioMktWatch_MasterRowExpanded(object sender, RowEventArgs e)
        {
            Action action = null;
            try
            {
                // The lookup is queued at Render priority so it runs after the expanded detail has
                // been laid out; the returned operation is not awaited.
                var dispatcherOperation = gcPortfolioMktWatch.Dispatcher.BeginInvoke(action = new Action(() =>
                {
                    cmbPortfolioList = gcPortfolioMktWatch.FindName("cmbPortfolioList") as TabControl;
                }), DispatcherPriority.Render);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        private void gcPortfolioMktWatchCustom_MasterRowExpanded(object sender, RowEventArgs e)
        {
            Action action = null;
            try
            {
                // Queued at Render priority like the live-grid lookup, it finds the detail grid
                // and binds it to the scripwise list. This happens after the code below has
                // already run.
                var dispatcherOperation = gcPortfolioMktWatchCustom.Dispatcher.BeginInvoke(action = new Action(() =>
                {

                    gcCustomPortfolioMktWatch = gcPortfolioMktWatchCustom.FindName("cmbCustomPortfolioList") as GridControl;
                    if (gcCustomPortfolioMktWatch != null)
                    {
                        gcCustomPortfolioMktWatch.ItemsSource = _portfolioMWatchViewModel.VirtualEquityScripwiseList;
                    }
                    
                }), DispatcherPriority.Render);

                // Runs right away, before the queued lookup. If the focused row's PortfolioId cell
                // is null, ToString throws and the catch block logs it.
                _customPortfolioRequest = gcPortfolioMktWatchCustom.GetFocusedRowCellValue("PortfolioId").ToString();
                _portfolioMWatchViewModel.SetSelectedVirtualEquityPortfolioItemSelection(Constants.SelectedPortfolioId, _customPortfolioRequest.ToString());

                // Scripwise details are requested only when the list is empty, so a list that is
                // already loaded is shown without a new request.
                if (_portfolioMWatchViewModel.VirtualEquityScripwiseList.Count == 0)
                {
                    ProcessGetVirtualEquityDetailsScripwise(Constants.TradeRequestTranCode.VirtualEquityAllPositionRequest, Constants.SelectedPortfolioId, _customPortfolioRequest.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unloaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCPortfolioMWatch_Unloaded(object sender, RoutedEventArgs e)
        {

            // Clearing the subscribers and removing the static handlers means the static events no
            // longer reference this view; Loaded re-attaches the handlers if the view returns.
            OnOrderReportRequest = null;
            PortfolioMarketWatchViewModel.LivePortfolioSelectionChanged -= PortfolioMWatchViewModel_LivePortfolioSelectionChanged;
            PortfolioMarketWatchViewModel.VirtualEquityPortfolioSelectionChanged -= PortfolioMWatchViewModel_VirtualEquityPortfolioSelectionChanged;
        }

        /// <summary>
        /// This method is used to implement for Custome Portfolio History
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCustomHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Expands the focused custom row only; unlike the live-grid buttons, it selects no
                // tab.
                if (tvPortfolioMktWatchCustom.FocusedRowHandle >= 0)
                {
                    gcPortfolioMktWatchCustom.ExpandMasterRow(tvPortfolioMktWatchCustom.FocusedRowHandle, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, Messages.ERR_TRADE_VIEW + ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
