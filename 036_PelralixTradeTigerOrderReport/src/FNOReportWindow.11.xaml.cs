using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Documents;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Data;

using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
	/// <summary>
	/// Interaction logic for FNOReportWindow.xaml
	/// </summary>
	public partial class FNOReportWindow : UserControl
	{
		private void LinkTimer()
		{
			// Reads the current interval, adds one second to it, and writes the result back. Each
			// call therefore moves the timer forward by one more second, for example from 5s to
			// 6s.
			TimeSpan interval = xHostObject.tm;
			global::A.RNHB.B(xHostObject, global::A.XEIB.A(ref interval, global::A.YEIB.A(1.0)));
		}

		void PropertyChangedHandler(object s, PropertyChangedEventArgs e)
		{
			if (s is NFOrderVM)
			{
				// Only a change to one named property on an NFOrderVM refreshes the order report
				// columns. Other senders and other properties are ignored.
				if (global::A.UFGB.A(global::A.AFIB.A(e), global::A.NEGB.A(46835)))
				{
					RefreshOrderReportColumns();
				}
			}
		}
		/// <summary>
		/// Raises the pop up request for an existing order.
		/// </summary>
		/// <param name="order">Event Parameter</param>
		/// <param name="toCreate">Event Parameter</param>
		private void OnPopUp_ExistingOrder(IOrder order, OrderInvoke toCreate)
		{
			// A null order raises nothing, and the request is also dropped when no handler is
			// attached to OnPopUpOrder.
			if (order != null)
			{
				if (OnPopUpOrder != null)
				{
					global::A.RWHB.A(OnPopUpOrder, order, toCreate);
				}
			}
		}
		/// <summary>
		/// Event handler for process application for All Orders
		/// </summary>
		/// <param name="dtTransactionID">Event Parameter</param>
		/// <param name="theAppliedOrders">Event Parameter</param>
		/// <param name="enTransactionType">Event Parameter</param>
		private void On_ProcessAllOrder(String dtTransactionID, List<IOrder> theAppliedOrders, OrderInvoke enTransactionType)
		{
			try
			{
				if (OnProcessAllOrder != null)
				{
					// The dtTransactionID parameter is not passed on. Every bulk request goes out
					// with OrderType.Normal, whatever kind of orders are in the list.
					global::A.EHHB.A(OnProcessAllOrder, theAppliedOrders, global::Pelralix.TradeTiger.Global.OrderType.Normal, enTransactionType);
				}
			}
			catch (System.Exception exp)
			{
				// A fault in the host's handler is logged with its message and stack trace and is
				// not rethrown, so the report window keeps running.
				global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(64394), global::A.IFGB.A(exp.Message, global::A.NEGB.A(1664), exp.StackTrace));
			}
		}


		#region Control Event Handlers
		/// <summary>
		/// Sets up the combobox control for client selection
		/// </summary>
		private void SetCustomerComboBox()
		{
			// erase data name
			global::A.AYHB.A(this.CBAdminUserInfo, null);
			// re-set data Name
			global::A.AYHB.A(this.CBAdminUserInfo, UserInfo.ClientListObserver);
			// set DataName
			global::A.ZXHB.A(this.CBAdminUserInfo, global::A.NEGB.A(54097));
			// set PropertyName
			global::A.YXHB.A(this.CBAdminUserInfo, global::A.NEGB.A(41674));
			// Default value is the first client in the list.
			if (global::A.VXHB.A() == null)
			{
				// When nothing is selected yet, the first client in ClientListObserver becomes the
				// default. This assumes the list holds at least one entry when this runs.
				global::A.WXHB.A(global::A.XXHB.A(UserInfo.ClientListObserver, 0));
			}
			// set clientname list as ItemsSource
			global::A.TXHB.A(this.CBAdminUserInfo, global::A.UXHB.A(global::A.VXHB.A()));
		}

		/// <summary>
		/// Sets up the total summary of the net position report grid
		/// </summary>
		private void SetSummaryGridControl()
		{
			// Enable Summary Feature
			global::A.RTHB.A(global::A.EZGB.A(this.GCFNOGS), true);
			// Clearing Total Summary Info
			global::A.EYHB.A(global::A.FYHB.A(this.GCFNOGS));
			// handling empty DataTable
			if (((PreRequest)global::A.TFGB.A().oNFNetPostion).dtNFNetPostionReport.Rows.Count > 0)
			{
				// clear pervious Total Summary in case of group-setting changes
				global::A.EFIB.A(this.GCFNOGS);
				// Adding Grand Summary Feature
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(4304)), global::A.NEGB.A(3596));
				// Every net position total is added as a Custom summary item, so each figure comes
				// from a custom summary calculation, not from a plain column sum. The same text is
				// passed to each one through CFIB.
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(4350)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14234)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(20613)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(20644)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14278)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(14261)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(9306)), global::A.NEGB.A(3596));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Custom, global::A.NEGB.A(9355)), global::A.NEGB.A(3596));
				// Refresh and display Grand Total
				global::A.BFIB.A(this.GCFNOGS);
			}
		}

		/// <summary>
		/// Builds the grand totals for the margin grid. Unlike the net position summary, these
		/// three columns use plain Sum items, so the grid adds the values itself without a custom
		/// summary calculation.
		/// </summary>
		private void SetSummaryMaintainaceGridControl()
		{
			// Enable Summary Feature
			global::A.RTHB.A(global::A.EZGB.A(this.GCFNOGS), true);
			// Clearing Total Summary Info
			global::A.EYHB.A(global::A.FYHB.A(this.GCFNOGS));
			// handling empty DataTable
			if (((PreRequest)global::A.TFGB.A().oNFULWiseMargin).dtNFULWiseMarginReport.Rows.Count > 0)
			{
				// clear pervious Total Summary in case of group-setting changes
				global::A.EFIB.A(this.GCFNOGS);
				// Adding Grand Summary Feature
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15069)), global::A.NEGB.A(64465));
				// The items are added only when the margin table has rows. With an empty table the
				// summary list stays cleared and no total row is shown.
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15042)), global::A.NEGB.A(64465));
				global::A.CFIB.A(global::A.DFIB.A(global::A.FYHB.A(this.GCFNOGS), global::DevExpress.Data.SummaryItemType.Sum, global::A.NEGB.A(15004)), global::A.NEGB.A(64465));

				// Refresh and display Grand Total
				global::A.BFIB.A(this.GCFNOGS);
			}
		}


		/// <summary>
		/// Resets the order report grid
		/// </summary>
		private void SetOrderReportingComboBox()
		{
			// clear the grid's data source
			global::A.MTHB.A(this.GCFNOOrderGS, null);
			// set Mulitple Columns for combobox selection
			DataGridView(false);
		}

		/// <summary>
		/// Clears the group column before the grid is filled again. The loop runs once for each row
		/// count reported by VVHB for the order grid.
		/// </summary>
		private void SetGroupsOrderReporting()
		{
			//Before populating the group column disable it.
			for (int index = 0; index < global::A.VVHB.A(this.GCFNOOrderGS); index++)
			{
				// Each row has its own try block, so one failing row is logged and the loop moves
				// on to the remaining rows.
				try
				{
					// The visibility value is read as text for each row and compared against a
					// fixed string. Only rows that pass both checks are cleared through BXHB.
					string visible = global::A.UEGB.A(global::A.GXHB.A(this.GCFNOOrderGS, index, global::A.NEGB.A(189)));
					if (global::A.DXHB.A(this.GCFNOOrderGS, index, null))
					{
						if (global::A.ZFGB.A(visible, global::A.NEGB.A(218)))
						{
							global::A.BXHB.A(this.GCFNOOrderGS, index, null);
						}
					}
				}
				catch (System.Exception exp)
				{
					global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(64474), global::A.IFGB.A(exp.Message, global::A.NEGB.A(1664), exp.StackTrace));
				}
			}
		}

		/// <summary>
		/// Resets the order report grid
		/// </summary>
		private void SetOrderReportingComboBox_OtherReports()
		{
			// clear the grid's data source
			global::A.MTHB.A(this.GCFNOGS, null);
		}

		/// <summary>
		/// Resets the margins report grid
		/// </summary>
		private void SetMarginsOrderReporting()
		{
			// clear the grid's data source
			global::A.MTHB.A(this.GCFNOOrderGS, null);
		}
		#endregion


	}
}
