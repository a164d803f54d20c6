/*
 * Builds an OrderInfo for a child order from one row of the cash report grid. It first finds the
 * matching child row in the shared static table dtReportChild by the grid row's OrderID. The child
 * row's LoginType then decides where the values come from: the grid row itself, or the child
 * DataRow. Orders whose AppLoginType starts with "Mobile" get a channel code from IgniteHelper
 * data or from CheckIgniteMobileOrder. SetChildOrderStatus then picks the status from the user
 * type and the net position quantity, and the child-row path also sets the global
 * Constants.IsParenetgotExe flag.
 */
namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindowRep : global::System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Returns null when no child row matches or when the child row's LoginType is one of the
		/// excluded codes; otherwise returns the filled OrderInfo.
		/// </summary>
		private global::Pelralix.TradeTiger.Global.OrderInfo GetChildOrderInfo(int rowHandle)
		{
			// Stays null until construction starts at the new OrderInfo; if an exception is thrown
			// after that, the partly filled object is still returned after the error is shown.
			global::Pelralix.TradeTiger.Global.OrderInfo result = null;
			try
			{
				// Builds a DataTable filter; for a grid OrderID of 123 the text is "OrderID ='123'
				// AND ParentOrderID >='0'".
				global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
				stringBuilder.Append("OrderID ='").Append(global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderID")));
				stringBuilder.Append("' AND ParentOrderID >='0'");
				// Select returns every matching child row, but only rows[0] is used below.
				global::System.Data.DataRow[] rows = CashReportWindowRep.dtReportChild.Select(stringBuilder.ToString());
				if (rows.Length == 0)
				{
					return null;
				}
				// object.Equals compares the cell object with a string, so these codes match only
				// when the LoginType cell holds that exact string; a numeric cell never matches.
				bool flag = object.Equals(rows[0]["LoginType"], "1") || object.Equals(rows[0]["LoginType"], "8") || object.Equals(rows[0]["LoginType"], "100");
				if (flag)
				{
					return null;
				}
				// From here on any conversion failure jumps to the catch block, leaving result
				// partly populated.
				result = new global::Pelralix.TradeTiger.Global.OrderInfo();
				// This grid OrderID is replaced by GetNewOrderId a few lines later, so the built
				// order carries a fresh id while the source id goes into ReferenceOrderID.
				result.OrderId = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderID"));
				result.ParentOrderID = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "ParentOrderID"));
				// Every child order built here uses the Limit fund usage type, whichever branch
				// runs below.
				result.CustomerFundUsageType = global::Pelralix.TradeTiger.Global.Constants.OrderType.Limit;
				result.Symbol = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Symbol"));
				result.Series = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Series"));
				// Convert.ToString turns a null cell into an empty string, so Trim does not throw
				// here; for Symbol "ABC " and Series "EQ" the value is "ABCEQ".
				result.ExpiryDate = string.Concat(result.Symbol.Trim(), result.Series);
				result.OrderId = this.GetNewOrderId();
				string text = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "TranType"));
				// In the child-row branch this transaction type is replaced by the one converted
				// from the child row's TranType.
				result.TransactionType = new global::Pelralix.TradeTiger.Global.TranTypeConvertor().ConvertFrom(text);
				result.DisclosedQty = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "DisclosedQty"));
				// Only the code "29" reads the remaining fields from the grid row; every other
				// child LoginType reads them from rows[0].
				if (object.Equals(rows[0]["LoginType"], "29"))
				{
					string loginType;
					// For grid LoginType "21" or "20" the quantity is what is still open; for
					// example, Pendingqty 100 and Exec Qty 40 give 60.
					if ((loginType = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "LoginType"))) != null && (loginType == "21" || loginType == "20"))
					{
						// An empty or non-numeric cell makes Convert.ToInt32 throw
						// FormatException, which ends in the catch block.
						result.Quantity = global::System.Convert.ToInt32(global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Pendingqty"))) - global::System.Convert.ToInt32(global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Exec Qty")));
					}
					else
					{
						result.Quantity = global::System.Convert.ToInt32(global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Pendingqty")));
					}
					// In this branch the order price is taken from the grid's TriggerPrice column.
					result.Price = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "TriggerPrice"));
					result.ExchangeOrderID = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Exch Order ID"));
					result.UpdatedAt = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "TranType"));
					result.ReferenceOrderID = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderID"));
					result.UpdatedAt = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Order Time"));
					// Convert.ToDateTime parses the Order Time text with the current culture; text
					// it cannot parse throws and is reported by the catch block.
					result.UpdatedAtTime = global::System.Convert.ToDateTime(result.UpdatedAt);
					result.ClientId = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "User ID"));
					// This is a direct unboxing cast, so the cell must hold a boxed int; any other
					// type throws InvalidCastException.
					result.BookType = (int)global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Login Type");
					result.NnfField = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "NnfField"));
					result.TradedQty = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "Exec Qty"));
					result.OrderSystem = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderSystem"));
					result.ReferenceOrderID = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderID"));
					result.OrderInputTime = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderInputTime"));
					// Only AppLoginType values that begin with "Mobile" take the mobile path,
					// which also sets the channel code.
					if (global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")).Contains("Mobile") && global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")).StartsWith("Mobile"))
					{
						if (global::Pelralix.TradeTiger.Global.Constants.CurrentUserType == global::Pelralix.TradeTiger.Global.Constants.UserType.Dealer)
						{
							// For a dealer, the flag passed to CheckIgniteMobileOrder is true only
							// when OrderChannel is exactly "Mobile~0".
							if (global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "OrderChannel")) == "Mobile~0")
							{
								this.CheckIgniteMobileOrder(result, true, global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")));
							}
							else
							{
								this.CheckIgniteMobileOrder(result, false, global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")));
							}
						}
						else if (global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")) == "Mobile")
						{
							// A non-dealer with AppLoginType exactly "Mobile" gets the fixed
							// IgniteChannelCode.
							result.ChannelCode = global::Pelralix.TradeTiger.Global.Constants.IgniteChannelCode;
						}
						else if (global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")).Contains("Mobile"))
						{
							if (global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")).StartsWith("Mobile"))
							{
								// Other "Mobile..." values look up RiskData by the full
								// AppLoginType text; when none is found, ChannelCode keeps its
								// previous value.
								global::Pelralix.TradeTiger.OrderServices.RiskData riskData = global::Pelralix.TradeTiger.Global.IgniteHelper.GetRiskData(global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "AppLoginType")));
								if (riskData != null)
								{
									result.ChannelCode = riskData.ChannelCode;
								}
							}
						}
						// SideType must be set before SetChildOrderStatus, because that method
						// reads it to check the net position.
						result.SideType = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "SideType"));
						this.SetChildOrderStatus(result, true);
					}
					else if (result.OrderTradeType == global::Pelralix.TradeTiger.Global.Constants.OrderTradeType.StopLoss)
					{
						// Orders that are not from mobile get SideType and a status only when
						// result already holds the StopLoss trade type; otherwise Status is not
						// set here.
						result.SideType = global::System.Convert.ToString(global::Pelralix.TradeTiger.Global.GridHelper.GridControlHelper.GetValue(this.gridControl, rowHandle, "SideType"));
						this.SetChildOrderStatus(result, false);
					}
				}
				else
				{
					// Child-row branch: the values come from rows[0], and columns 27 and 30 are
					// read by position, so the column order of dtReportChild must not change.
					result.Quantity = global::System.Convert.ToInt32(global::System.Convert.ToString(rows[0]["Pendingqty"]));
					result.ReferenceOrderID = global::System.Convert.ToString(rows[0]["OrderID"]);
					result.UpdatedAt = global::System.Convert.ToString(rows[0][27]);
					result.UpdatedAtTime = global::System.Convert.ToDateTime(result.UpdatedAt);
					result.OrderSystem = global::System.Convert.ToString(rows[0]["OrderSystem"]);
					result.TargetPrice = global::System.Convert.ToString(rows[0]["TargetPrice"]);
					result.StopLossPrice = global::System.Convert.ToString(rows[0]["StopLossPrice"]);
					result.TrailingPrice = global::System.Convert.ToString(rows[0]["TrailingPrice"]);
					// This replaces the transaction type converted from the grid earlier with the
					// child row's own TranType.
					result.TransactionType = new global::Pelralix.TradeTiger.Global.TranTypeConvertor().ConvertFrom(global::System.Convert.ToString(rows[0]["TranType"]));
					result.LoginType = global::System.Convert.ToString(rows[0]["LoginType"]);
					result.Price = global::System.Convert.ToString(rows[0][30]);
					result.ClientId = global::System.Convert.ToString(rows[0]["User ID"]);
					result.ExchangeOrderID = global::System.Convert.ToString(rows[0]["Exch Order ID"]);
					result.TradedQty = global::System.Convert.ToString(rows[0]["Exec Qty"]);
					string appLoginType = global::System.Convert.ToString(rows[0]["AppLoginType"]);
					if (appLoginType.Contains("Mobile") && appLoginType.StartsWith("Mobile"))
					{
						if (global::Pelralix.TradeTiger.Global.Constants.CurrentUserType == global::Pelralix.TradeTiger.Global.Constants.UserType.Dealer)
						{
							// In this branch the dealer flag is true when AppLoginType is exactly
							// "Mobile", not when OrderChannel matches as in the grid branch.
							if (appLoginType == "Mobile")
							{
								this.CheckIgniteMobileOrder(result, true, appLoginType);
							}
							else
							{
								this.CheckIgniteMobileOrder(result, false, appLoginType);
							}
						}
						else if (appLoginType == "Mobile")
						{
							result.ChannelCode = global::Pelralix.TradeTiger.Global.Constants.IgniteChannelCode;
						}
						else if (appLoginType.Contains("Mobile"))
						{
							// First finds the Ignite plan whose PlanCode equals the row's
							// AppLoginType; the channel code is then taken from the "ChannelCode"
							// RiskData list entry whose Key is that plan code.
							global::Pelralix.TradeTiger.Global.IgniteUserPlanMaster plan = global::System.Linq.Enumerable.FirstOrDefault<global::Pelralix.TradeTiger.Global.IgniteUserPlanMaster>(global::Pelralix.TradeTiger.Global.IgniteHelper.Instance.lstIgniteMasterPlan, x => x.PlanCode == global::System.Convert.ToString(rows[0]["AppLoginType"]));
							if (plan != null)
							{
								global::System.Collections.Generic.List<global::Pelralix.TradeTiger.OrderServices.RiskData> riskList = global::Pelralix.TradeTiger.Global.IgniteHelper.Instance.DicIgniteValues["ChannelCode"];
								global::Pelralix.TradeTiger.OrderServices.RiskData riskData = global::System.Linq.Enumerable.FirstOrDefault<global::Pelralix.TradeTiger.OrderServices.RiskData>(riskList, x => x.Key == plan.PlanCode);
								// If no plan or no RiskData entry matches, ChannelCode stays as it
								// was.
								if (riskData != null)
								{
									result.ChannelCode = riskData.ChannelCode;
								}
							}
						}
						result.SideType = global::System.Convert.ToString(rows[0]["SideType"]);
						this.SetChildOrderStatus(result, true);
					}
					else if (result.OrderTradeType == global::Pelralix.TradeTiger.Global.Constants.OrderTradeType.StopLoss)
					{
						result.SideType = global::System.Convert.ToString(rows[0]["SideType"]);
						this.SetChildOrderStatus(result, false);
					}
					// The global flag is overwritten on every call through this branch: it is true
					// only for child LoginType "8" and reset to false otherwise.
					if (result.LoginType == "8")
					{
						global::Pelralix.TradeTiger.Global.Constants.IsParenetgotExe = true;
					}
					else
					{
						global::Pelralix.TradeTiger.Global.Constants.IsParenetgotExe = false;
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// The message and the stack trace are shown to the user, and the method then
				// returns result as it stands, null or partly filled.
				global::Pelralix.TradeTiger.Tools.AlertHelper.ShowError(this, "Error : " + ex.Message + " ; " + ex.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Status rules in order: dealer with checkDealer gives PendingApproval; otherwise a
		/// non-empty SideType with zero net position gives Cancel; anything else gives Modify. For
		/// example, a non-dealer with SideType set and net quantity 0 gets Cancel, while an empty
		/// SideType always gives Modify.
		/// </summary>
		private void SetChildOrderStatus(global::Pelralix.TradeTiger.Global.OrderInfo result, bool checkDealer)
		{
			if (checkDealer && global::Pelralix.TradeTiger.Global.Constants.CurrentUserType == global::Pelralix.TradeTiger.Global.Constants.UserType.Dealer)
			{
				result.Status = global::Pelralix.TradeTiger.Global.Constants.NewOrderStatus.PendingApproval;
			}
			else if (!string.IsNullOrEmpty(result.SideType) && global::Pelralix.TradeTiger.Global.OrderServiceHelper.OrderServiceHelper.GetNetQuantityFromNetPosition(result.SideType) == 0m)
			{
				result.Status = global::Pelralix.TradeTiger.Global.Constants.NewOrderStatus.Cancel;
			}
			else
			{
				result.Status = global::Pelralix.TradeTiger.Global.Constants.NewOrderStatus.Modify;
			}
		}
	}
}
