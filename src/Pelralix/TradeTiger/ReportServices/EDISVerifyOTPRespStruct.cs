namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The risk-management server's answer to an EDIS request (transaction id, T-PIN, OTP check, DP
    /// quantity check), decoded by BSConverter from the reply. VerifyOTPResponse holds the
    /// '|'-separated answer text.
    /// </summary>
    public class EDISVerifyOTPRespStruct
    {
        public string VerifyOTPResponse { get; set; }
    }
}
