using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using static Pelralix.TradeTiger.Global.Constants;
using TradeMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Refreshes report windows only under the new report modes, then always handles the order
		/// reports.
		/// </summary>
		public void DisplayRptOnLockUnlock()
		{
			if (Constants.IsNewReport || Constants.IsNewFOReport)
			{
				RefreshReportWindows();
			}
			DisplayOrderReportsOnLockUnlock();
		}

		/// <summary>
		/// Shows or hides open report windows to match IsTerminalLocked. An admin with a loaded
		/// report on an unlocked terminal gets only an admin refresh and returns early.
		/// </summary>
		private static void RefreshReportWindows()
		{
			try
			{
				if (Constants.MyUser == User.Admin)
				{
					if (Reference.AdminReportWindow?.IsLoaded == true && !Constants.IsTerminalLocked)
					{
						Reference.AdminReportWindow.RefreshReport();
						return;
					}
				}
				// Separate report windows are matched by a name substring; otherwise exact names
				// are used.
				if (Constants.UserSettings.ShowSeparateReportsWnd)
				{
					foreach (ToolWindow toolWindow in MainWindow.Reference.dockSiteMain.ToolWindows)
					{
						// Cash is checked first, so a window whose name matches both patterns is
						// handled only as cash.
						if (toolWindow.Name.Contains("CashReport") && toolWindow.IsOpen)
						{
							CashReportWindow cashReport = toolWindow.Content as CashReportWindow;
							if (cashReport == null)
							{
								continue;
							}
							if (Constants.IsTerminalLocked)
							{
								cashReport.HideReport();
								continue;
							}
							cashReport.ShowReport(null);
							continue;
						}
						if (toolWindow.Name.Contains("FNOReport") && toolWindow.IsOpen)
						{
							FNOReportWindow fnoReport = toolWindow.Content as FNOReportWindow;
							if (fnoReport != null)
							{
								if (Constants.IsTerminalLocked)
								{
									fnoReport.HideReport();
								}
								else
								{
									fnoReport.ShowReport(null);
								}
							}
						}
					}
					return;
				}
				foreach (ToolWindow toolWindow in MainWindow.Reference.dockSiteMain.ToolWindows)
				{
					if (toolWindow.Name == "CashOrderReport" && toolWindow.IsOpen)
					{
						CashReportWindow cashReport = toolWindow.Content as CashReportWindow;
						if (cashReport == null)
						{
							continue;
						}
						if (Constants.IsTerminalLocked)
						{
							cashReport.HideReport();
							continue;
						}
						cashReport.ShowReport(null);
						continue;
					}
					if (toolWindow.Name == "FNOOrderReport" && toolWindow.IsOpen)
					{
						FNOReportWindow fnoReport = toolWindow.Content as FNOReportWindow;
						if (fnoReport == null)
						{
							continue;
						}
						if (Constants.IsTerminalLocked)
						{
							fnoReport.HideReport();
							continue;
						}
						fnoReport.ShowReport(null);
						continue;
					}
					if (toolWindow.Name == "AdminReport" && toolWindow.IsOpen)
					{
						AdminReport.AdminReportRep adminReport = toolWindow.Content as AdminReport.AdminReportRep;
						if (adminReport != null)
						{
							if (Constants.IsTerminalLocked)
							{
								adminReport.HideReport();
							}
							else
							{
								adminReport.LoadReport(null, AdminReport.AdminReportRep.DefaultFilter);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog("TradeInfoEvents.cs-DisplayRptOnLockUnlock " + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// The client's order report windows (cash and derivative) as the lock state says: hidden while the terminal
		/// is locked, shown again after unlock.
		/// </summary>
		private void DisplayOrderReportsOnLockUnlock()
		{
			if (Constants.IsTerminalLocked)
			{
				CashOrderRptWindow?.HideReport();
				FOOrderRptWindow?.HideReport();
			}
			else
			{
				CashOrderRptWindow?.ShowReport(null);
				FOOrderRptWindow?.ShowReport(null);
			}
		}
	}
}
