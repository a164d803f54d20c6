/*
 * Builds an order confirmation text by appending numbered resource fragments and order field
 * values to one StringBuilder. BuildHtmlException is the entry point: it adds a theme prefix,
 * caption, status, order type and action, then passes the builder to one body builder chosen by
 * ActionType. Each body builder picks a layout from the uppercased ClientCode and shares helpers
 * for the transaction, quantity, lot, leg, trigger and client rows. Some helpers also change
 * state: SetTradeIndicator writes TradeIndicator, ReadTriggerPrice replaces a null TriggerPrice,
 * and AppendParentDetails clears Constants.IsParenetgotExe. Any exception along the way is logged,
 * and the result is then an empty string.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
	public partial class OrderConfirmationMessage
	{
		/// <summary>
		/// Fragments are appended in a fixed order. Any exception from a helper, such as a null
		/// field or a failed float.Parse, is caught and logged with its message and stack trace.
		/// The whole result is then an empty string, never a partial one.
		/// </summary>
		private string BuildHtmlException()
		{
			StringBuilder sb;
			string result;
			try
			{
				sb = new StringBuilder();
				string theme = Convert.ToString(ThemeSettings.CurrentTheme);
				if (theme != null)
				{
					// When the theme string matches neither resource, no theme prefix is added,
					// and the company-name fragment that follows is appended either way.
					if (theme == Res(727))
					{
						sb.Append(Constants.CompanyName).Append(Res(25971));
					}
					else if (theme == Res(25964))
					{
						sb.Append(Constants.CompanyName).Append(Res(26060));
					}
				}
				sb.Append(Constants.CompanyName).Append(Res(26171));
				// Caption must be non-null: AppendAfterEquals calls Contains on it, so a null
				// throws and the outer catch returns an empty string.
				AppendAfterEquals(sb, Caption);
				sb.Append(Res(2797)).Append(Constants.CompanyName).Append(Res(26196));
				AppendAfterEquals(sb, StatusMessage);
				// The order-type row is left out for a null or empty OrderType; when present, the
				// value is uppercased.
				if (!string.IsNullOrEmpty(OrderType))
				{
					sb.Append(Res(2797)).Append(Res(26221)).Append(OrderType.ToUpper()).Append(Res(2797));
				}
				sb.Append(Res(26244)).Append(ActionType.ToString()).Append(Res(2797));
				// Any ActionType other than Modify, Cancel or TrailingSquareOff falls to the
				// new-order layout.
				switch (ActionType)
				{
				case Constants.OrderType.Modify:
					AppendModifyDetails(sb);
					break;
				case Constants.OrderType.Cancel:
					AppendCancelDetails(sb);
					break;
				case Constants.OrderType.TrailingSquareOff:
					AppendTrailingDetails(sb);
					break;
				default:
					AppendNewOrderDetails(sb);
					break;
				}
				result = sb.ToString();
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.LogGeneralEvents(this, Res(71674) + ExceptionFormatter.CreateMessage(ex) + ExceptionFormatter.StackTrace(ex));
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Every fixed fragment comes from ResourceText by numeric id, so the emitted wording
		/// depends entirely on that table.
		/// </summary>
		private static string Res(int id)
		{
			return ResourceText.Get(id);
		}

		/// <summary>
		/// Only the text after the first '=' is kept: "Status=Open" appends "Open", "a=b=c" appends
		/// "b=c", and text without '=' is appended whole.
		/// </summary>
		private static void AppendAfterEquals(StringBuilder sb, string text)
		{
			if (text.Contains('='))
			{
				sb.Append(text.Substring(text.IndexOf('=') + 1));
			}
			else
			{
				sb.Append(text);
			}
		}

		/// <summary>
		/// The segment banner comes from the uppercased ClientCode; an empty or unmatched
		/// ClientCode adds no banner. The same segment then decides between lot rows and leg rows
		/// after the order-type details, and comments close the body.
		/// </summary>
		private void AppendNewOrderDetails(StringBuilder sb)
		{
			if (!string.IsNullOrEmpty(ClientCode))
			{
				string segment = ClientCode.ToUpper();
				if (segment == Res(31248))
				{
					sb.Append(Res(70546));
				}
				else if (segment == Res(70509))
				{
					sb.Append(Res(70573));
				}
				else if (segment == Res(31261))
				{
					sb.Append(Res(70612));
				}
			}
			sb.Append(Res(70454)).Append(Res(70641));
			AppendTransactionType(sb, true, true, false);
			AppendQuantityRows(sb);
			sb.Append(GetOrderTypeDetails(OrderType));
			if (!string.IsNullOrEmpty(ClientCode))
			{
				string segment = ClientCode.ToUpper();
				if (segment == Res(70509))
				{
					AppendLotRows(sb);
				}
				else if (segment == Res(31261))
				{
					AppendNewOrderLegRows(sb);
				}
			}
			sb.Append(Res(26456));
			sb.Append(CommentsDetails());
		}

		/// <summary>
		/// An empty ClientCode, segment Res(31248) and any unmatched segment all use the standard
		/// layout. Segment Res(31261) uses the parent layout while the shared flag is set, and the
		/// modified-leg layout otherwise.
		/// </summary>
		private void AppendModifyDetails(StringBuilder sb)
		{
			string segment = string.IsNullOrEmpty(ClientCode) ? null : ClientCode.ToUpper();
			if (segment == null || segment == Res(31248))
			{
				AppendStandardDetails(sb);
			}
			else if (segment == Res(70509))
			{
				sb.Append(Res(70573));
				sb.Append(Res(70454)).Append(Res(70641));
				AppendTransactionType(sb, false, false, false);
				AppendQuantityRows(sb);
				sb.Append(GetOrderTypeDetails(OrderType));
				AppendLotRows(sb);
				sb.Append(Res(26456));
				AppendClientRows(sb);
			}
			else if (segment == Res(31261))
			{
				if (Constants.IsParenetgotExe)
				{
					AppendParentDetails(sb);
				}
				else
				{
					sb.Append(Res(70612));
					sb.Append(Res(70454)).Append(Res(70641));
					// Here showExit is true, so a B or S order with ExitOnStopLoss gets the extra
					// exit fragment.
					AppendTransactionType(sb, false, false, true);
					AppendQuantityRows(sb);
					sb.Append(GetOrderTypeDetails(OrderType));
					AppendModifiedLegRows(sb);
					sb.Append(Res(26456));
					AppendClientRows(sb);
				}
			}
			else
			{
				AppendStandardDetails(sb);
			}
		}

		/// <summary>
		/// This mirrors Modify, but the leg branch also accepts segment Res(71608), which gets no
		/// leg rows because only Res(31261) calls AppendCancelledLegRows.
		/// </summary>
		private void AppendCancelDetails(StringBuilder sb)
		{
			string segment = string.IsNullOrEmpty(ClientCode) ? null : ClientCode.ToUpper();
			if (segment == null || segment == Res(31248))
			{
				AppendStandardDetails(sb);
			}
			else if (segment == Res(70509))
			{
				sb.Append(Res(70573));
				sb.Append(Res(70454)).Append(Res(70641));
				AppendTransactionType(sb, false, false, false);
				AppendQuantityRows(sb);
				sb.Append(GetOrderTypeDetails(OrderType));
				AppendLotRows(sb);
				sb.Append(Res(26456));
				AppendClientRows(sb);
			}
			else if (segment == Res(31261) || segment == Res(71608))
			{
				if (Constants.IsParenetgotExe)
				{
					AppendParentDetails(sb);
				}
				else
				{
					sb.Append(Res(70612));
					sb.Append(Res(70454)).Append(Res(70641));
					// Here showOption is true, so BM and SM option-market orders use the option
					// wording.
					AppendTransactionType(sb, false, true, false);
					AppendQuantityRows(sb);
					sb.Append(GetOrderTypeDetails(OrderType));
					if (segment == Res(31261))
					{
						AppendCancelledLegRows(sb);
					}
					sb.Append(Res(26456));
					AppendClientRows(sb);
				}
			}
			else
			{
				AppendStandardDetails(sb);
			}
		}

		/// <summary>
		/// The Res(70573) banner is added for every segment. The body ends with comments instead of
		/// client rows.
		/// </summary>
		private void AppendTrailingDetails(StringBuilder sb)
		{
			sb.Append(Res(70573));
			sb.Append(Res(70454)).Append(Res(70641));
			AppendTransactionType(sb, false, false, false);
			AppendQuantityRows(sb);
			sb.Append(GetOrderTypeDetails(OrderType));
			if (!string.IsNullOrEmpty(ClientCode))
			{
				string segment = ClientCode.ToUpper();
				if (segment == Res(70509))
				{
					AppendLotRows(sb);
				}
				else if (segment == Res(31261))
				{
					AppendTrailingLegRows(sb);
				}
			}
			sb.Append(Res(26456));
			sb.Append(CommentsDetails());
		}

		/// <summary>
		/// Passing showCredit true lets EMF products use the alternate wording for B and S.
		/// </summary>
		private void AppendStandardDetails(StringBuilder sb)
		{
			sb.Append(Res(70546));
			sb.Append(Res(70454)).Append(Res(70641));
			AppendTransactionType(sb, true, false, false);
			AppendQuantityRows(sb);
			sb.Append(GetOrderTypeDetails(OrderType));
			sb.Append(Res(26456));
			AppendClientRows(sb);
		}

		private void AppendParentDetails(StringBuilder sb)
		{
			// The static flag is cleared first, so later Modify or Cancel builds take the normal
			// leg layout unless something sets it again.
			Constants.IsParenetgotExe = false;
			sb.Append(Res(71387));
			// This layout skips AppendTransactionType, which normally sets TradeIndicator, so the
			// indicator is set here directly.
			SetTradeIndicator();
			AppendQuantityRows(sb);
			// Leg rows need both a non-empty ClientCode and a non-empty StopLossPrice; a null
			// StopLossPrice throws on Length.
			if (!string.IsNullOrEmpty(ClientCode) && StopLossPrice.Length > 0)
			{
				switch (TransactionType)
				{
				case Constants.OrderTradeType.B:
				case Constants.OrderTradeType.BM:
				{
					AppendLegRows(sb, Res(71214), Res(71163), true);
					float trigger = ReadTriggerPrice();
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, false, Res(71047));
					}
					break;
				}
				case Constants.OrderTradeType.S:
				case Constants.OrderTradeType.SS:
				case Constants.OrderTradeType.SM:
				{
					AppendLegRows(sb, Res(71271), Res(70946), true);
					// The sell side parses TriggerPrice directly, so a null throws here. The buy
					// side goes through ReadTriggerPrice, which substitutes a default.
					float trigger = float.Parse(TriggerPrice);
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, false, Res(71047));
					}
					break;
				}
				}
			}
			sb.Append(Res(71418));
			AppendClientRows(sb);
		}

		/// <summary>
		/// Three flags pick wording variants: showCredit with an EMF product for B and S,
		/// showOption with an option-market order for BM and SM, and showExit for an exit fragment
		/// on B and S. SetTradeIndicator runs afterwards for every type.
		/// </summary>
		private void AppendTransactionType(StringBuilder sb, bool showCredit, bool showOption, bool showExit)
		{
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
				sb.Append((showCredit && Product == ProductType.EMF) ? Res(70672) : Res(26271));
				if (showExit)
				{
					sb.Append(ExitOnStopLoss ? Res(71451) : "");
				}
				break;
			case Constants.OrderTradeType.S:
				sb.Append((showCredit && Product == ProductType.EMF) ? Res(70689) : Res(26280));
				if (showExit)
				{
					sb.Append(ExitOnStopLoss ? Res(71451) : "");
				}
				break;
			case Constants.OrderTradeType.SS:
				sb.Append(Res(26291));
				break;
			case Constants.OrderTradeType.BM:
				// For example, BM with showOption true and OrderType matching Res(20480) appends
				// Res(41759), the same fragment BMP always uses.
				sb.Append((showOption && IsOptionMarketOrder()) ? Res(41759) : Res(26334)).Append(Res(2797));
				break;
			case Constants.OrderTradeType.SM:
				sb.Append((showOption && IsOptionMarketOrder()) ? Res(41790) : Res(26361)).Append(Res(2797));
				break;
			case Constants.OrderTradeType.BMP:
				sb.Append(Res(41759)).Append(Res(2797));
				break;
			case Constants.OrderTradeType.SMP:
				sb.Append(Res(41790)).Append(Res(2797));
				break;
			}
			SetTradeIndicator();
		}

		/// <summary>
		/// Two order types qualify in any segment, and two more only when ClientCode uppercases to
		/// Res(31261). A null OrderType throws at ToUpper.
		/// </summary>
		private bool IsOptionMarketOrder()
		{
			string orderType = OrderType.ToUpper();
			if (orderType == Res(20480) || orderType == Res(20498))
			{
				return true;
			}
			return (orderType == Res(20509) || orderType == Res(20516)) && ClientCode.ToUpper() == Res(31261);
		}

		/// <summary>
		/// Transaction types outside these cases leave TradeIndicator unchanged.
		/// </summary>
		private void SetTradeIndicator()
		{
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
			case Constants.OrderTradeType.BM:
			case Constants.OrderTradeType.BMP:
				TradeIndicator = Constants.BuyIndicator;
				break;
			case Constants.OrderTradeType.S:
			case Constants.OrderTradeType.SS:
			case Constants.OrderTradeType.SM:
			case Constants.OrderTradeType.SMP:
				TradeIndicator = Constants.SellIndicator;
				break;
			}
		}

		private void AppendQuantityRows(StringBuilder sb)
		{
			sb.Append(Res(70454)).Append(Res(70708)).Append(TotalQuantity).Append(Res(70454));
			// The disclosed row is skipped when the value equals Res(1338) or is null. The branch
			// row is always appended.
			if (DisclosedQuantity != Res(1338) && DisclosedQuantity != null)
			{
				sb.Append(Res(70743)).Append(DisclosedQuantity).Append(Res(70454));
			}
			sb.Append(Res(70772)).Append(Branch).Append(Res(26390));
		}

		/// <summary>
		/// Convert.ToInt32 rounds a float to the nearest integer, with ties to even: "2.5" gives 2
		/// and "3.5" gives 4. Empty strings skip their row; a null throws on Length.
		/// </summary>
		private void AppendLotRows(StringBuilder sb)
		{
			if (Lots.Length > 0)
			{
				float lots = float.Parse(Lots);
				sb.Append(Res(70801)).Append(Convert.ToInt32(lots)).Append(Res(4590));
			}
			if (LotSize.Length > 0)
			{
				float lotSize = float.Parse(LotSize);
				sb.Append(Res(70846)).Append(lotSize.ToString()).Append(Res(4590));
			}
		}

		/// <summary>
		/// A DNTExecutive user's own login id is shown, uppercased. Other users get PlacedBy
		/// uppercased, or no placed-by value when it is null.
		/// </summary>
		private void AppendClientRows(StringBuilder sb)
		{
			sb.Append(Res(26517)).Append(CustomerName).Append(Res(24035));
			sb.Append(Res(26554)).Append(FamilyName).Append(Res(24035));
			if (Constants.LoginUserType == Constants.UserType.DNTExecutive)
			{
				sb.Append(Res(26573)).Append(Constants.LoginId.ToUpper());
			}
			else if (PlacedBy != null)
			{
				sb.Append(Res(26573)).Append(PlacedBy.ToUpper());
			}
		}

		/// <summary>
		/// The value round-trips through float with the current culture, so "10.50" becomes "10.5".
		/// A null or non-numeric value throws.
		/// </summary>
		private static string FormatPrice(string value)
		{
			return float.Parse(value).ToString();
		}

		/// <summary>
		/// With closeRow false, the Res(70995) separator comes only from AppendTriggerRow with
		/// separator true, and only when the trigger applies.
		/// </summary>
		private void AppendLegRows(StringBuilder sb, string targetLabel, string stopLossLabel, bool closeRow)
		{
			sb.Append(targetLabel).Append(FormatPrice(TargetPrice)).Append(Res(70454));
			sb.Append(stopLossLabel).Append(FormatPrice(StopLossPrice));
			if (closeRow)
			{
				sb.Append(Res(70995));
			}
		}

		/// <summary>
		/// A null TriggerPrice is overwritten with Res(1338) and stays that way for any later read.
		/// </summary>
		private float ReadTriggerPrice()
		{
			if (TriggerPrice == null)
			{
				TriggerPrice = Res(1338);
			}
			return float.Parse(TriggerPrice);
		}

		private bool IsTriggerApplicable()
		{
			// OrderType is compared as stored, with case, unlike IsOptionMarketOrder, which
			// uppercases it.
			return (OrderType == Res(20473) || OrderType == Res(20491) || OrderType == Res(70461) || OrderType == Res(70476)) && Product != ProductType.BigTradePlus;
		}

		/// <summary>
		/// A positive trigger prints Res(71002) and the value, so 101.5 prints "101.5". Zero or a
		/// negative value prints the fallback label instead.
		/// </summary>
		private static void AppendTriggerRow(StringBuilder sb, float trigger, bool separator, string fallback)
		{
			if (separator)
			{
				sb.Append(Res(70995));
			}
			if (trigger > 0f)
			{
				sb.Append(Res(71002)).Append(trigger.ToString()).Append(Res(2797));
			}
			else
			{
				sb.Append(fallback).Append(Res(2797));
			}
		}

		/// <summary>
		/// Bracket orders close their own row and add nothing for BMP or SMP. Non-bracket orders
		/// cover all four buy and sell market types and rely on the trigger row for the separator.
		/// </summary>
		private void AppendNewOrderLegRows(StringBuilder sb)
		{
			if (StopLossPrice.Length <= 0)
			{
				return;
			}
			if (IsBracketOrder)
			{
				switch (TransactionType)
				{
				case Constants.OrderTradeType.B:
				case Constants.OrderTradeType.BM:
				{
					AppendLegRows(sb, Res(70891), Res(70946), true);
					float trigger = ReadTriggerPrice();
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, false, Res(71047));
					}
					break;
				}
				case Constants.OrderTradeType.S:
				case Constants.OrderTradeType.SS:
				case Constants.OrderTradeType.SM:
				{
					AppendLegRows(sb, Res(71104), Res(71163), true);
					float trigger = float.Parse(TriggerPrice);
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, false, Res(71047));
					}
					break;
				}
				}
				return;
			}
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
			case Constants.OrderTradeType.BM:
			case Constants.OrderTradeType.BMP:
			{
				AppendLegRows(sb, Res(71214), Res(71163), false);
				float trigger = ReadTriggerPrice();
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71047));
				}
				break;
			}
			case Constants.OrderTradeType.S:
			case Constants.OrderTradeType.SS:
			case Constants.OrderTradeType.SM:
			case Constants.OrderTradeType.SMP:
			{
				AppendLegRows(sb, Res(71271), Res(70946), false);
				float trigger = float.Parse(TriggerPrice);
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71047));
				}
				break;
			}
			}
		}

		/// <summary>
		/// With ExitOnStopLoss on a bracket order, the buy side prints TriggerPrice under the
		/// Res(71480) label, while the sell side prints TargetPrice through AppendLegRows. The buy
		/// side's fallback label is Res(71328).
		/// </summary>
		private void AppendModifiedLegRows(StringBuilder sb)
		{
			if (StopLossPrice.Length <= 0)
			{
				return;
			}
			if (IsBracketOrder)
			{
				switch (TransactionType)
				{
				case Constants.OrderTradeType.B:
				case Constants.OrderTradeType.BM:
				case Constants.OrderTradeType.BMP:
				{
					if (ExitOnStopLoss)
					{
						sb.Append(Res(71480)).Append(FormatPrice(TriggerPrice)).Append(Res(70454));
						sb.Append(Res(71543)).Append(FormatPrice(StopLossPrice));
					}
					else
					{
						AppendLegRows(sb, Res(70891), Res(70946), false);
					}
					float trigger = ReadTriggerPrice();
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, true, Res(71328));
					}
					break;
				}
				case Constants.OrderTradeType.S:
				case Constants.OrderTradeType.SS:
				case Constants.OrderTradeType.SM:
				case Constants.OrderTradeType.SMP:
				{
					if (ExitOnStopLoss)
					{
						AppendLegRows(sb, Res(71480), Res(71543), false);
					}
					else
					{
						AppendLegRows(sb, Res(71104), Res(71163), false);
					}
					float trigger = float.Parse(TriggerPrice);
					if (IsTriggerApplicable())
					{
						AppendTriggerRow(sb, trigger, true, Res(71047));
					}
					break;
				}
				}
				return;
			}
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
			case Constants.OrderTradeType.BM:
			case Constants.OrderTradeType.BMP:
			{
				AppendLegRows(sb, Res(71214), Res(71163), false);
				float trigger = ReadTriggerPrice();
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71328));
				}
				break;
			}
			case Constants.OrderTradeType.S:
			case Constants.OrderTradeType.SS:
			case Constants.OrderTradeType.SM:
			case Constants.OrderTradeType.SMP:
			{
				AppendLegRows(sb, Res(71271), Res(70946), false);
				float trigger = float.Parse(TriggerPrice);
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71047));
				}
				break;
			}
			}
		}

		/// <summary>
		/// The bracket flag selects the label pair. The sell-side trigger fallback is Res(71615),
		/// while the buy side uses Res(71047).
		/// </summary>
		private void AppendCancelledLegRows(StringBuilder sb)
		{
			if (StopLossPrice.Length <= 0)
			{
				return;
			}
			bool bracket = IsBracketOrder;
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
			case Constants.OrderTradeType.BM:
			case Constants.OrderTradeType.BMP:
			{
				if (bracket)
				{
					AppendLegRows(sb, Res(70891), Res(70946), false);
				}
				else
				{
					AppendLegRows(sb, Res(71214), Res(71163), false);
				}
				float trigger = ReadTriggerPrice();
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71047));
				}
				break;
			}
			case Constants.OrderTradeType.S:
			case Constants.OrderTradeType.SS:
			case Constants.OrderTradeType.SM:
			case Constants.OrderTradeType.SMP:
			{
				if (bracket)
				{
					AppendLegRows(sb, Res(71104), Res(71163), false);
				}
				else
				{
					AppendLegRows(sb, Res(71271), Res(70946), false);
				}
				float trigger = float.Parse(TriggerPrice);
				if (IsTriggerApplicable())
				{
					AppendTriggerRow(sb, trigger, true, Res(71615));
				}
				break;
			}
			}
		}

		/// <summary>
		/// The trigger row is appended without the IsTriggerApplicable check or a fallback label,
		/// so a zero trigger prints as "0". BMP and SMP add nothing.
		/// </summary>
		private void AppendTrailingLegRows(StringBuilder sb)
		{
			if (StopLossPrice.Length <= 0)
			{
				return;
			}
			bool bracket = IsBracketOrder;
			switch (TransactionType)
			{
			case Constants.OrderTradeType.B:
			case Constants.OrderTradeType.BM:
			{
				if (bracket)
				{
					AppendLegRows(sb, Res(70891), Res(70946), true);
				}
				else
				{
					AppendLegRows(sb, Res(71214), Res(71163), true);
				}
				float trigger = ReadTriggerPrice();
				sb.Append(Res(71002)).Append(trigger.ToString()).Append(Res(2797));
				break;
			}
			case Constants.OrderTradeType.S:
			case Constants.OrderTradeType.SS:
			case Constants.OrderTradeType.SM:
			{
				if (bracket)
				{
					AppendLegRows(sb, Res(71104), Res(71163), true);
				}
				else
				{
					AppendLegRows(sb, Res(71271), Res(70946), true);
				}
				float trigger = float.Parse(TriggerPrice);
				sb.Append(Res(71002)).Append(trigger.ToString()).Append(Res(2797));
				break;
			}
			}
		}
	}
}
