using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Small-report variant: looks up the tab with true, and in the follow-up loop re-titles
		/// visible cash order and open-position windows instead of F&amp;O ones.
		/// </summary>
		private void UpdateSmallRptHeaderInformation(ReportsName e, AdminUserInfo adminUserInfo)
		{
			try
			{
				ToolWindow toolWindow = WindowsAccess.Instance.ConvertTabToToolWindow(e, true);
				if (toolWindow == null)
				{
					return;
				}
				string text = string.Empty;
				text = EnumHelper.GetEnumString(e);
				switch (new Global.Constants().EXC_TYPE())
				{
					case "BSE":
						// On BSE the F&O order and open-position reports take the shared
						// WindowHeaderName; NSE always uses the enum text.
						this.UpdateReportWindowHeader((e == ReportsName.FOOrderRptWindow || e == ReportsName.FOOpenPositionRptWindow) 
                            ? Global.Constants.WindowHeaderName : text, toolWindow, adminUserInfo);
						break;

					case "NSE":
						this.UpdateNseReportWindowHeader(text, toolWindow, adminUserInfo);
						break;
				}
				foreach (ToolWindow toolWindow2 in Enumerable.ToList<ToolWindow>(WindowsAccess.Instance.DockSite.ToolWindows))
				{
					try
					{
                        if ((toolWindow2.Name == Global.Constants.CashOrderRPTToolWindow || toolWindow2.Name == Global.Constants.CashOpenPositionToolWindow) && 
                            toolWindow2.IsVisible)
						{
							CashReportWindow cashReportWindow = toolWindow2.Content as CashReportWindow;
							if (cashReportWindow != null)
							{
								if (Global.Constants.ActiveUser == Global.Constants.User.TRADER_PRO_USER)
								{
									// The "pressF9" strip depends on the report being refreshed
									// (e), yet the text comes from each visible window's own
									// RptName.
									if (e == ReportsName.NoOfCustRptWindow)
									{
										text = EnumHelper.GetEnumString(cashReportWindow.RptName).Replace("pressF9", string.Empty);
									}
									else
                                        text = EnumHelper.GetEnumString(cashReportWindow.RptName);
									this.UpdateToolWindowHeader(text, toolWindow2, adminUserInfo);
								}
							}
						}
					}
					catch (Exception exception)
					{
						GeneralEvents.Reference.Error("gtClient.UpdateHeaderInformation(E)" + exception.StackTrace + "Message :" + exception.Message);
					}
				}
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.Error(e2.ToString());
			}
		}

		public void SendReqForOpenNFDetailsRpts()
		{
			try
			{
				WindowsAccess.Instance.DockSiteDispatcher.Invoke(delegate()
				{
					Helper.ButtonClickForFO();
                    // SymbolID is cleared only after the F&O button handling runs, inside the same
                    // dispatcher call.
                    Pelralix.TradeTiger.DataModel.DataCache.Instance.SymbolID = string.Empty;
				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Error("gtClient.SendReqForOpenDetailsRpts(E)" + exception.StackTrace + "Message :" + exception.Message);
			}
		}

		public void UpdateNFDetailsRptsOnMCast(DataRow dr)
		{
			try
			{
				WindowsAccess.Instance.DockSiteDispatcher.Invoke(delegate()
				{
                    // The multicast row is wrapped as a FromMulticast item and applied with
                    // forceUpdate so the F&O details refresh on the interface thread.
                    CashItem cashData = new CashItem(dr, datatype: KeyDataType.FromMulticast);
                    Pelralix.TradeTiger.Tools.Helper.ChangeFOData(cashData, null, forceUpdate: true);
				}, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Error("gtClient.UpdateNFDetailsRptsOnMCast(E)" + exception.StackTrace + "Message :" + exception.Message);
			}
		}

		/// <summary>
		/// Unlike the methods above, this queues ProcessReportRequestPB with BeginInvoke and
		/// returns at once; exceptions thrown inside it are not caught by this try block.
		/// </summary>
		public void SendReportRequestPB()
		{
			try
			{
                WindowsAccess.Instance.DockSiteDispatcher.BeginInvoke(new Action(this.ProcessReportRequestPB), System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Error("gtClient.SendReportRequestPB(E)" + exception.StackTrace + "Message :" + exception.Message);
			}
		}
    }
}
