using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.PridaNia.Global.DFT
{
    public partial class WebServiceRequest
    {
        /// <summary>
        /// The app side's secured request data (MainWindow.GetNpsSurveyInfo): the request text encrypted with aes
        /// (DftAES), as the DFT requests' skReq is made (SaveScripListWindow, DFTSessionValidatorRequest).
        /// </summary>
        public static string GetAppSecureData(DataProcessor aes, string data)
        {
            return aes.Encrypt(data);
        }

        /// <summary>
        /// The client side's readable reply data (MainWindow.GetNpsSurveyInfo): the reply's skRes decrypted with aes
        /// (DftAES), as the DFT replies are read (SaveScripListWindow).
        /// </summary>
        public static string GetClientSecureData(DataProcessor aes, string data)
        {
            return aes.Decrypt(data);
        }

        /// <summary>
        /// Sends data to uri through Send and hands back the reply: the text itself when T is string, else the reply parsed
        /// by JsonParser (null reply: as JsonParser.ConverToObject makes it).
        /// </summary>
        public static T GetResponse<T>(string uri, HttpMethod httpMethod, string contentType, string data)
        {
            string response = new WebServiceRequest().Send(uri, httpMethod, contentType, data);
            if (typeof(T) == typeof(string))
            {
                return (T)(object)response;
            }
            return JsonParser.ConverToObject<T>(response);
        }
    }
}
