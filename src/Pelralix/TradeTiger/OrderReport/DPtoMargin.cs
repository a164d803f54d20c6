using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using System;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call DPtoMargin for Export based on ReportOption value sent from client
    /// </summary>
    public partial class DPtoMargin : IExecute
    {
        #region Members
        public delegate void OnTransferHandler(string sender);

        /// <summary>
        /// Used as the header SessionID and as the prefix of the originator key. RegisterReport
        /// receives the same value, so a reply with this ID can be matched back to the DPtoMargin
        /// report.
        /// </summary>
        private const int ReportGroupId = 1141;

        private OnTransferHandler _del;
        private string[] _tmpData = null;
        private string _custId = null;
        #endregion

        #region Properties
        /// <summary>
        /// Property to get or set Del
        /// </summary>
        public OnTransferHandler Del
        {
            get
            {
                return _del;
            }
            set
            {
                _del = value;
            }
        }

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.DPToMarginExport;
            }
        }

        /// <summary>
        /// Property to get or set Data for binding in grid
        /// </summary>
        public string[] Data
        {
            get
            {
                return this._tmpData;
            }
            set
            {
                this._tmpData = value;
            }
        }

        /// <summary>
        /// Property to get or set Customer ID
        /// </summary>
        public string CustomerID
        {
            get
            {
                return this._custId;
            }
            set
            {
                this._custId = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            this.DPtoMarginReport(this.Data);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Process each Report request Sequentially
        /// </summary>
        /// <param name="data">payload</param>
        private void DPtoMarginReport(string[] data)
        {
            try
            {
                // A null payload sends nothing and registers nothing. A non-null payload needs at
                // least three entries, or indexing throws and the error is only logged.
                if (data == null)
                    return;
                //new order data
                string mainKey = ReportGroupId.ToString() + Constants.MsgConst[2096];

                //create order header
                OrderReportHeader ordReportHeader = new OrderReportHeader();
                // The header fields must match the other share-movement requests. MargintoDP
                // builds the same header and differs only in group ID and Flag.
                ordReportHeader.SessionIDSource = Constants.SessionID.ToString();
                ordReportHeader.SessionID = ReportGroupId.ToString();
                ordReportHeader.Originator = mainKey;
                ordReportHeader.TargetCompID = Constants.MsgConst[23398];
                ordReportHeader.TargetSubID = Constants.MsgConst[1221];
                ordReportHeader.SenderSubID = Constants.MsgConst[1221];
                ordReportHeader.UserID = "";
                ordReportHeader.ServiceName = Constants.MsgConst[2096];

                //create order request
                ShareMovement shareMovementReport = new ShareMovement();
                shareMovementReport.RptHeader = ordReportHeader;
                shareMovementReport.MessageType = this.rptCommand;

                //order type
                shareMovementReport.ServiceType = Constants.MsgConst[32296];
                shareMovementReport.MessageVersion = Constants.MessageVersion;
                // The Flag separates this request from MargintoDP, which sends the same
                // ShareMovement with a different MsgConst entry.
                shareMovementReport.Flag = Constants.MsgConst[1221];
                // The payload order is fixed: index 0 is the to-date, index 1 the transfer type
                // and index 2 the from-date. Callers must fill it in that order.
                shareMovementReport.FromDate = data[2];
                shareMovementReport.ToDate = data[0];
                shareMovementReport.transType = data[1];


                // The report is registered before the request goes out, so a reply that arrives at
                // once can still be matched to it.
                Constants.RegisterReport(ordReportHeader.SessionID, ReportsName.DPtoMargin);
                // Del must be set before Execute runs. If it is null, the exception is caught and
                // logged, and nothing is sent.
                this.Del(Convert.ToString(shareMovementReport));
            }
            catch (Exception oEx)
            {
                GeneralEvents.Reference.EventLog(this, Convert.ToString(oEx));
            }
        }
        #endregion
    }
}
