using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The table a report view shows for its index (RequestUtility.UpdateDataSource and its net
    /// position subscription): a fresh copy of the table the report handler picks by the index it is
    /// given (RequestUtility's subscription reads each call's table as a fresh one).
    /// </summary>
    public static class UpdateColumnsDta
    {
        public static DataTable GetClientWiseTableColumns(PreRequest preRequest, int indx)
        {
            return preRequest.GetReport(indx).Copy();
        }
    }
}
