/*
 * Requests a DDPI authorization link for a login and customer from a web endpoint. GetDDPILink
 * builds a form body around a token from GetPostToken, posts it to the given url and reads the
 * reply. It maps the reply through DDPIResponce to a tuple of success flag, url and error message.
 * An exception, a null parse result or a non-success reply ends in a failure tuple carrying
 * MessageInfo.DDPIErrorMsg, while blank ids return null instead.
 */
using Newtonsoft.Json;


using Pelralix.TradeTiger.Global.DFT;

using System;
using System.Text;

using System.IO;
using System.Net;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Class to handle the process of DDPI Authorization Web Link &amp; related methods
    /// </summary>
    public static class DDPIProcess
    {
        #region DDPI

        /// <summary>
        /// Get the DDPI Link
        /// <para>True , URL - Success</para>
        /// <para>False , Error Message - Failed</para>
        /// </summary>
        public static Tuple<bool, string, string> GetDDPILink(string loginId, string custId,
            string url)
        {
            try
            {
                // Callers get null here, not a failure tuple, and must check for it.
                if (string.IsNullOrWhiteSpace(loginId) || string.IsNullOrWhiteSpace(custId))
                {
                    return null;
                }

                var StrBld = new StringBuilder();

                StrBld.Append("ProductType=");
                StrBld.Append(GetPostToken(loginId, custId) + "&" + "_");

                var req = ((HttpWebRequest)WebRequest.Create(url));
                req.Method = "POST";
                var postData = StrBld.ToString();

                byte[] bytes = Encoding.UTF8.GetBytes(StrBld.ToString());
                // ContentLength is the UTF-8 byte count, not the character count, so it matches
                // the bytes written below even when there are multi-byte characters.
                req.ContentLength = bytes.Length;
                req.ContentType = "application/x-www-form-urlencoded";
                // The body has to be fully written and the request stream closed before
                // GetResponse is called.
                using (var reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bytes, 0, bytes.Length);
                }
                string result;
                using (var response = req.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.Default))
                {
                    result = reader.ReadToEnd();
                }
                
                var token = "\"";
                var replace = "";

                if(!result.Contains(replace))
                {
                    token = "'";
                    replace = "";
                }

                var responceObj = JsonParser.ConverToObject<DDPIResponce>(result.Replace(replace, token));
                if (responceObj != null)
                {
                    // Success needs a non-blank success field whose upper-cased value equals
                    // Constants.DDPISuccess. Any other reply returns the standard message with the
                    // reply's error text appended.
                    if (!string.IsNullOrWhiteSpace(responceObj.success) && Constants.DDPISuccess == responceObj.success.ToUpper())
                    {
                        return Tuple.Create(true, responceObj.url.Replace(token, replace), string.Empty);
                    }

                    return Tuple.Create(false, string.Empty, MessageInfo.DDPIErrorMsg + responceObj.error);
                }
            }

            catch (Exception ex)
            {
                // Closing the WebException's response releases its connection; execution then
                // falls through to the generic failure tuple.
                Logger.Logger.LogError(GeneralEvents.Reference, "GetDDPILink", ex);
                (ex as WebException)?.Response?.Close();
            }

            return Tuple.Create(false, string.Empty, MessageInfo.DDPIErrorMsg);
        }

        private static string GetPostToken(string userId, string clientCode)
        {
            try
            {
                var bldr = new StringBuilder();

                // Labels and values are joined with no separators, for example
                // UserIdL1ClientCodeC9ProductId…TimeStamp followed by the tick count of
                // Constants.ExchangeTime.
                bldr.Append("UserId").Append(userId).Append("ClientCode").Append(clientCode)
                    .Append("ProductId").Append(Constants.ProductId).Append("TimeStamp");

                var timeStamp = Constants.ExchangeTime.Ticks;
                bldr.Append(timeStamp.ToString());

                return bldr.ToString();
            }

            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Creating PosToken", ex);
            }

            return string.Empty;
        }

        #endregion DDPI
    }
}
