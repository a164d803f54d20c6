using Pelralix.TradeTiger.Global;
using System;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call Orders Details based on ReportOption value sent from client
    /// </summary>
    public partial class RptOrderDetails : IExecute
    {
        public Action<ReportsName, DataRow> OnGetOrderDetails;
        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.Orders;
            }
        }


        private DataRow _currentRow;
        /// <summary>
        /// Property to set the Current Row
        /// </summary>
        public DataRow CurrentRow
        {
            get { return _currentRow; }
            set { _currentRow = value; }
        }


        private string _custId;
        /// <summary>
        /// Property to set the Customer ID
        /// </summary>
        public string CustId
        {
            get { return _custId; }
            set { _custId = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            try
            {
                string reqID = string.Empty;
                // The request ID is read from the selected row and used both for the details
                // request and for the trade session message.
                reqID = Convert.ToString(this.CurrentRow[Constants.MsgConst[8114]]);
                this.SendOrderDetailRequest(reqID);

                // This runs even if the details request before it failed, because that failure is
                // caught inside SendOrderDetailRequest.
                GeneralEvents.SendTradeSession(ReportsName.Orders, new string[] { this.CustId, reqID });

                // The row is created from the order report table's schema, so the copied ItemArray
                // must have the same column layout. NewRow does not add the row to that table.
                DataRow dr = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.NewRow();
                dr.ItemArray = this.CurrentRow.ItemArray;
                OnGetOrderDetails(ReportsName.Orders, dr);
             
            }
            catch (Exception oEx)
            {
                GeneralEvents.Reference.EventLog(Constants.MsgConst[32709], (oEx.Source + Constants.MsgConst[1664] + oEx.StackTrace));
            }
        }

        #endregion

        #region Private Methods   
        /// <summary>
        /// Get the request id and do the request
        /// </summary>
        /// <param name="reqID">request ID</param>
        private void SendOrderDetailRequest(string reqID)
        {
            try
            {
                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.ProcessOrderDetails(reqID);

            }
            catch (Exception oEx)
            {
                GeneralEvents.Reference.EventLog(Constants.MsgConst[32788], ((oEx.Source + Constants.MsgConst[1664]) + oEx.StackTrace));
            }
        }
        #endregion
    }
}
