/*
 * Plain data holders: one carries client, session and module details with an error message, the
 * other a status code and message.
 */
namespace Pelralix.TradeTiger.Global
{
    public class ExceptionLog
    {
        public string custId;
        public string loginId;
        public string macAddress;
        public string ipAddress;
        public string osVersion;
        public string ttVersion;
        public string channelCode;
        public string moduleName;
        public string errorMsg;
    }
    public class ExceptionLogResult
    {
        public int DFTStatusCode;
        public string DFTStatusMessage;
    }
}
