using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using System;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call MargintoDP for Export based on ReportOption value sent from client
    /// </summary>
    public partial class MargintoDP : IExecute
    {
        #region Members

        public delegate void OnTransferHandler(string sender);
        /// <summary>
        /// Used as both the header SessionID and the RegisterReport key for the MarginToDP report.
        /// </summary>
        private const int ReportGroupId = 1142;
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
                return ReportOptions.MarginToDPExport;
            }
        }
        /// <summary>
        ///  Property to get or set Data for binding in grid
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
        ///  Property to get or set Customer ID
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
            this.MarginToDP(this.Data);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Process each Report request Sequentially
        /// </summary>
        /// <param name="data">payload</param>
        private void MarginToDP(string[] data)
        {
            //new order data
            string mainKey = ReportGroupId.ToString() + Constants.MsgConst[2096];

            //create order header
            OrderReportHeader ordReportHeader = new OrderReportHeader();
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
            // This Flag value is the only field that separates this request from DPtoMargin, which
            // sends MsgConst[1221].
            shareMovementReport.Flag = Constants.MsgConst[1224];
            // Same payload order as DPtoMargin: 0 is the to-date, 1 the transfer type and 2 the
            // from-date.
            shareMovementReport.FromDate = data[2];
            shareMovementReport.ToDate = data[0];
            shareMovementReport.transType = data[1];


            // The report is registered before sending, so the reply can be mapped to MarginToDP.
            Constants.RegisterReport(ordReportHeader.SessionID, ReportsName.MarginToDP);
            this.Del(Convert.ToString(shareMovementReport));
        }
        #endregion
    }
}
