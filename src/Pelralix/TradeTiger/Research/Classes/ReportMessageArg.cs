namespace Pelralix.TradeTiger.Research.Classes
{
    /// <summary>
    /// A message reported through GeneralEvents: its code, text, kind and the stack it came from.
    /// </summary>
    public class ReportMessageArg
    {
        public ReportMessageArg(string code, string message, string messageType, string stackTrace)
        {
            Code = code;
            Message = message;
            MessageType = messageType;
            StackTrace = stackTrace;
        }

        public string Code { get; private set; }
        public string Message { get; private set; }
        public string MessageType { get; private set; }
        public string StackTrace { get; private set; }
    }
}
