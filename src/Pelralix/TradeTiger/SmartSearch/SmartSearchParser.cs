/*
 * Turns the words of a smart-search query, held as SearchWord entries in the view model's
 * lstSearchWords, into typed keywords, then fills a SmartSearchInput with resolved scrips and
 * leftover words. AnalyzeSentences walks the words once, passing each through a fixed chain of
 * recognisers and writing the KeyWordType and recognition flag back onto the shared list. Strike
 * prices found on the way go into dicStrikePrice, which ValidateWordParams reads later, so the
 * dictionary is cleared and refilled on every pass before parameters are resolved.
 * ValidateAllWordsTogether and AddRemainingParametersInInput then match scrip words against the
 * MarketData masters. The alias dictionaries are static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Each instance keeps per-query state in dicStrikePrice and writes into the view model's word
    /// list. Two overlapping AnalyzeSentences calls on one instance would therefore share that
    /// state.
    /// </summary>
    class SmartSearchParser
    {
        private List<SearchWord> _ParamWords;
        public List<SearchWord> ParamWords
        {
            get { return _ParamWords; }
            set { _ParamWords = value; }
        }

        /// <summary>
        /// This view model's lstSearchWords is both the parser's input and the place its results
        /// are written. AddExchangeWordIfScripCode also appends synthetic words to it during a
        /// pass.
        /// </summary>
        SmartSearchViewModel _SmartSearchViewModel;
        /// <summary>
        /// Maps an upper-cased scrip word to the strike prices, as float text, found for it in the
        /// query. GetSplitStrikePrice fills it, ValidateWordParams reads it to emit one ScripDetail
        /// per strike, and AnalyzeSentences clears it at the start of each pass.
        /// </summary>
        Dictionary<string, List<string>> dicStrikePrice = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps alias text to an expiry type. ConvertMonth uses it during recognition and
        /// ValidateWordParams uses it again when building requests; both look it up with
        /// upper-cased words.
        /// </summary>
        public static Dictionary<string, SS_ExpiryType> dicExpiryType;

        /// <summary>
        /// Maps alias text to an option type, with several spellings for the same value.
        /// ValidateWordParams stores the value's name and parses it back with Enum.Parse, so the
        /// round trip returns the same value.
        /// </summary>
        public static Dictionary<string, SS_OptionType> dicOptionType;

        /// <summary>
        /// Maps alias text to an exchange. IsExchangeName, AddRemainingParametersInInput and
        /// ValidateWordParams resolve EXCHANGE words through it, and GetContractName indexes it
        /// with fixed keys, so those keys must stay present.
        /// </summary>
        public static Dictionary<string, SS_Exchange> dicExchange;
        
        /// <summary>
        /// Takes the view model whose word list is parsed, plus the parameter word list exposed
        /// through ParamWords.
        /// </summary>
        public SmartSearchParser(SmartSearchViewModel SmartSearchViewModel , List<SearchWord> ParamWords)
        {
            this._ParamWords = ParamWords;
            _SmartSearchViewModel = SmartSearchViewModel;
        }

        /// <summary>
        /// Builds the static alias maps once per process. Each map starts from the dictionary
        /// EnumHelper builds for its enum and then gains extra aliases. Every added key must be
        /// new: Dictionary.Add throws on a duplicate, and an exception in a static constructor
        /// surfaces as a TypeInitializationException on any later use of the class.
        /// </summary>
        static SmartSearchParser()
        {
            //Expiry Type Fill
            dicExpiryType = EnumHelper.GetEnumDictionaryFromType<SS_ExpiryType>();

            //Option Type Fill
            dicOptionType = EnumHelper.GetEnumDictionaryFromType<SS_OptionType>();

            //Exchange Type
            dicExchange = EnumHelper.GetEnumDictionaryFromType<SS_Exchange>();

            // Several spellings map to each exchange value, and a word must match a whole key
            // after upper-casing. AddExchangeWordIfScripCode appends words such as NSEEQ, BSEEQ,
            // NSEFUTURES, BSEFUTURES, RBINSE(N) and RBINSE(FUTURES), and GetContractName reads
            // MCXCURRENCY and NSEX. Removing any of these keys makes the later dicExchange indexer
            // throw.
            dicExchange.Add("NSEEQ", SS_Exchange.NC);
            dicExchange.Add("NSECASH", SS_Exchange.NC);
            dicExchange.Add("NATIONALSTOCKEXCHANGEINDIALIMITEDEQUITIES", SS_Exchange.NC);
            dicExchange.Add("BSEEQ", SS_Exchange.BC);
            dicExchange.Add("BSECASH", SS_Exchange.BC);
            dicExchange.Add("BOMBAYSTOCKEXCHANGELIMITEDEQUITIES", SS_Exchange.BC);
            dicExchange.Add("NSEFUTURES", SS_Exchange.NF);
            dicExchange.Add("NSEFO", SS_Exchange.NF);
            dicExchange.Add("NSECURRENCY", SS_Exchange.NF);
            dicExchange.Add("NSECURR", SS_Exchange.NF);
            dicExchange.Add("NOTATIONALSTOCKEXCHANGEINDIALIMITED(D)", SS_Exchange.NF);
            dicExchange.Add("NOTATIONALSTOCKEXCHANGEINDIALIMITED(C)", SS_Exchange.NF);
            dicExchange.Add("NOTATIONALSTOCKEXCHANGEINDIALIMITED(CURRENCY)", SS_Exchange.NF);
            dicExchange.Add("BSEFUTURES", SS_Exchange.BF);
            dicExchange.Add("BSEFO", SS_Exchange.BF);
            dicExchange.Add("BSECURRENCY", SS_Exchange.BF);
            dicExchange.Add("BSECURR", SS_Exchange.BF);
            dicExchange.Add("BOMBAYSTOCKEXCHANGELIMITED(D)", SS_Exchange.BF);
            dicExchange.Add("RBINSE(N)", SS_Exchange.RN);
            dicExchange.Add("RBINSE(NB)", SS_Exchange.RN);
            dicExchange.Add("NSE-RBI", SS_Exchange.RN);
            dicExchange.Add("RBINSE(CASH)", SS_Exchange.RN);
            dicExchange.Add("RESERVEBANKOFINDIACURRENCYCASHMARKETATNATIONALSTOCKEXCHANGE", SS_Exchange.RN);
            dicExchange.Add("RBINSE(FUTURES)", SS_Exchange.RM);
            dicExchange.Add("RBINSE(F)", SS_Exchange.RM);
            dicExchange.Add("NSE(F)-RBI", SS_Exchange.RM);
            dicExchange.Add("RBINSE(FO)", SS_Exchange.RM);
            dicExchange.Add("RESERVEBANKOFINDIACURRENCYFUTURESMARKETATNATIONALSTOCKEXCHANGE", SS_Exchange.RM);
            dicExchange.Add("MCXCURRENCY", SS_Exchange.MX);
            dicExchange.Add("MCXCURR", SS_Exchange.MX);
            dicExchange.Add("NSEX", SS_Exchange.NX);
            dicExchange.Add("NSE-X(USDINR)", SS_Exchange.NX);

            // Expiry Type
            dicExpiryType.Add("CURRENTMONTH", SS_ExpiryType.NEAR);
            // The mapping is exactly as written: CURRENTMONTH resolves to NEAR and NEARMONTH to
            // NEXT. ConvertMonth returns these enum names as the keyword.
            dicExpiryType.Add("NEARMONTH", SS_ExpiryType.NEXT);
            dicExpiryType.Add("FARMONTH", SS_ExpiryType.FAR);

            //Option Type
            dicOptionType.Add("FUTURE", SS_OptionType.FUT);
            dicOptionType.Add("FUTURES", SS_OptionType.FUT);
            dicOptionType.Add("FUT", SS_OptionType.FUT);

            dicOptionType.Add("CALL", SS_OptionType.CE);
            dicOptionType.Add("CA", SS_OptionType.CE);
            // Single letters are option aliases too. A one-letter query word such as C or P
            // becomes an option type unless it was first taken as a scrip name, because the scrip
            // lookup runs earlier in AnalyzeSentences.
            dicOptionType.Add("C", SS_OptionType.CE);

            dicOptionType.Add("PUT", SS_OptionType.PE);
            dicOptionType.Add("PU", SS_OptionType.PE);
            dicOptionType.Add("P", SS_OptionType.PE);

            dicOptionType.Add("CEPE", SS_OptionType.CEPE);
            // Every bare or combined CE/PE form maps to CEPE. So CE alone selects both option
            // kinds, while CALL, CA or C selects CE.
            dicOptionType.Add("CE", SS_OptionType.CEPE);
            dicOptionType.Add("PE", SS_OptionType.CEPE);
            dicOptionType.Add("PEPE", SS_OptionType.CEPE);
            dicOptionType.Add("CECE", SS_OptionType.CEPE);
            dicOptionType.Add("C/P", SS_OptionType.CEPE);
            dicOptionType.Add("PE/CE", SS_OptionType.CEPE);
            dicOptionType.Add("CE/PE", SS_OptionType.CEPE);
        }

        /// <summary>
        /// Classifies every word of lstSearchWords in place, then fills sSmartSearchInput. For each
        /// word the recognisers run in a fixed order and stop at the first match: scrip code or
        /// name, formatted scrip name, expiry-type alias, option alias, dated expiry, strike price,
        /// money type, and finally exchange name or free text (UTEXT). The order settles ambiguous
        /// words, so a word that is both a scrip name and an option alias becomes a scrip. Any
        /// exception is logged and ends the pass; words classified so far keep their state and the
        /// input-filling steps are skipped.
        /// </summary>
        public void AnalyzeSentences(ref SmartSearchInput sSmartSearchInput)
        {
            try
            {
                // Without this, strike prices from an earlier query would be emitted again by
                // ValidateWordParams.
                dicStrikePrice.Clear();

                // Carries the last recogniser's result from one word to the next. Its type and
                // flag decide whether the following word is tried as a scrip name.
                SearchSplit objSearchSplit = new SearchSplit();

                // Count is re-read on every pass, so EXCHANGE words appended by
                // AddExchangeWordIfScripCode during the loop are visited too. They arrive already
                // marked recognised and are skipped at the next check.
                for (int iCount = 0; iCount < _SmartSearchViewModel.lstSearchWords.Count; iCount++)
                {
                    // All updates go to the first word in the list with the same text, so repeated
                    // words share one SearchWord. Once that word is recognised, every later repeat
                    // is skipped by the check below.
                    SearchWord objSearchWord_Dup = _SmartSearchViewModel.lstSearchWords.FirstOrDefault(x => x.Word == _SmartSearchViewModel.lstSearchWords[iCount].Word);

                    if (objSearchWord_Dup.IsPerfectWordRecognised)
                    {
                        continue;
                    }

                    // A word counted more than once first goes to the view model's
                    // numeric-duplicate check. If that check reports it as handled as a strike
                    // price, the word is left untouched here.
                    if (objSearchWord_Dup.WordCount.Count > 1)
                    {
                        if (_SmartSearchViewModel.CheckIfNumericWordDup_StrikePrice(objSearchWord_Dup))
                        {
                            continue;
                        }
                    }

                    // The scrip lookup runs only when the carried split is NONE or an unrecognised
                    // scrip name. A recognised scrip leaves SCRIPNAME with the flag set, and a
                    // word recognised by a later stage leaves its own type, so in both cases the
                    // next word goes straight to the month check. Example: in ABC CE, once ABC is
                    // recognised, CE skips the scrip lookup, fails ConvertMonth and is then
                    // matched by ConvertOption.
                    if (objSearchSplit.KeyWordType == KeyWordType.NONE || (objSearchSplit.KeyWordType == KeyWordType.SCRIPNAME && !objSearchSplit.IsPerfectWordRecognised))
                    {
                        // An exact match on code or short name comes first. The formatted-name
                        // lookup runs only if that fails, and on success it returns the scrip's
                        // short name as the keyword.
                        objSearchSplit = GetSplitScripname(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());

                        if (!objSearchSplit.IsPerfectWordRecognised)
                        {
                            objSearchSplit = GetSplitWordHashtag(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                        }

                        // A matching word is still held back here in three cases: a number
                        // followed by a PARTIALSCRIPKEYWORD word, an EVENTKEYWORD word in an
                        // event-type module, or a NEWSKEYWORD word in the NEWS module.
                        bool IsPartialScrip = CheckIfOnlyPartialScrip(_SmartSearchViewModel.lstSearchWords, iCount, sSmartSearchInput);

                        // On success the word text becomes the split's KeyWord, which for a
                        // formatted-name match is the short name. A repeated word is also reported
                        // to the view model's numeric list.
                        if (objSearchSplit.IsPerfectWordRecognised && !IsPartialScrip)
                        {
                            objSearchWord_Dup.IsPerfectWordRecognised = true;
                            objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                            objSearchWord_Dup.Word = objSearchSplit.KeyWord;
                            if (objSearchWord_Dup.WordCount.Count > 1)
                            {
                                _SmartSearchViewModel.AddNumericWordList(objSearchWord_Dup.WordCount);
                            }
                            //ALFA-7207 We should not overwrite segment  
                            if (!IsExchangeName(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper()) || sSmartSearchInput.Modules.Count() == 0 || (sSmartSearchInput.Modules.Count() > 0 && sSmartSearchInput.Modules.First().Module != SS_Modules.ONECLICKFILTER))
                            {
                                continue;
                            }
                        }
                    }

                    // Matches expiry-type aliases such as CURRENTMONTH. The word keeps its
                    // original text, and ValidateWordParams maps it through dicExpiryType again
                    // later.
                    objSearchSplit = ConvertMonth(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                    if (objSearchSplit.IsPerfectWordRecognised)
                    {
                        objSearchWord_Dup.IsPerfectWordRecognised = true;
                        objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                        if (objSearchWord_Dup.WordCount.Count > 1)
                        {
                            _SmartSearchViewModel.AddNumericWordList(objSearchWord_Dup.WordCount);
                        }
                        continue;
                    }

                    // Matches option aliases. As with months, the original text stays and is
                    // mapped again in ValidateWordParams.
                    objSearchSplit = ConvertOption(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                    if (objSearchSplit.IsPerfectWordRecognised)
                    {
                        objSearchWord_Dup.IsPerfectWordRecognised = true;
                        objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                        if (objSearchWord_Dup.WordCount.Count > 1)
                        {
                            _SmartSearchViewModel.AddNumericWordList(objSearchWord_Dup.WordCount);
                        }
                        continue;
                    }

                    // Matches dated expiries such as 15/03/2024. Unlike the month and option
                    // cases, the word is rewritten to the normalised day-month-year form built by
                    // GetSplitExpiryDate.
                    objSearchSplit = GetSplitExpiryDate(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                    if (objSearchSplit.IsPerfectWordRecognised)
                    {
                        objSearchWord_Dup.Word = objSearchSplit.KeyWord;
                        objSearchWord_Dup.IsPerfectWordRecognised = true;
                        objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                        continue;
                    }

                    // Words appended by AddExchangeWordIfScripCode have WordNumber -1, so they are
                    // never taken as strike prices and never expanded again. Position 0, the first
                    // word, is rejected inside GetSplitStrikePrice.
                    if (_SmartSearchViewModel.lstSearchWords[iCount].WordNumber != -1)
                    {
                        // This succeeds only when the number is a strike of a scrip word already
                        // classified, so a strike must come after its scrip in the query. A match
                        // also records the strike in dicStrikePrice.
                        objSearchSplit = GetSplitStrikePrice(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper(), _SmartSearchViewModel.lstSearchWords[iCount].WordNumber);
                        if (objSearchSplit.IsPerfectWordRecognised)
                        {
                            objSearchWord_Dup.IsPerfectWordRecognised = true;
                            objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                            continue;
                        }

                        // A number that is not a strike adds a synthetic EXCHANGE word for the
                        // first master that holds that code. The current word itself stays
                        // unclassified and continues to the money-type check.
                        AddExchangeWordIfScripCode(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper(), _SmartSearchViewModel.lstSearchWords[iCount].WordNumber);
                    }

                    // Matches only exact SS_MoneyType names. If that fails, the branch below sorts
                    // original words into exchange names and free text.
                    objSearchSplit = GetSplitMoneyType(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                    if (objSearchSplit.IsPerfectWordRecognised)
                    {
                        objSearchWord_Dup.IsPerfectWordRecognised = true;
                        objSearchWord_Dup.KeyWordType = objSearchSplit.KeyWordType;
                        if (objSearchWord_Dup.WordCount.Count > 1)
                        {
                            _SmartSearchViewModel.AddNumericWordList(objSearchWord_Dup.WordCount);
                        }
                    }
                    else if (objSearchWord_Dup.WordNumber != -1)
                    {
                        bool IsExchange = IsExchangeName(_SmartSearchViewModel.lstSearchWords[iCount].Word.ToUpper());
                        if (IsExchange)
                        {
                            objSearchWord_Dup.IsPerfectWordRecognised = true;
                            objSearchWord_Dup.KeyWordType = KeyWordType.EXCHANGE;
                        }
                        else
                        {
                            objSearchWord_Dup.IsPerfectWordRecognised = false;
                            objSearchWord_Dup.KeyWordType = KeyWordType.UTEXT;
                        }
                    }
                }

                // This retyping must run before AddRemainingParametersInInput, because that method
                // collects SCRIPNAME and EXCHANGE words by their type.
                ValidateAllWordsTogether(ref sSmartSearchInput);
                AddRemainingParametersInInput(ref sSmartSearchInput, _SmartSearchViewModel.lstSearchWords);
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + ex.ToString(), LogType.Exception);
            }
        }

        // When several scrip names are given and only some of them are exchange names, the first one is taken as the exchange
        private void ValidateAllWordsTogether(ref SmartSearchInput sSmartSearchInput)
        {
            List<string> arrExchange = new List<string>();

            // Only words currently typed SCRIPNAME are considered, including those whose text was
            // replaced by a short name during recognition.
            List<SearchWord> lstScripWords = _SmartSearchViewModel.lstSearchWords.Where(x => x.KeyWordType == KeyWordType.SCRIPNAME).ToList();

            // A single scrip word is never retyped, even when its text is an exchange name.
            if (lstScripWords.Count > 1)
            {
                for (int i = 0; i < lstScripWords.Count; i++)
                {
                    if (CheckIfExchangeName(lstScripWords[i].Word))
                    {
                        arrExchange.Add(lstScripWords[i].Word);
                    }
                }

                if (arrExchange.Count > 0)
                {
                    // Example: scrip words ABC and NSEEQ give arrExchange = [NSEEQ]; since 1 < 2,
                    // NSEEQ becomes EXCHANGE and ABC stays a scrip. Nothing changes when every
                    // scrip word, or none, is an exchange name. Only the first exchange name is
                    // retyped, even when there are several.
                    if (arrExchange.Count < lstScripWords.Count)
                    {
                        _SmartSearchViewModel.lstSearchWords.FirstOrDefault(x => x.KeyWordType == KeyWordType.SCRIPNAME && x.Word == arrExchange[0]).KeyWordType = KeyWordType.EXCHANGE;
                    }
                }
            }
        }

        /// <summary>
        /// A public entry to the exact key test on dicExchange. Callers pass upper-cased text.
        /// </summary>
        public bool CheckIfExchangeName(string sWord)
        {
            return IsExchangeName(sWord);
        }

        /// <summary>
        /// Tells AnalyzeSentences to hold back a word that matched a scrip. This happens for a
        /// number whose next word contains PARTIALSCRIPKEYWORD, for an EVENTKEYWORD word when the
        /// first module is EARNINGS, CORPORATEACTIONS, NEWS or MACROEVENTS, and for a NEWSKEYWORD
        /// word when the first module is NEWS. Any exception is logged and yields false.
        /// </summary>
        private bool CheckIfOnlyPartialScrip(List<SearchWord> lstWords, int iCount, SmartSearchInput objSmartSearchInput)
        {
            bool bPartialScrip = false;
            try
            {
                int iValue = 0;
                // Only whole integers take the partial-scrip path. The index check covers the last
                // word, which has no next word.
                if (int.TryParse(lstWords[iCount].Word.ToUpper(), out iValue))
                {
                    if (lstWords.Count > iCount + 1)
                    {
                        if (lstWords[iCount + 1].Word.ToUpper().Contains("PARTIALSCRIPKEYWORD"))
                        {
                            bPartialScrip = true;
                        }
                    }
                }
                else
                {
                    if (lstWords[iCount].Word.ToUpper() == "EVENTKEYWORD"
                        && (objSmartSearchInput.Modules[0].Module == SS_Modules.EARNINGS || objSmartSearchInput.Modules[0].Module == SS_Modules.CORPORATEACTIONS
                        || objSmartSearchInput.Modules[0].Module == SS_Modules.NEWS || objSmartSearchInput.Modules[0].Module == SS_Modules.MACROEVENTS))
                    {
                        bPartialScrip = true;
                    }
                    else if (lstWords[iCount].Word.ToUpper() == "NEWSKEYWORD" && objSmartSearchInput.Modules.Count() > 0 && objSmartSearchInput.Modules[0].Module == SS_Modules.NEWS)
                    {
                        bPartialScrip = true;
                    }
                }
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]-[CheckIfOnlyPartialScrip]" + ex.ToString(), LogType.Exception);
            }
            return bPartialScrip;
        }

        /// <summary>
        /// Turns the classified words into ScripDetail entries on the input. Scrip words are
        /// gathered with names first, and exchange words are mapped through dicExchange. If
        /// ValidateWordParams returns true with results, the exchange list becomes NF alone and
        /// those results are added. Otherwise each listed exchange searches its own master, and
        /// with no exchange word every symbol is searched across all masters in turn. Matched words
        /// are then marked recognised, and unrecognised single-occurrence words are reported.
        /// </summary>
        private void AddRemainingParametersInInput(ref SmartSearchInput objSmartSearchInput, List<SearchWord> lstSearchWords_X)
        {
            List<string> arrExchange = new List<string>();
            List<string> arrSymbol = new List<string>();
            List<string> arrNonNumeric = new List<string>();
            List<string> lstRecognisedScrips = new List<string>();

            // A lazy query, enumerated only at the foreach further down.
            var lstExchangeWords = lstSearchWords_X.Where(x => x.KeyWordType == KeyWordType.EXCHANGE);

            // Taking all scrip name from All search words
            for (int iCounter = 0; iCounter < lstSearchWords_X.Count; iCounter++)
            {
                if (lstSearchWords_X[iCounter].KeyWordType == KeyWordType.SCRIPNAME)
                {
                    int iValue;
                    bool bIsNumber = int.TryParse(lstSearchWords_X[iCounter].Word, out iValue);
                    // SCRIPALIAS is stored as SCRIPALIASNAME, the form used to search the cash
                    // masters. CheckIfSearchWordIsDuplicateScripForStike converts it back with
                    // ConvertAliasName before searching NF.
                    if (lstSearchWords_X[iCounter].Word == "SCRIPALIAS")
                    {
                        lstSearchWords_X[iCounter].Word = "SCRIPALIASNAME";
                    }
                    // Codes stay in arrSymbol, but names are also noted so they can be moved ahead
                    // of codes.
                    if (!bIsNumber)
                    {
                        arrNonNumeric.Add(lstSearchWords_X[iCounter].Word);
                    }
                    arrSymbol.Add(lstSearchWords_X[iCounter].Word);
                }
            }

            // Moving the scrip names that are not codes to the front of the list
            if (arrNonNumeric.Count > 0)
            {
                // Example: arrSymbol [123, ABC, 456, XYZ] with names [ABC, XYZ]. Step 0 moves ABC
                // to index 0, giving [ABC, 123, 456, XYZ]. Step 1 moves XYZ to index 1, giving
                // [ABC, XYZ, 123, 456]. Names keep their relative order, and so do codes.
                for (int i = 0; i < arrNonNumeric.Count; i++)
                {
                    arrSymbol.Remove(arrNonNumeric[i]);
                    arrSymbol.Insert(i, arrNonNumeric[i]);
                }
            }

            // Words typed EXCHANGE by this class either passed IsExchangeName or were created with
            // a dicExchange key, so the indexer finds them. The enum name text is stored so the
            // switch below can parse it back.
            foreach (SearchWord objSearchWord in lstExchangeWords)
            {
                arrExchange.Add(dicExchange[objSearchWord.Word.ToUpper()].ToString());
            }

            List<ScripDetail> lstScrips = new List<ScripDetail>();
            // When derivative parameters are present and resolved scrips exist, any exchange words
            // from the query are dropped. Only the NF branch then runs, and it adds exactly the
            // ValidateWordParams results.
            if (ValidateWordParams(ref lstScrips, arrSymbol, ref lstRecognisedScrips))
            {
                if (lstScrips.Count > 0)
                {
                    arrExchange.Clear();
                    arrExchange.Add(SS_Exchange.NF.ToString());
                }
            }

            if (arrExchange.Count > 0)
            {
                for (int iExchange = 0; iExchange < arrExchange.Count; iExchange++)
                {
                    // Enum.Parse needs arrExchange to hold SS_Exchange names, and both fillers
                    // above store enum names.
                    switch ((SS_Exchange)Enum.Parse(typeof(SS_Exchange), arrExchange[iExchange]))
                    {
                        // Looks each symbol up in NCScripmaster by trimmed short name, or by code
                        // when the symbol parses as an integer. Each hit is recorded for marking
                        // later and added once per code and exchange pair.
                        case SS_Exchange.NC:
                            for (int iSymbol = 0; iSymbol < arrSymbol.Count; iSymbol++)
                            {
                                bool bIsNumber = int.TryParse(arrSymbol[iSymbol], out int iScripCode);

                                string ScripMaster = (from Scrip in MarketData.NCScripmaster.Keys
                                                      where (!bIsNumber ? MarketData.NCScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() : MarketData.NCScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                                      select Scrip).FirstOrDefault();

                                if (!string.IsNullOrEmpty(ScripMaster))
                                {
                                    lstRecognisedScrips.Add(arrSymbol[iSymbol]);
                                    ScripDetail objScripDetail = new ScripDetail();
                                    objScripDetail.Exchange = MarketData.NCScripmaster[ScripMaster].Exchange;
                                    objScripDetail.ScripName = MarketData.NCScripmaster[ScripMaster].Shsrtname;
                                    objScripDetail.Code = MarketData.NCScripmaster[ScripMaster].Shscode;

                                    if (objSmartSearchInput.Scrips.FirstOrDefault(j => j.Code == objScripDetail.Code && j.Exchange == objScripDetail.Exchange) == null)
                                    {
                                        objSmartSearchInput.Scrips.Add(objScripDetail);
                                    }
                                }
                            }
                            break;

                        // Same lookup and de-duplication as the NC branch, against BCScripmaster.
                        case SS_Exchange.BC:
                            for (int iSymbol = 0; iSymbol < arrSymbol.Count; iSymbol++)
                            {
                                bool bIsNumber = int.TryParse(arrSymbol[iSymbol], out int iScripCode);

                                string ScripMaster = (from Scrip in MarketData.BCScripmaster.Keys
                                                      where (!bIsNumber ? MarketData.BCScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() : MarketData.BCScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                                      select Scrip).FirstOrDefault();

                                if (!string.IsNullOrEmpty(ScripMaster))
                                {
                                    lstRecognisedScrips.Add(arrSymbol[iSymbol]);
                                    ScripDetail objScripDetail = new ScripDetail();
                                    objScripDetail.Exchange = MarketData.BCScripmaster[ScripMaster].Exchange;
                                    objScripDetail.ScripName = MarketData.BCScripmaster[ScripMaster].Shsrtname;
                                    objScripDetail.Code = MarketData.BCScripmaster[ScripMaster].Shscode;

                                    if (objSmartSearchInput.Scrips.FirstOrDefault(j => j.Code == objScripDetail.Code && j.Exchange == objScripDetail.Exchange) == null)
                                    {
                                        objSmartSearchInput.Scrips.Add(objScripDetail);
                                    }
                                }
                            }
                            break;

                        // Adds the ValidateWordParams results. With none, it falls back to the
                        // first scrip word: if that word is an integer, its text is used directly
                        // as the NFScripmaster key, and a hit carries the contract's expiry date.
                        case SS_Exchange.NF:
                            if (lstScrips.Count == 0)
                            {
                                SearchWord objScripWord = lstSearchWords_X.FirstOrDefault(j => j.KeyWordType == KeyWordType.SCRIPNAME);
                                if (objScripWord != null)
                                {
                                    // Since the scrip is a number - finding it with scrip code
                                    if (int.TryParse(objScripWord.Word, out int iScripCode))
                                    {
                                        DerScripMaster objDerScripMaster;
                                        if (MarketData.NFScripmaster.TryGetValue(objScripWord.Word, out objDerScripMaster))
                                        {
                                            ScripDetail objScripDetail = new ScripDetail()
                                            {
                                                Exchange = objDerScripMaster.Exchange,
                                                Code = objDerScripMaster.Shscode,
                                                ScripName = objDerScripMaster.Shsrtname,
                                                ExpiryDate = objDerScripMaster.ExpiryDate
                                            };

                                            lstScrips.Add(objScripDetail);
                                        }
                                    }
                                }
                            }

                            objSmartSearchInput.Scrips.AddRange(lstScrips);

                            break;
                        // Same fallback as the NF branch, against BFScripmaster.
                        case SS_Exchange.BF:
                            if (lstScrips.Count == 0)
                            {
                                SearchWord objScripWord = lstSearchWords_X.FirstOrDefault(j => j.KeyWordType == KeyWordType.SCRIPNAME);
                                if (objScripWord != null)
                                {
                                    // Since the scrip is a number - finding it with scrip code
                                    if (int.TryParse(objScripWord.Word, out int iScripCode))
                                    {
                                        DerScripMaster objDerScripMaster;
                                        if (MarketData.BFScripmaster.TryGetValue(objScripWord.Word, out objDerScripMaster))
                                        {
                                            ScripDetail objScripDetail = new ScripDetail()
                                            {
                                                Exchange = objDerScripMaster.Exchange,
                                                Code = objDerScripMaster.Shscode,
                                                ScripName = objDerScripMaster.Shsrtname,
                                                ExpiryDate = objDerScripMaster.ExpiryDate
                                            };

                                            lstScrips.Add(objScripDetail);
                                        }
                                    }
                                }
                            }

                            objSmartSearchInput.Scrips.AddRange(lstScrips);

                            break;

                        // Adds the ValidateWordParams results. Only the first result's exchange is
                        // overwritten, with the exchange of the first NRScripmaster entry.
                        case SS_Exchange.RN:
                            if (lstScrips.Count > 0)
                            {
                                // For Currency Exchange setting the exchange of the currency scrip master
                                ScripDetail CurrencyObj = lstScrips.FirstOrDefault();
                                if (CurrencyObj != null)
                                {
                                    CurrencyObj.Exchange = MarketData.NRScripmaster.Values.FirstOrDefault().Exchange;
                                }
                            }

                            objSmartSearchInput.Scrips.AddRange(lstScrips);

                            break;
                        // Same as the RN branch, taking the exchange from the first RMScripmaster
                        // entry.
                        case SS_Exchange.RM:
                            if (lstScrips.Count > 0)
                            {
                                // For Currency Exchange setting the exchange of the currency scrip master
                                ScripDetail CurrencyObj = lstScrips.FirstOrDefault();
                                if (CurrencyObj != null)
                                {
                                    CurrencyObj.Exchange = MarketData.RMScripmaster.Values.FirstOrDefault().Exchange;
                                }
                            }

                            objSmartSearchInput.Scrips.AddRange(lstScrips);
                            break;

                        // None, MX and NX add nothing.
                        case SS_Exchange.None:
                            break;
                        case SS_Exchange.MX:
                            break;
                        case SS_Exchange.NX:
                            break;
                    }
                }
            }
            else
            {
                // With no exchange word, each symbol is searched in the NC, BC, NF, NR and RM
                // masters in that order, and the first hit wins. Only the two cash masters also
                // match on FormatedName.
                for (int iSymbol = 0; iSymbol < arrSymbol.Count; iSymbol++)
                {
                    bool bIsNumber = int.TryParse(arrSymbol[iSymbol], out int iScripCode);
                    ScripMaster objScripMaster = null;

                    string ScripKey = (from Scrip in MarketData.NCScripmaster.Keys
                                       where (!bIsNumber ? (MarketData.NCScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() || MarketData.NCScripmaster[Scrip].FormatedName == arrSymbol[iSymbol].ToUpper()) : MarketData.NCScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                       select Scrip).FirstOrDefault();
                    if (!string.IsNullOrEmpty(ScripKey))
                    {
                        objScripMaster = MarketData.NCScripmaster[ScripKey];
                    }

                    if (string.IsNullOrEmpty(ScripKey))
                    {
                        ScripKey = (from Scrip in MarketData.BCScripmaster.Keys
                                    where (!bIsNumber ? (MarketData.BCScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() || MarketData.BCScripmaster[Scrip].FormatedName == arrSymbol[iSymbol].ToUpper()) : MarketData.BCScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                    select Scrip).FirstOrDefault();
                        if (!string.IsNullOrEmpty(ScripKey))
                        {
                            objScripMaster = MarketData.BCScripmaster[ScripKey];
                        }
                    }

                    // Fetch From Derivative NFScripMaster
                    if (string.IsNullOrEmpty(ScripKey))
                    {
                        ScripKey = (from Scrip in MarketData.NFScripmaster.Keys
                                    where (!bIsNumber ? MarketData.NFScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() : MarketData.NFScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                    select Scrip).FirstOrDefault();
                        if (!string.IsNullOrEmpty(ScripKey))
                        {
                            objScripMaster = MarketData.NFScripmaster[ScripKey];
                        }
                    }

                    //Fetch From Currency NRScripMaster
                    if (string.IsNullOrEmpty(ScripKey))
                    {
                        ScripKey = (from Scrip in MarketData.NRScripmaster.Keys
                                    where (!bIsNumber ? MarketData.NRScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() : MarketData.NRScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                    select Scrip).FirstOrDefault();
                        if (!string.IsNullOrEmpty(ScripKey))
                        {
                            objScripMaster = MarketData.NRScripmaster[ScripKey];
                        }
                    }

                    //Fetch From Currency RMScripMaster
                    if (string.IsNullOrEmpty(ScripKey))
                    {
                        ScripKey = (from Scrip in MarketData.RMScripmaster.Keys
                                    where (!bIsNumber ? MarketData.RMScripmaster[Scrip].Shsrtname.Trim() == arrSymbol[iSymbol].ToUpper() : MarketData.RMScripmaster[Scrip].Shscode == arrSymbol[iSymbol])
                                    select Scrip).FirstOrDefault();
                        if (!string.IsNullOrEmpty(ScripKey))
                        {
                            objScripMaster = MarketData.RMScripmaster[ScripKey];
                        }
                    }

                    // A name match sets only ScripName; exchange and code are set just for numeric
                    // symbols. The duplicate check compares all three fields.
                    if (objScripMaster != null)
                    {
                        ScripDetail objScripDetail = new ScripDetail();
                        if (bIsNumber)
                        {
                            objScripDetail.Exchange = objScripMaster.Exchange;
                            objScripDetail.Code = objScripMaster.Shscode;
                        }
                        objScripDetail.ScripName = objScripMaster.Shsrtname;

                        if (objSmartSearchInput.Scrips.FirstOrDefault(j => j.Code == objScripDetail.Code && j.ScripName == objScripDetail.ScripName && j.Exchange == objScripDetail.Exchange) == null)
                        {
                            objSmartSearchInput.Scrips.Add(objScripDetail);
                        }
                    }
                }
            }

            // Marks symbols matched in the NC and BC branches, together with those reported back
            // by ValidateWordParams. The first word with that text is the one updated.
            for (int iCounter = 0; iCounter < lstRecognisedScrips.Count; iCounter++)
            {
                lstSearchWords_X.FirstOrDefault(j => j.Word == lstRecognisedScrips[iCounter]).IsPerfectWordRecognised = true;
            }

            // Only words with exactly one WordCount entry are reported. Repeated words and words
            // with no WordCount never reach UnrecognizedWords.
            for (int iCounter = 0; iCounter < lstSearchWords_X.Count; iCounter++)
            {
                if (lstSearchWords_X[iCounter].WordCount != null)
                {
                    if (lstSearchWords_X[iCounter].WordCount.Count == 1)
                    {
                        if (!lstSearchWords_X[iCounter].IsPerfectWordRecognised)
                            objSmartSearchInput.UnrecognizedWords.Add(lstSearchWords_X[iCounter].Word);
                    }
                }
            }
        }

        /// <summary>
        /// Builds derivative or currency scrip requests from the classified words. The first word
        /// of each parameter type (exchange, option, expiry type, date, strike, money type) sets
        /// one shared value. Every scrip found in the NC or BC masters, and every scrip found in
        /// NRScripmaster, yields output entries carrying those values. Returns true when any
        /// parameter beyond the cash default was given. Returns false otherwise, when a required
        /// master is null or empty, or on any exception, which is logged.
        /// </summary>
        private bool ValidateWordParams(ref List<ScripDetail> OutputScrips, List<string> scrip, ref List<string> paramWords)
        {
            try
            {
                List<string> lstCashScrips = new List<string>();
                List<string> lstCurrencyScrips = new List<string>();

                List<string> ExpiryType = new List<string>();
                List<string> ExpiryDate = new List<string>();
                List<string> OptionType = new List<string>();
                List<string> StrikePrice = new List<string>();
                List<string> lstMoneyType = new List<string>();
                List<string> lstInExchange = new List<string>();

                // Deferred queries over the shared word list, one for each keyword type.
                var lstExpiryType = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.EXPIRYTYPE);

                var lstOptionType = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.OPTIONTYPE);

                var lstExpiryDate = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.EXPIRYDATE);

                var lstStrikePrice = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.STRIKEPRICE);

                var lstMoneyTypeword = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.MONEYTYPE);

                var lstInSegment = _SmartSearchViewModel.lstSearchWords.Where(j => j.KeyWordType == KeyWordType.EXCHANGE);

                // The caller's list is reused as the output, so any previous content is dropped
                // first.
                OutputScrips.Clear();

                foreach (SearchWord objSearchWord in lstExpiryType)
                {
                    // Words of these types keep their original text, so the alias is mapped again
                    // here. Upper-casing matches how ConvertMonth and ConvertOption looked the
                    // word up.
                    ExpiryType.Add(dicExpiryType[objSearchWord.Word.ToUpper()].ToString());
                }

                foreach (SearchWord objSearchWord in lstOptionType)
                {
                    OptionType.Add(dicOptionType[objSearchWord.Word.ToUpper()].ToString());
                }

                foreach (SearchWord objSearchWord in lstExpiryDate)
                {
                    ExpiryDate.Add(objSearchWord.Word.ToUpper());
                }

                foreach (SearchWord objSearchWord in lstStrikePrice)
                {
                    StrikePrice.Add(objSearchWord.Word.ToUpper());
                }

                foreach (SearchWord objSearchWord in lstMoneyTypeword)
                {
                    lstMoneyType.Add(objSearchWord.Word.ToUpper());
                }

                foreach (SearchWord objSearchWord in lstInSegment)
                {
                    lstInExchange.Add(objSearchWord.Word.ToUpper());
                }

                // Each is...Default flag stays true while its parameter is absent. Any false flag
                // makes this a derivative request: matched scrips are reported through paramWords
                // and the method returns true.
                bool isCashbyDefault = true;
                string sExchange = string.Empty;

                if (lstInExchange.Count > 0)
                {
                    // Only the first exchange word counts. NF, BF, RN and RM turn off the cash
                    // default and take sExchange from the first entry of that master. A null or
                    // empty master makes the whole method return false. Any other exchange leaves
                    // the cash default on and sExchange empty.
                    SS_Exchange eExchange = dicExchange[lstInExchange.FirstOrDefault()];
                    if (eExchange == SS_Exchange.NF)
                    {
                        if (MarketData.NFScripmaster == null || MarketData.NFScripmaster != null && MarketData.NFScripmaster.Values.Count == 0)
                            return false;
                        sExchange = MarketData.NFScripmaster.Values.FirstOrDefault().Exchange;
                        isCashbyDefault = false;
                    }
                    if (eExchange == SS_Exchange.BF)
                    {
                        if (MarketData.BFScripmaster == null || MarketData.BFScripmaster != null && MarketData.BFScripmaster.Values.Count == 0)
                            return false;
                        sExchange = MarketData.BFScripmaster.Values.FirstOrDefault().Exchange;
                        isCashbyDefault = false;
                    }
                    else if (eExchange == SS_Exchange.RN)
                    {
                        if (MarketData.NRScripmaster == null || MarketData.NRScripmaster != null && MarketData.NRScripmaster.Values.Count == 0)
                            return false;
                        sExchange = MarketData.NRScripmaster.Values.FirstOrDefault().Exchange;
                        isCashbyDefault = false;
                    }
                    else if (eExchange == SS_Exchange.RM)
                    {
                        if (MarketData.RMScripmaster == null || MarketData.RMScripmaster != null && MarketData.RMScripmaster.Values.Count == 0)
                            return false;
                        sExchange = MarketData.RMScripmaster.Values.FirstOrDefault().Exchange;
                        isCashbyDefault = false;
                    }
                }

                // Each parameter keeps only its first word. Example: with option words CALL and
                // PUT, only CALL counts, so eOptionType becomes CE.
                bool isOptionDefault = true;
                SS_OptionType eOptionType = SS_OptionType.NONE;
                if (OptionType.Count > 0)
                {
                    eOptionType = (SS_OptionType)Enum.Parse(typeof(SS_OptionType), OptionType.FirstOrDefault());
                    isOptionDefault = false;
                }

                SS_ExpiryType eExpiryType = SS_ExpiryType.NONE;

                bool isExpiryDefault = true;
                if (ExpiryType.Count > 0)
                {
                    isExpiryDefault = false;
                    eExpiryType = (SS_ExpiryType)Enum.Parse(typeof(SS_ExpiryType), ExpiryType.FirstOrDefault());
                }

                string sDate = string.Empty;
                bool isDateDefaultChecked = true;
                if (ExpiryDate.Count > 0)
                {
                    sDate = ExpiryDate.FirstOrDefault();
                    isDateDefaultChecked = false;
                }

                // The strike text was parsed with float.TryParse when it was recognised, so
                // Convert.ToSingle can read it back. This value is used only for currency scrips;
                // cash scrips take their strikes from dicStrikePrice.
                float fStrikePrice = 0;
                bool isStrikePriceDefChecked = true;
                if (StrikePrice.Count > 0)
                {
                    isStrikePriceDefChecked = false;
                    fStrikePrice = Convert.ToSingle(StrikePrice.FirstOrDefault());
                }

                SS_MoneyType eMoneyTypeword = SS_MoneyType.NONE;
                bool isMoneyDefChecked = true;
                if (lstMoneyType.Count > 0)
                {
                    isMoneyDefChecked = false;
                    // Enum.Parse succeeds because GetSplitMoneyType accepted only exact
                    // SS_MoneyType names.
                    eMoneyTypeword = (SS_MoneyType)Enum.Parse(typeof(SS_MoneyType), lstMoneyType.FirstOrDefault());
                }

                // Cash scrips
                for (int iCounter = 0; iCounter < scrip.Count; iCounter++)
                {
                    // Integers are looked up by code; other text by trimmed short name or by
                    // FormatedName. NCScripmaster is tried first, and BCScripmaster only when NC
                    // has no match.
                    bool bIsNumber = int.TryParse(scrip[iCounter], out int iScripCode);

                    string ScripKey = (from Scrip in MarketData.NCScripmaster.Keys
                                       where (!bIsNumber ? (MarketData.NCScripmaster[Scrip].Shsrtname.Trim() == scrip[iCounter].ToUpper() || MarketData.NCScripmaster[Scrip].FormatedName == scrip[iCounter].ToUpper()) : MarketData.NCScripmaster[Scrip].Shscode == scrip[iCounter])
                                       select Scrip).FirstOrDefault();

                    if (!string.IsNullOrEmpty(ScripKey))
                    {
                        // When any parameter was given, the matched scrip goes back through
                        // paramWords so the caller marks its word as recognised.
                        if (!isCashbyDefault || !isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                        {
                            paramWords.Add(scrip[iCounter]);
                        }

                        // Option, expiry, date, strike or money parameters point an NC scrip at
                        // the NF master's exchange. This overrides any exchange chosen from an
                        // exchange word.
                        if (!isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                        {
                            if (MarketData.NFScripmaster == null || MarketData.NFScripmaster != null && MarketData.NFScripmaster.Values.Count == 0)
                                return false;
                            sExchange = MarketData.NFScripmaster.Values.FirstOrDefault().Exchange;
                        }

                        // If no exchange has been chosen yet, a numeric code takes the exchange of
                        // its own NC entry. A named scrip leaves sExchange empty.
                        if (string.IsNullOrEmpty(sExchange) && bIsNumber)
                        {
                            if (!string.IsNullOrEmpty(ScripKey))
                            {
                                if (MarketData.NCScripmaster.ContainsKey(ScripKey))
                                {
                                    sExchange = MarketData.NCScripmaster[ScripKey].Exchange;
                                }
                            }
                        }
                        lstCashScrips.Add(scrip[iCounter]);
                    }
                    else
                    {
                        ScripKey = (from Scrip in MarketData.BCScripmaster.Keys
                                    where (!bIsNumber ? (MarketData.BCScripmaster[Scrip].Shsrtname.Trim() == scrip[iCounter].ToUpper() || MarketData.BCScripmaster[Scrip].FormatedName == scrip[iCounter].ToUpper()) : MarketData.BCScripmaster[Scrip].Shscode == scrip[iCounter])
                                    select Scrip).FirstOrDefault();

                        if (!string.IsNullOrEmpty(ScripKey))
                        {
                            if (!isCashbyDefault || !isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                            {
                                paramWords.Add(scrip[iCounter]);
                            }

                            // Same rule as for NC scrips, with a BC scrip pointed at the BF
                            // master's exchange.
                            if (!isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                            {
                                if (MarketData.BFScripmaster == null || MarketData.BFScripmaster != null && MarketData.BFScripmaster.Values.Count == 0)
                                    return false;
                                sExchange = MarketData.BFScripmaster.Values.FirstOrDefault().Exchange;
                            }

                            if (string.IsNullOrEmpty(sExchange) && bIsNumber)
                            {
                                if (!string.IsNullOrEmpty(ScripKey))
                                {
                                    if (MarketData.BCScripmaster.ContainsKey(ScripKey))
                                    {
                                        sExchange = MarketData.BCScripmaster[ScripKey].Exchange;
                                    }
                                }
                            }
                            lstCashScrips.Add(scrip[iCounter]);
                        }
                    }
                }

                // Currency scrips
                for (int iCounter = 0; iCounter < scrip.Count; iCounter++)
                {
                    // Currency scrips are collected separately, so one symbol can land in both the
                    // cash and the currency list.
                    bool bIsNumber = int.TryParse(scrip[iCounter], out int iScripCode);

                    string ScripKey = (from Scrip in MarketData.NRScripmaster.Keys
                                       where (!bIsNumber ? MarketData.NRScripmaster[Scrip].Shsrtname.Trim() == scrip[iCounter].ToUpper() : MarketData.NRScripmaster[Scrip].Shscode == scrip[iCounter])
                                       select Scrip).FirstOrDefault();

                    if (!string.IsNullOrEmpty(ScripKey))
                    {
                        if (!isCashbyDefault || !isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                        {
                            paramWords.Add(scrip[iCounter]);
                        }
                        lstCurrencyScrips.Add(scrip[iCounter]);
                    }
                }

                List<ScripDetail> lstOutputScrips = new List<ScripDetail>();

                // Numeric cash scrips are turned back into short names, NC first and then BC.
                // Named ones use their upper-cased text as both the name and the dicStrikePrice
                // key.
                for (int iCounter = 0; iCounter < lstCashScrips.Count; iCounter++)
                {
                    bool bIsNumber = int.TryParse(lstCashScrips[iCounter], out int iScripCode);
                    string sScripName = string.Empty;
                    string sScripKey = string.Empty;

                    if (bIsNumber)
                    {
                        sScripKey = (from Scrip in MarketData.NCScripmaster.Keys
                                     where MarketData.NCScripmaster[Scrip].Shscode == lstCashScrips[iCounter]
                                     select Scrip).FirstOrDefault();
                        if (sScripKey == null)
                        {
                            sScripKey = (from Scrip in MarketData.BCScripmaster.Keys
                                         where MarketData.BCScripmaster[Scrip].Shscode == lstCashScrips[iCounter]
                                         select Scrip).FirstOrDefault();
                            if (sScripKey == null)
                            {
                                sScripName = string.Empty;
                            }
                            else
                            {
                                sScripName = MarketData.BCScripmaster[sScripKey].Shsrtname;
                            }
                        }
                        else
                        {
                            sScripName = MarketData.NCScripmaster[sScripKey].Shsrtname;
                        }
                    }
                    else
                    {
                        sScripKey = lstCashScrips[iCounter].ToUpper();
                        sScripName = lstCashScrips[iCounter].ToUpper();
                    }

                    // Emits one output entry per stored strike. Example: dicStrikePrice[ABC] =
                    // [1500, 1600] yields two ABC entries that differ only in StrikePrice. A scrip
                    // with no stored strike yields one entry without a strike.
                    if (dicStrikePrice.ContainsKey(sScripKey.ToUpper()))
                    {
                        for (int i = 0; i < dicStrikePrice[sScripKey.ToUpper()].Count; i++)
                        {
                            ScripDetail objScrip = new ScripDetail()
                            {
                                Exchange = sExchange,
                                ExpiryType = eExpiryType,
                                ExpiryDate = sDate,
                                Moneyness = eMoneyTypeword,
                                OptionType = eOptionType,
                                ScripName = sScripName,
                                StrikePrice = dicStrikePrice[sScripKey.ToUpper()][i]
                            };

                            lstOutputScrips.Add(objScrip);
                        }
                    }
                    else
                    {
                        ScripDetail objScrip = new ScripDetail()
                        {
                            Exchange = sExchange,
                            ExpiryType = eExpiryType,
                            ExpiryDate = sDate,
                            Moneyness = eMoneyTypeword,
                            OptionType = eOptionType,
                            ScripName = sScripName
                        };

                        lstOutputScrips.Add(objScrip);
                    }
                }

                // Every currency entry carries the first strike word's value as text. With no
                // strike word, fStrikePrice stays 0 and the text is 0.
                for (int iCounter = 0; iCounter < lstCurrencyScrips.Count; iCounter++)
                {
                    bool bIsNumber = int.TryParse(lstCurrencyScrips[iCounter], out int iScripCode);
                    string sScripKey = string.Empty;
                    string sScripName = string.Empty;

                    if (bIsNumber)
                    {
                        sScripKey = (from Scrip in MarketData.NRScripmaster.Keys
                                     where MarketData.NRScripmaster[Scrip].Shscode == lstCurrencyScrips[iCounter]
                                     select Scrip).FirstOrDefault();
                        if (sScripKey == null)
                        {
                            sScripName = string.Empty;
                        }
                        else
                        {
                            sScripName = MarketData.NRScripmaster[sScripKey].Shsrtname;
                        }
                    }
                    else
                    {
                        sScripName = lstCurrencyScrips[iCounter].ToUpper();
                    }

                    ScripDetail objScrip = new ScripDetail()
                    {
                        Exchange = sExchange,
                        ExpiryType = eExpiryType,
                        ExpiryDate = sDate,
                        Moneyness = eMoneyTypeword,
                        OptionType = eOptionType,
                        ScripName = sScripName,
                        StrikePrice = fStrikePrice.ToString()
                    };

                    lstOutputScrips.Add(objScrip);
                }

                // Distinct uses ScripDetail's default equality and keeps entries in first-seen
                // order.
                OutputScrips.AddRange(lstOutputScrips.Distinct().ToList());

                if (!isCashbyDefault || !isOptionDefault || !isExpiryDefault || !isDateDefaultChecked || !isStrikePriceDefChecked || !isMoneyDefChecked)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + ex.ToString(), LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Looks up the upper-cased word exactly in dicExpiryType. On a hit the keyword is the enum
        /// name; for example, CURRENTMONTH gives NEAR.
        /// </summary>
        private SearchSplit ConvertMonth(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();
            if (dicExpiryType.ContainsKey(sWord))
            {
                objSearchSplit.KeyWord = dicExpiryType[sWord].ToString();
                objSearchSplit.KeyWordType = KeyWordType.EXPIRYTYPE;
                objSearchSplit.IsPerfectWordRecognised = true;
                return objSearchSplit;
            }
            else
            {
                objSearchSplit.KeyWordType = KeyWordType.NONE;
                objSearchSplit.IsPerfectWordRecognised = false;
                return objSearchSplit;
            }
        }

        /// <summary>
        /// Same pattern against dicOptionType; for example, PU gives PE and C/P gives CEPE.
        /// </summary>
        private SearchSplit ConvertOption(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();
            if (dicOptionType.ContainsKey(sWord))
            {
                objSearchSplit.KeyWord = dicOptionType[sWord].ToString();
                objSearchSplit.KeyWordType = KeyWordType.OPTIONTYPE;
                objSearchSplit.IsPerfectWordRecognised = true;
                return objSearchSplit;
            }
            else
            {
                objSearchSplit.KeyWordType = KeyWordType.NONE;
                objSearchSplit.IsPerfectWordRecognised = false;
                return objSearchSplit;
            }
        }

        // A scrip code given alone adds a search word for the exchange that holds it
        private SearchSplit AddExchangeWordIfScripCode(string sWord, int iPosition)
        {
            SearchSplit objSearchSplit = new SearchSplit();

            // Codes are compared as int.ToString() text, so a word with leading zeros such as 0123
            // is searched as 123.
            if (int.TryParse(sWord, out int iScripCode))
            {
                var objNCScrip = MarketData.NCScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                // FirstOrDefault over a dictionary returns a default pair when nothing matches,
                // and its Value is null for these reference-type entries.
                if (objNCScrip.Value != null)
                {
                    // The masters are tried in order NC, BC, NF, BF, NR, RM, and only the first
                    // one holding the code adds a word. Each added word's text is a dicExchange
                    // key, which AddRemainingParametersInInput later indexes with.
                    _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "NSEEQ" });
                }
                else
                {
                    var objBCScrip = MarketData.BCScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                    if (objBCScrip.Value != null)
                    {
                        _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "BSEEQ" });
                    }
                    else
                    {
                        var objNFScrip = MarketData.NFScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                        if (objNFScrip.Value != null)
                        {
                            _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "NSEFUTURES" });
                        }
                        else
                        {
                            var objBFScrip = MarketData.BFScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                            if (objBFScrip.Value != null)
                            {
                                _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "BSEFUTURES" });
                            }
                            else
                            {
                                var objNRScrip = MarketData.NRScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                                if (objNRScrip.Value != null)
                                {
                                    _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "RBINSE(N)" });
                                }
                                else
                                {
                                    var objRMScrip = MarketData.RMScripmaster.FirstOrDefault(j => j.Value.Shscode == iScripCode.ToString());
                                    if (objRMScrip.Value != null)
                                    {
                                        _SmartSearchViewModel.lstSearchWords.Add(new SearchWord() { WordNumber = -1, IsPerfectWordRecognised = true, KeyWordType = KeyWordType.EXCHANGE, Word = "RBINSE(FUTURES)" });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The returned split is never recognised; the caller ignores it and relies on the
            // appended word.
            objSearchSplit.KeyWordType = KeyWordType.NONE;
            objSearchSplit.IsPerfectWordRecognised = false;
            return objSearchSplit;
        }

        /// <summary>
        /// Matches only exact SS_MoneyType names. Callers pass upper-cased words, so only enum
        /// names written fully in upper case can match.
        /// </summary>
        public SearchSplit GetSplitMoneyType(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();

            if (Enum.GetNames(typeof(SS_MoneyType)).Contains(sWord))
            {
                objSearchSplit.KeyWord = sWord;
                objSearchSplit.KeyWordType = KeyWordType.MONEYTYPE;
                objSearchSplit.IsPerfectWordRecognised = true;
                return objSearchSplit;
            }

            objSearchSplit.KeyWordType = KeyWordType.NONE;
            objSearchSplit.IsPerfectWordRecognised = false;
            return objSearchSplit;
        }

        /// <summary>
        /// A number becomes a strike when at least one SCRIPNAME word already in the list accepts
        /// it, as decided by CheckIfSearchWordIsDuplicateScripForStike. Each accepting scrip word
        /// gets the value added once to its dicStrikePrice list, keyed by its upper-cased text.
        /// Example: with scrip word ABC and an NF contract named ABC at strike 1500, the word 1500
        /// at position 2 is recognised and dicStrikePrice[ABC] gains 1500.
        /// </summary>
        public SearchSplit GetSplitStrikePrice(string sWord, int iPosition)
        {
            SearchSplit Strike_Price = new SearchSplit();
            Strike_Price.KeyWordType = KeyWordType.NONE;
            Strike_Price.IsPerfectWordRecognised = false;

            // Position 0, the first word, is never a strike. GetSplitScripname passes 1 to bypass
            // this rule.
            if (iPosition == 0)
            {
                return Strike_Price;
            }

            float fData = 0;
            if (!float.TryParse(sWord, out fData))
            {
                return Strike_Price;
            }

            bool b_StrikePrice = false;
            var objScrip = _SmartSearchViewModel.lstSearchWords.Where(x => x.KeyWordType == KeyWordType.SCRIPNAME).ToList<SearchWord>();

            for (int iCount = 0; iCount < objScrip.Count; iCount++)
            {
                SearchWord objSearchWord = objScrip[iCount];
                if (objSearchWord == null)
                {
                    return Strike_Price;
                }

                if (CheckIfSearchWordIsDuplicateScripForStike(objSearchWord, fData))
                {
                    b_StrikePrice = true;
                    if (dicStrikePrice.ContainsKey(objSearchWord.Word.ToUpper()))
                    {
                        // A scrip stores each strike only once, compared as float text.
                        if (!dicStrikePrice[objSearchWord.Word.ToUpper()].Contains(fData.ToString()))
                        {
                            dicStrikePrice[objSearchWord.Word.ToUpper()].Add(fData.ToString());
                        }
                    }
                    else
                    {
                        dicStrikePrice.Add(objSearchWord.Word.ToUpper(), new List<string>() { fData.ToString() });
                    }
                }
            }

            if (b_StrikePrice)
            {
                Strike_Price.KeyWord = sWord;
                Strike_Price.KeyWordType = KeyWordType.STRIKEPRICE;
                Strike_Price.IsPerfectWordRecognised = true;

                return Strike_Price;
            }

            return Strike_Price;
        }

        /// <summary>
        /// Recognises a scrip by code or name without changing the word list. A number is rejected
        /// if it is a strike of an existing scrip word, and that check also records the strike in
        /// dicStrikePrice. It is also rejected if any scrip word already exists. Otherwise it is
        /// matched by code in the NC and BC index masters and in all six scrip masters. Text is
        /// matched against short names in the NC/BC scrip and index masters, or against Name in
        /// NR/RM.
        /// </summary>
        public SearchSplit GetSplitScripname(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();
            objSearchSplit.KeyWordType = KeyWordType.NONE;
            objSearchSplit.IsPerfectWordRecognised = false;

            int iScripCode = 0;
            bool Validate = false;

            if (int.TryParse(sWord, out iScripCode))
            {
                if (GetSplitStrikePrice(sWord, 1).IsPerfectWordRecognised)
                {
                    return objSearchSplit;
                }

                // Once a scrip word exists, later numbers are left for strike or exchange
                // handling, so a query takes at most one scrip code.
                if (_SmartSearchViewModel.lstSearchWords.Where(x => x.KeyWordType == KeyWordType.SCRIPNAME).ToList().Count > 0)
                {
                    return objSearchSplit;
                }

                if (MarketData.NCIndexMaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.BCIndexMaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.NCScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.BCScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.NFScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.BFScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.NRScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
                else if (MarketData.RMScripmaster.Values.FirstOrDefault(j => j.Shscode == sWord) != null)
                {
                    Validate = true;
                }
            }
            else
            {
                // The alias is searched, and returned, in its SCRIPALIASNAME form.
                if (sWord == "SCRIPALIAS")
                {
                    sWord = "SCRIPALIASNAME";
                }

                if (MarketData.NCScripmaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
                if (MarketData.NCIndexMaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
                if (MarketData.BCScripmaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
                if (MarketData.BCIndexMaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
                if (MarketData.NRScripmaster.Values.FirstOrDefault(j => ((DerScripMaster)j).Name.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
                if (MarketData.RMScripmaster.Values.FirstOrDefault(j => ((DerScripMaster)j).Name.ToUpper() == sWord.ToUpper()) != null)
                {
                    Validate = true;
                }
            }

            // KeyWord is the upper-cased word, after any alias rewrite.
            if (Validate)
            {
                objSearchSplit.KeyWord = sWord;
                objSearchSplit.KeyWordType = KeyWordType.SCRIPNAME;
                objSearchSplit.IsPerfectWordRecognised = true;
                return objSearchSplit;
            }

            return objSearchSplit;
        }

        /// <summary>
        /// Matches a word against FormatedName, NC first and then BC, upper-casing both sides. The
        /// scrip's short name is returned as the keyword, so AnalyzeSentences replaces the word
        /// with it. Any exception is logged and yields an unrecognised split.
        /// </summary>
        public SearchSplit GetSplitWordHashtag(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();

            try
            {
                objSearchSplit.KeyWordType = KeyWordType.NONE;
                objSearchSplit.IsPerfectWordRecognised = false;

                bool Validated = false;
                string Name = string.Empty;

                CashScripMaster objScrip = MarketData.NCScripmaster.Values.FirstOrDefault(j => j.FormatedName.ToUpper() == sWord.ToUpper());
                if (objScrip != null)
                {
                    Validated = true;
                    Name = objScrip.Shsrtname;
                }

                if (!Validated)
                {
                    objScrip = MarketData.BCScripmaster.Values.FirstOrDefault(j => j.FormatedName.ToUpper() == sWord.ToUpper());
                    if (objScrip != null)
                    {
                        Validated = true;
                        Name = objScrip.Shsrtname;
                    }
                }

                if (Validated)
                {
                    objSearchSplit.KeyWord = Name;
                    objSearchSplit.KeyWordType = KeyWordType.SCRIPNAME;
                    objSearchSplit.IsPerfectWordRecognised = true;
                    return objSearchSplit;
                }

                return objSearchSplit;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[GetSplitWordHashtag] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return objSearchSplit;
            }
        }

        /// <summary>
        /// Decides whether fData is an acceptable strike for a scrip word. A numeric word is first
        /// turned into a short name through the NC, BC, NR and RM masters by code. A name found in
        /// NC counts when an NF contract with that Name has exactly this StrikePrice; a name found
        /// in BC counts likewise against BF. A name found in NR or RM accepts any number. Float
        /// equality is exact, so 1500 matches a stored 1500 but not 1500.05.
        /// </summary>
        private bool CheckIfSearchWordIsDuplicateScripForStike(SearchWord objSearchWord, float fData)
        {
            string sScripName = string.Empty;
            int iScripCode = 0;

            if (int.TryParse(objSearchWord.Word, out iScripCode))
            {
                CashScripMaster objCashScrip = MarketData.NCScripmaster.Values.FirstOrDefault(j => j.Shscode == objSearchWord.Word);
                if (objCashScrip != null)
                {
                    sScripName = objCashScrip.Shsrtname;
                }
                else
                {
                    objCashScrip = MarketData.BCScripmaster.Values.FirstOrDefault(j => j.Shscode == objSearchWord.Word);
                    if (objCashScrip != null)
                    {
                        sScripName = objCashScrip.Shsrtname;
                    }
                    else
                    {
                        CurrencyScripMaster objCurrencyScrip = MarketData.NRScripmaster.Values.FirstOrDefault(j => j.Shscode == objSearchWord.Word);
                        if (objCurrencyScrip != null)
                        {
                            sScripName = objCurrencyScrip.Shsrtname;
                        }
                        else
                        {
                            objCurrencyScrip = MarketData.RMScripmaster.Values.FirstOrDefault(j => j.Shscode == objSearchWord.Word);
                            if (objCurrencyScrip != null)
                            {
                                sScripName = objCurrencyScrip.Shsrtname;
                            }
                        }
                    }
                }
            }
            else
            {
                sScripName = objSearchWord.Word;
            }

            bool bResult = false;

            if (MarketData.NCScripmaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sScripName.ToUpper()) != null)
            {
                // The NF search uses the SCRIPALIAS form where the cash lookup used
                // SCRIPALIASNAME. The BC check below also uses the converted text.
                sScripName = ConvertAliasName(sScripName);
                if (MarketData.NFScripmaster.Values.Where(j => j.Name.ToUpper() == sScripName.ToUpper()).ToList().FirstOrDefault(j => j.StrikePrice == fData) != null)
                {
                    bResult = true;
                }
            }

            if (MarketData.BCScripmaster.Values.FirstOrDefault(j => j.Shsrtname.ToUpper() == sScripName.ToUpper()) != null)
            {
                if (MarketData.BFScripmaster.Values.Where(j => j.Name.ToUpper() == sScripName.ToUpper()).ToList().FirstOrDefault(j => j.StrikePrice == fData) != null)
                {
                    bResult = true;
                }
            }

            // For currency names, any number counts as a strike without checking a contract.
            if (MarketData.NRScripmaster.Values.FirstOrDefault(j => ((DerScripMaster)j).Name.ToUpper() == sScripName.ToUpper()) != null)
            {
                bResult = true;
            }

            if (MarketData.RMScripmaster.Values.FirstOrDefault(j => ((DerScripMaster)j).Name.ToUpper() == sScripName.ToUpper()) != null)
            {
                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Splits the word on the separator from FetchDefaultMonthForFuture and accepts a day, a
        /// month (number 1–12, or a three-letter name found in the SsLiterals list) and a
        /// four-digit year. Example: 15/03/2024 splits into 15, 03 and 2024; month 3 and year 2024
        /// give 15-, then SsLiterals.MAR, then -2024. A one-digit day such as 5/03/2024 gives
        /// separator 0 and parts 5/, 3/2 and 24, so it does not match.
        /// </summary>
        private SearchSplit GetSplitExpiryDate(string sWord)
        {
            SearchSplit objSearchSplit = new SearchSplit();
            string sSeparator = FetchDefaultMonthForFuture(sWord);

            List<string> lstMonths = new List<string>()
            {
                SsLiterals.JAN, SsLiterals.FEB, SsLiterals.MAR, SsLiterals.APR, SsLiterals.MAY, SsLiterals.JUN,
                SsLiterals.JUL, SsLiterals.AUG, SsLiterals.SEP, SsLiterals.OCT, SsLiterals.NOV, SsLiterals.DEC
            };

            if (sSeparator.Length > 0)
            {
                string[] arrParts = sWord.Split(sSeparator.ToCharArray());
                // A word with fewer than three parts, or with no separator, returns the split
                // without setting its fields.
                if (arrParts.Count() > 2)
                {
                    int iMonth = 0;
                    int iValue = 0;
                    bool bIsNumericMonth = int.TryParse(arrParts[1], out iValue);
                    if (bIsNumericMonth)
                    {
                        iMonth = iValue;
                    }
                    else if (arrParts[1].Trim().Length == 3)
                    {
                        // A text month is found by its position in lstMonths; an unknown name
                        // gives IndexOf -1 plus 1, which is 0, and fails the range check.
                        iMonth = lstMonths.IndexOf(arrParts[1].Trim().ToUpper()) + 1;
                    }

                    int iYear = 0;
                    int.TryParse(arrParts[2], out iYear);
                    // The year must print as four digits, so 24 or 0024 fail while 2024 passes.
                    bool bIsYear = iYear.ToString().Trim().Length == 4;

                    if (iMonth > 0 && iMonth <= lstMonths.Count)
                    {
                        if (bIsYear)
                        {
                            // The day part is kept exactly as typed.
                            objSearchSplit.KeyWord = string.Concat(arrParts[0], "-", lstMonths[iMonth - 1], "-", arrParts[2]);
                            objSearchSplit.KeyWordType = KeyWordType.EXPIRYDATE;
                            objSearchSplit.IsPerfectWordRecognised = true;
                            return objSearchSplit;
                        }
                    }

                    objSearchSplit.KeyWordType = KeyWordType.NONE;
                    objSearchSplit.IsPerfectWordRecognised = false;
                }
            }

            return objSearchSplit;
        }

        /// <summary>
        /// Returns the third character of any word that contains a slash, used as the date
        /// separator. For example, 15/03/2024 gives a slash and 15-03/2024 gives a hyphen. A word
        /// with no slash, or with a slash but under three characters, gives an empty string.
        /// </summary>
        private string FetchDefaultMonthForFuture(string sWord)
        {
            try
            {
                char[] Symbols = "/".ToCharArray();
                if (sWord.IndexOfAny(Symbols) == -1)
                {
                    return string.Empty;
                }
                else if (sWord.Length > 2)
                {
                    char Value = sWord[2];
                    return Value.ToString();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[FetchDefaultMonthForFuture] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// An exact key test on dicExchange. Callers upper-case the word first.
        /// </summary>
        private bool IsExchangeName(string sWord)
        {
            if (dicExchange.ContainsKey(sWord))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the first master whose upper-cased short name equals sWord, checking NC, BC, NF,
        /// BF, RM and then NR; sWord must already be upper-case. It returns the SS_Exchange name
        /// stored under a fixed dicExchange key, so RM gives the MCXCURRENCY value and NR gives the
        /// NSEX value. Returns an empty string when nothing matches or on a logged exception.
        /// </summary>
        public static string GetContractName(string sWord)
        {
            try
            {
                string sReturn = string.Empty;

                if (MarketData.NCScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["NSEEQ"]);
                }
                else if (MarketData.BCScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["BSEEQ"]);
                }
                else if (MarketData.NFScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["NSEFUTURES"]);
                }
                else if (MarketData.BFScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["BSEFUTURES"]);
                }
                else if (MarketData.RMScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["MCXCURRENCY"]);
                }
                else if (MarketData.NRScripmaster.Values.Any(j => j.Shsrtname.ToUpper() == sWord))
                {
                    sReturn = Convert.ToString(SmartSearchParser.dicExchange["NSEX"]);                    
                }
                return sReturn;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[GetContractName] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Rewrites some exchange aliases to another alias text. For NSEEQ, BSEEQ, NSEFUTURES,
        /// BSEFUTURES and RBINSE(FUTURES), the result maps through dicExchange to the same value as
        /// the input. Any other value, including null, is returned as given.
        /// </summary>
        public static string ConvertExchangeToSegmentName(string sWord)
        {
            try
            {
                string sResult = sWord;
                if (sWord != null)
                {
                    switch (sWord)
                    {
                        case "NSEEQ":
                            sResult = "NSECASH";
                            break;

                        case "BSEEQ":
                            sResult = "BSECASH";
                            break;

                        case "NSEFUTURES":
                            sResult = "NOTATIONALSTOCKEXCHANGEINDIALIMITED(CURRENCY)";
                            break;

                        case "BSEFUTURES":
                            sResult = "BSECURRENCY";
                            break;

                        case "RBINSE(FUTURES)":
                            sResult = "NSE(F)-RBI";
                            break;

                        case "MCXCURRENCY":
                            sResult = "MCXCURRENCYSEGMENT";
                            break;

                        case "NSEX":
                            sResult = "NSEXSEGMENT";
                            break;

                        default:
                            sResult = sWord;
                            break;
                    }
                }

                return sResult;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[ConvertExchangeToSegmentName] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return sWord;
            }
        }

        /// <summary>
        /// Reverses the SCRIPALIAS to SCRIPALIASNAME rewrite done in GetSplitScripname and
        /// AddRemainingParametersInInput. Any other text passes through unchanged.
        /// </summary>
        public static string ConvertAliasName(string sWord)
        {
            try
            {
                if (sWord != null)
                {
                    if (sWord == "SCRIPALIASNAME")
                    {
                        return "SCRIPALIAS";
                    }
                }
                return sWord;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[ConvertAliasName] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return sWord;
            }
        }

        /// <summary>
        /// Returns the alias that dicExchange maps to NF when sWord, already upper-case, is a Name
        /// in NFScripmaster. Returns BSECURRENCY, which maps to BF, when it is a Name in
        /// BFScripmaster. Returns an empty string otherwise or on a logged exception.
        /// </summary>
        public static string GetDerivativeSegmentName(string sWord)
        {
            try
            {
                string sResult = string.Empty;
                if (MarketData.NFScripmaster.Values.Any(j => j.Name.ToUpper() == sWord))
                {
                    sResult = "NOTATIONALSTOCKEXCHANGEINDIALIMITED(CURRENCY)";
                }
                else if (MarketData.BFScripmaster.Values.Any(j => j.Name.ToUpper() == sWord))
                {
                    sResult = "BSECURRENCY";
                }
                return sResult;
            }
            catch (Exception ex)
            {
                logNode.Add("[ParseSmartSearchKeyWords]" + "-[GetDerivativeSegmentName] " + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }
    }
}
