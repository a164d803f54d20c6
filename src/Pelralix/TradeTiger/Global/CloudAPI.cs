using System.Net;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The download server's web calls.</summary>
    public static class CloudAPI
    {
        /// <summary>Sends the body to the address with the method and content type given and returns the server's answer.</summary>
        public static string CBPI(int attempt, string url, DFT.HttpMethod method, string contentType, string body)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                return client.UploadString(url, method.ToString().ToUpperInvariant(), body);
            }
        }
    }
}
