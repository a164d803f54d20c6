using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Header that leads every order and report request/response. Each screen fills the fields its
    /// server reads; ToString writes the fields that are set as Name=Value pairs joined by '|', and
    /// Parse/Create/the string[] constructor read that form back.
    /// </summary>
    [Serializable]
    public class OrderReportHeader : ICloneable
    {
        private static readonly PropertyInfo[] Fields = typeof(OrderReportHeader).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).ToArray();
        public static bool AuthenticationForMessages { get; set; }
        public static bool ResetLayoutEnabled { get; set; }
        private static OrderReportHeader instance;

        public OrderReportHeader() { }

        public OrderReportHeader(string[] data)
        {
            foreach (string item in data ?? new string[0])
            {
                int at = item == null ? -1 : item.IndexOf('=');
                if (at <= 0) continue;
                PropertyInfo field = Fields.FirstOrDefault(p => p.Name == item.Substring(0, at));
                if (field != null) field.SetValue(this, Convert.ChangeType(item.Substring(at + 1), field.PropertyType));
            }
        }

        public bool MarginOrder { get; set; }
        public bool OrderBook { get; set; }
        public string AccessModule { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string AccountType { get; set; }
        public string ActCode { get; set; }
        public string Action { get; set; }
        public string ActionCode { get; set; }
        public string ActionName { get; set; }
        public string ActivityType { get; set; }
        public string AlertMsg { get; set; }
        public string ALIAS_NAME { get; set; }
        public string AppID { get; set; }
        public string ApplUserID { get; set; }
        public string AvgPrice { get; set; }
        public string BackendAppId { get; set; }
        public string BClientCode { get; set; }
        public string bFlagPinAuth { get; set; }
        public string BlockReason { get; set; }
        public string BodyType { get; set; }
        public string BRANCH_UCC_NO { get; set; }
        public string BranchCode { get; set; }
        public string BranchID { get; set; }
        public string BROADCAST_STATION_ID { get; set; }
        public string BrokerId { get; set; }
        public string Channel { get; set; }
        public string ChannelId { get; set; }
        public string ChannelID { get; set; }
        public string Checksum { get; set; }
        public string CheckSum { get; set; }
        public string Chk { get; set; }
        public string Client_Org_Id { get; set; }
        public string ClientBrokerID { get; set; }
        public string clientCode { get; set; }
        public string ClientCode { get; set; }
        public string ClientId { get; set; }
        public string ClientID { get; set; }
        public string ClientType { get; set; }
        public string ClientVersion { get; set; }
        public string ClosedTrade { get; set; }
        public string Comit_Ack { get; set; }
        public string Command { get; set; }
        public string CommandID { get; set; }
        public string CommandText { get; set; }
        public string CommunicationId { get; set; }
        public string CompanyID { get; set; }
        public string CompressStatus { get; set; }
        public string Conditions { get; set; }
        public string ConfimationNo { get; set; }
        public string ConnectivityCode { get; set; }
        public string ConsolidatedRequestID { get; set; }
        public string CShowErrSchema { get; set; }
        public string CurrentRecord { get; set; }
        public string CurrentRecordCount { get; set; }
        public string CustID { get; set; }
        public string CustomerId { get; set; }
        public string CustomerID { get; set; }
        public string DataRecordCnt { get; set; }
        public string DealerCode { get; set; }
        public string DELIMITERS { get; set; }
        public string Description { get; set; }
        public string DisplayString { get; set; }
        public string DownloadRange { get; set; }
        public string EncrKey { get; set; }
        public string EndofTail { get; set; }
        public string EndTime { get; set; }
        public string EndTimestamp { get; set; }
        public string EndUserId { get; set; }
        public string EntityID { get; set; }
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string Exchange { get; set; }
        public string EXCHANGE { get; set; }
        public string EXCHANGE_SEGMENT_CODE { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeID { get; set; }
        public string ExchangeName { get; set; }
        public string ExchangeSegment { get; set; }
        public string ExchangeType { get; set; }
        public string ExCode { get; set; }
        public string ExID { get; set; }
        public string ExMsgID { get; set; }
        public string EXPIRY { get; set; }
        public string ExtendedMsg { get; set; }
        public string ExternalBatchReferenceID { get; set; }
        public string ExternalMessageReferenceID { get; set; }
        public string FetchSessionId { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Filler { get; set; }
        public string Filler1 { get; set; }
        public string Filler2 { get; set; }
        public string Filler3 { get; set; }
        public string Filter { get; set; }
        public string Filter1 { get; set; }
        public string FilterTag { get; set; }
        public string FlowType { get; set; }
        public string FromDate { get; set; }
        public string FrontEndUserid { get; set; }
        public string Function { get; set; }
        public string FUNCTION_NAME { get; set; }
        public string FunctionName { get; set; }
        public string GetSetBizApplicationID { get; set; }
        public string GetSetCmdId { get; set; }
        public string GetSetSeqID { get; set; }
        public string GetSetSessionInfo { get; set; }
        public string GetSetUserID { get; set; }
        public string GetSetUserName { get; set; }
        public string GetSetUserType { get; set; }
        public string GetSetVersion { get; set; }
        public string Global_Destination_Code { get; set; }
        public string GroupCode { get; set; }
        public string GroupID { get; set; }
        public string GroupingID { get; set; }
        public string GxsTranCd { get; set; }
        public string HeaderVersion { get; set; }
        public string HistFromDate { get; set; }
        public string HistToDate { get; set; }
        public string InBoundMessageLength { get; set; }
        public string INDEX { get; set; }
        public string InLogMessageLength { get; set; }
        public string InvestorID { get; set; }
        public string IpAddress { get; set; }
        public string IPAddress { get; set; }
        public string IResult { get; set; }
        public string IsRefundAllowedStatus { get; set; }
        public string LastMessageTime { get; set; }
        public string LastRecordId { get; set; }
        public string LastRecordID { get; set; }
        public string LastTradedPrice { get; set; }
        public string LocalTime { get; set; }
        public string LoggedInSessionID { get; set; }
        public string LogIdentifier { get; set; }
        public string LoginID { get; set; }
        public string LoginName { get; set; }
        public string MacAddress { get; set; }
        public string ManCode { get; set; }
        public string MemberID { get; set; }
        public string MemRequestRecords { get; set; }
        public string Message { get; set; }
        public string MessageCode { get; set; }
        public string MessageCount { get; set; }
        public string MessageDescription { get; set; }
        public string MessageExchange { get; set; }
        /// <summary>The dealer and download ids of an XltOption request header.</summary>
        public string DealerID { get; set; }
        public string DownloadID { get; set; }

        public string MessageID { get; set; }
        public string MessageKey { get; set; }
        public string MessageLength { get; set; }
        public string MessagePhase { get; set; }
        public string MessageProcessType { get; set; }
        public string MessageRedirectionFlag { get; set; }
        public string MessageRequestID { get; set; }
        public string MessageRequestType { get; set; }
        public string MessageTranCode { get; set; }
        public string MessageType { get; set; }
        public string MiscInfo { get; set; }
        public string MoreRecords { get; set; }
        public string MsgCode { get; set; }
        public string MsgLength { get; set; }
        public string MsgSendToServer { get; set; }
        public string MsgSeqNo { get; set; }
        public string MsgSize { get; set; }
        public string MsgType { get; set; }
        public string MsgVersion { get; set; }
        public string MType { get; set; }
        public string NoOfRec { get; set; }
        public string NoOfRecord { get; set; }
        public string NoOfRecords { get; set; }
        public string NoteGenerationType { get; set; }
        public string ObjectID { get; set; }
        public string OnlineOrderCount { get; set; }
        public string OpenTrade { get; set; }
        public string OperationType { get; set; }
        public string Order_Ack { get; set; }
        public string OrderDesignation { get; set; }
        public string OrderID { get; set; }
        public string OrderNo { get; set; }
        public string OrderNumber { get; set; }
        public string OrderQueryTimestamp { get; set; }
        public char OrderRefNo { get; set; }
        public string OrderStatus { get; set; }
        public string OrderType { get; set; }
        public string OrderUserId { get; set; }
        public string OrderValue { get; set; }
        public string Organization { get; set; }
        public string OriginalRequestId { get; set; }
        public string OriginatingByStaff { get; set; }
        public string Originator { get; set; }
        public string OutBoundMessageLength { get; set; }
        public string OutLogMessageLength { get; set; }
        public string PacketNo { get; set; }
        public string PacketType { get; set; }
        public string PageNumber { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string Parameter5 { get; set; }
        public string Partner { get; set; }
        public string PartnerId { get; set; }
        public string PartnerID { get; set; }
        public string Password { get; set; }
        public string PasswordChangeFlag { get; set; }
        public string Path { get; set; }
        public string PBranchID { get; set; }
        public string PClientLoginID { get; set; }
        public string PendingQty { get; set; }
        public string PExchange { get; set; }
        public string PMessageID { get; set; }
        public string PProductID { get; set; }
        public string Price { get; set; }
        public string ProcessID { get; set; }
        public string ProductCode { get; set; }
        public string ProductId { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProfileId { get; set; }
        public string Quantity { get; set; }
        public string RawDataRcvd { get; set; }
        public string RECIEVER { get; set; }
        public string RecipientCompID { get; set; }
        public string RECORD_COUNT { get; set; }
        public string Recordcount { get; set; }
        public string RecordCount { get; set; }
        public string RecordCountInMessage { get; set; }
        public string RecordLength { get; set; }
        public int Records { get; set; }
        public string recvrCode { get; set; }
        public string Redirect { get; set; }
        public string RefClientID { get; set; }
        public string ReferenceID { get; set; }
        public string ReferenceNo { get; set; }
        public string Remarks { get; set; }
        public string ReplyCode { get; set; }
        public string ReplyText { get; set; }
        public string ReportBroadCast { get; set; }
        public string ReportHeader { get; set; }
        public string reportName { get; set; }
        public string ReportReceivedBy { get; set; }
        public string ReportRequestHeaderCode { get; set; }
        public string ReportRequestId { get; set; }
        public string ReportRequestStatus { get; set; }
        public string ReportRequestSubProcessCode { get; set; }
        public string ReportRequestType { get; set; }
        public string ReportSegment { get; set; }
        public string ReportTotalRecords { get; set; }
        public string ReportType { get; set; }
        public string ReqSubType { get; set; }
        public string ReqSubType1 { get; set; }
        public string ReqType { get; set; }
        public string RequestCode { get; set; }
        public string RequestCollection { get; set; }
        public string RequestId { get; set; }
        public string RequestID { get; set; }
        public string RequestKey { get; set; }
        public string RequestNumber { get; set; }
        public string RequestOrderNum { get; set; }
        public string RequestorID { get; set; }
        public string RequestRecieved { get; set; }
        public string RequestStatus { get; set; }
        public string RequestTagRef { get; set; }
        public string requestType { get; set; }
        public string RequestType { get; set; }
        public int RequestTypeCode { get; set; }
        public string RequestTypeID { get; set; }
        public string Reserved1 { get; set; }
        public string ReservedField { get; set; }
        public string ReservedFiller { get; set; }
        public string ResponseCartCount { get; set; }
        public string ResponseCount { get; set; }
        public string ResponseIdentifier { get; set; }
        public string ResponseMessage { get; set; }
        public string responseType { get; set; }
        public string ResponseType { get; set; }
        public string ResultCode { get; set; }
        public string RetValue { get; set; }
        public string RowCount { get; set; }
        public string SchemeName { get; set; }
        public string ScripCode { get; set; }
        public string ScripName { get; set; }
        public string SeesionId { get; set; }
        public string Segment { get; set; }
        public string SegmentId { get; set; }
        public string SegmentID { get; set; }
        public string senderCode { get; set; }
        public string SenderCompId { get; set; }
        public string SenderCompID { get; set; }
        public string SenderSubID { get; set; }
        public string SequenceNo { get; set; }
        public string SequenceNumber { get; set; }
        public string SERIES { get; set; }
        public string ServerId { get; set; }
        public string ServerTime { get; set; }
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string sessionID { get; set; }
        public string SessionId { get; set; }
        public string SessionID { get; set; }
        public string SessionIDSource { get; set; }
        public string SharedMemoryKey { get; set; }
        public string Source { get; set; }
        public string SOURCE_FLAG { get; set; }
        public string SourceID { get; set; }
        public string SourceInfo { get; set; }
        public string SprdRef { get; set; }
        public string Src { get; set; }
        public string StartTimestamp { get; set; }
        public string State { get; set; }
        public string Status { get; set; }
        public string STATUS { get; set; }
        public string StatusCode { get; set; }
        public string StatusId { get; set; }
        public string StrategyTag { get; set; }
        public string SubreqMode { get; set; }
        public string SubreqType { get; set; }
        public string SubscriptionType { get; set; }
        public string Surrogate { get; set; }
        public string SyncronizeDate { get; set; }
        public string TableID { get; set; }
        public string tag { get; set; }
        public string Tag { get; set; }
        public string TargetCompId { get; set; }
        public string TargetCompID { get; set; }
        public string TargetSubID { get; set; }
        public string TeamID { get; set; }
        public string TerminalId { get; set; }
        public string TerminalID { get; set; }
        public string TerminalType { get; set; }
        public string TerminateOrderOrCommFlag { get; set; }
        public string TimeStamp { get; set; }
        public string TMID { get; set; }
        public string ToDate { get; set; }
        public string Token { get; set; }
        public string TOKEN { get; set; }
        public string TOTAL_RECORD_COUNT { get; set; }
        public string TotalNoOfRec { get; set; }
        public string TotalNumberOfRecord { get; set; }
        public string TotalOrderCount { get; set; }
        public string TotalPages { get; set; }
        public string TotalRecord { get; set; }
        public string TotalRecordCnt { get; set; }
        public string TotalRecordCount { get; set; }
        public int TotalRecords { get; set; }
        public string TotalRowCount { get; set; }
        public string TotalSegments { get; set; }
        public string TouchlineStatus { get; set; }
        public string TradeNoteType { get; set; }
        public string TRADER_ID { get; set; }
        public string TraderID { get; set; }
        public string TradeType { get; set; }
        public string TradeValue { get; set; }
        public string TradeVolume { get; set; }
        public string TranCode { get; set; }
        public string TransactionCode { get; set; }
        public string TransactionTime { get; set; }
        public string TransCode { get; set; }
        public string TranType { get; set; }
        public string Trigger { get; set; }
        public string TstampFrom { get; set; }
        public string TstampTo { get; set; }
        public string UID { get; set; }
        public string UniqueID { get; set; }
        public string UniqueRef { get; set; }
        public string User { get; set; }
        public string UserAgent { get; set; }
        public string UserCategory { get; set; }
        public string UserCode { get; set; }
        public string userID { get; set; }
        public string UserId { get; set; }
        public string UserID { get; set; }
        public string UserIP { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string VendorID { get; set; }
        public string Ver { get; set; }
        public string version { get; set; }
        public string Version { get; set; }
        public string VersionNo { get; set; }
        public string WorkstationID { get; set; }
        public string ResponseAsStr { get; set; }
        public string TransferredCount { get; set; }
        public string MessageResponseTracker { get; set; }
        public string MessageControlCode { get; set; }
        public string VersionNumber { get; set; }
        public string AppStatusCode { get; set; }
        public string AppStatusMessage { get; set; }
        public string StatusFlagMessage { get; set; }
        public string StatusFlags { get; set; }
        public string Ucc { get; set; }
        public string Style { get; set; }
        public string SubSegment { get; set; }
        public string Option { get; set; }

        public static OrderReportHeader getInstance() { return instance ?? (instance = new OrderReportHeader()); }
        public static OrderReportHeader Create(string[] data) { return new OrderReportHeader(data); }
        public static OrderReportHeader GetHeader(string[] data) { return new OrderReportHeader(data); }
        public static OrderReportHeader ParseOrderReportHeader(string[] data) { return new OrderReportHeader(data); }
        public static OrderReportHeader Parse(string record) { return new OrderReportHeader((record ?? string.Empty).Split('|')); }
        public static bool IsFromPelralix(OrderReportHeader header) { return header != null && !string.IsNullOrEmpty(header.TranCode); }
        public static bool CheckAuthenticationForMessages() { return AuthenticationForMessages; }
        public static bool EnableResetLayout() { return ResetLayoutEnabled; }

        public object Clone() { return MemberwiseClone(); }
        public bool IsMarginOrder() { return MarginOrder; }
        public bool IsOrderBook() { return OrderBook; }
        public int ConvertToInt(object value) { int result; return int.TryParse(Convert.ToString(value), out result) ? result : 0; }
        public int GetLength() { return ToString().Length; }
        public string GetString() { return ToString(); }
        public string ToStringEx() { return ToString(); }
        public string GetDescription() { return Description; }
        public string GetErrorCode() { return ErrorCode; }
        public string GetMessageControlCode() { return MessageControlCode; }
        public string GetMessageLength() { return MessageLength; }
        public string GetMessageResponseTracker() { return MessageResponseTracker; }
        public string GetRecordCount() { return RecordCount; }
        public string GetRequestType() { return RequestType; }
        public string GetResponseAsStr() { return ResponseAsStr; }
        public string GetTotalRecords() { return TotalRecords.ToString(); }
        public string GetTranferredCount() { return TransferredCount; }
        public string GetVersionNumber() { return VersionNumber; }
        public void SetAppStatusCode(string value) { AppStatusCode = value; }
        public void SetAppStatusCodeStausMessage(string value) { AppStatusCode = AppStatusMessage = value; }
        public void SetAppStatusMessage(string value) { AppStatusMessage = value; }
        public void SetCustID(string value) { CustID = value; }
        public void SetExchange(object value) { Exchange = Convert.ToString(value); }
        public void SetMessage(string value) { Message = value; }
        public void SetOption(string value) { Option = value; }
        public void SetOrderType(object value) { OrderType = Convert.ToString(value); }
        public void SetReportType(string value) { ReportType = value; }
        public void SetSegment(object value) { Segment = Convert.ToString(value); }
        public void SetSessionId(string value) { SessionId = value; }
        public void SetStatusFlagMessage(string value) { StatusFlagMessage = value; }
        public void SetStatusFlags(string value) { StatusFlags = value; }
        public void SetStyle(object value) { Style = Convert.ToString(value); }
        public void SetSubSegment(object value) { SubSegment = Convert.ToString(value); }
        public void SetUcc(string value) { Ucc = value; }

        public override string ToString()
        {
            return string.Join("|", Fields.Select(p => new { p.Name, Value = p.GetValue(this) })
                .Where(f => f.Value != null && (f.Value is string ? ((string)f.Value).Length > 0 : !f.Value.Equals(Activator.CreateInstance(f.Value.GetType()))))
                .Select(f => f.Name + "=" + f.Value));
        }
    }
}
