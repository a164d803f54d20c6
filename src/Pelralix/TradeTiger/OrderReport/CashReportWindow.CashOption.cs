using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
	/// <summary>
	/// Members that CashReportWindow.ProcessReportOption reads: the report's row helpers and the
	/// pop-ups' callbacks, which hand on to the window's own callbacks (OnLoadReportWindow, OnTransfer and the other
	/// events of the window) as the host wires them.
	/// </summary>
	public partial class CashReportWindow : UserControl
	{
		/// <summary>The focused row handle saved before a refresh or a modify, to be focused again afterwards.</summary>
		int savedFocusedRow;

		/// <summary>The vertical offset of the report grid saved before a modify.</summary>
		double savedVerticalOffset;

		/// <summary>Raised by the transcode-ledger option to open the ledger.</summary>
		public event Action OnOpenLedger;

		/// <summary>The report's caption: the description of the report shown.</summary>
		public string ReportHeader
		{
			get { return Utility.GetDescription(this.ReportType); }
		}

		/// <summary>
		/// True when the option must not go on: while the terminal is locked the report takes no action.
		/// </summary>
		private bool ReturnErrorBySelectedCount(bool showMessage)
		{
			return Constants.IsTerminalLocked;
		}

		/// <summary>The focused row handle of the report grid; negative when no row has focus.</summary>
		private int DecideRowIndex()
		{
			return this.gvOtherReports.FocusedRowHandle;
		}

		/// <summary>The focused row handle of the report grid (kept to be focused again after a reload).</summary>
		private int GetFocusedRowIndex()
		{
			return this.gvOtherReports.FocusedRowHandle;
		}

		/// <summary>The number of rows the report grid shows.</summary>
		private int GetVisibleRowCount()
		{
			return this.gridOtherReports.VisibleRowCount;
		}

		/// <summary>A cancel or square-off needs at least one row in the report.</summary>
		private bool GridRowValidateForCancel(string windowName)
		{
			return this.gridOtherReports.VisibleRowCount > 0;
		}

		/// <summary>The data rows of the grid's selected rows.</summary>
		private List<DataRow> SelectedGridRows(GridControl grid)
		{
			List<DataRow> rows = new List<DataRow>();
			foreach (int rowHandle in grid.GetSelectedRowHandles())
			{
				DataRowView rowView = grid.GetRow(rowHandle) as DataRowView;
				if (rowView != null)
				{
					rows.Add(rowView.Row);
				}
			}
			return rows;
		}

		/// <summary>
		/// The result of a pop-up's order action: an error (Item1) shows its message (Item2); an order
		/// (Item3) goes on as a modify/cancel click does (DoModifyCancelOrder).
		/// </summary>
		private void ProcessModifyAndCancelOrdersFromReport(Tuple<bool, string, IOrder> result)
		{
			if (result == null)
			{
				return;
			}
			if (result.Item1)
			{
				this.OnReportError(result.Item2);
				return;
			}
			if (result.Item3 != null)
			{
				this.DoModifyCancelOrder(result.Item3);
			}
		}

		/// <summary>The square-off-at-market pop-up's result, handled as the other order results.</summary>
		private void ProcessSqOffAtMarketResult(Tuple<bool, string, IOrder> result)
		{
			this.ProcessModifyAndCancelOrdersFromReport(result);
		}

		/// <summary>Shows a report error message.</summary>
		private void OnReportError(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return;
			}
			CustomMessageBox.CustomMessageBox.Show(message, Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
		}


		/// <summary>
		/// Records the user's report action, as the admin report records its actions: a new-report
		/// tracking record with the report's name and the action, handed to UATLogger.
		/// </summary>
		private void AddReportLayoutInDb(Constants.eUserAction action)
		{
			UATNewReport userAction = new UATNewReport();
			userAction.ReportType = this.ReportType.ToString();
			userAction.UserAction = action;
			UATLogger.Log(userAction);
		}

		/// <summary>An order from a pop-up goes on to the window's pop-up order callback.</summary>
		private void ProcessPopUpOrder(IOrder order, OrderInvoke orderInvoke)
		{
			this.OnPopUpOrder?.Invoke(order, orderInvoke);
		}



		/// <summary>A limit window request goes on to the window's report-window callback.</summary>
		private void ProcessLoadLimitWindow(ReportOptions option, string customerId)
		{
			this.OnLoadReportWindow?.Invoke(option, customerId);
		}

		/// <summary>The heat-map scrips go on to the window's heat-map callback.</summary>
		private void ProcessMarketWatchItems(List<MarketWatchItem> items)
		{
			this.OnLoadHeatMap?.Invoke(items);
		}

		/// <summary>The chart-book request goes on to the window's chart-book callback.</summary>
		private void ProcessChartBookRequest(string exchange, string symbol, List<MarketWatchItem> items)
		{
			this.OnLoadChartbook?.Invoke(exchange, symbol, items);
		}

		/// <summary>The add-to-market-watch request (owner, watch name, scrips) goes on to the window's callback.</summary>
		private void ProcessAddToMarketWatchRequest(Tuple<ReportsName, string, List<MarketWatchItem>> request)
		{
			this.OnAddInMarketWatch?.Invoke(request.Item2, request.Item3);
		}

		/// <summary>The market-depth request goes on to the window's depth callback.</summary>
		private void ProcessRequestForDepth(MarketWatchItem item)
		{
			this.OnMarketDepth?.Invoke(item);
		}


		/// <summary>Saving the report goes on to the window's save callback.</summary>
		private void SaveReportData()
		{
			this.OnSaveReport?.Invoke();
		}

		/// <summary>Clears the report grid's selection.</summary>
		private void ClearSelectedRow()
		{
			this.gridOtherReports.UnselectAll();
		}

		/// <summary>
		/// True when the row already has a modify or cancel waiting; the cash report keeps no such queue,
		/// so no row is held back.
		/// </summary>
		private bool CheckModifyCancelQueue(DataRow row, bool isBulk, string action)
		{
			return false;
		}

		/// <summary>Brings the report window forward (after an unlock).</summary>
		private void MakeWindowForegroundAfterUnlock()
		{
			this.Focus();
		}

		/// <summary>True when the row holds data to show.</summary>
		private bool CheckIsDataIsAvailable(DataRowView rowView)
		{
			return rowView != null && rowView.Row != null;
		}

		/// <summary>
		/// True when the order has traded: its trade number is neither empty, "0" nor "NA" (the
		/// not-yet-traded marks of the report's rows).
		/// </summary>
		private bool CheckEmptyTradeNumber(string tradeNo, Exchange exchange)
		{
			return !string.IsNullOrEmpty(tradeNo) && tradeNo != "0" && tradeNo.ToUpper() != "NA";
		}

		/// <summary>The report grid's row of the given order number; null when none.</summary>
		private DataRow GetOrderRowByOrderNo(string orderNo)
		{
			for (int rowHandle = 0; rowHandle < this.gridOtherReports.VisibleRowCount; rowHandle++)
			{
				DataRowView rowView = this.gridOtherReports.GetRow(this.gridOtherReports.GetRowHandleByVisibleIndex(rowHandle)) as DataRowView;
				if (rowView != null && Convert.ToString(rowView.Row["OrderNo"]) == orderNo)
				{
					return rowView.Row;
				}
			}
			return null;
		}

		/// <summary>The scrip of the transfer being prepared (its symbol is set from the selected row).</summary>
		MarketWatchItem transferScrip = new MarketWatchItem();

		/// <summary>A transfer needs a selected row.</summary>
		private bool ValidateTransferRow(DataRow row, ReportOptions option)
		{
			return row != null;
		}

		/// <summary>The transfer pop-up's request goes on to the window's transfer event.</summary>
		private void CheckForeignDematInTransferWindow(string data)
		{
			this.OnTransfer?.Invoke(data);
		}

		/// <summary>The watch items of the report grid's rows (exchange, scrip code and symbol of each row).</summary>
		private List<MarketWatchItem> GetReportMarketWatchItems(ReportsName reportName)
		{
			List<MarketWatchItem> items = new List<MarketWatchItem>();
			for (int rowHandle = 0; rowHandle < this.gridOtherReports.VisibleRowCount; rowHandle++)
			{
				DataRowView rowView = this.gridOtherReports.GetRow(this.gridOtherReports.GetRowHandleByVisibleIndex(rowHandle)) as DataRowView;
				if (rowView == null)
				{
					continue;
				}
				DataColumnCollection columns = rowView.Row.Table.Columns;
				MarketWatchItem item = new MarketWatchItem();
				item.Exchange = columns.Contains("Exchange") ? Convert.ToString(rowView.Row["Exchange"]).Trim() : string.Empty;
				item.ScripCode = columns.Contains("Scrip") ? Convert.ToString(rowView.Row["Scrip"]) : string.Empty;
				item.Symbol = columns.Contains("Symbol") ? Convert.ToString(rowView.Row["Symbol"]) : item.ScripCode;
				items.Add(item);
			}
			return items;
		}

		/// <summary>Prints the report grid (its print preview).</summary>
		private void PrintReport()
		{
			this.gvOtherReports.ShowPrintPreview(this);
		}

		/// <summary>True when the report grid shows a bracket order (a row of order type "BO").</summary>
		private bool IsBracketOrderExist()
		{
			for (int rowHandle = 0; rowHandle < this.gridOtherReports.VisibleRowCount; rowHandle++)
			{
				DataRowView rowView = this.gridOtherReports.GetRow(this.gridOtherReports.GetRowHandleByVisibleIndex(rowHandle)) as DataRowView;
				if (rowView != null && rowView.Row.Table.Columns.Contains("OrderType") && Convert.ToString(rowView.Row["OrderType"]).ToUpper() == "BO")
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>A sell order from the EMF report goes on as a pop-up order.</summary>
		private void ProcessEMFSellOrder(IOrder order)
		{
			this.ProcessPopUpOrder(order, OrderInvoke.PopupOrder);
		}
	}
}
