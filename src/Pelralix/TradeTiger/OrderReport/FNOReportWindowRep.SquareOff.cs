/*
 * Builds and submits FNO orders from the visible rows of dq, and handles mouse and keyboard input
 * on the report's controls. PlaceFNOOrder asks for confirmation and then the trading password. It
 * turns each qualifying row into a BulkorderItemComm under one OrderReportHeader, records the
 * items under the header's request key and hands the request's string form to
 * App.ActivityController. MessengerOrderInfo builds the delimited string used for ActiveUserID.
 * PlaceFNOSqOffOrder gathers OrderInfo objects for the same rows and passes them to ci. The
 * mouse-up and customer-list handlers set selections, captions, key gestures and enabled states
 * from the focused row and the current choices in co and dj.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using System.Diagnostics;
using System.Windows.Threading;
using DevExpress.XtraPrinting;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.TS.Derivatives;
using DevExpress.Xpf.Editors.Settings;
#pragma warning disable 1634, 1691
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindowRep : System.Windows.Controls.UserControl
    {
		/// <summary>
		/// Nothing is sent unless three gates pass in order: OK on the confirmation, a true result
		/// from the OrderValidation dialog, and a matching trading password. action picks the
		/// header's sub-process code and segment. An action outside the six cases leaves both
		/// unset, so RequestKey is just the session ID. Any exception, including a failed lookup or
		/// conversion on one row, abandons the whole request and is only logged.
		/// </summary>
		void PlaceFNOOrder(string action)
		{
			try
			{
				CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Are you sure you want to enlist OrderSheet ?", Constants.DialogHeader, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question);

				if (result == global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
				{

					#region Validation

					// The dialog is owned by the main window so it stays over it while modal.
					// ShowDialog returns a nullable bool, and only a true value counts as
					// validated, so closing the dialog any other way ends the method silently.
					OrderValidation orderValidation = Activator.CreateInstance<OrderValidation>();
					orderValidation.Title = CommonResource.CancelForBackoffice;
					orderValidation.pbTradingPwd.Focus();
					orderValidation.Owner = Application.Current.MainWindow;
					bool? isValidated = orderValidation.ShowDialog();

					#endregion

					if (isValidated.HasValue && isValidated.Value)
					{
						// Both passwords are trimmed before the comparison, so leading or trailing
						// spaces typed by the user are ignored. A mismatch shows the
						// inactive-login message and builds no order.
						if (string.Compare(Constants.TradingPassword.Trim(), orderValidation.pbTradingPwd.Password.Trim()) == 0)
						{
							#region Order Section

							// This list holds the same item objects that go into
							// bulkOrderRequestFNO.Orders. It is what gets stored under the request
							// key once the request is sent.
							List<BulkorderItemComm> lstFNOSettlementOrderItemComm = new List<BulkorderItemComm>();
							BulkOrderRequestCommodity bulkOrderRequestFNO = new BulkOrderRequestCommodity();
							BulkorderItemComm orderItemFNO = null;
							DerScripMaster derivativeMaster = null;
							DerScripMaster indexDerivativeMaster;
							string fno;
							OrderReportHeader header = new OrderReportHeader();
							header.SessionID = Constants.SessionID.ToString();
							header.ReportRequestHeaderCode = StringConstants.ReportHeaderCode;
							header.ReportRequestStatus = StringConstants.InProcess;
							header.ReportRequestType = StringConstants.InProcess;

							// Each accepted action maps to a fixed sub-process code and segment
							// name, and the code is later joined to the session ID to form
							// RequestKey.
							switch (action)
							{
								case "BFO":
									header.ReportRequestSubProcessCode = 1801.ToString();
									header.Segment = "FNOBFO";
									action = "BFO";
									break;
								case "CUR":
									header.ReportRequestSubProcessCode = 1803.ToString();
									header.Segment = "FNOCUR";
									action = "CUR";
									break;
								case StringConstants.NFO:
									header.ReportRequestSubProcessCode = 1804.ToString();
									header.Segment = "FNOCSO";
									action = StringConstants.NFO;
									break;
								case StringConstants.NCD:
									header.ReportRequestSubProcessCode = 1805.ToString();
									header.Segment = "FNONCD";
									action = StringConstants.NCD;
									break;
								case StringConstants.Options:
									header.ReportRequestSubProcessCode = 1806.ToString();
									header.Segment = "FNOOPT";
									action = StringConstants.Options;
									break;
								case StringConstants.MCX:
									header.ReportRequestSubProcessCode = 1807.ToString();
									header.Segment = "FNOMCX";
									action = StringConstants.MCX;
									break;
							}

							// string.Concat treats a null code as empty. For example, session "42"
							// with action "CUR" gives "421803", and an unmatched action gives
							// "42".
							header.RequestKey = string.Concat(header.SessionID, header.ReportRequestSubProcessCode);

							bulkOrderRequestFNO.OrderHeader = header;
							int i;
							// Every visible row gets a fresh item, but only rows whose ProductID
							// equals ProductTypes.FNO are filled in; the rest are discarded.
							for (i = 0; i < dq.VisibleRowCount; i++)
							{
								orderItemFNO = new BulkorderItemComm();
								if (StringComparer.Ordinal.Equals(dq.GetCellValue(i, "ProductID").ToString(), ProductTypes.FNO))
								{
									orderItemFNO.PackageID = dq.GetCellValue(i, "VenderPacID").ToString();
									orderItemFNO.ExchangeId = dq.GetCellValue(i, "ExchangeID").ToString();
									orderItemFNO.BrokerID = " ";
									orderItemFNO.LocId = dq.GetCellValue(i, "LocationID").ToString();
									orderItemFNO.ScripCode = dq.GetCellValue(i, "ScripCode").ToString();

									// SymbolCode is split on spaces. The first word becomes
									// ScripSymbol and the second feeds ScripSeries later. A symbol
									// without a space makes the later [1] index throw, which the
									// outer catch logs.
									fno = ((ScripMaster)OrderBookUtility.GetScripInfoNew(ScripMaster.GetExchangeType(orderItemFNO.ExchangeId), orderItemFNO.ScripCodeValue)).SymbolCode;
									orderItemFNO.ScripSymbol = fno.Split(' ')[0];
									orderItemFNO.OptionType = " ";
									orderItemFNO.BranchID = " ";
									// The sign of Quantity only chooses the side; the lot count is
									// always its absolute value. For example, -50 gives
									// TotalScripLot "50" with a buy-type transaction, and 50 gives
									// "50" with a sell-type one.
									long netQuantity = Math.Abs(Convert.ToInt64(dq.GetCellValue(i, "Quantity").ToString()));
									orderItemFNO.TotalScripLot = netQuantity.ToString();
									orderItemFNO.OrderNo = " ";
									// Carry-forward rows get plain SELL or BUY. Every other row
									// gets the square-off variants. A zero quantity falls into the
									// buy branch but is dropped before it is added.
									if (StringComparer.Ordinal.Equals(dq.GetCellValue(i, "ActionSide").ToString(), ActionCollection.CARRYFORWARD))
									{
										if (Convert.ToInt64(dq.GetCellValue(i, "Quantity").ToString()) > 0L)
										{
											orderItemFNO.TransactionType = ActionCollection.SELL;
										}
										else
										{
											orderItemFNO.TransactionType = ActionCollection.BUY;
										}
									}
									else if (Convert.ToInt64(dq.GetCellValue(i, "Quantity").ToString()) > 0L)
									{
										orderItemFNO.TransactionType = ActionCollection.SQOFFSELLORDER;
									}
									else
									{
										orderItemFNO.TransactionType = ActionCollection.SQOFFBUYORDER;
									}
									orderItemFNO.OrderBuySell = " ";
									orderItemFNO.PositionType = " ";
									orderItemFNO.OrderValidity = "GFD";
									orderItemFNO.OrderStatus = StringConstants.OrderStatusOpen;
									orderItemFNO.ReSubmitCount = "0";
									orderItemFNO.TraderID = Constants.LoginID;
									orderItemFNO.Retention = "GFD";
									// These request-level fields are rewritten on every qualifying
									// row and set again after the loop, so the values from the
									// last row do not matter.
									bulkOrderRequestFNO.Exchange = action;
									bulkOrderRequestFNO.ReportStatus = "0";
									bulkOrderRequestFNO.TraderID = Constants.LoginID.ToUpper();
									bulkOrderRequestFNO.FromDate = string.Concat(Constants.ExchangeTime.Date.ToString(), StringConstants.DayEndTime);
									bulkOrderRequestFNO.RMSUserID = ((int)Constants.CurrentUserType).ToString();
                                    // Only the three listed user kinds set OrderedAt_Terminal; any
                                    // other value of Constants.CurrentUser leaves it unset.
                                    switch (Constants.CurrentUser)
                                    {
                                        case Constants.User.pelralix:
                                            orderItemFNO.OrderedAt_Terminal = StringConstants.PLACED_FROM_TRADETIGER;
                                            break;
                                        case Constants.User.WWI:
                                            orderItemFNO.OrderedAt_Terminal = StringConstants.PLACED_FROM_AXISDIRECT;
                                            break;
                                        case Constants.User.IIFL:
                                            orderItemFNO.OrderedAt_Terminal = StringConstants.PLACED_FROM_SPTICKET;
                                            break;
                                    }
									// The series is the second space-separated word of SymbolCode
									// followed by StringConstants.SeriesSuffix.
									orderItemFNO.ScripSeries = string.Concat(fno.Split(' ')[1], StringConstants.SeriesSuffix);
									// The expiry depends on the row's own exchange ID, not on
									// action. BFO and CUR read MaturityDate from a derivative
									// lookup in their segment, and CUR also replaces ScripSymbol
									// with that lookup's symbol. Exchange IDs outside the listed
									// cases leave ExpiryDate unset.
									switch (dq.GetCellValue(i, "ExchangeID").ToString())
									{
										case "BFO":
											indexDerivativeMaster = (DerScripMaster)OrderBookUtility.GetScripInfoNew("FNOBFO", orderItemFNO.ScripCodeValue);
											orderItemFNO.ExpiryDate = indexDerivativeMaster.MaturityDate;
											break;
										case "CUR":
											derivativeMaster = (DerScripMaster)OrderBookUtility.GetScripInfoNew("FNOCUR", orderItemFNO.ScripCodeValue);
											orderItemFNO.ScripSymbol = derivativeMaster.ScripSymbol;
											orderItemFNO.ExpiryDate = derivativeMaster.MaturityDate;
											break;
										case StringConstants.NFO:
										case StringConstants.NCD:
											orderItemFNO.ExpiryDate = StringConstants.OpenExpiry;
											break;
										case StringConstants.Options:
										case StringConstants.MCX:
											orderItemFNO.ExpiryDate = StringConstants.DefaultExpiry;
											break;
									}
									orderItemFNO.ProductType = ProductTypes.FNO;
									orderItemFNO.PriceType = ActionCollection.LIMIT;
									orderItemFNO.MFMIS = Constants.ProductId;
									orderItemFNO.AppType = StringConstants.APP;
									orderItemFNO.ErrorDescription = string.Empty;
									orderItemFNO.RequestId = Constants.NextRequestId;
									bulkOrderRequestFNO.CloseOutRequest = StringConstants.CloseOutNo;
									bulkOrderRequestFNO.ActiveUserID = this.MessengerOrderInfo();
									orderItemFNO.OrderReqStatus = "APP_REQ_PENDING";
									orderItemFNO.OrderType = ActionCollection.ORDER_TYPE_NEW;

									// Rows with a zero lot count are not added. An absolute
									// quantity beyond the Int32 range makes Convert.ToInt32 throw
									// OverflowException, which the outer catch logs, so nothing is
									// sent.
									if (Convert.ToInt32(orderItemFNO.TotalScripLot) != 0)
									{
										bulkOrderRequestFNO.Orders.Add(orderItemFNO);
										lstFNOSettlementOrderItemComm.Add(orderItemFNO);
									}
									else
									{
										orderItemFNO = null;
									}
								}
								else
								{
									orderItemFNO = null;
								}
							}

							#region FNOReportWindows
							// An empty Orders list means no row qualified, and the user is warned
							// instead of a request being sent.
							if (bulkOrderRequestFNO.Orders.Count > 0)
							{
								// The items are recorded under RequestKey, both globally and on
								// this control, before the request is handed on.
								Constants.pushedOrdersComm.Add(header.RequestKey, lstFNOSettlementOrderItemComm);
								this.pushedOrders.Add(header.RequestKey, lstFNOSettlementOrderItemComm);

								bulkOrderRequestFNO.Exchange = action;
								bulkOrderRequestFNO.OrderType = ActionCollection.ORDER_TYPE_NEW;
								bulkOrderRequestFNO.ReportStatus = "0";
								bulkOrderRequestFNO.TraderID = Constants.LoginId.ToUpper();
								bulkOrderRequestFNO.FromDate = string.Concat(Constants.ExchangeTime.Date.ToString(), StringConstants.DayEndTime);
								// This replaces the per-row RMSUserID, the numeric user type, with
								// a value chosen by user type. Admin and SubAdmin get their own
								// values, and every other type falls to the last branch.
								if (Constants.CurrentUserType == Constants.UserType.Admin)
								{
									bulkOrderRequestFNO.RMSUserID = StringConstants.PLACED_FROM_AXISDIRECT;
								}
								else if (Constants.CurrentUserType == Constants.UserType.SubAdmin)
								{
									bulkOrderRequestFNO.RMSUserID = StringConstants.PLACED_FROM_SPTICKET;
								}
								else
								{
									bulkOrderRequestFNO.RMSUserID = StringConstants.PLACED_FROM_TRADETIGER;
								}
								bulkOrderRequestFNO.CloseOutRequest = StringConstants.CloseOutNo;
								bulkOrderRequestFNO.ActiveUserID = this.MessengerOrderInfo();
								// The request is passed on as its string form, so any change to
								// how it renders changes what is sent.
								App.ActivityController.AddRemoveFNOItemRequest(bulkOrderRequestFNO.ToString());
							}
							else
							{
								CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("Please select atleast one order.", AppViewModelBase.OPERATION_FAILED, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
							}
							#endregion

							#endregion
						}
						else
						{
							CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show("The login account is not currently active in your terminal. Login again to re-activate your terminal.", "TT Continuum", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Errors are only written to the error log; the user sees no message from this
				// path.
				GeneralEvents.Reference.ErrorLog(this, ErrorProvider.DescribeError("PlaceFNOOrder", exc.Message, exc.StackTrace));
			}
		}

		/// <summary>
		/// Builds separator, identity, separator, separator, then a single space. For example, if
		/// the separator were "|" and LoginId "ABC", the result would be "|ABC|| ". For two user
		/// kinds the identity is Constants.OrderPlacedBy instead of LoginId. On an exception it
		/// logs and returns an empty string.
		/// </summary>
		public string MessengerOrderInfo()
		{
			try
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(Constants.ContinousMsgSeparator);
                if (Constants.CurrentUser == Constants.User.IIFL || Constants.CurrentUser == Constants.User.WWI)
                    builder.Append(Constants.OrderPlacedBy).Append(Constants.ContinousMsgSeparator);
                else
                    builder.Append(Constants.LoginId).Append(Constants.ContinousMsgSeparator);

			 	// Appending string.Empty adds nothing, so two separators end up side by side.
			 	builder.Append(string.Empty).Append(Constants.ContinousMsgSeparator);
				builder.Append(" ");
				return builder.ToString();
			}
			catch (Exception exc)
			{
				GeneralEvents.Reference.ErrorLog(this, ErrorProvider.DescribeError("MessengerOrderInfo", exc.Message, Constants.LineCode, exc.StackTrace));
				return string.Empty;
			}
		}
		/// <summary>
		/// A locked terminal stops the method with a warning before any row is read. Otherwise it
		/// collects close-out OrderInfo objects for every visible row whose ProductCode is FNO. The
		/// list goes to ci only when ci is set and the list is not empty; in every other case the
		/// user sees the select-an-order warning.
		/// </summary>
		private void PlaceFNOSqOffOrder()
		{
			try
			{
                if (Constants.IsTerminalLocked)
                {
                    string message = "Because your trading account is currently locked, your request cannot be processed.";
                    CustomMessageBox.CustomMessageBox.Show(message, Constants.DialogHeader, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
				// bs is true only while the rows are being gathered and is set back to false right
				// after the loop.
				bs = true;
                
				List<OrderInfo> selectedRows = new List<OrderInfo>();
				for (int counter = 0; counter < dq.VisibleRowCount; counter++)
				{
                    // GetOrderInfo can return null for a row, and such rows are skipped.
                    OrderInfo orderInfo = GetOrderInfo(Constants.OrderType.FNOCLOSEOUTORDER, counter, true);
					if (orderInfo != null)
					{
						if (StringComparer.Ordinal.Equals(orderInfo.ProductCode, ProductTypes.FNO))
						{
							selectedRows.Add(orderInfo);
						}
					}
				}
				bs = false;

                if (ci != null && selectedRows.Count > 0)
                {
                    ci(selectedRows);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select atleast one order.", AppViewModelBase.OPERATION_FAILED, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                }
			}
			catch (ArgumentOutOfRangeException exc)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("PlaceFNOSqOffOrder", exc.ToString()));
			}
			catch (ArgumentNullException exc)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("PlaceFNOSqOffOrder", exc.ToString()));
			}
			catch (ArgumentException exc)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("PlaceFNOSqOffOrder", exc.ToString()));
			}
			catch (Exception exc)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("PlaceFNOSqOffOrder", exc.ToString()));
			}
		}

        /// <summary>
        /// Ignores clicks when dq has no visible rows. A left click while an in-place editor is
        /// active drives selections from the focused row's Side and then returns, so it never
        /// reaches the right-click logic. A right click focuses and selects the row under the
        /// pointer and sets captions, key gestures and enabled states according to
        /// co.SelectedIndex.
        /// </summary>
        private void gridControl_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if(dq.VisibleRowCount == 0)
                {
                    return;
                }
                if (e.ChangedButton == MouseButton.Left && dq.View.ActiveEditor != null && dq.View.ActiveEditor.EditMode == EditMode.InplaceActive)
                {
                    // The side comes from gvFno's focused row, not from the row under the pointer.
                    string side = dq.GetCellValue(gvFno.FocusedRowHandle, "Side").ToString();
                    if (string.Compare(side, ActionCollection.SQOFFCALLTURNOVER) == 0)
                    {
                        selectedTurnOverScrip = "OFS";
                        dj.SelectedItem = StringConstants.Futures;
                        co.SelectedItem = CommonResource.Sell;
                        HandleValidation(null, null);
                    }
                    if (string.Compare(side, ActionCollection.SQOFFPUTTURNOVER) == 0)
                    {
                        selectedTurnOverScrip = "OFS";
                        // When the current trade status is Closed, dj gets Derivatives instead of
                        // Options.
                        if (Constants.CurrentTradeStatus == Constants.TradeStatus.Closed)
                        {
                            dj.SelectedItem = StringConstants.Derivatives;
                        }
                        else
                        {
                            dj.SelectedItem = StringConstants.Options;
                        }
                        co.SelectedItem = CommonResource.Sell;
                        HandleValidation(null, null);
                    }
                    if (string.Compare(side, ActionCollection.AUCTIONTURNOVER) == 0)
                    {
                        // The blank-space test reads co's selection before it is switched to Buy
                        // on the next lines. A null selection in co throws, and the catch below
                        // reports it.
                        if (string.Equals(co.SelectedItem.ToString(), StringConstants.BlankSpace))
                        {
                            dj.SelectedItem = StringConstants.Futures;
                        }
                        else if (Constants.CurrentTradeStatus == Constants.TradeStatus.Closed)
                        {
                            dj.SelectedItem = StringConstants.Derivatives;
                        }
                        else
                        {
                            dj.SelectedItem = StringConstants.Options;
                        }
                        co.SelectedItem = CommonResource.Buy;
                        // Validation runs automatically only for chart windows, dynamic-rep
                        // branches or pelralix users.
                        if (Constants.IsChartWindows || (Constants.BranchInfo.DynamicRep || Constants.CurrentUser == Constants.User.pelralix))
                        {
                            HandleValidation(null, null);
                        }
                    }
                    // This mirrors the auction turnover branch: dj is chosen from co's previous
                    // selection and the trade status, co becomes Buy, and validation runs under
                    // the same condition.
                    if (string.Compare(side, ActionCollection.CALLTURNOVER) == 0)
                    {
                        if (string.Equals(co.SelectedItem.ToString(), StringConstants.BlankSpace))
                        {
                            dj.SelectedItem = StringConstants.Futures;
                        }
                        else if (Constants.CurrentTradeStatus == Constants.TradeStatus.Closed)
                        {
                            dj.SelectedItem = StringConstants.Derivatives;
                        }
                        else
                        {
                            dj.SelectedItem = StringConstants.Options;
                        }
                        co.SelectedItem = CommonResource.Buy;
                        if (Constants.IsChartWindows || (Constants.BranchInfo.DynamicRep || Constants.CurrentUser == Constants.User.pelralix))
                        {
                            HandleValidation(null, null);
                        }
                    }
                    return;
                }
                if (e.ChangedButton == MouseButton.Right)
                {
                    // A negative handle means the pointer is not over a data row, so focus and
                    // selection stay as they were while the controls below are still updated.
                    int rowHandle = gvFno.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle >= 0)
                    {
                        gvFno.FocusedRowHandle = rowHandle;
                        gvFno.SelectRow(rowHandle);
                    }
                    // ed is disabled first and is re-enabled only in case 0, when dj's upper-cased
                    // text is BFO, CUR or BSE.
                    ed.IsEnabled = false;
                    // Indexes 2 to 5 disable all the listed controls. Any other index leaves them
                    // as they were, apart from ed.
                    switch (co.SelectedIndex)
                    {
                        case 0:
                            {
                                dx.Content = CommonResource.ModifyForTrader;
                                dx.KeyGesture = new KeyGesture(Key.M, ModifierKeys.Alt);
                                dy.Content = CommonResource.CancelForTraderFNO;
                                dy.KeyGesture = new KeyGesture(Key.C, ModifierKeys.Alt);
                                dz.Content = CommonResource.SquareOffForTrader;
                                dz.KeyGesture = new KeyGesture(Key.N, ModifierKeys.Alt);

                                dx.IsEnabled = true;
                                dy.IsEnabled = true;
                                ea.IsEnabled = true;
                                eb.IsEnabled = true;
                                ec.IsEnabled = true;
                                dz.IsEnabled = true;
                                ec.IsEnabled = true;
                                if (StringComparer.Ordinal.Equals(dj.Text.ToUpper(), "BFO") || StringComparer.Ordinal.Equals(dj.Text.ToUpper(), "CUR") || StringComparer.Ordinal.Equals(dj.Text.ToUpper(), StringConstants.BSE))
                                {
                                    ed.IsEnabled = true;
                                }
                                break;
                            }
                        case 1:
                            {
                                dx.Content = CommonResource.ModifyForBackoffice;
                                dx.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
                                dx.IsEnabled = true;
                                dz.Content = CommonResource.CancelForBackoffice;
                                dz.KeyGesture = new KeyGesture(Key.Q, ModifierKeys.Alt);

                                dy.IsEnabled = false;
                                ea.IsEnabled = false;
                                eb.IsEnabled = false;
                                ec.IsEnabled = false;
                                dz.IsEnabled = true;
                                // The second assignment to ec wins, so ec ends enabled in this
                                // case.
                                ec.IsEnabled = true;
                                break;
                            }
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            {
                                dx.IsEnabled = false;
                                dy.IsEnabled = false;
                                ea.IsEnabled = false;
                                eb.IsEnabled = false;
                                ec.IsEnabled = false;
                                dz.IsEnabled = false;
                                ec.IsEnabled = false;
                                break;
                            }
                    }
                }

            }
            catch (Exception exc)
            {
                // Errors are shown to the user under the name ProcessMouseUp.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("ProcessMouseUp", exc.Message, Constants.LineCode, exc.StackTrace));
            }
        }


        /// <summary>
        /// The key is first handed to dg.ProcessKeyDown. A hot key is then converted from the WPF
        /// Key name to the Windows Forms Keys member with the same name; a name with no match makes
        /// Enum.Parse throw, which the catch reports. Return marks activity, runs validation and
        /// sets Handled so the key goes no further.
        /// </summary>
        private void cmbCustomerList_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                dg.ProcessKeyDown(e, false);

                if (IGTTKeyBoard.IsHotKeys(e))
                {
                    System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                    bool result = GeneralEvents.Reference.KeyPressed(this, key);
                }

                if (e.Key == System.Windows.Input.Key.Return)
                {
                    App.ActivityController.Active();
                    HandleValidation(this, e);
                    e.Handled = true;
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, ErrorProvider.DescribeError("cmbCustomerList_KeyDown", exc.Message, Constants.LineCode, exc.StackTrace));
            }
        }

        /// <summary>
        /// Clearing dg.PressedKey on mouse down and on lost focus keeps a previously typed key from
        /// carrying over.
        /// </summary>
        private void cmbCustomerList_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            dg.PressedKey = string.Empty;
        }

        private void cmbCustomerList_LostFocus(object sender, RoutedEventArgs e)
        {
            dg.PressedKey = string.Empty;
        }
        /// <summary>
        /// Assumes dg.SelectedItem is an AdminUserInfo and passes its UserID to setCPCUser. A
        /// cleared selection does nothing.
        /// </summary>
        private void cmbCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dg.SelectedItem != null)
            {
                setCPCUser(((AdminUserInfo)dg.SelectedItem).UserID);
                App.ActivityController.Active();
            }
        }
    }
}
