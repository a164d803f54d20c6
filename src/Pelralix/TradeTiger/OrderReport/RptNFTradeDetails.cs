/*
 * Handles a request for the NF trade details of one row. Execute reads the client number from
 * CurrentRow, deletes that client's rows from the shared dtNFTradeDetail table, traces the request
 * and passes CurrentRow unchanged to OnGetTradeDetails with ReportsName.NFTradeDetails. CurrentRow
 * and the handler must be set before Execute, and CustId is used only in the trace. Errors are
 * traced and swallowed, and a failure while deleting rows is caught inside RefreshRptTradeDetails,
 * so the handler is still invoked.
 */
using System;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using static Pelralix.TradeTiger.Global.TSHelper;

namespace Pelralix.TradeTiger.OrderReport
{
    public class RptNFTradeDetails : IExecute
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

                GeneralEvents.Reference.Trace("ReportOrderBook", "RptNFTradeDetails", "Execute", "", _customerNo,
                    "Request for : Fetch NF Trade Details for ClientId : " + userString);

                TSHelper.CheckNullAndInvoke(OnGetTradeDetails, ReportsName.NFTradeDetails, CurrentRow);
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
                if (RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail.Rows.Count != 0)
                {
                    // For client number C001 the filter reads "<column named by strClientCode> =
                    // 'C001'"; because Select returns an array snapshot, deleting rows while
                    // looping over it leaves the iteration intact.
                    foreach (DataRow dvRow in RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail.Select(string.Format("{0} = '{1}'", strClientCode, userString)))
                        RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail.Rows.Remove(dvRow);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace("RptTradeDetails : RefreshRptTradeDetails", ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
