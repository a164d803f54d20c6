using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.PridaNia.Global.DFT;

namespace TradeTiger {
	internal partial class Log {
		partial void SendToServer(string moduleName, string errorMessage) {
			try {
				if (Constants.SessionValidatorURI.Length == Constants.SessionValidatorURIBaseLength) {
					Constants.SessionValidatorURI = Constants.CentralHttpsaddress + Constants.SessionValidatorURIPath;
				}
				if (sentExceptionCount <= Constants.ExceptionCount) {
					if (!string.IsNullOrEmpty(ReportData.LoginId)) {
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
						byte[] bytecomm = EncDecUtilityHelper.GenerateWebRqstHeader(ATFJCOMMANDIDS.LOG_EXCEPTION);
						EncDecUtilityHelper.CreateRequestHeaderForAuth(bytecomm);
						string transCode = Convert.ToBase64String(bytecomm);
						string baseUrl = Constants.ExceptionLogServer;
						string reqData = string.Empty;
						TTWebRequest ttWebRequest = new TTWebRequest();
						byte[] array = BSConverter.ConvertToByte(exceptionLog, true, true);
						reqData = Convert.ToBase64String(array);
						ttWebRequest.AppRequest = new AppRequest {
							transCode = transCode,
							apiKey = "",
							reqData = reqData
						};
						string jsonRequest = JsonParser.ConvertToString(ttWebRequest);
						WebServiceRequest httpclientHelper = new WebServiceRequest();
						string jsonResponse = Constants.HttpAPIs.SendWebRequest(Constants.DAL.GetHttpClient(), baseUrl, HttpMethod.POST, StringTable.Get(15354), jsonRequest);
						if (string.IsNullOrEmpty(jsonResponse)) {
							return;
						}
						TTWebResponse response = JsonParser.ConverToObject<TTWebResponse>(jsonResponse);
						int index = 0;
						ExceptionLogResult[] results = BSConverter.ConvertToStruct<ExceptionLogResult[]>(response.ResData, ref index, (Type)null, false, 4, 2, true, true);
						sentExceptionCount++;
					}
				}
			}
			catch (Exception ex) {
				Info(string.Concat(StringTable.Get(105679), ex));
			}
		}
	}
}
