/*
 * Handles a request for the trade details of one order-book row. Execute takes the client number
 * from CurrentRow, deletes that client's rows from the shared dtTradeDetail table and traces the
 * request. It then passes a copy of CurrentRow, made on dtOrderReport's schema, to
 * OnGetTradeDetails with ReportsName.TradeDetails. CurrentRow and the handler must be set before
 * Execute, and CustId only feeds the trace. RefreshRptTradeDetails catches its own errors, so a
 * failed deletion does not stop the handler.
 */
using System;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using static Pelralix.TradeTiger.Global.TSHelper;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RptTradeDetails : IExecute
    {
        public Action<ReportsName, DataRow> OnGetTradeDetails;

        private string _customerNo;
        private DataRow _currentRow;

        #region IExecute

        public ReportOptions rptCommand => ReportOptions.RptTradeDetails;

        public string CustId
        {
            get { return _customerNo; }
            set { _customerNo = value; }
        }

        public DataRow CurrentRow
        {
            get { return _currentRow; }
            set { _currentRow = value; }
        }

        #endregion

        public void Execute()
        {
            try
            {
                string userString = string.Empty;

                userString = CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "striUserClientNo"));

                RefreshRptTradeDetails(userString);

                GeneralEvents.Reference.Trace("ReportOrderBook", "RptTradeDetails", "Execute", "", _customerNo,
                    "Request for : Fetch Trade Details for ClientId : " + userString);

                // The copy is a detached row of dtOrderReport; assigning ItemArray throws if
                // CurrentRow has more values than that table has columns, or if CurrentRow is
                // null, and the catch then traces the error and skips the handler.
                DataRow row = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.NewRow();
                row.ItemArray = CurrentRow.ItemArray;
                TSHelper.CheckNullAndInvoke(OnGetTradeDetails, ReportsName.TradeDetails, row);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(
                    "RptTradeDetails : Execute", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void RefreshRptTradeDetails(string userString)
        {
            try
            {
                // An empty table skips the Select; otherwise the array that Select returns lets
                // rows be removed during the loop without breaking it.
                if (RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Rows.Count != 0)
                {
                    foreach (DataRow dvRow in RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Select(string.Format("{0} = '{1}'", strClientCode, userString)))
                        RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Rows.Remove(dvRow);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("RptTradeDetails : RefreshRptTradeDetails", ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
