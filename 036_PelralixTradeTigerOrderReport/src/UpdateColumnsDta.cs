using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The table a report view shows for its index (RequestUtility.UpdateDataSource and its net
    /// position subscription): the report handler picks it by the index it is given.
    /// </summary>
    public static class UpdateColumnsDta
    {
        public static DataTable GetClientWiseTableColumns(PreRequest preRequest, int indx)
        {
            return preRequest.GetReport(indx);
        }
    }
}
