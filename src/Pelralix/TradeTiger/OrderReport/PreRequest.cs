using System;
using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Base of the order report handlers: the tables each report fills, the running record counts,
    /// the download state of its request, and the packet, confirmation and price entry points that
    /// each report implements.
    /// </summary>
    public abstract partial class PreRequest
    {
        /// <summary>
        /// Download state of a report's request: not sent, sent and waiting, or downloaded.
        /// </summary>
        public enum isRequest
        {
            IsNotRequested,
            isRequestPending,
            isRequested
        }

        public isRequest isRequestDownloaded = isRequest.IsNotRequested;

        public DataTable dtOrderReport;
        public DataTable dtOrderDetail;
        public DataTable dtTradeDetail;
        public DataTable dtBktDetails;
        public DataTable dtTrlDetails;
        public DataTable dtNewOrderDetails;
        public DataTable dtDPSRReport;
        public DataTable dtNetTurnOverReport;
        public DataTable dtNetPostionReport;
        public DataTable dtLimitReport;
        public DataTable dtUnSettledPos;
        public DataTable dtNFOrderReport;
        public DataTable dtNFOrderDetail;
        public DataTable dtNFTradeDetail;
        public DataTable dtMXOrderDetail;
        public DataTable dtMXTradeDetail;
        public DataTable dtNFNetPostionReport;
        public DataTable dtMXLimitStatement;
        public DataTable dtNCCurLimitStatement;
        public DataTable dtNCTradeReport;
        public DataTable dtReportChild;
        public DataTable dtReportChildTemp;

        /// <summary>
        /// Records received so far for each report, against the total the server announces.
        /// </summary>
        public int totalCrntRecdCountNCOrder;
        public int totalCrntRecdCountNCNet;
        public int totalCrntRecdCountNCDpsr;
        public int totalCrntRecdCountNCUnset;
        public int totalCrntRecdCountNFOrder;
        public int totalCrntRecdCountNFNet;
        public int totalCrntRecdCountNCOrdDet;
        public int totalCrntRecdCountNCTradeDet;
        public int totalCrntRecdCountNCTrailDet;
        public int totalCrntRecdCountNFOrdDet;
        public int totalCrntRecdCountNFTradeDet;
        public int recordcount;

        /// <summary>
        /// Index of the first data field of a packet, after its header fields.
        /// </summary>
        public int dataColumnNunmberStart;

        public List<string> rowData = new List<string>();

        protected abstract void ProcessReport(string[] fetchData);

        protected abstract void ProcessConfirmation(string[] fetchData);

        protected abstract void ProcessUpdatePrice(Tick tick);

        public abstract DataTable GetReport(int indx);

        /// <summary>
        /// The entry points the order report utility (RequestUtility) calls: a report reply packet,
        /// an order or trade confirmation, and a live price, each handed to the report's own handler.
        /// </summary>
        public void setMemberVariables(string[] fetchData)
        {
            ProcessReport(fetchData);
        }

        public void UpdateConfirmation(string[] inData)
        {
            ProcessConfirmation(inData);
        }

        public void UpdateCurrentRate(Tick tick)
        {
            ProcessUpdatePrice(tick);
        }

        #region Reply parsing of the order, trade and trailing order detail reports

        /// <summary>
        /// The field that ends a record: the unit separator (character 31), which the trade book and
        /// unsettled position replies mark a record's last field with; the three characters from it
        /// are dropped.
        /// </summary>
        protected static readonly string cNEWLINE = ((char)31).ToString();

        /// <summary>What an empty field is stored as.</summary>
        protected const string cSTRING_NULL = "";

        /// <summary>The reply error code that ends a reply without rows (2002, as the trade book reads it).</summary>
        protected const string cEQRES_FAILURE = "2002";

        /// <summary>
        /// The first column name of each detail report's header reply and the request id each raises
        /// once its header is stored; each holds its own name.
        /// </summary>
        protected const string cRPT_NEWORDDETHDR = "cRPT_NEWORDDETHDR";
        protected const string cRPT_NEWTRDDETHDR = "cRPT_NEWTRDDETHDR";
        protected const string cRPT_TRLDETHDR = "cRPT_TRLDETHDR";
        protected const string cEQRES_NEWORDDETREQID = "cEQRES_NEWORDDETREQID";
        protected const string cEQRES_NEWTRDDETREQID = "cEQRES_NEWTRDDETREQID";
        protected const string cEQRES_TRLDETREQID = "cEQRES_TRLDETREQID";

        /// <summary>The header column lists received; a data row is as wide as the first.</summary>
        protected List<string[]> lstEquityResponseString = new List<string[]>();

        /// <summary>Raised with a report's request id once its header columns are stored.</summary>
        public event Action<string> OnCatcherCancelled;

        protected OrderReportHeader GetResponseHeaderWithRecordCount(string[] fetchData)
        {
            return new OrderReportHeader(fetchData);
        }

        protected string GetRecordCountInCurrentResponse(OrderReportHeader header)
        {
            return header.MemRequestRecords;
        }

        protected int GetTotalRecordCount(OrderReportHeader header)
        {
            return header.TotalRecords;
        }

        protected string GetResponseResult(OrderReportHeader header)
        {
            return header.ErrorCode;
        }

        protected static bool IsStringEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        protected void RaiseCatcherCancelledEvent(string requestId)
        {
            if (OnCatcherCancelled != null)
            {
                OnCatcherCancelled.Invoke(requestId);
            }
        }

        protected void RaiseExceptionEvent(string message)
        {
            GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, message);
        }

        #endregion
    }
}
