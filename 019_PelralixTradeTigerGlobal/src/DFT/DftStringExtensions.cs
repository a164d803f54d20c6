using Pelralix.PridaNia.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// String helpers of the DFT requests (069 MainWindow.21 GetNpsSurveyInfo's request id).
    /// </summary>
    public static class DftStringExtensions
    {
        /// <summary>
        /// The text encrypted with the DFT requests' AES helper (WebServiceRequest.DftAES), as 026 SaveScripListWindow
        /// encrypts its request.
        /// </summary>
        public static string Encrypt(this string text)
        {
            return WebServiceRequest.DftAES.Encrypt(text);
        }
    }
}
