/*
 * A WPF user control that shows a DevExpress grid of Tick rows bound to the marketWatchItems
 * BindingList and exposes many events for its host to subscribe to. The constructor builds the
 * XAML tree and sets numeric edit settings on four columns. It then shows or hides report, SAM,
 * disclaimer and scroller elements from Segregation and GeneralSettings flags, and wires
 * list-change, sorting, mouse-up and visible-column handlers. Each event's add and remove
 * accessors update a private delegate field with a compare-exchange retry loop, so handlers
 * attached from different threads are not lost. Static fields are shared by every instance of the
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Threading;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Data;
using DevExpress.Utils;

namespace Pelralix.TradeTiger.MarketWatch
{
	public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Each delegate type declared here has a matching private backing field below that holds
		/// the chain of subscribed handlers.
		/// </summary>
		public delegate void OnExcelOrder(Constants.OrderInstruction orderInstruction, Constants.OrderType orderType, string orderSide, string dataGridName, int quantity, double price, double triggerPrice, double discQty, long orderNumber, string algoName, bool isPortfolioSquareOff);

		public delegate void OnLoadScripShortCutHandler(DynamicDictionary<string, string> dynamicDict);

		public delegate void MouseUpOnMarketWatchHandler(MarketWatchControl thisObject, bool isLTPClicked, Point point);

		public delegate void OnSingleScripAddedHanlder(object tick);

		public delegate void OnSingleScripRemovedHanlder(object tick);

		public delegate void OnMultipleScripRemovedHanlder();

		public delegate void OnAddToUserDefinedHandler(Tick tick);

		public delegate void OnAddInMarketWatchHandler(Tick tick);

		public delegate void OnKeyPressedOnMarketWatchHandler(KeyEventArgs keyEvent, Tick tick);

		public delegate void OnScripListSavedHandler();

		public delegate void OnMarketWatchBuySellHanlder(Tick tick, Constants.BuyOrSell orderSide, iOrderType_Future iOrderType);

		public delegate void EnableDisableOnMarketWatch(bool isMarketWatch);

		public delegate void OnSaveScripListShortCutHandler();

		public delegate void OnMarketWatchBuySellHanlderNew(string scripIds, Constants.BuyOrSell orderSide, Constants.OrderType orderType, long orderNumber, bool isPriceEnabled);

		public delegate void OnScripAddedAfterSortingHanlder();

		public delegate void OnRemoveInvisibleMarketWatchScripsHandler();

		public delegate void OnNECClickHandler(string subName);

		public string Caption;

		public string MWName;

		public string DiffMWName;

		public string ToolWindowKey;

		private bool isInitialized;

		public bool IsMenuVisibleFlag;

		/// <summary>
		/// Bound as the grid's ItemsSource in the constructor, and every add, remove or item change
		/// raises ListChanged into marketWatchItems_ListChanged.
		/// </summary>
		public BindingList<Tick> marketWatchItems = new BindingList<Tick>();

		public string ScripCode = string.Empty;

		public bool isSortFeedResponseCompleted = true;

		public bool isSortRequestRequired = true;

		private Style customStyle;

		private OrderInfo orderInfo;

		private OptionChainInfo optionChainInfo;

		public bool isUserDefine;

		public bool isLoaded;

		public bool cloudLimitForCMW;

		public int scripLimitForCMW;

		private List<Tick> tickBuffer = new List<Tick>();

		private List<Tick> tickBackup = new List<Tick>();

		public BindingList<Tick> tempListForCMW = new BindingList<Tick>();

		/// <summary>
		/// Static, so one dictionary is shared by all market watch controls, each keyed by its own
		/// instance.
		/// </summary>
		public static Dictionary<MarketWatchControl, BindingList<Tick>> SnappedWatchItems = new Dictionary<MarketWatchControl, BindingList<Tick>>();

		private bool preDefine;

		private string path;

		private bool open;

		private bool layout;

		private bool savedCMW;

		private int textFontSize;

		private bool editable;

		private bool autoSave;

		private bool existGMW;

		private BindingList<Tick> checkedList;

		/// <summary>
		/// -1 stands for no row recorded yet, since valid row indexes start at 0.
		/// </summary>
		private int lastRowIndex = -1;

		private GridSortInfo defaultSortInfo = new GridSortInfo("", ListSortDirection.Descending);

		private GridSortInfo currentSortInfo;

		private OnExcelOrder onExcelOrderPush;

		private OnLoadScripShortCutHandler onLoadScripShortCut;

		private MouseUpOnMarketWatchHandler onMouseUpOnMarketWatch;

		private OnSingleScripAddedHanlder onSingleScripAdded;

		private OnSingleScripRemovedHanlder onSingleScripRemoved;

		private OnMultipleScripRemovedHanlder onMultipleScripRemoved;

		private OnAddToUserDefinedHandler onAddToUserDefined;

		private OnAddInMarketWatchHandler onAddInMarketWatch;

		private OnKeyPressedOnMarketWatchHandler onKeyPressedOnMarketWatch;

		private OnScripListSavedHandler onScripListSaved;

		private OnMarketWatchBuySellHanlder onMarketWatchBuySell;

		private EnableDisableOnMarketWatch enableDisableOnMarketWatch;

		private OnSaveScripListShortCutHandler onSaveScripListShortCut;

		private OnMarketWatchBuySellHanlderNew onMarketWatchBuySellNew;

		private OnScripAddedAfterSortingHanlder onScripAddedAfterSorting;

		private OnRemoveInvisibleMarketWatchScripsHandler onRemoveInvisibleMarketWatchScrips;

		private OnNECClickHandler onNECClick;

		private Action<Constants.NewsNeventsModuleType, MarketWatchItem> newsNeventsHandler;

		/// <summary>
		/// The two flags after this are plain fields with no locking, so any access to them happens
		/// on whichever thread calls in.
		/// </summary>
		private bool isBusy;

		private bool isRefreshPending;

		private TableViewHitInfo lastHitInfo;

		public List<MarketWatchItem> lstExistingMWItems = new List<MarketWatchItem>();

		public static readonly DependencyProperty IsColumnCheckedProperty = DependencyProperty.Register("", typeof(bool?), typeof(UserControl), new PropertyMetadata(false));

		public static string exportToExcelfilename = "";

		/// <summary>
		/// Static, so it holds a single control reference for the whole application rather than one
		/// per instance.
		/// </summary>
		public static MarketWatchControl ThisObject = null;

		public SnapToExcelList oSnapToExcel;

		internal bool isUpdating;

		/// <summary>
		/// Static and shared by all instances, keyed by string.
		/// </summary>
		private static Dictionary<string, List<string>> savedLists = new Dictionary<string, List<string>>();

		/// <summary>
		/// Backing field for the PropertyChanged notifications of INotifyPropertyChanged.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;


		/// <summary>
		/// Only builds the XAML tree: none of the grid settings, flag-driven visibility, handler
		/// wiring or ItemsSource binding of the parameterless constructor runs, and the argument is
		/// ignored.
		/// </summary>
		public MarketWatchControl(bool isDummy)
		{
			InitializeComponent();
		}

		public MarketWatchControl()
		{
			// Any exception in setup is caught and passed to
			// GeneralEvents.Reference.RaiseException instead of being thrown, so the control can
			// still be created with only the steps before the failure applied.
			try {
				InitializeComponent();
				// Each column gets its own TextEditSettings instance from the factory rather than
				// one shared object.
				grdCol8.EditSettings = CreateNumericEditSettings();
				grdCol23.EditSettings = CreateNumericEditSettings();
				grdCol41.EditSettings = CreateNumericEditSettings();
				grdCol42.EditSettings = CreateNumericEditSettings();
				// The flags are tested in order and the first true one wins, so
				// IsAllReportsEnabled overrides the other two; if none is set, the buttons keep
				// the visibility declared in XAML.
				if (Segregation.IsAllReportsEnabled) {
					btnEquityReport1.Visibility = Visibility.Visible;
					btnEquityReport2.Visibility = Visibility.Visible;
					btnCommodityReport.Visibility = Visibility.Visible;
					btnEquityReport3.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsEquityReportEnabled) {
					btnEquityReport1.Visibility = Visibility.Visible;
					btnEquityReport2.Visibility = Visibility.Visible;
					btnCommodityReport.Visibility = Visibility.Collapsed;
					btnEquityReport3.Visibility = Visibility.Visible;
				}
				else if (Segregation.IsCommodityReportEnabled) {
					btnEquityReport1.Visibility = Visibility.Collapsed;
					btnEquityReport2.Visibility = Visibility.Collapsed;
					btnCommodityReport.Visibility = Visibility.Visible;
					btnEquityReport3.Visibility = Visibility.Collapsed;
				}
				if (Segregation.IsSAMEnabled) {
					btnSAM.Visibility = Visibility.Visible;
				}
				else {
					btnSAM.Visibility = Visibility.Collapsed;
				}
				// Called before the menu, line and font settings below are read, so those settings
				// are applied after it has run.
				this.InitializeControl();
				this.SetColumnVisibility();
				IsMenuVisibleFlag = GeneralSettings.Instance.ShowMenuInMW;
				this.IsHorizontalLineVisible = GeneralSettings.Instance.GridHorzLines;
				this.IsMenuVisible(GeneralSettings.Instance.ShowMenuInMW);
				// Subscribed before ItemsSource is assigned, so the handler is attached before the
				// grid starts observing the list.
				marketWatchItems.ListChanged += marketWatchItems_ListChanged;
				// The cast truncates toward zero, so a font size of 12.75 is stored as 12.
				textFontSize = (int)MKTSettings.Reference.TextFont.Size;
				if (GeneralSettings.Instance.ShowDisclaimer) {
					// Row 2 of grdMenu gets a height of 24 when the disclaimer setting is on and 0
					// otherwise; for the Lite app id this row is removed later in the constructor.
					grdMenu.RowDefinitions[2].Height = new GridLength(24d);
				}
				else {
					grdMenu.RowDefinitions[2].Height = new GridLength(0d);
				}
				// Hooked before ItemsSource is set, so a sort raised while binding is also seen by
				// gridControl_StartSorting.
				gridControl.StartSorting += gridControl_StartSorting;
				gridControl.ItemsSource = marketWatchItems;
				gridControl.PreviewMouseUp += gridControl_PreviewMouseUp;
				grdView.ShowGroupPanel = false;
				grdView.AllowGrouping = false;
				if (!Segregation.IsExtendedColumnEnabled) {
					grdCol57.Visible = false;
					grdCol57.ShowInColumnChooser = false;
				}
				// AddValueChanged calls View_VisibleColumnsChanged every time the view's
				// VisibleColumns value changes, such as when the user shows or hides a column.
				DependencyPropertyDescriptor.FromProperty(GridViewBase.VisibleColumnsProperty, typeof(GridViewBase)).AddValueChanged(gridControl.View, View_VisibleColumnsChanged);
				grdView.AllowFilterEditor = DefaultBoolean.False;
				grdView.AllowColumnFiltering = false;
				if (Constants.AppID == Constants.AppIDs.Lite) {
					lblDisclaimer.Visibility = Visibility.Collapsed;
					// This runs after the height assignment above, so for the Lite app the row
					// whose height was just set is removed outright, and every row after it shifts
					// down one index.
					grdMenu.RowDefinitions.RemoveAt(2);
				}
				else {
					lblDisclaimer.Visibility = Visibility.Visible;
				}
				// The ListChanged handler is attached only to this instance; a list assigned later
				// through the CheckedList setter does not get CheckedList_ListChanged attached.
				this.CheckedList = new BindingList<Tick>();
				this.CheckedList.ListChanged += CheckedList_ListChanged;
				// The `as` cast gives null when the data controller is not a BaseGridController,
				// and in that case the setting is skipped.
				BaseGridController controller = gridControl.DataController as BaseGridController;
				if (controller != null) {
					// With this off, the grid does not move a row to its new sorted position at
					// the moment one of its values changes.
					controller.ImmediateUpdateRowPosition = false;
				}
				ucScroller.Visibility = Segregation.IsScrollerEnabled ? Visibility.Visible : Visibility.Collapsed;
			}
			catch (Exception ex) {
				GeneralEvents.Reference.RaiseException(this, ex.ToString());
			}
		}

		/// <summary>
		/// Builds a numeric-mask edit setting, and MaskUseAsDisplayFormat makes the mask format the
		/// shown cell text as well, not only the value while it is being edited.
		/// </summary>
		private static TextEditSettings CreateNumericEditSettings()
		{
			TextEditSettings settings = new TextEditSettings();
			settings.Mask = "";
			settings.MaskType = MaskType.Numeric;
			settings.MaskUseAsDisplayFormat = true;
			return settings;
		}

		public bool isPreDefine {
			get {
				return this.preDefine;
			}
			set {
				this.preDefine = value;
			}
		}

		public string Path {
			get {
				return this.path;
			}
			set {
				this.path = value;
			}
		}

		public bool isOpen {
			get {
				return this.open;
			}
			set {
				this.open = value;
			}
		}

		public bool isLayout {
			get {
				return this.layout;
			}
			set {
				this.layout = value;
			}
		}

		/// <summary>
		/// True only when oSnapToExcel, its tExcel and its tDicTicks are all non-null; a null at
		/// any level gives false, never an exception.
		/// </summary>
		public bool IsSnapToExcelOpened {
			get {
				if (oSnapToExcel != null) {
					if (oSnapToExcel.tExcel != null) {
						return oSnapToExcel.tDicTicks != null;
					}
				}
				return false;
			}
		}

		public bool IsSavedCMW {
			get {
				return this.savedCMW;
			}
			set {
				this.savedCMW = value;
			}
		}

		/// <summary>
		/// Write-only: assigning a value passes it straight to SetData, and there is no getter to
		/// read it back.
		/// </summary>
		public MarketWatchVO TickSource {
			set {
				this.SetData(value);
			}
		}

		public bool IsEditable {
			get {
				return this.editable;
			}
			set {
				this.editable = value;
			}
		}

		public bool IsAutoSave {
			get {
				return this.autoSave;
			}
			set {
				this.autoSave = value;
			}
		}

		public bool IsExistGMW {
			get {
				return this.existGMW;
			}
			set {
				this.existGMW = value;
			}
		}

		/// <summary>
		/// Has no backing field and reads and writes ShowHorizontalLines on grdView directly, so it
		/// reflects the view's current state.
		/// </summary>
		public bool IsHorizontalLineVisible {
			get {
				return this.grdView.ShowHorizontalLines;
			}
			set {
				this.grdView.ShowHorizontalLines = value;
			}
		}

		/// <summary>
		/// Stored in a dependency property as a nullable bool, so it can hold true, false or null;
		/// the registered default is false.
		/// </summary>
		public bool? IsColumnChecked {
			get {
				return (bool?)GetValue(MarketWatchControl.IsColumnCheckedProperty);
			}
			set {
				SetValue(MarketWatchControl.IsColumnCheckedProperty, value);
			}
		}

		public BindingList<Tick> CheckedList {
			get {
				return this.checkedList;
			}
			set {
				this.checkedList = value;
			}
		}

		/// <summary>
		/// A delegate is immutable, so Combine builds a new chain, and CompareExchange stores it
		/// only if the field still holds the chain that was read. If another thread changed the
		/// field meanwhile, the returned value differs from original and the loop retries with it.
		/// With no subscribers, Combine(null, h) yields h, and the first compare succeeds.
		/// </summary>
		public event OnExcelOrder OnExcelOrderPush {
			add {
				OnExcelOrder current = this.onExcelOrderPush;
				OnExcelOrder original;
				do {
					original = current;
					OnExcelOrder updated = (OnExcelOrder)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnExcelOrder>(ref this.onExcelOrderPush, updated, original);
				}
				while (current != original);
			}
			// Delegate.Remove takes out the last occurrence of the handler; removing one that was
			// never added leaves the chain as it was, so the compare succeeds and the loop ends
			// after one pass.
			remove {
				OnExcelOrder current = this.onExcelOrderPush;
				OnExcelOrder original;
				do {
					original = current;
					OnExcelOrder updated = (OnExcelOrder)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnExcelOrder>(ref this.onExcelOrderPush, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free retry loop as OnExcelOrderPush, here on the onLoadScripShortCut
		/// field.
		/// </summary>
		public event OnLoadScripShortCutHandler OnLoadScripShortCut {
			add {
				OnLoadScripShortCutHandler current = this.onLoadScripShortCut;
				OnLoadScripShortCutHandler original;
				do {
					original = current;
					OnLoadScripShortCutHandler updated = (OnLoadScripShortCutHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnLoadScripShortCutHandler>(ref this.onLoadScripShortCut, updated, original);
				}
				while (current != original);
			}
			remove {
				OnLoadScripShortCutHandler current = this.onLoadScripShortCut;
				OnLoadScripShortCutHandler original;
				do {
					original = current;
					OnLoadScripShortCutHandler updated = (OnLoadScripShortCutHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnLoadScripShortCutHandler>(ref this.onLoadScripShortCut, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same compare-exchange loop on onMouseUpOnMarketWatch; adding one handler twice
		/// puts it in the chain twice, so it runs twice per raise.
		/// </summary>
		public event MouseUpOnMarketWatchHandler OnMouseUpOnMarketWatch {
			add {
				MouseUpOnMarketWatchHandler current = this.onMouseUpOnMarketWatch;
				MouseUpOnMarketWatchHandler original;
				do {
					original = current;
					MouseUpOnMarketWatchHandler updated = (MouseUpOnMarketWatchHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<MouseUpOnMarketWatchHandler>(ref this.onMouseUpOnMarketWatch, updated, original);
				}
				while (current != original);
			}
			remove {
				MouseUpOnMarketWatchHandler current = this.onMouseUpOnMarketWatch;
				MouseUpOnMarketWatchHandler original;
				do {
					original = current;
					MouseUpOnMarketWatchHandler updated = (MouseUpOnMarketWatchHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<MouseUpOnMarketWatchHandler>(ref this.onMouseUpOnMarketWatch, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free add and remove loop, applied to onSingleScripAdded.
		/// </summary>
		public event OnSingleScripAddedHanlder OnSingleScripAdded {
			add {
				OnSingleScripAddedHanlder current = this.onSingleScripAdded;
				OnSingleScripAddedHanlder original;
				do {
					original = current;
					OnSingleScripAddedHanlder updated = (OnSingleScripAddedHanlder)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnSingleScripAddedHanlder>(ref this.onSingleScripAdded, updated, original);
				}
				while (current != original);
			}
			remove {
				OnSingleScripAddedHanlder current = this.onSingleScripAdded;
				OnSingleScripAddedHanlder original;
				do {
					original = current;
					OnSingleScripAddedHanlder updated = (OnSingleScripAddedHanlder)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnSingleScripAddedHanlder>(ref this.onSingleScripAdded, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free add and remove loop, applied to onSingleScripRemoved.
		/// </summary>
		public event OnSingleScripRemovedHanlder OnSingleScripRemoved {
			add {
				OnSingleScripRemovedHanlder current = this.onSingleScripRemoved;
				OnSingleScripRemovedHanlder original;
				do {
					original = current;
					OnSingleScripRemovedHanlder updated = (OnSingleScripRemovedHanlder)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnSingleScripRemovedHanlder>(ref this.onSingleScripRemoved, updated, original);
				}
				while (current != original);
			}
			remove {
				OnSingleScripRemovedHanlder current = this.onSingleScripRemoved;
				OnSingleScripRemovedHanlder original;
				do {
					original = current;
					OnSingleScripRemovedHanlder updated = (OnSingleScripRemovedHanlder)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnSingleScripRemovedHanlder>(ref this.onSingleScripRemoved, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free add and remove loop, applied to onMultipleScripRemoved; its
		/// delegate takes no arguments.
		/// </summary>
		public event OnMultipleScripRemovedHanlder OnMultipleScripRemoved {
			add {
				OnMultipleScripRemovedHanlder current = this.onMultipleScripRemoved;
				OnMultipleScripRemovedHanlder original;
				do {
					original = current;
					OnMultipleScripRemovedHanlder updated = (OnMultipleScripRemovedHanlder)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnMultipleScripRemovedHanlder>(ref this.onMultipleScripRemoved, updated, original);
				}
				while (current != original);
			}
			remove {
				OnMultipleScripRemovedHanlder current = this.onMultipleScripRemoved;
				OnMultipleScripRemovedHanlder original;
				do {
					original = current;
					OnMultipleScripRemovedHanlder updated = (OnMultipleScripRemovedHanlder)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnMultipleScripRemovedHanlder>(ref this.onMultipleScripRemoved, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free add and remove loop, applied to onAddToUserDefined.
		/// </summary>
		public event OnAddToUserDefinedHandler OnAddToUserDefined {
			add {
				OnAddToUserDefinedHandler current = this.onAddToUserDefined;
				OnAddToUserDefinedHandler original;
				do {
					original = current;
					OnAddToUserDefinedHandler updated = (OnAddToUserDefinedHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnAddToUserDefinedHandler>(ref this.onAddToUserDefined, updated, original);
				}
				while (current != original);
			}
			remove {
				OnAddToUserDefinedHandler current = this.onAddToUserDefined;
				OnAddToUserDefinedHandler original;
				do {
					original = current;
					OnAddToUserDefinedHandler updated = (OnAddToUserDefinedHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnAddToUserDefinedHandler>(ref this.onAddToUserDefined, updated, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Uses the same lock-free add and remove loop, applied to onAddInMarketWatch; removing the
		/// last handler sets the field back to null.
		/// </summary>
		public event OnAddInMarketWatchHandler OnAddInMarketWatch {
			add {
				OnAddInMarketWatchHandler current = this.onAddInMarketWatch;
				OnAddInMarketWatchHandler original;
				do {
					original = current;
					OnAddInMarketWatchHandler updated = (OnAddInMarketWatchHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<OnAddInMarketWatchHandler>(ref this.onAddInMarketWatch, updated, original);
				}
				while (current != original);
			}
			remove {
				OnAddInMarketWatchHandler current = this.onAddInMarketWatch;
				OnAddInMarketWatchHandler original;
				do {
					original = current;
					OnAddInMarketWatchHandler updated = (OnAddInMarketWatchHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<OnAddInMarketWatchHandler>(ref this.onAddInMarketWatch, updated, original);
				}
				while (current != original);
			}
		}
	}
}
