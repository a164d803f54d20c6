using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Utilities
{
    internal partial class AppLogger
    {
        partial void SendExceptionLog(string moduleName, string errorMessage)
        {
            try
            {
                // When the URI is still only its base length, the session part has not been
                // appended yet, so it is refreshed before posting.
                if (Constants.SessionValidatorURI.Length ==
                    Constants.SessionValidatorURIBaseLength)
                {
                    Constants.SessionValidatorURI = Constants.CentralHttpsaddress + Constants.SessionValidatorURIPath;
                }

                // <= lets one more report through than ExceptionCount: with a limit of 5, counts 0
                // through 5 give 6 uploads.
                if (exceptionCount <= Constants.ExceptionCount)
                {
                    // Nothing is sent before login, since the report is keyed by the customer's
                    // LoginId.
                    if (!string.IsNullOrEmpty(ReportData.LoginId))
                    {
                        exceptionLog = new ExceptionLog();
                        exceptionLog.custId = ReportData.LoginId;
                        exceptionLog.loginId = ReportData.UserLoginId;
                        exceptionLog.macAddress = Utility.MacAddress();
                        exceptionLog.ipAddress = Utility.ClientIP();
                        exceptionLog.osVersion = Environment.OSVersion.ToString();
                        exceptionLog.ttVersion = Constants.ApplicationVersion.ToString();
                        exceptionLog.channelCode = Constants.ExceptionChannelCode;
                        exceptionLog.moduleName = moduleName;
                        exceptionLog.errorMsg = errorMessage;
                        byte[] array = Encoding.ASCII.GetBytes("EXCEPTION_TRANS_CODE");
                        // The trans code is the reverse of the ASCII text above, built at run
                        // time.
                        Array.Reverse(array);
                        string channelCode = Encoding.ASCII.GetString(array);
                        string serverUrl = Constants.ExceptionLogServer;
                        string jsonMessage = string.Empty;
                        TTWebRequest tTWebRequest = new TTWebRequest();
                        jsonMessage = Encoding.ASCII.GetString(BSConverter.ConvertToByte(exceptionLog, true, true, true));
                        AppRequest appRequest = new AppRequest();
                        appRequest.transCode = channelCode;
                        appRequest.apiKey = "";
                        appRequest.reqData = jsonMessage;
                        tTWebRequest.AppRequest = appRequest;
                        string postData = JsonParser.ConvertToString(tTWebRequest);
                        string response = Constants.HttpAPIs.SendWebRequest(Constants.DAL.GetHttpClient(), serverUrl,
                            HttpMethod.POST, "application/json", postData);
                        // An empty reply ends here without counting, so failed posts do not use up
                        // the limit.
                        if (string.IsNullOrEmpty(response))
                        {
                            return;
                        }

                        TTWebResponse tTWebResponse =
                            JsonParser.ConverToObject<TTWebResponse>(response);
                        byte[] bytes = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(tTWebResponse.ResData));
                        int startIndex = 0;
                        ExceptionLogResult[] results =
                            BSConverter.ConvertToStruct<ExceptionLogResult[]>(tTWebResponse.ResData, ref startIndex,
                                null, false, 4, 2, true, true);

                        // Counted only after the reply parses into ExceptionLogResult; a parse
                        // failure goes to the catch and is not counted.
                        exceptionCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                Info(string.Concat("Exception log upload failed: ", ex == null ? null : ex.ToString()));
            }
        }
    }
}
