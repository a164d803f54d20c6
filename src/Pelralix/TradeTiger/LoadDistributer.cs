using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The load distributor the main window's start-up asks for the best proxy before the auto-login: the request goes to the
    /// ISP's live-benchmark page (Constants.UrlhttpStart + ISP + Constants.UrlhttpLBEnd) for the user's LD log-in ID.
    /// </summary>
    public static class LoadDistributer
    {
        /// <summary>
        /// The LD log-in ID of the user: the web key ID as the load distributor knows it (also kept in
        /// Constants.LDLoginID by the caller).
        /// </summary>
        public static string LDURLWithGUID(string webKeyId)
        {
            return webKeyId;
        }

        /// <summary>
        /// Asks the load distributor of the ISP named for the best proxies of the user: the answer's Data holds the
        /// proxy list. A failed request gives no answer (null), which the caller treats as the distributor down.
        /// </summary>
        public static Tuple<List<ProxySet>, LoadBalancerResponse> GetBestProxy(string ldLoginId, string ispName)
        {
            List<ProxySet> proxies = null;
            LoadBalancerResponse response = null;
            try
            {
                using (var client = new WebClient())
                {
                    string json = client.DownloadString(Constants.UrlhttpStart + ispName + Constants.UrlhttpLBEnd + "LDLoginID=" + Uri.EscapeDataString(ldLoginId ?? string.Empty));
                    response = JsonConvert.DeserializeObject<LoadBalancerResponse>(json);
                    if (response != null && !string.IsNullOrEmpty(response.Data))
                        proxies = JsonConvert.DeserializeObject<List<ProxySet>>(response.Data);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("GetBestProxy: " + ex.Message);
            }
            return new Tuple<List<ProxySet>, LoadBalancerResponse>(proxies, response);
        }
    }
}
