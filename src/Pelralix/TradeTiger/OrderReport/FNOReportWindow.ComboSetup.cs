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
