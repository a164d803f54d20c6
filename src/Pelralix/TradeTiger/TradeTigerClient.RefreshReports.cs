namespace Pelralix.TradeTiger
{
	using ActiproSoftware.Windows.Controls.Docking;
	using Pelralix.TradeTiger.Chart;
	using Pelralix.TradeTiger.CustomMessageBox;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Links;
	using Pelralix.TradeTiger.MarketWatch;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.TradeTigerLayer;
	using Pelralix.TradeTiger.TraderLibrary;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Windows.Threading;
	using Constants = Pelralix.TradeTiger.Global.Constants;

	public sealed partial class TradeTigerClient
	{
		private void UpdateReportWindow(Global.ReportsName reportType, string scripInformation)
		{
			// The three methods that use Invoke (here, UpdateReportCount and
			// UpdateOrderPlacementStatus, along with RefreshDataOfMarketWatch) block the caller
			// until the UI thread has run the work. The BeginInvoke methods above return at once.
			_ = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.RefreshReports(reportType, scripInformation)));
		}

		/// <summary>
		/// Method to update report
		/// </summary>
		/// <param name="reportType"></param>
		/// <param name="scripInformation"></param>
		private void RefreshReports(Global.ReportsName reportType, string scripInformation = null)
		{
			try
			{
				// In combined-report mode, only the all-cash and all-derivatives windows are
				// refreshed, and only while their tab is selected. The return skips the per-report
				// switch below.
				if (!Global.UserSettings.Reference.ShowSeparateReportsWnd)
				{
					if (this.AllCashRptWindow != null)
					{
						if (MainWindow.Reference.ToolWndAllCashReport != null)
						{
							if (MainWindow.Reference.ToolWndAllCashReport.IsSelected)
							{
								this.AllCashRptWindow.GetReportType(reportType, scripInformation);
							}
						}
					}

					if (this.AllDerivativesRptWindow != null)
					{
						if (MainWindow.Reference.ToolWndAllDerivativesReport != null)
						{
							if (MainWindow.Reference.ToolWndAllDerivativesReport.IsSelected)
							{
								this.AllDerivativesRptWindow.GetReportType(reportType, scripInformation);
							}
						}
					}

					return;
				}

				switch (reportType)
				{
					case Global.ReportsName.DPStatus:
						if (this.CashDPSRRptWindow != null)
						{
							// The tool window is read without a null check. If it is null while
							// the report window exists, the exception is caught and reported with
							// the report name.
							if (MainWindow.Reference.ToolWndCashDPSRReport.IsSelected)
							{
								this.CashDPSRRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;

					case Global.ReportsName.CashSummaryReport:
						if (this.CashNetPosRptWindow != null)
						{
							if (MainWindow.Reference.ToolWndCashNetPosReport.IsSelected)
							{
								this.CashNetPosRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;

					case Global.ReportsName.CashDetailReport:
					case Global.ReportsName.TradeReport:
						if (this.CashOrderRptWindow != null)
						{
							if (MainWindow.Reference.ToolWndCashOrderReport.IsSelected)
							{
								this.CashOrderRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;

					case Global.ReportsName.DerivativeDetailReport:
						if (this.FOOrderRptWindow != null)
						{
							if (MainWindow.Reference.ToolWndDeriOrderReport.IsSelected)
							{
								this.FOOrderRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;

					case Global.ReportsName.FONetPositionReport:
						if (this.TurnOverRptWindow != null)
						{
							if (MainWindow.Reference.ToolWndTurnOverReport.IsSelected)
							{
								this.TurnOverRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;

					case Global.ReportsName.LimitReport:
						if (this.cashLimitstmtRptWindow != null)
						{
							this.cashLimitstmtRptWindow.GetReportType(reportType, scripInformation);
						}
						break;

					case Global.ReportsName.DerivativeULSummary:
						if (this.ULWiseRptWindow != null)
						{
							if (MainWindow.Reference.ToolWndULWiseReport.IsSelected)
							{
								this.ULWiseRptWindow.GetReportType(reportType, scripInformation);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage("Error while refreshing report " + reportType.ToString() + " : " + ex.ToString());
			}
		}
	}
}
