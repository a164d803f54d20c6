/*
 * Picks a row colour for a WPF grid bound to a DataRowView. Rows whose FCEX field equals
 * FileNameNF take their status from a matching child row in the shared NF order report table. All
 * other rows use their own status columns. Convert does the row checks and the child lookup. The
 * private ValueConvertToReturn maps a status, trade status and type to a brush constant, or to an
 * empty string meaning no colour. The child table is read from the global client model, so the
 * result depends on that table already holding rows for the current row's FCID.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using Pelralix.TradeTiger.Global;
    using System.Windows.Data;
    using DevExpress.Xpf.Grid;
    using System.Data;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TS.Equity;

    /// <summary>
    /// Class BktFOColorConverter.
    /// </summary>
    public class BktFOColorConverter : IValueConverter
    {

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any failure, such as a missing column on the child row or a failed cast of the
            // orders object, is logged with its stack trace and null is returned.
            try
            {
                if (value != null)
                {
                    // Only data-row views are coloured. Any other bound object falls through to
                    // the empty result.
                    DataRowView dataRowView = value as DataRowView;
                    if (dataRowView != null)
                    {
                        var rowItem = dataRowView.Row;
                        // Deleted and detached rows are skipped, because reading field values from
                        // a deleted row throws.
                        if (rowItem.RowState != DataRowState.Deleted && rowItem.RowState != DataRowState.Detached)
                        {
                            // Looking up a column by name gives null when it is absent, so tables
                            // without FCEX go straight to the row's own status.
                            if (dataRowView.DataView.Table.Columns[StaticConstants.FCEX] != null)
                            {
                                if (rowItem[StaticConstants.FCEX].ToString().Trim() == StaticConstants.FileNameNF)
                                {
                                    DataRow[] dataRows = null;

                                    // The child lookup runs only in the new report mode. Otherwise
                                    // dataRows stays null and a FileNameNF row gets no colour,
                                    // even if it has its own status.
                                    if (Constants.IsNewFOReport)
                                    {
                                        // The filter string joins FVTLPID, the row's FCID value
                                        // and Profit, and selects the matching rows from the
                                        // single child table.
                                        dataRows = ((Pelralix.TradeTiger.ReportServices.PreRequest)ClientModel.Clients.oNFOrders).dtNFOrderReportChild_Single.Select(StaticConstants.FVTLPID + rowItem[StaticConstants.FCID].ToString() + StaticConstants.Profit);
                                    }
                                    if (dataRows != null && dataRows.Length > 0)
                                    {
                                        if (dataRowView.DataView.Table.Columns[StaticConstants.FCStatus] != null)
                                        {
                                            // The status comes from the first matching child row,
                                            // while the trade status and type still come from this
                                            // row. The FCStatus check is made on this row's table,
                                            // not on the child table.
                                            return ValueConvertToReturn(dataRows[0][StaticConstants.FCStatus].ToString().Trim(), rowItem[StaticConstants.FTrade_Status].ToString().Trim(), rowItem[StaticConstants.FCType].ToString().Trim());
                                        }
                                        return StaticConstants.EmptyString;
                                    }
                                    else
                                    {
                                        return StaticConstants.EmptyString;
                                    }
                                }
                            }
                            // Reached by rows outside the FileNameNF case, which are coloured from
                            // their own fields.
                            if (dataRowView.DataView.Table.Columns[StaticConstants.FCStatus] != null)
                            {
                                return ValueConvertToReturn(rowItem[StaticConstants.FCStatus].ToString().Trim(), rowItem[StaticConstants.FTrade_Status].ToString().Trim(), rowItem[StaticConstants.FCType].ToString().Trim());
                            }
                        }
                    }                    
                    return StaticConstants.EmptyString;
                }
                return StaticConstants.EmptyString;                
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(GeneralEvents.Reference, null, StaticConstants.Error + ex.Message + ex.StackTrace);
                return null;
            }
        }


        /// <summary>
        /// Checks run in a fixed order and the first match wins. A StatusBact type with a
        /// RejectBack trade status gives no colour, and so does any of four status values. Only
        /// after that does the trade status pick LightGreen for StatusAccept or Red for
        /// StatusReject. For example, status ChildOrder with trade status StatusAccept gives the
        /// empty string, because the status check comes first.
        /// </summary>
        private static Object ValueConvertToReturn(string Status, string TradeStatus, string Type)
        {
            if (Type.Trim().Equals(StaticConstants.StatusBact))
            {
                if (TradeStatus.Trim().Equals(StaticConstants.RejectBack))
                {
                    return StaticConstants.EmptyString;
                }

            }
            if (Status == StaticConstants.ChildOrder || Status == StaticConstants.RMS || Status == StaticConstants.Update || Status == StaticConstants.ParentOrder)
            {
                return StaticConstants.EmptyString;
            }

            if (TradeStatus != null)
            {

                if (TradeStatus == StaticConstants.StatusAccept)
                {
                    return StaticConstants.LightGreen;
                }
                else if (TradeStatus == StaticConstants.StatusReject)
                {
                    return StaticConstants.Red;
                }
                else
                {
                    return StaticConstants.EmptyString;
                }

            }
            return StaticConstants.EmptyString;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
