/*
 * Builds request ids for the EMF holding and collateral reports, remembers the last id sent for
 * each report, and hands matching results to subscribers through static events. GetDFTRequest
 * records an id. The generic Publish delivers a result only when its id equals the recorded one,
 * and it removes that entry first, so each sent request is answered at most once. Empty results
 * and the string overload raise OnNoRecordFound without any id check.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.DFT;
    using System;
    using System.Collections.Generic;

    public static class PublishReports
    {
        /// <summary>
        /// Holds one id per report, the latest one from GetDFTRequest. An entry is removed only
        /// when a matching non-empty result is published.
        /// </summary>
        private static Dictionary<ReportsName, string> requestSentDictionary = new Dictionary<ReportsName, string>();

        public static event Action<EMFHoldingResponseStructure[]> OnEMFHoldingRptCompleted;

        public static event Action<EMFColateralResponseStructure[]> OnEMFColateralRptCompleted;

        public static event Action<Pelralix.TradeTiger.Global.ReportsName> OnNoRecordFound;

        internal static string GetDFTRequest(ReportsName reportName)
        {
            string str;
            int reportID = GetReportID(reportName);
            // The id has the form "reportID|reportName" followed by the current time formatted
            // as "yyMMddHHmmssfff". For EMFHoldingRpt it is "1102|" plus the enum value and that
            // timestamp, so requests made at different times get different ids.
            str = string.Concat(reportID.ToString(), "|", string.Concat(Convert.ToString((int)reportName), DateTime.Now.ToString("yyMMddHHmmssfff")));
            requestSentDictionary[reportName] = str;
            return str;
        }

        private static int GetReportID(ReportsName reportName)
        {
            switch (reportName)
            {
                case ReportsName.EMFHoldingRpt:
                    // 0x44e is 1102 for holdings and 0x44f is 1103 for collateral; any other
                    // report gets 0. GetReportName maps these two ids back and returns None for
                    // any other id.
                    return 0x44e;

                case ReportsName.EMFColateralRpt:
                    return 0x44f;
            }
            return 0;
        }

        internal static ReportsName GetReportName(int reportID)
        {
            switch (reportID)
            {
                case 0x44e:
                    return ReportsName.EMFHoldingRpt;

                case 0x44f:
                    return ReportsName.EMFColateralRpt;
            }
            return ReportsName.None;
        }

        private static bool IsRequestSentOnce(ReportsName reportName)
        {
            if (requestSentDictionary.ContainsKey(reportName))
            {
                return requestSentDictionary.Remove(reportName);
            }
            return false;
        }

        internal static void Publish<T>(ReportsName reportName, string dftRequestID, params T[] resData)
        {
            try
            {
                // An empty or null result is reported as no records even when its id does not
                // match or no request is recorded, and the stored id stays in place.
                if ((resData == null) || (resData.Length == 0))
                {
                    if (OnNoRecordFound != null)
                    {
                        OnNoRecordFound(reportName);
                    }
                }
                else
                {
                    bool flag;
                    if (!requestSentDictionary.ContainsKey(reportName) || !string.Equals(dftRequestID, requestSentDictionary[reportName]))
                    {
                        return;
                    }
                    // Removing the entry before raising the event means a second result with the
                    // same id fails the check above and is dropped.
                    flag = IsRequestSentOnce(reportName);
                    switch (reportName)
                    {
                        case ReportsName.EMFHoldingRpt:
                            if (OnEMFHoldingRptCompleted != null)
                            {
                                // The as cast yields null unless the runtime array really is the
                                // matching structure array, so a handler can receive null.
                                OnEMFHoldingRptCompleted(resData as EMFHoldingResponseStructure[]);
                            }
                            break;

                        case ReportsName.EMFColateralRpt:
                            if (OnEMFColateralRptCompleted != null)
                            {
                                OnEMFColateralRptCompleted(resData as EMFColateralResponseStructure[]);
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("Error while Publish, Exception- ", exception.Message);
            }
        }

        /// <summary>
        /// Expects a bare numeric report id; for example, "1103" raises OnNoRecordFound with
        /// EMFColateralRpt. Text that Convert.ToInt32 cannot parse throws out of this method, which
        /// has no catch. Nothing is parsed when there are no subscribers.
        /// </summary>
        internal static void Publish(string dftRequestID)
        {
            if (OnNoRecordFound != null)
            {
                OnNoRecordFound(GetReportName(Convert.ToInt32(dftRequestID)));
            }
        }
    }
}
