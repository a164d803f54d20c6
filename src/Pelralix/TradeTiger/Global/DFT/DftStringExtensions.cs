using Pelralix.PridaNia.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// String helpers of the DFT requests (MainWindow.GetNpsSurveyInfo's request id).
    /// </summary>
    public static class DftStringExtensions
    {
        /// <summary>
        /// The text encrypted with the DFT requests' AES helper (WebServiceRequest.DftAES), as SaveScripListWindow
        /// encrypts its request.
        /// </summary>
        public static string Encrypt(this string text)
        {
            return WebServiceRequest.DftAES.Encrypt(text);
        }
    }
}
