/*
 * Builds the column descriptor arrays that NewReportColumns keeps for several reports. Three
 * methods fill fixed-size arrays of 16, 31 and 12 entries with hard-coded settings, and three size
 * their array to a caller-supplied list of column names. Every method first allocates the array
 * and puts a freshly constructed ReportColumnStructure in each slot, then sets ReportColumnName,
 * ColumnType and CellTextAlignment per slot from NEGB.A values. The list-driven methods also copy
 * each name into FieldName and choose type and alignment by matching the name against a few NEGB.A
 * values. No method here calls another, and each catches any exception and hands a prefix plus the
 * exception message to LogError instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.OrderReport
{
public partial class NewReportColumns
{
	/// <summary>
	/// Fills FNOTradeDetailsColumns with 16 fixed entries whose slot index is the column position;
	/// calling it again replaces the field with a new array of new objects, so a reference taken to
	/// the previous array keeps the old entries.
	/// </summary>
	public  void CreateFNOTradeDetailsColumns()
	{
		try
		{
			// The array is stored in the field before any slot is configured, so if a later step
			// throws, the field is left holding a partly configured array rather than its previous
			// value.
			this.FNOTradeDetailsColumns = new ReportColumnStructure[16];
			// Every slot gets its own freshly constructed ReportColumnStructure before any
			// property is set below.
			for (int index = 0; index < this.FNOTradeDetailsColumns.Length; index++)
			{
				this.FNOTradeDetailsColumns[index] = new ReportColumnStructure();
			}

			// Most slots pair ColumnType 3842 with CellTextAlignment 10140; only slots 6, 7 and 8
			// differ, pairing 3866 or 3855 with alignment 10122, the same pairings the list-driven
			// methods below apply.
			this.FNOTradeDetailsColumns[0].ReportColumnName = NEGB.A(17277);
			this.FNOTradeDetailsColumns[0].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[0].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[1].ReportColumnName = NEGB.A(16841);
			this.FNOTradeDetailsColumns[1].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[1].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[2].ReportColumnName = NEGB.A(16557);
			this.FNOTradeDetailsColumns[2].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[2].CellTextAlignment = NEGB.A(10140);

			// Slot 3 takes its name from NEGB.A(1), the same argument used at slot 8 of
			// MXOrderDetailsColumns and slot 7 of MXTradeDetailsColumns.
			this.FNOTradeDetailsColumns[3].ReportColumnName = NEGB.A(1);
			this.FNOTradeDetailsColumns[3].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[3].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[4].ReportColumnName = NEGB.A(17292);
			this.FNOTradeDetailsColumns[4].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[4].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[5].ReportColumnName = NEGB.A(17309);
			this.FNOTradeDetailsColumns[5].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[5].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[6].ReportColumnName = NEGB.A(17326);
			this.FNOTradeDetailsColumns[6].ColumnType = NEGB.A(3866);
			this.FNOTradeDetailsColumns[6].CellTextAlignment = NEGB.A(10122);

			this.FNOTradeDetailsColumns[7].ReportColumnName = NEGB.A(17341);
			this.FNOTradeDetailsColumns[7].ColumnType = NEGB.A(3855);
			this.FNOTradeDetailsColumns[7].CellTextAlignment = NEGB.A(10122);

			this.FNOTradeDetailsColumns[8].ReportColumnName = NEGB.A(17360);
			this.FNOTradeDetailsColumns[8].ColumnType = NEGB.A(3855);
			this.FNOTradeDetailsColumns[8].CellTextAlignment = NEGB.A(10122);

			// Slots 9 and 10 use arguments 17163 and 17381, which both MX layouts place at slots 1
			// and 2, so the same name values appear in all three layouts at different positions.
			this.FNOTradeDetailsColumns[9].ReportColumnName = NEGB.A(17163);
			this.FNOTradeDetailsColumns[9].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[9].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[10].ReportColumnName = NEGB.A(17381);
			this.FNOTradeDetailsColumns[10].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[10].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[11].ReportColumnName = NEGB.A(17410);
			this.FNOTradeDetailsColumns[11].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[11].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[12].ReportColumnName = NEGB.A(17435);
			this.FNOTradeDetailsColumns[12].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[12].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[13].ReportColumnName = NEGB.A(17456);
			this.FNOTradeDetailsColumns[13].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[13].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[14].ReportColumnName = NEGB.A(17477);
			this.FNOTradeDetailsColumns[14].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[14].CellTextAlignment = NEGB.A(10140);

			this.FNOTradeDetailsColumns[15].ReportColumnName = NEGB.A(17500);
			this.FNOTradeDetailsColumns[15].ColumnType = NEGB.A(3842);
			this.FNOTradeDetailsColumns[15].CellTextAlignment = NEGB.A(10140);
		}
		catch (Exception ex)
		{
			// Prefix 17003 is shared with CreateMxTradeDetailsColumns and CreateTrailsRepColumns,
			// so the logged text alone does not show which of the three failed; the exception is
			// swallowed and the method returns normally.
			this.LogError(string.Concat(NEGB.A(17003), ex.Message));
		}
	}

	/// <summary>
	/// CreateMXOrderDetailsColumns
	/// </summary>
	public  void CreateMXOrderDetailsColumns()
	{
		// Unlike the other fixed layouts, allocation and slot construction sit outside the try, so
		// a failure here propagates to the caller instead of reaching LogError; only the 31
		// property blocks are guarded.
		this.MXOrderDetailsColumns = new ReportColumnStructure[31];
		for (int index = 0; index < this.MXOrderDetailsColumns.Length; index++)
		{
			this.MXOrderDetailsColumns[index] = new ReportColumnStructure();
		}

		try
		{
			// Slots 0 to 2 share their arguments 17515, 17163 and 17381 with slots 0 to 2 of
			// MXTradeDetailsColumns, and slots 4 and 5 (17540, 17435) match that layout's slots 3
			// and 4.
			this.MXOrderDetailsColumns[0].ReportColumnName = NEGB.A(17515);
			this.MXOrderDetailsColumns[0].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[0].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[1].ReportColumnName = NEGB.A(17163);
			this.MXOrderDetailsColumns[1].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[1].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[2].ReportColumnName = NEGB.A(17381);
			this.MXOrderDetailsColumns[2].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[2].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[3].ReportColumnName = NEGB.A(16841);
			this.MXOrderDetailsColumns[3].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[3].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[4].ReportColumnName = NEGB.A(17540);
			this.MXOrderDetailsColumns[4].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[4].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[5].ReportColumnName = NEGB.A(17435);
			this.MXOrderDetailsColumns[5].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[5].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[6].ReportColumnName = NEGB.A(16574);
			this.MXOrderDetailsColumns[6].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[6].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[7].ReportColumnName = NEGB.A(17553);
			this.MXOrderDetailsColumns[7].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[7].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[8].ReportColumnName = NEGB.A(1);
			this.MXOrderDetailsColumns[8].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[8].CellTextAlignment = NEGB.A(10140);

			// Slots 9 through 20 form the block typed 3866 or 3855 with alignment 10122, except
			// slots 13 and 14, which keep 3842 with 10140 like slots 0 to 8.
			this.MXOrderDetailsColumns[9].ReportColumnName = NEGB.A(16597);
			this.MXOrderDetailsColumns[9].ColumnType = NEGB.A(3866);
			this.MXOrderDetailsColumns[9].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[10].ReportColumnName = NEGB.A(17580);
			this.MXOrderDetailsColumns[10].ColumnType = NEGB.A(3866);
			this.MXOrderDetailsColumns[10].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[11].ReportColumnName = NEGB.A(17603);
			this.MXOrderDetailsColumns[11].ColumnType = NEGB.A(3866);
			this.MXOrderDetailsColumns[11].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[12].ReportColumnName = NEGB.A(17616);
			this.MXOrderDetailsColumns[12].ColumnType = NEGB.A(3855);
			this.MXOrderDetailsColumns[12].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[13].ReportColumnName = NEGB.A(17645);
			this.MXOrderDetailsColumns[13].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[13].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[14].ReportColumnName = NEGB.A(17138);
			this.MXOrderDetailsColumns[14].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[14].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[15].ReportColumnName = NEGB.A(16614);
			this.MXOrderDetailsColumns[15].ColumnType = NEGB.A(3855);
			this.MXOrderDetailsColumns[15].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[16].ReportColumnName = NEGB.A(17662);
			this.MXOrderDetailsColumns[16].ColumnType = NEGB.A(3855);
			this.MXOrderDetailsColumns[16].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[17].ReportColumnName = NEGB.A(17689);
			this.MXOrderDetailsColumns[17].ColumnType = NEGB.A(3866);
			this.MXOrderDetailsColumns[17].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[18].ReportColumnName = NEGB.A(17712);
			this.MXOrderDetailsColumns[18].ColumnType = NEGB.A(3855);
			this.MXOrderDetailsColumns[18].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[19].ReportColumnName = NEGB.A(17739);
			this.MXOrderDetailsColumns[19].ColumnType = NEGB.A(3866);
			this.MXOrderDetailsColumns[19].CellTextAlignment = NEGB.A(10122);

			this.MXOrderDetailsColumns[20].ReportColumnName = NEGB.A(17758);
			this.MXOrderDetailsColumns[20].ColumnType = NEGB.A(3855);
			this.MXOrderDetailsColumns[20].CellTextAlignment = NEGB.A(10122);

			// Slots 21 through 30 all return to 3842 with 10140; index 30 is the last valid index
			// of the 31-element array, so adding a column means raising the size on the allocation
			// line as well.
			this.MXOrderDetailsColumns[21].ReportColumnName = NEGB.A(17793);
			this.MXOrderDetailsColumns[21].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[21].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[22].ReportColumnName = NEGB.A(17816);
			this.MXOrderDetailsColumns[22].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[22].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[23].ReportColumnName = NEGB.A(17847);
			this.MXOrderDetailsColumns[23].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[23].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[24].ReportColumnName = NEGB.A(17864);
			this.MXOrderDetailsColumns[24].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[24].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[25].ReportColumnName = NEGB.A(17893);
			this.MXOrderDetailsColumns[25].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[25].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[26].ReportColumnName = NEGB.A(17916);
			this.MXOrderDetailsColumns[26].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[26].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[27].ReportColumnName = NEGB.A(17943);
			this.MXOrderDetailsColumns[27].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[27].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[28].ReportColumnName = NEGB.A(17968);
			this.MXOrderDetailsColumns[28].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[28].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[29].ReportColumnName = NEGB.A(17989);
			this.MXOrderDetailsColumns[29].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[29].CellTextAlignment = NEGB.A(10140);

			this.MXOrderDetailsColumns[30].ReportColumnName = NEGB.A(18014);
			this.MXOrderDetailsColumns[30].ColumnType = NEGB.A(3842);
			this.MXOrderDetailsColumns[30].CellTextAlignment = NEGB.A(10140);

        }
		catch (Exception ex)
		{
			// This method alone uses prefix 18029, so its log entries can be told apart from those
			// of the other two fixed layouts.
			this.LogError(string.Concat(NEGB.A(18029), ex.Message));
		}
	}

	/// <summary>
	/// Fills MXTradeDetailsColumns with 12 fixed entries; allocation happens inside the try, as in
	/// CreateFNOTradeDetailsColumns, so a failure there is logged rather than thrown.
	/// </summary>
	public  void CreateMxTradeDetailsColumns()
	{
		try
		{
			// As in the FNO layout, the field takes the new array before its slots are set, so an
			// exception part-way leaves a partly configured array in place.
			this.MXTradeDetailsColumns = new ReportColumnStructure[12];
			for (int index = 0; index < this.MXTradeDetailsColumns.Length; index++)
			{
				this.MXTradeDetailsColumns[index] = new ReportColumnStructure();
			}

			this.MXTradeDetailsColumns[0].ReportColumnName = NEGB.A(17515);
			this.MXTradeDetailsColumns[0].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[0].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[1].ReportColumnName = NEGB.A(17163);
			this.MXTradeDetailsColumns[1].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[1].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[2].ReportColumnName = NEGB.A(17381);
			this.MXTradeDetailsColumns[2].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[2].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[3].ReportColumnName = NEGB.A(17540);
			this.MXTradeDetailsColumns[3].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[3].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[4].ReportColumnName = NEGB.A(17435);
			this.MXTradeDetailsColumns[4].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[4].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[5].ReportColumnName = NEGB.A(17477);
			this.MXTradeDetailsColumns[5].ColumnType = NEGB.A(3855);
			this.MXTradeDetailsColumns[5].CellTextAlignment = NEGB.A(3866);

			this.MXTradeDetailsColumns[6].ReportColumnName = NEGB.A(17456);
			this.MXTradeDetailsColumns[6].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[6].CellTextAlignment = NEGB.A(10140);

			this.MXTradeDetailsColumns[7].ReportColumnName = NEGB.A(1);
			this.MXTradeDetailsColumns[7].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[7].CellTextAlignment = NEGB.A(10140);

			// Slots 8 to 10 use arguments 18126, 18149 and 18166, which neither other fixed layout
			// uses, with types 3855, 3866 and 3855 at alignment 10122.
			this.MXTradeDetailsColumns[8].ReportColumnName = NEGB.A(18126);
			this.MXTradeDetailsColumns[8].ColumnType = NEGB.A(3855);
			this.MXTradeDetailsColumns[8].CellTextAlignment = NEGB.A(10122);

			this.MXTradeDetailsColumns[9].ReportColumnName = NEGB.A(18149);
			this.MXTradeDetailsColumns[9].ColumnType = NEGB.A(3866);
			this.MXTradeDetailsColumns[9].CellTextAlignment = NEGB.A(10122);

			this.MXTradeDetailsColumns[10].ReportColumnName = NEGB.A(18166);
			this.MXTradeDetailsColumns[10].ColumnType = NEGB.A(3855);
			this.MXTradeDetailsColumns[10].CellTextAlignment = NEGB.A(10122);

			// The last slot reuses 17277, which is slot 0 of FNOTradeDetailsColumns, so the two
			// layouts carry the same name value at opposite ends.
			this.MXTradeDetailsColumns[11].ReportColumnName = NEGB.A(17277);
			this.MXTradeDetailsColumns[11].ColumnType = NEGB.A(3842);
			this.MXTradeDetailsColumns[11].CellTextAlignment = NEGB.A(10140);
		}
		catch (Exception ex)
		{
			this.LogError(string.Concat(NEGB.A(17003), ex.Message));
		}
	}

	/// <summary>
	/// Builds TrailsRepColumns with one entry per name in the given list, in list order. A null
	/// list makes the Count access throw before the field is assigned, so the field keeps its
	/// previous array and the error is logged; an empty list yields a zero-length array and the
	/// foreach does nothing.
	/// </summary>
	public  void CreateTrailsRepColumns(List<string> CashOrderReportColumnsNew)
	{
		try
		{
			// Sizing the array from Count keeps count within bounds for the whole foreach;
			// duplicate names each get their own slot, producing duplicate entries.
			this.TrailsRepColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
			for (int index = 0; index < this.TrailsRepColumns.Length; index++)
			{
				this.TrailsRepColumns[index] = new ReportColumnStructure();
			}

			int count = 0;
			foreach (string columnname in CashOrderReportColumnsNew)
			{
				this.TrailsRepColumns[count].ReportColumnName = columnname;
				// Only the list-driven layouts set FieldName, and they set it to the same value as
				// ReportColumnName, so the two always match for these entries.
				this.TrailsRepColumns[count].FieldName = columnname;

				// Worked example: for a list of three names where only the second equals
				// NEGB.A(10133), slots 0 and 2 fall to the else branch with 10140 and 3842, and
				// slot 1 gets 10122 and 3866.
				if (columnname == NEGB.A(10091) || columnname == NEGB.A(10102) || columnname == NEGB.A(10111))
				{
					this.TrailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.TrailsRepColumns[count].ColumnType = NEGB.A(3855);
					// ShowUnboundExpressionMenu is set to true only in this branch; the other two
					// branches leave it as the new ReportColumnStructure holds it.
					this.TrailsRepColumns[count].ShowUnboundExpressionMenu = true;
				}
				else if (columnname == NEGB.A(10133))
				{
					this.TrailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.TrailsRepColumns[count].ColumnType = NEGB.A(3866);
				}
				else
				{
					this.TrailsRepColumns[count].CellTextAlignment = NEGB.A(10140);
					this.TrailsRepColumns[count].ColumnType = NEGB.A(3842);
				}
				// count advances once per name, so it always equals the position the foreach has
				// reached in the list.
				count++;
			}
		}
		catch (Exception ex)
		{
			// Shares prefix 17003 with the FNO and MX trade fixed layouts.
			this.LogError(string.Concat(NEGB.A(17003), ex.Message));
		}
	}

	/// <summary>
	/// Same name-to-settings mapping as CreateTrailsRepColumns, writing to OrderDetailsRepColumns;
	/// a change to the name tests in one of the three list-driven methods does not reach the
	/// others.
	/// </summary>
	public  void CreateOrderDetailsRepColumns(List<string> CashOrderReportColumnsNew)
	{
		try
		{
			// A null list fails at Count before this assignment, leaving OrderDetailsRepColumns as
			// it was.
			this.OrderDetailsRepColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
			for (int index = 0; index < this.OrderDetailsRepColumns.Length; index++)
			{
				this.OrderDetailsRepColumns[index] = new ReportColumnStructure();
			}

			int count = 0;
			foreach (string columnname in CashOrderReportColumnsNew)
			{
				this.OrderDetailsRepColumns[count].ReportColumnName = columnname;
				this.OrderDetailsRepColumns[count].FieldName = columnname;

				// Any of the names from 10091, 10102 or 10111 gets type 3855, alignment 10122 and
				// the menu flag, the same type and alignment the fixed layouts give their 3855
				// columns.
				if (columnname == NEGB.A(10091) || columnname == NEGB.A(10102) || columnname == NEGB.A(10111))
				{
					this.OrderDetailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.OrderDetailsRepColumns[count].ColumnType = NEGB.A(3855);
					this.OrderDetailsRepColumns[count].ShowUnboundExpressionMenu = true;
				}
				else if (columnname == NEGB.A(10133))
				{
					this.OrderDetailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.OrderDetailsRepColumns[count].ColumnType = NEGB.A(3866);
				}
				else
				{
					this.OrderDetailsRepColumns[count].CellTextAlignment = NEGB.A(10140);
					this.OrderDetailsRepColumns[count].ColumnType = NEGB.A(3842);
				}
				count++;
			}
		}
		catch (Exception ex)
		{
			// Prefix 18187 is used by this method alone.
			this.LogError(string.Concat(NEGB.A(18187), ex.Message));
		}
	}
	/// <summary>
	/// Third copy of the list mapping, targeting TradeDetailsRepColumns; calling it with the same
	/// list as the other two yields equal settings in a separate array of separate objects.
	/// </summary>
	public  void CreateTradeDetailsRepColumns(List<string> CashOrderReportColumnsNew)
	{
		try
		{
			this.TradeDetailsRepColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
			for (int index = 0; index < this.TradeDetailsRepColumns.Length; index++)
			{
				this.TradeDetailsRepColumns[index] = new ReportColumnStructure();
			}

			int count = 0;
			foreach (string columnname in CashOrderReportColumnsNew)
			{
				this.TradeDetailsRepColumns[count].ReportColumnName = columnname;
				this.TradeDetailsRepColumns[count].FieldName = columnname;

				// A name matching both this test and 10133 cannot occur in the second branch,
				// since the first matching test wins and later tests are skipped.
				if (columnname == NEGB.A(10091) || columnname == NEGB.A(10102) || columnname == NEGB.A(10111))
				{
					this.TradeDetailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.TradeDetailsRepColumns[count].ColumnType = NEGB.A(3855);
					this.TradeDetailsRepColumns[count].ShowUnboundExpressionMenu = true;
				}
				else if (columnname == NEGB.A(10133))
				{
					this.TradeDetailsRepColumns[count].CellTextAlignment = NEGB.A(10122);
					this.TradeDetailsRepColumns[count].ColumnType = NEGB.A(3866);
				}
				else
				{
					this.TradeDetailsRepColumns[count].CellTextAlignment = NEGB.A(10140);
					this.TradeDetailsRepColumns[count].ColumnType = NEGB.A(3842);
				}
				count++;
			}
		}
		catch (Exception ex)
		{
			// Prefix 18288 belongs to this method alone, so of the three list-driven methods only
			// CreateTrailsRepColumns shares its prefix with others.
			this.LogError(string.Concat(NEGB.A(18288), ex.Message));
		}
	}
}//--------------------class ends-----------------
}
