/*
 * Handles keyboard input and selection changes in the scanner's condition editors, then turns
 * context-menu clicks on the scrip list into buy or sell orders. The key handlers block keystrokes
 * in the study combo box unless they complete an exact item name. Selection handlers check the
 * chosen operand against the left study, rebuild the OR-group operand list, and then refresh the
 * condition grid `fi`. Each order handler reads the selected `MarketWatchItem` from `lvScrips` and
 * goes one of two ways, chosen by `Constants.IsNewOrderControl`: an `IOrder` built by `GetOrder`,
 * or a freshly assigned `orderInfo` field. Both go to `PlaceOrder`.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.IgniteScanner
{
	public partial class ScannerConditionDetWnd : UserControl
	{
		private void PART_Editor_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				XComboBox xComboBox = (XComboBox)sender;
				// Editing and navigation keys always pass through untouched, so the user can
				// delete or leave the editor.
				if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Tab || e.Key == Key.Escape)
				{
					return;
				}
				// An empty editor takes any first keystroke, and only later keys are checked
				// against the item list.
				if (xComboBox.Text.Length > 0)
				{
					// Turns the key into the character it would add. `Key.D7` and `Key.NumPad7`
					// both become "7", while other keys use their enum name, so `Key.A` becomes
					// "A".
					int num = (int)e.Key;
					string text = e.Key.ToString();
					if (num >= (int)Key.D0 && num <= (int)Key.D9)
					{
						int indx = num - (int)Key.D0;
						text = indx.ToString(CultureInfo.InvariantCulture);
					}
					else if (num >= (int)Key.NumPad0 && num <= (int)Key.NumPad9)
					{
						int indx = num - (int)Key.NumPad0;
						text = indx.ToString(CultureInfo.InvariantCulture);
					}
					// Only the text before the caret counts, so any text after it is ignored in
					// the match.
					string value = xComboBox.Text.Substring(0, xComboBox.CaretIndex);
					// The first item decides whether the list holds `Study` objects or plain
					// strings.
					if (xComboBox.Items[0] is Study)
					{
						foreach (Study current in xComboBox.Items)
						{
							// A keystroke passes only when prefix plus key equals a whole display
							// name, ignoring case. With "EM" before the caret, pressing A matches
							// "EMA" and selects that study at once. Pressing a key that gives a
							// partial name, like "EMX", is blocked.
							if (current.DisplayName.Equals(value + text, StringComparison.OrdinalIgnoreCase))
							{
								OnStudySelected(current);
								return;
							}
						}
					}
					else if (xComboBox.Items[0] is string)
					{
						foreach (string item in xComboBox.Items)
						{
							if (item.Equals(value + text, StringComparison.OrdinalIgnoreCase))
							{
								return;
							}
						}
					}
					// Reached when no item matched, so the key is swallowed and the text stays as
					// it was.
					e.Handled = true;
				}
			}
			catch (ArgumentNullException ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, ex.ToString());
			}
			catch (ArgumentException ex2)
			{
				GeneralEvents.Reference.OnErrorLog(this, ex2.ToString());
			}
			catch (Exception ex3)
			{
				GeneralEvents.Reference.OnErrorLog(this, ex3.ToString());
			}
		}

		private void PART_Editor_KeyDown(object sender, KeyEventArgs e)
		{
			// Tab is left alone so focus can still move out of the cell.
			if (e.Key != Key.Tab)
			{
				TextBox textBox = e.OriginalSource as TextBox;
				if (e.OriginalSource is TextBox)
				{
					Condition condition = fi.CurrentItem as Condition;
					if (condition != null)
					{
						// Rows inside an OR group reject all typing in their text editors.
						if (condition.ParentLogicalOperator != null && condition.ParentLogicalOperator == StringResources.ORGroupOpID)
						{
							e.Handled = true;
						}
						// The length is checked before the new key is applied, so once a
						// non-Ichimoku row already holds more than 25 characters, further keys are
						// blocked. Text equal to `cy` is exempt.
						if (((TextBox)e.OriginalSource).Text != cy && ((TextBox)e.OriginalSource).Text.Length > 25 && condition.LeftOperand != null && condition.LeftOperand.studyType != StudyType.Ichimoku)
						{
							e.Handled = true;
						}
					}
					if (textBox != null)
					{
						// Keeps the editor text as it was before this keystroke in the shared
						// field `str`.
						str = textBox.Text;
					}
				}
			}
		}

		private void dxgTableView_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			Key key = e.Key;
		}

		private void ApplyTabBehaviour(KeyEventArgs keyargs)
		{
			// Shift means backward traversal. Backward starts from the grid itself, and forward
			// starts by focusing the grid's active editor.
			bool flag = Keyboard.Modifiers == ModifierKeys.Shift;
			int num = 0;
			bool flag2 = false;
			FrameworkElement frameworkElement = fi;
			IInputElement inputElement;
			if (!flag)
			{
				inputElement = Keyboard.Focus(fi.View.ActiveEditor);
			}
			else
			{
				inputElement = frameworkElement;
			}
			FrameworkElement frameworkElement3 = (FrameworkElement)inputElement;
			// Moves focus step by step while it stays inside the grid. The loop stops after the
			// pass in which the current element is the grid itself.
			while (frameworkElement.IsKeyboardFocusWithin && !flag2)
			{
				num++;
				if (frameworkElement3 == frameworkElement)
				{
					flag2 = true;
				}
				// If focus cannot move, the method returns without marking the key handled, so
				// default Tab handling still runs.
				if (!frameworkElement3.MoveFocus(new TraversalRequest(flag ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next)))
				{
					return;
				}
				// The cap of 1024 steps ends the walk if focus keeps cycling inside the grid. The
				// key is then left unhandled.
				if (num > 1024)
				{
					return;
				}
				// After each move, focus goes back to the grid's current active editor, and that
				// editor becomes the next starting element.
				frameworkElement3 = (FrameworkElement)Keyboard.Focus(fi.View.ActiveEditor);
			}
			keyargs.Handled = true;
		}

		private void txtScanName_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.OriginalSource is TextBox)
				{
					CustomMessageBox.CustomMessageBox.MessageBoxButton button = CustomMessageBox.CustomMessageBox.MessageBoxButton.OK;
					CustomMessageBox.CustomMessageBox.MessageBoxIcon icon = CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning;
					if (!string.IsNullOrWhiteSpace(((TextBox)e.OriginalSource).Text) && !ScannerConstant.Reservedwords.Contains(((TextBox)e.OriginalSource).Text))
					{
						CustomMessageBox.CustomMessageBox.Show(StringResources.ReservedWord, Constants.AppTitle, button, icon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
						((TextBox)e.OriginalSource).Text = string.Empty;
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ex.ToString());
			}
		}

		private void PART_Editor_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(((XComboBox)sender).Text))
				{
					// Selections made while either grid is still loading are ignored, as are
					// events that add no item. The added item is expected to be a `Study`.
					if (fi.IsLoaded && fj.IsLoaded && e.AddedItems.Count > 0)
					{
						OnStudySelected((Study)e.AddedItems[0]);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ex.ToString());
			}
		}

		private void PART_Editor_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// `condition` is the grid's current row. It is null when the row is not a
				// `Condition`, and then only the catch-all logging can run.
				Condition condition = fi.CurrentItem as Condition;
				if (!string.IsNullOrWhiteSpace(((XComboBox)sender).Text))
				{
					CustomMessageBox.CustomMessageBox.MessageBoxButton button = CustomMessageBox.CustomMessageBox.MessageBoxButton.OK;
					CustomMessageBox.CustomMessageBox.MessageBoxIcon icon = CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning;
					if (fi.IsLoaded && fj.IsLoaded && condition != null)
					{
						if (e.AddedItems.Count > 0)
						{
							string op = fe.Text;
							if (condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.Price && !string.IsNullOrWhiteSpace(condition.Operand) && ScannerConstant.BelowValueIndicatorPrice.Contains(condition.Operand) && (op == StringResources.Cross || op == StringResources.CrossOver) && Convert.ToDouble(condition.Operand) > 100)
							{
								CustomMessageBox.CustomMessageBox.Show(StringResources.WrongPriceOperand, Constants.AppTitle, button, icon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
								// Clearing `OperandData1` undoes the choice. The early return also
								// skips the operator reset and the grid refresh at the end.
								condition.OperandData1 = string.Empty;
								return;
							}
							// Last Traded Price is refused as an operand for any study except the
							// filtered operand, Price and PE Band.
							if (!condition.LeftOperand.DisplayName.Equals(StringResources.FilteredOperand) && condition.LeftOperand.DisplayName.Trim().ToUpper() != StringResources.Price && condition.LeftOperand.DisplayName.Trim().ToUpper() != StringResources.PEBand && !string.IsNullOrWhiteSpace(condition.Operand) && ScannerConstant.BelowValueIndicatorPrice.Contains(condition.Operand) && condition.Operand.Equals(StringResources.LastTradedPrice))
							{
								CustomMessageBox.CustomMessageBox.Show(StringResources.WrongPriceOperand, Constants.AppTitle, button, icon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
								condition.OperandData1 = string.Empty;
								return;
							}
							// Day, week and month volume studies may not take the Days operand.
							if (condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.VolumeDay || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.VolumeWeek || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.VolumeMonth)
							{
								if (!string.IsNullOrWhiteSpace(condition.Operand) && ScannerConstant.BelowValueIndicatorPrice.Contains(condition.Operand) && condition.Operand.Equals(StringResources.Days))
								{
									CustomMessageBox.CustomMessageBox.Show(StringResources.WrongVolumeDAYOperand, Constants.AppTitle, button, icon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
									condition.OperandData1 = string.Empty;
									return;
								}
							}
						}
						// For OR-group rows with a non-default operand, the shared
						// `ConditionManager.FilteredOperands` list is rebuilt from scratch.
						if (condition.LogicalOperator == StringResources.ORGroupOpID && condition.Operand != StringResources.DefaultOperand)
						{
							ConditionManager.FilteredOperands.Clear();
							if (condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.EMA || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.EMAV || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.MACD || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.MACDV || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.PSAR || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.Ichimoku || condition.LeftOperand.DisplayName.Trim().ToUpper() == StringResources.ATR)
							{
								// Picks the first general study whose `AddVariants` equals the
								// row's variant. If none matches, `FirstOrDefault` gives null and
								// null is added to the list.
								Study study = (from a in (IEnumerable<Study>)ConditionManager.GeneralList
								where a.AddVariants == condition.Variant
								select a).FirstOrDefault();
								ConditionManager.FilteredOperands.Add(study);
							}
						}
						// A row with no logical operator of its own takes the OR-group operator
						// from its parent.
						if (condition.LogicalOperator == null && !string.IsNullOrWhiteSpace(condition.ParentLogicalOperator) && condition.ParentLogicalOperator == StringResources.ORGroupOpID)
						{
							condition.LogicalOperator = condition.ParentLogicalOperator;
						}
					}
				}
				// This runs whenever the row is a `Condition`, even when the combo text is blank.
				if (condition != null)
				{
					SetComparisionOperator(condition);
					ChangeCurrentRow(condition);
					fi.RefreshData();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void ChangeCurrentRow(Condition cond)
		{
			try
			{
				// Candlestick studies only allow equality. Other studies are flagged for
				// expression operators.
				if (cond.LeftOperand.studyType == StudyType.Candlestick)
				{
					cond.Operator = ComparisionOperator.Equal;
				}
				else
				{
					cond.IsExpressionOperator = true;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(null, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		/// <summary>
		/// Refills the row's own operator list. PE Band rows get their own operator set, and every
		/// other study type gets the general list. Clearing first stops repeated calls from adding
		/// the same operators twice.
		/// </summary>
		public static void FillGridConditionOperators(Condition cc)
		{
			try
			{
				cc.FilteredComparisionOperator.Clear();
				if (cc.LeftOperand.studyType == StudyType.PeBand)
				{
					foreach (string text in ConditionManager.ComparisionOperatorForPEBand)
					{
						cc.FilteredComparisionOperator.Add(text);
					}
				}
				else
				{
					foreach (string text2 in ConditionManager.ComparisionOperator)
					{
						cc.FilteredComparisionOperator.Add(text2);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(null, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Constants.IsNewOrderControl)
				{
					// `GetOrder` returns null when it failed and logged the error, for example
					// when nothing is selected in `lvScrips`.
					IOrder order = GetOrder(BuySellType.Buy);
					if (order == null)
					{
						return;
					}
					PlaceOrder(order);
				}
				else
				{
					// The older path overwrites the shared `orderInfo` field on every click. A
					// fresh-single buy trade type is built from the selected scrip.
					orderInfo = new OrderInfo();
					orderInfo.ItemData = ((MarketWatchItem)lvScrips.SelectedItem).ItemData;
					orderInfo.InstrumentInfo = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.SelectedInstrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.DisplaySymbolName = orderInfo.InstrumentInfo.DisplaySymbol;
					orderInfo.OrderType = Constants.OrderType.Normal;
					orderInfo.TradeType = Constants.OrderTradeType.BuyFreshSingle;
					PlaceOrder(orderInfo);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private IOrder GetOrder(BuySellType bstype, AdvOrderType gtdtype = AdvOrderType.None, bool planOrder = false)
		{
			IOrder result = null;
			try
			{
				// Every order takes its exchange and instrument from the selected scrip. With no
				// selection, the cast yields null, the member access throws, and the method
				// returns null after logging.
				Exchange exchange = ((MarketWatchItem)lvScrips.SelectedItem).ItemData.Exchange;
				AdvOrderType advOrderType = gtdtype;
				IPlan plan;
				if (!planOrder)
				{
					plan = null;
				}
				else
				{
					// A plan is created only for plan orders and is tied to the selected exchange.
					plan = OrderManager.Reference.CreatePlan(exchange);
				}
				// Orders start as Cash product. Callers such as the MAX handlers change
				// `ProductType` afterwards.
				result = OrderManager.CreateNewOrder(exchange, advOrderType, plan, ProductType.Cash);
				result.Instrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
				result.BuyOrSell = bstype;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
			return result;
		}

		private static bool RestrictUserPocus(string op)
		{
			// Returns false for Owner. For Trader, Master and Dealer it returns false after a
			// warning when the needed margin setting is blank. Otherwise, including for user types
			// not listed, it returns true.
			switch (Constants.SelectedUser)
			{
			case Constants.User.Owner:
				return false;
			case Constants.User.Trader:
				if (string.IsNullOrWhiteSpace(RMSSettings.GetOrderMargin()))
				{
					CustomMessageBox.CustomMessageBox.Show(StringResources.SorryForInconvenience + op + StringResources.BlockTrader, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return false;
				}
				return true;
			case Constants.User.Master:
				// A Master passes if advance orders are enabled or the IP order margin is set. A
				// Dealer needs the IP order margin in every case.
				if (!SettingMediator.Reference.IsAdvanceOrderEnabled && string.IsNullOrWhiteSpace(RMSSettings.GetIPOrderMargin()))
				{
					CustomMessageBox.CustomMessageBox.Show(StringResources.SorryForInconvenience + op + StringResources.BlockMaster, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return false;
				}
				return true;
			case Constants.User.Dealer:
				if (string.IsNullOrWhiteSpace(RMSSettings.GetIPOrderMargin()))
				{
					CustomMessageBox.CustomMessageBox.Show(StringResources.SorryForInconvenience + op + StringResources.BlockMaster, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
					return false;
				}
				return true;
			}
			return true;
		}

		private void mnuItemSell_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Constants.IsNewOrderControl)
				{
					IOrder order = GetOrder(BuySellType.Sell);
					if (order == null)
					{
						return;
					}
					PlaceOrder(order);
				}
				else
				{
					// This mirrors the buy path but uses the fresh-single sell trade type.
					orderInfo = new OrderInfo();
					orderInfo.ItemData = ((MarketWatchItem)lvScrips.SelectedItem).ItemData;
					orderInfo.InstrumentInfo = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.SelectedInstrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.DisplaySymbolName = orderInfo.InstrumentInfo.DisplaySymbol;
					orderInfo.OrderType = Constants.OrderType.Normal;
					orderInfo.TradeType = Constants.OrderTradeType.SellFreshSingle;
					PlaceOrder(orderInfo);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void mnuAgainstMargin_Click(object sender, RoutedEventArgs e)
		{
			if (Constants.IsNewOrderControl)
			{
				IOrder order = GetOrder(BuySellType.Sell);
				if (order == null)
				{
					return;
				}
				// The order is built as a plain sell, and the against-margin flag is set before it
				// is placed.
				order.isAgainstMargin = true;
				PlaceOrder(order);
				return;
			}
			orderInfo = new OrderInfo();
			orderInfo.ItemData = ((MarketWatchItem)lvScrips.SelectedItem).ItemData;
			orderInfo.InstrumentInfo = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
			orderInfo.SelectedInstrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
			orderInfo.DisplaySymbolName = orderInfo.InstrumentInfo.DisplaySymbol;
			orderInfo.OrderType = Constants.OrderType.Normal;
			// The older path marks the order only with the plain Sell trade type.
			orderInfo.TradeType = Constants.OrderTradeType.Sell;
			PlaceOrder(orderInfo);
		}

		private void mnuAdvanceOrders_Click(object sender, RoutedEventArgs e)
		{
		}

		private void mnuSellEMF_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// EMF orders go through `AddToDepth` instead of `PlaceOrder`, as a sell with no
				// advanced order type and no GTD.
				AddToDepth(this, BuySellType.Sell, AdvOrderType.None, ProductType.EMF, false, gtdOrder: false);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void mnuBuyEMF_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Same as the EMF sell handler but for the buy side.
				AddToDepth(this, BuySellType.Buy, AdvOrderType.None, ProductType.EMF, false, gtdOrder: false);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void mnuBuyMax_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Constants.IsNewOrderControl)
				{
					IOrder order = GetOrder(BuySellType.Buy);
					if (order == null)
					{
						return;
					}
					// MAX orders reuse the Cash order from `GetOrder` and switch its product to
					// MAXCT.
					order.ProductType = ProductType.MAXCT;
					PlaceOrder(order);
				}
				else
				{
					orderInfo = new OrderInfo();
					orderInfo.ItemData = ((MarketWatchItem)lvScrips.SelectedItem).ItemData;
					orderInfo.InstrumentInfo = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.SelectedInstrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.DisplaySymbolName = orderInfo.InstrumentInfo.DisplaySymbol;
					orderInfo.OrderType = Constants.OrderType.Normal;
					// The older path marks MAX buys with the market buy trade type.
					orderInfo.TradeType = Constants.OrderTradeType.BuyMkt;
					PlaceOrder(orderInfo);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}

		private void mnuSellMax_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Constants.IsNewOrderControl)
				{
					IOrder order = GetOrder(BuySellType.Sell);
					if (order == null)
					{
						return;
					}
					// Same as the MAX buy handler but for a sell order.
					order.ProductType = ProductType.MAXCT;
					PlaceOrder(order);
				}
				else
				{
					orderInfo = new OrderInfo();
					orderInfo.ItemData = ((MarketWatchItem)lvScrips.SelectedItem).ItemData;
					orderInfo.InstrumentInfo = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.SelectedInstrument = ((MarketWatchItem)lvScrips.SelectedItem).Instrument;
					orderInfo.DisplaySymbolName = orderInfo.InstrumentInfo.DisplaySymbol;
					orderInfo.OrderType = Constants.OrderType.Normal;
					// The older path marks MAX sells with the market sell trade type.
					orderInfo.TradeType = Constants.OrderTradeType.SellMkt;
					PlaceOrder(orderInfo);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnErrorLog(this, StringResources.Exception + ExceptionUtility.FormatException(ex));
			}
		}
	}
}
