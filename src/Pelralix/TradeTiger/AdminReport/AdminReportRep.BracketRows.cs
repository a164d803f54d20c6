/*
 * Handles grid interactions in the admin report and keeps the child order tables in step.
 * Double-clicks on the main grid or the bracket grid read the exchange and symbol cells from the
 * focused row and pass them to InvokeGraph, but only when a selection matches a fixed value. A
 * flag set by the bracket handler makes the next main-grid double-click do nothing. AddChild
 * stores an incoming order record in dtNFOrderReportChild_Single and builds one or two display
 * rows from it in dtNFAdminChildReport. BuildSquareOffOrder builds a square-off order from a
 * report row and its stored child row, and the other handlers cover customer-box keys,
 * terminal-lock checks and order-validation results.
 */
using A;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.AdminReport
{
	public partial class AdminReportRep : UserControl
	{
		/// <summary>
		/// Calls t with this control, the exchange and the symbol only when both strings are
		/// non-empty and t is set. A null exchange throws on Length and, like any failure inside t,
		/// is caught and logged.
		/// </summary>
		private void InvokeGraph(string exchange, string symbol)
		{
			try
			{
				if (exchange.Length > 0)
				{
					if (symbol != null && symbol.Length > 0 && this.t != null)
					{
						this.t(this, exchange, symbol);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(HEC.A(), ex);
			}
		}

		private void gv_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// After grdBracket_MouseDoubleClick sets bu, the next call here clears it and
				// returns, so that call is skipped once.
				if (this.bu)
				{
					this.bu = false;
					return;
				}
				// A negative FocusedRowHandle does not refer to a data row, so there is no cell to
				// read.
				if (this.gv.FocusedRowHandle < 0 || this.gv.Grid == null)
				{
					return;
				}
				TableView tableView = sender as TableView;
				if (tableView == null)
				{
					return;
				}
				TableViewHitInfo hitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
				// Clicks outside a row are ignored. A null hit info still lets the click through.
				if (hitInfo != null && !hitInfo.InRow)
				{
					return;
				}
				if (this.bv.SelectedValue.ToString() == ZHB.A(1107))
				{
					string symbol = string.Empty;
					// The exchange is upper-cased. For the first group of sub-categories it is
					// prefixed to a second cell to form the symbol, and for the second group the
					// symbol comes unchanged from another column. Any other sub-category leaves
					// the symbol empty, so InvokeGraph does nothing.
					string exchange = this.dy.GetCellValue(this.gv.FocusedRowHandle, ZHB.A(4581)).ToString().ToUpper();
					string subCategory = this.bx.SelectedValue.ToString();
					if (subCategory != null)
					{
						if (subCategory == ZHB.A(1222) || subCategory == ZHB.A(1237) || subCategory == ZHB.A(1244))
						{
							symbol = exchange + this.dy.GetCellValue(this.gv.FocusedRowHandle, ZHB.A(4598)).ToString();
						}
						else if (subCategory == ZHB.A(1262) || subCategory == ZHB.A(1251) || subCategory == ZHB.A(4174) || subCategory == ZHB.A(4185) || subCategory == ZHB.A(4200) || subCategory == ZHB.A(4215))
						{
							symbol = this.dy.GetCellValue(this.gv.FocusedRowHandle, ZHB.A(7815)).ToString();
						}
					}
					this.InvokeGraph(exchange, symbol);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(ZHB.A(30638), ex);
			}
		}

		private void grdBracket_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				if (this.bv.SelectedValue.ToString() == ZHB.A(1107))
				{
					// The symbol is built from the exchange before upper-casing, so unlike
					// gv_MouseDoubleClick only the exchange argument is passed in upper case.
					string exchange = gridControl.GetFocusedRowCellValue(ZHB.A(4581)).ToString();
					string symbol = exchange + gridControl.GetFocusedRowCellValue(ZHB.A(4598)).ToString();
					this.InvokeGraph(exchange.ToUpper(), symbol);
				}
				this.bu = true;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(ZHB.A(30745), ex);
			}
			finally
			{
				// The flag is set even on the early return for a non-GridControl sender and after
				// an exception, so the next gv_MouseDoubleClick call is always skipped.
				this.bu = true;
			}
		}

		/// <summary>
		/// Reads obj by fixed index (1, 5, 10, 44, 47 to 49 and 57), so obj needs at least 58
		/// entries. Both output rows are sized to the column count of dtNFAdminChildReport, which
		/// must exceed 67 because cell 67 is written.
		/// </summary>
		public void AddChild(object[] obj)
		{
			try
			{
				string displayName = obj[1].ToString();
				string orderSide = obj[5].ToString();
				string legType = obj[10].ToString().Trim();
				string orderId = obj[44].ToString();
				string firstPrice = obj[47].ToString();
				string secondPrice = obj[48].ToString();
				string thirdPrice = obj[49].ToString();
				string childFlag = obj[57].ToString().Trim();
				string[] mainRow = new string[AdminReportRep.dtNFAdminChildReport.Columns.Count];
				ICBase.CopyArry(obj, mainRow, mainRow.Length - 10);
				string[] extraRow = new string[AdminReportRep.dtNFAdminChildReport.Columns.Count];
				ICBase.CopyArry(obj, extraRow, extraRow.Length - 10);
				// Replaces the stored record for this order id. Only the first match is removed
				// before obj is added, so any further duplicates stay.
				DataRow[] rows = AdminReportRep.dtNFOrderReportChild_Single.Select(ZHB.A(30856) + orderId + ZHB.A(4888));
				if (rows.Length != 0)
				{
					AdminReportRep.dtNFOrderReportChild_Single.Rows.Remove(rows[0]);
				}
				AdminReportRep.dtNFOrderReportChild_Single.Rows.Add(obj);
				// Cell 67 tells the main row from the extra row, using a different fixed marker
				// for each.
				mainRow[67] = ZHB.A(25349);
				extraRow[67] = ZHB.A(30889);
				// The three known leg types put the same cell-10 value on both rows. Other leg
				// types are handled after the price cells are filled.
				if (legType.ToUpper() == ZHB.A(11257))
				{
					mainRow[10] = ZHB.A(3711);
					extraRow[10] = ZHB.A(3711);
				}
				else if (legType.ToUpper() == ZHB.A(11327))
				{
					mainRow[10] = ZHB.A(3692);
					extraRow[10] = ZHB.A(3692);
				}
				else if (legType.ToUpper() == ZHB.A(11312))
				{
					mainRow[10] = ZHB.A(3743);
					extraRow[10] = ZHB.A(3743);
				}
				// When the child flag matches, mainRow gets a fixed label in cell 1 and extraRow
				// gets the display name. Otherwise only extraRow gets the label.
				if (childFlag.ToUpper() == ZHB.A(30912))
				{
					mainRow[1] = ZHB.A(4908);
					extraRow[1] = displayName;
					// Prices arrive in hundredths, so 12550 becomes 125.50m before formatting. The
					// two rows hold the first and second prices in opposite order, and orderSide
					// decides which row gets which order.
					if (orderSide.ToUpper() == ZHB.A(13518))
					{
						extraRow[47] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[48] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[47] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[48] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[49] = (Convert.ToDecimal(thirdPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[49] = ZHB.A(4908);
					}
					else
					{
						extraRow[47] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[48] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[47] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[48] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
						mainRow[49] = (Convert.ToDecimal(thirdPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[49] = ZHB.A(4908);
					}
					// For other leg types, two named cases write cell 10 (and cell 7 or 49) on
					// mainRow only. Any remaining leg type sets cells 10 and 49 on both rows to
					// fixed values.
					if (legType.ToUpper() != ZHB.A(11257) && legType.ToUpper() != ZHB.A(11327) && legType.ToUpper() != ZHB.A(11312))
					{
						if (legType.ToUpper() == ZHB.A(12583))
						{
							mainRow[7] = ZHB.A(7322);
							mainRow[10] = ZHB.A(3692);
						}
						else if (legType.ToUpper() == ZHB.A(7563))
						{
							mainRow[10] = ZHB.A(30915);
							mainRow[49] = (Convert.ToDecimal(thirdPrice) / 100m).ToString(ZHB.A(7322));
						}
						else
						{
							mainRow[10] = ZHB.A(30915);
							extraRow[10] = ZHB.A(30915);
							mainRow[49] = ZHB.A(7322);
							extraRow[49] = ZHB.A(7322);
						}
					}
				}
				else
				{
					// Without the child flag, only extraRow gets the first two prices (ordered by
					// side), and mainRow gets the third price.
					extraRow[1] = ZHB.A(4908);
					mainRow[47] = ZHB.A(4908);
					if (orderSide.ToUpper() == ZHB.A(13518))
					{
						extraRow[47] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[48] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
					}
					else
					{
						extraRow[47] = (Convert.ToDecimal(firstPrice) / 100m).ToString(ZHB.A(7322));
						extraRow[48] = (Convert.ToDecimal(secondPrice) / 100m).ToString(ZHB.A(7322));
					}
					mainRow[49] = (Convert.ToDecimal(thirdPrice) / 100m).ToString(ZHB.A(7322));
					extraRow[49] = ZHB.A(4908);
					if (legType.ToUpper() != ZHB.A(11257) && legType.ToUpper() != ZHB.A(11327) && legType.ToUpper() != ZHB.A(11312))
					{
						// In this branch the two named cases write to extraRow instead of mainRow.
						// The final fallback still writes both rows.
						if (legType.ToUpper() == ZHB.A(12583))
						{
							extraRow[7] = ZHB.A(7322);
							extraRow[10] = ZHB.A(3692);
						}
						else if (legType.ToUpper() == ZHB.A(7563))
						{
							extraRow[10] = ZHB.A(30915);
							extraRow[49] = ZHB.A(7322);
						}
						else
						{
							mainRow[10] = ZHB.A(30915);
							extraRow[10] = ZHB.A(30915);
							mainRow[49] = ZHB.A(7322);
							extraRow[49] = ZHB.A(7322);
						}
					}
				}
				// Up to two earlier display rows for the order are removed, matching the main row
				// and the optional extra row added below.
				rows = AdminReportRep.dtNFAdminChildReport.Select(ZHB.A(30856) + orderId + ZHB.A(4888));
				if (rows.Length != 0)
				{
					AdminReportRep.dtNFAdminChildReport.Rows.Remove(rows[0]);
					if (rows.Length > 1)
					{
						AdminReportRep.dtNFAdminChildReport.Rows.Remove(rows[1]);
					}
				}
				AdminReportRep.dtNFAdminChildReport.Rows.Add(mainRow);
				// orderSide is compared here without upper-casing. extraRow is added only when its
				// deciding price is non-zero: firstPrice for the matching side and secondPrice
				// otherwise. For example, secondPrice "0" on the other side yields only mainRow.
				if (orderSide == ZHB.A(25978))
				{
					if (Convert.ToDecimal(firstPrice) != decimal.Zero)
					{
						AdminReportRep.dtNFAdminChildReport.Rows.Add(extraRow);
					}
				}
				else if (Convert.ToDecimal(secondPrice) != decimal.Zero)
				{
					AdminReportRep.dtNFAdminChildReport.Rows.Add(extraRow);
				}
			}
			catch (Exception ex)
			{
				// A failure such as a non-numeric price stops the method here. Changes already
				// made to either table stay in place.
				GeneralEvents.Reference.Error(ZHB.A(30948), ex);
			}
		}

		private void mnuSqrOffatMarket_Click(object sender, RoutedEventArgs e)
		{
			// The lock is checked before any order is built, so a locked terminal never reaches
			// the confirmation prompt.
			if (Constants.IsTerminalLocked)
			{
				MsgBox.Show(ZHB.A(10651), HRB.A(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
				return;
			}
			// The order goes to onPopUpAdminOrder only if C returns one and the user answers
			// neither No nor Cancel.
			IOrder order = this.C(OrderType.SquareOff, sender, true);
			if (order != null)
			{
				MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show(ZHB.A(27938), ZHB.A(28310), MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
				if (messageBoxResult == MsgBox.MessageBoxResult.No || messageBoxResult == MsgBox.MessageBoxResult.Cancel)
				{
					return;
				}
				if (this.onPopUpAdminOrder != null)
				{
					this.onPopUpAdminOrder(order, OrderInvoke.SquareOff);
				}
			}
		}

		/// <summary>
		/// Returns null when no stored child record matches the row's order number or when the
		/// child status is not allowed. On an exception it logs and returns whatever order had been
		/// created, which may be null or only partly filled.
		/// </summary>
		private IOrder BuildSquareOffOrder(OrderType orderType, bool atMarket, DataRow row)
		{
			IOrder order = null;
			try
			{
				object orderNo = row[ZHB.A(1353)];
				DataRow[] childRows = AdminReportRep.dtNFOrderReportChild_Single.Select(ZHB.A(30856) + (orderNo == null ? null : orderNo.ToString()) + ZHB.A(4888));
				if (childRows.Length == 0)
				{
					return null;
				}
				DataRow childRow = childRows[0];
				OrderCurrentStatus orderCurrentStatus = HAC.A(childRow[ZHB.A(9748)].ToString());
				Exchange exchange = LAC.A(row[ZHB.A(4581)].ToString());
				// Only the Rejected, Executed, AtTrigger, PendingReleased and PartFilled child
				// statuses go on. Any other status shows a message, focuses gv and yields null,
				// and the message text is empty unless orderType is SquareOff.
				if (orderCurrentStatus != OrderCurrentStatus.Rejected && orderCurrentStatus != OrderCurrentStatus.Executed && orderCurrentStatus != OrderCurrentStatus.AtTrigger && orderCurrentStatus != OrderCurrentStatus.PendingReleased && orderCurrentStatus != OrderCurrentStatus.PartFilled)
				{
					string message = string.Empty;
					if (orderType == OrderType.SquareOff)
					{
						message = ZHB.A(27513);
					}
					MsgBox.Show(message, ZHB.A(11182), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
					this.gv.Focus();
					return null;
				}
				AdvOrderType advOrderType = AdvOrderType.StopLoss;
				BuySellType buySellType = DAC.A(row[ZHB.A(7981)].ToString());
				decimal lossLevel;
				// The loss-level column depends on the side. Any value other than Buy takes the
				// second column.
				if (buySellType == BuySellType.Buy)
				{
					lossLevel = Convert.ToDecimal(childRow[ZHB.A(16947)].ToString());
				}
				else
				{
					lossLevel = Convert.ToDecimal(childRow[ZHB.A(16970)].ToString());
				}
				order = EAC.A(exchange, advOrderType, null, ProductType.Normal);
				order.BuySell = buySellType;
				order.OrderChannelType = HAC.A(row[ZHB.A(9748)].ToString());
				order.ClientCode = row[ZHB.A(30975)].ToString();
				order.DisclosedQty = Convert.ToDecimal(row[ZHB.A(15814)].ToString());
				order.ClosedReason = childRow[ZHB.A(30996)].ToString();
				order.ClosingCPReportID = null;
				order.DealerClientCode = childRow[ZHB.A(18148)].ToString();
				order.OrderType = OrderType.SquareOff;
				order.ProductType = ProductType.NormalWithoutTrigger;
				order.IsDayExceptIOC = TEC.A(childRow[ZHB.A(16594)].ToString());
				order.IceBergFlag = RecommendedSource.None;
				// The cast throws if the lookup returns a non-null object that is not a
				// ScripMaster.
				ScripMaster scripMaster = (ScripMaster)HNB.A(order.Exchange.ToString(), childRow[ZHB.A(7815)].ToString());
				order.IddScripCode = GNB.A(scripMaster);
				order.ExistingOrderQty = childRow[ZHB.A(1353)].ToString();
				order.Validity = OrderValidity.Day;
				order.GtoDate = childRow[ZHB.A(31011)].ToString();
				order.UpperCircuit = TEC.A(childRow[ZHB.A(31034)].ToString());
				IBracketOrder bracketOrder = order as IBracketOrder;
				if (bracketOrder != null)
				{
					bracketOrder.DeriveOrderType = OrderType.SquareOff;
					bracketOrder.BracketOrderType = DAC.A(childRow[ZHB.A(7981)].ToString());
					// Trigger price, bracket type and loss levels are applied only when the
					// created order implements IBracketOrder. At market the trigger price is zero;
					// otherwise it comes from the report row.
					if (atMarket)
					{
						order.TriggerPrice = decimal.Zero;
					}
					else
					{
						order.TriggerPrice = Convert.ToDecimal(row[ZHB.A(15873)].ToString());
					}
					// The loss level is divided by 100, so 250 becomes 2.50. It goes to
					// TrendReverseLossLevel for Buy and to TrendLossLevel otherwise.
					if (buySellType == BuySellType.Buy)
					{
						bracketOrder.TrendReverseLossLevel = new decimal?(lossLevel / 100m);
					}
					else
					{
						bracketOrder.TrendLossLevel = new decimal?(lossLevel / 100m);
					}
					// The trail tick is also stored in hundredths.
					bracketOrder.StrickOnTrailTick = Convert.ToDecimal(childRow[ZHB.A(18334)].ToString()) / 100m;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(ZHB.A(31059), ex);
			}
			return order;
		}

		private void cmbCustomer_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				XEC.A(this.cc, e, true);
				if (WEC.A(e))
				{
					// Parses the WPF key name as a Windows Forms Keys name. A name with no match
					// throws and is logged at debug level.
					System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
					VEC.A(GeneralEvents.Reference, this, key);
				}
				// Return is handled after the key forwarding, even when WEC.A also matched.
				if (e.Key == Key.Return)
				{
					PMB.A(this, null, KVB.A());
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(ZHB.A(31100), ex.ToString());
			}
		}

		/// <summary>
		/// This handler and cmbCustomer_LostFocus both reset PressedKey to an empty string.
		/// </summary>
		private void cmbCustomer_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this.cc.PressedKey = string.Empty;
		}

		private void cmbCustomer_LostFocus(object sender, RoutedEventArgs e)
		{
			this.cc.PressedKey = string.Empty;
		}

		/// <summary>
		/// Returns true when the terminal is locked, after showing a message, and also on any
		/// exception, so callers treat a failure as locked.
		/// </summary>
		private bool CheckTerminalLocked()
		{
			bool result;
			try
			{
				if (Constants.IsTerminalLocked)
				{
					MsgBox.Show(ZHB.A(10651), HRB.A(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(this, ex.ToString());
				result = true;
			}
			return result;
		}

		private void OnOrderValidating(Tuple<bool, string, IOrder> validation)
		{
		}

		/// <summary>
		/// Item1 is read as an error flag. If true, Item2 is shown and Focus is called on dy; if
		/// false, Item3 is forwarded as a modify request when OnModifyCancelOrder has a handler.
		/// </summary>
		private void OnOrderValidated(Tuple<bool, string, IOrder> validation)
		{
			try
			{
				bool hasError = validation.Item1;
				string message = validation.Item2;
				IOrder order = validation.Item3;
				if (hasError)
				{
					MsgBox.Show(message, ZHB.A(11182), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
					this.dy.Focus();
				}
				else if (this.OnModifyCancelOrder != null)
				{
					this.OnModifyCancelOrder(order, OrderInvoke.ModifyOrder);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(ZHB.A(31169), ex.Message + ZHB.A(253) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns true for any result other than No or Cancel.
		/// </summary>
		private bool ConfirmMessage(string message, string caption)
		{
			MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show(message, caption, MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.First);
			if (messageBoxResult == MsgBox.MessageBoxResult.No || messageBoxResult == MsgBox.MessageBoxResult.Cancel)
			{
				return false;
			}
			return true;
		}
	}
}
