/*
 * Prepares the column layout of two report grids, a holding summary and an outstanding-order list,
 * by giving columns their display headers, turning off grouping and auto-filtering on identifier
 * columns and, for on-screen use, fixing column order and visibility. Each method looks up columns
 * by field name and changes them in place on the grid it is given. Passing forExport as true keeps
 * the headers and grouping rules but leaves order and visibility as the grid already has them. Any
 * exception stops the remaining settings and is only reported through the general log event, so
 * the grid can be left partly configured and the caller sees no error.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Serialization;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using GridControl = DevExpress.Xpf.Grid.GridControl;
using Panel = System.Windows.Controls.Panel;
using UserControl = System.Windows.Controls.UserControl;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindow : UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Sets headers for the fifteen holding summary columns and, unless exporting, shows all of
		/// them in a fixed order from ClientRefNum at position 0 to Segment at position 14.
		/// </summary>
		private void GridSTHoldingSummaryData(GridControl gridSTHoldingSummaryData, bool forExport = false)
		{
			try
			{
				// A grid with no columns yet is left untouched; the lookups below expect every
				// named field to be present.
				if (gridSTHoldingSummaryData.Columns.Count > 0)
				{
					// ClientRefNum and PriceImpact use their field names as headers, while the
					// other columns take their header text from ReportsViewerText.
					gridSTHoldingSummaryData.Columns["ClientRefNum"].Header = "ClientRefNum";
					gridSTHoldingSummaryData.Columns["ExchangeOrderId"].Header = ReportsViewerText.ExchangeOrderNO;
					gridSTHoldingSummaryData.Columns["TotalBuyQty"].Header = ReportsViewerText.BuyQty;
					gridSTHoldingSummaryData.Columns["TotalBuyValue"].Header = ReportsViewerText.BuyValue;
					gridSTHoldingSummaryData.Columns["CurrentBuyPrice"].Header = ReportsViewerText.BuyPrice;
					gridSTHoldingSummaryData.Columns["TotalSellQty"].Header = ReportsViewerText.SellQty;
					gridSTHoldingSummaryData.Columns["TotalSellValue"].Header = ReportsViewerText.SellValue;
					gridSTHoldingSummaryData.Columns["CurrentSellPrice"].Header = ReportsViewerText.SellPrice;
					gridSTHoldingSummaryData.Columns["NetQuantity"].Header = ReportsViewerText.NetQty;
					gridSTHoldingSummaryData.Columns["NetValue"].Header = ReportsViewerText.NetValue;
					gridSTHoldingSummaryData.Columns["Exchange"].Header = ReportsViewerText.Exchange;
					gridSTHoldingSummaryData.Columns["PriceImpact"].Header = "PriceImpact";
					gridSTHoldingSummaryData.Columns["TotalOpenBuyQty"].Header = ReportsViewerText.OpenBuyQty;
					gridSTHoldingSummaryData.Columns["TotalOpenSellQty"].Header = ReportsViewerText.OpenSellQty;
					gridSTHoldingSummaryData.Columns["Segment"].Header = ReportsViewerText.Segment;
					// Identifier columns hold values specific to each row, so grouping on them is
					// disabled, and the order id column also has auto-filtering turned off.
					gridSTHoldingSummaryData.Columns["ClientRefNum"].AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
					gridSTHoldingSummaryData.Columns["ExchangeOrderId"].AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
					gridSTHoldingSummaryData.Columns["ExchangeOrderId"].AllowAutoFilter = false;
					// Export skips this block, so the exported layout keeps whatever order and
					// visibility the grid already has.
					if (!forExport)
					{
						// Positions run from 0 to 14 with no gaps, so adding a column in the
						// middle means shifting every later index by one.
						gridSTHoldingSummaryData.Columns["ClientRefNum"].VisibleIndex = 0;
						gridSTHoldingSummaryData.Columns["ExchangeOrderId"].VisibleIndex = 1;
						gridSTHoldingSummaryData.Columns["TotalBuyQty"].VisibleIndex = 2;
						gridSTHoldingSummaryData.Columns["TotalBuyValue"].VisibleIndex = 3;
						gridSTHoldingSummaryData.Columns["CurrentBuyPrice"].VisibleIndex = 4;
						gridSTHoldingSummaryData.Columns["TotalSellQty"].VisibleIndex = 5;
						gridSTHoldingSummaryData.Columns["TotalSellValue"].VisibleIndex = 6;
						gridSTHoldingSummaryData.Columns["CurrentSellPrice"].VisibleIndex = 7;
						gridSTHoldingSummaryData.Columns["NetQuantity"].VisibleIndex = 8;
						gridSTHoldingSummaryData.Columns["NetValue"].VisibleIndex = 9;
						gridSTHoldingSummaryData.Columns["Exchange"].VisibleIndex = 10;
						gridSTHoldingSummaryData.Columns["PriceImpact"].VisibleIndex = 11;
						gridSTHoldingSummaryData.Columns["TotalOpenBuyQty"].VisibleIndex = 12;
						gridSTHoldingSummaryData.Columns["TotalOpenSellQty"].VisibleIndex = 13;
						gridSTHoldingSummaryData.Columns["Segment"].VisibleIndex = 14;
						gridSTHoldingSummaryData.Columns["ClientRefNum"].Visible = true;
						gridSTHoldingSummaryData.Columns["ExchangeOrderId"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalBuyQty"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalBuyValue"].Visible = true;
						gridSTHoldingSummaryData.Columns["CurrentBuyPrice"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalSellQty"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalSellValue"].Visible = true;
						gridSTHoldingSummaryData.Columns["CurrentSellPrice"].Visible = true;
						gridSTHoldingSummaryData.Columns["NetQuantity"].Visible = true;
						gridSTHoldingSummaryData.Columns["NetValue"].Visible = true;
						gridSTHoldingSummaryData.Columns["Exchange"].Visible = true;
						gridSTHoldingSummaryData.Columns["PriceImpact"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalOpenBuyQty"].Visible = true;
						gridSTHoldingSummaryData.Columns["TotalOpenSellQty"].Visible = true;
						gridSTHoldingSummaryData.Columns["Segment"].Visible = true;
					}
				}
			}
			catch (Exception ex)
			{
				// The stack trace and message are joined into one log text, and the exception is
				// not rethrown.
				GeneralEvents.Reference.RaiseCapturedLogReportedEvent(ReportsViewerText.GridException, ex.StackTrace + " " + ex.Message);
			}
		}

		/// <summary>
		/// Sets headers for the seven outstanding-order columns and, unless exporting, shows them
		/// in a fixed order that starts with ExchangeOrderId.
		/// </summary>
		private void GridOutstandingOrders(GridControl gridOutstandingOrders, bool forExport = false)
		{
			try
			{
				if (gridOutstandingOrders.Columns.Count > 0)
				{
					// The ExchangeOrderId header is assigned only when a column with that field
					// name is found.
					if (gridOutstandingOrders.Columns["ExchangeOrderId"] != null)
					{
						gridOutstandingOrders.Columns["ExchangeOrderId"].Header = ReportsViewerText.ExchangeOrderNO;
					}
					gridOutstandingOrders.Columns["ClientRefNum"].Header = "ClientRefNum";
					gridOutstandingOrders.Columns["OrderCategory"].Header = ReportsViewerText.OrderType;
					gridOutstandingOrders.Columns["Quantity"].Header = "Quantity";
					gridOutstandingOrders.Columns["OrderPrice"].Header = "OrderPrice";
					gridOutstandingOrders.Columns["StopLoss"].Header = ReportsViewerText.SL;
					gridOutstandingOrders.Columns["DQuantity"].Header = ReportsViewerText.DQ;
					gridOutstandingOrders.Columns["ClientRefNum"].AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
					gridOutstandingOrders.Columns["ExchangeOrderId"].AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
					gridOutstandingOrders.Columns["ExchangeOrderId"].AllowAutoFilter = false;
					if (!forExport)
					{
						gridOutstandingOrders.Columns["ExchangeOrderId"].Visible = true;
						gridOutstandingOrders.Columns["ClientRefNum"].Visible = true;
						gridOutstandingOrders.Columns["OrderCategory"].Visible = true;
						gridOutstandingOrders.Columns["Quantity"].Visible = true;
						gridOutstandingOrders.Columns["OrderPrice"].Visible = true;
						gridOutstandingOrders.Columns["StopLoss"].Visible = true;
						gridOutstandingOrders.Columns["DQuantity"].Visible = true;
						// Positions 0 to 6 put the order id first; ClientRefNum is given position
						// 1 but is hidden again just below.
						gridOutstandingOrders.Columns["ExchangeOrderId"].VisibleIndex = 0;
						gridOutstandingOrders.Columns["ClientRefNum"].VisibleIndex = 1;
						gridOutstandingOrders.Columns["OrderCategory"].VisibleIndex = 2;
						gridOutstandingOrders.Columns["Quantity"].VisibleIndex = 3;
						gridOutstandingOrders.Columns["OrderPrice"].VisibleIndex = 4;
						gridOutstandingOrders.Columns["StopLoss"].VisibleIndex = 5;
						gridOutstandingOrders.Columns["DQuantity"].VisibleIndex = 6;
					}
					// This runs after the forExport branch, so ClientRefNum ends up hidden in both
					// the screen and the export layouts, overriding the Visible = true set above.
					gridOutstandingOrders.Columns["ClientRefNum"].Visible = false;
				}
			}
			catch (Exception ex)
			{
				// Failures take the same logging path as in the holding summary method, and the
				// grid keeps whatever settings were applied before the exception.
				GeneralEvents.Reference.RaiseCapturedLogReportedEvent(ReportsViewerText.GridException, ex.StackTrace + " " + ex.Message);
			}
		}
	}
}
