/*
 * Keeps process-wide static lookup tables for a smart-search feature and fills them in three ways.
 * FAQ question lists are read from a text file in the shared all-users folder and indexed by
 * lowercase alias. Fixed word-to-code maps are built per report module. Modules, FAQs and search
 * parameters are registered by callers and queried by key, keyword, prefix or alias. Every table
 * is static and shared, so the load and add methods must run before the getters that read the same
 * table, and most methods log exceptions through SSUtility.Log instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using System.IO;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SearchData
    {
        /// <summary>
        /// Keyed by lowercase alias; each value is the list of question strings gathered for that
        /// alias from every file line that names it.
        /// </summary>
        public static Dictionary<string, List<string>> DicFAQs = new Dictionary<string, List<string>>();
        public static Dictionary<string, string> DicHints = new Dictionary<string, string>();
        /// <summary>
        /// Filled only by LoadReportParamData: short or full exchange words mapped to an exchange
        /// code string, rebuilt on every call whatever module is passed.
        /// </summary>
        public static Dictionary<string, string> dicExchanges = new Dictionary<string, string>();
        /// <summary>
        /// Filled only when LoadReportParamData runs for the ORDERBOOK module, as are dicOrderType
        /// and dicBuySellType; other modules leave their earlier contents in place.
        /// </summary>
        public static Dictionary<string, SS_OrderStatus> dicOrderStatus = new Dictionary<string, SS_OrderStatus>();
        public static Dictionary<string, SS_OrderType> dicOrderType = new Dictionary<string, SS_OrderType>();
        public static Dictionary<string, BuySellTypeCode> dicBuySellType = new Dictionary<string, BuySellTypeCode>();
        /// <summary>
        /// Filled only when LoadReportParamData runs for the NETPOSITION module.
        /// </summary>
        public static Dictionary<string, SS_ProductType> dicProductType = new Dictionary<string, SS_ProductType>();

        /// <summary>
        /// The first SearchKeyWord registered for a module is stored under the module name's string
        /// form, which GetSearchModule looks up. Later ones for the same module are stored under
        /// their keyword.
        /// </summary>
        static Dictionary<string, SearchKeyWord> DicSearchModules = new Dictionary<string, SearchKeyWord>();

        /// <summary>
        /// Keyed by whatever key AddFAQs receives; the first FAQ given for a key is kept and later
        /// ones are ignored.
        /// </summary>
        static Dictionary<string, FAQ> DicSearchFAQs = new Dictionary<string, FAQ>();

        /// <summary>
        /// Keyed by parameter word; each SearchParamWord also carries its own alias list, which the
        /// alias lookups below scan.
        /// </summary>
        static Dictionary<string, SearchParamWord> DicSearchParams = new Dictionary<string, SearchParamWord>();

        /// <summary>
        /// Method to load FAQs from file
        /// </summary>
        public static void LoadFAQsFromExcel()
        {
            // Any failure while reading or parsing is logged and swallowed, so DicFAQs keeps
            // whatever entries were added before the failure.
            try
            {
                string sourceExcelFile = Constants.AllUsersPath;
                string data = string.Empty;
                sourceExcelFile = System.IO.Path.Combine(sourceExcelFile, @"FAQs.txt");
                // With no file, data stays empty, the split yields one blank line without the
                // marker, and nothing is added.
                if (File.Exists(sourceExcelFile))
                {
                    CXceed xceed = new CXceed();
                    string fileText = File.ReadAllText(sourceExcelFile);
                    // The file text is turned back into bytes with the default encoding and passed
                    // to the CXceed Decrypt call; its string result is what gets parsed.
                    data = xceed.Decrypt(Encoding.Default.GetBytes(fileText));
                }
                var tempLines = data.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                List<string> Aliases = new List<string>();
                List<string> FAQs = new List<string>();
                for (int i = 0; i < tempLines.Length; i++)
                {


                    // Each line has the form "questions <FAQs> aliases", with both sides separated
                    // by '|'. Lines without the marker are skipped. Only the first two pieces of
                    // the split are read.
                    var tempEachLines = tempLines[i].Contains("<FAQs>") ? tempLines[i].Split(new string[] { "<FAQs>" }, StringSplitOptions.None) : null;
                    if (tempEachLines != null)
                    {

                        // The pieces left of the marker become the question list, trimmed. For
                        // example, "How to buy? | How to sell? <FAQs> Order | Trade" yields the
                        // questions ["How to buy?", "How to sell?"] and the aliases "order" and
                        // "trade".
                        var AliasesTemp = tempEachLines[0].Split('|');
                        FAQs = new List<string>();
                        foreach (var item in AliasesTemp)
                        {
                            FAQs.Add(item.Trim());
                        }
                        if (tempEachLines.Length > 1 && tempEachLines[1] != null)
                        {
                            // The pieces right of the marker, trimmed, become the keys under which
                            // the question list is stored.
                            var tempKeywords = tempEachLines[1].Split('|');
                            Aliases = new List<string>();
                            foreach (var item in tempKeywords)
                            {
                                Aliases.Add(item.Trim());
                            }
                        }
                        foreach (var item in Aliases)
                        {
                            // Keys are lowercased here, so "Order" and "order" on different lines
                            // share one entry, whose questions accumulate in file order.
                            if (!DicFAQs.ContainsKey(item.ToLower()))
                            {
                                // Each alias gets its own copy of this line's list, so a later
                                // line that appends to one alias leaves the other aliases alone.
                                DicFAQs.Add(item.ToLower(), FAQs.ToList());
                            }
                            else
                            {
                                // The line's questions are appended to the alias's own list.
                                foreach (string faq in FAQs.ToList())
                                {
                                    DicFAQs[item.ToLower()].Add(faq);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
        }

        /// <summary>
        /// Method to fill the report parameter dictionaries for the given module
        /// </summary>
        public static void LoadReportParamData(SS_Modules module)
        {
            try
            {
                // Clearing before each Add matters because Dictionary.Add throws on a key that is
                // already present. Without it, a second call would throw, be logged, and leave the
                // table half rebuilt.
                dicExchanges.Clear();
                dicExchanges.Add("b", "BSECM");
                dicExchanges.Add("bsecm", "BSECM");
                dicExchanges.Add("equities", "BSECM");
                dicExchanges.Add("s", "NSECM");
                dicExchanges.Add("nsecm", "NSECM");
                dicExchanges.Add("nse", "NSECM");
                dicExchanges.Add("nfo", "NSEFO");
                dicExchanges.Add("Fo", "NSEFO");
                dicExchanges.Add("nsefo", "NSEFO");
                dicExchanges.Add("ncomm", "NCOMM");
                dicExchanges.Add("ncm", "NCOMM");
                dicExchanges.Add("ncd", "NCDEX");
                dicExchanges.Add("ncdex", "NCDEX");
                dicExchanges.Add("bfo", "BSEFO");
                dicExchanges.Add("bsefo", "BSEFO");
                dicExchanges.Add("Q", "MCX");
                dicExchanges.Add("mcx", "MCX");
                dicExchanges.Add("mcxsx", "MCXSX");
                dicExchanges.Add("m", "MCXSX");
                dicExchanges.Add("csx", "CSE");
                dicExchanges.Add("cse", "CSE");

                // Only the dictionaries for the requested module are rebuilt. Several short words
                // such as "b" appear in more than one table, so each table is read only in its own
                // context.
                if (module == SS_Modules.NETPOSITION)
                {
                    dicProductType.Clear();
                    dicProductType.Add("carryforward", SS_ProductType.INVESTMENT);
                    dicProductType.Add("f", SS_ProductType.INVESTMENT);
                    dicProductType.Add("c", SS_ProductType.INVESTMENT);
                    dicProductType.Add("intraday", SS_ProductType.BIGTRADE);
                    dicProductType.Add("i", SS_ProductType.BIGTRADE);
                    dicProductType.Add("b", SS_ProductType.BIGTRADE);
                    dicProductType.Add("bp", SS_ProductType.BIGTRADE);
                    dicProductType.Add("bt", SS_ProductType.BIGTRADE);
                }
                else if (module == SS_Modules.ORDERBOOK)
                {
                    dicOrderStatus.Clear();
                    dicOrderStatus.Add("s", SS_OrderStatus.PENDING);
                    dicOrderStatus.Add("sent", SS_OrderStatus.PENDING);
                    dicOrderStatus.Add("c", SS_OrderStatus.CANCELLED);
                    dicOrderStatus.Add("canc", SS_OrderStatus.CANCELLED);
                    dicOrderStatus.Add("cancel", SS_OrderStatus.CANCELLED);
                    dicOrderStatus.Add("e", SS_OrderStatus.FULLYEXECUTED);
                    dicOrderStatus.Add("exec", SS_OrderStatus.FULLYEXECUTED);
                    dicOrderStatus.Add("executed", SS_OrderStatus.FULLYEXECUTED);
                    dicOrderStatus.Add("t", SS_OrderStatus.TRIGGERED);
                    dicOrderStatus.Add("trig", SS_OrderStatus.TRIGGERED);
                    dicOrderStatus.Add("triggered", SS_OrderStatus.TRIGGERED);
                    dicOrderStatus.Add("ah", SS_OrderStatus.AFTERHOUR);
                    dicOrderStatus.Add("afterhour", SS_OrderStatus.AFTERHOUR);
                    dicOrderStatus.Add("ex", SS_OrderStatus.EXPIRED);
                    dicOrderStatus.Add("expire", SS_OrderStatus.EXPIRED);
                    dicOrderStatus.Add("inp", SS_OrderStatus.INPROCESS);
                    dicOrderStatus.Add("f", SS_OrderStatus.FREEZED);
                    dicOrderStatus.Add("fr", SS_OrderStatus.FREEZED);
                    dicOrderStatus.Add("r", SS_OrderStatus.REJECTED);
                    dicOrderStatus.Add("rej", SS_OrderStatus.REJECTED);


                    dicOrderType.Clear();
                    dicOrderType.Add("n", SS_OrderType.NORMAL);
                    dicOrderType.Add("b", SS_OrderType.BRACKET);
                    dicOrderType.Add("bkt", SS_OrderType.BRACKET);
                    dicOrderType.Add("bt", SS_OrderType.BKT_TSL);
                    dicOrderType.Add("bts", SS_OrderType.BKT_TSL);
                    dicOrderType.Add("bitts", SS_OrderType.BKT_TSL);
                    dicOrderType.Add("bktts", SS_OrderType.BKT_TSL);
                    dicOrderType.Add("ib", SS_OrderType.IG_BKT_INTRA);
                    dicOrderType.Add("bitig", SS_OrderType.IG_BKT_INTRA);
                    dicOrderType.Add("iginteract", SS_OrderType.IG_BKT_INTRA);
                    dicOrderType.Add("interact", SS_OrderType.IG_BKT_INTRA);
                    dicOrderType.Add("interactive", SS_OrderType.IG_BKT_INTRA);
                    dicOrderType.Add("ig", SS_OrderType.IG_BKT_CONTROL);
                    dicOrderType.Add("ct", SS_OrderType.IG_BKT_CONTROL);
                    dicOrderType.Add("control", SS_OrderType.IG_BKT_CONTROL);
                    dicOrderType.Add("tsl", SS_OrderType.TRAILING_SL);
                    dicOrderType.Add("tslp", SS_OrderType.TRAILING_SL);

                    dicBuySellType.Clear();
                    dicBuySellType.Add("b", BuySellTypeCode.B);
                    dicBuySellType.Add("s", BuySellTypeCode.S);
                    dicBuySellType.Add("sell", BuySellTypeCode.S);
                    dicBuySellType.Add("bm", BuySellTypeCode.BM);
                    dicBuySellType.Add("buym", BuySellTypeCode.BM);
                    dicBuySellType.Add("sm", BuySellTypeCode.SM);
                    dicBuySellType.Add("sellm", BuySellTypeCode.SM);
                    dicBuySellType.Add("ss", BuySellTypeCode.SS);
                    dicBuySellType.Add("shs", BuySellTypeCode.SS);
                }

            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
        }

        /// <summary>
        /// Method to add in list
        /// </summary>
        public static void AddInModuleList(SearchKeyWord searchKeyWord)
        {
            try
            {
                // The first keyword registered for a module claims the module-name key. Each later
                // keyword for that module is stored under its uppercased text, so module entries
                // and keyword entries share one dictionary.
                if (!DicSearchModules.ContainsKey(searchKeyWord.ModuleName.ToString()))
                {
                    DicSearchModules.Add(searchKeyWord.ModuleName.ToString(), searchKeyWord);
                }
                else
                {
                    if (!DicSearchModules.ContainsKey(searchKeyWord.Keyword))
                    {
                        DicSearchModules.Add(searchKeyWord.Keyword.ToUpper(), searchKeyWord);
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
        }

        /// <summary>
        /// Method to Get Seach Module by Module Name(Alias Name)
        /// </summary>
        public static SearchKeyWord GetSearchModule(SS_Modules moduleName)
        {
            try
            {
                // Returns the entry registered first for the module, because later entries for it
                // were stored under their keywords; returns null when the module was never added.
                if (DicSearchModules.ContainsKey(moduleName.ToString()))
                {
                    return DicSearchModules[moduleName.ToString()]; ;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
                return null;
            }
        }

        /// <summary>
        /// Method to Get Module List by AliceName
        /// </summary>
        public static List<SearchKeyWord> GetModuleListByAliceName(string text)
        {
            List<SearchKeyWord> list = new List<SearchKeyWord>();
            try
            {
                // Keywords are uppercased and trimmed, but text is compared as given, so a match
                // needs text already uppercase and trimmed; inactive entries are excluded. Returns
                // an empty list on no match or on failure.
                list = DicSearchModules.Where(t => t.Value.Keyword.ToUpper().Trim() == text && t.Value.IsActive).Select(t => t.Value).ToList();
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return list;
        }

        /// <summary>
        /// Method to Get first Search module by keyword
        /// </summary>
        public static SearchKeyWord GetModuleByKeyword(string keyword)
        {
            try
            {
                // Matches the first entry in dictionary enumeration order whose uppercased,
                // trimmed keyword equals the uppercased argument. With no match, FirstOrDefault
                // gives a default pair whose Value is null, so null is returned.
                var item = DicSearchModules.FirstOrDefault(t => t.Value.Keyword.ToUpper().Trim() == keyword.ToUpper());
                return item.Value;
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
                return null;
            }
        }

        /// <summary>
        /// Method to Get starting with letters list of search modules
        /// </summary>
        public static List<SearchKeyWord> GetStartWithModuleList(string searchText)
        {
            List<SearchKeyWord> list = new List<SearchKeyWord>();
            try
            {
                // Matching ignores case using the current culture. An empty searchText is a prefix
                // of every keyword, so it returns all entries.
                list = DicSearchModules.Where(t => t.Value.Keyword.StartsWith(searchText, true, CultureInfo.CurrentCulture)).Select(t => t.Value).ToList();
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return list;
        }

        public static void AddFAQs(string key, FAQ faq)
        {
            // Duplicate keys are ignored rather than overwriting, so the first FAQ added for a key
            // wins until ClearFAQsList is called.
            if (!DicSearchFAQs.ContainsKey(key))
            {
                DicSearchFAQs.Add(key, faq);
            }
        }

        public static void ClearFAQsList()
        {
            if (DicSearchFAQs.Count > 0)
            {
                DicSearchFAQs.Clear();
            }
        }

        public static FAQ GetFAQ(string keyword)
        {
            try
            {
                // The lookup is exact and case-sensitive on the key as stored by AddFAQs; a
                // missing key gives null.
                if (DicSearchFAQs.ContainsKey(keyword))
                {
                    return DicSearchFAQs[keyword];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
                return null;
            }
        }

        public static List<FAQ> GetAllFAQ()
        {
            try
            {
                List<FAQ> faqlist = new List<FAQ>();
                // Builds the list in dictionary enumeration order and keeps only the first FAQ for
                // each Question text, so one FAQ stored under several keys appears once. Returns
                // null, not an empty list, if anything throws.
                for (int i = 0; i < DicSearchFAQs.Count; i++)
                {
                    FAQ faqItem = DicSearchFAQs.ElementAt(i).Value;
                    if (!faqlist.Any(t => t.Question == faqItem.Question))
                    {
                        faqlist.Add(faqItem);
                    }
                }
                return faqlist;
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
                return null;
            }

        }

        public static void AddSearchParams(string paramWord, SearchParamWord searchParam)
        {
            // As with AddFAQs, the first SearchParamWord for a word is kept and duplicates are
            // dropped.
            if (!DicSearchParams.ContainsKey(paramWord))
            {
                DicSearchParams.Add(paramWord, searchParam);
            }
        }

        public static SearchParamWord GetParams(string paramWord)
        {
            // There is no try/catch here, so a null paramWord makes ContainsKey throw
            // ArgumentNullException to the caller. An unknown word returns null.
            if (DicSearchParams.ContainsKey(paramWord))
            {
                return DicSearchParams[paramWord];
            }
            return null;
        }

        public static SearchParamWord GetParamsByAlias(string alias)
        {
            SearchParamWord paramWord = null;
            try
            {
                bool IsBreak = false;
                // Scans every parameter's alias list in enumeration order. Aliases are uppercased
                // before the comparison, so alias must already be uppercase to match. IsBreak
                // stops the outer loop after the first hit, so the earliest parameter owning the
                // alias wins; no hit returns null.
                for (int i = 0; i < DicSearchParams.Count; i++)
                {
                    if (IsBreak)
                        break;
                    SearchParamWord param = DicSearchParams.ElementAt(i).Value;
                    for (int j = 0; j < param.ParamAlias.Count(); j++)
                    {
                        if (param.ParamAlias[j].ToUpper() == alias)
                        {
                            paramWord = param;
                            IsBreak = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return paramWord;
        }

        public static string GetParamsByParamWordOrAlias(string text)
        {
            string paramWord = null;
            try
            {
                bool IsBreak = false;
                // An exact parameter-word key is tried first. Only if that misses are the aliases
                // scanned, with the same uppercase rule and first-hit order as GetParamsByAlias.
                // The result is the ParamWord string, or null when neither matches.
                if (DicSearchParams.ContainsKey(text))
                {
                    paramWord = DicSearchParams[text].ParamWord;
                    return paramWord;
                }
                else
                {
                    for (int i = 0; i < DicSearchParams.Count; i++)
                    {
                        if (IsBreak)
                            break;
                        SearchParamWord param = DicSearchParams.ElementAt(i).Value;
                        for (int j = 0; j < param.ParamAlias.Count(); j++)
                        {
                            if (param.ParamAlias[j].ToUpper() == text)
                            {
                                paramWord = param.ParamWord;
                                IsBreak = true;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return paramWord;
        }

        public static string GetParamName(string text)
        {
            string paramWord = string.Empty;
            try
            {
                bool IsBreak = false;
                // Uses the same alias scan as GetParamsByParamWordOrAlias but never tries the key
                // itself, and returns string.Empty rather than null when nothing matches.
                for (int i = 0; i < DicSearchParams.Count; i++)
                {
                    if (IsBreak)
                        break;
                    SearchParamWord param = DicSearchParams.ElementAt(i).Value;
                    for (int j = 0; j < param.ParamAlias.Count(); j++)
                    {
                        if (param.ParamAlias[j].ToUpper() == text)
                        {
                            paramWord = param.ParamWord;
                            IsBreak = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return paramWord;
        }

        public static List<SearchParamWord> GetMultipleParams(string[] paramsText)
        {
            List<SearchParamWord> list = new List<SearchParamWord>();
            try
            {
                // Results follow the input order: unknown words are skipped and repeated words are
                // added again. A null array or element throws inside the try, so the caller gets
                // only the matches collected before that point.
                for (int i = 0; i < paramsText.Length; i++)
                {
                    if (DicSearchParams.ContainsKey(paramsText[i]))
                    {
                        list.Add(DicSearchParams[paramsText[i]]);
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SmartSearch: " + ex.Message + " ex message: " + ex.InnerException, LogType.Exception);
            }
            return list;
        }
    }
}
