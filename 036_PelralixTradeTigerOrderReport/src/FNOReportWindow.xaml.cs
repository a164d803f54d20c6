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
		private GeneralVM xHostObject; 
		private BarButtonItem xButtonItem;

		#region variables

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

		/// <summary>
		/// Backing delegate for OnLoadReportWindow; the add and remove accessors below update it
		/// without a lock.
		/// </summary>
		private Action<ReportOptions, string> _OnLoadReportWindow;
		public event Action<ReportOptions, string> OnLoadReportWindow {
			add {
				Action<ReportOptions, string> p, wasp;
				p = this._OnLoadReportWindow;
				// Lock-free subscribe. If another thread replaces the delegate between the read
				// and CompareExchange, the returned value differs from wasp, so the combine is
				// retried against the newer list. No handler is lost.
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string>)Delegate.Combine(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadReportWindow, sendp, wasp);
				} while (p != wasp);
			}
			remove {
				Action<ReportOptions, string> p, wasp;
				p = this._OnLoadReportWindow;
				// Same retry loop as add. Delegate.Remove on a handler that is not subscribed
				// returns the list unchanged, so the loop still ends.
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string>)Delegate.Remove(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadReportWindow, sendp, wasp);
				} while (p != wasp);
			}
		}

		#endregion OnLoadReportWindow

		#region OnLoadCurrReportWindow

		/// <summary>
		/// Backing delegate for OnLoadCurrReportWindow, guarded by the same CompareExchange pattern
		/// as OnLoadReportWindow.
		/// </summary>
		private Action<ReportOptions, string,
										Constants.RptLmtStatememtFrom> _OnLoadCurrReportWindow;
		public event Action<ReportOptions, string,
										Constants.RptLmtStatememtFrom> OnLoadCurrReportWindow {
			add {
				Action<ReportOptions, string, Constants.RptLmtStatememtFrom> p, wasp;
				p = this._OnLoadCurrReportWindow;
				// Retries until the combined delegate is stored against the value it was built
				// from.
				do {
					wasp = p;
					var sendp = (Action<ReportOptions, string, Constants.RptLmtStatememtFrom>)Delegate.Combine(wasp, value);
					p = System.Threading.Interlocked.CompareExchange(ref this._OnLoadCurrReportWindow, sendp, wasp);
				} while (p != wasp);
			}
			remove {
				Action<ReportOptions, string, Constants.RptLmtStatememtFrom> p, wasp;
				p = this._OnLoadCurrReportWindow;
				// Retries until the reduced delegate is stored against the value it was built
				// from.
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
		public string ToolKey {
			private get { return this.xToolKeyValue; }
			set { this.xToolKeyValue = value; }
		}
		#endregion ToolKey

		#region SelectedExchange

		/// <summary>
		/// Returns null for any report type other than NFOrder, TurnOver and ULWiseMargin, and also
		/// when xHostObject is not the view model that matches the report type.
		/// </summary>
		public string SelectedExchange {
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
			// The timer fires every 1000 ms. Its Elapsed event is raised on a thread-pool thread,
			// not the UI thread.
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
				if (this.xIsEditable != value) {
					this.xIsEditable = value;
				}
			}
		}
		#endregion IsEditable
		private void RequestTimer_Tick(object sender, System.Timers.ElapsedEventArgs e) {
			try {
				// Elapsed does not run on the UI thread, so the work is queued onto the Dispatcher
				// before it touches any controls. BeginInvoke only queues the call, so exceptions
				// thrown inside DownloadCompletedDoEvents are not caught by this try block.
				this.Dispatcher.BeginInvoke(new Action(() => this.DownloadCompletedDoEvents()));  
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.RT.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		/// <summary>
		/// Sets up the pane for the current xBasicReportType: it binds the view model, shows the
		/// pending-data warning, applies the one-shot filter and styles the grid. Any exception is
		/// logged and swallowed, so a failure part-way leaves the remaining steps undone.
		/// </summary>
		private void DownloadCompleted() {
			try {
				GlobalDataModule.IsDetailsDialogOpen = true;
				GlobalDataModule.IsOtherOptionsOpen = true;

				this.ReportOpenInvoke();

				#region cfn
				// Back office users and dealers always get SegregateControl(false). Clients get it
				// only when advanced orders are enabled or separate report windows are turned off.
				if (UserInfo.UserId == Constants.User.BackOffice || UserInfo.UserId == Constants.User.Dealer
					|| (UserInfo.UserId == Constants.User.Client
					&& (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled || !Global.UserSettings.GetInstance().ShowSeparateReportsWnd))) { this.SegregateControl(false); }
				#endregion cfn

				#region GetReportMode
				this.GetReportMode();
				#endregion GetReportMode

				#region NFOD 
				if (this.xBasicReportType == ReportsName.NFOrder) {
					#region nfod
					this.xHostObject = LinksModuleDLL.GetOrderValueObject();
					// The handler is attached every time this branch runs with a freshly fetched
					// host object.
					this.xHostObject.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HostObjectPropertyChanged);
					int myStockOrder = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Columns.Count;
					int iStockOrderCount = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Rows.Count; 
					// The table has a schema (columns) but no rows yet. Only the back office user
					// sees the balloon.
					if (myStockOrder > 0 && iStockOrderCount == 0) {
						if (UserInfo.UserId == Constants.User.BackOffice) {
							PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
						}
					}
					this.SwitchToNFOReporting();
					this.SetTableViewStyle();
					this.InitializeTimer();
					// mFilter is a one-shot value. It is copied into the view model and then
					// cleared, so later reloads do not reapply it.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as NFOrderVM; if (vmi != null) { vmi.OrdMsgExchange = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.ReportOpenInvoke(this.xHostObject);
					#endregion nfod
				}
				#endregion NFOD

				#region UT

				else if (this.xBasicReportType == ReportsName.TurnOver) {
					#region ut
					// Same pending-data check as NFOrder, but made against the net position table
					// before the turnover host object is fetched.
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Columns.Count > 0)  {
						if (RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count == 0) {
							if (UserInfo.UserId == Constants.User.BackOffice) {
								PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
							}
						}
					}
					this.xHostObject = LinksModuleDLL.GetTurnOverValueObject();
					this.ReportOpenInvoke(this.xHostObject);
					this.InitializeTimer();
					this.SwitchReportListByExchange(this.ReportType, null);
					this.SetTableViewStyle();
					// One-shot filter, consumed and cleared exactly as in the NFOrder branch.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as TurnOverVM; if (vmi != null) { vmi.TurnType = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.SetRePositionAddToMarketWatch();
					// Only the TurnOver branch builds the row/cell menu here.
					this.AddButtons();  
					#endregion ut
				}
				#endregion UT

				#region ULM
				else if (this.xBasicReportType == ReportsName.ULWiseMargin) {
					#region ULM
					// Pending-data check against the UL-wise margin table; the balloon is shown to
					// back office users only.
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Columns.Count >  0) { 
					if (RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Count == 0) {
						if (UserInfo.UserId == Constants.User.BackOffice) {
						PresentationControls.ProvideBallonMsg(GlobalDataModule.tsDataSetObj, "Your order is being forwarded to exchange", BrushColor.WrongIndication);
					       }
					}
					}
					this.xHostObject = LinksModuleDLL.GetULWiseMarginValueObject();
					this.ReportOpenInvoke(this.xHostObject);
					this.SwitchReportListByExchange(this.ReportType, null);
					this.SetTableViewStyle();
					this.InitializeTimer();
					// One-shot filter mapped onto UlType, then cleared.
					if (!string.IsNullOrEmpty(mFilter)) {
						var vmi = this.xHostObject as UlMarginVM; if (vmi != null) { vmi.UlType = mFilter; }
						this.mFilter = string.Empty;
					}
					this.OnAfterReportDataBind();
					this.SetRePositionAddToMarketWatch();
					this.UpdateHeaderAndFooter();   
					#endregion ULM
				}
				#endregion ULM
				#region SOA
				else if (this.xBasicReportType == ReportsName.StatementOfAccount || this.xBasicReportType == ReportsName.TradeAccBook) {
					this.SegregateControl(false);
					this.SetRePositionAddToMarketWatch();
					this.UpdateHeaderAndFooter();  
				}
				#endregion SOA
				#region OB or TB
				else if (this.xBasicReportType == ReportsName.OrderBook || this.xBasicReportType == ReportsName.TradeBook) {
					this.UpdateHeaderAndFooter();
					this.SetTableViewStyle();
				}
				#endregion OB or TB
				#region default
				else {
					this.UpdateHeaderAndFooter();
				}
				#endregion default
				this.ConfigVisibleMore();
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.DC.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}

		#region ApplyDisColSet
		/// <summary>
		/// Reapplies the saved column set and sort. It does nothing when mSortCol is null or, after
		/// trimming, does not pass IsValidColumnSet.
		/// </summary>
		private void ApplyDisColSet() {
			try {
				if (mSortCol != null) {
					if (mSortCol.Trim().IsValidColumnSet()) {
						if (this.ReportType == ReportsName.NFOrder) {
							this.gvNFOrder.ApplySortList(mSortCol.Trim());
							// The grid filter is cleared and disabled before RefreshData.
							// ApplyFilter then reapplies any pending shortcut filter.
							this.gvNFOrder.FilterCriteria = null;
							this.gvNFOrder.IsFilterEnabled = false;
							this.gvNFOrder.RefreshData();
							this.ApplyFilter();
							this.ApplyGridColumns(this.gvNFOrder, true);
							this.GetReportMode();
							this.SetTableViewConfig(this.gvNFOrder);
							this.SetTableViewStyle();
						}
						else {
							// For TurnOver with RetainTurnOverFilter set, the user's filter is
							// captured before it is cleared and restored after the refresh. For
							// every other report the filter stays cleared.
							CriteriaOperator savedFilter = null;
							if (this.ReportType == ReportsName.TurnOver) {
								if (GlobalDataModule.RetainTurnOverFilter) {
									savedFilter = this.gvDetailsReport.FilterCriteria;
								}
							}
							this.gvDetailsReport.ApplySortList(mSortCol.Trim());
							this.gvDetailsReport.FilterCriteria = null;
							this.gvDetailsReport.IsFilterEnabled = false;
							this.gvDetailsReport.RefreshData();
							if (savedFilter != null) {
								this.gvDetailsReport.FilterCriteria = savedFilter;
								// OnAfterReportDataBind runs here only when a saved filter was
								// restored.
								this.OnAfterReportDataBind();
							}
							this.gvDetailsReport.View.MoveFirstRow();
							this.ApplyGridColumns(this.gvDetailsReport, true);
							this.SetTableViewConfig(this.gvDetailsReport);
							if (this.ReportType == ReportsName.Positions) {
								// colAction is added only once, because of the null check, and it
								// starts hidden. Captions are reassigned so that the new column
								// gets one.
								if (this.gvDetailsReport.Columns["colAction"] == null) {
									GridColumnCollection columns = this.gvDetailsReport.Columns;
									GridColumn actionColumn = new GridColumn();
									actionColumn.FieldName = "colAction";
									columns.Add(actionColumn);
									this.gvDetailsReport.Columns["colAction"].Visible = false;
									this.AssignColumnCaptions();
								}
								if (this.gvDetailsReport.Columns["colAction"] != null) {
									// The cell template is set on every call, including when the
									// column already existed.
									this.gvDetailsReport.Columns["colAction"].CellTemplate = this.FindResource("ActionCellTemplate") as DataTemplate;
								}
							}
							this.SetRePositionAddToMarketWatch();
						}
					}
				}
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.ADCS.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion ApplyDisColSet

		#region ApplyFilter
		private void ApplyFilter() {
			try {
				// The shortcut filter is also one-shot. It is cleared after use, so the next
				// ApplyFilter call does nothing until it is set again.
				if (!string.IsNullOrEmpty(RptFilterFromShorcuts)) {
						this.SmartFiltering(RptFilterFromShorcuts);
						this.RptFilterFromShorcuts = string.Empty;
				}
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.AF.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion ApplyFilter
		
		#region AddButtons
		private void AddButtons() {
			try {
				// The menu is cleared first so that repeated calls do not add duplicate items.
				this.gvOtherReports.RowCellMenuCustomizations.Clear();
				// xButtonItem is reused as a scratch field. Each item gets a new instance, so
				// earlier menu entries keep their own settings.
				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "Download &2 Excel";
				xButtonItem.Tag = ReportOptions.ExportToExcel;
				xButtonItem.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
				// Every item shares btnItemClick_Click, which tells the items apart by their
				// ReportOptions Tag.
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Preview 2 Excel";
				xButtonItem.Tag = ReportOptions.QuickExportToExcel;
				xButtonItem.KeyGesture = new KeyGesture(Key.Q, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				// The client details export is left out of the menu for the LocationUI user type.
				if (UserInfo.UserType != Constants.UserType.LocationUI) {
					xButtonItem = new BarButtonItem();
					xButtonItem.Content = "Detailed &1";
					xButtonItem.ToolTip = "Download Client Details Report";
					xButtonItem.Tag = ReportOptions.DetailsWithOption;
					xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
					this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);
				}
				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Summary 3";
				xButtonItem.Tag = ReportOptions.Summary;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "Client &5";
				xButtonItem.Tag = ReportOptions.ClientSummary;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "P&rint Preview 6";
				xButtonItem.Tag = ReportOptions.Print;
				xButtonItem.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "S&ave 7";
				xButtonItem.Tag = ReportOptions.Save;
				xButtonItem.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				xButtonItem = new BarButtonItem();
				xButtonItem.ToolTip = "&Graphs"; 
				// Statement of account and trade account book always show "Show graphs". Other
				// reports show "Show Dynamic Reports" only when DynamicRep is enabled for the
				// client.
				if (this.ReportType == ReportsName.StatementOfAccount || this.ReportType == ReportsName.TradeAccBook) {
					xButtonItem.Content = "Show graphs";
				}
				else if (Global.UserSettings.GetInstance().DynamicRep) {
					xButtonItem.Content = "Show Dynamic Reports";
				}
				else {
					xButtonItem.Content = "Show graphs";
				}
				xButtonItem.Tag = ReportOptions.ShowGraphs;
				xButtonItem.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);

				// The separator sets Power Grid apart from the export, print and save items above
				// it.
				BarItemLinkSeparator id = new BarItemLinkSeparator();
				this.gvOtherReports.RowCellMenuCustomizations.Add(id);

				xButtonItem = new BarButtonItem();
				xButtonItem.Content = "&Power Grid ...";
				xButtonItem.Tag = ReportOptions.ShowCustomReport;
				xButtonItem.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
				this.gvOtherReports.RowCellMenuCustomizations.Add(xButtonItem);
			} catch (Exception ex) {
				GeneralEvents.Write(GeneralEvents.Reference, "FNORW.AB.T_1_", ex.Message + "." + ex.TargetSite);
			}
		}
		#endregion AddButtons
	}
}
