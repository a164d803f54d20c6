using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using System;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call BigToInvest for Export based on ReportOption value sent from client
    /// </summary>
    public partial class BigToInvest : IExecute
    {
        #region Members
        public delegate void OnTransferHandler(string sender);

        /// <summary>
        /// Used as both the header SessionID and the RegisterReport key for the Bigtoinvest report.
        /// </summary>
        private const int ReportGroupId = 1147;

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
                return ReportOptions.BigtoinvestExport;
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
            this.BigtoInvesReport(this.Data);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Process each Report request Sequentially
        /// </summary>
        /// <param name="data">payload</param>
        private void BigtoInvesReport(string[] data)
        {
            // Any failure here is only logged, including a null payload, fewer than four entries
            // or a non-numeric date flag. The caller gets no signal.
            try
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
                MargintoInvestment marginInvestmentReport = new MargintoInvestment();
                marginInvestmentReport.Header = ordReportHeader;
                marginInvestmentReport.MessageType = this.rptCommand;

                //order type
                marginInvestmentReport.ServiceType = Constants.MsgConst[32296];
                marginInvestmentReport.MessageVersion = Constants.MessageVersion;
                // The payload order here differs from the share-movement classes: 0 is the
                // from-date, 1 the to-date, 2 a numeric date flag and 3 the decision.
                marginInvestmentReport.Fromdate = Convert.ToString(data[0]);
                marginInvestmentReport.ToDate = Convert.ToString(data[1]);
                marginInvestmentReport.Decision = Convert.ToString(data[3]);
                // The transfer type is always DP. Unlike the share-movement classes, it never
                // comes from the payload.
                marginInvestmentReport.Type = Constants.TransferType.DP;
             
                // Any positive value picks the first date option, and zero or a negative value
                // picks the other. For example, "1" gives MsgConst[1153] and "0" gives
                // MsgConst[8129]. A value that does not parse throws and is logged.
                if(Convert.ToInt32(Convert.ToString(data[2]))>0)
                    marginInvestmentReport.DateOption = Constants.MsgConst[1153];
                    else
                    marginInvestmentReport.DateOption = Constants.MsgConst[8129];
                
                // Registration comes first, so a reply can be matched before Del returns.
                Constants.RegisterReport(ordReportHeader.SessionID, ReportsName.Bigtoinvest);
                this.Del(Convert.ToString(marginInvestmentReport));
            }
            catch (Exception oEx)
            {
                GeneralEvents.Reference.EventLog(this, Convert.ToString(oEx));
            }
        }
        #endregion
    }
}
