/*
 * Supplies the child-order table for a row of a DevExpress grid in the F&O report and sets the
 * caption of the tab that shows it. The multi-binding passes the row's TableView, the row handle
 * as text and an optional TabItem, while the parameter must be "ChildDS". The static child table
 * of FNOReportWindowRep is filtered through its DefaultView, and the matching rows are returned as
 * a new DataTable, which may be empty. The tab header switches between singular and plural from
 * the match count.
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
    public class NFDSConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                TableView tableView = values[0] as TableView;
                if (tableView == null)
                {
                    return null;
                }
                else if (System.Convert.ToString(values[1]) == "")
                {
                    // An empty row handle is rejected here, so int.Parse below never sees an empty
                    // string; a null values[1] also converts to "" and ends up here.
                    return null;
                }
                else
                {
                    GridControl gridControl = tableView.Grid;

                    switch (System.Convert.ToString(parameter))
                    {
                        case "ChildDS":

                            string strParentHash = gridControl.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "HASH_KEY") as string;

                            string strChildHash = gridControl.GetCellValue(int.Parse(System.Convert.ToString(values[1])), "OD_ORDER_ID") as string;

                            // PARENT_HASH_KEY_FILTER is matched against the row's HASH_KEY and
                            // PARENT_HASH_KEY against its OD_ORDER_ID; the filter stays set on the
                            // shared static view after this call.
                            FNOReportWindowRep.dtNFOrderReportChild.DefaultView.RowFilter = ("PARENT_HASH_KEY_FILTER='" + strParentHash + "' AND PARENT_HASH_KEY='" + strChildHash + "'");

                            if (FNOReportWindowRep.dtNFOrderReportChild.DefaultView.Count == 0)
                            {
                                // No matching rows: the tab shows the plural caption and the
                                // grid gets an empty table.
                                TabItem emptyTabItem = values[2] as TabItem;
                                if (emptyTabItem != null)
                                {
                                    emptyTabItem.Header = "Child Orders";
                                }
                                return FNOReportWindowRep.dtNFOrderReportChild.DefaultView.ToTable();
                            }

                            // Example: one matching row gives the header "Child Order" and three
                            // give "Child Orders"; without a TabItem in values[2] the table is
                            // still returned.
                            TabItem tabItem = values[2] as TabItem;
                            if (tabItem != null)
                            {
                                if (FNOReportWindowRep.dtNFOrderReportChild.DefaultView.Count == 1)
                                {
                                    tabItem.Header = "Child Order";
                                }
                                else
                                {
                                    tabItem.Header = "Child Orders";
                                }
                            }

                            return FNOReportWindowRep.dtNFOrderReportChild.DefaultView.ToTable();
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse, cell lookup and filter errors are logged and yield null.
                GeneralEvents.Reference.WriteToLog("Caller-Convert; Method-False;", ex);
                return null;
            }
            // Reached only when the parameter is anything other than "ChildDS".
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way; converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
