/*
 * Holds the state, callbacks and events of a WPF user control that shows a futures-and-options
 * report hosted by a view model. Other code subscribes through the public Action fields and the
 * two events. The events add and remove handlers with a lock-free compare-and-swap loop. A
 * one-second System.Timers.Timer ticks on a worker thread and passes each tick to the UI
 * dispatcher. SelectedExchange reads the exchange from whichever concrete view model matches the
 * current basic report type.
 */
namespace Pelralix.TradeTiger.OrderReport {
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using DevExpress.Data.Filtering;
	using DevExpress.Xpf;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Grid;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Printing;
	using Pelralix.TradeTiger.Tools;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.ReportServices;
	using Pelralix.TradeTiger.TS.Equity;
	using Pelralix.TradeTiger.TS.Commodity;
	using Pelralix.TradeTiger.OrderServices;

	/// <summary>
	/// Interaction logic for FNOReportWindow.xaml
	/// </summary>
	public partial class FNOReportWindow : UserControl { 
		/// <summary>
		/// Host view model. SelectedExchange casts it to NFOrderVM, TurnOverVM or UlMarginVM
		/// according to xBasicReportType.
		/// </summary>
		private GeneralVM xHostObject; 
		private BarButtonItem xButtonItem;

		#region variables

		/// <summary>
		/// Its Elapsed handler runs on a thread-pool thread, not the UI thread, so
		/// RequestTimer_Tick must marshal onto the Dispatcher.
		/// </summary>
		private System.Timers.Timer mReqTimer;
		private string mSortCol = string.Empty;
		private string mDisplayColumnSet;
		private string mFilter = string.Empty;
		public string RptFilterFromShorcuts = string.Empty;
		private bool xBringItToBackAsNecessary;
		private bool xPageLoad;
		private bool xMargin;
		private bool mDownloadSummary = false;
		private bool mDownloadDetails = false;
		private bool xIsEditable;
		private bool mOptionFlag;
		private bool mLayoutFlag;
		private bool mViewFlag;
		private ReportsName xPreviousReportType;
		private string mReportTag;
		private TableView xTableView;
		private TableView xTableViewFooter;
		private double mButtonWidth;
		
		#endregion variables

		public Action<Pelralix.TradeTiger.Global.ReportsName, DataRow> OnDetailsReport;
		public Action OnUpdateDetailsReport;
		public Action<Pelralix.TradeTiger.Global.ReportsName, string,
			List<Pelralix.TradeTiger.Global.MarketWatchItem>> OnAddInMarketWatch;
		#region OnLoadReportWindow

		private Action<ReportOptions, string> _OnLoadReportWindow;
		public event Action<ReportOptions, string> OnLoadReportWindow {
			// Delegates are immutable, so Combine builds a new list. CompareExchange installs it
			// only if the field still equals the snapshot wasp. If another thread changed it
			// first, the returned value differs and the loop retries, so concurrent subscribers
			// are never lost.
			add {
				Action<ReportOptions, string> p, wasp;
				p = this._OnLoadReportWindow;
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string>)Delegate.Combine(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadReportWindow, sendp, wasp);
				} while (p != wasp);
			}
			// Same retry loop as add. Delegate.Remove yields null once the last handler is
			// removed, so the field becomes null again.
			remove {
				Action<ReportOptions, string> p, wasp;
				p = this._OnLoadReportWindow;
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string>)Delegate.Remove(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadReportWindow, sendp, wasp);
				} while (p != wasp);
			}
		}

		#endregion OnLoadReportWindow

		#region OnLoadCurrReportWindow

		private Action<ReportOptions, string,
										Constants.RptLmtStatememtFrom> _OnLoadCurrReportWindow;
		public event Action<ReportOptions, string,
										Constants.RptLmtStatememtFrom> OnLoadCurrReportWindow {
			// Uses the same compare-and-swap add and remove pattern as OnLoadReportWindow, with an
			// extra statement-source argument.
			add {
				Action<ReportOptions, string, Constants.RptLmtStatememtFrom> p, wasp;
				p = this._OnLoadCurrReportWindow;
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string, Constants.RptLmtStatememtFrom>)Delegate.Combine(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadCurrReportWindow, sendp, wasp);
				} while (p != wasp);
			}
			remove {
				Action<ReportOptions, string, Constants.RptLmtStatememtFrom> p, wasp;
				p = this._OnLoadCurrReportWindow;
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string, Constants.RptLmtStatememtFrom>)Delegate.Remove(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadCurrReportWindow, sendp, wasp);
				} while (p != wasp);
			}
		}

		#endregion OnLoadCurrReportWindow
		public Action<string, FundTransferType> OnFundTrasfer;
		public Action<ReportsName> OnInsideRptCustChanged;
		public Action<ReportsName, String, String> OnLimitMouseUp;
		public Action<string> OnShowKYCMsg;

		private string xToolKeyValue;

		#region ToolKey
		/// <summary>
		/// Outside code can assign the key, but only this class can read it.
		/// </summary>
		public string ToolKey {
			private get { return this.xToolKeyValue; }
			set { this.xToolKeyValue = value; }
		}
		#endregion ToolKey

		#region SelectedExchange

		public string SelectedExchange {
			// Returns null for any report type other than the three checked. For example, with
			// TurnOver, if the host is not a TurnOverVM, `as` gives null and `?.` returns null
			// instead of throwing.
			get {
				string exchange = null;
				if (xBasicReportType == ReportsName.NFOrder) {
					var val = xHostObject as NFOrderVM;
					exchange = val?.Exchange;
				}
				else if (xBasicReportType == ReportsName.TurnOver) {
					var val = xHostObject as TurnOverVM;
					exchange = val?.Exchange;
				}
				else if (xBasicReportType == ReportsName.ULWiseMargin) {
					var val = xHostObject as UlMarginVM;
					exchange = val?.Exchange;
				}
				return exchange;
			}
		}
		#endregion SelectedExchange

		public FNOReportWindow() {
			this.InitializeComponent();
			// An interval of 1000 ms means Elapsed is raised about once a second while the timer
			// is enabled.
			mReqTimer = new System.Timers.Timer(1000);
			mReqTimer.Elapsed += new System.Timers.ElapsedEventHandler(RequestTimer_Tick);
		}

		#region ObjMWtoNetPos
		OrderInfo xOrderInfoValue;
		public OrderInfo ObjMWtoNetPos {
			get { return this.xOrderInfoValue; }
			set { this.xOrderInfoValue = value; }
		} 
		#endregion ObjMWtoNetPos

		#region IsEditable
		public bool IsEditable {
			get { return this.xIsEditable; }
			set {
				// Stores only when the value changes. No other side effect happens here.
				if (this.xIsEditable != value) {
					this.xIsEditable = value;
				}
			}
		}
		#endregion IsEditable
		private void RequestTimer_Tick(object sender, System.Timers.ElapsedEventArgs e) {
			try {
				// BeginInvoke queues DownloadCompletedDoEvents on the UI thread and returns at
				// once. This catch therefore covers only scheduling failures. Exceptions thrown
				// later inside DownloadCompletedDoEvents occur on the UI thread.
				this.Dispatcher.BeginInvoke(new Action(() => this.DownloadCompletedDoEvents()));  
			} catch (Exception ex) {
				// Logs the message and the throwing method under a fixed tag, so the timer keeps
				// running.
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.RT.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
	}
}
