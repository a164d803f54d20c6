using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report cache that FNOReportWindowRep.RefreshGrid empties after clearing its own lists.
    /// Its lists are the detail tables the window's details grid is bound to (ShowOrderDetailsReport
    /// and ShowTradeDetailsReport bind it to them), which RequestUtilityNew holds.
    /// </summary>
    internal sealed class Cache
    {
        static readonly Cache instance = new Cache();

        public static Cache GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Empties the order and trade detail tables, as a new request of the report does
        /// (FNOReportWindowRep.RefreshGrid), so a cleared grid shows no stale details.
        /// </summary>
        public void ClearBindingList()
        {
            RequestUtilityNew requests = RequestUtilityNew.ObjRequestUtilityNew;
            if (requests.oDerOrderDetails != null && requests.oDerOrderDetails.dtNFOrderDetail != null)
                requests.oDerOrderDetails.dtNFOrderDetail.Rows.Clear();
            if (requests.oNewDerTradeDetails != null && requests.oNewDerTradeDetails.dtNFTradeDetail != null)
                requests.oNewDerTradeDetails.dtNFTradeDetail.Rows.Clear();
        }
    }
}
