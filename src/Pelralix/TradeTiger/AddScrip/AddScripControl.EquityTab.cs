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
	public partial class AddScripControl : UserControl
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
				if (Constants.AppID == Constants.AppIDs.TradeTiger && Constants.UserTypeType == Constants.UserType.Advisory.ToString() && this.tabAddScrip.SelectedItem as TabItem == this.tbCommodity && this.commodityView != null)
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
			this.OnPreviewKeyDown(sender, e, empty);
		}
		private void txtScrNameEq_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				this.OnPreviewKeyDown(sender, e, "PreviewKeyUP");
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.RaiseGeneralEvent(this, e2.Message + "  StackTrace " + e2.ToString());
			}
		}
		private void txtScrNameEq_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnPreviewKeyDown(sender, e, "KEY_DOWN");
		}
		private void txtScrNameEq_KeyUp(object sender, KeyEventArgs e)
		{
			this.OnPreviewKeyDown(sender, e, "KEYUP");
		}
		private void txtScrNameEq_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.F1) && e.ClickCount == 1)
			{
				isAddScripFocused = !isAddScripFocused;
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
					dictionary = ((this.cmbInstrumentTypeDerivative.SelectedIndex == 0) ? this._processedDerFutScrips : this._processedDerOptScrips);
					if (dictionary != null)
					{
						source = (from p in dictionary.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
					}
					break;
				default:
				{
					if (this._processedDerFutScrips != null)
					{
						source = (from p in this._processedDerFutScrips.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
					}
					if (this._processedDerOptScrips != null)
					{
						List<string> list = (from p in this._processedDerOptScrips.Values.ToList<DerScripMaster>()
						where p.UniqueInstrumentID == uniqueInstrumentID
						select p.Expiry).Distinct<string>().ToList<string>();
						if (source == null)
						{
							source = list;
						}
						else
						{
							source = source.Union(list).ToList<string>();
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
					base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.ApplyDerExipryTypeChange));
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
			if (!GeneralSettings.Instance.IsShowDerExpiryType && this.cmbDerExpiryDate.Visibility == Visibility.Collapsed)
			{
				this.cmbDerExpiryDate.Visibility = Visibility.Visible;
				this.cmbExpiryDerivative.Visibility = Visibility.Collapsed;
				this.cmbExpiryDerivative.SelectedIndex = 0;
				this.IsAlreadyPreset = true;
			}
			else
			{
				if (GeneralSettings.Instance.IsShowDerExpiryType && this.cmbExpiryDerivative.Visibility == Visibility.Collapsed)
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
		private void RefreshLayout()
		{
			this.UpdateLayout();
		}
		private void ReloadScrips()
		{
			this.LoadDerivativeScrips();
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
			return t.Symbol.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsShortCashMatch(CashScripMaster t)
		{
			return t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsNseLongShortMatch(CashScripMaster t)
		{
			return !t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && t.CompanyName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsBseLongShortMatch(CashScripMaster t)
		{
			return !t.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && !t.CompanyName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && (t.CompanyName.Contains(this.txtScrNameEq.Text) || t.ShortName.Contains(this.txtScrNameEq.Text));
		}
		private bool IsLongCashMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return kvp.Value.Symbol.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsShortCashMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return kvp.Value.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
		private bool IsLongShortMatchList(KeyValuePair<string, CashScripMaster> kvp)
		{
			return !kvp.Value.ShortName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase) && kvp.Value.CompanyName.StartsWith(this.txtScrNameEq.Text, StringComparison.OrdinalIgnoreCase);
		}
	}
}
