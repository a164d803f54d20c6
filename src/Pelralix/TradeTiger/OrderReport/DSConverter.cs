/*
 * Turns a row of a DevExpress grid into the detail table shown under that row, for use as a WPF
 * multi-binding converter. The binding supplies the row's TableView as values[0] and the row
 * handle as values[1], and the converter parameter picks which static table of CashReportWindowRep
 * to filter: order, trade, child or trail rows. The chosen table's shared DefaultView gets a
 * RowFilter built from the row's cell values, and the filtered rows are returned as a new
 * DataTable. Visibility.Collapsed is returned when nothing matches or the parameter is unknown,
 * and null when there is no TableView or any step throws.
 */
using System;

using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    public class DSConverter : IMultiValueConverter
    {    string strParentHash = string.Empty;
       /// <summary>
       /// These fields keep the last ids read for each parameter; they live on the converter
       /// instance, so every binding that shares one instance overwrites them.
       /// </summary>
       string strChildOrderId = string.Empty;
       string strOrderId = string.Empty;
       string strTradeOrderId = string.Empty;
       string strTrailOrderId = string.Empty;
       /// <summary>
       /// values[1] is read as text and parsed with int.Parse as a grid row handle; a null or
       /// non-numeric value throws and ends in the catch below, returning null.
       /// </summary>
       public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Anything other than a TableView in values[0], including null, yields null before
                // the grid is touched.
                TableView dette = values[0] as TableView;
                if (dette == null)
                {
                    return null;
                }
               
                GridControl dgs = dette.Grid;

                // A parameter that matches no case leaves the switch and reaches the final
                // Collapsed return.
                switch (System.Convert.ToString(parameter))
                {
                    case "OrderDS":
                        strOrderId = dgs.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "OD_ORDER_ID") as string;
                        // The filter is applied only when the table has rows; an empty table
                        // already has a view count of zero, so it goes straight to Collapsed.
                        if (CashReportWindowRep.dtReportDetails.Rows.Count > 0)
                        {
                            // RowFilter is set on the DefaultView of a static table, so it stays
                            // in force after this call and is seen by anything else that reads
                            // that view; for an order id of A1 the filter is
                            // OD_ORDER_ID_FILTER='A1'.
                            CashReportWindowRep.dtReportDetails.DefaultView.RowFilter = ("OD_ORDER_ID_FILTER='" + strOrderId + "'");
                        }
                        if (CashReportWindowRep.dtReportDetails.DefaultView.Count == 0)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            // ToTable copies the filtered rows into a new DataTable, so the bound
                            // grid keeps this snapshot even when a later call changes the shared
                            // filter.
                            return CashReportWindowRep.dtReportDetails.DefaultView.ToTable();
                        }


                    case "TradeDS":
                        strTradeOrderId = dgs.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "OD_ORDER_ID") as string;
                        if (CashReportWindowRep.dtReportTrade.Rows.Count > 0)
                        {
                            CashReportWindowRep.dtReportTrade.DefaultView.RowFilter = ("OD_ORDER_ID_FILTER='" + strTradeOrderId + "'");
                        }
                        if (CashReportWindowRep.dtReportTrade.DefaultView.Count == 0)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return CashReportWindowRep.dtReportTrade.DefaultView.ToTable();
                        }
                    case "ChildDS":
                        strParentHash = dgs.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "HASH_KEY") as string;
                        strChildOrderId = dgs.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "OD_ORDER_ID") as string;
                        // Unlike the other cases, this filter is set even when the table has no
                        // rows, and it must match both the parent hash key and the order id of the
                        // clicked row.
                        CashReportWindowRep.dtReportChild.DefaultView.RowFilter = ("PARENT_HASH_KEY_FILTER='" + strParentHash + "' AND CHILD_ORDER_NUMBER_FILTER='" + strChildOrderId + "'");
                        if (CashReportWindowRep.dtReportChild.DefaultView.Count == 0)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return CashReportWindowRep.dtReportChild.DefaultView.ToTable();
                        }
                    case "TrailDS":
                        strTrailOrderId = dgs.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "OD_ORDER_ID") as string;
                        if (CashReportWindowRep.dtReportTrail.Rows.Count > 0)
                        {
                            // The trail rows are matched by comparing CHILD_TRAILING_PRICE with
                            // the row's OD_ORDER_ID value.
                            CashReportWindowRep.dtReportTrail.DefaultView.RowFilter = ("CHILD_TRAILING_PRICE='" + strTrailOrderId + "'");
                        }
                        if (CashReportWindowRep.dtReportTrail.DefaultView.Count == 0)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return CashReportWindowRep.dtReportTrail.DefaultView.ToTable();
                        }
                }

            }
            catch (Exception ex)
            {
                // Any exception, from parsing, cell lookup or filter syntax, is logged and turns
                // into a null result.
                GeneralEvents.Reference.WriteToLog("Caller-Convert; Method-False;", ex);
                return null;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way; converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
