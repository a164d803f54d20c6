using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.AddScrip
{
	public partial class AddScripControl : UserControl, IComponentConnector
	{
		private void txtIndices_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(this.txtIndices.Text))
				{
					this.lvIndices.ItemsSource = null;
					this.lvIndices.Items.Clear();
				}
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, e2.Message + "  StackTrace " + e2.ToString());
			}
		}
		private void tabAddScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (e.AddedItems.Count > 0 && ((TabItem)e.AddedItems[0]).Header.ToString() == "DE")
				{
					return;
				}
				if (Constants.AppID == Constants.AppIDs.TradeTiger && Constants.UserTypeType == Constants.UserType.Advisory && this.tabAddScrip.SelectedItem as TabItem == this.tbCommodity && this.commodityView != null)
				{
					this.commodityView.Refresh();
				}
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, e2.Message + "  StackTrace " + e2.ToString());
			}
		}
		private void txtScrNameEq_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			string empty = string.Empty;
			if (e.SystemKey != Key.None || e.Key == Key.None)
			{
				empty = "key pressed key:" + e.Key.ToString() + "numberpqd pkey" + Keyboard.Modifiers.ToString() + " system key:" + e.SystemKey.ToString();
			}
			this.txtScrName_KeyUp(sender, e, empty);
		}
		private void txtScrNameEq_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				this.txtScrName_KeyUp(sender, e, "PreviewKeyUP");
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, e2.Message + "  StackTrace " + e2.ToString());
			}
		}
		private void txtScrNameEq_KeyDown(object sender, KeyEventArgs e)
		{
			this.txtScrName_KeyUp(sender, e, "KEY_DOWN");
		}
		private void txtScrNameEq_KeyUp(object sender, KeyEventArgs e)
		{
			this.txtScrName_KeyUp(sender, e, "KEYUP");
		}
		private void txtScrNameEq_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.F1) && e.ClickCount == 1)
			{
				this.isAddScripFocused = !this.isAddScripFocused;
			}
		}
		public void LoadDerExipreDate(bool isLoadAgain = false)
		{
			try
			{
				if (this.cmbDerExpiryDate.Visibility == Visibility.Collapsed || this.cmbScripDerivative.SelectedItem == null || this.cmbInstrumentTypeDerivative.SelectedItem == null)
				{
					return;
				}
				string uniqueInstrumentID = Convert.ToString(this.cmbScripDerivative.SelectedItem);
				if (!(this.PreviousDecUniqueId != uniqueInstrumentID) && !isLoadAgain)
				{
					return;
				}
				this.PreviousDecUniqueId = uniqueInstrumentID;
				this.cmbDerExpiryDate.ItemsSource = null;
				this.cmbDerExpiryDate.Items.Clear();
				List<string> source = null;
				Dictionary<string, DerScripMaster> dictionary;
				switch (this.cmbInstrumentTypeDerivative.SelectedIndex)
				{
				case 0:
				case 1:
					dictionary = ((this.cmbInstrumentTypeDerivative.SelectedIndex == 0) ? this.dictNfoFutData : this.dictNfoOptData);
					if (dictionary != null)
					{
						source = (from p in dictionary.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
					}
					break;
				default:
				{
					if (this.dictNfoFutData != null)
					{
						source = (from p in this.dictNfoFutData.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
					}
					if (this.dictNfoOptData != null)
					{
						List<string> list = (from p in this.dictNfoOptData.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
						if (source == null)
						{
							source = list;
						}
						else
						{
							source.AddRange(list);
						}
					}
					break;
				}
				}
				if (source != null && source.Count > 0)
				{
					source = Conversion.SortExpiryDates(source);
					if (uniqueInstrumentID == "EXPIRYSERIES")
					{
						source.Insert(0, "EXPIRYSERIES");
					}
					this.cmbDerExpiryDate.ItemsSource = source;
					this.cmbDerExpiryDate.SelectedIndex = 0;
				}
				else
				{
					this.cmbDerExpiryDate.SelectedIndex = 0;
					GeneralEvents.Reference.RaiseGeneralEvent(this, "No expiry date available for the Scrip UniqueInstrumentID : " + uniqueInstrumentID + " For the selected instrument" + Convert.ToString(this.cmbInstrumentTypeDerivative.SelectedItem));
				}
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, "LoadDerExipreDate : : : : :" + e.Message + "  StackTrace " + e.ToString());
			}
		}
		public void ApplyUserSettingAddScrip()
		{
			try
			{
				if (base.Dispatcher.Thread != Thread.CurrentThread)
				{
					base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.ApplyDerExpirySetting));
				}
				else
				{
					this.ApplyDerExipryTypeChange();
				}
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, "ApplyUserSettingAddScrip : : : : : " + e.Message + "  StackTrace " + e.ToString());
			}
		}
		private void cmbDerExpiryDate_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.cmbDerExpiryDate != null && this.cmbDerExpiryDate.SelectedItem == null)
				{
					this.cmbDerExpiryDate.SelectedIndex = 0;
				}
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, "cmbDerExpiryDate_LostFocus : : : : : " + e2.Message + "  StackTrace " + e2.ToString());
			}
		}
		private void ApplyDerExipryTypeChange()
		{
			if (!AppGlobalSettings.GetInstance().IsShowDerExpiryType && this.cmbDerExpiryDate.Visibility == Visibility.Collapsed)
			{
				this.cmbDerExpiryDate.Visibility = Visibility.Visible;
				this.cmbExpiryDerivative.Visibility = Visibility.Collapsed;
				this.cmbExpiryDerivative.SelectedIndex = 0;
				this.IsAlreadyPreset = true;
			}
			else
			{
				if (AppGlobalSettings.GetInstance().IsShowDerExpiryType && this.cmbExpiryDerivative.Visibility == Visibility.Collapsed)
				{
					this.cmbDerExpiryDate.Visibility = Visibility.Collapsed;
					this.cmbExpiryDerivative.Visibility = Visibility.Visible;
					this.cmbDerExpiryDate.SelectedIndex = 0;
					this.cmbDerExpiryDate.ItemsSource = null;
					this.cmbDerExpiryDate.Items.Clear();
					this.cmbDerExpiryDate.SelectedIndex = 0;
				}
			}
		}
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Uri resourceLocator = new Uri("/Pelralix.TradeTiger.AddScrip;component/addscripcontrol.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				((AddScripControl)target).Loaded += new RoutedEventHandler(this.UserControl_Loaded);
				return;
			case 2:
				this.dckAddScrip = (Grid)target;
				this.dckAddScrip.MouseMove += new MouseEventHandler(this.dckAddScrip_MouseMove);
				return;
			case 3:
				this.tabAddScrip = (TabControl)target;
				this.tabAddScrip.SelectionChanged += new SelectionChangedEventHandler(this.tabAddScrip_SelectionChanged);
				return;
			case 4:
				this.tiEquities = (TabItem)target;
				return;
			case 5:
				this.ncExch = (RadioButton)target;
				this.ncExch.Checked += new RoutedEventHandler(this.ncExch_Checked);
				return;
			case 6:
				this.bcExch = (RadioButton)target;
				this.bcExch.Checked += new RoutedEventHandler(this.bcExch_Checked);
				return;
			case 7:
				this.bothExch = (RadioButton)target;
				this.bothExch.Checked += new RoutedEventHandler(this.bothExch_Checked);
				return;
			case 8:
				this.cmbExchange = (ComboBox)target;
				this.cmbExchange.SelectionChanged += new SelectionChangedEventHandler(this.cmbExchange_SelectionChanged);
				return;
			case 9:
				this.txtScrNameEq = (TextBox)target;
				this.txtScrNameEq.TextChanged += new TextChangedEventHandler(this.txtScrName_TextChanged);
				this.txtScrNameEq.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.txtScrNameEq_GotKeyboardFocus);
				this.txtScrNameEq.PreviewKeyDown += new KeyEventHandler(this.txtScrNameEq_PreviewKeyDown);
				this.txtScrNameEq.PreviewKeyUp += new KeyEventHandler(this.txtScrNameEq_PreviewKeyUp);
				this.txtScrNameEq.KeyDown += new KeyEventHandler(this.txtScrNameEq_KeyDown);
				this.txtScrNameEq.KeyUp += new KeyEventHandler(this.txtScrNameEq_KeyUp);
				this.txtScrNameEq.MouseDoubleClick += new MouseButtonEventHandler(this.txtScrNameEq_MouseDoubleClick);
				return;
			case 10:
				this.lvEquity = (ListView)target;
				this.lvEquity.SelectionChanged += new SelectionChangedEventHandler(this.lvEquity_SelectionChanged);
				return;
			case 11:
				this.chkSelectAllEquity = (CheckBox)target;
				this.chkSelectAllEquity.Unchecked += new RoutedEventHandler(this.chkSelectAllEquity_Unchecked);
				this.chkSelectAllEquity.Checked += new RoutedEventHandler(this.chkSelectAllEquity_Checked);
				this.chkSelectAllEquity.Loaded += new RoutedEventHandler(this.chkSelectAllEquity_Loaded);
				return;
			case 12:
				this.lblAddedScripsEQ = (TextBlock)target;
				return;
			case 13:
				this.tbDerivative = (TabItem)target;
				return;
			case 14:
				this.cmbInstrumentTypeDerivative = (ComboBox)target;
				return;
			case 15:
				this.cmbScripDerivative = (XComboBox)target;
				this.cmbScripDerivative.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				return;
			case 16:
				this.cmbExpiryDerivative = (XComboBox)target;
				this.cmbExpiryDerivative.SelectionChanged += new SelectionChangedEventHandler(this.cmbExpiryDerivative_SelectionChanged);
				this.cmbExpiryDerivative.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				return;
			case 17:
				this.cmbDerExpiryDate = (ComboBox)target;
				this.cmbDerExpiryDate.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				this.cmbDerExpiryDate.LostFocus += new RoutedEventHandler(this.cmbDerExpiryDate_LostFocus);
				return;
			case 18:
				this.btnRefreshDer = (Button)target;
				this.btnRefreshDer.Click += new RoutedEventHandler(this.BtnRefresh_Click);
				return;
			case 19:
				this.cmbCallPutDerivative = (XComboBox)target;
				this.cmbCallPutDerivative.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				return;
			case 20:
				this.cmbOptionStrike = (XComboBox)target;
				this.cmbOptionStrike.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				return;
			case 21:
				this.cmbInstrumentDerivative = (XComboBox)target;
				this.cmbInstrumentDerivative.PreviewKeyDown += new KeyEventHandler(this.cmbScripDerivative_PreviewKeyDown);
				return;
			case 22:
				this.btnShowDer = (Button)target;
				this.btnShowDer.Click += new RoutedEventHandler(this.BtnShow_Click);
				return;
			case 23:
				this.txtShowDer = (TextBox)target;
				this.txtShowDer.TextChanged += new TextChangedEventHandler(this.txtShow_TextChanged);
				this.txtShowDer.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.txtShow_GotKeyboardFocus);
				return;
			case 24:
				this.lvwDerivativeScrips = (ListView)target;
				this.lvwDerivativeScrips.SelectionChanged += new SelectionChangedEventHandler(this.lvwDerivativeScrip_SelectionChanged);
				return;
			case 25:
				this.ChkSelctAllDer = (CheckBox)target;
				this.ChkSelctAllDer.Unchecked += new RoutedEventHandler(this.ChkSelectAllDeri_Unchecked);
				this.ChkSelctAllDer.Checked += new RoutedEventHandler(this.ChkSelectAllDeri_Checked);
				return;
			case 26:
				this.lblAddedDeri = (TextBlock)target;
				return;
			case 27:
				this.tiCurrency = (TabItem)target;
				return;
			case 28:
				this.cmbExchangeCurrency = (XComboBox)target;
				this.cmbExchangeCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				this.cmbExchangeCurrency.SelectionChanged += new SelectionChangedEventHandler(this.cmbExchangeCurrency_SelectionChanged);
				return;
			case 29:
				this.cmbScripCurrency = (XComboBox)target;
				this.cmbScripCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				return;
			case 30:
				this.cmbExpiryCurrency = (XComboBox)target;
				this.cmbExpiryCurrency.SelectionChanged += new SelectionChangedEventHandler(this.cmbExpiryCurrency_SelectionChanged);
				this.cmbExpiryCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				return;
			case 31:
				this.btnRefreshCur = (Button)target;
				this.btnRefreshCur.Click += new RoutedEventHandler(this.BtnRefreshCur_Click);
				return;
			case 32:
				this.cmbCallPutCurrency = (XComboBox)target;
				this.cmbCallPutCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				return;
			case 33:
				this.cmbOptionStrikeCurrency = (XComboBox)target;
				this.cmbOptionStrikeCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				return;
			case 34:
				this.cmbInstrumentCurrency = (XComboBox)target;
				this.cmbInstrumentCurrency.PreviewKeyDown += new KeyEventHandler(this.cmbScripCurrency_PreviewKeyDown);
				return;
			case 35:
				this.btnShowCur = (Button)target;
				this.btnShowCur.Click += new RoutedEventHandler(this.BtnShowCur_Click);
				return;
			case 36:
				this.txtShowCur = (TextBox)target;
				this.txtShowCur.TextChanged += new TextChangedEventHandler(this.txtShowCur_TextChanged);
				this.txtShowCur.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.txtShowCur_GotKeyboardFocus);
				return;
			case 37:
				this.lvwCurrencyScrips = (ListView)target;
				this.lvwCurrencyScrips.SelectionChanged += new SelectionChangedEventHandler(this.lvwCurrencyScrip_SelectionChanged);
				return;
			case 38:
				this.ChkSelectAllCur = (CheckBox)target;
				this.ChkSelectAllCur.Unchecked += new RoutedEventHandler(this.ChkSelectAllCur_Unchecked);
				this.ChkSelectAllCur.Checked += new RoutedEventHandler(this.ChkSelectAllCur_Checked);
				return;
			case 39:
				this.lblAddedCurrency = (TextBlock)target;
				return;
			case 40:
				this.tbCommodity = (TabItem)target;
				return;
			case 41:
				this.cmbExchangeCommodity = (ComboBox)target;
				this.cmbExchangeCommodity.SelectionChanged += new SelectionChangedEventHandler(this.cmbExchangeCommodity_SelectionChanged);
				return;
			case 42:
				this.cmbScripNameCommodity = (ComboBox)target;
				this.cmbScripNameCommodity.SelectionChanged += new SelectionChangedEventHandler(this.cmbScripNameCommodity_SelectionChanged);
				this.cmbScripNameCommodity.KeyUp += new KeyEventHandler(this.cmbScripNameCommodity_KeyUp);
				return;
			case 43:
				this.cmbScripDateCommodity = (ComboBox)target;
				this.cmbScripDateCommodity.SelectionChanged += new SelectionChangedEventHandler(this.cmbScripDateCommodity_SelectionChanged);
				return;
			case 44:
				this.cmbInstrumentCommodity = (ComboBox)target;
				this.cmbInstrumentCommodity.SelectionChanged += new SelectionChangedEventHandler(this.cmbInstrumentCommodity_SelectionChanged);
				return;
			case 45:
				this.txtCommShow = (TextBox)target;
				this.txtCommShow.TextChanged += new TextChangedEventHandler(this.txtCommShow_TextChanged);
				this.txtCommShow.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.txtShow_GotKeyboardFocus);
				return;
			case 46:
				this.lvCommodity = (ListView)target;
				this.lvCommodity.SelectionChanged += new SelectionChangedEventHandler(this.lvCommodity_SelectionChanged);
				return;
			case 47:
				this.chkSelectAllCommodity = (CheckBox)target;
				this.chkSelectAllCommodity.Unchecked += new RoutedEventHandler(this.chkSelectAllCommodity_Unchecked);
				this.chkSelectAllCommodity.Checked += new RoutedEventHandler(this.chkSelectAllCommodity_Checked);
				return;
			case 48:
				this.lblAddedScripsComm = (TextBlock)target;
				return;
			case 49:
				this.tiBonds = (TabItem)target;
				return;
			case 50:
				this.bcExchBond = (RadioButton)target;
				this.bcExchBond.Checked += new RoutedEventHandler(this.bcExchBond_Checked);
				return;
			case 51:
				this.ncExchBond = (RadioButton)target;
				this.ncExchBond.Checked += new RoutedEventHandler(this.ncExchBond_Checked);
				return;
			case 52:
				this.bothExchBond = (RadioButton)target;
				this.bothExchBond.Checked += new RoutedEventHandler(this.bothExchBond_Checked);
				return;
			case 53:
				this.cmbExchangeBd = (ComboBox)target;
				this.cmbExchangeBd.SelectionChanged += new SelectionChangedEventHandler(this.cmbExchangeBd_SelectionChanged);
				return;
			case 54:
				this.txtScrNameBd = (TextBox)target;
				this.txtScrNameBd.TextChanged += new TextChangedEventHandler(this.txtScrNameBd_TextChanged);
				this.txtScrNameBd.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.txtScrNameBd_GotKeyboardFocus);
				return;
			case 55:
				this.lvBond = (ListView)target;
				this.lvBond.SelectionChanged += new SelectionChangedEventHandler(this.lvBond_SelectionChanged);
				return;
			case 56:
				this.chkSelectAllBond = (CheckBox)target;
				this.chkSelectAllBond.Unchecked += new RoutedEventHandler(this.chkSelectAllBond_Unchecked);
				this.chkSelectAllBond.Checked += new RoutedEventHandler(this.chkSelectAllBond_Checked);
				this.chkSelectAllBond.Loaded += new RoutedEventHandler(this.chkSelectAllBond_Loaded);
				return;
			case 57:
				this.lblAddedBonds = (TextBlock)target;
				return;
			case 58:
				this.tbIndices = (TabItem)target;
				return;
			case 59:
				this.cmbExchangeIndices = (ComboBox)target;
				this.cmbExchangeIndices.SelectionChanged += new SelectionChangedEventHandler(this.cmbExchangeIndices_SelectionChanged);
				return;
			case 60:
				this.txtIndices = (TextBox)target;
				this.txtIndices.KeyUp += new KeyEventHandler(this.txtIndices_KeyUp);
				this.txtIndices.TextChanged += new TextChangedEventHandler(this.txtIndices_TextChanged);
				return;
			case 61:
				this.lvIndices = (ListView)target;
				this.lvIndices.SelectionChanged += new SelectionChangedEventHandler(this.lvIndices_SelectionChanged);
				return;
			case 62:
				this.chkSelectAllIndices = (CheckBox)target;
				this.chkSelectAllIndices.Unchecked += new RoutedEventHandler(this.chkSelectAllIndices_Unchecked);
				this.chkSelectAllIndices.Checked += new RoutedEventHandler(this.chkSelectAllIndices_Checked);
				this.chkSelectAllIndices.Loaded += new RoutedEventHandler(this.chkSelectAllIndices_Loaded);
				return;
			case 63:
				this.lblAddedIndices = (TextBlock)target;
				return;
			case 64:
				this.btnAdd = (Button)target;
				this.btnAdd.Click += new RoutedEventHandler(this.btnAdd_Click);
				return;
			case 65:
				this.btnClose = (Button)target;
				this.btnClose.Click += new RoutedEventHandler(this.btnClose_Click);
				return;
			}
			this._contentLoaded = true;
		}
		private void RefreshLayout()
		{
			this.UpdateLayout();
		}
		private void ReloadScrips()
		{
			this.LoadScrips();
		}
		private void RemoveCurrencyExchanges()
		{
			this.cmbExchangeCurrency.Items.Remove("EXCHANGE_1");
			if (this.cmbExchangeCurrency.Items.Contains("EXCHANGE_2"))
			{
				this.cmbExchangeCurrency.Items.Remove("EXCHANGE_2");
			}
		}
		private void CheckCurrencyExchanges()
		{
		}
		private bool IsLongCashMatch(CashScripMaster t)
		{
			return t.TickerSymbol.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsShortCashMatch(CashScripMaster t)
		{
			return t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsNseLongShortMatch(CashScripMaster t)
		{
			return !t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && t.LongName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsBseLongShortMatch(CashScripMaster t)
		{
			return !t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && !t.LongName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && (t.LongName.Contains(this.txtScrNameEq.Text) || t.ShortName.Contains(this.txtScrNameEq.Text));
		}
		private bool IsLongCashMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return kvp.Value.TickerSymbol.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsShortCashMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return kvp.Value.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsLongShortMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return !kvp.Value.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && kvp.Value.LongName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
	}
}
