using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.OrderReport
{
	/// <summary>
	/// Members of the cash report window that CashReportWindow.ProcessReportOption reads:
	/// the server clock, the refresh timer, and the window's hand-ons for the load, the order windows
	/// and the transfer windows.
	/// </summary>
	public partial class CashReportWindow
	{
		/// <summary>
		/// The server clock the transfer dates are taken from: the program's exchange time
		/// (Constants.ExchangeTime). Stop ends nothing, since the exchange time is kept by the client.
		/// </summary>
		private sealed class ServerClock
		{
			/// <summary>The server's date and time: the exchange time.</summary>
			public DateTime ServerDateTime
			{
				get { return Constants.ExchangeTime; }
			}

			/// <summary>Stops the clock; the exchange time keeps running in the client.</summary>
			public void Stop()
			{
			}
		}

		/// <summary>
		/// Trade, settlement and transfer dates from the server time, as the transfer pop-ups take them.
		/// </summary>
		private static class SystemDateTime
		{
			/// <summary>The trade date: the date of the server time.</summary>
			public static DateTime GetTradeDate(DateTime serverTime)
			{
				return serverTime.Date;
			}

			/// <summary>The settlement date: the next weekday after the trade date.</summary>
			public static DateTime GetSettlementDate(DateTime serverTime)
			{
				DateTime date = serverTime.Date.AddDays(1);
				while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
				{
					date = date.AddDays(1);
				}
				return date;
			}

			/// <summary>The date in the region's short date form.</summary>
			public static string ConvertDateAccToRegion(DateTime date)
			{
				return date.ToShortDateString();
			}

			/// <summary>The date as the transfer pop-up takes it, in the region's short date form.</summary>
			public static string ToTransferDate(DateTime date)
			{
				return ConvertDateAccToRegion(date);
			}
		}

		/// <summary>
		/// The branch DP list that CashReportWindow.UpdateDpID hands the reloaded DP ids
		/// to. The window's .xaml holds no DP combo, so the list is shown nowhere: it keeps the last list
		/// it was given.
		/// </summary>
		private sealed class BranchDpList
		{
			/// <summary>The DP ids last given.</summary>
			public IList<string> Items { get; private set; }

			/// <summary>Keeps the DP ids of the account.</summary>
			public void UpdateAccTypeDp(IList<string> dpList)
			{
				this.Items = dpList;
			}
		}

		/// <summary>The branch DP list of UpdateDpID; shown nowhere.</summary>
		private readonly BranchDpList cmbBranchDpList = new BranchDpList();

		/// <summary>
		/// The constants the EMF options compare with. Each holds its own
		/// name, as the order report's other keys do.
		/// </summary>
		private static class ConstantHelper
		{
			public const string Value44 = "Value44";
		}

		/// <summary>The server clock of the transfer options.</summary>
		private readonly ServerClock serverClock = new ServerClock();

		/// <summary>
		/// The refresh timer of the live reports; a zero interval makes its next tick at once. No
		/// file starts it.
		/// </summary>
		private readonly DispatcherTimer refreshTimer = new DispatcherTimer();

		/// <summary>The active order of the window that the order pop-ups take: the report shown.</summary>
		private string GetCurrentActiveOrder()
		{
			return this.ReportType.ToString();
		}

		/// <summary>
		/// Loads the exchanges of the report before a refresh. The window's .xaml holds no exchange
		/// selector, so there is nothing to load.
		/// </summary>
		private void LoadExchange()
		{
		}

		/// <summary>After the grid's data is cleared, sorting is allowed on the report view again.</summary>
		private void PostLoadSortProperty()
		{
			Ui.Utils.SetSortProperty(this.gvOtherReports, true);
		}

		/// <summary>
		/// After the report data is cleared, the report is marked requested, as the order status
		/// refresh marks net position.
		/// </summary>
		private void PostLoadingData()
		{
			Constants.GetServiceMapping().SetReportRequested(this.ReportType, true);
		}

		/// <summary>Shows in the status text that the primary port is disconnected.</summary>
		private void ShowDisconnectedStatus()
		{
			this.lblMessage.Text = Constants.DisConnectedErr;
			this.lblMessage.Visibility = Visibility.Visible;
		}

		/// <summary>Whether the pending order grid has rows for cancel all.</summary>
		private bool gridSelectRowsHandler()
		{
			return this.grdPending.VisibleRowCount > 0;
		}

		/// <summary>The scrip details of the row go to the window's details callback.</summary>
		private void ShowScripDetails(DataRow row, object popUp)
		{
			this.OnDetailsReport?.Invoke(this.ReportType, row);
		}

		/// <summary>
		/// Several selected rows of a modify or add option: the window's report-window callback
		/// opens the order window for the option.
		/// </summary>
		private void PerformBulkModifyCancel(List<DataRow> rows, object popUp, ProductType productType, ReportOptions option)
		{
			this.OnLoadReportWindow?.Invoke(option, this.ReportHeader);
		}

		/// <summary>
		/// One row of a modify or add option: the window's report-window callback opens the order
		/// window for the option.
		/// </summary>
		private void ProcessingRecordAndShowingOrderWindow(DataRowView row, object popUp, ProductType productType, ReportOptions option)
		{
			this.OnLoadReportWindow?.Invoke(option, this.ReportHeader);
		}

		/// <summary>
		/// The new pledge flow of an online client: the DP-to-margin or margin-to-DP status report
		/// opens through the window's limit callback.
		/// </summary>
		private void ProcessNewDPToPledgeTransferRequest(bool dpToMargin)
		{
			this.OnLimitMouseUp?.Invoke(dpToMargin ? ReportsName.DPToMarginStatus : ReportsName.MarginToDPStatus, this.ReportHeader);
		}

		/// <summary>
		/// The less-to-margin list (taken on a pool thread): the DP-to-margin status report opens on
		/// the window's thread through the limit callback.
		/// </summary>
		private void ReturnLessToMarginWindowObject(List<EMFDetail> lessToMarginList)
		{
			this.Dispatcher.BeginInvoke(new Action(() => this.OnLimitMouseUp?.Invoke(ReportsName.DPToMarginStatus, this.ReportHeader)));
		}

		/// <summary>
		/// The margin-to-DP list (taken on a pool thread): the margin-to-DP status report opens on the
		/// window's thread through the limit callback.
		/// </summary>
		private void ReturnMarginToDPWindowObject(List<EMFToDPDetail> marginToDPList)
		{
			this.Dispatcher.BeginInvoke(new Action(() => this.OnLimitMouseUp?.Invoke(ReportsName.MarginToDPStatus, this.ReportHeader)));
		}

		/// <summary>The default layout: the report grid gets the window's own column layout again.</summary>
		private void OnRestoreenDefaultLayoutClick()
		{
			this.ApplyCashColumnLayout(this.gridOtherReports);
		}

		/// <summary>
		/// The all-orders, all-trades and refresh-all options: the report is requested again through
		/// the window's report-window callback.
		/// </summary>
		private void ReportHelperAndExport(ReportOptions option)
		{
			this.OnLoadReportWindow?.Invoke(option, this.ReportHeader);
		}
	}
}
