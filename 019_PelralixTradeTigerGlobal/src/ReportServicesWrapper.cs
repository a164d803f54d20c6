using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The report services' EDIS calls that 036 WndEDISOTP makes (written from that caller).
    /// </summary>
    public static class ReportServicesWrapper
    {
        /// <summary>
        /// The risk-management server's answer to the EDIS code the user typed. No built file sends
        /// the EDIS verify request (042 DFTReq, which does, stays out as another version's client),
        /// so there is no answer: null, which WndEDISOTP takes as a code that did not verify. The
        /// check stays in force: no code is accepted.
        /// </summary>
        public static EDISVerifyOTPRespStruct GetEDISOTPData(int otp)
        {
            return null;
        }

        /// <summary>
        /// The subtitle of the EDIS code window. No file gives its text; chosen: empty.
        /// </summary>
        public static string GetEDISMessageString()
        {
            return string.Empty;
        }
    }
}
