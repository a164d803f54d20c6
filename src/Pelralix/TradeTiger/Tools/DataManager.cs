/*
 * Turns the words of a search query into a SmartSearchInput. Each word is classified as a command,
 * scrip name, expiry type, option type, expiry date, strike price, exchange or money type, using
 * static alias tables and the MarketData scrip masters. ComputeRecognitions walks ParamWords,
 * tries the classifiers in a fixed order and records each result on the matching entry of the
 * parent window's lstSearchWords. GetScripsFor then reads those types back from that list, picks
 * exchanges, asks GetCashScrips for derivative and currency rows, and fills ssInput.Scrips and
 * ssInput.UnrecognizedWords. StrikePrice fills _dictStrikePrices for GetCashScrips to read, and
 * ComputeRecognitions clears it at the start of each pass.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Global;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using static Pelralix.TradeTiger.Tools.SSConstants;
    /// <summary>
    /// Works on the parent window's word list rather than a private copy, so every flag it sets
    /// there is visible to the window and to later steps of the same pass.
    /// </summary>
    internal class DataManager
    {
        /// <summary>
        /// Supplies lstSearchWords, which this class reads, rewrites and appends to, plus the
        /// GetAction, IsWordProcessed and RemoveWord callbacks used while classifying.
        /// </summary>
        private SmartSearchWindow _parent;

        /// <summary>
        /// The alias tables are static and shared by every instance. The static constructor fills
        /// them once, and lookups pass the upper-cased word text as the key.
        /// </summary>
        public static Dictionary<string, SS_ExpiryType> _expiryTypes = new Dictionary<string, SS_ExpiryType>();
        public static Dictionary<string, SS_OptionType> _optionTypes = new Dictionary<string, SS_OptionType>();
        public static Dictionary<string, SS_Exchange> _exchangeTypes = new Dictionary<string, SS_Exchange>();
        public static Dictionary<string, SS_Command> _commandTypes = new Dictionary<string, SS_Command>();

        /// <summary>
        /// The words that ComputeRecognitions iterates; the flags, however, are written to the
        /// entries of _parent.lstSearchWords that have the same Text.
        /// </summary>
        private List<SearchWord> _paraSearchWords;
        /// <summary>
        /// Maps the upper-cased text of a scrip-name word to the strike prices found for it, each
        /// stored as float.ToString() and never twice per key. For example, "NIFTY 10000 10500" can
        /// give NIFTY → ["10000", "10500"], which makes GetCashScrips emit one row per price.
        /// </summary>
        private Dictionary<string, List<string>> _dictStrikePrices = new Dictionary<string, List<string>>();

        /// <summary>
        /// Runs Initialize exactly once, before the first use of DataManager, so the alias tables
        /// are full before any lookup.
        /// </summary>
        static DataManager()
        {
            Initialize();
        }
        /// <summary>
        /// Stores the word list and the parent window; no classification happens until
        /// ComputeRecognitions is called.
        /// </summary>
        public DataManager(SmartSearchWindow parent, List<SearchWord> searchWords)
        {
            _paraSearchWords = searchWords;
            _parent = parent;
        }
        public List<SearchWord> ParamWords
        {
            get { return _paraSearchWords; }
            set { _paraSearchWords = value; }
        }
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each alias must appear only once. Several
        /// aliases can map to one exchange; "FNO" and "DER" both map to NF.
        /// </summary>
        private static void Initialize()
        {
            // Command words are stored with mixed-case keys, and the Dictionary uses the default
            // case-sensitive string comparer.
            _commandTypes.Add("Open", SS_Command.Open);
            _commandTypes.Add("Close", SS_Command.Close);
            _commandTypes.Add("Clear", SS_Command.Clear);
            _commandTypes.Add("Login", SS_Command.Login);
            _commandTypes.Add("Logoff", SS_Command.Logoff);
            _commandTypes.Add("Buy", SS_Command.Buy);
            _commandTypes.Add("Sell", SS_Command.Sell); 

            // The value, not the key, is the canonical exchange. GetScripsFor turns exchange words
            // into enum names through this table, so the "NR" word that ExchangeType appends
            // resolves to SS_Exchange.RN, while "NC", "BC", "NF", "BF" and "RM" resolve to
            // themselves.
            _exchangeTypes.Add("NC", SS_Exchange.NC);
            _exchangeTypes.Add("NX", SS_Exchange.NC);
            _exchangeTypes.Add("CASH", SS_Exchange.NC);
            _exchangeTypes.Add("BC", SS_Exchange.BC);
            _exchangeTypes.Add("BSE", SS_Exchange.BC);
            _exchangeTypes.Add("BX", SS_Exchange.BC);
            _exchangeTypes.Add("NF", SS_Exchange.NF);
            _exchangeTypes.Add("FNO", SS_Exchange.NF);
            _exchangeTypes.Add("DER", SS_Exchange.NF);
            _exchangeTypes.Add("BF", SS_Exchange.BF);
            _exchangeTypes.Add("NR", SS_Exchange.RN);
            _exchangeTypes.Add("CURN", SS_Exchange.RN);
            _exchangeTypes.Add("CURRN", SS_Exchange.RN);
            _exchangeTypes.Add("MX", SS_Exchange.RN);
            _exchangeTypes.Add("RM", SS_Exchange.RM);
            _exchangeTypes.Add("CURRM", SS_Exchange.RM);
            _exchangeTypes.Add("CURRMX", SS_Exchange.RM);
            _exchangeTypes.Add("MS", SS_Exchange.RM);

            // The enum name is what GetCashScrips later parses back with Enum.Parse, so each value
            // here must be a member of SS_ExpiryType.
            _expiryTypes.Add("NEAR", SS_ExpiryType.NEAR);
            _expiryTypes.Add("NEXT", SS_ExpiryType.NEXT);
            _expiryTypes.Add("FAR", SS_ExpiryType.FAR);

            // Singular and plural spellings map to one option type, so "FUTURES" and "FUT" give
            // the same filter.
            _optionTypes.Add("FUT", SS_OptionType.FUT);
            _optionTypes.Add("FUTURE", SS_OptionType.FUT);
            _optionTypes.Add("FUTURES", SS_OptionType.FUT);

            _optionTypes.Add("CE", SS_OptionType.CE);
            _optionTypes.Add("CALL", SS_OptionType.CE);
            _optionTypes.Add("CALLS", SS_OptionType.CE);

            _optionTypes.Add("PE", SS_OptionType.PE);
            _optionTypes.Add("PUT", SS_OptionType.PE);
            _optionTypes.Add("PUTS", SS_OptionType.PE);

            // These combined spellings all mean both calls and puts, and map to
            // SS_OptionType.CEPE.
            _optionTypes.Add("CEPE", SS_OptionType.CEPE);
            _optionTypes.Add("CEPECEPE", SS_OptionType.CEPE);
            _optionTypes.Add("CEPECE", SS_OptionType.CEPE);
            _optionTypes.Add("CEPEPE", SS_OptionType.CEPE );
            _optionTypes.Add("CALLPUT", SS_OptionType.CEPE);
            _optionTypes.Add("CALLSPUTS", SS_OptionType.CEPE);
        }
        /// <summary>
        /// Classifies each word in this fixed order: action, scrip name, expiry type, option type,
        /// expiry date, then, for positioned words only, strike price and the exchange side effect,
        /// then money type, and finally exchange alias or plain text. Order matters because
        /// StrikePrice only pairs a number with scrip-name words that were already marked.
        /// "RELIANCE 2500" lets 2500 become a strike once RELIANCE is a ScripName, but in "2500
        /// RELIANCE" no scrip word is marked yet when 2500 is read, and a first word at position 0
        /// is never a strike anyway.
        /// </summary>
        public void ComputeRecognitions(ref SmartSearchInput ssInput)
        {
            // Strike prices from an earlier query would otherwise be attached to scrips in this
            // one.
            _dictStrikePrices.Clear();

            SearchWord searchWord;
            SearchSplit uSplit;
            foreach (var word in ParamWords)
            {
                // Flags are set on the entry in _parent.lstSearchWords with the same Text, not on
                // the iterated word, because GetScripsFor reads that list.
                searchWord = _parent.lstSearchWords.FirstOrDefault(x => x.Text == word.Text);
                // Every word in ParamWords must have an entry with the same Text in
                // lstSearchWords; words already settled, including the appended exchange words,
                // are skipped here.
                if (searchWord.IsProcessed)
                    continue;
                // A word that occurs at several positions is classified once; later copies are
                // skipped after the parent reports it done.
                if (searchWord.Indexes.Count > 1 && _parent.IsWordProcessed(searchWord))
                    continue;
                // Matching a command also runs the parent's GetAction with the current input
                // before the word is marked.
                uSplit = ActionType(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    _parent.GetAction(ssInput, uSplit);
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    // For a repeated word, all of its positions are handed to the parent's
                    // RemoveWord, so the copies do not go through classification again.
                    if (searchWord.Indexes.Count > 1)
                        _parent.RemoveWord(searchWord.Indexes);
                    continue;
                }
                // A numeric word that StrikePrice would accept is rejected here, so it can still
                // be recognized as a strike further down.
                uSplit = ScripName(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    if (searchWord.Indexes.Count > 1)
                        _parent.RemoveWord(searchWord.Indexes);
                    continue;
                }
                uSplit = ExpiryType(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    if (searchWord.Indexes.Count > 1)
                        _parent.RemoveWord(searchWord.Indexes);
                    continue;

                }
                uSplit = OptionType(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    if (searchWord.Indexes.Count > 1)
                        _parent.RemoveWord(searchWord.Indexes);
                    continue;

                }
                // A recognized date replaces the word's text with the normalized day-MON-year
                // form, which GetCashScrips then reads as the expiry date. Repeated dates are not
                // passed to RemoveWord.
                uSplit = ExpiryDate(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    searchWord.Text = uSplit.UValue;
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    continue;

                }
                // Words with Index -1 are the exchange words that ExchangeType appends. They skip
                // strike and exchange handling.
                if (word.Index != -1)
                {
                    // The word's own position is passed so that StrikePrice can reject a number in
                    // the first position.
                    uSplit = StrikePrice(word.Text.ToUpper(), word.Index);
                    if (uSplit.IsValid)
                    {
                        searchWord.IsProcessed = true;
                        searchWord.SearchType = uSplit.KeyWordType;
                        continue;
                    }
                    // The result of ExchangeType is ignored; it is called only to append an
                    // exchange word when the number is a known scrip code, and control then falls
                    // through to MoneyType.
                    ExchangeType(word.Text.ToUpper(), word.Index);
                }
                // Money types are matched against the SS_MoneyType enum names, and the upper-cased
                // text is compared as it stands.
                uSplit = MoneyType(word.Text.ToUpper());
                if (uSplit.IsValid)
                {
                    searchWord.IsProcessed = true;
                    searchWord.SearchType = uSplit.KeyWordType;
                    if (searchWord.Indexes.Count > 1)
                        _parent.RemoveWord(searchWord.Indexes);
                }
                else if (!uSplit.IsValid)
                {
                    if (searchWord.Index != -1)
                    {
                        // An exchange alias such as "FNO" or "BSE" is marked Exchange, so
                        // GetScripsFor reads it as an exchange choice.
                        if (IsExchange(word.Text.ToUpper()))
                        {
                            searchWord.IsProcessed = true;
                            searchWord.SearchType = KeyWordType.Exchange;
                        }
                        else
                        {
                            // Text matched by nothing is left unprocessed as UText; GetScripsFor
                            // later reports it as unrecognized unless a scrip lookup claims it.
                            searchWord.IsProcessed = false;
                            searchWord.SearchType = KeyWordType.UText;
                        }
                    }
                }
            }
            // The full lstSearchWords is used, including the exchange words that ExchangeType
            // appended during the loop above.
            GetScripsFor(ref ssInput, _parent.lstSearchWords);
        }
        /// <summary>
        /// Builds ssInput.Scrips from the classified words. Scrip names and exchange choices are
        /// collected first. GetCashScrips is asked for filtered derivative or currency rows, then
        /// each chosen exchange adds its matches; with no exchange, the masters are searched in
        /// turn. Finally, words matched by a scrip lookup are marked processed, and unmarked
        /// single-position words are reported as unrecognized.
        /// </summary>
        private void GetScripsFor(ref SmartSearchInput ssInput, List<SearchWord> searchWords)
        {
            List<string> indices = new List<string>();
            List<string> scripNames = new List<string>();
            List<string> recognizedNames = new List<string>();
            for (int i = 0; i < searchWords.Count; i++)
            {
                if (searchWords[i].SearchType == KeyWordType.ScripName)
                    scripNames.Add(searchWords[i].Text);
            }
            // Exchange word texts are mapped through the alias table to canonical enum names.
            // "FNO" and "DER" both become "NF", and duplicates are kept, so one exchange can be
            // handled more than once.
            foreach (var search in searchWords.Where(ContainsAct))
            {
                indices.Add(_exchangeTypes[search.Text.ToUpper()].ToString());
            }
            List<ScripDetail> cashScrips = new List<ScripDetail>();
            // GetCashScrips fills cashScrips even when it returns false; only the return value
            // decides whether the exchange list is replaced.
            bool isCash = GetCashScrips(ref cashScrips, scripNames, ref recognizedNames);
            if (isCash)
            {
                // When filtered rows exist, the exchange list becomes just "NF", so the NF case
                // below is the one that adds them. For example, "RELIANCE CE NEAR" has no exchange
                // word but does have filters, so it ends up with indices ["NF"].
                if (cashScrips.Count > 0)
                {
                    indices.Clear();
                    indices.Add("NF");
                }
            }
            if (indices.Count > 0)
            {
                for (int i = 0; i < indices.Count; i++)
                {
                    // Every entry came from the alias values or the "NF" literal, so each is a
                    // member name of SS_Exchange.
                    SS_Exchange index = (SS_Exchange)Enum.Parse(typeof(SS_Exchange), indices[i]);
                    switch (index)
                    {
                        case SS_Exchange.NC:
                            // Each scrip name takes the first NC master entry that IsScripMatch
                            // accepts; a numeric name is compared with the scrip code, any other
                            // name with the trimmed master name.
                            for (int uPosIndex = 0; uPosIndex < scripNames.Count; uPosIndex++)
                            {
                                int code = 0;
                                bool isCode = int.TryParse(scripNames[uPosIndex], out code);
                                string scripKey = MarketData.NCScripmaster.Keys.Where(key => IsScripMatch(MarketData.NCScripmaster[key], scripNames[uPosIndex], isCode)).FirstOrDefault();
                                if (!string.IsNullOrEmpty(scripKey))
                                {
                                    recognizedNames.Add(scripNames[uPosIndex]);
                                    ScripDetail sDetail = new ScripDetail();
                                    sDetail.ExchangeCode = MarketData.NCScripmaster[scripKey].ExchangeCode;
                                    sDetail.ScripName = MarketData.NCScripmaster[scripKey].Name;
                                    sDetail.ScripCode = MarketData.NCScripmaster[scripKey].ScripCode;

                                    // A scrip with the same name and code already in the input is
                                    // not added again, so repeated exchange entries do not
                                    // duplicate rows.
                                    ScripDetail existItem = ssInput.Scrips.FirstOrDefault(x =>
                                        x.ScripName == sDetail.ScripName && x.ScripCode == sDetail.ScripCode);
                                    if (existItem == null)
                                        ssInput.Scrips.Add(sDetail);
                                }
                            }
                            break;
                        case SS_Exchange.BC:
                            for (int uPosIndex = 0; uPosIndex < scripNames.Count; uPosIndex++)
                            {
                                int code = 0;
                                bool isCode = int.TryParse(scripNames[uPosIndex], out code);
                                string scripKey = MarketData.BCScripmaster.Keys.Where(key => IsScripMatch(MarketData.BCScripmaster[key], scripNames[uPosIndex], isCode)).FirstOrDefault();
                                if (!string.IsNullOrEmpty(scripKey))
                                {
                                    recognizedNames.Add(scripNames[uPosIndex]);
                                    ScripDetail sDetail = new ScripDetail();
                                    sDetail.ExchangeCode = MarketData.BCScripmaster[scripKey].ExchangeCode;
                                    sDetail.ScripName = MarketData.BCScripmaster[scripKey].Name;
                                    sDetail.ScripCode = MarketData.BCScripmaster[scripKey].ScripCode;

                                    ScripDetail existItem = ssInput.Scrips.FirstOrDefault(x =>
                                        x.ScripName == sDetail.ScripName && x.ScripCode == sDetail.ScripCode);
                                    if (existItem == null)
                                        ssInput.Scrips.Add(sDetail);
                                }
                            }
                            break;
                        case SS_Exchange.NF:
                            // With no filtered rows, the first ScripName word is used only if its
                            // text is numeric and is itself a key of NFScripmaster; that one entry
                            // is then added, including its expiry date.
                            if (cashScrips.Count == 0)
                            {
                                SearchWord word = searchWords.FirstOrDefault<SearchWord>(ContainsScpN);
                                if(word != null)
                                {
                                    int code;
                                    bool isCode = int.TryParse(word.Text, out code);
                                    if(isCode)
                                    {
                                        DerScripMaster droScrip;
                                        bool isSuccess = MarketData.NFScripmaster.TryGetValue(word.Text, out droScrip);
                                        if(isSuccess)
                                        {
                                            ScripDetail sDetail = new ScripDetail();
                                            sDetail.ExchangeCode = droScrip.ExchangeCode;
                                            sDetail.ScripCode = droScrip.ScripCode;
                                            sDetail.ScripName = droScrip.Name;
                                            sDetail.ExpiryDate = droScrip.ExpiryDate;
                                            cashScrips.Add(sDetail);
                                        }
                                    }

                                }
                            }
                           
                            // Unlike the NC and BC cases, these rows are appended without checking
                            // for existing entries.
                            ssInput.Scrips.AddRange(cashScrips);
                            break;
                        case SS_Exchange.BF:
                            for (int uPosIndex = 0; uPosIndex < scripNames.Count; uPosIndex++)
                            {
                                int code = 0;
                                bool isCode = int.TryParse(scripNames[uPosIndex], out code);
                                string scripKey = MarketData.BCScripmaster.Keys.Where(key => IsScripMatch(MarketData.BCScripmaster[key], scripNames[uPosIndex], isCode)).FirstOrDefault();
                                if (!string.IsNullOrEmpty(scripKey))
                                {
                                    recognizedNames.Add(scripNames[uPosIndex]);
                                    ScripDetail sDetail = new ScripDetail();
                                    sDetail.ExchangeCode = MarketData.BCScripmaster[scripKey].ExchangeCode;
                                    sDetail.ScripName = MarketData.BCScripmaster[scripKey].Name;
                                    sDetail.ScripCode = MarketData.BCScripmaster[scripKey].ScripCode;

                                    ScripDetail existItem = ssInput.Scrips.FirstOrDefault(x =>
                                        x.ScripName == sDetail.ScripName && x.ScripCode == sDetail.ScripCode);
                                    if (existItem == null)
                                        ssInput.Scrips.Add(sDetail);
                                }
                            }
                            break;
                        case SS_Exchange.RN:
                            // Only the first row gets the exchange code, and that code is taken
                            // from the first NR master entry; the rest keep the code GetCashScrips
                            // gave them.
                            if (cashScrips.Count > 0)
                            {
                                ScripDetail scrip = cashScrips.FirstOrDefault();
                                if(scrip != null)
                                {
                                    scrip.ExchangeCode = MarketData.NRScripmaster.Values.FirstOrDefault().ExchangeCode;
                                }
                            }
                            ssInput.Scrips.AddRange(cashScrips);
                            break;
                        case SS_Exchange.RM:
                            if (cashScrips.Count > 0)
                            {
                                ScripDetail scrip = cashScrips.FirstOrDefault();
                                if (scrip != null)
                                {
                                    scrip.ExchangeCode = MarketData.RMScripmaster.Values.FirstOrDefault().ExchangeCode;
                                }
                            }
                            ssInput.Scrips.AddRange(cashScrips);
                            break;
                    }
                }
            }
            else
            {
                // With no exchange chosen, the masters are searched in the order NC, BC, NF, NR,
                // RM, and the first one with a match supplies the scrip.
                for (int i = 0; i < scripNames.Count; i++)
                {
                    int code = 0;
                    bool isCode = int.TryParse(scripNames[i], out code);

                    ScripMaster sMaster = null;
                    string scripKey = MarketData.NCScripmaster.Keys.Where(key => IsScripMatch(MarketData.NCScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                    if (!string.IsNullOrEmpty(scripKey))
                    {
                        sMaster = MarketData.NCScripmaster[scripKey];
                    }
                    if (string.IsNullOrEmpty(scripKey))
                    {
                        scripKey = MarketData.BCScripmaster.Keys.Where(key => IsScripMatch(MarketData.BCScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                        if (!string.IsNullOrEmpty(scripKey))
                        {
                            sMaster = MarketData.BCScripmaster[scripKey];
                        }
                    }
                    if (string.IsNullOrEmpty(scripKey))
                    {
                        scripKey = MarketData.NFScripmaster.Keys.Where(key => IsScripMatch(MarketData.NFScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                        if (!string.IsNullOrEmpty(scripKey))
                        {
                            sMaster = MarketData.NFScripmaster[scripKey];
                        }
                    }
                    if (string.IsNullOrEmpty(scripKey))
                    {
                        scripKey = MarketData.NRScripmaster.Keys.Where(key => IsScripMatch(MarketData.NRScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                        if (!string.IsNullOrEmpty(scripKey))
                        {
                            sMaster = MarketData.NRScripmaster[scripKey];
                        }
                    }
                    if (string.IsNullOrEmpty(scripKey))
                    {
                        scripKey = MarketData.RMScripmaster.Keys.Where(key => IsScripMatch(MarketData.RMScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                        if (!string.IsNullOrEmpty(scripKey))
                        {
                            sMaster = MarketData.RMScripmaster[scripKey];
                        }
                    }
                    if (sMaster != null)
                    {
                        ScripDetail sDetail = new ScripDetail();
                        // Exchange and scrip codes are copied only for numeric words. A match by
                        // name fills only ScripName, so two name matches differ by name alone in
                        // the check below.
                        if (isCode)
                        {
                            sDetail.ExchangeCode = sMaster.ExchangeCode;
                            sDetail.ScripCode = sMaster.ScripCode;
                        }
                        sDetail.ScripName = sMaster.Name;

                        ScripDetail existItem = ssInput.Scrips.FirstOrDefault(x =>
                            x.ScripName == sDetail.ScripName && x.ExchangeCode == sDetail.ExchangeCode && x.ScripCode == sDetail.ScripCode);
                        if (existItem == null)
                            ssInput.Scrips.Add(sDetail);
                    }
                }
            }
            // Names that matched a master in an exchange case or in GetCashScrips are marked
            // processed here. The entry is found by exact Text, so the first entry with that text
            // is the one flagged.
            for (int i = 0; i < recognizedNames.Count; i++)
            {
                SearchWord recognizedWord = searchWords.FirstOrDefault(x => x.Text == recognizedNames[i]);
                recognizedWord.IsProcessed = true;
            }
            for (int i = 0; i < searchWords.Count; i++)
            {
                if (searchWords[i].Indexes != null)
                {
                    // Only words seen at exactly one position are reported. Repeated words and
                    // words whose Indexes is null are left out.
                    if (searchWords[i].Indexes.Count == 1)
                    {
                        if (!searchWords[i].IsProcessed)
                        {
                            ssInput.UnrecognizedWords.Add(searchWords[i].Text);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds derivative and currency rows from the filter words in lstSearchWords. A scrip
        /// name found in NC becomes a cash name and gets one row per stored strike price, or a
        /// single "ALL" row. A name found in NR becomes a currency row carrying the first
        /// strike-price word. The result is true when an NF, RN or RM exchange word or any filter
        /// word is present, and false otherwise. It is also false when a needed master is empty, or
        /// when an exception is caught and logged.
        /// </summary>
        private bool GetCashScrips(ref List<ScripDetail> cashScrips, List<string> scripNames, ref List<string> recognizedNames)
        {
            try
            {
                List<string> cashNames = new List<string>();
                List<string> currencyNames = new List<string>();
                List<string> expiryTypes = new List<string>();
                List<string> expiryDates = new List<string>();
                List<string> optionTypes = new List<string>();
                List<string> strikePrices = new List<string>();
                List<string> moneyTypes = new List<string>();
                List<string> exchanges = new List<string>();

                // The caller's list is cleared first, so on an early false return it stays empty.
                cashScrips.Clear();
                // Expiry and option words are turned into canonical enum names through the alias
                // tables, which lets "CALLS" and "CE" both parse to SS_OptionType.CE below.
                foreach (var word in _parent.lstSearchWords.Where(ContainsExTy))
                {
                    expiryTypes.Add(_expiryTypes[word.Text.ToUpper()].ToString());
                }
                foreach (var word in _parent.lstSearchWords.Where(ContainsOpTy))
                {
                    optionTypes.Add(_optionTypes[word.Text.ToUpper()].ToString());
                }
                foreach (var word in _parent.lstSearchWords.Where(ContainsEpD))
                {
                    expiryDates.Add(word.Text.ToUpper());
                }
                foreach (var word in _parent.lstSearchWords.Where(ContainsSP))
                {
                    strikePrices.Add(word.Text.ToUpper());
                }
                foreach (var word in _parent.lstSearchWords.Where(ContainsMT))
                {
                    moneyTypes.Add(word.Text.ToUpper());
                }
                foreach (var word in _parent.lstSearchWords.Where(ContainsExchg))
                {
                    exchanges.Add(word.Text.ToUpper());
                }

                bool noExchange = true;
                string exchangeCode = string.Empty;
                if (exchanges.Count > 0)
                {
                    // The word text is looked up in the exchange alias table. Only NF, RN and RM
                    // set an exchange code, and each returns false when its master has no entries.
                    SS_Exchange exchange = _exchangeTypes[exchanges.FirstOrDefault()];
                    if (exchange == SS_Exchange.NF)
                    {
                        if (MarketData.NFScripmaster == null || MarketData.NFScripmaster.Values.Count == 0)
                        {
                            return false;
                        }
                        exchangeCode = MarketData.NFScripmaster.Values.FirstOrDefault().ExchangeCode;
                        noExchange = false;
                    }
                    else if (exchange == SS_Exchange.RN)
                    {
                        if (MarketData.NRScripmaster == null || MarketData.NRScripmaster.Values.Count == 0)
                        {
                            return false;
                        }
                        exchangeCode = MarketData.NRScripmaster.Values.FirstOrDefault().ExchangeCode;
                        noExchange = false;
                    }
                    else if (exchange == SS_Exchange.RM)
                    {
                        if (MarketData.RMScripmaster == null || MarketData.RMScripmaster.Values.Count == 0)
                        {
                            return false;
                        }
                        exchangeCode = MarketData.RMScripmaster.Values.FirstOrDefault().ExchangeCode;
                        noExchange = false;
                    }
                }
                // For every filter, only the first word of its kind is used; further option types,
                // dates or strike words are ignored here.
                bool noOptionType = true;
                SS_OptionType optionType = SS_OptionType.NONE;
                if (optionTypes.Count > 0)
                {
                    optionType = (SS_OptionType)Enum.Parse(typeof(SS_OptionType), optionTypes.FirstOrDefault());
                    noOptionType = false;
                }
                SS_ExpiryType expiryType = SS_ExpiryType.NONE;
                bool noExpiryType = true;
                if (expiryTypes.Count > 0)
                {
                    noExpiryType = false;
                    expiryType = (SS_ExpiryType)Enum.Parse(typeof(SS_ExpiryType), expiryTypes.FirstOrDefault());
                }
                string expiryDate = string.Empty;
                bool noExpiryDate = true;
                if (expiryDates.Count > 0)
                {
                    expiryDate = expiryDates.FirstOrDefault();
                    noExpiryDate = false;
                }
                // The currency rows get this value through float.ToString(), so with no strike
                // word their StrikePrice is "0".
                float strikePrice = 0f;
                bool noStrikePrice = true;
                if (strikePrices.Count > 0)
                {
                    noStrikePrice = false;
                    strikePrice = float.Parse(strikePrices.FirstOrDefault());
                }
                SS_MoneyType moneyType = SS_MoneyType.NONE;
                bool noMoneyType = true;
                if (moneyTypes.Count > 0)
                {
                    noMoneyType = false;
                    moneyType = (SS_MoneyType)Enum.Parse(typeof(SS_MoneyType), moneyTypes.FirstOrDefault());
                }
                // Any single filter is enough. "RELIANCE FUT" sets hasFilter through the option
                // type alone, and "RELIANCE" by itself leaves it false.
                bool hasFilter = !noOptionType || !noExpiryType || !noExpiryDate || !noStrikePrice || !noMoneyType;

                for (int i = 0; i < scripNames.Count; i++)
                {
                    int code = 0;
                    bool isCode = int.TryParse(scripNames[i], out code);
                    string scripKey = MarketData.NCScripmaster.Keys.Where(key => IsScripMatch(MarketData.NCScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                    if (!string.IsNullOrEmpty(scripKey))
                    {
                        // A cash name counts as recognized only when the query also names an
                        // exchange or a filter; otherwise the exchange cases in GetScripsFor
                        // decide whether it is recognized.
                        if (!noExchange || hasFilter)
                        {
                            recognizedNames.Add(scripNames[i]);
                        }
                        // With a filter present, the exchange code is replaced by the NF master's
                        // code, which overrides an RN or RM code chosen above.
                        if (hasFilter)
                        {
                            if (MarketData.NFScripmaster == null || MarketData.NFScripmaster.Values.Count == 0)
                            {
                                return false;
                            }
                            exchangeCode = MarketData.NFScripmaster.Values.FirstOrDefault().ExchangeCode;
                        }
                        cashNames.Add(scripNames[i]);
                    }
                }
                // The NR master is checked separately, so a name present in both NC and NR lands
                // in both lists and yields two rows.
                for (int i = 0; i < scripNames.Count; i++)
                {
                    int code = 0;
                    bool isCode = int.TryParse(scripNames[i], out code);
                    string scripKey = MarketData.NRScripmaster.Keys.Where(key => IsScripMatch(MarketData.NRScripmaster[key], scripNames[i], isCode)).FirstOrDefault();
                    if (!string.IsNullOrEmpty(scripKey))
                    {
                        if (!noExchange || hasFilter)
                        {
                            recognizedNames.Add(scripNames[i]);
                        }
                        currencyNames.Add(scripNames[i]);
                    }
                }

                List<ScripDetail> details = new List<ScripDetail>();
                for (int i = 0; i < cashNames.Count; i++)
                {
                    int code = 0;
                    bool isCode = int.TryParse(cashNames[i], out code);
                    string scripName = string.Empty;
                    string scripKey = string.Empty;
                    // A numeric name is turned into the matching NC master key and name; a text
                    // name is used upper-cased as both key and name.
                    if (isCode)
                    {
                        scripKey = MarketData.NCScripmaster.Keys.Where(key => IsScripMatch(MarketData.NCScripmaster[key], cashNames[i], isCode)).FirstOrDefault();
                        if (scripKey == null)
                            scripName = string.Empty;
                        else
                            scripName = MarketData.NCScripmaster[scripKey].Name;
                    }
                    else
                    {
                        scripKey = cashNames[i].ToUpper();
                        scripName = cashNames[i].ToUpper();
                    }
                    // _dictStrikePrices is keyed by upper-cased word text, so a text name finds
                    // the prices that StrikePrice stored for that same word.
                    if (_dictStrikePrices.ContainsKey(scripKey.ToUpper()))
                    {
                        for (int uPosIndex = 0; uPosIndex < _dictStrikePrices[scripKey.ToUpper()].Count; uPosIndex++)
                        {
                            ScripDetail sDetail = new ScripDetail();
                            sDetail.ExchangeCode = exchangeCode;
                            sDetail.ExpiryType = expiryType;
                            sDetail.ExpiryDate = expiryDate;
                            sDetail.MoneyType = moneyType;
                            sDetail.OptionType = optionType;
                            sDetail.ScripName = scripName;
                            // One row per stored price. If NIFTY holds ["10000", "10500"], the
                            // scrip gets two rows that differ only in StrikePrice.
                            sDetail.StrikePrice = _dictStrikePrices[scripKey.ToUpper()][uPosIndex];
                            details.Add(sDetail);
                        }
                    }
                    else
                    {
                        ScripDetail sDetail = new ScripDetail();
                        sDetail.ExchangeCode = exchangeCode;
                        sDetail.ExpiryType = expiryType;
                        sDetail.ExpiryDate = expiryDate;
                        sDetail.MoneyType = moneyType;
                        sDetail.OptionType = optionType;
                        sDetail.ScripName = scripName;
                        // Without recorded prices, a single row asks for every strike with the
                        // literal "ALL".
                        sDetail.StrikePrice = "ALL";
                        details.Add(sDetail);
                    }
                }
                for (int i = 0; i < currencyNames.Count; i++)
                {
                    int code = 0;
                    bool isCode = int.TryParse(currencyNames[i], out code);
                    string scripKey = string.Empty;
                    string scripName = string.Empty;
                    if (isCode)
                    {
                        scripKey = MarketData.NRScripmaster.Keys.Where(key => IsScripMatch(MarketData.NRScripmaster[key], currencyNames[i], isCode)).FirstOrDefault();
                        if (scripKey == null)
                            scripName = string.Empty;
                        else
                            scripName = ((ScripMaster)MarketData.NRScripmaster[scripKey]).Name;
                    }
                    else
                    {
                        scripName = currencyNames[i].ToUpper();
                    }
                    ScripDetail sDetail = new ScripDetail();
                    sDetail.ExchangeCode = exchangeCode;
                    sDetail.ExpiryType = expiryType;
                    sDetail.ExpiryDate = expiryDate;
                    sDetail.MoneyType = moneyType;
                    sDetail.OptionType = optionType;
                    sDetail.ScripName = scripName;
                    sDetail.StrikePrice = strikePrice.ToString();
                    details.Add(sDetail);
                }
                // Distinct compares the rows with ScripDetail's own equality.
                cashScrips.AddRange(details.Distinct().ToList());
                // Rows are handed back either way; the flag only tells GetScripsFor whether to
                // route them through the NF case.
                if (!noExchange || hasFilter)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "GetCashScrips : " + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// For text, the master name is trimmed and compared case-sensitively with the upper-cased
        /// input, so "reliance" matches a master name of " RELIANCE ". For a number, the scrip code
        /// must be equal as a string.
        /// </summary>
        private static bool IsScripMatch(ScripMaster master, string scripName, bool isCode)
        {
            if (!isCode)
            {
                return master.Name.Trim() == scripName.ToUpper();
            }
            return master.ScripCode == scripName;
        }
        /// <summary>
        /// The returned UValue is the SS_Command member name; the word text itself is not kept.
        /// </summary>
        private SearchSplit ActionType(string uText)
        {
            SearchSplit uSplit = new SearchSplit();
            if (_commandTypes.ContainsKey(uText))
            {
                uSplit.UValue = _commandTypes[uText].ToString();
                uSplit.KeyWordType = KeyWordType.Action;
                uSplit.IsValid = true;
                return uSplit;
            }
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            return uSplit;
        }
        private SearchSplit ExpiryType(string uText)
        {
            SearchSplit uSplit = new SearchSplit();
            if (_expiryTypes.ContainsKey(uText))
            {
                uSplit.UValue = _expiryTypes[uText].ToString();
                uSplit.KeyWordType = KeyWordType.ExpiryType;
                uSplit.IsValid = true;
                return uSplit;
            }
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            return uSplit;
        }
        private SearchSplit OptionType(string uText)
        {
            SearchSplit uSplit = new SearchSplit();
            if (_optionTypes.ContainsKey(uText))
            {
                uSplit.UValue = _optionTypes[uText].ToString();
                uSplit.KeyWordType = KeyWordType.OptionType;
                uSplit.IsValid = true;
                return uSplit;
            }
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            return uSplit;
        }
        /// <summary>
        /// Only numeric text is checked, against scrip codes in the order NC, BC, NF, BF, NR, RM.
        /// The first master holding the code adds a recognized exchange word with Index -1 to
        /// lstSearchWords.
        /// </summary>
        private SearchSplit ExchangeType(string text, int uPos)
        {
            SearchSplit uSplit = new SearchSplit();
            int code = 0;
            bool isCode = int.TryParse(text, out code);
            if (isCode)
            {
                if (MarketData.NCScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "NC"
                    });
                }
                else if (MarketData.BCScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "BC"
                    });
                }
                else if (MarketData.NFScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "NF"
                    });
                }
                else if (MarketData.BFScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "BF"
                    });
                }
                else if (MarketData.NRScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "NR"
                    });
                }
                else if (MarketData.RMScripmaster.FirstOrDefault(x => x.Value.ScripCode == code.ToString()).Value != null)
                {
                    _parent.lstSearchWords.Add(new SearchWord()
                    {
                        Index = -1,
                        IsProcessed = true,
                        SearchType = KeyWordType.Exchange,
                        Text = "RM"
                    });
                }
            }
            // The result is always invalid, so ComputeRecognitions goes on to MoneyType even after
            // an exchange word was appended.
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            return uSplit;
        }
        private SearchSplit MoneyType(string uText)
        {
            SearchSplit uSplit = new SearchSplit();
            // The names are compared exactly, so the word must equal an SS_MoneyType member name
            // once it is upper-cased.
            bool isValid = Enum.GetNames(typeof(SS_MoneyType)).Contains(uText);
            if (isValid)
            {
                uSplit.UValue = uText;
                uSplit.KeyWordType = KeyWordType.MoneyType;
                uSplit.IsValid = true;
                return uSplit;
            }
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            return uSplit;
        }
        /// <summary>
        /// Accepts a number when at least one ScripName word in lstSearchWords has a matching
        /// strike in ValidateToFilter, and records the number under each such word. The records
        /// stay in _dictStrikePrices even when this is only a probe from ScripName.
        /// </summary>
        private SearchSplit StrikePrice(string uPos, int position)
        {
            SearchSplit uSplit = new SearchSplit();
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;
            // A number in the first position is never treated as a strike price.
            if (position == 0)
            {
                return uSplit;
            }
            float res = 0;
            // Any float text is accepted as a candidate here; a value such as "2500.0" is stored
            // as "2500" because it goes through res.ToString().
            bool isValid = float.TryParse(uPos, out res);
            if (!isValid)
            {
                return uSplit;
            }
            bool success = false;
            List<SearchWord> searchWords = _parent.lstSearchWords.Where(ContainsSN).ToList();
            for (int t = 0; t < searchWords.Count; t++)
            {
                SearchWord swOptType = searchWords[t];
                if (swOptType == null)
                {
                    return uSplit;
                }
                // Each scrip word is checked on its own, so one price can be stored under several
                // scrips in one pass.
                bool isValidOptType = ValidateToFilter(swOptType, res);
                if (isValidOptType)
                {
                    success = true;
                    if (_dictStrikePrices.ContainsKey(swOptType.Text.ToUpper()))
                    {
                        if (!_dictStrikePrices[swOptType.Text.ToUpper()].Contains(res.ToString()))
                        {
                            _dictStrikePrices[swOptType.Text.ToUpper()].Add(res.ToString());
                        }
                    }
                    else
                    {
                        _dictStrikePrices.Add(swOptType.Text.ToUpper(), new List<string> { res.ToString() });
                    }
                }
            }
            if (success)
            {
                uSplit.UValue = uPos;
                uSplit.KeyWordType = KeyWordType.StrikePrice;
                uSplit.IsValid = true;
                return uSplit;
            }
            return uSplit;
        }
        /// <summary>
        /// A number is first probed as a strike price, with position 1 so the first-position rule
        /// does not block it. If the probe fails, the number is looked up as a scrip code in NC,
        /// BC, NF, NR and RM. Text is matched by name, ignoring case, in NC, BC, NR and RM; NF
        /// names are not searched here.
        /// </summary>
        private SearchSplit ScripName(string uText)
        {
            SearchSplit uSplit = new SearchSplit();
            uSplit.KeyWordType = KeyWordType.None;
            uSplit.IsValid = false;

            int t = 0;
            bool isSuccess = false;
            bool isNumeric = int.TryParse(uText, out t);
            if (isNumeric)
            {
                // This probe also fills _dictStrikePrices on success, and the word then stays
                // unclassified as a scrip name.
                SearchSplit kSplit = StrikePrice(uText, 1);
                if (kSplit.IsValid)
                {
                    return uSplit;
                }
                var scrip1 = MarketData.NCScripmaster.Values.FirstOrDefault(x => x.ScripCode == uText);
                if (scrip1 != null)
                {
                    isSuccess = true;
                }
                else
                {
                    var scrip2 = MarketData.BCScripmaster.Values.FirstOrDefault(x => x.ScripCode == uText);
                    if (scrip2 != null)
                    {
                        isSuccess = true;
                    }
                    else
                    {
                        var scrip3 = MarketData.NFScripmaster.Values.FirstOrDefault(x => x.ScripCode == uText);
                        if (scrip3 != null)
                        {
                            isSuccess = true;
                        }
                        else
                        {
                            var scrip4 = MarketData.NRScripmaster.Values.FirstOrDefault(x => x.ScripCode == uText);
                            if (scrip4 != null)
                            {
                                isSuccess = true;
                            }
                            else
                            {
                                var scrip5 = MarketData.RMScripmaster.Values.FirstOrDefault(x => x.ScripCode == uText);
                                if (scrip5 != null)
                                {
                                    isSuccess = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                var scrip1 = MarketData.NCScripmaster.Values.FirstOrDefault((x) =>
                {
                    return (x.Name.ToUpper() == uText.ToUpper());
                });
                if (scrip1 != null)
                {
                    isSuccess = true;
                }
                var scrip2 = MarketData.BCScripmaster.Values.FirstOrDefault((x) =>
                {
                    return (x.Name.ToUpper() == uText.ToUpper());
                });
                if (scrip2 != null)
                {
                    isSuccess = true;
                }
                var scrip4 = MarketData.NRScripmaster.Values.FirstOrDefault((x) =>
                {
                    return (x.Name.ToUpper() == uText.ToUpper());
                });
                if (scrip4 != null)
                {
                    isSuccess = true;
                }
                var scrip5 = MarketData.RMScripmaster.Values.FirstOrDefault((x) =>
                {
                    return (x.Name.ToUpper() == uText.ToUpper());
                });
                if (scrip5 != null)
                {
                    isSuccess = true;
                }
            }
            if (isSuccess)
            {
                uSplit.UValue = uText;
                uSplit.KeyWordType = KeyWordType.ScripName;
                uSplit.IsValid = true;
                return uSplit;
            }
            return uSplit;
        }
        /// <summary>
        /// Resolves the word to a scrip name, by code lookup in NC, BC, NR and RM for numbers or by
        /// its own text otherwise. It then accepts the price if an NC scrip has an NF row with
        /// exactly that strike, or a BC scrip has a BF row with it. Any price is accepted when the
        /// name exists in NR or RM. For example, RELIANCE with 2500 is true if NF holds a RELIANCE
        /// row whose StrikePrice equals 2500.
        /// </summary>
        private bool ValidateToFilter(SearchWord sWord, float res)
        {
            int t = 0;
            string returnScrip = string.Empty;
            if (int.TryParse(sWord.Text, out t))
            {
                var scrip1 = MarketData.NCScripmaster.Values.FirstOrDefault(x => x.ScripCode == sWord.Text);
                if (scrip1 != null)
                {
                    returnScrip = scrip1.Name;
                }
                else
                {
                    var scrip2 = MarketData.BCScripmaster.Values.FirstOrDefault(x => x.ScripCode == sWord.Text);
                    if (scrip2 != null)
                    {
                        returnScrip = scrip2.Name;
                    }
                    else
                    {
                        var scrip4 = MarketData.NRScripmaster.Values.FirstOrDefault(x => x.ScripCode == sWord.Text);
                        if (scrip4 != null)
                        {
                            returnScrip = ((ScripMaster)scrip4).Name;
                        }
                        else
                        {
                            var scrip5 = MarketData.RMScripmaster.Values.FirstOrDefault(x => x.ScripCode == sWord.Text);
                            if (scrip5 != null)
                            {
                                returnScrip = ((ScripMaster)scrip5).Name;
                            }
                        }
                    }
                }
            }
            else
            {
                returnScrip = sWord.Text;
            }
            bool isSuccess = false;
            var rtScrip6 = MarketData.NCScripmaster.Values.FirstOrDefault(x => x.Name.ToUpper() == returnScrip.ToUpper());
            if (rtScrip6 != null)
            {
                var nfScrip = MarketData.NFScripmaster.Values.Where(x => x.Name.ToUpper() == returnScrip.ToUpper()).ToList();
                // Strikes are compared as floats with exact equality.
                var ns = nfScrip.FirstOrDefault(x => x.StrikePrice == res);
                if (ns != null)
                    isSuccess = true;
            }
            var rtScrip7 = MarketData.BCScripmaster.Values.FirstOrDefault(x => x.Name.ToUpper() == returnScrip.ToUpper());
            if (rtScrip7 != null)
            {
                var bfScrip = MarketData.BFScripmaster.Values.Where(x => x.Name.ToUpper() == returnScrip.ToUpper()).ToList();
                var bs = bfScrip.FirstOrDefault(x => x.StrikePrice == res);
                if (bs != null)
                    isSuccess = true;
            }
            // Currency scrips are not checked against any strike list, so any number next to one
            // is accepted.
            var scrip8 = MarketData.NRScripmaster.Values.FirstOrDefault(x => x.Name.ToUpper() == returnScrip.ToUpper());
            if (scrip8 != null)
            {
                isSuccess = true;
            }
            var scrip9 = MarketData.RMScripmaster.Values.FirstOrDefault(x => x.Name.ToUpper() == returnScrip.ToUpper());
            if (scrip9 != null)
            {
                isSuccess = true;
            }
            return isSuccess;
        }
        /// <summary>
        /// Reads day, month and year split by the first separator found. The month may be a number
        /// from 1 to 12 or a three-letter name, and the year must read back as four digits. The
        /// result is day-MON-year with the day kept as typed, so parts day, "3" and a four-digit
        /// year become day-MAR-year. Text without a separator is returned untouched.
        /// </summary>
        private SearchSplit ExpiryDate(string uText)
        {
            SearchSplit uSplit = new SearchSplit();

            string expDate = GetFilter(uText);

            List<string> months = new List<string>();
            months.Add("JAN");
            months.Add("FEB");
            months.Add("MAR");
            months.Add("APR");
            months.Add("MAY");
            months.Add("JUN");
            months.Add("JUL");
            months.Add("AUG");
            months.Add("SEP");
            months.Add("OCT");
            months.Add("NOV");
            months.Add("DEC");
            if (expDate.Length > 0)
            {
                // Only the separator found first is used, so a text that mixes '-' and '/' keeps
                // the later separator inside a part.
                string[] arrDate = uText.Split(expDate.ToCharArray());
                // Fewer than three parts is not a date; parts beyond the third are ignored.
                if (arrDate.Count() > 2)
                {
                    int uposMon = -1;
                    int monInt = 0;
                    bool isNumber = int.TryParse(arrDate[1], out monInt);
                    if (isNumber)
                    {
                        uposMon = monInt;
                    }
                    else
                    {
                        if (arrDate[1].Trim().Length == 3)
                        {
                            uposMon = months.IndexOf(arrDate[1].Trim().ToUpper());
                        }
                    }
                    int uposYear = 0;
                    int.TryParse(arrDate[2], out uposYear);
                    // The year is validated by the length of its parsed value, so leading zeros or
                    // a non-numeric year (parsed as 0) fail the four-digit check.
                    bool isYear = uposYear.ToString().Trim().Length == 4;
                    // A numeric month is 1-based and checked against the twelve month names; a
                    // named month is a 0-based index that must be found.
                    if (isNumber ? (uposMon > 0 && uposMon <= months.Count) : uposMon >= 0)
                    {
                        if (isYear)
                        {
                            if (isNumber)
                            {
                                uSplit.UValue = arrDate[0] + "-" + months[uposMon - 1] + "-" + arrDate[2];
                            }
                            else
                            {
                                uSplit.UValue = arrDate[0] + "-" + months[uposMon] + "-" + arrDate[2];
                            }
                            uSplit.KeyWordType = KeyWordType.ExpiryDate;
                            uSplit.IsValid = true;
                            return uSplit;
                        }
                    }
                    uSplit.KeyWordType = KeyWordType.None;
                    uSplit.IsValid = false;
                }
            }
            return uSplit;
        }
        private string GetFilter(string uText)
        {
            // The '|' characters are separators too, so '/', '|', '-' and '#' all count.
            string separators = "/|-|#";
            char[] separatorChars = separators.ToCharArray();
            // Only the first separator in the text is returned, as a one-character string; the
            // caller splits on it.
            int index = uText.IndexOfAny(separatorChars);
            if (index == -1)
            {
                return string.Empty;
            }
            char separator = uText[index];
            return separator.ToString();
        }
        /// <summary>
        /// Called with upper-cased text and checks only the keys of the exchange alias table.
        /// </summary>
        private bool IsExchange(string uPos)
        {
            if (_exchangeTypes.ContainsKey(uPos))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This predicate and ContainsExchg both select Exchange words; GetScripsFor uses this one
        /// and GetCashScrips the other.
        /// </summary>
        private static bool ContainsAct(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.Exchange;
        }
        /// <summary>
        /// Same test as ContainsSN; GetScripsFor uses this one to find the first scrip-name word.
        /// </summary>
        private static bool ContainsScpN(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.ScripName;
        }
        private static bool ContainsExTy(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.ExpiryType;
        }
        private static bool ContainsOpTy(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.OptionType;
        }
        private static bool ContainsEpD(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.ExpiryDate;
        }
        private static bool ContainsSP(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.StrikePrice;
        }
        private static bool ContainsMT(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.MoneyType;
        }
        private static bool ContainsExchg(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.Exchange;
        }
        private static bool ContainsSN(SearchWord sword)
        {
            return sword.SearchType == KeyWordType.ScripName;
        }
    }
}
