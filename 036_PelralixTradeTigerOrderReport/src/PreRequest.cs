using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Base of the order report handlers: the tables each report fills, the running record counts,
    /// the download state of its request, and the packet, confirmation and price entry points that
    /// each report implements.
    /// </summary>
    public abstract class PreRequest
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
    }
}
