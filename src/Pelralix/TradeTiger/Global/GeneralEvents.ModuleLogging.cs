using System;
using System.Linq;
using NSpring.Logging;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The names the modules log through: each writes its sender and text to the application log
    /// (OnLogger) at the level its name tells: errors and exceptions, warnings, debug, else info.
    /// </summary>
    public sealed partial class GeneralEvents
    {
        public bool IsLog { get; set; }
        public static GeneralEvents Instance { get { return Reference; } }
        public static GeneralEvents ObjEventLog { get { return Reference; } }
        public void LogServiceException(params object[] args) { Forward(Level.Exception, args); }
        /// <summary>
        /// The log that event results are generated into.
        /// </summary>
        public static class EventResults
        {
            public static GeneralEvents Reference { get { return GeneralEvents.Reference; } }
        }
        public event OnFeedSubsUnsubscriptionReqHandler OnFeedRequest { add { OnFeedSubsUnsubscriptionReq += value; } remove { OnFeedSubsUnsubscriptionReq -= value; } }
        public event OnMarketDepthHandler OnMarketDepth { add { OnMarketDepthEvents += value; } remove { OnMarketDepthEvents -= value; } }
        public event OnOrderHandler OnOrder { add { OnOrderHandlerEvents += value; } remove { OnOrderHandlerEvents -= value; } }
        public static string Analyzer = "Analyzer";
        public static string BSE_INDEX_CODE = "BSE_INDEX_CODE";
        public static string ClientCode = "ClientCode";
        public static string Comma = "Comma";
        public static string CommodityResearch = "CommodityResearch";
        public static string CommonLogList = "CommonLogList";
        public static string CurrencyResearch = "CurrencyResearch";
        public static string Derivativeplaceorder = "Derivativeplaceorder";
        public static bool FOReportWin;
        public static bool FnoPrintFlag;
        public static string LTP = "LTP";
        public static string MasterWatch = "MasterWatch";
        public static string NCDEX_INDEX_CODE = "NCDEX_INDEX_CODE";
        public static string NSE_INDEX_CODE = "NSE_INDEX_CODE";
        public static string OnScripRequest = "OnScripRequest";
        public static string OrderView = "OrderView";
        public static string ProgramError = "ProgramError";
        public static string ReportScripTableName = "ReportScripTableName";
        public static string ResearchAnalysis = "ResearchAnalysis";
        public static string ResearchSyncDateFormat = "ResearchSyncDateFormat";
        public static string ScripTickColumnName = "ScripTickColumnName";
        public static string SpaceWithSlash = "SpaceWithSlash";
        public static string TOOLTIPETEXTBEARISHDARKCLOUDCOVER = "TOOLTIPETEXTBEARISHDARKCLOUDCOVER";
        public static string TOOLTIPETEXTBEARISHEVENINGDOJISTAR = "TOOLTIPETEXTBEARISHEVENINGDOJISTAR";
        public static string TOOLTIPETEXTBEARISHGAPDOWN = "TOOLTIPETEXTBEARISHGAPDOWN";
        public static string TOOLTIPETEXTBULLISHTHREEOUTSIDEUP = "TOOLTIPETEXTBULLISHTHREEOUTSIDEUP";
        public static string Vanille02C = "Vanille02C";

        public bool KeyPressed(object sender, System.Windows.Forms.Keys keyData) { return RaiseOnKeyPressed(sender, keyData); }
        public bool ExecuteFunctionKeys(object sender, System.Windows.Forms.Keys keyData) { return RaiseOnKeyPressed(sender, keyData); }
        public bool InvokeCheckKeyDown(object sender, System.Windows.Forms.Keys keyData) { return RaiseOnKeyPressed(sender, keyData); }
        public void AddLog(params object[] args) { Forward(Level.Info, args); }
        public void WritetoFile(params object[] args) { Forward(Level.Info, args); }
        public void InfoEvent(params object[] args) { Forward(Level.Info, args); }

        /// <summary>
        /// The first argument that is neither text nor an exception is the sender; the text, exceptions and
        /// values are joined into the message (other objects are not, as their ToString may log again).
        /// </summary>
        private void Forward(Level level, object[] args)
        {
            object sender = args.FirstOrDefault(a => a != null && !(a is string) && !(a is Exception));
            RaiseOnLogger(sender, string.Join(" ", args.Where(a => a != sender && (a is string || a is Exception || a is ValueType))), level);
        }

        public void A(params object[] args) { Forward(Level.Info, args); }
        public void Add(params object[] args) { Forward(Level.Info, args); }
        public void ADD_EXCEPTION(params object[] args) { Forward(Level.Exception, args); }
        public void AddErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void AddEventLog(params object[] args) { Forward(Level.Info, args); }
        public void AddException(params object[] args) { Forward(Level.Exception, args); }
        public void AddGeneralEvent(params object[] args) { Forward(Level.Info, args); }
        public void AddModuleEvent(params object[] args) { Forward(Level.Info, args); }
        public void AddNotification(params object[] args) { Forward(Level.Info, args); }
        public void AddUnprocessNewExceptionEvent(params object[] args) { Forward(Level.Exception, args); }
        public void AppendLogMassages(params object[] args) { Forward(Level.Info, args); }
        public void ApplicationError(params object[] args) { Forward(Level.Exception, args); }
        public void ApplicationEvent(params object[] args) { Forward(Level.Info, args); }
        public void ASRLHandler(params object[] args) { Forward(Level.Info, args); }
        public void BACKEND_ErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void Block_and_log_exception(params object[] args) { Forward(Level.Exception, args); }
        public void CallMessage(params object[] args) { Forward(Level.Info, args); }
        public void CapturesException(params object[] args) { Forward(Level.Exception, args); }
        public void CatchException(params object[] args) { Forward(Level.Exception, args); }
        public void CatchExceptionLogDisc(params object[] args) { Forward(Level.Exception, args); }
        public void CloseATViewConfirmWindow(params object[] args) { Forward(Level.Info, args); }
        public void CloseWindow(params object[] args) { Forward(Level.Info, args); }
        public void CommonLog(params object[] args) { Forward(Level.Info, args); }
        public void CommonOnlineOrderShow(params object[] args) { Forward(Level.Info, args); }
        public void ConsumeException(params object[] args) { Forward(Level.Exception, args); }
        public void CreateLog(params object[] args) { Forward(Level.Info, args); }
        public void CreateTradeTigerLog(params object[] args) { Forward(Level.Info, args); }
        public void CriticalErrors(params object[] args) { Forward(Level.Exception, args); }
        public void Debug(params object[] args) { Forward(Level.Debug, args); }
        public void DebugCS(params object[] args) { Forward(Level.Debug, args); }
        public void DebugMsg(params object[] args) { Forward(Level.Debug, args); }
        public void DispatchErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void DisplayException(params object[] args) { Forward(Level.Exception, args); }
        public void DisplayExceptionError(params object[] args) { Forward(Level.Exception, args); }
        public void DisplayExceptionMessage(params object[] args) { Forward(Level.Exception, args); }
        public void DisplayMessage(params object[] args) { Forward(Level.Info, args); }
        public void DisplayStatus(params object[] args) { Forward(Level.Info, args); }
        public void DLoggerError(params object[] args) { Forward(Level.Exception, args); }
        public void DoServerActVal(params object[] args) { Forward(Level.Info, args); }
        public void DoStatus(params object[] args) { Forward(Level.Info, args); }
        public void DumpException(params object[] args) { Forward(Level.Exception, args); }
        public void EnableDisablePassword(params object[] args) { Forward(Level.Info, args); }
        public void Error(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorBox(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorExtended(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorHandler(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorHandlerCallback(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorLogger(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorLogHandler(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorOccured(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorOccurred(params object[] args) { Forward(Level.Exception, args); }
        public void ErrorText(params object[] args) { Forward(Level.Exception, args); }
        public void EventHandle(params object[] args) { Forward(Level.Info, args); }
        public void EventInvoke(params object[] args) { Forward(Level.Info, args); }
        public void EventLog(params object[] args) { Forward(Level.Info, args); }
        public void EventOccured(params object[] args) { Forward(Level.Info, args); }
        public void Exception(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionError(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionEvent(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionHandler(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionLog(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionLogEvent(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionLogOccured(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionSend(params object[] args) { Forward(Level.Exception, args); }
        public void ExceptionSender(params object[] args) { Forward(Level.Exception, args); }
        public void ExecuteCommand(params object[] args) { Forward(Level.Info, args); }
        public void ExportDailyLogs(params object[] args) { Forward(Level.Info, args); }
        public void FatalError(params object[] args) { Forward(Level.Exception, args); }
        public void FileLogger(params object[] args) { Forward(Level.Info, args); }
        public void Fire(params object[] args) { Forward(Level.Info, args); }
        public void Fire_Error_Event(params object[] args) { Forward(Level.Exception, args); }
        public void Fire_Exception(params object[] args) { Forward(Level.Exception, args); }
        public void Fire_MyMessageBox(params object[] args) { Forward(Level.Info, args); }
        public void FireDataLogEvent(params object[] args) { Forward(Level.Info, args); }
        public void FireError(params object[] args) { Forward(Level.Exception, args); }
        public void FireErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void FireErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void FireEvent(params object[] args) { Forward(Level.Info, args); }
        public void FireExceptionEvent(params object[] args) { Forward(Level.Exception, args); }
        public void FireExceptionHandler(params object[] args) { Forward(Level.Exception, args); }
        public void FireGeneralEvents(params object[] args) { Forward(Level.Info, args); }
        public void FireLogEvent(params object[] args) { Forward(Level.Info, args); }
        public void FireLogFileThreadEvent(params object[] args) { Forward(Level.Info, args); }
        public void FireLogWrite(params object[] args) { Forward(Level.Info, args); }
        public void FireMessageEvent(params object[] args) { Forward(Level.Info, args); }
        public void FireOnError(params object[] args) { Forward(Level.Exception, args); }
        public void FireShowExceptionLogEvent(params object[] args) { Forward(Level.Exception, args); }
        public void Fn_InvokeProcessCatchedException(params object[] args) { Forward(Level.Exception, args); }
        public void GE_ErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void GeneralErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void GeneralErrors(params object[] args) { Forward(Level.Exception, args); }
        public void GeneralExceptionEevent(params object[] args) { Forward(Level.Exception, args); }
        public void GeneralExceptionMessage(params object[] args) { Forward(Level.Exception, args); }
        public void GeneralInformationEvent(params object[] args) { Forward(Level.Info, args); }
        public void GeneralLog(params object[] args) { Forward(Level.Info, args); }
        public void GenerateErrorLogEvent(params object[] args) { Forward(Level.Exception, args); }
        public void GenerateMessage(params object[] args) { Forward(Level.Info, args); }
        public void GetFunctionHistory(params object[] args) { Forward(Level.Info, args); }
        public void GWrite(params object[] args) { Forward(Level.Info, args); }
        public void GWriteInfo(params object[] args) { Forward(Level.Info, args); }
        public void HandleError(params object[] args) { Forward(Level.Exception, args); }
        public void HandleException(params object[] args) { Forward(Level.Exception, args); }
        public void HandleExceptions(params object[] args) { Forward(Level.Exception, args); }
        public void HandleMessage(params object[] args) { Forward(Level.Info, args); }
        public void Info(params object[] args) { Forward(Level.Info, args); }
        public void Information(params object[] args) { Forward(Level.Info, args); }
        public void InformationHandler(params object[] args) { Forward(Level.Info, args); }
        public void InfoText(params object[] args) { Forward(Level.Info, args); }
        public void Instance_LogException(params object[] args) { Forward(Level.Exception, args); }
        public void Investor_General_Exception(params object[] args) { Forward(Level.Exception, args); }
        public void Invoke(params object[] args) { Forward(Level.Info, args); }
        public void InvokeApplicationErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeApplicationProcessException(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeClosePopup(params object[] args) { Forward(Level.Info, args); }
        public void InvokeErrorEvents(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeEvents(params object[] args) { Forward(Level.Info, args); }
        public void InvokeLogData(params object[] args) { Forward(Level.Info, args); }
        public void InvokeLogErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeMethodFailed(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeNotifyException(params object[] args) { Forward(Level.Exception, args); }
        public void InvokeStatusMessage(params object[] args) { Forward(Level.Info, args); }
        public void InvokeSystemErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void IsTerminalLocked(params object[] args) { Forward(Level.Info, args); }
        public void LaunchLargeChart(params object[] args) { Forward(Level.Info, args); }
        public void lg(params object[] args) { Forward(Level.Info, args); }
        public void LinkClickedForScripSummaryDetail(params object[] args) { Forward(Level.Info, args); }
        public void Log(params object[] args) { Forward(Level.Info, args); }
        public void LogEntry(params object[] args) { Forward(Level.Info, args); }
        public void Log_exception(params object[] args) { Forward(Level.Exception, args); }
        public void log_File(params object[] args) { Forward(Level.Info, args); }
        public void LogAsync(params object[] args) { Forward(Level.Info, args); }
        public void LogCommunicationDetails(params object[] args) { Forward(Level.Info, args); }
        public void LogComponentProblem(params object[] args) { Forward(Level.Info, args); }
        public void LogErrMsg(params object[] args) { Forward(Level.Info, args); }
        public void LogError(params object[] args) { Forward(Level.Exception, args); }
        public void LogErrorFormat(params object[] args) { Forward(Level.Exception, args); }
        public void LogErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void LogErrorMessageToServer(params object[] args) { Forward(Level.Exception, args); }
        public void LogErrorRoutine(params object[] args) { Forward(Level.Exception, args); }
        public void LogEvent(params object[] args) { Forward(Level.Info, args); }
        public void logEvents(params object[] args) { Forward(Level.Info, args); }
        public void LogException(params object[] args) { Forward(Level.Exception, args); }
        public void LogExceptionEvent(params object[] args) { Forward(Level.Exception, args); }
        public void LogExceptions(params object[] args) { Forward(Level.Exception, args); }
        public void LogGeneralEvents(params object[] args) { Forward(Level.Info, args); }
        public void LoggerEvents(params object[] args) { Forward(Level.Info, args); }
        public void LoggError(params object[] args) { Forward(Level.Exception, args); }
        public void LogInfo(params object[] args) { Forward(Level.Info, args); }
        public void LogMessage(params object[] args) { Forward(Level.Info, args); }
        public void LogOMSString(params object[] args) { Forward(Level.Info, args); }
        public void LogOnFile(params object[] args) { Forward(Level.Info, args); }
        public void LogoutFromApp(params object[] args) { Forward(Level.Info, args); }
        public void LogPriceStats(params object[] args) { Forward(Level.Info, args); }
        public void LogProcessError(params object[] args) { Forward(Level.Exception, args); }
        public void LogState(params object[] args) { Forward(Level.Info, args); }
        public void LogText(params object[] args) { Forward(Level.Info, args); }
        public void LogToFile(params object[] args) { Forward(Level.Info, args); }
        public void LogUserActivity(params object[] args) { Forward(Level.Info, args); }
        public void LogWrite(params object[] args) { Forward(Level.Info, args); }
        public void LogFatal(params object[] args) { Forward(Level.Exception, args); }
        public void logErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void LogWriter(params object[] args) { Forward(Level.Info, args); }
        public void MarketWatchItemInsert(params object[] args) { Forward(Level.Info, args); }
        public void MarketWatchSettingsRequest(params object[] args) { Forward(Level.Info, args); }
        public void Message(params object[] args) { Forward(Level.Info, args); }
        public void MyExceptHndlr(params object[] args) { Forward(Level.Exception, args); }
        public void MyLogger(params object[] args) { Forward(Level.Info, args); }
        public void Notify(params object[] args) { Forward(Level.Info, args); }
        public void notify_ErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void NotifyError(params object[] args) { Forward(Level.Exception, args); }
        public void NotifyEvents(params object[] args) { Forward(Level.Info, args); }
        public void NotifyInfo(params object[] args) { Forward(Level.Info, args); }
        public void NotifyMessage(params object[] args) { Forward(Level.Info, args); }
        public void NotifyMonitor(params object[] args) { Forward(Level.Info, args); }
        public void Occurred(params object[] args) { Forward(Level.Info, args); }
        public void On(params object[] args) { Forward(Level.Info, args); }
        public void OnAppError(params object[] args) { Forward(Level.Exception, args); }
        public void OnApplicationError(params object[] args) { Forward(Level.Exception, args); }
        public void OnAppLog(params object[] args) { Forward(Level.Info, args); }
        public void OnClientMessage(params object[] args) { Forward(Level.Info, args); }
        public void OnControlLoaded(params object[] args) { Forward(Level.Info, args); }
        public void OnCrash(params object[] args) { Forward(Level.Exception, args); }
        public void OnDebugEvent(params object[] args) { Forward(Level.Debug, args); }
        public void OnDebugExceptionLog(params object[] args) { Forward(Level.Exception, args); }
        public void OnDebugLog(params object[] args) { Forward(Level.Debug, args); }
        public void OnDebugMessage(params object[] args) { Forward(Level.Debug, args); }
        public void OnDebugMessageRaised(params object[] args) { Forward(Level.Debug, args); }
        public void OnDiagnosticAgentUpdate(params object[] args) { Forward(Level.Info, args); }
        public void OnDisplayToSupport(params object[] args) { Forward(Level.Info, args); }
        public void OnError(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorLogged(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorLogger(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorOccured(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorOccurred(params object[] args) { Forward(Level.Exception, args); }
        public void OnErrorOccurs(params object[] args) { Forward(Level.Exception, args); }
        public void OnEvent(params object[] args) { Forward(Level.Info, args); }
        public void OnEventRaised(params object[] args) { Forward(Level.Info, args); }
        public void OnException(params object[] args) { Forward(Level.Exception, args); }
        public void OnExceptionHandle(params object[] args) { Forward(Level.Exception, args); }
        public void OnExceptionLog(params object[] args) { Forward(Level.Exception, args); }
        public void OnExceptionMessage(params object[] args) { Forward(Level.Exception, args); }
        public void OnExceptionOccured(params object[] args) { Forward(Level.Exception, args); }
        public void onExceptionWindow(params object[] args) { Forward(Level.Exception, args); }
        public void OnFeedDataTypeChange(params object[] args) { Forward(Level.Info, args); }
        public void OnFireMessageWithDateTime(params object[] args) { Forward(Level.Info, args); }
        public void OnGeneralError(params object[] args) { Forward(Level.Exception, args); }
        public void OnGeneralEvent(params object[] args) { Forward(Level.Info, args); }
        public void OnGeneralExceptionEvents(params object[] args) { Forward(Level.Exception, args); }
        public void OnGeneralExceptions(params object[] args) { Forward(Level.Exception, args); }
        public void OnGeneralMessageFromCore(params object[] args) { Forward(Level.Info, args); }
        public void OnInfoLogger(params object[] args) { Forward(Level.Info, args); }
        public void OnInfoLogging(params object[] args) { Forward(Level.Info, args); }
        public void OnInfomation(params object[] args) { Forward(Level.Info, args); }
        public void OnLog(params object[] args) { Forward(Level.Info, args); }
        public void OnLogEntryRequest(params object[] args) { Forward(Level.Info, args); }
        public void OnLogError(params object[] args) { Forward(Level.Exception, args); }
        public void OnLogException(params object[] args) { Forward(Level.Exception, args); }
        public void OnLogGenerated(params object[] args) { Forward(Level.Info, args); }
        public void OnLogGenerator(params object[] args) { Forward(Level.Info, args); }
        public void OnLogging(params object[] args) { Forward(Level.Info, args); }
        public void OnLogMessage(params object[] args) { Forward(Level.Info, args); }
        public void OnLogReceived(params object[] args) { Forward(Level.Info, args); }
        public void OnLogText(params object[] args) { Forward(Level.Info, args); }
        public void OnLogWrite(params object[] args) { Forward(Level.Info, args); }
        public void onMakeMainWindowDisable(params object[] args) { Forward(Level.Info, args); }
        public void OnMessage(params object[] args) { Forward(Level.Info, args); }
        public void OnMsgLogEvent(params object[] args) { Forward(Level.Info, args); }
        public void OnNewMessage(params object[] args) { Forward(Level.Info, args); }
        public void OnNewsResponseReceived(params object[] args) { Forward(Level.Info, args); }
        public void OnNodeFound(params object[] args) { Forward(Level.Info, args); }
        public void OnNotifyLoginFailure(params object[] args) { Forward(Level.Exception, args); }
        public void OnOptionSelected(params object[] args) { Forward(Level.Info, args); }
        public void OnParseException(params object[] args) { Forward(Level.Exception, args); }
        public void OnProcessFailure(params object[] args) { Forward(Level.Exception, args); }
        public void OnRaiseHelpersEvents(params object[] args) { Forward(Level.Info, args); }
        public void OnReportMessage(params object[] args) { Forward(Level.Info, args); }
        public void OnSendErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void OnShowGeneralException(params object[] args) { Forward(Level.Exception, args); }
        public void OnStudyException(params object[] args) { Forward(Level.Exception, args); }
        public void OnTrace(params object[] args) { Forward(Level.Debug, args); }
        public void OnTraceEvent(params object[] args) { Forward(Level.Debug, args); }
        public void OnTradeException(params object[] args) { Forward(Level.Exception, args); }
        public void OnUserLogEvent(params object[] args) { Forward(Level.Info, args); }
        public void OnViewChange(params object[] args) { Forward(Level.Info, args); }
        public void OnWarning(params object[] args) { Forward(Level.Warning, args); }
        public void OnWriteToErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void OnWriteToFile(params object[] args) { Forward(Level.Info, args); }
        public void OpenChart(params object[] args) { Forward(Level.Info, args); }
        public void OpenMarketDepthWindow(params object[] args) { Forward(Level.Info, args); }
        public void OutputDebugStringEvent(params object[] args) { Forward(Level.Debug, args); }
        public void PelraLixLogError(params object[] args) { Forward(Level.Exception, args); }
        public void PopulateException(params object[] args) { Forward(Level.Exception, args); }
        public void PrintDebugLog(params object[] args) { Forward(Level.Debug, args); }
        public void PrintWarning(params object[] args) { Forward(Level.Warning, args); }
        public void ProcessShortcutKey(params object[] args) { Forward(Level.Info, args); }
        public void Publish(params object[] args) { Forward(Level.Info, args); }
        public void PublishDebugLog(params object[] args) { Forward(Level.Debug, args); }
        public void PublishError(params object[] args) { Forward(Level.Exception, args); }
        public void PublishErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void PublishErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void PublishErrorMsg(params object[] args) { Forward(Level.Exception, args); }
        public void PublishException(params object[] args) { Forward(Level.Exception, args); }
        public void PublishExceptionformat(params object[] args) { Forward(Level.Exception, args); }
        public void publishGeneralEvents(params object[] args) { Forward(Level.Info, args); }
        public void publishInfoEvents(params object[] args) { Forward(Level.Info, args); }
        public void PublishInformationLog(params object[] args) { Forward(Level.Info, args); }
        public void PublishLog(params object[] args) { Forward(Level.Info, args); }
        public void PublishLogAnException(params object[] args) { Forward(Level.Exception, args); }
        public void PublishLogInfo(params object[] args) { Forward(Level.Info, args); }
        public void PublishLogMessage(params object[] args) { Forward(Level.Info, args); }
        public void PublishMessageLog(params object[] args) { Forward(Level.Info, args); }
        public void PublishTTLog(params object[] args) { Forward(Level.Info, args); }
        public void PushUpdate(params object[] args) { Forward(Level.Info, args); }
        public void Queue(params object[] args) { Forward(Level.Info, args); }
        public void Raise(params object[] args) { Forward(Level.Info, args); }
        public void Raise_Debug_Information_Event(params object[] args) { Forward(Level.Debug, args); }
        public void Raise_Log_Entry(params object[] args) { Forward(Level.Info, args); }
        public void Raise_LogGenerated(params object[] args) { Forward(Level.Info, args); }
        public void Raise_LogHasEvents(params object[] args) { Forward(Level.Info, args); }
        public void Raise_LogSendMsgs(params object[] args) { Forward(Level.Info, args); }
        public void RaiseAddToChartBook(params object[] args) { Forward(Level.Info, args); }
        public void RaiseAddToPriceAlert(params object[] args) { Forward(Level.Info, args); }
        public void RaiseApplicationError(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseByPass(params object[] args) { Forward(Level.Info, args); }
        public void RaiseCacheScrip(params object[] args) { Forward(Level.Info, args); }
        public void RaiseCapturedLogReportedEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseClearReportFilterEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseCloseWindowHandler(params object[] args) { Forward(Level.Info, args); }
        public void RaiseContractSubscribed(params object[] args) { Forward(Level.Info, args); }
        public void RaiseDataLog(params object[] args) { Forward(Level.Info, args); }
        public void RaisedErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseDisplayDiagnosticMessageEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseError(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseErrorEvents(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void raiseErrorLogEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseErrorOccurred(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseException(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionDetails(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionEventHandler(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionEvents(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionHandler(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionHandlerEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionLog(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseExceptionOccurred(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseFillTreeInWindowEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseGeneralCodeExceptionsEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseGeneralEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseInfoLog(params object[] args) { Forward(Level.Info, args); }
        public void RaiseInformation(params object[] args) { Forward(Level.Info, args); }
        public void RaiseInformationalEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseInformationEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLog(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogEventHandler(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogException(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseLogger(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLoggerEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogMessage(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogoutEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogReceived(params object[] args) { Forward(Level.Info, args); }
        public void RaiseLogWriteText(params object[] args) { Forward(Level.Info, args); }
        public void RaiseMessage(params object[] args) { Forward(Level.Info, args); }
        public void RaiseMessageBoxEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseMessageEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseMessageEventWarning(params object[] args) { Forward(Level.Warning, args); }
        public void RaiseMessageLog(params object[] args) { Forward(Level.Info, args); }
        public void RaiseMessageToLog(params object[] args) { Forward(Level.Info, args); }
        public void RaiseModuleVisibility(params object[] args) { Forward(Level.Info, args); }
        public void RaiseOnRawDataCriteriaClickEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseOnRawDataCriteriaDoubleClickEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseOnShowMessage(params object[] args) { Forward(Level.Info, args); }
        public void RaiseOnTimeErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseOrWriteToFile(params object[] args) { Forward(Level.Info, args); }
        public void RaisePageLogEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaisePlaceOrder(params object[] args) { Forward(Level.Info, args); }
        public void RaiseSendAlert(params object[] args) { Forward(Level.Info, args); }
        public void RaiseShowLTP(params object[] args) { Forward(Level.Info, args); }
        public void RaiseShowMessageBox(params object[] args) { Forward(Level.Info, args); }
        public void RaiseSpecialRequestSent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseStatusLoggedEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseStatusMessage(params object[] args) { Forward(Level.Info, args); }
        public void RaiseStudyError(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseStudyMessage(params object[] args) { Forward(Level.Info, args); }
        public void RaiseTickQueryUATActionEvents(params object[] args) { Forward(Level.Info, args); }
        public void RaiseToggleOpenAlertPanelEvent(params object[] args) { Forward(Level.Info, args); }
        public void RaiseTraceLog(params object[] args) { Forward(Level.Debug, args); }
        public void RaiseTTApplicationError(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseTTBizException(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseUserGeneratedExceptions(params object[] args) { Forward(Level.Exception, args); }
        public void RaiseWarning(params object[] args) { Forward(Level.Warning, args); }
        public void RaisReportException(params object[] args) { Forward(Level.Exception, args); }
        public void RecordOldException(params object[] args) { Forward(Level.Exception, args); }
        public void ReportError(params object[] args) { Forward(Level.Exception, args); }
        public void ReportErrorStatus(params object[] args) { Forward(Level.Exception, args); }
        public void ReportException(params object[] args) { Forward(Level.Exception, args); }
        public void ReportPacketEvents(params object[] args) { Forward(Level.Info, args); }
        public void ReportPError(params object[] args) { Forward(Level.Exception, args); }
        public void RiseError(params object[] args) { Forward(Level.Exception, args); }
        public void RiseExceptionOccuredEvent(params object[] args) { Forward(Level.Exception, args); }
        public void RiseOnLogErrorSilently(params object[] args) { Forward(Level.Exception, args); }
        public void RisePostNewErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void SafeInvoke(params object[] args) { Forward(Level.Info, args); }
        public void saveLog(params object[] args) { Forward(Level.Info, args); }
        public void SaveLog(params object[] args) { Forward(Level.Info, args); }
        public void SaveLogAndShowException(params object[] args) { Forward(Level.Exception, args); }
        public void SendError(params object[] args) { Forward(Level.Exception, args); }
        public void SendErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void SendErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void SendErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void SendEventIntimationMsg(params object[] args) { Forward(Level.Info, args); }
        public void SendException(params object[] args) { Forward(Level.Exception, args); }
        public void SendExceptionInfo(params object[] args) { Forward(Level.Exception, args); }
        public void SendExceptionMessage(params object[] args) { Forward(Level.Exception, args); }
        public void SendGeneralNotificationWithNotifierType(params object[] args) { Forward(Level.Info, args); }
        public void SendLog(params object[] args) { Forward(Level.Info, args); }
        public void LogString(params object[] args) { Forward(Level.Info, args); }
        public void SendLogMesg(params object[] args) { Forward(Level.Info, args); }
        public void SendLogMessage(params object[] args) { Forward(Level.Info, args); }
        public void SendLogs(params object[] args) { Forward(Level.Info, args); }
        public void SendToLog(params object[] args) { Forward(Level.Info, args); }
        public void SendTrace(params object[] args) { Forward(Level.Debug, args); }
        public void SetBusy(params object[] args) { Forward(Level.Info, args); }
        public void SetStaticDefaultsNStatusBar(params object[] args) { Forward(Level.Info, args); }
        public void SetTileBarColor(params object[] args) { Forward(Level.Info, args); }
        public void ShowAlertMessage(params object[] args) { Forward(Level.Info, args); }
        public void ShowError(params object[] args) { Forward(Level.Exception, args); }
        public void ShowException(params object[] args) { Forward(Level.Exception, args); }
        public void ShowExceptionBox(params object[] args) { Forward(Level.Exception, args); }
        public void ShowLog(params object[] args) { Forward(Level.Info, args); }
        public void ShowMessageBox(params object[] args) { Forward(Level.Info, args); }
        public void ShowMessageBoxError(params object[] args) { Forward(Level.Exception, args); }
        public void ShowPopUpMessage(params object[] args) { Forward(Level.Info, args); }
        public void ShowStatusMessage(params object[] args) { Forward(Level.Info, args); }
        public void ShowTraceInformation(params object[] args) { Forward(Level.Debug, args); }
        public void SubscribeOrUnSubscribe(params object[] args) { Forward(Level.Info, args); }
        public void ThrowException(params object[] args) { Forward(Level.Exception, args); }
        public void Trace(params object[] args) { Forward(Level.Debug, args); }
        public void TraceError(params object[] args) { Forward(Level.Exception, args); }
        public void TraceErrorDirectly(params object[] args) { Forward(Level.Exception, args); }
        public void TraceException(params object[] args) { Forward(Level.Exception, args); }
        public void TraceMessagingCallback(params object[] args) { Forward(Level.Debug, args); }
        public void TradeConfirmLog(params object[] args) { Forward(Level.Info, args); }
        public void Trigger(params object[] args) { Forward(Level.Info, args); }
        public void TriggerExceptionOccurred(params object[] args) { Forward(Level.Exception, args); }
        public void TripErrorEvent(params object[] args) { Forward(Level.Exception, args); }
        public void TTErrorMessages(params object[] args) { Forward(Level.Exception, args); }
        public void TTLogMessages(params object[] args) { Forward(Level.Info, args); }
        public void UnhandledLog(params object[] args) { Forward(Level.Info, args); }
        public void UpdateError(params object[] args) { Forward(Level.Exception, args); }
        public void UpdateErrorMessage(params object[] args) { Forward(Level.Exception, args); }
        public void UpdateLog(params object[] args) { Forward(Level.Info, args); }
        public void UpdateLogConsole(params object[] args) { Forward(Level.Info, args); }
        public void UpdateLogInformation(params object[] args) { Forward(Level.Info, args); }
        public void UpdateMessageBox(params object[] args) { Forward(Level.Info, args); }
        public void UpdatePanelLog(params object[] args) { Forward(Level.Info, args); }
        public void UserLog(params object[] args) { Forward(Level.Info, args); }
        public void VerifyLockDetailsFile(params object[] args) { Forward(Level.Info, args); }
        public void Warning(params object[] args) { Forward(Level.Warning, args); }
        public void Write(params object[] args) { Forward(Level.Info, args); }
        public static void Write(GeneralEvents events, params object[] args) { events.Forward(Level.Info, args); }
        public void WRITE_APPLICATION_TICK_LOG(params object[] args) { Forward(Level.Info, args); }
        public void WriteError(params object[] args) { Forward(Level.Exception, args); }
        public void WriteErrorLog(params object[] args) { Forward(Level.Exception, args); }
        public void WriteEvent(params object[] args) { Forward(Level.Info, args); }
        public void WriteExceptionLog(params object[] args) { Forward(Level.Exception, args); }
        public void WriteExpErrEntry(params object[] args) { Forward(Level.Info, args); }
        public void WriteIntoLog(params object[] args) { Forward(Level.Info, args); }
        public void WriteLog(params object[] args) { Forward(Level.Info, args); }
        public void WriteLogEntry(params object[] args) { Forward(Level.Info, args); }
        public void WriteLogFileOnError(params object[] args) { Forward(Level.Exception, args); }
        public void WriteToBlotter(params object[] args) { Forward(Level.Info, args); }
        public void WriteToEventLog(params object[] args) { Forward(Level.Info, args); }
        public void WriteToLog(params object[] args) { Forward(Level.Info, args); }
        public void writeToLog(params object[] args) { Forward(Level.Info, args); }
        public void WriteToLogFile(params object[] args) { Forward(Level.Info, args); }
        public void WriteTrace(params object[] args) { Forward(Level.Debug, args); }
        public void WriteTraceWarning(params object[] args) { Forward(Level.Warning, args); }
        public static void _OnErrorOcuured(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void AddActedStrategyCallAddRemoved(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void AddInvokeGraph(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void AddOrderExecuted(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void AddSubscribedStrategyCall(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void AddToMesageLogHandler(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void CallOnLogCalculationCritical(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void Debugg(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void DebugPrint(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void eHandler(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void EncryptTraceyLogInfo(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void EventProblemLog(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void ExceptionFilter(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void ExceptionOccured(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void ExecUpdateEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void FireLog(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void GeneralActionEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void generalEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void GenerateEvents(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void GetCurrentMethod(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void GetIndication(params object[] args) { Reference.Forward(Level.Info, args); }
        /// <summary>The text an exception is logged with: its message and stack trace.</summary>
        public static string GetMessageFromException(Exception exp) { return exp == null ? string.Empty : exp.ToString(); }
        public static void LogEvent(GeneralEvents reference, object sender, string message) { reference.RaiseOnLogger(sender, message, Level.Info); }
        public static void PublishException(GeneralEvents reference, object sender, string message) { reference.RaiseOnLogger(sender, message, Level.Exception); }
        /// <summary>The name of the method that calls it (its only caller logs it with the error it caught).</summary>
        public static string GetMethodName() { return new System.Diagnostics.StackFrame(1).GetMethod().Name; }
        public static void InvokeEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void InvokeGeneralEventLog(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void InvokeRaiseWindowExceptions(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void InvokeSaveDisclaimerOTA(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void LogErr(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void LogToFileXT(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void MsgGenFunc(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void Notifier(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void NotifyException(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void NotifyOpenChildWindow(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OccuredException(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void OCloseTabsRaiseEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnDebug(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void OnErrorOccurring(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void OnExceptionWriteToLog(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void OnExchangeData(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnGeneralEvents(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnGeneralException(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void OnGeneralLogAdded(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnInstrumentChange(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnInvokeStubExecutionEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnReferenced(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnScripTypeChange(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnSendApplicationEventsLog(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void OnTraceLog(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void OnTrade360Request(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void PublishEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void PublishExceptionDetails(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void RadMessageBox(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseAddScripEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseChartCommandEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseDeltaDownloadCompletedEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseErrorLogEvent(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void RaiseEventLog(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseExceptionOccuredEvent(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void RaiseInfoLogEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseNtfn(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseOnGeneralMessage(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RaiseSendExceptionMessage(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void RaiseWindowCloseEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void ReferenceNothing(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RefreshGraph(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void RegisterExceptionDetails(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void RemoveControlHandler(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void ReportProblem(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void ReportUAT(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SaveChartBooks_Click(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SendEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SendExceptionLog(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void SendLogEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SendMsgEvent(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SendStatusMessage(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void SendTradeSession(params object[] args) { Reference.Forward(Level.Info, args); }
        public static void TriggerGeneralError(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void TT_ExceptionIt(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void UpdateDebugMsg(params object[] args) { Reference.Forward(Level.Debug, args); }
        public static void WriteErrorEvent(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void WriteExceptionTrace(params object[] args) { Reference.Forward(Level.Exception, args); }
        public static void WritteExceptionLog(params object[] args) { Reference.Forward(Level.Exception, args); }
    }
}
