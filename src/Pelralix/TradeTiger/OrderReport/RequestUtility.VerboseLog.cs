using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of RequestUtility that the client's trading exchanges read.
    /// </summary>
    public partial class RequestUtility
    {
        /// <summary>
        /// Only stores the data, exchange and file name on the shared logger object. Whatever
        /// writing happens is left to that object.
        /// </summary>
        public void WriteVLData(string[] data, string xchange, string fileName)
        {
            try
            {
                oWriteVoiceLoggerData.Data = data;
                oWriteVoiceLoggerData.XChange = xchange;
                oWriteVoiceLoggerData.FileName = fileName;
            }
            catch (Exception ex)
            {
                OnError("Error while WriteVLData RequestUtility.WriteVLData: " + ex.Message + " " + ex.StackTrace);
            }
        }
        public static RequestUtility OBJRequestMastyerHolder
        {
            get { return OBJ; }
        }
        public ReportQueue oReportQueue;
        public bool isLimitUPdateCom;
        public WriteVoiceLoggerData oWriteVoiceLoggerData;
        /// <summary>
        /// The single instance is built when the type is first touched, and its constructor
        /// registers every report handler, so the handlers exist before any caller can reach them
        /// through OBJRequestMastyerHolder.
        /// </summary>
        private static readonly RequestUtility OBJ = new RequestUtility();
        private void OnError(string e)
        {
            GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, e);
        }
    }
}
