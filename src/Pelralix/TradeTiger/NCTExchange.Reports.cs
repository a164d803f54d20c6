namespace Pelralix.TradeTiger
{
	using Pelralix.TradeTiger.BulkOrder;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.ReportServices;
	using Pelralix.TradeTiger.TS.Equity;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	public partial class NCTExchange
	{
		/// <summary>
		/// The report utilities that ParseData hands report replies to.
		/// </summary>
		private static class Threading
		{
			/// <summary>
			/// The report utility of the new report mode (RequestUtilityNew), whose queue parses the
			/// cash report replies.
			/// </summary>
			public static RequestUtilityNew NCT()
			{
				return RequestUtilityNew.ObjRequestUtilityNew;
			}

			/// <summary>
			/// The order report utility (RequestUtility) of the admin reports, with its report queue
			/// and voice logger.
			/// </summary>
			public static RequestUtility AdminRept()
			{
				return RequestUtility.OBJRequestMastyerHolder;
			}

			/// <summary>
			/// The utility that parses the DP and EMF utility reports: the new report utility.
			/// </summary>
			public static RequestUtilityNew Utility()
			{
				return RequestUtilityNew.ObjRequestUtilityNew;
			}

			/// <summary>
			/// Whether the new report utility still has report requests pending (IsAnyReqPending).
			/// </summary>
			public static bool IsReportThreadRunning()
			{
				return NCT().IsAnyReqPending();
			}
		}

		/// <summary>
		/// Puts a reply packet on a report queue, whose worker thread parses it.
		/// </summary>
		private static class Queues
		{
			public static void Add(ReportQueue queue, string[] data)
			{
				queue.RepEnqueue(data);
			}
		}

		/// <summary>
		/// The report views that ParseData refreshes and fills.
		/// </summary>
		private static class ReportsWindow
		{
			/// <summary>
			/// Tells the report views that the named report has come in (the report utility's
			/// report completed notification), so the view of that report refreshes.
			/// </summary>
			public static void ChangeStockFocus(ReportsName reportName, string[] args = null)
			{
				RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(reportName, Constants.ReportStatus.IsCompleted);
				RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
			}

			/// <summary>
			/// Hands the admin report data, exchange and file name to the voice logger of the report
			/// utility (WriteVLData).
			/// </summary>
			public static void ParseAdminReports(RequestUtility utility, string[] data, string xchange, string fileName)
			{
				utility.WriteVLData(data, xchange, fileName);
			}

			/// <summary>
			/// Parses a utility report packet as a report reply of the utility.
			/// </summary>
			public static void ParseUtilityReport(RequestUtilityNew utility, string[] data)
			{
				utility.UpdateReportResponce(data);
			}

			/// <summary>
			/// The open scrip cash limit view of the client. The program has no such view, so none is
			/// open.
			/// </summary>
			public static FrameworkElement GetScripCashLimitWindow(TradeTigerClient client)
			{
				return null;
			}

			/// <summary>
			/// Gives the scrip cash limit rows to the view as its data.
			/// </summary>
			public static void ParseScripCashLimitReportData(FrameworkElement window, string[] rows)
			{
				window.DataContext = rows;
			}

			/// <summary>
			/// Gives the collateral limit rows to the advanced bulk order view as its data.
			/// </summary>
			public static void ParseCollateralLimitReportData(UCBulkOrderNew window, string[] rows)
			{
				window.DataContext = rows;
			}
		}

		/// <summary>
		/// The request numbers of the click user trades and click reports of the new report mode.
		/// </summary>
		private static class AdminTeamInfo
		{
			private static readonly HashSet<string> clickUserTrades = new HashSet<string>();

			private static readonly HashSet<string> clickReports = new HashSet<string>();

			public static bool IsClickUserTrade(string requestId)
			{
				lock (clickUserTrades)
				{
					return clickUserTrades.Contains(requestId);
				}
			}

			public static bool IsClickReport(string requestId)
			{
				lock (clickReports)
				{
					return clickReports.Contains(requestId);
				}
			}

			public static void RemoveClickUserTrade(string requestId)
			{
				lock (clickUserTrades)
				{
					clickUserTrades.Remove(requestId);
				}
			}

			public static void RemoveClickReport(string requestId)
			{
				lock (clickReports)
				{
					clickReports.Remove(requestId);
				}
			}

			/// <summary>
			/// Takes the admin common order book reply: logs its request number and record count and
			/// queues it for the admin report utility.
			/// </summary>
			public static void AdminReportRequestTimeCount(NCTExchange exchange, string[] data)
			{
				GeneralEvents.Instance.LogInfo(string.Concat("Admin common order book reply at ", DateTime.Now.ToString("HH:mm:ss.fff"), ", fields : ", data.Length));
				Queues.Add(Threading.AdminRept().oReportQueue, data);
			}
		}

		/// <summary>
		/// Whether the admin has restricted the dealer's report refresh. There is no such
		/// restriction, so it is off.
		/// </summary>
		private static class RestrictedInfo
		{
			public static bool AdminRestricted()
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the report name that a request number's suffix (after '^') carries.
		/// </summary>
		private static class TradeProxyFAL
		{
			/// <summary>
			/// The report name of the suffix, e.g. "FutureStock" or "OptionStock", as it stands.
			/// </summary>
			public static string ConvertToDate(string suffix)
			{
				return suffix.Trim();
			}

			/// <summary>
			/// Records the report as requested again in the report utility.
			/// </summary>
			public static void GetReport(RequestUtilityNew utility, ReportsName reportName)
			{
				utility.AddReportRequest(reportName, Constants.ReportStatus.IsRequested);
			}

			/// <summary>
			/// Sends the first pending report request of the report utility.
			/// </summary>
			public static void PegReportProcessing(RequestUtilityNew utility, ReportsName reportName)
			{
				utility.UpdateExchangeRequest();
			}
		}

		/// <summary>
		/// The order responses of a reply packet (its records from field 9 on).
		/// </summary>
		private static List<OrderResponse> GetOrderResponses(string[] data)
		{
			return string.Join("|", data, 9, data.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries)
				.Select(record => new OrderResponse(record)).Where(response => response.IsOrderResponseStatus).ToList();
		}

		/// <summary>
		/// Order reply of the new order control: hands the order responses of the packet to the
		/// order response listeners (OnOrderResponse).
		/// </summary>
		private void StartFromBegining(TradeTigerClient client, string[] data)
		{
			this.ProcessOrder(data);
		}

		/// <summary>
		/// Hands the order responses of the packet to the order response listeners (OnOrderResponse).
		/// </summary>
		private void ProcessOrder(string[] data)
		{
			if (this.orderResponseHandler != null)
			{
				this.orderResponseHandler(GetOrderResponses(data));
			}
		}

		/// <summary>
		/// Bulk order reply of the new order control: see LetsStartBulk.
		/// </summary>
		private void StartFromBeginingBulk(List<OrderResponse> orderResponses, string requestNumber)
		{
			this.LetsStartBulk(orderResponses, requestNumber);
		}

		/// <summary>
		/// Starts the bulk run of a bulk order reply: its request number is recorded as a bulk
		/// request (OrderResponse.IsBulkRequest) and its order responses go to the order response
		/// listeners.
		/// </summary>
		private void LetsStartBulk(List<OrderResponse> orderResponses, string requestNumber)
		{
			lock (OrderResponse.BulkRequestNumbers)
			{
				OrderResponse.BulkRequestNumbers.Add(requestNumber);
			}
			if (this.orderResponseHandler != null)
			{
				this.orderResponseHandler(orderResponses);
			}
		}

		/// <summary>
		/// Item1: the request number belongs to a bulk order; Item2: its bulk order reply has come
		/// in.
		/// </summary>
		private static Tuple<bool, bool> CheckBulkOrderStatus(RequestUtility utility, string requestNumber)
		{
			bool isBulk = OrderResponse.IsBulkRequest(requestNumber);
			return Tuple.Create(isBulk, isBulk);
		}

		/// <summary>
		/// Whether the bulk order reply of a CheckBulkOrderStatus result has come in.
		/// </summary>
		private static bool GotBulkOrderResponse(Tuple<bool, bool> status)
		{
			return status.Item2;
		}

		/// <summary>
		/// Trade report download reply: its rows (after the column row) go to the admin trade detail
		/// listeners with the column row, for the Excel download.
		/// </summary>
		private void AdminExcelDownload(string[] data, OrderReportHeader header)
		{
			string[] records = string.Join("|", data, 9, data.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
			if (records.Length == 0)
			{
				return;
			}
			List<AdminReportResponse> rows = records.Skip(1).Select(record => new AdminReportResponse(record)).Where(row => row.IsParsed).ToList();
			if (this.adminRptTradeDetailHandler != null)
			{
				this.adminRptTradeDetailHandler(records[0], rows, (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.ReplyCode));
			}
		}
	}
}
