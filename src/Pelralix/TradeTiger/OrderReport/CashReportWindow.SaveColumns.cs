using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindow : System.Windows.Controls.UserControl
	{
		public void SaveColumnCustmization()
		{
			try
			{
				if (this.IsColumnRefreshRequired == true)
				{
					DB();
					// The flag is cleared only after the save returns. If DB throws, the flag
					// stays true and the next call tries again.
					this.IsColumnRefreshRequired = false;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.SaveColumnCustmization", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		public void SaveColumnCustmization(Pelralix.TradeTiger.Global.ReportsName reportsName)
		{
			try
			{
				if (this.IsColumnRefreshRequired == true)
				{
                    SaveGridLayout(reportsName);
					// The flag is cleared only after SaveGridLayout returns, so a failed save
					// leaves it set.
					this.IsColumnRefreshRequired = false;
				}
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.SaveColumnCustmization", ex.ToString() + ": " + ex.StackTrace);
			}
		}

		private void SaveGridLayout(Pelralix.TradeTiger.Global.ReportsName e)
		{
			try
			{
				DevExpress.Xpf.Grid.GridControl gridCtrl;

				// DealerBook saves the sd layout. Every other report saves ui.
				if (e == ReportsName.DealerBook)
				{
					gridCtrl = this.grdPending;
				}
				else
				{
					gridCtrl = this.gridOtherReports;
				}

				Xpf.CommonControls.ColumnSettings.SaveSettings(gridCtrl /*gridControl*/, e /*reportName*/);

				// Runs after the settings are written, so it sees the saved layout.
				this.C(Pelralix.TradeTiger.Global.Constants.eUserAction.IsSaving);
			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.SaveGridLayout" + ex.ToString() + ": ", ex.StackTrace);
			}
		}
	}
}
