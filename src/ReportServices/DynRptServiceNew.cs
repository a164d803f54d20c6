/*
 * Defines the WCF service contract and message types for requesting statement report data and
 * reporting failures. ReportRequest carries session, paging and filter values, and its ActualData
 * property flattens the eight P-prefixed filter fields into one delimited string. ErrorInfo is the
 * fault detail that the data-contract operation declares. IDynRptServiceNew exposes two operations
 * in the Begin/End asynchronous pattern. One takes a raw string argument and the other a
 * ReportRequest, and both complete with a string result.
 */
using System;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ReportServices
{
    /// <summary>
    /// Holds the inputs for a report call: session and login identity, the transaction code, paging
    /// counts and the P-prefixed filter values that ActualData serialises.
    /// </summary>
    public class ReportRequest
    {
        private string _SessionId;

        [DataMember]
        public string SessionId
        {
            get { return _SessionId; }
            set { _SessionId = value; }
        }

        private string _TranCode;

        [DataMember]
        public string TranCode
        {
            get { return _TranCode; }
            set { _TranCode = value; }
        }

        private string _RequestID;

        [DataMember]
        public string RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        private string _CompressStatus;

        [DataMember]
        public string CompressStatus
        {
            get { return _CompressStatus; }
            set { _CompressStatus = value; }
        }

        /// <summary>
        /// NoofRecords and TotalNoofRecords are value types, so an unset request reports 0 for both
        /// rather than null.
        /// </summary>
        private int _NoofRecords;

        [DataMember]
        public int NoofRecords
        {
            get { return _NoofRecords; }
            set { _NoofRecords = value; }
        }

        private int _TotalNoofRecords;

        [DataMember]
        public int TotalNoofRecords
        {
            get { return _TotalNoofRecords; }
            set { _TotalNoofRecords = value; }
        }

        private string _Error;

        [DataMember]
        public string Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private string _Exchange;

        [DataMember]
        public string Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; }
        }

        private string _LoginId;

        [DataMember]
        public string LoginId
        {
            get { return _LoginId; }
            set { _LoginId = value; }
        }

        private string _PADMIN_ID;

        [DataMember]
        public string PADMIN_ID
        {
            get { return _PADMIN_ID; }
            set { _PADMIN_ID = value; }
        }

        private string _PLOGIN_ID;

        [DataMember]
        public string PLOGIN_ID
        {
            get { return _PLOGIN_ID; }
            set { _PLOGIN_ID = value; }
        }

        private string _PCUST_ID;

        [DataMember]
        public string PCUST_ID
        {
            get { return _PCUST_ID; }
            set { _PCUST_ID = value; }
        }

        private string _PEXCHANGE_CODE;

        [DataMember]
        public string PEXCHANGE_CODE
        {
            get { return _PEXCHANGE_CODE; }
            set { _PEXCHANGE_CODE = value; }
        }

        private string _PDATETIME;

        [DataMember]
        public string PDATETIME
        {
            get { return _PDATETIME; }
            set { _PDATETIME = value; }
        }

        private string _PSCRIP;

        [DataMember]
        public string PSCRIP
        {
            get { return _PSCRIP; }
            set { _PSCRIP = value; }
        }

        private string _PTYPE;

        [DataMember]
        public string PTYPE
        {
            get { return _PTYPE; }
            set { _PTYPE = value; }
        }

        private string _PORDERID;

        [DataMember]
        public string PORDERID
        {
            get { return _PORDERID; }
            set { _PORDERID = value; }
        }

        /// <summary>
        /// A computed, read-only view with no backing field, so it always reflects the current
        /// filter values.
        /// </summary>
        [DataMember]
        public string ActualData
        {
            get
            {
                // Writes the eight filter fields in a fixed order, each as NAME=value followed by
                // a pipe, including after the last pair.
                StringBuilder sb = new StringBuilder();
                // A null value appends nothing, so the key still appears. With only PADMIN_ID set
                // to A1, the result starts "PADMIN_ID=A1|PLOGIN_ID=|PCUST_ID=|" and runs on to
                // "PORDERID=|". Values are appended as-is, with no escaping.
                sb.Append("PADMIN_ID=").Append(PADMIN_ID).Append("|");
                sb.Append("PLOGIN_ID=").Append(PLOGIN_ID).Append("|");
                sb.Append("PCUST_ID=").Append(PCUST_ID).Append("|");
                sb.Append("PEXCHANGE_CODE=").Append(PEXCHANGE_CODE).Append("|");

                sb.Append("PDATETIME=").Append(PDATETIME).Append("|");
                sb.Append("PSCRIP=").Append(PSCRIP).Append("|");
                sb.Append("PTYPE=").Append(PTYPE).Append("|");
                sb.Append("PORDERID=").Append(PORDERID).Append("|");
                
                return sb.ToString();
            }
        }

    }

    /// <summary>
    /// Fault detail returned to clients of the data-contract operation, pairing what failed with
    /// why.
    /// </summary>
    [DataContract]
    public class ErrorInfo
    {
        /// <summary>
        /// Assigns through the public properties, so both members are set from the arguments at
        /// construction.
        /// </summary>
        public ErrorInfo(string error, string reason)
        {
            ErrorDetails = error;
            Reason = reason;
        }
        private string _ErrorDetails;

        [DataMember]
        public string ErrorDetails
        {
            get { return _ErrorDetails; }
            set { _ErrorDetails = value; }
        }

        private string _Reason;

        [DataMember]
        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }
    }
    /// <summary>
    /// Each operation is a Begin/End pair, and WCF treats each pair as one logical operation. A
    /// client calls Begin, then passes the returned IAsyncResult to the matching End to obtain the
    /// string result.
    /// </summary>
    [ServiceContract]
    public interface IDynRptServiceNew
    {
        /// <summary>
        /// Takes its input as a single string. Unlike the DC variant, it declares no typed fault.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetStmtDetails(string args, AsyncCallback callback, object state);
        /// <summary>
        /// Completes BeginGetStmtDetails. It needs the IAsyncResult that the Begin call returned.
        /// </summary>
        string EndGetStmtDetails(IAsyncResult ar);

        /// <summary>
        /// The ErrorInfo fault contract lets clients receive failures as a typed fault carrying
        /// ErrorDetails and Reason.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(ErrorInfo))]
        IAsyncResult BeginGetStmtDetailsDC(ReportRequest input, AsyncCallback callback, object state);
        /// <summary>
        /// Completes BeginGetStmtDetailsDC and returns its string result.
        /// </summary>
        string EndGetStmtDetailsDC(IAsyncResult ar);


    }
}
