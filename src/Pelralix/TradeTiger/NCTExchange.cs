namespace Pelralix.TradeTiger
{
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.TraderLibrary;
	using Pelralix.TradeTiger.Tools;
	using Pelralix.TradeTiger.TS;
	using Pelralix.TradeTiger.TS.Equity;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows;
	using System.Windows.Threading;

	/// <summary>
	/// Turns trading server reply packets into report lists and raises an event for each report
	/// type. Report lists are public and live as long as the instance, and most are not cleared
	/// after delivery, so listeners receive the same list object each time.
	/// </summary>
	public partial class NCTExchange : TradeExchange
	{
		public List<OrderReportResponse> OrderReportList = new List<OrderReportResponse>();

		public List<OrderDetails> OrderDetailsList = new List<OrderDetails>();

		public List<TradeReportResponse> TradeReportList = new List<TradeReportResponse>();

		public List<NetPositionReport> NetPosReportList = new List<NetPositionReport>();

		public List<TOPositionReport> TOPosReportList = new List<TOPositionReport>();

		public List<ObligationReport> ObligationReportList = new List<ObligationReport>();

		public List<ShareObligationReport> SObligationReportList = new List<ShareObligationReport>();

		public List<DPSRReport> DPSRReportList = new List<DPSRReport>();

		public List<MarginReport> MarginReportList = new List<MarginReport>();

		public List<DPDetail> DPDetailReportList = new List<DPDetail>();

		public List<EMFDetail> EMFDetailReportList = new List<EMFDetail>();

		public List<SRDetail> SRDetailReportList = new List<SRDetail>();

		public List<UnsettledPosition> UnsetPositionReportList = new List<UnsettledPosition>();

		public List<IntradayLimit> IntradayLimitReportList = new List<IntradayLimit>();

		public List<StatusDetail> StatusDetailList = new List<StatusDetail>();

		public List<AdminReportResponse> AdminorderRptList = new List<AdminReportResponse>();

		public List<AdminReportResponse> StockViewPositionRequest = new List<AdminReportResponse>();

		public List<AdminReportResponse> StockViewLimitRequest = new List<AdminReportResponse>();

		public List<AdminReportResponse> StockViewDpsrRequest = new List<AdminReportResponse>();

		public List<AdminPositionReponse> AdminpositionRptList = new List<AdminPositionReponse>();

		public List<AdminDPSRResponse> AdminDPSRRptList = new List<AdminDPSRResponse>();

		public List<AdminLimitStReponse> AdminLimitStRptList = new List<AdminLimitStReponse>();

		public List<AdminReportResponse> StockViewFnoPositionRequest = new List<AdminReportResponse>();

		/// <summary>
		/// Holds the column header row from the most recent admin reply. It is passed to admin
		/// listeners along with the data rows.
		/// </summary>
		public string AdminRptColumn;

		/// <summary>
		/// Counts admin unsettled rows across packets. It is reset only when the admin report is
		/// flagged completed.
		/// </summary>
		private int adminUnsettledRecordCount;

		private OnOrderResponseHandler orderResponseHandler;

		private OnOrderReportDataHandler orderReportHandler;

		private OnOrderDetailHandler orderDetailHandler;

		private OnNetPositionReportHandler netPositionHandler;

		private OnTurnOverHandler turnOverHandler;

		private OnObligationReportHandler obligationReportHandler;

		private OnShareObligationReportHandler shareObligationReportHandler;

		private OnDPSRReportHandler dpsrReportHandler;

		private OnMarginReportHandler marginReportHandler;

		private OnDPDetailHandler dpDetailHandler;

		private OnEMFDetailHandler emfDetailHandler;

		private OnSRDetailHandler srDetailHandler;

		private OnUnsettledPositionHandler unsettledPositionHandler;

		private OnIntradayLimitHandler intradayLimitHandler;

		private OnStatusDetailHandler statusDetailHandler;

		private OnAdminRptDataHandler adminRptHandler;

		private OnAdminRptOrderDetailDataHandler adminRptOrderDetailHandler;

		private OnAdminRptTradeDetailDataHandler adminRptTradeDetailHandler;

		private OnAdminRptFOTradeDetailDataHandler adminRptFOTradeDetailHandler;

		private OnBulkOrderResponseHanlder bulkOrderResponseHandler;

		private OnCCBChangedHandler ccbChangedHandler;

		private OnTradeReportHandler tradeReportHandler;

		/// <summary>
		/// Accessors lock on the instance through Synchronized, so adding and removing handlers
		/// from different threads does not lose subscriptions.
		/// </summary>
		public event OnOrderResponseHandler OnOrderResponse
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.orderResponseHandler = (OnOrderResponseHandler)Delegate.Combine(this.orderResponseHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.orderResponseHandler = (OnOrderResponseHandler)Delegate.Remove(this.orderResponseHandler, value);
			}
		}

		public event OnOrderReportDataHandler OnOrderReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.orderReportHandler = (OnOrderReportDataHandler)Delegate.Combine(this.orderReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.orderReportHandler = (OnOrderReportDataHandler)Delegate.Remove(this.orderReportHandler, value);
			}
		}

		public event OnOrderDetailHandler OnOrderDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.orderDetailHandler = (OnOrderDetailHandler)Delegate.Combine(this.orderDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.orderDetailHandler = (OnOrderDetailHandler)Delegate.Remove(this.orderDetailHandler, value);
			}
		}

		public event OnNetPositionReportHandler OnNetPosition
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.netPositionHandler = (OnNetPositionReportHandler)Delegate.Combine(this.netPositionHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.netPositionHandler = (OnNetPositionReportHandler)Delegate.Remove(this.netPositionHandler, value);
			}
		}

		public event OnTurnOverHandler OnTurnOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.turnOverHandler = (OnTurnOverHandler)Delegate.Combine(this.turnOverHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.turnOverHandler = (OnTurnOverHandler)Delegate.Remove(this.turnOverHandler, value);
			}
		}

		public event OnObligationReportHandler OnObligationReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.obligationReportHandler = (OnObligationReportHandler)Delegate.Combine(this.obligationReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.obligationReportHandler = (OnObligationReportHandler)Delegate.Remove(this.obligationReportHandler, value);
			}
		}

		public event OnShareObligationReportHandler OnShareObligationReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.shareObligationReportHandler = (OnShareObligationReportHandler)Delegate.Combine(this.shareObligationReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.shareObligationReportHandler = (OnShareObligationReportHandler)Delegate.Remove(this.shareObligationReportHandler, value);
			}
		}

		public event OnDPSRReportHandler OnDPSRReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.dpsrReportHandler = (OnDPSRReportHandler)Delegate.Combine(this.dpsrReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.dpsrReportHandler = (OnDPSRReportHandler)Delegate.Remove(this.dpsrReportHandler, value);
			}
		}

		public event OnMarginReportHandler OnMarginReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.marginReportHandler = (OnMarginReportHandler)Delegate.Combine(this.marginReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.marginReportHandler = (OnMarginReportHandler)Delegate.Remove(this.marginReportHandler, value);
			}
		}

		public event OnDPDetailHandler OnDPDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.dpDetailHandler = (OnDPDetailHandler)Delegate.Combine(this.dpDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.dpDetailHandler = (OnDPDetailHandler)Delegate.Remove(this.dpDetailHandler, value);
			}
		}

		public event OnEMFDetailHandler OnEMFDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.emfDetailHandler = (OnEMFDetailHandler)Delegate.Combine(this.emfDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.emfDetailHandler = (OnEMFDetailHandler)Delegate.Remove(this.emfDetailHandler, value);
			}
		}

		public event OnSRDetailHandler OnSRDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.srDetailHandler = (OnSRDetailHandler)Delegate.Combine(this.srDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.srDetailHandler = (OnSRDetailHandler)Delegate.Remove(this.srDetailHandler, value);
			}
		}

		public event OnUnsettledPositionHandler OnUnsettledPosition
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.unsettledPositionHandler = (OnUnsettledPositionHandler)Delegate.Combine(this.unsettledPositionHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.unsettledPositionHandler = (OnUnsettledPositionHandler)Delegate.Remove(this.unsettledPositionHandler, value);
			}
		}

		public event OnIntradayLimitHandler OnIntradayLimit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.intradayLimitHandler = (OnIntradayLimitHandler)Delegate.Combine(this.intradayLimitHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.intradayLimitHandler = (OnIntradayLimitHandler)Delegate.Remove(this.intradayLimitHandler, value);
			}
		}

		public event OnStatusDetailHandler OnStatusDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.statusDetailHandler = (OnStatusDetailHandler)Delegate.Combine(this.statusDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.statusDetailHandler = (OnStatusDetailHandler)Delegate.Remove(this.statusDetailHandler, value);
			}
		}

		public event OnAdminRptDataHandler OnAdminRpt
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.adminRptHandler = (OnAdminRptDataHandler)Delegate.Combine(this.adminRptHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.adminRptHandler = (OnAdminRptDataHandler)Delegate.Remove(this.adminRptHandler, value);
			}
		}

		public event OnAdminRptOrderDetailDataHandler OnAdminRptOrderDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.adminRptOrderDetailHandler = (OnAdminRptOrderDetailDataHandler)Delegate.Combine(this.adminRptOrderDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.adminRptOrderDetailHandler = (OnAdminRptOrderDetailDataHandler)Delegate.Remove(this.adminRptOrderDetailHandler, value);
			}
		}

		public event OnAdminRptTradeDetailDataHandler OnAdminRptTradeDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.adminRptTradeDetailHandler = (OnAdminRptTradeDetailDataHandler)Delegate.Combine(this.adminRptTradeDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.adminRptTradeDetailHandler = (OnAdminRptTradeDetailDataHandler)Delegate.Remove(this.adminRptTradeDetailHandler, value);
			}
		}

		public event OnAdminRptFOTradeDetailDataHandler OnAdminRptFOTradeDetail
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.adminRptFOTradeDetailHandler = (OnAdminRptFOTradeDetailDataHandler)Delegate.Combine(this.adminRptFOTradeDetailHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.adminRptFOTradeDetailHandler = (OnAdminRptFOTradeDetailDataHandler)Delegate.Remove(this.adminRptFOTradeDetailHandler, value);
			}
		}

		public event OnBulkOrderResponseHanlder OnBulkOrderReponse
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.bulkOrderResponseHandler = (OnBulkOrderResponseHanlder)Delegate.Combine(this.bulkOrderResponseHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.bulkOrderResponseHandler = (OnBulkOrderResponseHanlder)Delegate.Remove(this.bulkOrderResponseHandler, value);
			}
		}

		public event OnCCBChangedHandler OnCCBChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ccbChangedHandler = (OnCCBChangedHandler)Delegate.Combine(this.ccbChangedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ccbChangedHandler = (OnCCBChangedHandler)Delegate.Remove(this.ccbChangedHandler, value);
			}
		}

		public event OnTradeReportHandler OnTradeReport
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.tradeReportHandler = (OnTradeReportHandler)Delegate.Combine(this.tradeReportHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.tradeReportHandler = (OnTradeReportHandler)Delegate.Remove(this.tradeReportHandler, value);
			}
		}

		public override void ParseData(OrderReportHeader header, string[] data)
		{
			try
			{
				// TotalRecord is the count the whole report should reach, used as the delivery
				// threshold below. RecordCount is parsed here but not read again in the main path.
				int num = Convert.ToInt32(header.TotalRecord);
				int num1 = Convert.ToInt32(header.RecordCount);
				// The first nine fields are header fields, so the body is everything from index 9
				// onward, joined back together with the '|' its records' fields are split on
				// (AdminReportResponse, OrderResponse). A reply with nine or fewer fields makes
				// Join throw, and the outer catch logs it.
				string linnerPacket = string.Join("|", data, 9, data.Length - 9);
				// Server error markers may appear anywhere in the body. On a match, the pending
				// request is released through ClearRequest so a later reply with a new id is not
				// rejected.
				if (linnerPacket.Contains("E2:INVALID_REQUEST_FORMAT"))
				{
					GeneralEvents.Instance.AddLog("E2:INVALID_REQUEST_FORMAT", LogType.ApplicationLogTypes.Error);
					this.ClearRequest(header.RequestNumber);
					return;
				}
				else if (linnerPacket.Contains("E2:NOT_AUTHENTICATED"))
				{
					GeneralEvents.Instance.AddLog("E2:NOT_AUTHENTICATED", LogType.ApplicationLogTypes.Error);
					this.ClearRequest(header.RequestNumber);
					return;
				}
				else
				{
					string[] strArrays = linnerPacket.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
					// Enum.Parse throws on a reply code that is not a TradeRequestTranCode member.
					// The outer catch only logs it, so unknown codes are ignored.
					switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.ReplyCode))
					{
						case Constants.TradeRequestTranCode.OrderReport:
						{
							// Only the reply to the most recent cash request is taken. Replies for
							// any other id are dropped before any record is parsed.
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays1 = strArrays;
							for (int i = 0; i < (int)strArrays1.Length; i++)
							{
								string str = strArrays1[i];
								try
								{
									OrderReportResponse orderReportResponseCash = new OrderReportResponse(str);
									// A record whose status flag is false marks the end of the
									// report. Its text is logged and the pending id is cleared,
									// and any records already collected stay in the list without a
									// handler call.
									if (orderReportResponseCash.IsOrderReportStatus)
									{
										this.OrderReportList.Add(orderReportResponseCash);
									}
									else
									{
										this.RaiseOnLogger(orderReportResponseCash.ReportFlow);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception)
								{
									GeneralEvents.Instance.AddErrorLog("Order Report Handling: ", exception);
								}
							}
							// Records build up across packets until at least TotalRecord have
							// arrived, then listeners get the whole list. The list itself is never
							// cleared here, so a repeated request adds onto earlier rows unless
							// the list is cleared elsewhere.
							if (this.OrderReportList.Count >= num)
							{
								if (this.orderReportHandler != null)
								{
									this.orderReportHandler(this.OrderReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.OrderDetail:
						case Constants.TradeRequestTranCode.CFODetail:
						{
							string[] strArrays2 = strArrays;
							for (int j = 0; j < (int)strArrays2.Length; j++)
							{
								string str1 = strArrays2[j];
								try
								{
									OrderDetails orderDetailsCash = new OrderDetails(str1);
									if (orderDetailsCash.IsOrderDetailStatus)
									{
										this.OrderDetailsList.Add(orderDetailsCash);
									}
									else
									{
										this.RaiseOnLogger(orderDetailsCash.ReportFlow);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception1)
								{
									GeneralEvents.Instance.AddErrorLog("Order Detail Handling: ", exception1);
								}
							}
							if (this.OrderDetailsList.Count >= num)
							{
								// The admin flag sends exactly one completed detail list to the
								// admin handler and is then reset, so the next completed list goes
								// to the normal order detail listeners.
								if (!ReportData.isAdminRptOrderDetail)
								{
									if (this.orderDetailHandler != null)
									{
										this.orderDetailHandler(header.RequestNumber, this.OrderDetailsList);
									}
								}
								else
								{
									ReportData.isAdminRptOrderDetail = false;
									if (this.adminRptOrderDetailHandler != null)
									{
										this.adminRptOrderDetailHandler(header.RequestNumber, this.OrderDetailsList);
									}
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.TradeReport:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays3 = strArrays;
							for (int k = 0; k < (int)strArrays3.Length; k++)
							{
								string str2 = strArrays3[k];
								try
								{
									TradeReportResponse tradeReportResponseCash = new TradeReportResponse(str2);
									if (tradeReportResponseCash.IsParsed)
									{
										this.TradeReportList.Add(tradeReportResponseCash);
									}
									else
									{
										this.RaiseOnLogger(str2);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception2)
								{
									GeneralEvents.Instance.AddErrorLog("Trade Report Handling: ", exception2);
								}
							}
							if (this.TradeReportList.Count >= num)
							{
								if (this.tradeReportHandler != null)
								{
									this.tradeReportHandler(header.RequestNumber, this.TradeReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.NetPositionReport:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays4 = strArrays;
							for (int l = 0; l < (int)strArrays4.Length; l++)
							{
								string str3 = strArrays4[l];
								try
								{
									NetPositionReport netPosResponseCash = new NetPositionReport(str3);
									if (netPosResponseCash.IsNetPosDetailStatus)
									{
										this.NetPosReportList.Add(netPosResponseCash);
									}
									else
									{
										this.RaiseOnLogger(netPosResponseCash.ReportFlow);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception3)
								{
									GeneralEvents.Instance.AddErrorLog("Net Position Report Handling: ", exception3);
								}
							}
							if (this.NetPosReportList.Count >= num)
							{
								if (this.netPositionHandler != null)
								{
									this.netPositionHandler(this.NetPosReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.TurnOver:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays5 = strArrays;
							for (int m = 0; m < (int)strArrays5.Length; m++)
							{
								string str4 = strArrays5[m];
								try
								{
									TOPositionReport tOPositionReportCash = new TOPositionReport(str4);
									if (tOPositionReportCash.IsTPDetailStatus)
									{
										this.TOPosReportList.Add(tOPositionReportCash);
									}
									else
									{
										this.RaiseOnLogger(tOPositionReportCash.ReportFlow);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception4)
								{
									GeneralEvents.Instance.AddErrorLog("T.O. Position Handling: ", exception4);
								}
							}
							if (this.TOPosReportList.Count >= num)
							{
								if (this.turnOverHandler != null)
								{
									this.turnOverHandler(this.TOPosReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.ObligationReport:
						{
							// In the new report mode a request is expected only if it is
							// registered as a click user trade. Otherwise it must equal the last
							// cash request id.
							if (!this.IsExpectedRequest(header.RequestNumber))
							{
								GeneralEvents.Instance.LogInfo(string.Concat("Unknown ObligationReport packet arrived, TranCode :", header.ReplyCode, "RequestId :", header.RequestNumber));
							}
							else
							{
								string[] strArrays6 = strArrays;
								for (int n = 0; n < (int)strArrays6.Length; n++)
								{
									string str5 = strArrays6[n];
									try
									{
										ObligationReport obligationsCash = new ObligationReport(str5);
										if (obligationsCash.IsDetailStatus)
										{
											this.ObligationReportList.Add(obligationsCash);
										}
										else
										{
											this.RaiseOnLogger(obligationsCash.ReportFlow);
											// The obligations view is refreshed both at the
											// end-of-report marker and when the full count
											// arrives. The last cash request id is not cleared on
											// this path.
											ReportsWindow.ChangeStockFocus(ReportsName.Obligations);
											GeneralEvents.Instance.LogInfo(string.Concat("ObligationReport - END Of Report. TranCode :", header.ReplyCode, "RequestId :", header.RequestNumber));
											return;
										}
									}
									catch (Exception exception5)
									{
										GeneralEvents.Instance.LogInfo(string.Concat("ObligationReport - END Of Report. TranCode :", header.ReplyCode, "RequestId :", header.RequestNumber));
									}
								}
								if (this.ObligationReportList.Count >= num)
								{
									GeneralEvents.Instance.LogInfo(string.Concat("ObligationReport - END Of Report. TranCode :", header.ReplyCode, "RequestId :", header.RequestNumber));
									if (this.obligationReportHandler != null)
									{
										this.obligationReportHandler(this.ObligationReportList);
									}
									ReportsWindow.ChangeStockFocus(ReportsName.Obligations);
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.ShareObligationReport:
						{
							if (!this.IsExpectedRequest(header.RequestNumber))
							{
								break;
							}
							string[] strArrays7 = strArrays;
							for (int o = 0; o < (int)strArrays7.Length; o++)
							{
								string str6 = strArrays7[o];
								try
								{
									ShareObligationReport shareObligationReportCash = new ShareObligationReport(str6);
									if (shareObligationReportCash.IsShareObligationReportStatus)
									{
										this.SObligationReportList.Add(shareObligationReportCash);
									}
									else
									{
										this.RaiseOnLogger(shareObligationReportCash.ReportFlow);
										ReportsWindow.ChangeStockFocus(ReportsName.ShareObligations);
										return;
									}
								}
								catch (Exception exception6)
								{
									GeneralEvents.Instance.AddErrorLog("ShareObligation Report Handling: ", exception6);
								}
							}
							if (this.SObligationReportList.Count >= num)
							{
								if (this.shareObligationReportHandler != null)
								{
									this.shareObligationReportHandler(this.SObligationReportList);
								}
								ReportsWindow.ChangeStockFocus(ReportsName.ShareObligations);
								// The completed list is also published as the collateral list. The
								// same list instance is shared, so later additions here show up
								// there too.
								Constants.CollateralList = this.SObligationReportList;
							}
							break;
						}
						case Constants.TradeRequestTranCode.DPSRResponse:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays8 = strArrays;
							for (int p = 0; p < (int)strArrays8.Length; p++)
							{
								string str7 = strArrays8[p];
								try
								{
									DPSRReport dPSRReportCash = new DPSRReport(str7);
									if (dPSRReportCash.IsParsed)
									{
										this.DPSRReportList.Add(dPSRReportCash);
									}
									else
									{
										this.RaiseOnLogger(str7);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception7)
								{
									GeneralEvents.Instance.AddErrorLog("DPSR Report Handling: ", exception7);
								}
							}
							if (this.DPSRReportList.Count >= num)
							{
								if (this.dpsrReportHandler != null)
								{
									this.dpsrReportHandler(this.DPSRReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.DPDetail:
						{
							// DP detail replies whose request number contains the EMF marker are
							// parsed as EMF detail and fill a separate list and handler.
							if (!header.RequestNumber.Contains("0.EMFDetail"))
							{
								if (!this.IsExpectedRequest(header.RequestNumber))
								{
									return;
								}
								string[] strArrays9 = strArrays;
								for (int q = 0; q < (int)strArrays9.Length; q++)
								{
									string str8 = strArrays9[q];
									try
									{
										DPDetail dPDetailReportCash = new DPDetail(str8);
										if (dPDetailReportCash.IsParsed)
										{
											this.DPDetailReportList.Add(dPDetailReportCash);
										}
										else
										{
											this.RaiseOnLogger(str8);
											ReportsWindow.ChangeStockFocus(ReportsName.DP);
											return;
										}
									}
									catch (Exception exception8)
									{
										GeneralEvents.Instance.AddErrorLog("DPSR Report Handling: ", exception8);
									}
								}
								if (this.DPDetailReportList.Count >= num)
								{
									if (this.dpDetailHandler != null)
									{
										this.dpDetailHandler(this.DPDetailReportList);
									}
									ReportsWindow.ChangeStockFocus(ReportsName.DP);
									// The completed DP list is published as the shared DP balance,
									// by reference and not as a copy.
									Constants.DPBalance = this.DPDetailReportList;
								}
							}
							else
							{
								if (!this.IsExpectedRequest(header.RequestNumber))
								{
									return;
								}
								string[] strArrays10 = strArrays;
								for (int r = 0; r < (int)strArrays10.Length; r++)
								{
									string str9 = strArrays10[r];
									try
									{
										EMFDetail eMFDetailReportCash = new EMFDetail(str9);
										if (eMFDetailReportCash.IsParsed)
										{
											this.EMFDetailReportList.Add(eMFDetailReportCash);
										}
										else
										{
											this.RaiseOnLogger(str9);
											ReportsWindow.ChangeStockFocus(ReportsName.EMF);
											return;
										}
									}
									catch (Exception exception9)
									{
										GeneralEvents.Instance.AddErrorLog("EMF Report Handling: ", exception9);
									}
								}
								if (this.EMFDetailReportList.Count >= num)
								{
									if (this.emfDetailHandler != null)
									{
										this.emfDetailHandler(this.EMFDetailReportList);
									}
									ReportsWindow.ChangeStockFocus(ReportsName.EMF);
									Constants.EMFBalance = this.EMFDetailReportList;
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.SRResponse:
						{
							if (!this.IsExpectedRequest(header.RequestNumber))
							{
								return;
							}
							// A request number containing '$' splits into more than one part. That
							// is what makes the collateral limit view refresh alongside the slump
							// view.
							string[] str10 = header.RequestNumber.Split(new char[] { '$' });
							string[] strArrays11 = strArrays;
							for (int s = 0; s < (int)strArrays11.Length; s++)
							{
								string str11 = strArrays11[s];
								try
								{
									SRDetail sRDetailCash = new SRDetail(str11);
									if (sRDetailCash.IsSRReportStatus)
									{
										this.SRDetailReportList.Add(sRDetailCash);
									}
									else
									{
										this.RaiseOnLogger(sRDetailCash.ReportFlow);
										ReportsWindow.ChangeStockFocus(ReportsName.Slump);
										if (1 < (int)str10.Length)
										{
											ReportsWindow.ChangeStockFocus(ReportsName.CollateralLimit);
										}
										return;
									}
								}
								catch (Exception exception10)
								{
									GeneralEvents.Instance.AddErrorLog("SR Report Handling: ", exception10);
								}
							}
							if (this.SRDetailReportList.Count >= num)
							{
								if (this.srDetailHandler != null)
								{
									this.srDetailHandler(this.SRDetailReportList);
								}
								ReportsWindow.ChangeStockFocus(ReportsName.Slump);
								if (1 < (int)str10.Length)
								{
									ReportsWindow.ChangeStockFocus(ReportsName.CollateralLimit);
								}
								// The completed SR list is shared as the scheme list by reference.
								Constants.SchemeList = this.SRDetailReportList;
							}
							break;
						}
						case Constants.TradeRequestTranCode.MarginResponse:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays12 = strArrays;
							for (int t = 0; t < (int)strArrays12.Length; t++)
							{
								string str12 = strArrays12[t];
								try
								{
									MarginReport marginReportCash = new MarginReport(str12);
									if (marginReportCash.IsParsed)
									{
										this.MarginReportList.Add(marginReportCash);
									}
									else
									{
										this.RaiseOnLogger(str12);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception11)
								{
									GeneralEvents.Instance.AddErrorLog("Margin Report Handling: ", exception11);
								}
							}
							if (this.MarginReportList.Count >= num)
							{
								if (this.marginReportHandler != null)
								{
									this.marginReportHandler(this.MarginReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.UnSettledPositionResponse:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays13 = strArrays;
							for (int u = 0; u < (int)strArrays13.Length; u++)
							{
								string str13 = strArrays13[u];
								try
								{
									UnsettledPosition unsettledPositionCash = new UnsettledPosition(str13);
									if (unsettledPositionCash.IsParsed)
									{
										this.UnsetPositionReportList.Add(unsettledPositionCash);
									}
									else
									{
										this.RaiseOnLogger(str13);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception12)
								{
									GeneralEvents.Instance.AddErrorLog("UnSettled Position Report Handling: ", exception12);
								}
							}
							if (this.UnsetPositionReportList.Count >= num)
							{
								if (this.unsettledPositionHandler != null)
								{
									this.unsettledPositionHandler(this.UnsetPositionReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.IntradayLimtResponse:
						{
							if (!string.Equals(header.RequestNumber, ReportData.LastCashRequestID))
							{
								return;
							}
							string[] strArrays14 = strArrays;
							for (int v = 0; v < (int)strArrays14.Length; v++)
							{
								string str14 = strArrays14[v];
								try
								{
									IntradayLimit intradayLimitCash = new IntradayLimit(str14);
									if (intradayLimitCash.IsParsed)
									{
										this.IntradayLimitReportList.Add(intradayLimitCash);
									}
									else
									{
										this.RaiseOnLogger(str14);
										ReportData.LastCashRequestID = string.Empty;
										return;
									}
								}
								catch (Exception exception13)
								{
									GeneralEvents.Instance.AddErrorLog("Int'l Limit Report Handling: ", exception13);
								}
							}
							if (this.IntradayLimitReportList.Count >= num)
							{
								if (this.intradayLimitHandler != null)
								{
									this.intradayLimitHandler(this.IntradayLimitReportList);
								}
								ReportData.LastCashRequestID = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.StatoffReport:
						{
							if (!this.IsExpectedRequest(header.RequestNumber))
							{
								return;
							}
							string[] strArrays15 = strArrays;
							for (int w = 0; w < (int)strArrays15.Length; w++)
							{
								string str15 = strArrays15[w];
								try
								{
									StatusDetail statusDetailCash = new StatusDetail(str15);
									if (statusDetailCash.IsSDStatus)
									{
										// A status value of "01" is logged as a success and any
										// other value as an error with its reason text. Either way
										// the same view is refreshed.
										if (!string.Equals(statusDetailCash.Status, "01"))
										{
											GeneralEvents.Instance.AddLog(string.Concat("Reason Status", statusDetailCash.StatusFlow), LogType.ApplicationLogTypes.Error);
											ReportsWindow.ChangeStockFocus(ReportsName.Title);
										}
										else
										{
											GeneralEvents.Instance.AddLog("Status Down", LogType.ApplicationLogTypes.Success);
											ReportsWindow.ChangeStockFocus(ReportsName.Title);
										}
									}
								}
								catch (Exception exception14)
								{
									GeneralEvents.Instance.AddErrorLog("Status Report Handling: ", exception14);
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.StatonReport:
						{
							if (!this.IsExpectedRequest(header.RequestNumber))
							{
								return;
							}
							string[] strArrays16 = strArrays;
							for (int x = 0; x < (int)strArrays16.Length; x++)
							{
								string str16 = strArrays16[x];
								try
								{
									StatusDetail statusDetailCash1 = new StatusDetail(str16);
									if (statusDetailCash1.IsSDStatus)
									{
										if (!string.Equals(statusDetailCash1.Status, "01"))
										{
											GeneralEvents.Instance.AddLog(string.Concat("Reason Status", statusDetailCash1.StatusFlow), LogType.ApplicationLogTypes.Error);
											ReportsWindow.ChangeStockFocus(ReportsName.StatusOn);
										}
										else
										{
											GeneralEvents.Instance.AddLog("Status Up", LogType.ApplicationLogTypes.Success);
											ReportsWindow.ChangeStockFocus(ReportsName.StatusOn);
										}
									}
								}
								catch (Exception exception15)
								{
									GeneralEvents.Instance.AddErrorLog("Status Report Handling: ", exception15);
								}
							}
							// Returns instead of breaking, which has the same effect because
							// nothing follows the switch.
							return;
						}
						case Constants.TradeRequestTranCode.AttemptLoginStatus:
						{
							// Login is logged as successful only when the first body field,
							// trimmed, equals "C10". Any other value is logged as a failed attempt
							// along with that field.
							if (!string.Equals(data[9].Trim(), "C10"))
							{
								this.AddLoggerData(string.Concat("Failed Login Attempt! Username: ", UserInfo.LoginID, "", data[9]), LogType.ApplicationLogTypes.Error);
							}
							else
							{
								this.AddLoggerData("User logged-in successfully.", LogType.ApplicationLogTypes.Success);
							}
							return;
						}
						case Constants.TradeRequestTranCode.NewOrder:
						case Constants.TradeRequestTranCode.ModifyOrder:
						case Constants.TradeRequestTranCode.CancelOrder:
						case Constants.TradeRequestTranCode.StopLossTrigger:
						{
							string[] strArrays17 = strArrays;
							for (int y = 0; y < (int)strArrays17.Length; y++)
							{
								string str17 = strArrays17[y];
								try
								{
									OrderResponse orderResponse = new OrderResponse(str17);
									if (orderResponse.IsOrderResponseStatus)
									{
										// The new order control path restarts order processing
										// from the raw packet. With a normal user and the NSE
										// market closed, it also refreshes the order book. The
										// other path hands the packet to ProcessOrder.
										if (Constants.IsNewOrderControl)
										{
											// The whole packet is passed, not the single record,
											// so a reply carrying several records reprocesses the
											// packet once for each accepted record.
											StartFromBegining(TradeTigerClient.Reference, data);
											if (UserInfo.UserType == Constants.UserType.NORMAL && MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Closed)
											{
												ReportsWindow.ChangeStockFocus(ReportsName.OrderBook, new string[] { Constants.OnlyOneTrailingData() });
											}
										}
										else
										{
											ProcessOrder(data);
										}
										// A bulk request id also sends each accepted order
										// response to the bulk listeners as a one-item list.
										if (this.bulkOrderResponseHandler != null && OrderResponse.IsBulkRequest(header.RequestNumber))
										{
											List<OrderResponse> orderResponses = new List<OrderResponse>();
											orderResponses.Add(orderResponse);
											this.bulkOrderResponseHandler(orderResponses, header.RequestNumber);
										}
									}
								}
								catch (Exception exception16)
								{
									GeneralEvents.Instance.AddErrorLog("Order Response:", exception16);
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.BulkOrderRequest:
						{
							List<OrderResponse> orderResponses1 = new List<OrderResponse>();
							string[] strArrays18 = strArrays;
							for (int z = 0; z < (int)strArrays18.Length; z++)
							{
								string str18 = strArrays18[z];
								// Only records carrying the bulk success marker are expanded.
								// Their '^'-separated parts are parsed one by one, and empty parts
								// are skipped.
								if (str18.Contains("N4:SUCCESS_POST_BULK:"))
								{
									string[] strArrays19 = str18.Split(new char[] { '^' });
									for (int aa = 0; aa < (int)strArrays19.Length; aa++)
									{
										string str19 = strArrays19[aa];
										if (!string.Equals(str19, ""))
										{
											OrderResponse orderResponse1 = new OrderResponse(str19);
											if (orderResponse1.IsOrderResponseStatus)
											{
												orderResponses1.Add(orderResponse1);
											}
										}
									}
								}
							}
							// Bulk processing starts only once the parsed response count reaches
							// the header total. A count of zero still clears the last cash request
							// id, but starts no bulk run.
							if (orderResponses1.Count >= num)
							{
								if (this.bulkOrderResponseHandler != null)
								{
									this.bulkOrderResponseHandler(orderResponses1, header.RequestNumber);
								}
								ReportData.LastCashRequestID = string.Empty;
								if (orderResponses1.Count > 0)
								{
									if (Constants.IsNewOrderControl)
									{
										StartFromBeginingBulk(orderResponses1, header.RequestNumber);
									}
									else
									{
										LetsStartBulk(orderResponses1, header.RequestNumber);
									}
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_ORDER_BOOK:
						case Constants.TradeRequestTranCode.ADMIN_TRADE_BOOK:
						case Constants.TradeRequestTranCode.STOCK_VIEW_POSITION:
						case Constants.TradeRequestTranCode.STOCK_VIEW_LIMIT:
						case Constants.TradeRequestTranCode.ADMIN_LIMIT_STATEMENT:
						case Constants.TradeRequestTranCode.STOCK_VIEW_DPSR:
						case Constants.TradeRequestTranCode.ADMIN_DPSR:
						case Constants.TradeRequestTranCode.STOCK_VIEW_FNO_POSITION:
						case Constants.TradeRequestTranCode.ADMIN_POSITION:
						case Constants.TradeRequestTranCode.ADMIN_FNO_POSITION:
						case Constants.TradeRequestTranCode.ADMIN_NET_POSITION:
						{
							// Stock view requests are matched by a marker in the request number.
							// They never reach the admin window handling below.
							if (header.RequestNumber.Contains("StockView_1"))
							{
								Constants.TradeRequestTranCode tradeRequestTranCode = (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.ReplyCode);
								switch (tradeRequestTranCode)
								{
									case Constants.TradeRequestTranCode.STOCK_VIEW_POSITION:
									{
										int num3 = Convert.ToInt32(header.TotalRecord);
										int num4 = Convert.ToInt32(header.RecordCount);
										// Zero in either header count skips the packet. When
										// complete, listeners receive a copy made by ToList, so
										// clearing the buffer afterward does not empty the list
										// they hold.
										if (num3 > 0 && num4 > 0)
										{
											foreach (string str22 in strArrays)
											{
												AdminReportResponse adminReportResponse1 = new AdminReportResponse(str22);
												if (adminReportResponse1.IsParsed)
												{
													this.StockViewPositionRequest.Add(adminReportResponse1);
												}
											}
											if (this.StockViewPositionRequest.Count >= num3)
											{
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.StockViewPositionRequest.ToList<AdminReportResponse>(), header);
												}
												this.StockViewPositionRequest.Clear();
											}
										}
										break;
									}
									case Constants.TradeRequestTranCode.STOCK_VIEW_LIMIT:
									{
										int num5 = Convert.ToInt32(header.TotalRecord);
										int num6 = Convert.ToInt32(header.RecordCount);
										if (num5 > 0 && num6 > 0)
										{
											foreach (string str21 in strArrays)
											{
												AdminReportResponse adminReportResponse = new AdminReportResponse(str21);
												if (adminReportResponse.IsParsed)
												{
													this.StockViewLimitRequest.Add(adminReportResponse);
												}
											}
											if (this.StockViewLimitRequest.Count >= num5)
											{
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.StockViewLimitRequest.ToList<AdminReportResponse>(), header);
												}
												this.StockViewLimitRequest.Clear();
											}
										}
										break;
									}
									case Constants.TradeRequestTranCode.STOCK_VIEW_DPSR:
									{
										int num7 = Convert.ToInt32(header.TotalRecord);
										int num8 = Convert.ToInt32(header.RecordCount);
										if (num7 > 0 && num8 > 0)
										{
											foreach (string str23 in strArrays)
											{
												AdminReportResponse adminReportResponse2 = new AdminReportResponse(str23);
												if (adminReportResponse2.IsParsed)
												{
													this.StockViewDpsrRequest.Add(adminReportResponse2);
												}
											}
											if (this.StockViewDpsrRequest.Count >= num7)
											{
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.StockViewDpsrRequest.ToList<AdminReportResponse>(), header);
												}
												this.StockViewDpsrRequest.Clear();
											}
										}
										break;
									}
									case Constants.TradeRequestTranCode.STOCK_VIEW_FNO_POSITION:
									{
										int num9 = Convert.ToInt32(header.TotalRecord);
										int num10 = Convert.ToInt32(header.RecordCount);
										if (num9 > 0 && num10 > 0)
										{
											foreach (string str24 in strArrays)
											{
												AdminReportResponse adminReportResponse3 = new AdminReportResponse(str24);
												if (adminReportResponse3.IsParsed)
												{
													this.StockViewFnoPositionRequest.Add(adminReportResponse3);
												}
											}
											if (this.StockViewFnoPositionRequest.Count >= num9)
											{
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.StockViewFnoPositionRequest.ToList<AdminReportResponse>(), header);
												}
												this.StockViewFnoPositionRequest.Clear();
											}
										}
										break;
									}
								}
								return;
							}
							// While the voice logger is active, admin packets are sent to voice
							// logger parsing, and the admin report window is not updated.
							if (TradeTigerClient.Reference.IsVoiceLoggerClick)
							{
								try
								{
									ReportsWindow.ParseAdminReports(Threading.AdminRept(), null, TradeTigerClient.Reference.VLSelectedXchange, string.Empty);
									Threading.AdminRept().oWriteVoiceLoggerData.RepEnqueueVoice(data);
								}
								catch (Exception exception17)
								{
									GeneralEvents.Instance.AddErrorLog(exception17);
								}
								break;
							}
							if (TradeTigerClient.Reference.AdminReportWindow != null)
							{
								// A reply carrying the previous request id only marks report
								// handling as stopped, and its rows are discarded.
								if (string.Equals(TradeTigerClient.Reference.AdminReportWindow.PreviousRequestedID, header.RequestNumber))
								{
									TradeTigerClient.Reference.AdminReportWindow.ReportHandlingProcessStart = false;
								}
								else
								{
									if (!string.Equals(TradeTigerClient.Reference.AdminReportWindow.ReportRequestID, header.RequestNumber))
									{
										return;
									}
									string[] strArrays21 = strArrays;
									for (int ac = 0; ac < (int)strArrays21.Length; ac++)
									{
										string str25 = strArrays21[ac];
										try
										{
											// The first row after a request is taken as the column
											// header, when the flag is set, instead of a data row.
											if (ReportData.isAdminRptColumn)
											{
												ReportData.isAdminRptColumn = false;
												this.AdminRptColumn = str25;
											}
											else
											{
												AdminReportResponse adminReportResponse4 = new AdminReportResponse(str25);
												if (adminReportResponse4.IsParsed)
												{
													this.AdminorderRptList.Add(adminReportResponse4);
												}
											}
										}
										catch (Exception exception19)
										{
											GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Report Handling: ", ExceptionUtility.Print(exception19), " : ", exception19.GetBaseException()));
										}
									}
									// The handler is called on every packet with the list so far.
									// In this case the list and the column are not cleared here,
									// so later packets append to what listeners already got.
									if (this.adminRptHandler != null)
									{
										this.adminRptHandler(this.AdminRptColumn, this.AdminorderRptList, header);
									}
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_FNO_ORDER_BOOK:
						case Constants.TradeRequestTranCode.ADMIN_FNO_TRADE_BOOK:
						{
							if (TradeTigerClient.Reference.AdminReportWindow != null)
							{
								if (string.Equals(TradeTigerClient.Reference.AdminReportWindow.PreviousRequestedID, header.RequestNumber))
								{
									TradeTigerClient.Reference.AdminReportWindow.ReportHandlingProcessStart = false;
								}
								else
								{
									if (!string.Equals(TradeTigerClient.Reference.AdminReportWindow.ReportRequestID, header.RequestNumber))
									{
										return;
									}
									string[] strArrays22 = strArrays;
									for (int ad = 0; ad < (int)strArrays22.Length; ad++)
									{
										string str26 = strArrays22[ad];
										try
										{
											if (ReportData.isAdminRptColumn)
											{
												ReportData.isAdminRptColumn = false;
												this.AdminRptColumn = str26;
											}
											else
											{
												AdminReportResponse adminReportResponse5 = new AdminReportResponse(str26);
												if (adminReportResponse5.IsParsed)
												{
													this.AdminorderRptList.Add(adminReportResponse5);
												}
											}
										}
										catch (Exception exception21)
										{
											GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Report Handling: ", ExceptionUtility.Print(exception21), " : ", exception21.GetBaseException()));
										}
									}
									if (this.adminRptHandler != null)
									{
										this.adminRptHandler(this.AdminRptColumn, this.AdminorderRptList, header);
									}
									// Unlike the case above, column and rows are reset after each
									// packet, so every packet is handed over on its own.
									this.AdminRptColumn = string.Empty;
									this.AdminorderRptList.Clear();
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.NCT_TRADE_DETAIL:
						case Constants.TradeRequestTranCode.BSE_TRADE_DETAIL:
						{
							if (TradeTigerClient.Reference.AdminReportWindow == null || !string.Equals(TradeTigerClient.Reference.AdminReportWindow.ReportRequestID, header.RequestNumber))
							{
								return;
							}
							string[] strArrays23 = strArrays;
							for (int ae = 0; ae < (int)strArrays23.Length; ae++)
							{
								string str27 = strArrays23[ae];
								try
								{
									if (ReportData.isAdminRptTradeDetail)
									{
										ReportData.isAdminRptTradeDetail = false;
										this.AdminRptColumn = str27;
										continue;
									}
									AdminReportResponse adminReportResponse6 = new AdminReportResponse(str27);
									if (adminReportResponse6.IsParsed)
									{
										this.AdminorderRptList.Add(adminReportResponse6);
									}
								}
								catch (Exception exception23)
								{
									GeneralEvents.Instance.AddErrorLog("Admin Report Handling: ", exception23);
								}
							}
							// The threshold is one below the header total, and a row taken as the
							// column header is never added to the list. So with a total of 5, four
							// data rows are enough to fire the handler. If the list is still empty
							// at that point, the error is logged and the handler is not called.
							if (this.AdminorderRptList.Count >= num - 1)
							{
								if (this.AdminorderRptList.Count < 1)
								{
									GeneralEvents.Instance.AddLog("E2:INVALID_REQUEST_FORMAT", LogType.ApplicationLogTypes.Error);
									return;
								}
								if (this.adminRptTradeDetailHandler != null)
								{
									this.adminRptTradeDetailHandler(this.AdminRptColumn, this.AdminorderRptList, (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.ReplyCode));
								}
								this.AdminRptColumn = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_MCX_TRADE_BOOK:
						case Constants.TradeRequestTranCode.ADMIN_BSE_TRADE_BOOK:
						case Constants.TradeRequestTranCode.ADMIN_NCT_TRADE_BOOK:
						{
							if (TradeTigerClient.Reference.AdminReportWindow == null || !string.Equals(TradeTigerClient.Reference.AdminReportWindow.ReportRequestID, header.RequestNumber))
							{
								return;
							}
							string[] strArrays25 = strArrays;
							for (int ag = 0; ag < (int)strArrays25.Length; ag++)
							{
								string str29 = strArrays25[ag];
								try
								{
									if (ReportData.isAdminRptTradeDetail)
									{
										ReportData.isAdminRptTradeDetail = false;
										this.AdminRptColumn = str29;
										continue;
									}
									AdminReportResponse adminReportResponse8 = new AdminReportResponse(str29);
									if (adminReportResponse8.IsParsed)
									{
										this.AdminorderRptList.Add(adminReportResponse8);
									}
								}
								catch (Exception exception28)
								{
									GeneralEvents.Instance.AddErrorLog(exception28);
								}
							}
							// Same one-below-total threshold as the trade detail case, except that
							// an empty list is logged and the FO trade detail handler still runs.
							if (this.AdminorderRptList.Count >= num - 1)
							{
								if (this.AdminorderRptList.Count < 1)
								{
									GeneralEvents.Instance.AddLog("E2:INVALID_REQUEST_FORMAT", LogType.ApplicationLogTypes.Error);
								}
								if (this.adminRptFOTradeDetailHandler != null)
								{
									this.adminRptFOTradeDetailHandler(this.AdminRptColumn, this.AdminorderRptList, (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.ReplyCode));
								}
								this.AdminRptColumn = string.Empty;
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_COMMON_ORDER_BOOK:
						{
							AdminTeamInfo.AdminReportRequestTimeCount(this, data);
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_UNSETTLED_POSITION:
						{
							if (ReportData.isAdminRptUnsettledPos)
							{
								if (TradeTigerClient.Reference.AdminReportWindow != null)
								{
									if (string.Equals(TradeTigerClient.Reference.AdminReportWindow.PreviousRequestedID, header.RequestNumber))
									{
										TradeTigerClient.Reference.AdminReportWindow.ReportHandlingProcessStart = false;
									}
									else
									{
										if (!string.Equals(TradeTigerClient.Reference.AdminReportWindow.ReportRequestID, header.RequestNumber))
										{
											return;
										}
										string[] strArrays26 = strArrays;
										for (int ah = 0; ah < (int)strArrays26.Length; ah++)
										{
											string str30 = strArrays26[ah];
											try
											{
												if (ReportData.isAdminRptColumn)
												{
													ReportData.isAdminRptColumn = false;
													this.AdminRptColumn = str30;
												}
												else
												{
													AdminReportResponse adminReportResponse9 = new AdminReportResponse(str30);
													if (adminReportResponse9.IsParsed)
													{
														this.AdminorderRptList.Add(adminReportResponse9);
														this.adminUnsettledRecordCount++;
													}
												}
											}
											catch (Exception exception29)
											{
												GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Report Handling: ", ExceptionUtility.Print(exception29), " : ", exception29.GetBaseException()));
											}
										}
										// While the running unsettled count is below the header
										// total minus one, listeners get a partial list on each
										// packet. The list is only cleared on the final packet.
										// For example, with a total of 10, packets keep calling
										// the handler with the list so far until nine records have
										// been counted.
										if (this.adminUnsettledRecordCount < num - 1)
										{
											try
											{
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.AdminorderRptList, header);
												}
											}
											catch (Exception exception31)
											{
												GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Report Handling: ", ExceptionUtility.Print(exception31), " : ", exception31.GetBaseException()));
											}
										}
										else
										{
											try
											{
												// Clearing this flag first means later packets for
												// the same report take the queueing branch below
												// instead of this window-bound path.
												ReportData.isAdminRptUnsettledPos = false;
												if (this.adminRptHandler != null)
												{
													this.adminRptHandler(this.AdminRptColumn, this.AdminorderRptList, header);
												}
												this.AdminRptColumn = string.Empty;
												this.AdminorderRptList.Clear();
												// The counter is reset only when the completed flag
												// is set. Otherwise it carries into the next
												// unsettled request and shifts that request's
												// threshold check.
												if (ReportData.isAdminRptCompleted)
												{
													this.AdminorderRptList.Clear();
													this.adminUnsettledRecordCount = 0;
												}
											}
											catch (Exception exception33)
											{
												GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Report Handling: ", ExceptionUtility.Print(exception33), " : ", exception33.GetBaseException()));
											}
										}
									}
								}
							}
							else if (Constants.IsNewReport)
							{
								// Item1 marks a request that belongs to a bulk-order flow. Such
								// packets go to the admin report queue only once
								// GotBulkOrderResponse accepts the tuple; otherwise they are
								// dropped.
								Tuple<bool, bool> tuple1 = CheckBulkOrderStatus(Threading.AdminRept(), header.RequestNumber);
								if (tuple1.Item1)
								{
									if (!GotBulkOrderResponse(tuple1))
									{
										return;
									}
									Queues.Add(Threading.AdminRept().oReportQueue, data);
								}
								else if (!Threading.IsReportThreadRunning() || AdminTeamInfo.IsClickUserTrade(header.RequestNumber) || AdminTeamInfo.IsClickReport(header.RequestNumber))
								{
									Queues.Add(Threading.NCT().oReportQueue, data);
								}
							}
							else
							{
								Queues.Add(Threading.AdminRept().oReportQueue, data);
							}
							// The request number may carry a suffix after '^'. Its second part,
							// passed through ConvertToDate, chooses whether the data is also sent
							// to the utility report as DP or EMF. The break after the DP branch
							// keeps the EMF branch from being checked as well.
							string[] strArrays27 = header.RequestNumber.Split(new char[] { '^' });
							if ((int)strArrays27.Length > 1)
							{
								if (string.Equals(TradeProxyFAL.ConvertToDate(strArrays27[1]), "FutureStock"))
								{
									ReportsWindow.ParseUtilityReport(Threading.Utility(), Constants.FormatUtilityReport(Constants.ReportType.DP, data));
									break;
								}
							}
							if ((int)strArrays27.Length > 1)
							{
								if (string.Equals(TradeProxyFAL.ConvertToDate(strArrays27[1]), "OptionStock"))
								{
									ReportsWindow.ParseUtilityReport(Threading.Utility(), Constants.FormatUtilityReport(Constants.ReportType.EMF, data));
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_SHARE_OBLIGATIONS:
						{
							if (!Constants.IsNewReport)
							{
								Queues.Add(Threading.AdminRept().oReportQueue, data);
							}
							else
							{
								Tuple<bool, bool> tuple2 = CheckBulkOrderStatus(Threading.AdminRept(), header.RequestNumber);
								if (tuple2.Item1)
								{
									if (!GotBulkOrderResponse(tuple2))
									{
										break;
									}
									Queues.Add(Threading.AdminRept().oReportQueue, data);
									break;
								}
								else if (Threading.IsReportThreadRunning())
								{
									if (!AdminTeamInfo.IsClickUserTrade(header.RequestNumber))
									{
										if (!AdminTeamInfo.IsClickReport(header.RequestNumber))
										{
											break;
										}
									}
								}
								Queues.Add(Threading.NCT().oReportQueue, data);
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_CLICK_USER_BROADCAST:
						{
							try
							{
								string item = data[9];
								// The handler runs only when the click marker is present and the
								// text after the first '=' converts to a nonzero Int16. A value
								// that cannot be converted throws and is logged by the catch.
								if (item.Contains("BM-CLICK_USER~CLICK=true") && item.Split(new char[] { '=' })[1] != null && Convert.ToInt16(item.Split(new char[] { '=' })[1]) != 0)
								{
									GeneralEvents.Instance.AddLog("Inside If CLick BroadCast Message ...");
									if (this.ccbChangedHandler != null)
									{
										this.ccbChangedHandler();
									}
								}
								else
								{
									GeneralEvents.Instance.AddLog("Admin Click Error");
								}
							}
							catch (Exception exception35)
							{
								GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Click User Boradcast Message : ", ExceptionUtility.Print(exception35), " : ", exception35.GetBaseException()));
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_CLICK_BROADCAST:
						{
							try
							{
								GeneralEvents.Instance.AddLog("Inside RAise Event", LogType.ApplicationLogTypes.Info);
								if (this.ccbChangedHandler != null)
								{
									this.ccbChangedHandler();
								}
							}
							catch (Exception exception36)
							{
								GeneralEvents.Instance.AddErrorLog(string.Concat("Admin Click User Boradcast Message : ", ExceptionUtility.Print(exception36), " : ", exception36.GetBaseException()));
							}
							break;
						}
						case Constants.TradeRequestTranCode.ADMIN_CLICK_DEALER_USER_REPORT:
						{
							try
							{
								string item1 = data[9];
								// The dealer report is logged as accepted only when the third '~'
								// field equals "C10". The else branch indexes that field directly,
								// so fewer than three fields throws and is logged by the catch.
								if (item1.Contains("BM-CLICK_USER~CLICK=true") && item1.Split(new char[] { '~' }).Length > 2 && string.Equals(item1.Split(new char[] { '~' })[2], "C10"))
								{
									GeneralEvents.Instance.AddLog("Inside CLick Dealer Broadcast Message ...");
								}
								else
								{
									GeneralEvents.Instance.AddLog(string.Concat("Admin Click Dealer Error", item1.Split(new char[] { '~' })[2]));
								}
							}
							catch (Exception exception37)
							{
								GeneralEvents.Instance.AddErrorLog(string.Concat("TradeExchange: Admin Click User Boradcast Message : ", ExceptionUtility.Print(exception37), " : ", exception37.GetBaseException()));
							}
							break;
						}
						case Constants.TradeRequestTranCode.TRADE_UPDATE:
						{
							string[] strArrays28 = strArrays;
							for (int ai = 0; ai < (int)strArrays28.Length; ai++)
							{
								string str32 = strArrays28[ai];
								try
								{
									try
									{
										if (str32.Contains(""))
										{
											string[] strArrays29 = str32.Split("".ToCharArray());
											if (!string.Equals(strArrays29[9], ""))
											{
												if (string.Equals(strArrays29[9], ""))
												{
													GeneralEvents.Instance.AddLog(string.Concat("", strArrays29[10]), LogType.ApplicationLogTypes.Error);
												}
												else
												{
													GeneralEvents.Instance.AddLog(string.Concat("", strArrays29[10]), LogType.ApplicationLogTypes.Success);
													Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
													{
														try
														{
															// Runs on the UI dispatcher. Net and unsettled
															// position reports are requested again only for a
															// restricted dealer with dynamic reports in the new
															// report mode.
															if (UserInfo.UserId == Constants.User.Dealer && RestrictedInfo.AdminRestricted() && Global.UserSettings.Instance.DynamicRep && Constants.IsNewReport)
															{
																TradeProxyFAL.GetReport(Threading.NCT(), ReportsName.NetPosition);
																TradeProxyFAL.PegReportProcessing(Threading.NCT(), ReportsName.NetPosition);
																ReportsWindow.ChangeStockFocus(ReportsName.NetPosition, new string[] { Constants.OnlyOneTrailingData() });
																TradeProxyFAL.GetReport(Threading.NCT(), ReportsName.UnsettledPosition);
																TradeProxyFAL.PegReportProcessing(Threading.NCT(), ReportsName.UnsettledPosition);
																ReportsWindow.ChangeStockFocus(ReportsName.UnsettledPosition, new string[] { Constants.OnlyOneTrailingData() });
															}
														}
														catch (Exception exception40)
														{
															GeneralEvents.Instance.LogInfo(string.Concat("LastUserID : ", exception40.ToString()));
														}
													}));
												}
											}
										}
									}
									catch (Exception exception41)
									{
										GeneralEvents.Instance.LogInfo(ExceptionUtility.Print(exception41));
									}
								}
								finally
								{
									// The last cash request id is cleared after every record,
									// whether it parsed or threw.
									ReportData.LastCashRequestID = string.Empty;
								}
							}
							break;
						}
						case Constants.TradeRequestTranCode.ORDER_UPDATE:
						{
							// "C10" anywhere in the first body field counts as success. For a
							// restricted dealer with dynamic reports, the trade book is then
							// requested again on the UI thread.
							if (data[9].ToString().Contains("C10"))
							{
								GeneralEvents.Instance.AddLog(string.Concat("", data[10].Trim("".ToCharArray())), LogType.ApplicationLogTypes.Success);
								if (UserInfo.UserId == Constants.User.Dealer && RestrictedInfo.AdminRestricted() && Global.UserSettings.Instance.DynamicRep)
								{
									Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
									{
										try
										{
											if (UserInfo.UserId == Constants.User.Dealer && RestrictedInfo.AdminRestricted() && Global.UserSettings.Instance.DynamicRep && Constants.IsNewReport)
											{
												TradeProxyFAL.GetReport(Threading.NCT(), ReportsName.TradeBook);
												TradeProxyFAL.PegReportProcessing(Threading.NCT(), ReportsName.TradeBook);
												ReportsWindow.ChangeStockFocus(ReportsName.TradeBook, new string[] { Constants.OnlyOneTrailingData() });
											}
										}
										catch (Exception exception42)
										{
											GeneralEvents.Instance.LogInfo(string.Concat("LastUserID : ", exception42.ToString()));
										}
									}));
								}
							}
							else
							{
								GeneralEvents.Instance.AddLog(string.Concat("", data[10].Trim("".ToCharArray())), LogType.ApplicationLogTypes.Error);
							}
							// Cleared whatever the result, so the next cash report reply is not
							// held back by this id.
							ReportData.LastCashRequestID = string.Empty;
							break;
						}
						case Constants.TradeRequestTranCode.SCRIP_CASH_LIMIT:
						{
							// The window parsers are given the fields from index 9 onward and run
							// on the UI dispatcher, because they touch WPF windows.
							Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
							{
								try
								{
									if (ReportsWindow.GetScripCashLimitWindow(TradeTigerClient.Reference) != null)
									{
										ReportsWindow.ParseScripCashLimitReportData(ReportsWindow.GetScripCashLimitWindow(TradeTigerClient.Reference), data.Skip<string>(9).ToArray<string>());
									}
									if (TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
									{
										ReportsWindow.ParseCollateralLimitReportData(TradeTigerClient.Reference.AdvanceBulkOrderWindow, data.Skip<string>(9).ToArray<string>());
									}
								}
								catch (Exception exception43)
								{
									GeneralEvents.Instance.LogInfo(string.Concat("Scrip Cash Limit : ", exception43.ToString()));
								}
							}));
							break;
						}
						case Constants.TradeRequestTranCode.Trade_Report:
						{
							try
							{
								AdminExcelDownload(data, header);
							}
							catch (Exception exception38)
							{
								GeneralEvents.Instance.LogInfo(string.Concat("DownloadTradeReport : ", exception38.ToString()));
							}
							break;
						}
					}
				}
			}
			catch (Exception exception39)
			{
				GeneralEvents.Instance.AddErrorLog(exception39);
			}
		}

		/// <summary>
		/// In legacy mode a pending request is tracked by the single last cash id. In new report
		/// mode it is tracked by the click user trade and click report registrations, and both are
		/// removed.
		/// </summary>
		private void ClearRequest(string requestId)
		{
			if (!Constants.IsNewReport)
			{
				ReportData.LastCashRequestID = string.Empty;
			}
			else
			{
				AdminTeamInfo.RemoveClickUserTrade(requestId);
				AdminTeamInfo.RemoveClickReport(requestId);
			}
		}

		/// <summary>
		/// Returns true only for the current request: the last cash id in legacy mode, or a
		/// registered click user trade in new report mode. Click reports alone are not accepted.
		/// </summary>
		private bool IsExpectedRequest(string requestId)
		{
			bool flag = true;
			if (!Constants.IsNewReport)
			{
				if (!string.Equals(requestId, ReportData.LastCashRequestID))
				{
					flag = false;
				}
			}
			else if (!AdminTeamInfo.IsClickUserTrade(requestId))
			{
				flag = false;
			}
			return flag;
		}

		public delegate void OnAdminRptDataHandler(string column, List<AdminReportResponse> e, OrderReportHeader header);

		public delegate void OnAdminRptFOTradeDetailDataHandler(string column, List<AdminReportResponse> e, Constants.TradeRequestTranCode tranCode);

		public delegate void OnAdminRptOrderDetailDataHandler(string RequestID, List<OrderDetails> e);

		public delegate void OnAdminRptTradeDetailDataHandler(string column, List<AdminReportResponse> e, Constants.TradeRequestTranCode tranCode);

		public delegate void OnBulkOrderResponseHanlder(List<OrderResponse> orderReponse, string requestID);

		public delegate void OnCCBChangedHandler();

		public delegate void OnDPDetailHandler(List<DPDetail> e);

		public delegate void OnDPSRReportHandler(List<DPSRReport> e);

		public delegate void OnEMFDetailHandler(List<EMFDetail> e);

		public delegate void OnIntradayLimitHandler(List<IntradayLimit> e);

		public delegate void OnMarginReportHandler(List<MarginReport> e);

		public delegate void OnNetPositionReportHandler(List<NetPositionReport> e);

		public delegate void OnObligationReportHandler(List<ObligationReport> e);

		public delegate void OnOrderDetailHandler(string RequestID, List<OrderDetails> e);

		public delegate void OnOrderReportDataHandler(List<OrderReportResponse> e);

		public delegate void OnOrderResponseHandler(List<OrderResponse> e);

		public delegate void OnSRDetailHandler(List<SRDetail> e);

		public delegate void OnShareObligationReportHandler(List<ShareObligationReport> e);

		public delegate void OnStatusDetailHandler(List<StatusDetail> e);

		public delegate void OnTradeReportHandler(string requestId, List<TradeReportResponse> e);

		public delegate void OnTurnOverHandler(List<TOPositionReport> e);

		public delegate void OnUnsettledPositionHandler(List<UnsettledPosition> e);
	}
}
