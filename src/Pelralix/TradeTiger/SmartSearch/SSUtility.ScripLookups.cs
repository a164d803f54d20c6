namespace Pelralix.TradeTiger.SmartSearch
{
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Global.DFT;
    using Pelralix.TradeTiger.OrderServices;

    public partial class SSUtility
    {
        /// <summary>
        /// Case-insensitive display-name lookup that checks NRScripmaster first and then
        /// RMScripmaster. It returns false when neither contains the name or when either lookup
        /// throws.
        /// </summary>
        public static bool IsExistCurrencyScripMaster(string scripName)
        {
            try
            {
                bool flag = false;
                if (MarketData.NRScripmaster.Values.Where<CurrencyScripMaster>(x => string.Equals(x.DisplayName, scripName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault<CurrencyScripMaster>() != null)
                {
                    flag = true;
                }
                else if (MarketData.RMScripmaster.Values.Where<CurrencyScripMaster>(x => string.Equals(x.DisplayName, scripName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault<CurrencyScripMaster>() != null)
                {
                    flag = true;
                }
                return flag;
            }
            catch (Exception exception)
            {
                SSUtility.Log("IsExistCurrencyScripMaster() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// BOOKED maps to DAILY and NEW maps to WEEKLY. Every other idea type maps to ALL. NONE is
        /// returned only when an exception is logged.
        /// </summary>
        public static ResearchType GetReserachType(SS_StockIdeaType stockIdeaType)
        {
            try
            {
                switch (stockIdeaType)
                {
                    case SS_StockIdeaType.BOOKED:
                        return ResearchType.DAILY;

                    case SS_StockIdeaType.NEW:
                        return ResearchType.WEEKLY;
                }
                return ResearchType.ALL;
            }
            catch (Exception exception)
            {
                SSUtility.Log("Gen->" + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
            return ResearchType.NONE;
        }

        /// <summary>
        /// Builds a new watch-list entry from scrip details. A missing display name becomes
        /// "&lt;code&gt; EQ", for example "500325 EQ". Returns null if anything throws, including
        /// when scripDetails is null.
        /// </summary>
        public static MarketWatchItem GetMarketWatchItem(ScripDetail scripDetails)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                item.ScripCode = scripDetails.ScripCode;
                item.ScripName = (scripDetails.ShortName != null) ? scripDetails.ShortName : string.Empty;
                item.DisplayName = (scripDetails.DisplayName == null) ? string.Format("{0} EQ", scripDetails.ScripCode) : scripDetails.DisplayName;
                if (item.CompanyName == null)
                {
                    item.DisplayName = string.Format("{0} EQ", scripDetails.ScripCode);
                    item.ScripName = "EQ";
                }
                item.ExchangeName = item.ExchangeName;
                return item;
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetMarketWatchItem() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return null;
            }
        }

        /// <summary>
        /// Posts one smart-search suggestion (category, keyword and expected result) to the
        /// search-log endpoint. Returns true only when the server's message confirms receipt.
        /// Network and parsing failures are logged and return false, apart from the null-response
        /// case, which also shows a message box.
        /// </summary>
        public static bool DFTSubmitSmartSearchSuggestion(string category, string keyWord, string expResult)
        {
            try
            {
                string message = string.Empty;
                string requestUrl = Constants.UpdateTTSearchLog;
                DFTTTSearchLogRequest logRequest = new DFTTTSearchLogRequest();
                logRequest.category = category;
                logRequest.keyword = keyWord;
                logRequest.expresult = expResult;
                byte[] transBytes = UTF8Encoding.UTF8.GetBytes("TS");
                UTF8Encoding.UTF8.GetString(transBytes);
                string transCode = UTF8Encoding.UTF8.GetString(transBytes);
                TTWebRequest webRequest = new TTWebRequest();
                // The request struct is converted to bytes and then decoded as UTF-8 text, so
                // reqData travels as a string inside the JSON envelope.
                string logData = UTF8Encoding.UTF8.GetString(BSConverter.ConvertToByte(logRequest, true, true, true));
                webRequest.AppRequest = new AppRequest
                {
                    transCode = transCode,
                    apiKey = "",
                    reqData = logData
                };
                string jsonData = JsonParser.ConvertToString(webRequest);
                TTWebResponse jsonObject = JsonParser.ConverToObject<TTWebResponse>(HttpsWebClient.RequestWEBData(new WebData(), requestUrl, HttpMethod.POST, jsonData));
                // A null parse result means no usable reply came back. The user sees a modal error
                // box, which blocks the calling thread until it is dismissed.
                if (jsonObject == null)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(StringTable.DFTConnectionNotEsatablish, StringTable.TradeTigerTitle, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return false;
                }
                int position = 0;
                // The response payload is decoded into an array of log responses, and only the
                // first entry's Message is read. An empty array throws here and is caught below,
                // so the method returns false.
                DFTTTSearchLogResponse[] logResponse = BSConverter.ConvertToStruct<DFTTTSearchLogResponse[]>(jsonObject.ResData, ref position, null, false, 4, 2, true, true);
                message = logResponse[0].Message;
                if (logResponse == null)
                {
                    // A ReferenceError response code raises the global reference event before
                    // returning false. Every other code returns false silently.
                    if (Pelralix.TradeTiger.Tools.Utility.StringToEnum<GeneralResponseCodes>(jsonObject.errorCode) == GeneralResponseCodes.ReferenceError)
                    {
                        GeneralEvents.Reference.SafeInvoke(null, StringTable.DftReference);
                        return false;
                    }
                    return false;
                }
                // Success is decided by matching this exact text inside the server's message. Any
                // change to the server wording makes the method return false even when the
                // suggestion was accepted.
                if (message.Trim().Contains("Suggesion recevied"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                SSUtility.Log("DFTSubmitSmartSearchSuggestion() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Returns the cash-market display name that exactly matches the first MODULENAME search
        /// word. The match is case-sensitive. Returns null when there is no such word or no match,
        /// and an empty string on an exception, so callers must handle both.
        /// </summary>
        public static string CheckModuleMatchedWithScripname()
        {
            try
            {
                SearchWord keyWord = SearchWordsList.Where<SearchWord>(x => x.KeyWordType == KeyWordType.MODULENAME).FirstOrDefault<SearchWord>();
                string scripName = null;
                if (keyWord != null)
                {
                    scripName = MarketData.NCScripmaster.Where<KeyValuePair<string, CashScripMaster>>(x => x.Value.DisplayName == keyWord.Word).Select<KeyValuePair<string, CashScripMaster>, string>(x => x.Value.DisplayName).FirstOrDefault<string>();
                }
                return scripName;
            }
            catch (Exception exception)
            {
                SSUtility.Log("CheckModuleMatchedWithScripname() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }
    }
}
