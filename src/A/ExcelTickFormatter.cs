/*
 * Colors one worksheet cell for a tick. ApplyColor picks a rule, compares two values taken from
 * the tick, and passes UPColor, DownColor or the LVQ.A() color, together with the cell, to SUQ.A.
 * Exceptions are reported through MEQ.A instead of escaping.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace A
{
	internal class ExcelTickFormatter
	{
		public enum ColorRule
		{
			LastTradedPrice,
			BuyPrice,
			SellPrice,
			AveragePrice,
			DayHigh,
			DayLow
		}

		private Microsoft.Office.Interop.Excel.Worksheet worksheet;

		/// <summary>
		/// Passed by ref when locating the cell, so that call can change the stored row.
		/// </summary>
		private int row;

		public ExcelTickFormatter(Microsoft.Office.Interop.Excel.Worksheet sheet, int rowIndex)
		{
			worksheet = sheet;
			row = rowIndex;
		}

		internal void ApplyColor(ColorRule rule, string column, Pelralix.TradeTiger.DataModel.Tick tick)
		{
			Microsoft.Office.Interop.Excel.Range cell = null;
			try
			{
				cell = XFQ.A(worksheet, OEQ.A(column, MGQ.A(ref row)), System.Reflection.Missing.Value);
				switch (rule)
				{
				case ColorRule.LastTradedPrice:
					// Example: 101.5 against 100 takes UPColor, 99 against 100 takes DownColor,
					// and equal values take the LVQ.A() color; the next three rules follow the
					// same pattern with other tick values.
					if (OJQ.A(tick) > YIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().UPColor));
					}
					else if (OJQ.A(tick) < YIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().DownColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				case ColorRule.BuyPrice:
					if (MJQ.A(tick) > LIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().UPColor));
					}
					else if (MJQ.A(tick) < LIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().DownColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				case ColorRule.SellPrice:
					if (LJQ.A(tick) > KIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().UPColor));
					}
					else if (LJQ.A(tick) < KIQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().DownColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				case ColorRule.AveragePrice:
					if (JJQ.A(tick) > GJQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().UPColor));
					}
					else if (JJQ.A(tick) < GJQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().DownColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				case ColorRule.DayHigh:
					// DayHigh and DayLow color only on exact equality of OJQ.A(tick) with the
					// other value, and neither rule ever uses the opposite color.
					if (OJQ.A(tick) == IJQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().UPColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				case ColorRule.DayLow:
					if (OJQ.A(tick) == HJQ.A(tick))
					{
						SUQ.A(TUQ.A(cell), KVQ.A(MVQ.A().DownColor));
					}
					else
					{
						SUQ.A(TUQ.A(cell), KVQ.A(LVQ.A()));
					}
					break;
				}
			}
			catch (Exception ex)
			{
				// A failure for one cell is reported with this formatter as sender and is not
				// rethrown, so the caller continues.
				MEQ.A(GeneralEvents.Reference, this, NEQ.A(ex));
			}
		}
	}
}
