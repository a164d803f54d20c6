/*
 * Edits the option chain settings in a modal dialog that works on a clone of the shared
 * EzyOptionSetting held by EzyOptionSettingVM.Instance, so the shared setting is untouched until
 * OK. The constructor fills the strike-difference list. On Loaded, the clone becomes the
 * DataContext and gets default expiry and strike values. Changing the script or expiry combo
 * queues a reload of the dependent lists on the dispatcher, and those reloads write the chosen
 * values back into the clone. OK hands the view model a further clone and serializes the edited
 * copy only when it differs from the original; Cancel and Escape close without applying it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OptionChain
{
	public partial class WndEzyOptionSettings : Window
	{
		public WndEzyOptionSettings()
		{
			this.InitializeComponent();
			try
			{
				// Keeps a reference to the view model's current setting, which this window only
				// reads; the editable copy is made later in the Loaded handler.
				this.m_EzyOptionSetting = EzyOptionSettingVM.Instance.EzyOptionSetting;
				int[] array = EzyOptionSettingVM.Instance.GetStrikePriceDifference();
				this.cboRow.ItemsSource = array;
				bool flag = array != null;
				if (flag)
				{
					bool flag2 = array.Length != 0;
					if (flag2)
					{
						// Preselects the first strike difference; a null or empty list leaves the
						// combo with no selection.
						this.cboRow.SelectedValue = array[0];
					}
				}
				Utility.UpdateWindowPos(this);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4955) + ex.Message);
			}
		}

		private void EzyOptionSettings_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Edits go to this clone, so the shared setting stays as it was until OK hands a
				// copy back to the view model.
				this.m_EzyOptionSettingTmp = (this.m_EzyOptionSetting.Clone() as EzyOptionSetting);
				string[] array = EzyOptionSettingVM.Instance.GetSymbols();
				this.cboScripName.ItemsSource = array;
				// Setting DataContext to null before binding makes WPF reevaluate every binding
				// against the clone, even if DataContext already held an object.
				this.ClearDataContext();
				this.BindDataContext();
				// An empty expiry falls back to the first date from the parameterless
				// GetExpiryDates, or to null when that list is null or empty; the strike price
				// below follows the same rule.
				bool flag = string.IsNullOrEmpty(this.m_EzyOptionSettingTmp.Expiry);
				if (flag)
				{
					string[] array2 = EzyOptionSettingVM.Instance.GetExpiryDates();
					this.m_EzyOptionSettingTmp.Expiry = ((array2 == null || array2.Length == 0) ? null : array2[0]);
				}
				bool flag2 = string.IsNullOrEmpty(this.m_EzyOptionSettingTmp.StrikePrice);
				if (flag2)
				{
					string[] array3 = EzyOptionSettingVM.Instance.GetStrikePrices();
					this.m_EzyOptionSettingTmp.StrikePrice = ((array3 == null || array3.Length == 0) ? null : array3[0]);
				}
				this.cboScripName.Focus();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4103) + ex.Message);
			}
		}

		private void ClearDataContext()
		{
			try
			{
				base.DataContext = null;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4152) + ex.Message);
			}
		}

		private void BindDataContext()
		{
			try
			{
				base.DataContext = this.m_EzyOptionSettingTmp;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4187) + ex.Message);
			}
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Either spinner in error blocks saving. The message quotes the row-count
				// spinner's MinValue and MaxValue, and when both spinners are in error the
				// row-count spinner gets focus.
				bool flag = this.spRowCount.HasValidationError || this.spMultiCloeStream.HasValidationError;
				if (flag)
				{
					CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(XZBB.A(4220) + this.spRowCount.MinValue.ToString() + XZBB.A(4275) + this.spRowCount.MaxValue.ToString() + XZBB.A(4286), Constants.AppName + XZBB.A(4289), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					bool flag2 = this.spRowCount.HasValidationError;
					if (flag2)
					{
						this.spRowCount.Focus();
						this.spRowCount.SelectAll();
					}
					else
					{
						this.spMultiCloeStream.Focus();
						this.spMultiCloeStream.SelectAll();
					}
				}
				else
				{
					// IsEqualObject decides whether anything was edited; an unchanged copy closes
					// with DialogResult false and nothing is written.
					bool flag3 = !Comparison.IsEqualObject(this.m_EzyOptionSetting, this.m_EzyOptionSettingTmp);
					if (flag3)
					{
						// The view model receives its own clone, so later edits to this window's
						// working copy cannot reach the shared setting.
						EzyOptionSettingVM.Instance.InitializeEzyOptionSetting(this.m_EzyOptionSettingTmp.Clone() as EzyOptionSetting);
						// The edited copy is also serialized to a file under
						// FoldersPath.Reference.SettingsFolder.
						bool saved = Serializer.Serialize<EzyOptionSetting>(this.m_EzyOptionSettingTmp, Path.Combine(new string[]
						{
							FoldersPath.Reference.SettingsFolder + XZBB.A(3459)
						}));
						base.DialogResult = true;
					}
					else
					{
						base.DialogResult = false;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4334) + ex.Message);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				base.DialogResult = false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4357) + ex.Message);
			}
		}

		private void cboScripName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// BeginInvoke queues LoadExpiryAndStrikePrices on the dispatcher instead of
				// running it inside this event, so it runs after the current selection change has
				// been handled.
				base.Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.LoadExpiryAndStrikePrices), new object[0]);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4388) + ex.Message);
			}
		}

		private void cboExpiry_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Same deferral as the script combo, but only the strike list depends on the
				// expiry, so only LoadStrikePrices is queued.
				base.Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.LoadStrikePrices), new object[0]);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4451) + ex.Message);
			}
		}

		private void cboStrikePrice_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		private void rdoStrikePrice2_Checked(object sender, RoutedEventArgs e)
		{
			try
			{
				// The strike combo can be used only when ATM is off. Turning ATM on sets the
				// strike to the first entry of the parameterless GetStrikePrices; a null or empty
				// list leaves the current strike.
				this.cboStrikePrice.IsEnabled = !this.m_EzyOptionSettingTmp.IsATM;
				bool isATM = this.m_EzyOptionSettingTmp.IsATM;
				if (isATM)
				{
					string[] array = EzyOptionSettingVM.Instance.GetStrikePrices();
					bool flag = array != null;
					if (flag)
					{
						bool flag2 = array.Length != 0;
						if (flag2)
						{
							this.m_EzyOptionSettingTmp.StrikePrice = array[0];
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4510) + ex.Message);
			}
		}

		private void chkShowStrikePriDiff_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The difference combo is enabled only when the checkbox is ticked and the clone's
				// symbol differs from the XZBB.A(3423) symbol, for which LoadExpiryAndStrikePrices
				// also disables it.
				this.cboRow.IsEnabled = (this.m_EzyOptionSettingTmp.Symbol != XZBB.A(3423) && this.chkShowStrikePriDiff.IsChecked.Value);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4557) + ex.Message);
			}
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Escape closes the window without setting DialogResult, so none of the edits are
				// applied.
				bool flag = e.Key == Key.Escape;
				if (flag)
				{
					base.Close();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4606) + ex.Message);
			}
		}

		/// <summary>
		/// Rebuilds the expiry and strike lists for the selected script and picks values in the
		/// clone. The view model's stored expiry or strike is kept only when the script is the view
		/// model's current symbol and the value is in the new list; otherwise array[0] is used. A
		/// null or empty list leaves the clone's previous value. The method then sets the strike
		/// difference and whether the difference combo is enabled.
		/// </summary>
		private void LoadExpiryAndStrikePrices()
		{
			try
			{
				bool flag = this.cboScripName.SelectedItem == null;
				if (!flag)
				{
					string text = Convert.ToString(this.cboScripName.SelectedItem);
					string[] array = EzyOptionSettingVM.Instance.GetExpiryDates(text);
					this.cboExpiry.ItemsSource = array;
					bool flag2 = array != null && array.Length != 0;
					if (flag2)
					{
						bool flag3 = text == EzyOptionSettingVM.Instance.GetSymbol && !string.IsNullOrEmpty(EzyOptionSettingVM.Instance.GetExpiry);
						if (flag3)
						{
							bool flag4 = array.Contains(EzyOptionSettingVM.Instance.GetExpiry);
							if (flag4)
							{
								this.m_EzyOptionSettingTmp.Expiry = EzyOptionSettingVM.Instance.GetExpiry;
							}
							else
							{
								this.m_EzyOptionSettingTmp.Expiry = array[0];
							}
						}
						else
						{
							this.m_EzyOptionSettingTmp.Expiry = array[0];
						}
					}
					// Strikes are fetched for the expiry just chosen above, so the two lists
					// always belong to the same expiry.
					array = EzyOptionSettingVM.Instance.GetStrikePrices(text, this.m_EzyOptionSettingTmp.Expiry);
					this.cboStrikePrice.ItemsSource = array;
					bool flag5 = array != null && array.Length != 0;
					if (flag5)
					{
						bool flag6 = text == EzyOptionSettingVM.Instance.GetSymbol && !string.IsNullOrEmpty(EzyOptionSettingVM.Instance.GetStrikePrice);
						if (flag6)
						{
							bool flag7 = array.Contains(EzyOptionSettingVM.Instance.GetStrikePrice);
							if (flag7)
							{
								this.m_EzyOptionSettingTmp.StrikePrice = EzyOptionSettingVM.Instance.GetStrikePrice;
							}
							else
							{
								this.m_EzyOptionSettingTmp.StrikePrice = array[0];
							}
						}
						else
						{
							this.m_EzyOptionSettingTmp.StrikePrice = array[0];
						}
					}
					// For the XZBB.A(3423) script the difference combo is locked and the
					// difference is taken from index 1 of GetStrikePriceDifference, so that list
					// needs at least two entries here.
					bool flag8 = text == XZBB.A(3423);
					if (flag8)
					{
						this.cboRow.IsEnabled = false;
						this.m_EzyOptionSettingTmp.StrikePriceDiff = EzyOptionSettingVM.Instance.GetStrikePriceDifference()[1];
					}
					else
					{
						this.cboRow.IsEnabled = this.m_EzyOptionSettingTmp.IsShowStrikePriceDiff;
						// With difference display off, index 0 is used. With it on, the original
						// setting's difference, not the clone's, is kept when it is nonzero. A
						// zero there picks index 0 for the XZBB.A(4789) symbol and index 1 for any
						// other symbol.
						bool flag9 = !this.m_EzyOptionSettingTmp.IsShowStrikePriceDiff;
						if (flag9)
						{
							this.m_EzyOptionSettingTmp.StrikePriceDiff = EzyOptionSettingVM.Instance.GetStrikePriceDifference()[0];
						}
						else if (this.m_EzyOptionSetting.StrikePriceDiff == 0)
						{
							bool flag10 = this.m_EzyOptionSettingTmp.Symbol == XZBB.A(4789);
							if (flag10)
							{
								this.m_EzyOptionSettingTmp.StrikePriceDiff = EzyOptionSettingVM.Instance.GetStrikePriceDifference()[0];
							}
							else
							{
								this.m_EzyOptionSettingTmp.StrikePriceDiff = EzyOptionSettingVM.Instance.GetStrikePriceDifference()[1];
							}
						}
						else
						{
							this.m_EzyOptionSettingTmp.StrikePriceDiff = this.m_EzyOptionSetting.StrikePriceDiff;
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4800) + ex.Message);
			}
		}

		/// <summary>
		/// Rebuilds only the strike list, and does nothing unless both combos have a non-empty
		/// selection. The stored strike is kept when the script equals the clone's Symbol and the
		/// strike is in the list; otherwise the first strike is taken. LoadExpiryAndStrikePrices
		/// compares against the view model's symbol instead.
		/// </summary>
		private void LoadStrikePrices()
		{
			try
			{
				bool flag = this.cboExpiry.SelectedItem != null;
				if (flag)
				{
					bool flag2 = this.cboScripName.SelectedItem != null;
					if (flag2)
					{
						string text = Convert.ToString(this.cboScripName.SelectedItem);
						string text2 = Convert.ToString(this.cboExpiry.SelectedItem);
						bool flag3 = string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2);
						if (!flag3)
						{
							string[] array = EzyOptionSettingVM.Instance.GetStrikePrices(text, text2);
							this.cboStrikePrice.ItemsSource = array;
							bool flag4 = array != null && array.Length != 0;
							if (flag4)
							{
								bool flag5 = text == this.m_EzyOptionSettingTmp.Symbol && !string.IsNullOrEmpty(EzyOptionSettingVM.Instance.GetStrikePrice);
								if (flag5)
								{
									bool flag6 = array.Contains(EzyOptionSettingVM.Instance.GetStrikePrice);
									if (flag6)
									{
										this.m_EzyOptionSettingTmp.StrikePrice = EzyOptionSettingVM.Instance.GetStrikePrice;
									}
									else
									{
										this.m_EzyOptionSettingTmp.StrikePrice = array[0];
									}
								}
								else
								{
									this.m_EzyOptionSettingTmp.StrikePrice = array[0];
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(this, XZBB.A(4859) + ex.Message);
			}
		}

		/// <summary>
		/// Shared setting from the view model. It is read for the change check and as the source of
		/// the saved strike difference.
		/// </summary>
		private EzyOptionSetting m_EzyOptionSetting;

		/// <summary>
		/// Working clone bound as DataContext; control edits and list reloads write here.
		/// </summary>
		private EzyOptionSetting m_EzyOptionSettingTmp;
	}
}
