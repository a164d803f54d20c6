using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global
{
    public static class APIProcess
    {
        public static Tuple<bool, string,string> GetAnnualUploadDocument(string url)
        {
            try
            {
                // Device id is the product id, today's date as dd-MM-yyyy, station id, user id and
                // the exchange time as a whole number, joined with no separators.
                string strDeviceId = Constants.ProductId + DateTime.Now.Date.ToString("dd-MM-yyyy") + Constants.StationId + Constants.UserId + Convert.ToInt64(Constants.ExchangeTime);
                // Spaces inside any part are removed, so the id carries none.
                strDeviceId = strDeviceId.Replace(" ", "");

                StringBuilder queryString = new StringBuilder();
                queryString.Append("action=DownloadFiles&deviceId=" + strDeviceId);
                HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(url);
                webreq.Method = "POST";

                string Postdata = queryString.ToString();
                byte[] postData = Encoding.ASCII.GetBytes(queryString.ToString());
                webreq.ContentLength = postData.Length;
                webreq.ContentType = "application/x-www-form-urlencoded";
                using (Stream requestStream = webreq.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }

                string returResult = new StreamReader(webreq.GetResponse().GetResponseStream()).ReadToEnd();

                string strstart = "[";
                string strend = "]";

                // A response with "]" is read from its first "["; otherwise from the literal
                // success-and-url prefix. If that start marker is absent, Substring throws and the
                // catch returns (false, empty, empty).
                if (!returResult.Contains(strend))
                {
                    strstart = "{\"success\":\"Y\",\"url\":";
                    strend = "}";
                }

                var result = JsonParser.ConverToObject<APINormalResponse>(returResult.Substring(returResult.IndexOf(strstart), returResult.Length - returResult.IndexOf(strstart)));
                if (result != null)
                {
                    if (!string.IsNullOrEmpty(result.success) &&(result.success.ToUpper() == "Y"))
                    {
                        // The url is also cut from the same start marker. The tuple is (ok, link,
                        // error message).
                        return Tuple.Create(true, result.url.Substring(result.url.IndexOf(strstart), result.url.Length - result.url.IndexOf(strstart)), string.Empty);
                    }
                    else
                        return Tuple.Create(false, string.Empty, result.error);
                }
            }
            catch (Exception ex)
            {
                TTTrace.Write(GeneralEvents.Reference, "PelralixTradeTiger-APIProcess-GetAnnualUploadDocument", ex.ToString());
                (ex as WebException)?.Response?.Close();
            }
            // Reached after an exception or a null parse result: failure with no link and no
            // message.
            return Tuple.Create(false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Posts the body and deserializes the JSON reply as T. Any failure is logged and
        /// default(T) is returned, which is null for reference types.
        /// </summary>
        public static T GetPostDataResponce<T>(string url, string postdata, string contentType = null, Dictionary<string, string> dicHeader = null)
        {
            try
            {
                HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(url);
                webreq.Method = "POST";
                // Headers must be added before the request stream is opened; later changes throw.
                if (dicHeader != null)
                {
                    if (dicHeader.Count > 0)
                    {
                        foreach (string key in dicHeader.Keys)
                        {
                            webreq.Headers.Add(key, dicHeader[key]);
                        }
                    }
                }
                webreq.ContentType = string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType;
                // ASCII encoding turns non-ASCII characters into '?'. ContentLength must be set
                // before GetRequestStream.
                byte[] postData = Encoding.ASCII.GetBytes(postdata);
                webreq.ContentLength = postData.Length;
                using (Stream requestStream = webreq.GetRequestStream())
                {
                    requestStream.Write(postData, 0, postData.Length);
                }
                string strReadData = new StreamReader(webreq.GetResponse().GetResponseStream()).ReadToEnd();
                Object obj = JsonConvert.DeserializeObject<T>(strReadData);
                return (T)obj;
            }
            catch (Exception ex)
            {
                TTTrace.Write(GeneralEvents.Reference, "PelralixTradeTiger-APIProcess-GetPostDataResponce", ex.ToString());
                (ex as WebException)?.Response?.Close();
            }
            return default(T);
        }

        public static Tuple<bool, string, string> GetPostLink(APIAction aPIProcessType, string url)
        {
            try
            {
                StringBuilder queryString = new StringBuilder();
                // Only ITR_Summary sends a request; every other action returns the configured API
                // error message.
                if (aPIProcessType == APIAction.ITR_Summary)
                {
                    // Here the device id is just the product id plus the exchange time as a whole
                    // number.
                    queryString.Append("appId=" + Constants.ProductId + "&action="+ aPIProcessType.ToString() +"&deviceId=" + Constants.ProductId + Convert.ToInt64(Constants.ExchangeTime));
                    // The whole query is sent as one "postdata" field, with spaces removed.
                    var result = GetPostDataResponce<APINormalResponse>(url, "postdata=" + queryString.ToString().Replace(" ",""));
                    if (result != null)
                    {
                        if (!string.IsNullOrEmpty(result.success) && (result.success.ToUpper() == "Y"))
                        {
                            return Tuple.Create(true, result.url, string.Empty);
                        }
                        else
                            return Tuple.Create(false, string.Empty, result.error);
                    }
                }
                return Tuple.Create(false, string.Empty, MessageInfo.APIErrorMsg);
            }
            catch (Exception ex)
            {
                TTTrace.Write(GeneralEvents.Reference, "PelralixTradeTiger-APIProcess-GetPostLink", ex.ToString());
            }
            return Tuple.Create(false, string.Empty, string.Empty);
        }

    }
    public class APINormalResponse
    {
        public string success;

        public string url;

        public string error;
    }
}
