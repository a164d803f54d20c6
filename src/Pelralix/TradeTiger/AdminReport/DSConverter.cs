/*
 * Converts a grid row into the detail rows shown beneath it: from the TableView in values[0] and
 * the row handle in values[1], it reads report fields from that row and filters one of the static
 * DataTables on AdminReportRep. The converter parameter chooses the table and the filter columns.
 * It returns a new DataTable holding the matching rows, or Visibility.Collapsed when nothing
 * matches or the parameter is not recognised. It returns null when values[0] is not a TableView or
 * when any step throws, which is reported through GeneralEvents first.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.AdminReport
{
    public class DSConverter : IMultiValueConverter
    {
        /// <summary>
        /// Each field holds the value read on the latest Convert call, and each case overwrites its
        /// own field before building the filter, so no value carries from one call into the next
        /// filter.
        /// </summary>
        private string strFilter = string.Empty;
        private string strChildReportRef = string.Empty;
        private string strReportRef = string.Empty;
        private string strTradeReportRef = string.Empty;
        private string strTrailReportRef = string.Empty;

        public DSConverter()
        {
        }

        /// <summary>
        /// The result is either a DataTable or a Visibility value, so the binding target must
        /// accept object.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                object result;
                // Any other object in values[0], including null, gives a null result without
                // touching the tables.
                DevExpress.Xpf.Grid.TableView objRowData = values[0] as DevExpress.Xpf.Grid.TableView;
                if (objRowData == null)
                {
                    result = null;
                }
                else
                {
                    DevExpress.Xpf.Grid.GridControl objGrdControl = objRowData.Grid;
                    object obj;

                    // A null parameter throws here, and the catch below turns that into a null
                    // result.
                    switch (parameter.ToString())
                    {
                        case "Admin":
                            // values[1] is turned into text and parsed as the row handle; text
                            // that is not an integer throws and ends in the catch.
                            strReportRef = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRef") as string;
                            // The filter is set only when the table has rows; an empty table
                            // already has a view count of zero, so it falls through to Collapsed.
                            if (AdminReportRep.dtReportDetails.Rows.Count > 0)
                            {
                                AdminReportRep.dtReportDetails.DefaultView.RowFilter = "clReportRef = '" + strReportRef + "'";
                            }
                            // ToTable copies the rows the filter lets through into a new
                            // DataTable, so the caller gets a copy rather than the shared view.
                            if (AdminReportRep.dtReportDetails.DefaultView.Count == 0)
                                obj = Visibility.Collapsed;
                            else
                                obj = AdminReportRep.dtReportDetails.DefaultView.ToTable();
                            break;

                        case "AdminTrade":
                            strTradeReportRef = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRef") as string;
                            if (AdminReportRep.dtReportTrade.Rows.Count > 0)
                            {
                                AdminReportRep.dtReportTrade.DefaultView.RowFilter = "clReportRef = '" + strTradeReportRef + "'";
                            }
                            if (AdminReportRep.dtReportTrade.DefaultView.Count == 0)
                                obj = Visibility.Collapsed;
                            else
                                obj = AdminReportRep.dtReportTrade.DefaultView.ToTable();
                            break;

                        case "AdminChild":
                            {
                                // The operation type read from the row decides which parent column
                                // and which table the child filter uses.
                                string strOperation = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clOperationTypeRef") as string;

                                if (strOperation == "10" || strOperation == "9")
                                {
                                    // For example, a row with clOperationTypeRef "9",
                                    // clReportRefinParent "A" and clReportRef "B" gives the filter
                                    // "hasClReportRefInParent = 'A' AND clReportRef= 'B'".
                                    strFilter = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRefinParent") as string;
                                    strChildReportRef = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRef") as string;
                                    if (AdminReportRep.dtReportChild.Rows.Count > 0)
                                    {
                                        AdminReportRep.dtReportChild.DefaultView.RowFilter = "hasClReportRefInParent = '" + strFilter + "' AND clReportRef= '" + strChildReportRef + "'";
                                    }
                                    if (AdminReportRep.dtReportChild.DefaultView.Count == 0)
                                        obj = Visibility.Collapsed;
                                    else
                                        obj = AdminReportRep.dtReportChild.DefaultView.ToTable();
                                }

                                else if (strOperation == "14" || strOperation == "15")
                                {
                                    strFilter = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "cis04ReportFileHistoryIdinParent") as string;
                                    strChildReportRef = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRef") as string;

                                    // Unlike the other branches, this one sets the filter without
                                    // first checking that the table has rows.
                                    AdminReportRep.dtNFAdminChildReport.DefaultView.RowFilter = "cis04ReportFileHistoryIdinParent = '" + strFilter + "' AND clReportRef= '" + strChildReportRef + "'";
                                    if (AdminReportRep.dtNFAdminChildReport.DefaultView.Count == 0)
                                        obj = Visibility.Collapsed;
                                    else
                                        obj = AdminReportRep.dtNFAdminChildReport.DefaultView.ToTable();
                                }
                                else
                                {
                                    // Operation types other than the four handled above, including
                                    // a null cell, hide the child view.
                                    obj = Visibility.Collapsed;
                                }
                                break;
                            }
                        case "AdminTrail":
                            {
                                strTrailReportRef = objGrdControl.GetCellValue(System.Convert.ToInt32(values[1].ToString()), "clReportRef") as string;
                                if (AdminReportRep.dtReportTrail.Rows.Count > 0)
                                {
                                    AdminReportRep.dtReportTrail.DefaultView.RowFilter = "clReportRef ='" + strTrailReportRef + "'";
                                }
                                if (AdminReportRep.dtReportTrail.DefaultView.Count == 0)
                                    obj = Visibility.Collapsed;
                                else
                                    obj = AdminReportRep.dtReportTrail.DefaultView.ToTable();
                                break;
                            }
                        // Unknown parameter values collapse the detail view rather than throwing.
                        default:
                            obj = Visibility.Collapsed;
                            break;
                    }

                    result = obj;
                }
                return result;
            }
            catch (Exception ex)
            {
                // The error text joins the full exception with its message; after reporting, the
                // method falls out of the catch and returns null.
                GeneralEvents.Reference.ExceptionError(null, "DSConverter -> Convert" + ex.ToString() + ex.Message);
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The converter works one way only, so a two-way binding that writes back raises
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
