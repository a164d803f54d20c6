namespace Pelralix.TradeTiger.Order
{
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.OrderServices;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Threading;
	using Tools;

    public partial class OrderControlNew
    {
		/// <summary>
		/// Updates OHLC for selected script.
		/// </summary>
		/// <param name="tick">The OHLC.</param>
		public void UpdateMarketPrice(Tick tick)
		{
			OrderControlNew.LMDB state = new OrderControlNew.LMDB();
			state.oa = this;
			state.ob = tick;
			try
			{
				// While bg is set, the first tick only seeds the last traded price on the calling
				// thread and then clears bg; later ticks are sent to the UI thread.
				if (this.bg)
				{
					float lastPrice = state.ob.LastTradedPrice;
					// The float goes through its string form so the decimal keeps the printed
					// digits and not the binary noise of the float.
					this.ar.LastTradedPrice = Convert.ToDecimal(lastPrice.ToString());
					this.bg = false;
				}
				else
				{
					if (this.CurrentOrder == null)
					{
						return;
					}
					if (!this.be)
					{
						return;
					}
					// Invoke is synchronous, so the state object is fully handled on the UI thread
					// before C(tick) runs.
					this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(state.A));
				}
				this.C(state.ob);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method UpdateOHLC() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}
    }
}
