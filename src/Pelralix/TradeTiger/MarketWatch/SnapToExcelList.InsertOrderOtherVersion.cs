/*
 * Turns queued order data into rows of a snapshot list on an Excel sheet. InsertOrder loops
 * without end: it builds an OrderFormat from each queued list, passes it through LocalOrderBook
 * and sends new orders on to AF. It then rebuilds the shared table dt as a blank row, the new
 * order and the older orders, and writes every row into columns A to Q from sheet row 2. The other
 * methods are Excel helpers for a cell context menu, header freezing, column letters, COM release
 * and cell highlighting.
 */
using Microsoft.Office.Core;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

using XL = Microsoft.Office.Interop.Excel;

namespace Pelralix.TradeTiger.MarketWatch
{
	public partial class SnapToExcelList: IDisposable
	{
		/// <summary>
		/// Each pass of the loop handles one queued item. Any exception in a pass is reported and
		/// the loop moves to the next item, so a bad item is dropped without stopping the worker.
		/// The method never returns, so the thread that calls it is taken over for good.
		/// </summary>
		public void InsertOrder()
		{
			while (true)
			{
				try
				{
					// Fields are read by position: 0 source, 1 exchange, 2 instrument, 3
					// space-separated text whose first token is the transaction type, 4 product, 5
					// quantity, 6 avg/trade price, 7 traded qty/trigger price, 8 message, 9 modify
					// count, 10 sheruid and 11 order type. A list shorter than twelve throws and
					// is dropped.
					List<string> list = CQueuee.Pull<string>(SnapToExcelList.OrderQueue);
					OrderFormat orderFormat = new OrderFormat();
					orderFormat.SetSource((list[0] != null) ? list[0].ToString() : "");
					orderFormat.SetExchange((list[1] == null) ? "" : list[1].ToString());
					orderFormat.SetInstrumentName((list[2] == null) ? "" : list[2].ToString());
					string[] array = (list[3] != null) ? list[3].ToString().Split(new char[]
					{
						' '
					}) : null;
					if (array != null)
					{
						// This is reached only when list[3] is not null, and a null list[0] is
						// then read as an empty source.
						string text = (list[0] == null) ? "" : list[0].ToString();
						// Only executed and new orders take transaction type, product and
						// quantity. The other listed sources and any unlisted source leave those
						// fields unset.
						switch (text)
						{
						case "Order Executed":
						case "New Order":
							orderFormat.SetTransactionType(this.ConvertToTransactionType(array[0].ToString()));
							try
							{
								// The product code is normalised by parsing it as an integer, so
								// "05" becomes "5". Non-numeric or null input falls to "NA".
								orderFormat.SetProductCode(Convert.ToInt32(list[4].ToString()).ToString());
							}
							catch (Exception)
							{
								orderFormat.SetProductCode("NA");
							}
							// A null quantity throws here, and the outer catch drops the whole
							// item.
							orderFormat.SetQuantity(list[5].ToString());
							break;
						case "LE Acknowledge":
						case "LE New Order":
						case "Pending New":
						case "Cancel Accepted":
							break;
						}
					}
					orderFormat.SetAvgPricceTradePrice((list[6] == null) ? "" : list[6].ToString());
					orderFormat.SetTotalTradedQtyTriggerPrice((list[7] == null) ? "" : list[7].ToString());
					// A price that does not parse as a decimal, such as an empty string, is stored
					// as an empty string. "101.50" is stored again as "101.50".
					try
					{
						decimal d = Convert.ToDecimal(orderFormat.GetAvgPricceTradePrice());
						orderFormat.SetAvgPricceTradePrice(d.ToString());
					}
					catch (Exception)
					{
						orderFormat.SetAvgPricceTradePrice("");
					}
					// The traded-qty/trigger-price field follows the same rule as the price above,
					// except that a value that fails to parse becomes "NA" instead of an empty
					// string.
					try
					{
						decimal d2 = Convert.ToDecimal(orderFormat.GetTotalTradedQtyTriggerPrice());
						orderFormat.SetTotalTradedQtyTriggerPrice(d2.ToString());
					}
					catch (Exception)
					{
						orderFormat.SetTotalTradedQtyTriggerPrice("NA");
					}
					orderFormat.SetOrderMessage((list[8] == null) ? "" : list[8].ToString());
					// An empty count, a missing count or a count that is not a number all give 0,
					// so the ModifyCnt column always holds an integer.
					if (string.IsNullOrEmpty(list[9]))
					{
						orderFormat.SetModifyCount(0);
					}
					else
					{
						try
						{
							orderFormat.SetModifyCount(Convert.ToInt32(list[9].ToString()));
						}
						catch (Exception)
						{
							orderFormat.SetModifyCount(0);
						}
					}
					// Sheruid and order type are not null-checked. A null here throws and the item
					// is dropped.
					orderFormat.SetSheruidTT(list[10].ToString());
					orderFormat.SetOrderType(list[11].ToString());
					this.CreateTempTable();
					// Row 0 of the new table is a blank separator row. ModifyCnt gets 0 rather
					// than "" because the copy loop below reads that column back with
					// Convert.ToInt32.
					DataRow dataRow = this.dtTemp.NewRow();
					dataRow["Source"] = "";
					dataRow["Exchange"] = "";
					dataRow["Instrument"] = "";
					dataRow["TransactionType"] = "";
					dataRow["Product"] = "";
					dataRow["Qty"] = "";
					dataRow["QtyTraded"] = "";
					dataRow["Price/TrPrice"] = "";
					dataRow["AvgPrice"] = "";
					dataRow["ModifyCnt"] = 0;
					Constants.User user = GenericFactory.CloneNewInstance().GetUser();
					// Only a Trader user has a name shown. User types not listed leave the user
					// column unassigned.
					switch (user)
					{
					case Constants.User.Self:
						dataRow["user"] = "";
						break;
					case Constants.User.Trader:
						dataRow["user"] = GenericFactory.CloneNewInstance().GetBRUserName();
						break;
					default:
						switch (user)
						{
						case Constants.User.Online:
							dataRow["user"] = "";
							break;
						case Constants.User.RemoteUser:
							dataRow["user"] = "";
							break;
						}
						break;
					}
					dataRow["Status"] = "";
					dataRow["Message"] = "";
					dataRow["Message1"] = "";
					dataRow["Message2"] = "";
					dataRow["TransactionTime"] = "";
					dataRow["Sheruid"] = "";
					this.dtTemp.Rows.Add(dataRow);
					List<OrderInfo> orderInfoList = new List<OrderInfo>();
					// From here on, the row and the AF request are built from orderFormat2, the
					// result of LocalOrderBook, not from the parsed orderFormat.
					OrderFormat orderFormat2 = LocalOrderBook(orderFormat, orderFormat);
					// Orders not flagged as add-app are registered under their ProgramId in both
					// maps, sent to AF and logged for user tracking. Add-app orders are only
					// shown.
					if (!orderFormat2.IsAddAppInOrderFormat())
					{
						OrderInfo orderInfo2 = Utility.GetOrderInfo(orderFormat, orderFormat);
						orderInfo2.OriginalOrderFormat = this.OriginalOrderFormat;
						orderFormat2.SetChangeBuyerTrader(orderInfo2.ProgramId.ToString());
						orderInfo2.AlgoOrderTypeInfo = Constants.SubProduct.SnapToExcel;
						// Both maps are filled with Add, so a ProgramId seen before can make the
						// call throw. The item is then dropped before AF is called and before the
						// sheet is written.
						SnapToExcelList.dicExcelSheruidvsOrderFormat.Add(orderInfo2.ProgramId.ToString(), orderFormat2);
						SnapToExcelList.dicExcelidVsTTSheruid.Add(orderInfo2.ProgramId, 0);
						orderInfoList.Add(orderInfo2);
						AFLoanCase.RequestToAF(this.marketWatchControl1, orderInfoList);
						UATOAlertOrders uATOAlertOrders = new UATOAlertOrders();
						uATOAlertOrders.RequestID = orderFormat2.GetOrderMessage();
						uATOAlertOrders.ModuleName = TTUserTracking.SnapToExcelEvent;
						uATOAlertOrders.ModuleTranscode = 15001;
						uATOAlertOrders.UserTrackingLogUAT();
					}
					DataRow dataRow2 = this.dtTemp.NewRow();
					dataRow2["Source"] = orderFormat2.GetSource();
					dataRow2["Exchange"] = orderFormat2.GetExchange();
					dataRow2["Instrument"] = orderFormat2.GetInstrumentName();
					dataRow2["TransactionType"] = orderFormat2.GetTransactionType();
					dataRow2["Product"] = orderFormat2.GetProductCode();
					dataRow2["Qty"] = orderFormat2.GetQuantity();
					// Column QtyTraded is filled from the traded-qty/trigger-price field and
					// Price/TrPrice from the avg-price/trade-price field.
					dataRow2["QtyTraded"] = orderFormat2.GetTotalTradedQtyTriggerPrice();
					dataRow2["Price/TrPrice"] = orderFormat2.GetAvgPricceTradePrice();
					dataRow2["AvgPrice"] = orderFormat2.GetAvgPrice();
					dataRow2["ModifyCnt"] = orderFormat2.GetModifyCount();
					dataRow2["user"] = orderFormat2.GetUser();
					dataRow2["Message"] = orderFormat2.GetOrderMessage();
					// The status column shows the add-app status for add-app orders and the normal
					// status for all others.
					if (orderFormat2.IsAddAppInOrderFormat())
					{
						dataRow2["Status"] = orderFormat2.GetAddAppStatus();
					}
					else
					{
						dataRow2["Status"] = orderFormat2.GetStatus();
					}
					dataRow2["Message1"] = orderFormat2.GetOrderMessage1();
					dataRow2["Message2"] = orderFormat2.GetOrderMessage2();
					dataRow2["TransactionTime"] = orderFormat2.GetTransactionTime().ToString();
					dataRow2["Sheruid"] = orderFormat2.GetSheruid().ToString();
					this.dtTemp.Rows.Add(dataRow2);
					// Rows 0 and 1 of the new table are the blank row and the incoming order, so
					// rows from index 1 of the old table (past its blank row) are carried over; the
					// incoming order always lands at the top, above all earlier orders.
					if (SnapToExcelList.dt.Rows.Count >= 2)
					{
						// Columns are read by position 0 to 16, so dt must keep the same column
						// order as the names set here. For example, if dt holds a blank row plus
						// orders A and B, the new table becomes blank, new order, A, B, which is
						// four rows.
						for (int i = 1; i < SnapToExcelList.dt.Rows.Count; i++)
						{
							DataRow dataRow3 = this.dtTemp.NewRow();
							dataRow3["Source"] = SnapToExcelList.dt.Rows[i][0].ToString();
							dataRow3["Exchange"] = SnapToExcelList.dt.Rows[i][1].ToString();
							dataRow3["Instrument"] = SnapToExcelList.dt.Rows[i][2].ToString();
							dataRow3["TransactionType"] = SnapToExcelList.dt.Rows[i][3].ToString();
							dataRow3["Product"] = SnapToExcelList.dt.Rows[i][4].ToString();
							dataRow3["Qty"] = SnapToExcelList.dt.Rows[i][5].ToString();
							dataRow3["QtyTraded"] = SnapToExcelList.dt.Rows[i][6].ToString();
							dataRow3["Price/TrPrice"] = SnapToExcelList.dt.Rows[i][7].ToString();
							dataRow3["AvgPrice"] = SnapToExcelList.dt.Rows[i][8].ToString();
							// A ModifyCnt that does not parse makes Convert throw, and the item is
							// dropped with dt left unchanged.
							dataRow3["ModifyCnt"] = Convert.ToInt32(SnapToExcelList.dt.Rows[i][9].ToString());
							dataRow3["user"] = SnapToExcelList.dt.Rows[i][10].ToString();
							dataRow3["Status"] = SnapToExcelList.dt.Rows[i][11].ToString();
							dataRow3["Message"] = SnapToExcelList.dt.Rows[i][12].ToString();
							dataRow3["Message1"] = SnapToExcelList.dt.Rows[i][13].ToString();
							dataRow3["Message2"] = SnapToExcelList.dt.Rows[i][14].ToString();
							dataRow3["TransactionTime"] = SnapToExcelList.dt.Rows[i][15].ToString();
							dataRow3["Sheruid"] = SnapToExcelList.dt.Rows[i][16].ToString();
							this.dtTemp.Rows.Add(dataRow3);
						}
					}
					SnapToExcelList.dt.Clear();
					// dt is replaced by a copy, so later changes to dtTemp do not reach the shared
					// table.
					SnapToExcelList.dt = this.dtTemp.Copy();
					// All sheet writes sit between SetLiveExcelSettings and
					// FreezeExcelListSettings. Keep that order if writes are added.
					Constants.OrderWindow.SetLiveExcelSettings();
					// Table row j goes to sheet row j + 2, so the blank row lands on row 2 and the
					// newest order on row 3. The whole table is rewritten on every item.
					int num = 2;
					for (int j = 0; j < SnapToExcelList.dt.Rows.Count; j++)
					{
						// A to Q is 17 cells, matching the 1 by 17 array. Both must change
						// together if a column is added.
						XL.Range cellRange = this.ew.Range["A" + (num + j).ToString(), "Q" + (num + j).ToString()];
						object[,] array4 = new object[1,17];
						array4[0,0] = SnapToExcelList.dt.Rows[j]["Source"];
						array4[0,1] = SnapToExcelList.dt.Rows[j]["Exchange"];
						array4[0,2] = SnapToExcelList.dt.Rows[j]["Instrument"];
						array4[0,3] = SnapToExcelList.dt.Rows[j]["TransactionType"];
						array4[0,4] = SnapToExcelList.dt.Rows[j]["Product"];
						array4[0,5] = SnapToExcelList.dt.Rows[j]["Qty"];
						array4[0,6] = SnapToExcelList.dt.Rows[j]["QtyTraded"];
						array4[0,7] = SnapToExcelList.dt.Rows[j]["Price/TrPrice"];
						array4[0,8] = SnapToExcelList.dt.Rows[j]["AvgPrice"];
						array4[0,9] = SnapToExcelList.dt.Rows[j]["ModifyCnt"];
						array4[0,10] = SnapToExcelList.dt.Rows[j]["user"];
						array4[0,11] = SnapToExcelList.dt.Rows[j]["Status"];
						array4[0,12] = SnapToExcelList.dt.Rows[j]["Message"];
						array4[0,13] = SnapToExcelList.dt.Rows[j]["Message1"];
						array4[0,14] = SnapToExcelList.dt.Rows[j]["Message2"];
						array4[0,15] = SnapToExcelList.dt.Rows[j]["TransactionTime"];
						array4[0,16] = SnapToExcelList.dt.Rows[j]["Sheruid"];
						// The Value property is set through late binding with the 2-D array, so
						// one call fills the whole row.
						cellRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, cellRange, new object[]
						{
							array4
						});
					}
					Constants.OrderWindow.FreezeExcelListSettings();
				}
				catch (Exception ex)
				{
					EventsManager.OnSendTTErrorMessage(GeneralEvents.Reference, this, string.Concat(new string[]
					{
						"Function name : InsertOrder() Error Message : ",
						ErrorMessage.ReadException(ex),
						" ",
						ErrorMessage.GetException(ex),
						" ",
						ErrorMessage.GetException(ex)
					}));
				}
			}
		}

		/// <summary>
		/// Adds a popup entry to Excel's "CELL" command bar, the menu shown when a cell is
		/// right-clicked. The final true makes the control temporary, so Excel does not keep it
		/// after it closes. The application, bar and control are kept in fields. Failures are
		/// reported, not thrown.
		/// </summary>
		private void AddContextMenuItem(string caption)
		{
			try
			{
				this.applicationn = this.excelApp;
				this.commandBar = this.applicationn.CommandBars["CELL"];
				this.cbControl = this.commandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
				this.cbControl.Caption = caption;
			}
			catch (Exception ex)
			{
				EventsManager.OnSendTTErrorMessage(GeneralEvents.Reference, this, "Function name : AddContextMenuItem() Error Message : " + ex.ToString());
			}
		}

		/// <summary>
		/// Selecting from A{rowRange} makes A{rowRange} the active cell, and freezing panes then
		/// locks the rows above it. For example, rowRange 2 freezes row 1. obj gives the column
		/// letter that ends the selection.
		/// </summary>
		public static void FreezeHeader(XL.Application xlapp, XL.Worksheet xlSheet, object obj, int rowRange)
		{
			try
			{
				xlSheet.Activate();
				string text = (obj == null) ? null : obj.ToString();
				object value = xlSheet.Range["A" + rowRange.ToString(), text + rowRange.ToString()].Select();
				xlapp.ActiveWindow.FreezePanes = true;
			}
			catch (Exception ex)
			{
				EventsManager.OnSendTTErrorMessage(GeneralEvents.Reference, null, "Function Name : FreezeHeader() Error Message : " + ex.ToString());
			}
		}

		/// <summary>
		/// Converts a 1-based column number up to 256 into letters. 28 gives remainder 2, so "B",
		/// plus (28 - 2) / 26 = 1 gives "A", making "AB". 26 maps to "Z" and 256 to "IV".
		/// Out-of-range input returns an empty string.
		/// </summary>
		private static string GetColumnReference(int index)
		{
			if (index > 256 || index < 1)
			{
				return string.Empty;
			}
			string text = string.Empty;
			try
			{
				int num = index % 26;
				// A remainder of 0 means the last letter is Z. Treating it as 26 keeps 52 as "AZ"
				// instead of a character before "A".
				if (num == 0)
				{
					num = 26;
				}
				char c = (char)(num + 64);
				text = c.ToString();
				if (index - num > 0)
				{
					c = (char)((index - num) / 26 + 64);
					text = c.ToString() + text;
				}
			}
			catch (Exception ex)
			{
				EventsManager.OnSendTTErrorMessage(GeneralEvents.Reference, null, "Function Name : GetColumnReference() Error Message : " + ex.ToString());
			}
			return text;
		}

		public void Release(object releaseObject)
		{
			try
			{
				int count;
				// The call is repeated until the reference count reaches 0, so every
				// runtime-callable-wrapper reference to the object is dropped. An argument that is
				// not a COM object throws, and the error is reported.
				do
				{
					count = Marshal.ReleaseComObject(releaseObject);
				}
				while (count > 0);
			}
			catch (Exception ex)
			{
				EventsManager.OnSendTTErrorMessage(GeneralEvents.Reference, this, ErrorMessage.ReadException(ex));
			}
			finally
			{
				// This only clears the local parameter, not the caller's variable. That is why
				// ReleaseObjects clears its own fields after each call.
				releaseObject = null;
			}
		}

		public void ReleaseObjects()
		{
			// The workbooks are released before the Excel application that owns them.
			this.Release(this.workbooks);
			this.workbooks = null;
			this.Release(this.excelApp);
			this.excelApp = null;
		}

		/// <summary>
		/// Buy cells get a font colour, a fill colour and bold text.
		/// </summary>
		private static void HightLightBuyTrades(XL.Range cell)
		{
			cell.Font.Color = 8388736;
			cell.Interior.Color = 2003199;
			cell.Font.Bold = true;
		}

		/// <summary>
		/// Sell cells get a font colour and bold text but no fill, so a fill from an earlier style
		/// on the cell stays.
		/// </summary>
		private static void HightLightSellTrades(XL.Range cell)
		{
			cell.Font.Color = 255;
			cell.Font.Bold = true;
		}
    }
}
