/*
 * A WPF multi-value converter that chooses a status brush for an order-report grid row. Only
 * values[1] is read, and it must be a DataRowView. For rows whose RequestPkSeria is "BKT", the
 * request status comes from the first matching child row in the new FO order report's child table.
 * That lookup only happens when the new FO report is active. Other rows use their own
 * RequestStatus. REQ_Status turns the request status, OrderTrStatus and StatusColor into a Red or
 * Green brush or an empty string, and any exception yields null after being reported.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using System.Data;
using System.Globalization;

namespace Pelralix.TradeTiger.OrderReport
{
    public class BktFOColorConverterNew : IMultiValueConverter
    {
        public BktFOColorConverterNew()
        {
            
        }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null or non-row binding value gives an empty string, so the binding falls back
                // to no brush.
                if (values[1] == null)
                    return string.Empty;
                DataRowView drv = values[1] as DataRowView;
                if (drv == null)
                    return string.Empty;

                DataRow drReportRow = drv.Row;
                // Field values of deleted or detached rows cannot be read normally, so such rows
                // get no brush.
                if (drReportRow.RowState == DataRowState.Deleted || drReportRow.RowState == DataRowState.Detached)
                    return string.Empty;
                if (drv.DataView.Table.Columns["RequestPkSeria"] != null)
                {
                    // Only the exact trimmed value "BKT" follows the child-row path. Any other
                    // value, or a missing RequestPkSeria column, drops to the row's own status
                    // below.
                    if (drReportRow["RequestPkSeria"].ToString().Trim().Equals("BKT"))
                    {
                        DataRow[] drs = null;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewFOReport)
                        {
                            // The child table is filtered to TargetStatus or StopLossStatus
                            // entries whose OrderTBTSeqPktId equals the parent row's value.
                            drs = (((Pelralix.TradeTiger.ReportServices.PreRequest)(Pelralix.TradeTiger.Global.Constants.SingleToneInfo.obj_MainForm)).oNFOrders).dtNFOrderReportChild_Single.Select("Col in ('TargetStatus','StopLossStatus') and OrderTBTSeqPktId = " + drReportRow["OrderTBTSeqPktId"]);
                        }
                        // If the new FO report is off, drs stays null, so "BKT" rows get no brush.
                        if (drs == null || drs.Length == 0)
                        {
                            return string.Empty;
                        }
                        if (drv.DataView.Table.Columns["RequestStatus"] != null)
                        {
                            // The first child's request status is combined with the parent row's
                            // OrderTrStatus and StatusColor.
                            return REQ_Status(drs[0]["RequestStatus"].ToString().Trim(), drReportRow["OrderTrStatus"].ToString().Trim(), drReportRow["StatusColor"].ToString().Trim());
                        }
                        return string.Empty;
                    }
                }
                if (drv.DataView.Table.Columns["RequestStatus"] != null)
                {
                    return REQ_Status(drReportRow["RequestStatus"].ToString().Trim(), drReportRow["OrderTrStatus"].ToString().Trim(), drReportRow["StatusColor"].ToString().Trim());
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.ReportException(null, "Error BktFOColorConverter.Convert ---> " + ex.Message + ex.StackTrace);
                // Returning null instead of an empty string lets the binding show that the
                // conversion failed.
                return null;
            }
        }

      

        private static object REQ_Status(string Status, string orderTrStatus, string StatusColor)
        {
               // Either of these two status colours suppresses the brush.
               if (StatusColor.Trim() == "255_000_000" || StatusColor.Trim() == "255_000_102")
               {
                   return string.Empty;
               }
               // A rejected request status suppresses the brush before OrderTrStatus is looked at.
               if (Status.Equals("ARJ") || Status.Equals("BARJ") || Status.Equals("AARJ") || Status.Equals("CRJ"))
               {
                   return string.Empty;
               }
                if (orderTrStatus != null)
                {
                    // Red and Green depend only on the exact OrderTrStatus values tested here; any
                    // other value ends in an empty string.
                    if (orderTrStatus.Equals("BKT"))
                    {
                        return Brushes.Red;
                    }
                    if (orderTrStatus.Equals("000_128_000"))
                    {
                        return Brushes.Green;
                    }
                }
            
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotSupportedException();
        }

        #endregion
    }
}
