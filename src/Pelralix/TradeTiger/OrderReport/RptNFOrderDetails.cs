/*
 * Handles a request for the NF order details of one order-book row. Execute reads the client
 * number and order status from CurrentRow, removes that client's rows from the shared
 * dtNFOrderDetail table held by RequestUtilityNew, traces the request, then hands CurrentRow
 * itself to OnGetOrderDetails with ReportsName.OrderDetails. CurrentRow and the handler must be
 * set before Execute runs, and CustId appears only in the trace. Errors in either method are
 * traced and swallowed; because the removal step catches its own errors, a failed removal still
 * lets the handler run.
 */
using System;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using static Pelralix.TradeTiger.Global.TSHelper;

namespace Pelralix.TradeTiger.OrderReport
{
    public class RptNFOrderDetails : IExecute
    {
        /// <summary>
        /// Receives the report kind and the unchanged CurrentRow after the client's cached rows are
        /// removed.
        /// </summary>
        public Action<ReportsName, DataRow> OnGetOrderDetails;

        private DataRow _currentRow;
        private string _customerNo;

        #region IExecute
        public ReportOptions rptCommand => ReportOptions.RptNFOrderDetails;

        public DataRow CurrentRow
        {
            get { return _currentRow; }
            set { _currentRow = value; }
        }

        public string CustId
        {
            get { return _customerNo; }
            set { _customerNo = value; }
        }

        #endregion

        public void Execute()
        {
            try
            {
                string userString = string.Empty;
                string orderStatus;

                userString = CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "striUserClientNo"));
                orderStatus = CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strOrderStatus"));

                // Removal comes before the handler, so when the handler runs the table holds no
                // rows whose client-code column equals this client number.
                RefreshRptNFOrderDetails(userString);

                GeneralEvents.Reference.Trace("ReportOrderBook", "RptNFOrderDetails", "Execute", "", _customerNo,
                    "Request for : Fetch NF Order Details for ClientId : " +
                    userString + " Order Status:" + orderStatus);
                TSHelper.CheckNullAndInvoke(OnGetOrderDetails, ReportsName.OrderDetails, CurrentRow);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("RptNFOrderDetails : Execute", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void RefreshRptNFOrderDetails(string userString)
        {
            try
            {
                // An empty table skips the Select entirely.
                if (RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Rows.Count != 0)
                {
                    // Select returns an array snapshot, so removing rows from the table inside
                    // this loop does not disturb the iteration.
                    foreach (DataRow dvRow in RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Select(string.Format("{0} = '{1}'", strClientCode, userString)))
                        RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Rows.Remove(dvRow);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("RptNFOrderDetails : RefreshRptOrderNFDetails", ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
