/*
 * Handles a request for TRL details of one order-book row. Execute first chooses a key from
 * CurrentRow: the trail order id for sell rows and the client number for all other rows. A sell
 * row without a usable trail order id instead raises an alert through OnModifyCancelOrder and
 * stops there. With a key, it deletes matching rows from the shared dtTrlDetails table, traces the
 * request and passes a copy of CurrentRow, built on dtOrderReport's schema, to OnGetTRLDetails;
 * exceptions are traced and swallowed.
 */
using System;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using static Pelralix.TradeTiger.Global.TSHelper;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RptTRLDetails : IExecute
    {
        public Action<ReportsName, DataRow> OnGetTRLDetails;

        /// <summary>
        /// Receives (true, alert text, null) when a sell row has no usable trail order id; the
        /// IOrder slot is null because no order accompanies the alert.
        /// </summary>
        public Action<Tuple<bool, string, IOrder>> OnModifyCancelOrder;

        private DataRow _currentRow;
        private string _customerNo;

        #region IExecute

        public ReportOptions rptCommand => ReportOptions.RptTRLDetails;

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
                // The side is compared both to the sell side's text and to its upper-case form.
                if (CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strBuySell"))
                        .EqualsIgnoreCase(BuySellType.Sell.ToString().ToUpper()) ||
                    CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strBuySell"))
                        .EqualsIgnoreCase(BuySellType.Sell.ToString()))
                {
                    // A null value, an empty string or "NA" all count as no trail order id;
                    // userString then stays empty, so the check below returns before any removal,
                    // trace or OnGetTRLDetails call.
                    if (TSHelper.FetchColumnInfo(CurrentRow, "strTrailOrderId") == null ||
                        (CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strTrailOrderId")).EqualsIgnoreCase("") ||
                         CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strTrailOrderId"))
                             .EqualsIgnoreCase("NA")))
                    {
                        // Without a subscriber the alert is dropped, and Execute still returns
                        // early because userString is empty.
                        if (OnModifyCancelOrder != null)
                        {
                            var alertMessage = Tuple.Create(true,
                                "Order cancelation/modification is not permitted for iceberg orders.", (IOrder)null);
                            TSHelper.CheckNullAndInvoke(OnModifyCancelOrder, alertMessage);
                        }
                    }
                    else
                    {
                        userString = CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "strTrailOrderId"));
                    }
                }
                else
                {
                    // Rows on any side other than sell are keyed by the client number.
                    userString = CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "striUserClientNo"));
                }

                if (string.IsNullOrEmpty(userString))
                    return;
                // For sell rows it is the trail order id, not a client number, that is matched
                // against the client-code column of dtTrlDetails.
                RefreshRptTRLDetails(userString);

                GeneralEvents.Reference.Trace("ReportOrderBook", "RptTRLDetails", "Execute", "", _customerNo,
                    "Request for : Fetch TRL Details for ClientId : " + userString + ", OrderPass for TrailOrderId : " +
                    CheckToString(TSHelper.FetchColumnInfo(CurrentRow, "striUserClientNo")));

                DataRow row = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.NewRow();
                // Reading ItemArray throws if CurrentRow is null, and assigning it throws if
                // CurrentRow has more values than dtOrderReport has columns; either exception
                // lands in the catch, so OnGetTRLDetails is not invoked.
                row.ItemArray = CurrentRow.ItemArray;
                // A detached copy of CurrentRow is passed to the handler.
                TSHelper.CheckNullAndInvoke(OnGetTRLDetails, ReportsName.TRLDetails, row);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(
                    "RptTrailDetails : Execute", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void RefreshRptTRLDetails(string userString)
        {
            try
            {
                if (RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Rows.Count != 0)
                {
                    // Select returns an array, so removing rows inside the loop does not affect
                    // what is enumerated; an empty table never reaches the Select.
                    foreach (
                        DataRow dvRow in
                            RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Select(string.Format("{0} = '{1}'", strClientCode,
                                userString)))
                        RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Rows.Remove(dvRow);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(
                    "RptTrailDetails : RefreshRptTRLDetails", ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
