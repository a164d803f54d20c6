/*
 * Forwards audit codes to SendTrigger and records the outcome through
 * GeneralEvents.SendExceptionLog. AuditLogging sends only when AKeyFound returns false for the
 * codes; otherwise it logs that sending was not possible. Any exception from the check, the send
 * or the logging is caught and logged under Constants.AuditLog, so it never reaches the caller.
 */
using System;
using Microsoft.Win32;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Management;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    internal partial class AuditTrigger
    {
        public static string AuditCode;
        public static DateTime AuditTime;

        internal static void AuditLogging(string AuditCodes)
        {
            try
            {
                if (AKeyFound(AuditCodes) == false)
                {
                    SendTrigger(AuditCodes);
                    // This is logged only after SendTrigger returns, so a throwing send produces
                    // the exception entry instead.
                    GeneralEvents.SendExceptionLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "AUDIT", "SENDING AUDIT LOGS TO THE AUDIT SERVER");
                }
                else
                {
                    GeneralEvents.SendExceptionLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "AUDIT", "UNABLE TO SEND AUDIT LOGS");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Constants.AuditLog, ex);

            }

        }

        public static string SKAuTh { get; private set; }
    }
}
