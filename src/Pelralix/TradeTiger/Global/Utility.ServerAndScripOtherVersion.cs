/*
 * Gathers static helpers that map order and product codes, check scrips against in-memory market
 * data and scrip masters, and pick trade and feed servers. On the server path, GetBestServer posts
 * an encrypted request through LDRequestResponse and splits the returned ProxySet list by
 * ServerType into two shared lists. GetServer then hands out entries from those lists one at a
 * time by flagging them in use, and ClearLDTempList empties both lists. GetDFTManipulator reads
 * Constants.IsLDAvailable, which GetBestServer sets, and then rebuilds the central URLs. Most
 * methods catch their own exceptions, log them and return a default such as false, string.Empty or
 * null.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Net.NetworkInformation;
using CyneDor;
using Newtonsoft.Json;
using PrivoLin;
using System.ServiceModel;
using System.ServiceModel.Configuration;


namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        #region [product type]

        /// <summary>
        /// A null or empty sub-code gives the code's ToString() text alone; otherwise the two are
        /// joined with a slash, so a code whose text is "ABC" with sub-code "X" gives "ABC/X".
        /// </summary>
        public static string GetProductCode(ProductCode productCode, string productSubCode)
        {
            if (productSubCode == null || productSubCode == String.Empty)
            {
                return productCode.ToString();
            }
            else
            {
                return productCode.ToString() + @"/" + productSubCode;
            }
        }

        /// <summary>
        /// Only Modify and Cancel map to their own Constants values; every other value, including
        /// unexpected ones, becomes New.
        /// </summary>
        public static Constants.OrderType GetOrderType(OrderType orderType)
        {
            switch (orderType)
            {
                case OrderType.Modify:
                    return Constants.OrderType.Modify;
                case OrderType.Cancel:
                    return Constants.OrderType.Cancel;
                default:
                    return Constants.OrderType.New;
            }
        }

        public static bool IsIndexScrip(string exchange, string scripCode)
        {
            bool ok = false;
            try
            {
                // When no index matches both exchange and scrip code, FirstOrDefault yields a
                // default pair whose Value is null, and the next check turns that into false. Both
                // fields use exact, case-sensitive string equality.
                var index = MarketData.IndexValues.FirstOrDefault(current => current.Value.Exchange == exchange && current.Value.ScripCode == scripCode);

                if (index.Value == null)
                {
                    return false;
                }
                ok = true;
            }
            catch (Exception ex)
            {
                // A logged exception leaves ok false, so a failed lookup reads the same as "not an
                // index".
                GeneralEvents.Reference(null, ex.ToString());
            }
            return ok;
        }

        #endregion
        // Find if valid scripcode for an exchange
        public static bool IsValidScripCode(string exchange, string scripcode)
        {
            // Each supported exchange code selects its own scrip master, and the method reports
            // whether any entry has exactly this scrip code. An unknown exchange falls to default
            // and returns false, as does any exception. Each check copies the master's values to a
            // list and scans all of them, so the cost grows with the master's size.
            bool retVal = false;
            try
            {
                switch (exchange)
                {
                    case "BC":
                        if (MarketData.BCScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "BF":
                        if (MarketData.BFScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "RM":
                        if (MarketData.RMScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "MF":
                        if (MarketData.MFScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "MX":
                        if (MarketData.MXScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "NC":
                        if (MarketData.NCScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "NF":
                        if (MarketData.NFScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "NR":
                        if (MarketData.NRScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    case "NX":
                        if (MarketData.NXScripmaster.Values.ToList().Where(scripmaster => scripmaster.ScripCode == scripcode).Count() > 0)
                            retVal = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "Exception inside IsvalidScripcode using linq queries --" + ex.ToString());
            }
            return retVal;
        }

        //Utility functions for ticket bar trading
        //Check for Future Scrip
        public static bool IsFutureScrip(string exchange, string scripCode)
        {
            // This overload has no try block, so the cast and the InstrumentName read throw to the
            // caller when the lookup returns null or a master of another type. Only the instrument
            // name "FUTIDX" counts.
            if ((((DerScripMaster)Utility.GetScripMaster(exchange, scripCode)).InstrumentName) == "FUTIDX")
                return true;
            return false;
        }

        //Check for Future Scrip and Expiry
        public static bool IsFutureScrip(string exchange, string scripCode, string expiry)
        {
            try
            {
                // The cast throws InvalidCastException when the master is not a DerScripMaster.
                // The catch logs that and returns false, as it does for a null expiry.
                DerScripMaster deScripMaster = (DerScripMaster)GetScripMaster(exchange, scripCode);
                if (deScripMaster != null)
                {
                    // Both conditions must hold: the instrument name is "FUTIDX", and the expiry,
                    // upper-cased, equals the stored ExpiryDate exactly. Only the argument is
                    // upper-cased, so a stored date in lower or mixed case never matches.
                    if (deScripMaster.InstrumentName == "FUTIDX")
                        if (expiry.ToUpper().Equals(deScripMaster.ExpiryDate))
                            return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "Utility " + ex.ToString());
                return false;
            }
        }

        //Check for Option Scrip
        public static bool IsOptionScrip(string exchange, string scripCode, string expiry)
        {
            try
            {
                DerScripMaster deScripMaster = (DerScripMaster)GetScripMaster(exchange, scripCode);
                if (deScripMaster != null)
                {
                    // Either of the two option instrument names qualifies. The expiry rule is the
                    // same as in the future check: only the argument is upper-cased before an
                    // exact comparison.
                    if (deScripMaster.InstrumentName == "OPTIDX" || deScripMaster.InstrumentName == "OPTSTK")
                        if (expiry.ToUpper().Equals(deScripMaster.ExpiryDate))
                            return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "Utility " + ex.ToString());
                return false;
            }
        }

        //Check for Future Scrip and Option Scrip
        public static bool IsFutureScripOrIsOptionScrip(string exchange, string scripCode, string fExpiry, string oExpiry)
        {
            try
            {
                // The instrument name decides which expiry applies: "FUTIDX" is compared with
                // fExpiry and the two option names with oExpiry. The return inside each branch
                // means a mismatch ends the check with false. Any other instrument, or no master,
                // also gives false.
                DerScripMaster deScripMaster = (DerScripMaster)GetScripMaster(exchange, scripCode);
                if (deScripMaster != null)
                {
                    if (deScripMaster.InstrumentName == "FUTIDX")
                    {
                        if (fExpiry.ToUpper().Equals(deScripMaster.ExpiryDate))
                            return true;
                        return false;
                    }
                }
                if (deScripMaster != null)
                {
                    if (deScripMaster.InstrumentName == "OPTIDX" || deScripMaster.InstrumentName == "OPTSTK")
                    {
                        if (oExpiry.ToUpper().Equals(deScripMaster.ExpiryDate))
                            return true;
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "Utility " + ex.ToString());
                return false;
            }
        }

        public static string GetSelectedCustomerId()
        {
            try
            {
                // Normal users read the customer id from NormalUserTrade, while PowerBroker and
                // DNTExecutive users both read it from PowerBrokerUserTrade. Any other user type,
                // or an exception, gives string.Empty.
                switch (ModuleDependency.LoginedUserType)
                {
                    case Constants.User.Normal:
                        return (ModuleDependency.NormalUserTrade).MatchedCustomerId;
                    case Constants.User.PowerBroker:
                        return (ModuleDependency.PowerBrokerUserTrade).MatchedCustomerId;
                    case Constants.User.DNTExecutive:
                        return (ModuleDependency.PowerBrokerUserTrade).MatchedCustomerId;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "GetSelectedCustomerId - exception : " + ex.Message + " callStack : " + ex.StackTrace);
            }

            return string.Empty;
        }

        public static string ClientIPV4()
        {
            try
            {
                // This takes the first IPv4 address the host resolves to. A host with none gives "".
                IPAddress ipv4Address = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                string clientListen = ipv4Address != null ? ipv4Address.ToString() : string.Empty;
                return clientListen;
            }
            catch (SocketException ex)
            {
                // All three catches log the same message at debug level and fall through to
                // string.Empty, so a caller cannot tell a lookup failure from a host without an
                // IPv4 address.
                GeneralEvents.Debugg(null, "get ClientIPV4 - exception : " + ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Debugg(null, "get ClientIPV4 - exception : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Debugg(null, "get ClientIPV4 - exception : " + ex.Message);
            }
            return string.Empty;
        }

        public static void GetDFTManipulator()
        {
            try
            {
                // GetBestServer sets Constants.IsLDAvailable according to whether any connection
                // info exists, so calling this before GetBestServer uses whatever value the flag
                // held at that time.
                if (Constants.IsLDAvailable)
                {
                    string currentISPType = ConnectionManager.GetISPType();
                    if (!(currentISPType.IsNullOrEmpty()))
                    {
                        var dictTTconnectionInfo = Test.GetConnectionInfo();
                        if (dictTTconnectionInfo != null)
                        {
                            if (dictTTconnectionInfo.Count > 0)
                            {
                                // The ISP name must match exactly. When no entry matches,
                                // FirstOrDefault returns a default pair with a null Value, and the
                                // next line throws. The catch logs it, and because every step
                                // below shares this try, the URL assignments that follow are
                                // skipped as well.
                                var currentISPValue = dictTTconnectionInfo.FirstOrDefault(ttconnectioninfo => ttconnectioninfo.Value.ISpName == currentISPType);
                                Constants.DftAddrress = currentISPValue.Value.Ip;
                                GeneralEvents.Debugg(null, "Inside Get DFT Manipulator -- ISP Type :: " + ConnectionManager.GetISPType());
                            }
                        }
                    }
                }
                // Each URL below is built by putting Constants.CentralHttpsaddress in front of a
                // stored path.
                Constants.scripMasterURI = Constants.CentralHttpsaddress + Constants.ScripMasterURI;
                Constants.IndicesMasterURI = Constants.CentralHttpsaddress + Constants.IndicesMasterURI;
                Constants.CompanyMasterURI = Constants.CentralHttpsaddress + Constants.ScripMasterURI;

                Constants.CreateMarketWatchURL = Constants.CentralHttpsaddress + Constants.CreateMarketWatchURI;
                Constants.RemoveMarketWatchURL = Constants.CentralHttpsaddress + Constants.RemoveMarketWatchURI;
                Constants.RetrieveMarketWatchURL = Constants.CentralHttpsaddress + Constants.RetrieveMarketWatchURI;

                Constants.SessionValidatorURI = Constants.CentralHttpsaddress + Constants.SessionValidatorURIPath;

                Constants.CreateOrUpdatePEURI = Constants.CentralHttpsaddress + Constants.CreateOrUpdatePEURIPath;
                Constants.RetrievePEURI = Constants.CentralHttpsaddress + Constants.RetrievePEURIPath;
            }
            catch (Exception ex)
            {
                GeneralEvents.Debugg(null, "Inside Get DFT Manipulator error - " + ex.ToString());
            }
        }

        public static string SetFeedServerAuthRequest()
        {
            // The message is a percent-separated run of fields in this order: the literal
            // "%VERSION", the session id, the length 2000, the length text joined with "203"
            // (giving "2000203"), the literal "1%1", the login id, the client IP, the MAC address
            // and a closing "0%VERSION". The length is fixed at 2000 and is not measured from the
            // built text.
            StringBuilder sb = new StringBuilder();
            sb.Append("%VERSION").Append("%").Append(Constants.SessionID).Append("%");
            int msgLen = 2000;
            sb.Append(msgLen).Append("%").Append(msgLen.ToString() + "203")
                .Append("%").Append("1%1").Append("%").Append(Constants.LoginID).Append("%").Append(Constants.ClientIP)
                .Append("%").Append(Constants.MacAddress()).Append("%").Append("0%VERSION");
            return sb.ToString();
        }

        public static Tuple<List<ProxySet>, LoadBalancerResponse> GetBestServer(System.Security.SecureString UserId, string ISPname)
        {
            if (UserId.Length == 0)
            {
                System.Windows.MessageBoxResult changePasswordResult = MessageBoxTT.Show("ISP set as : ");
            }
            int timeoutValue = 0;
            try
            {
                // The connection info decides two things. IsLDAvailable becomes true when it holds
                // any entry, and the loop takes the LoadBalancerTimeout of the first entry whose
                // ISP name equals ISPname. Any failure here, such as null info, is logged, and the
                // method still goes on to make the request.
                var dictTTconnectionInfo = Test.GetConnectionInfo();

                Constants.IsLDAvailable = dictTTconnectionInfo.Count > 0 ? true : false;

                foreach (var item in dictTTconnectionInfo)
                {
                    if (ISPname == item.Value.ISpName)
                    {
                        timeoutValue = item.Value.LoadBalancerTimeout;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                GeneralEvents.Reference(null, "TTConnection DLL error");
            }

            LoadBalancerResponse loadBalancerResponse = null;
            string jsonRequest = string.Empty;
            // This list is the fallback result. It is returned unchanged when the request throws,
            // and it is replaced only when the server answers with response code "121".
            List<ProxySet> proxySet = Modules.ExecuteDataMembers.GetProxySetList();
            try
            {
                FrmConnectivity.SetURIs();
                // The URL is the ISP name placed between UrlhttpStart and UrlhttpLBEnd, and those
                // values are read after FrmConnectivity.SetURIs() has run.
                jsonRequest = Constants.UrlhttpStart + ISPname + Constants.UrlhttpLBEnd;
                try
                {
                    // LDRequestResponse assigns a new CXceed to uo before it encrypts, and the
                    // decryption below uses uo, so this call must come first. It returns
                    // string.Empty on every failure, and the parser below then receives that empty
                    // string.
                    string jsonResponse = Utility.LDRequestResponse(jsonRequest, Strings.SecureStringToString(UserId), ISPname);
                    
                    loadBalancerResponse = PrivoLin.JsonParser.GetJsonObject<LoadBalancerResponse>(jsonResponse);
                    if (loadBalancerResponse == null)
                    {
                        GeneralEvents.Debugg(null, "Proxy request response Object received is Null");
                    }
                    // Only response code "121" leads to a server list. When GetEncryptionApplied
                    // is "Y", a '-' is appended to ResponseData before it goes to
                    // CallSimpleAESDecryptFuncFromXcedDLL, and the result is deserialized.
                    // Otherwise ResponseData is deserialized as it is.
                    if (loadBalancerResponse.ResponseCode == "121")
                    {
                        string DataToSerialize = String.Empty;
                        if (loadBalancerResponse.GetEncryptionApplied == "Y")
                        {
                            string temp1 = (loadBalancerResponse.ResponseData) + '-';
                            DataToSerialize = uo.CallSimpleAESDecryptFuncFromXcedDLL(temp1);

                            proxySet = ModuleDependency.JavaScriptSerializer.Deserialize<List<ProxySet>>(DataToSerialize);
                            // Multilanguage only writes each decrypted ISP name and server IP to
                            // the debug log and leaves the list unchanged.
                            Multilanguage(proxySet);
                        }
                        else
                        {
                            proxySet = ModuleDependency.JavaScriptSerializer.Deserialize<List<ProxySet>>(loadBalancerResponse.ResponseData);
                        }
                        
                        // Entries are appended rather than replacing what is there, so both lists
                        // keep entries from earlier calls until ClearLDTempList runs. ServerType
                        // "F" entries go to the list GetServer uses for Feed and "T" entries to
                        // the one it uses for Trade. Any other type is left out of both.
                        uv.AddRange((proxySet.Where(servers => servers.ServerType == "F")).ToList());
                        uw.AddRange((proxySet.Where(servers => servers.ServerType == "T")).ToList());
                        
                    }

                    else
                    {
                        // For any other response code, the response data is logged, decrypted
                        // first when the encryption flag is "Y". The method then returns a null
                        // list together with the parsed response.
                        if (loadBalancerResponse.GetEncryptionApplied != "Y")
                        {
                            GeneralEvents.Debugg(null, "CriticalWebException captured in LoadBalancer module --> "
                            + loadBalancerResponse.ResponseData);
                        }
                        else
                        {
                            jsonResponse = jsonResponse + '-';
                            string decdata = uo.CallSimpleAESDecryptFuncFromXcedDLL(loadBalancerResponse.ResponseData + '-');
                            GeneralEvents.Debugg(null, "CriticalWebException captured in LoadBalancer module --> "
                            + decdata);
                        }
                        return Tuple.Create<List<ProxySet>,
                       LoadBalancerResponse>(null, loadBalancerResponse);
                    }
                }
                catch (ProtocolViolationException pEx)
                {
                    // The inner catches differ only in their log text. Each one falls through to
                    // the final return, which gives the fallback list and whatever response was
                    // parsed before the failure; that response is null if parsing never completed.
                    GeneralEvents.Reference(null, "Inside GetBestServer ProtocolViolationException captured - Detail Status --> " +
                        pEx.ToString());
                }
                catch (NotSupportedException nsEx)
                {
                    GeneralEvents.Reference(null, "Inside GetBestServer NotSupportedException captured - Network is unreachable " +
                        "-- for the proxy request : " + nsEx.ToString());
                }
                catch (WebException wEx)
                {
                    GeneralEvents.Reference(null, "Inside GetBestServer WebException captured in LoadBalancer module --> " +
                        wEx.Message);
                }
                catch (InvalidOperationException iEx)
                {
                    GeneralEvents.Reference(null, "Inside GetBestServer InvalidOperationException captured in LoadBalancer module --> " +
                        iEx.ToString());
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference(null, "Inside GetBestServer Exception captured in LoadBalancer module --> " + ex.ToString());
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, "Inside Load Balancer " + ex.Message);
            }
            return Tuple.Create<List<ProxySet>, LoadBalancerResponse>(proxySet, loadBalancerResponse);

        }

        public static string LDRequestResponse(string webURL, string loginId, string ispType)
        {
            // uo is replaced on every call, and GetBestServer depends on this assignment before it
            // decrypts. A null request from WebRequest.Create gives string.Empty, but a URL that
            // Create cannot handle throws here, outside the try, to the caller.
            uo = new CXceed();
            HttpWebRequest httpWebRequest = WebRequest.Create(webURL) as HttpWebRequest;
            Stream writeDataToStream = null;
            try
            {
                if (httpWebRequest == null)
                {
                    return string.Empty;
                }

                ServerRequest serverRequest = new ServerRequest { IspType = ispType, LoginId = loginId };

                // The body is built in layers: a ServerRequest holding the ISP type and login id
                // is serialized to JSON, that JSON is encrypted, the cipher text is wrapped in a
                // LoadBalancerRequest, and that object is serialized again.
                string jsonString = PrivoLin.JsonParser.GetJsonString<ServerRequest>(serverRequest);


                string dataFinal = (uo.CallSimpleAESEncryptFuncFromXcedDLL(jsonString));

                string jsonData = PrivoLin.JsonParser.GetJsonString<LoadBalancerRequest>(new LoadBalancerRequest(dataFinal, true));



                // The POST bypasses caches, times out after 5000 ms, and connects directly,
                // because Proxy is set to null instead of using any system proxy.
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded; charset=ISO-8859-1";
                var noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                httpWebRequest.CachePolicy = noCachePolicy;
                httpWebRequest.Timeout = 5000;
                httpWebRequest.Proxy = null;

                // The body is the form field jsonStr holding the JSON. ContentLength comes from
                // the UTF-8 byte count, not the character count, because the two differ for
                // non-ASCII text and the stream must receive exactly that many bytes.
                var jsonStr1 = "jsonStr=" + jsonData;

                var uu = Encoding.UTF8.GetBytes(jsonStr1);

                httpWebRequest.ContentLength = uu.Length;

                // The protocol setting is process-wide and is set before the request stream is
                // opened, so it applies to this connection.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                    SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                writeDataToStream = httpWebRequest.GetRequestStream();
                writeDataToStream.Write(uu, 0, uu.Length);

                // GetResponse throws WebException for HTTP error statuses and timeouts. The outer
                // catch turns that, like any other failure, into string.Empty, so callers get an
                // empty string for every error.
                var httpResponse1 = httpWebRequest.GetResponse() as HttpWebResponse;

                try
                {
                    if (httpResponse1 == null)
                    {
                        return string.Empty;

                    }
                    // The whole body is read as text. The inner finally closes the response
                    // whether or not reading succeeded, and the outer finally closes the request
                    // stream.
                    using (var responseReader = new StreamReader(httpResponse1.GetResponseStream()))
                    {
                        string jsonString1 = responseReader.ReadToEnd();
                        return jsonString1;
                    }

                }
                catch (Exception)
                {
                    return string.Empty;
                }
                finally
                {
                    if (httpResponse1 != null) httpResponse1.Close();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                if (writeDataToStream != null) writeDataToStream.Close();
            }
        }

        

        private static void Multilanguage(List<ProxySet> proxySet)
        {
            try
            {
                GeneralEvents.Debugg(null, "after decryption");
                // Lines are numbered from 1, so the first entry is logged as "1.Decrypted Value :"
                // followed by its ISP name, a space and its server IP.
                for (int i = 0; i < proxySet.Count; i++)
                {
                    StringBuilder message = new StringBuilder();
                    var ln = message.Append(i + 1).Append(".Decrypted Value :").Append(proxySet[i].ISPName).Append(" ")
                        .Append(proxySet[i].ServerIP);
                    GeneralEvents.Debugg(null, message.ToString());
                }
            }
            catch (Exception)
            {
                GeneralEvents.Reference(null, "Exception in Utility.Multi - ");
            }
        }

        public static ProxySet GetServer(Constants.BestServer failedServer)
        {
            // There are three outcomes. The result is null when the matching list is empty. It is
            // the first entry not yet in use, now flagged in use, when such an entry exists. It is
            // an empty new ProxySet when every entry is already in use or the enum value matches
            // neither case. Because the flag is set on the shared list entry itself, each server
            // is handed out at most once until the lists are cleared and refilled.
            ProxySet inCurrentListServer = new ProxySet();
            try
            {
                switch (failedServer)
                {
                    case Constants.BestServer.Feed:
                        // The Feed case reads the list filled with ServerType "F" entries in
                        // GetBestServer.
                        if (uv.Count > 0)
                        {
                            var inCurrentList = uv.FirstOrDefault(entry => entry.IsCurrentlyInUse == false);
                            if (inCurrentList != null)
                            {
                                inCurrentListServer = inCurrentList;
                                inCurrentListServer.IsCurrentlyInUse = true;
                                break;
                            }
                            break;
                        }
                        inCurrentListServer = null;
                        break;
                    case Constants.BestServer.Trade:
                        // The Trade case reads the list filled with ServerType "T" entries.
                        if (uw.Count > 0)
                        {
                            var inCurrentList = uw.FirstOrDefault(entry => entry.IsCurrentlyInUse == false);
                            if (inCurrentList != null)
                            {
                                inCurrentListServer = inCurrentList;
                                inCurrentListServer.IsCurrentlyInUse = true;
                            }
                        }
                        else
                        {
                            inCurrentListServer = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference(null, ex.ToString());
            }
            return inCurrentListServer;
        }

        public static void ClearLDTempList()
        {
            // Both lists are emptied in place. GetBestServer appends to them, so clearing them
            // before a new fetch stops GetServer from offering old entries again.
            if (uv != null)
            {
                uv.Clear();
            }
            if (uw != null)
            {
                uw.Clear();
            }
        }

        public static string ServerDisplayName(string tradeServer, string feedServer)
        {
            // With manual selection and identical names, the plain name is returned. Otherwise the
            // text is "FEED - x / TRADE - y". A name with exactly one '-' shrinks to its first
            // letter, a dash and the second part, so "Alpha-2" becomes "A-2". Any other name keeps
            // its first part followed by a bare dash, so "Alpha" becomes "Alpha-".
            if (!Constants.IsAutoServerSelection)
            {
                if (tradeServer == feedServer)
                {
                    return tradeServer;
                }
            }
            StringBuilder sb = new StringBuilder();
            try
            {
                string[] trade = tradeServer.Split('-');
                string[] feed = feedServer.Split('-');
                sb.Append("FEED - ");

                sb.Append(((feed.Length == 2) ? feed[0][0].ToString() : feed[0])  + "-"+ ((feed.Length == 2) ? feed[1] : ""));

                sb.Append(" / ");
                sb.Append("TRADE - ");

                sb.Append(((trade.Length == 2) ? trade[0][0].ToString() : trade[0]) + "-" + ((trade.Length == 2) ? trade[1] : ""));

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // A name that starts with '-' has an empty first part, so reading its first letter
                // throws; the catch logs this and returns the text built so far, such as "FEED - "
                // alone. A null name throws at Split before anything is appended, which gives an
                // empty string.
                GeneralEvents.Reference(null, ex.ToString());
                return sb.ToString();
            }
        }

    }
}
