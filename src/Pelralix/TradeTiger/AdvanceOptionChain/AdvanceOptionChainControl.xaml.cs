/*
 * Holds the events of a WPF option-chain control and the code that pushes queued quotes onto its
 * grid. Subscribers attach through lock-free add/remove accessors, and the Raise methods call them
 * synchronously. UpdateStgyinGrid runs as a loop that drains Qtoken. It posts one
 * StrategyFeedUpdate per quote to the UI dispatcher, which refreshes that quote's row and then
 * lays the grid out again. After posting, it resets the quote's strike entry in dicStrikeVQueueIn
 * under a lock. clearResources empties the chain's collections and prices, but only while al is
 * set, and it keeps currentprice while am is set.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.AdvanceOptionChain
{
	public partial class AdvanceOptionChainControl : System.Windows.Controls.UserControl
	{
		public delegate void OnFillExchangeComboEventHandler(System.Windows.Controls.ComboBox cmb, string exchange);
		public delegate void OnSingleScripAddedEventHanlder(object sender, string exchName, string scripCode);
		public delegate void OnMultipleScripRemovedEventHanlder(object sender, string toolWindowKey, List<MarketWatchItem> marketWatchItems);
		public delegate void OnAddInAdvanceOptionChainEventHandler(AdvanceOptionChainControl control, List<MarketWatchItem> marketWatchItems, string toolWindowKey);
		public delegate void OnLoadScripShortCutEventHandler(object sender);
		public delegate void OnLoadAddscripEventHandler(object sender);
		public delegate void OnSendOrderEventHandler(List<OrderInfo> orders, bool isBasket);
		public delegate void OnMnuClickSendSingleOrderEventHandler(IOrder order);

		// The handler lists behind the events below, and the state the control keeps under these names.
		private OnFillExchangeComboEventHandler ba;
		private OnSingleScripAddedEventHanlder bb;
		private OnMultipleScripRemovedEventHanlder bc;
		private OnAddInAdvanceOptionChainEventHandler bd;
		private OnLoadScripShortCutEventHandler be;
		private OnLoadAddscripEventHandler bf;
		private OnSendOrderEventHandler bg;
		private OnMnuClickSendSingleOrderEventHandler bh;
		/// <summary>The band of Strikes percent above (aj) and below (ak) the current price.</summary>
		private double aj, ak;
		/// <summary>
		/// In clearResources, nothing is cleared unless al is set, and while am is set currentprice
		/// survives the clear. All other chain state is still reset.
		/// </summary>
		private bool al, am, av;
		/// <summary>The strike range the chain lists (a bound below zero is open), the band of Strikes percent and the strike count.</summary>
		private double range_From = -1, range_To = -1, Strikes, totalStrikes;
		/// <summary>The underlying's spot price, cleared with the chain.</summary>
		private double SpotPrice;
		/// <summary>Refreshdata updates the chain only while this is set; it starts set (no connect event reaches the control).</summary>
		private bool isConnected = true;

		/// <summary>
		/// One queued quote handed to the UI thread: Apply refreshes the chain row of the quote's token.
		/// </summary>
		private sealed class StrategyFeedUpdate
		{
			public AdvanceOptionChainControl Owner;
			public MarketWatchVO Feed;

			/// <summary>
			/// Runs later on the dispatcher thread, after UpdateStgyinGrid posts it. Owner and Feed
			/// must already be assigned. An exception here, for example from a null Feed.Tick, is
			/// raised on the dispatcher and not caught by UpdateStgyinGrid's catch.
			/// </summary>
			public void Apply()
			{
				Owner.Refreshdata(Feed.Tick.Token);
			}
		}
		/// <summary>The call and put rows of the chain's scrips, and the column groups of the tree and of the picker.</summary>
		private List<MarketWatchItem> watchListGrids = new List<MarketWatchItem>();
		private List<CTrend> lstTrends = new List<CTrend>(), lstComboTrends = new List<CTrend>();
		/// <summary>The group of the user's own columns (at most three), made with the first of them.</summary>
		private CTrend customColumnTrend;
		private System.Collections.ObjectModel.ObservableCollection<CStrategies> arrScripMasterCol = new System.Collections.ObjectModel.ObservableCollection<CStrategies>();

		public event OnFillExchangeComboEventHandler OnFillExchangeCombo
		{
			// Lock-free add. It snapshots the current handler list and builds a new combined list.
			// CompareExchange stores the new list only if the field still holds the snapshot, and
			// otherwise returns what another thread stored. Delegates are immutable, so building a
			// fresh list and swapping it is the only way to change the field.
			add
			{
				OnFillExchangeComboEventHandler oFillExchangeComboEventHandler = this.ba;
				OnFillExchangeComboEventHandler oFillExchangeComboEventHandler2;
				do
				{
					oFillExchangeComboEventHandler2 = oFillExchangeComboEventHandler;
					OnFillExchangeComboEventHandler value2 = (OnFillExchangeComboEventHandler)Delegate.Combine(oFillExchangeComboEventHandler2, value);
					oFillExchangeComboEventHandler = Interlocked.CompareExchange<OnFillExchangeComboEventHandler>(ref this.ba, value2, oFillExchangeComboEventHandler2);
				}
				while (oFillExchangeComboEventHandler != oFillExchangeComboEventHandler2);
			}
			// Same retry loop as add. Delegate.Remove drops the last occurrence of value, returns
			// the list unchanged if value is not in it, and yields null once the final handler is
			// gone.
			remove
			{
				OnFillExchangeComboEventHandler oFillExchangeComboEventHandler = this.ba;
				OnFillExchangeComboEventHandler oFillExchangeComboEventHandler2;
				do
				{
					oFillExchangeComboEventHandler2 = oFillExchangeComboEventHandler;
					OnFillExchangeComboEventHandler value2 = (OnFillExchangeComboEventHandler)Delegate.Remove(oFillExchangeComboEventHandler2, value);
					oFillExchangeComboEventHandler = Interlocked.CompareExchange<OnFillExchangeComboEventHandler>(ref this.ba, value2, oFillExchangeComboEventHandler2);
				}
				while (oFillExchangeComboEventHandler != oFillExchangeComboEventHandler2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnSingleScripAddedEventHanlder OnSingleScripAdded
		{
			add
			{
				OnSingleScripAddedEventHanlder oSingleScripAddedEventHanlder = this.bb;
				OnSingleScripAddedEventHanlder oSingleScripAddedEventHanlder2;
				do
				{
					oSingleScripAddedEventHanlder2 = oSingleScripAddedEventHanlder;
					OnSingleScripAddedEventHanlder value2 = (OnSingleScripAddedEventHanlder)Delegate.Combine(oSingleScripAddedEventHanlder2, value);
					oSingleScripAddedEventHanlder = Interlocked.CompareExchange<OnSingleScripAddedEventHanlder>(ref this.bb, value2, oSingleScripAddedEventHanlder2);
				}
				while (oSingleScripAddedEventHanlder != oSingleScripAddedEventHanlder2);
			}
			remove
			{
				OnSingleScripAddedEventHanlder oSingleScripAddedEventHanlder = this.bb;
				OnSingleScripAddedEventHanlder oSingleScripAddedEventHanlder2;
				do
				{
					oSingleScripAddedEventHanlder2 = oSingleScripAddedEventHanlder;
					OnSingleScripAddedEventHanlder value2 = (OnSingleScripAddedEventHanlder)Delegate.Remove(oSingleScripAddedEventHanlder2, value);
					oSingleScripAddedEventHanlder = Interlocked.CompareExchange<OnSingleScripAddedEventHanlder>(ref this.bb, value2, oSingleScripAddedEventHanlder2);
				}
				while (oSingleScripAddedEventHanlder != oSingleScripAddedEventHanlder2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnMultipleScripRemovedEventHanlder OnMultipleScripRemoved
		{
			add
			{
				OnMultipleScripRemovedEventHanlder oMultipleScripRemovedEventHanlder = this.bc;
				OnMultipleScripRemovedEventHanlder oMultipleScripRemovedEventHanlder2;
				do
				{
					oMultipleScripRemovedEventHanlder2 = oMultipleScripRemovedEventHanlder;
					OnMultipleScripRemovedEventHanlder value2 = (OnMultipleScripRemovedEventHanlder)Delegate.Combine(oMultipleScripRemovedEventHanlder2, value);
					oMultipleScripRemovedEventHanlder = Interlocked.CompareExchange<OnMultipleScripRemovedEventHanlder>(ref this.bc, value2, oMultipleScripRemovedEventHanlder2);
				}
				while (oMultipleScripRemovedEventHanlder != oMultipleScripRemovedEventHanlder2);
			}
			remove
			{
				OnMultipleScripRemovedEventHanlder oMultipleScripRemovedEventHanlder = this.bc;
				OnMultipleScripRemovedEventHanlder oMultipleScripRemovedEventHanlder2;
				do
				{
					oMultipleScripRemovedEventHanlder2 = oMultipleScripRemovedEventHanlder;
					OnMultipleScripRemovedEventHanlder value2 = (OnMultipleScripRemovedEventHanlder)Delegate.Remove(oMultipleScripRemovedEventHanlder2, value);
					oMultipleScripRemovedEventHanlder = Interlocked.CompareExchange<OnMultipleScripRemovedEventHanlder>(ref this.bc, value2, oMultipleScripRemovedEventHanlder2);
				}
				while (oMultipleScripRemovedEventHanlder != oMultipleScripRemovedEventHanlder2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnAddInAdvanceOptionChainEventHandler OnAddInAdvanceOptionChain
		{
			add
			{
				OnAddInAdvanceOptionChainEventHandler oAddInAdvanceOptionChainEventHandler = this.bd;
				OnAddInAdvanceOptionChainEventHandler oAddInAdvanceOptionChainEventHandler2;
				do
				{
					oAddInAdvanceOptionChainEventHandler2 = oAddInAdvanceOptionChainEventHandler;
					OnAddInAdvanceOptionChainEventHandler value2 = (OnAddInAdvanceOptionChainEventHandler)Delegate.Combine(oAddInAdvanceOptionChainEventHandler2, value);
					oAddInAdvanceOptionChainEventHandler = Interlocked.CompareExchange<OnAddInAdvanceOptionChainEventHandler>(ref this.bd, value2, oAddInAdvanceOptionChainEventHandler2);
				}
				while (oAddInAdvanceOptionChainEventHandler != oAddInAdvanceOptionChainEventHandler2);
			}
			remove
			{
				OnAddInAdvanceOptionChainEventHandler oAddInAdvanceOptionChainEventHandler = this.bd;
				OnAddInAdvanceOptionChainEventHandler oAddInAdvanceOptionChainEventHandler2;
				do
				{
					oAddInAdvanceOptionChainEventHandler2 = oAddInAdvanceOptionChainEventHandler;
					OnAddInAdvanceOptionChainEventHandler value2 = (OnAddInAdvanceOptionChainEventHandler)Delegate.Remove(oAddInAdvanceOptionChainEventHandler2, value);
					oAddInAdvanceOptionChainEventHandler = Interlocked.CompareExchange<OnAddInAdvanceOptionChainEventHandler>(ref this.bd, value2, oAddInAdvanceOptionChainEventHandler2);
				}
				while (oAddInAdvanceOptionChainEventHandler != oAddInAdvanceOptionChainEventHandler2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnLoadScripShortCutEventHandler OnLoadScripShortCut
		{
			add
			{
				OnLoadScripShortCutEventHandler oLoadScripShortCutEventHandler = this.be;
				OnLoadScripShortCutEventHandler oLoadScripShortCutEventHandler2;
				do
				{
					oLoadScripShortCutEventHandler2 = oLoadScripShortCutEventHandler;
					OnLoadScripShortCutEventHandler value2 = (OnLoadScripShortCutEventHandler)Delegate.Combine(oLoadScripShortCutEventHandler2, value);
					oLoadScripShortCutEventHandler = Interlocked.CompareExchange<OnLoadScripShortCutEventHandler>(ref this.be, value2, oLoadScripShortCutEventHandler2);
				}
				while (oLoadScripShortCutEventHandler != oLoadScripShortCutEventHandler2);
			}
			remove
			{
				OnLoadScripShortCutEventHandler oLoadScripShortCutEventHandler = this.be;
				OnLoadScripShortCutEventHandler oLoadScripShortCutEventHandler2;
				do
				{
					oLoadScripShortCutEventHandler2 = oLoadScripShortCutEventHandler;
					OnLoadScripShortCutEventHandler value2 = (OnLoadScripShortCutEventHandler)Delegate.Remove(oLoadScripShortCutEventHandler2, value);
					oLoadScripShortCutEventHandler = Interlocked.CompareExchange<OnLoadScripShortCutEventHandler>(ref this.be, value2, oLoadScripShortCutEventHandler2);
				}
				while (oLoadScripShortCutEventHandler != oLoadScripShortCutEventHandler2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnLoadAddscripEventHandler OnLoadAddscrip
		{
			add
			{
				OnLoadAddscripEventHandler oLoadAddscripEventHandler = this.bf;
				OnLoadAddscripEventHandler oLoadAddscripEventHandler2;
				do
				{
					oLoadAddscripEventHandler2 = oLoadAddscripEventHandler;
					OnLoadAddscripEventHandler value2 = (OnLoadAddscripEventHandler)Delegate.Combine(oLoadAddscripEventHandler2, value);
					oLoadAddscripEventHandler = Interlocked.CompareExchange<OnLoadAddscripEventHandler>(ref this.bf, value2, oLoadAddscripEventHandler2);
				}
				while (oLoadAddscripEventHandler != oLoadAddscripEventHandler2);
			}
			remove
			{
				OnLoadAddscripEventHandler oLoadAddscripEventHandler = this.bf;
				OnLoadAddscripEventHandler oLoadAddscripEventHandler2;
				do
				{
					oLoadAddscripEventHandler2 = oLoadAddscripEventHandler;
					OnLoadAddscripEventHandler value2 = (OnLoadAddscripEventHandler)Delegate.Remove(oLoadAddscripEventHandler2, value);
					oLoadAddscripEventHandler = Interlocked.CompareExchange<OnLoadAddscripEventHandler>(ref this.bf, value2, oLoadAddscripEventHandler2);
				}
				while (oLoadAddscripEventHandler != oLoadAddscripEventHandler2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnSendOrderEventHandler OnSendOrder
		{
			add
			{
				OnSendOrderEventHandler oSendOrderEventHandler = this.bg;
				OnSendOrderEventHandler oSendOrderEventHandler2;
				do
				{
					oSendOrderEventHandler2 = oSendOrderEventHandler;
					OnSendOrderEventHandler value2 = (OnSendOrderEventHandler)Delegate.Combine(oSendOrderEventHandler2, value);
					oSendOrderEventHandler = Interlocked.CompareExchange<OnSendOrderEventHandler>(ref this.bg, value2, oSendOrderEventHandler2);
				}
				while (oSendOrderEventHandler != oSendOrderEventHandler2);
			}
			remove
			{
				OnSendOrderEventHandler oSendOrderEventHandler = this.bg;
				OnSendOrderEventHandler oSendOrderEventHandler2;
				do
				{
					oSendOrderEventHandler2 = oSendOrderEventHandler;
					OnSendOrderEventHandler value2 = (OnSendOrderEventHandler)Delegate.Remove(oSendOrderEventHandler2, value);
					oSendOrderEventHandler = Interlocked.CompareExchange<OnSendOrderEventHandler>(ref this.bg, value2, oSendOrderEventHandler2);
				}
				while (oSendOrderEventHandler != oSendOrderEventHandler2);
			}
		}

		/// <summary>
		/// This uses the same lock-free add/remove pattern as OnFillExchangeCombo.
		/// </summary>
		public event OnMnuClickSendSingleOrderEventHandler OnMnuClickSendSingleOrder
		{
			add
			{
				OnMnuClickSendSingleOrderEventHandler oMnuClickSendSingleOrderEventHandler = this.bh;
				OnMnuClickSendSingleOrderEventHandler oMnuClickSendSingleOrderEventHandler2;
				do
				{
					oMnuClickSendSingleOrderEventHandler2 = oMnuClickSendSingleOrderEventHandler;
					OnMnuClickSendSingleOrderEventHandler value2 = (OnMnuClickSendSingleOrderEventHandler)Delegate.Combine(oMnuClickSendSingleOrderEventHandler2, value);
					oMnuClickSendSingleOrderEventHandler = Interlocked.CompareExchange<OnMnuClickSendSingleOrderEventHandler>(ref this.bh, value2, oMnuClickSendSingleOrderEventHandler2);
				}
				while (oMnuClickSendSingleOrderEventHandler != oMnuClickSendSingleOrderEventHandler2);
			}
			remove
			{
				OnMnuClickSendSingleOrderEventHandler oMnuClickSendSingleOrderEventHandler = this.bh;
				OnMnuClickSendSingleOrderEventHandler oMnuClickSendSingleOrderEventHandler2;
				do
				{
					oMnuClickSendSingleOrderEventHandler2 = oMnuClickSendSingleOrderEventHandler;
					OnMnuClickSendSingleOrderEventHandler value2 = (OnMnuClickSendSingleOrderEventHandler)Delegate.Remove(oMnuClickSendSingleOrderEventHandler2, value);
					oMnuClickSendSingleOrderEventHandler = Interlocked.CompareExchange<OnMnuClickSendSingleOrderEventHandler>(ref this.bh, value2, oMnuClickSendSingleOrderEventHandler2);
				}
				while (oMnuClickSendSingleOrderEventHandler != oMnuClickSendSingleOrderEventHandler2);
			}
		}

		/// <summary>
		/// The handlers run synchronously on the caller's thread, in the order they subscribed.
		/// With no subscribers, the call does nothing. The exchange combo is filled by whoever
		/// subscribes; this control only hands over the box and the exchange name.
		/// </summary>
		public void RaiseOnFillExcahngeCombo(System.Windows.Controls.ComboBox cmb, string Exchange)
		{
			if (this.ba != null)
			{
				this.ba(cmb, Exchange);
			}
		}

		/// <summary>
		/// Passes the order straight to the OnMnuClickSendSingleOrder subscribers and does nothing
		/// if there are none.
		/// </summary>
		public void RaiseOnMnuClicksendSingleOrder(IOrder OrdObj)
		{
			if (this.bh != null)
			{
				this.bh(OrdObj);
			}
		}

		public void RaiseOnMultipleScripRemoved(List<MarketWatchItem> marketWatchItems)
		{
			if (this.bc != null)
			{
				// Subscribers receive this control and its ToolWindowKey together with the items,
				// so one handler can serve several chain windows and tell them apart.
				this.bc(this, this.ToolWindowKey, marketWatchItems);
			}
		}

		/// <summary>
		/// The caller chooses the control and window key, which need not be this instance's.
		/// </summary>
		private void RaiseOnAddInAdvanceOptionChain(AdvanceOptionChainControl control, List<MarketWatchItem> marketWatchItems, string toolWindowKey)
		{
			if (this.bd != null)
			{
				this.bd(control, marketWatchItems, toolWindowKey);
			}
		}

		/// <summary>
		/// This control is passed as sender, along with the exchange name and scrip code.
		/// </summary>
		public void RaiseOnSingleScripAdded(string exchName, string scripCode)
		{
			if (this.bb != null)
			{
				this.bb(this, exchName, scripCode);
			}
		}

		/// <summary>
		/// Stores obj in DictObj and returns that same object unchanged. Any earlier DictObj is
		/// replaced.
		/// </summary>
		public object GetExchangeObject(object obj)
		{
			this.DictObj = obj;
			return this.DictObj;
		}

		/// <summary>
		/// Binds the given list as the exchange combo's items. Any failure is logged under this
		/// method's name and not rethrown, so a bad list leaves the combo as it was.
		/// </summary>
		public void FillExchange(ArrayList obj)
		{
			try
			{
				this.cmbExchange.ItemsSource = obj;
				// Forces a layout pass, so the combo's items are in place before a selection is
				// made below.
				this.cmbExchange.UpdateLayout();
				if (this.cmbExchange.Items.Count != 0)
				{
					// An empty list leaves the combo with no selection. Otherwise a fixed exchange
					// value is preselected.
					this.cmbExchange.SelectedValue = global::A.QB.A(1237);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name, ex);
			}
		}

		private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			// Shows a fixed prefix followed by the exception's message. If Exception is null, only
			// the prefix is shown.
			GeneralEvents.Reference.RaiseOnShowMessage(this, global::A.QB.A(1248) + (e.Exception != null ? e.Exception.Message : null));
			// Marking the exception handled stops WPF from ending the application over it.
			e.Handled = true;
		}

		/// <summary>
		/// Blocks its calling thread in a loop and returns only when Dequeue yields null. It should
		/// therefore run on a worker thread, never on the UI thread. Each quote gets its own
		/// StrategyFeedUpdate object, so every posted callback keeps its own Feed rather than
		/// sharing one that the next iteration would overwrite.
		/// </summary>
		public void UpdateStgyinGrid()
		{
			while (true)
			{
				StrategyFeedUpdate strategyFeedUpdate = new StrategyFeedUpdate();
				strategyFeedUpdate.Owner = this;
				strategyFeedUpdate.Feed = this.Qtoken.Dequeue();
				if (strategyFeedUpdate.Feed == null)
				{
					return;
				}
				try
				{
					// BeginInvoke queues Apply and returns at once, so this loop never waits for
					// the UI thread to refresh a row.
					DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(strategyFeedUpdate.Apply));
					// The layout pass is queued at the same Normal priority right after Apply. The
					// dispatcher runs equal-priority items in order, so the grid is laid out after
					// the row has changed.
					this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(this.gridOptionChain.UpdateLayout));
					// The lock is taken on the dictionary itself, so any other thread that locks
					// it cannot change an entry at the same time.
					lock (this.dicStrikeVQueueIn)
					{
						// The key is the strike times 100, converted to an int. For example, a
						// strike of 24.35 gives float 2435.0 after multiplying, and key 2435.
						// Convert.ToInt32 rounds to the nearest whole number, with halves going to
						// the even one, so float error just below a whole number still lands on
						// the right key.
						this.dicStrikeVQueueIn[Convert.ToInt32(Convert.ToSingle(strategyFeedUpdate.Feed.Tick.StrikePrice) * 100f)] = 0;
					}
				}
				catch (Exception ex)
				{
					// A failure is logged and the loop moves on to the next queued quote. One bad
					// feed, such as one with a null Tick, therefore does not stop the updates.
					Logger.Logger.Instance.LogError(ex);
				}
			}
		}

		/// <summary>
		/// Resets the chain's data so it can be loaded again. The steps run in order inside one
		/// try. If one step throws, the rest are skipped and the error is only logged, so the
		/// fields after it keep their old values.
		/// </summary>
		public void clearResources()
		{
			try
			{
				if (this.al)
				{
					this.Qtoken.Clear();
					this.dicStrikeVQueueIn.Clear();
					this.StrategyCollection.Clear();
					// lstrike is the only collection checked for null. Every other collection here
					// must already exist, or the clear stops at that line.
					if (this.lstrike != null)
					{
						this.lstrike.Clear();
					}
					// The object behind comobj clears its own state through clearCcommon.
					this.comobj.clearCcommon();
					this.kcallvcallputpair.Clear();
					this.kputvcallputpair.Clear();
					this.lstMarketWatchItems1.Clear();
					this.SpotPrice = 0.0;
					this.aj = 0.0;
					this.ak = 0.0;
					// While am is set, the underlying's current price is kept. The cash price and
					// the future's expiry are always reset below.
					if (!this.am)
					{
						this.currentprice = 0.0;
					}
					this.currentcashprice = 0.0;
					// The expiry is reset to an empty string, not null, so code that reads it
					// after a clear gets a string.
					this.currentfutexpiry = "";
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogError(ex);
			}
		}
	}
}
