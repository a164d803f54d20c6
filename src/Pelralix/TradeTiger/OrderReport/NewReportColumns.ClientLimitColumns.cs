/*
 * Builds the array of column descriptors held in the shared field B. Each method replaces B rather
 * than extending it, so B reflects only the most recent call. The order report path maps each
 * requested key to a header, position and visibility, then appends eight fixed columns. The
 * client-limit path copies keys straight through. Both classify timestamps and one profit key by
 * data type and alignment, and log any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class NewReportColumns
	{
		/// <summary>
		/// Fills B with one descriptor per requested key, in list order, followed by eight fixed
		/// trailing columns. For example, three keys give an array of 11, with the keys at indexes
		/// 0 to 2 and the fixed columns at 3 to 10. An empty list yields just the eight fixed
		/// columns, and duplicate keys produce duplicate entries.
		/// </summary>
		public void OrderReport(List<string> CashOrderReportColumnsNew)
		{
			try
			{
				// The extra 8 slots are reserved for the fixed columns written after the loop. If
				// the list is null, Count throws before the assignment, so B keeps its previous
				// array and the error is logged.
				B = new ReportColumnStructure[CashOrderReportColumnsNew.Count + 8];
				// Every slot gets an instance up front because the loop and the trailing block set
				// properties directly on the elements.
				for (int temp = 0; temp < B.Length; temp++)
				{
					B[temp] = new ReportColumnStructure();
				}
				int i = 0;
				foreach (string UFControlKey in CashOrderReportColumnsNew)
				{
					// Each case sets the header text, display position and visibility. Unmatched
					// keys fall to the default, which uses the key itself as the header at
					// position 35. Positions are not unique: for example, 23 and 24 are each used
					// by two keys.
					switch (UFControlKey)
					{
						case "BLKTRANID":
							B[i].COLUMNNAME = "BLKID";
							B[i].VISIBLEINDEX = 24;
							B[i].ISVISIBLE = false;
							break;
						case "LIMITRATEOUTSTKQTY":
							B[i].COLUMNNAME = "ORD PENDING QTY";
							B[i].VISIBLEINDEX = 16;
							B[i].ISVISIBLE = true;
							break;
						case "BUYSELLINDICATOR":
							B[i].COLUMNNAME = UFControlKey;
							B[i].VISIBLEINDEX = 1;
							B[i].ISVISIBLE = true;
							break;
						case "DISCLOSEDQTY":
							B[i].COLUMNNAME = "DISCLOSED QTY";
							B[i].VISIBLEINDEX = 23;
							B[i].ISVISIBLE = false;
							break;
						case "DOSTOPLOSS":
							B[i].COLUMNNAME = "DO STOPLOSS";
							B[i].VISIBLEINDEX = 2;
							B[i].ISVISIBLE = true;
							break;
						case "ORIGINALQTYVAL":
							B[i].COLUMNNAME = "ORIG QTY";
							B[i].VISIBLEINDEX = 3;
							B[i].ISVISIBLE = true;
							break;
						case "REMAININGQTY":
							B[i].COLUMNNAME = "QTY";
							B[i].VISIBLEINDEX = 5;
							B[i].ISVISIBLE = true;
							break;
						case "TOTALEXECUTEDQTY":
							B[i].COLUMNNAME = "EXECUTED QTY";
							B[i].VISIBLEINDEX = 7;
							B[i].ISVISIBLE = true;
							break;
						case "TOTALQTYTRADED":
							B[i].COLUMNNAME = "TOTAL QTY TRADED";
							B[i].VISIBLEINDEX = 9;
							B[i].ISVISIBLE = true;
							break;
						case "GROSSBALQTY":
							B[i].COLUMNNAME = "GROSS BAL QTY";
							B[i].VISIBLEINDEX = 13;
							B[i].ISVISIBLE = true;
							break;
						case "LEAVEPERQTY":
							B[i].COLUMNNAME = "LEAVEPERQTY";
							B[i].VISIBLEINDEX = 12;
							B[i].ISVISIBLE = true;
							break;
						case "TURNOVER":
							B[i].COLUMNNAME = UFControlKey;
							B[i].VISIBLEINDEX = 17;
							B[i].ISVISIBLE = true;
							break;
						case "SQUAREOFFQTY":
							B[i].COLUMNNAME = "SQUAREOFF QTY";
							B[i].VISIBLEINDEX = 11;
							B[i].ISVISIBLE = true;
							break;
						case "BOQUOTEKEYNSECIDR":
							B[i].COLUMNNAME = "BOQUOTEKEYNSECIDR";
							B[i].VISIBLEINDEX = 28;
							B[i].ISVISIBLE = true;
							break;
						case "COETOQUOTEKEYNSE":
							B[i].COLUMNNAME = "CO ETO QUOTEKEYNSE";
							B[i].VISIBLEINDEX = 26;
							B[i].ISVISIBLE = true;
							break;
						case "COEXERCISEPRICE":
							B[i].COLUMNNAME = "CO EXERCISE PRICE";
							B[i].VISIBLEINDEX = 23;
							B[i].ISVISIBLE = true;
							break;
						case "COOPENQTY":
							B[i].COLUMNNAME = "CO OPEN QTY";
							B[i].VISIBLEINDEX = 27;
							B[i].ISVISIBLE = true;
							break;
						case "COQUOTEKEYNSE":
							B[i].COLUMNNAME = "CO QUOTEKEYNSE";
							B[i].VISIBLEINDEX = 29;
							B[i].ISVISIBLE = false;
							break;
						case "COQUOTEKEYNSECUR":
							B[i].COLUMNNAME = "CO QUOTEKEYNSECUR";
							B[i].VISIBLEINDEX = 30;
							B[i].ISVISIBLE = false;
							break;
						case "COQUOTEKEYNSECURIDR":
							B[i].COLUMNNAME = "COQUOTEKEYNSECURIDR";
							B[i].VISIBLEINDEX = 31;
							B[i].ISVISIBLE = false;
							break;
						case "COQUOTEKEYNSEIDR":
							B[i].COLUMNNAME = "COQUOTEKEYNSEIDR";
							B[i].VISIBLEINDEX = 32;
							B[i].ISVISIBLE = true;
							break;
						case "COTRIGGERPRICE":
							B[i].COLUMNNAME = "CO TRIGGER PRICE";
							B[i].VISIBLEINDEX = 19;
							B[i].ISVISIBLE = true;
							break;
						case "SYMBOLNAME":
							B[i].DISPLAYNAME = UFControlKey;
							B[i].COLUMNNAME = UFControlKey;
							B[i].VISIBLEINDEX = 22;
							B[i].ISVISIBLE = true;
							break;
						case "BOQUOTEKEYNSE":
							B[i].COLUMNNAME = "CO QUOTE KEY NSE";
							B[i].VISIBLEINDEX = 24;
							B[i].ISVISIBLE = true;
							break;
						case "BOTRIGGERPRICE":
							B[i].DISPLAYNAME = UFControlKey;
							B[i].COLUMNNAME = "CO TRIGGER PRICE";
							B[i].VISIBLEINDEX = 25;
							B[i].ISVISIBLE = true;
							break;
						case "TRIGGERPRICE":
							B[i].COLUMNNAME = "NOTE";
							B[i].DISPLAYNAME = UFControlKey;
							B[i].VISIBLEINDEX = 35;
							B[i].ISVISIBLE = true;
							break;
						default:
							B[i].COLUMNNAME = UFControlKey;
							B[i].VISIBLEINDEX = 35;
							B[i].ISVISIBLE = true;
							break;
					}
					// This runs after the switch for every key, so any DISPLAYNAME set inside a
					// case is replaced by the raw key.
					B[i].DISPLAYNAME = UFControlKey;
					// The three timestamp keys become centred date-time summary columns.
					// NETPTLAFTBROKTAX is typed DT but is right-aligned and not marked as a
					// summary. Everything else is left-aligned N, and ISSUMMARY stays false.
					if (UFControlKey == "MARKETTIMESTAMP" || UFControlKey == "ORDERTIMESTAMP" || UFControlKey == "UPDATETIME")
					{
						B[i].DATATYPE = "DT";
						B[i].ALIGNMENT = "C";
						B[i].ISSUMMARY = true;
					}
					else if (UFControlKey == "NETPTLAFTBROKTAX")
					{
						B[i].DATATYPE = "DT";
						B[i].ALIGNMENT = "R";
					}
					else
					{
						B[i].DATATYPE = "N";
						B[i].ALIGNMENT = "L";
					}
					i++;
				}

				// i now equals the list count, so i through i + 7 are the eight reserved slots.
				// These are appended even when the same key was requested, so a requested TURNOVER
				// yields two TURNOVER descriptors. Also, the appended MARKETTIMESTAMP is typed N,
				// not DT.
				B[i].DISPLAYNAME = "MODIFIEDREMARKS";
				B[i].COLUMNNAME = "RMK";
				B[i].ALIGNMENT = "L";
				B[i].DATATYPE = "N";
				B[i].ISVISIBLE = true;
				B[i].VISIBLEINDEX = 4;

				B[i + 1].DISPLAYNAME = "UPDATETIME";
				B[i + 1].COLUMNNAME = "UT";
				B[i + 1].ALIGNMENT = "L";
				B[i + 1].DATATYPE = "N";
				B[i + 1].ISVISIBLE = true;
				B[i + 1].VISIBLEINDEX = 6;

				B[i + 2].DISPLAYNAME = "MARKETTIMESTAMP";
				B[i + 2].COLUMNNAME = "MARKETTIMESTAMP";
				B[i + 2].ALIGNMENT = "L";
				B[i + 2].DATATYPE = "N";
				B[i + 2].ISVISIBLE = false;
				B[i + 2].VISIBLEINDEX = 36;

				B[i + 3].DISPLAYNAME = "AVGTRADEDRATE";
				B[i + 3].COLUMNNAME = "AVGTRADEDRATE";
				B[i + 3].ALIGNMENT = "R";
				B[i + 3].DATATYPE = "N";
				B[i + 3].ISVISIBLE = false;
				B[i + 3].VISIBLEINDEX = 37;

				B[i + 4].DISPLAYNAME = "TURNOVER";
				B[i + 4].COLUMNNAME = "TURNOVER";
				B[i + 4].ALIGNMENT = "R";
				B[i + 4].DATATYPE = "N";
				B[i + 4].ISVISIBLE = false;
				B[i + 4].VISIBLEINDEX = 38;

				B[i + 5].DISPLAYNAME = "USEDMARGIN";
				B[i + 5].COLUMNNAME = "USEDMARGIN";
				B[i + 5].ALIGNMENT = "R";
				B[i + 5].DATATYPE = "N";
				B[i + 5].ISVISIBLE = false;
				B[i + 5].VISIBLEINDEX = 39;

				B[i + 6].DISPLAYNAME = "USEDPEMARGIN";
				B[i + 6].COLUMNNAME = "USEDPEMARGIN";
				B[i + 6].ALIGNMENT = "R";
				B[i + 6].DATATYPE = "N";
				B[i + 6].ISVISIBLE = false;
				B[i + 6].VISIBLEINDEX = 40;

				B[i + 7].DISPLAYNAME = "USEDSPANMARGIN";
				B[i + 7].COLUMNNAME = "USEDSPANMARGIN";
				B[i + 7].ALIGNMENT = "R";
				B[i + 7].DATATYPE = "N";
				B[i + 7].ISVISIBLE = false;
				B[i + 7].VISIBLEINDEX = 41;
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown; if it occurs after the array is
				// created, B may be left partly filled.
				OnNeLogger(this, "OrderReport :" + ex);
			}
		}

		/// <summary>
		/// The array is sized exactly to the list, with no trailing columns, and each key serves as
		/// both display name and column name. VISIBLEINDEX and ISVISIBLE are never set here, so
		/// every column keeps 0 and false from the field defaults.
		/// </summary>
		public void CreateClineAvalLmtReportColumns(List<string> CashOrderReportColumnsNew)
		{
			try
			{
				B = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
				for (int temp = 0; temp < B.Length; temp++)
				{
					B[temp] = new ReportColumnStructure();
				}
				int i = 0;
				foreach (string UFControlKey in CashOrderReportColumnsNew)
				{
					B[i].DISPLAYNAME = UFControlKey;
					B[i].COLUMNNAME = UFControlKey;
					// These are the same type and alignment rules as in OrderReport, written out
					// separately, so a change to one copy does not affect the other.
					if (UFControlKey == "MARKETTIMESTAMP" || UFControlKey == "ORDERTIMESTAMP" || UFControlKey == "UPDATETIME")
					{
						B[i].DATATYPE = "DT";
						B[i].ALIGNMENT = "C";
						B[i].ISSUMMARY = true;
					}
					else if (UFControlKey == "NETPTLAFTBROKTAX")
					{
						B[i].DATATYPE = "DT";
						B[i].ALIGNMENT = "R";
					}
					else
					{
						B[i].DATATYPE = "N";
						B[i].ALIGNMENT = "L";
					}

					i++;
				}
			}
			catch (Exception ex)
			{
				OnNeLogger(this, "CreateClineAvalLmtReportColumns :" + ex);
			}
		}

		/// <summary>
		/// This is the signature for a logging callback that takes the sender and a message string,
		/// the same shape as the OnNeLogger calls above.
		/// </summary>
		public delegate void OnLoggerHandler(object sender, string s);
	}
}
