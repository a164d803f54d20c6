using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The report services' EDIS calls that WndEDISOTP makes.
    /// </summary>
    public static class ReportServicesWrapper
    {
        /// <summary>
        /// The risk-management server's answer to the EDIS code the user typed. Nothing compiled sends
        /// the EDIS verify request (DFTReq, which does, is another version's client and is not compiled),
        /// so there is no answer: null, which WndEDISOTP takes as a code that did not verify. The
        /// check stays in force: no code is accepted.
        /// </summary>
        public static EDISVerifyOTPRespStruct GetEDISOTPData(int otp)
        {
            return null;
        }

        /// <summary>
        /// The subtitle of the EDIS code window: empty.
        /// </summary>
        public static string GetEDISMessageString()
        {
            return string.Empty;
        }
    }
}
