/*
 * Holds two tests on CashIndexMaster items and a wrapper that runs N and sends any exception to
 * the shared logger instead of letting it escape.
 */
namespace Pelralix.TradeTiger.BulkOrder
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Threading;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Editors.Settings;
	using DevExpress.Xpf.Grid;
	using DevExpress.Xpf.Grid.LookUp;
	using Microsoft.Win32;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Order;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.Tools;

	/// <summary>
	/// Interaction logic for BulkOrderComposer.xaml
	/// </summary>
	public partial class BulkOrderComposer : UserControl
	{
		/// <summary>
		/// Feeds the item and the ck field through helper calls and returns the result, so the
		/// answer depends on ck at call time; D computes the same expression.
		/// </summary>
		private bool C(CashIndexMaster e)
		{
			return global::A.UWE.A(global::A.IQF.A(e), global::A.CWE.A(this.ck));
		}

		private bool D(CashIndexMaster e)
		{
			return global::A.UWE.A(global::A.IQF.A(e), global::A.CWE.A(this.ck));
		}

		private void W()
		{
			// Callers of W never see a failure from N; it is only logged.
			try
			{
				this.N();
			}
			catch (Exception ex)
			{
				LoggerEvents logger = GeneralEvents.Reference;
				object sender = this;
				string message = global::A.PYE.A(global::A.MUE.A(18156), global::A.VVE.A(ex), global::A.MAF.A(ex));
				logger(sender, message);
			}
		}
	}
}
