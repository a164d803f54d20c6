#region NameSpaces
using System;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
#endregion

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// convert the holding stocks from one segment to another segment
    /// </summary>
    public class ExchangeTransfer : IExecute
    {
        /// <summary>
        /// message code of the dp transfer request
        /// </summary>
        private const int DpTransferMessageCode = 1148;

        #region PopUpOrderHandler
        /// <summary>
        /// popup order handler
        /// </summary>
        private OnPopUpOrderHandler l_Del;

        /// <summary>
        /// popup order handler
        /// </summary>
        public OnPopUpOrderHandler Del
        {
            get { return l_Del; }
            set { l_Del = value; }
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions ExchangeTransfer
        /// </summary>
        public ReportOptions rptCommand
        {
            get { return ReportOptions.ExchangeTransfer; }
        }

        /// <summary>
        /// Get the ReportsName RLV
        /// </summary>
        public ReportsName rptName
        {
            get { return ReportsName.RLV; }
        }

        /// <summary>
        /// Executes the Command
        /// </summary>
        public void Execute()
        {
            CreateDpTransferRequest(Data);
        }
        #endregion

        /// <summary>
        /// stores the row 
        /// </summary>
        private string[] l_Data;

        /// <summary>
        /// stores the row 
        /// </summary>
        public string[] Data
        {
            get { return l_Data; }
            set { l_Data = value; }
        }

        /// <summary>
        /// Set the Customer ID
        /// </summary>
        private string l_CustomerID;

        /// <summary>
        /// Set the Customer ID
        /// </summary>
        public string CustomerID
        {
            get { return l_CustomerID; }
            set { l_CustomerID = value; }
        }

        /// <summary>
        /// creates dp transfer request
        /// </summary>
        /// <param name="holdingDetails">given holding details</param>
        private void CreateDpTransferRequest(string[] holdingDetails)
        {
            // Data must hold at least six entries in this order: segment from, segment to, item
            // from, item to, quantity, order ref; fewer throws IndexOutOfRange.
            if (holdingDetails == null)
                return;

            // Request id is the message code followed by the transaction type name, e.g. "1148" +
            // "DPT".
            string reqpktId = DpTransferMessageCode.ToString() + ATSTransactionType.DPT.ToString();

            OrderReportHeader orderReportHeader = new OrderReportHeader()
            {
                MessageID = Constants.SessionID.ToString(),
                MessageCode = DpTransferMessageCode.ToString(),
                RequestPkSeria = reqpktId,
                RequestType = "DPT_REQUEST",
                RequestStatus = RMSRequestStatus.AAR.ToString(),
                OrderTranStatus = RMSRequestStatus.AAR.ToString(),
                RequestMessage = "",
                TransactionType = ATSTransactionType.DPT.ToString()
            };

            DpTransferNCBC dpTransferNCBC = new DpTransferNCBC();
            dpTransferNCBC.RMSHeader = orderReportHeader;
            dpTransferNCBC.CustomerCode = CustomerID;
            dpTransferNCBC.ExchangeCode = "NA";
            dpTransferNCBC.SegmentFrm = Convert.ToString(holdingDetails[0]);
            dpTransferNCBC.SegmentTo = Convert.ToString(holdingDetails[1]);
            dpTransferNCBC.ItemCodeFrm = Convert.ToString(holdingDetails[2]);
            dpTransferNCBC.ItemCodeTo = Convert.ToString(holdingDetails[3]);
            dpTransferNCBC.ItemType = "NA";
            dpTransferNCBC.SegmentQty = Convert.ToString(holdingDetails[4]);
            dpTransferNCBC.OrderRef = Convert.ToString(holdingDetails[5]);
            dpTransferNCBC.ClientCode = CustomerID;
            dpTransferNCBC.OrderType = "NA";

            // Flag is set before sending so the reply can be tied to a request placed from a
            // report.
            Global.Constants.isPlacedFromRep = true;
            // Only the header is sent on the network; the full body goes only to Del as text.
            MessageParser.SendInvoke(NetworkMessageParser.GetMessageHeader(orderReportHeader), ReportsName.DPTransferRequest);
            // Del must be assigned before Execute or this throws after the request is already
            // sent.
            Del(dpTransferNCBC.ToString());
        }

        /// <summary>
        /// OnPopUpOrder delegate
        /// </summary>
        /// <param name="holdingDetails">holding details</param>
        public delegate void OnPopUpOrderHandler(string holdingDetails);
    }
}
