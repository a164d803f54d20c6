/*
 * Holds the parameters an option chain is opened with, and offers static helpers that decide
 * whether a scrip on an exchange gets an option chain and which instrument types to list for it.
 * Every helper reads the shared static MarketData masters. Cash scrips are keyed by code in the
 * NC/BC masters, derivative contracts in the NF/BF masters are matched by name or code, index
 * masters tell indices apart from stocks, and NR covers MCX. For a cash scrip, the code is first
 * turned into a name through the cash master, and that name is then searched in the derivative
 * master. Exchange aliases share one branch, and failures are swallowed into false, null or true
 * instead of being thrown. GetDistinctFutOptionType then folds the raw instrument types that the
 * other helpers return into display categories.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class OptionChainInfo
    {
        public OptionChainInfo() { }
        public string ScripName { get; set; }
        public string ScripCode { get; set; }
        public string ExchangeName { get; set; }
        /// <summary>
        /// Exchange and CompanyID both read and write ExchangeName, so setting any one of the three
        /// changes what the other two return.
        /// </summary>
        public string Exchange { get { return ExchangeName; } set { ExchangeName = value; } }
        public float LTP { get; set; }
        public int Range { get; set; }
        /// <summary>
        /// Nullable, so null (never set) can be told apart from an explicit false.
        /// </summary>
        public bool? IsGreeksOptSelected { get; set; }
        public string Segment { get; set; }
        public string Expiry { get; set; }
        /// <summary>The same values under the names the action watch and tick query fill.</summary>
        public string CompanyID { get { return ExchangeName; } set { ExchangeName = value; } }
        /// <summary>
        /// Symbol writes through to ScripName and ExpiryDate writes through to Expiry, so a caller
        /// that fills either name pair ends with the same state.
        /// </summary>
        public string Symbol { get { return ScripName; } set { ScripName = value; } }
        public string ExpiryDate { get { return Expiry; } set { Expiry = value; } }
        public string Instrument { get; set; }
        /// <summary>The tick size and option type of the scrip the option chain opens for.</summary>
        public string TickSize { get; set; }
        public string OptionType { get; set; }
        /// <summary>
        /// The strike price is kept as text, while LTP and TradePrice are floats.
        /// </summary>
        public string StrikePrice { get; set; }
        public float TradePrice { get; set; }

        /// <summary>
        /// For cash exchanges the scrip code is resolved to a name, and the chain is enabled only
        /// if some F&amp;O contract carries that name. Futures segments always return true.
        /// Currency, MCX and any unlisted exchange return false, and so does any exception.
        /// </summary>
        public static bool IsEnableOptionChain(string exchange, string scripCode)
        {
            try
            {
                switch (exchange)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                    case ExchangeNames.NSEEquity:
                        {
                            // Without the F&O master loaded no lookup is tried and false is
                            // returned, so the option chain stays hidden until the masters are
                            // ready.
                            if (MarketData.IsNFScripmasterLoaded)
                            {
                                // First scans the cash master for the code and throws
                                // InvalidOperationException when it is absent; the catch below
                                // turns that into false.
                                string scripName = MarketData.NCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                                // For example, if the cash code maps to a name N, the result is
                                // true as soon as any NF entry has Name N. Matching is exact and
                                // case-sensitive string equality.
                                return MarketData.NFScripmaster.Any(pair => pair.Value.Name == scripName);
                            }
                            return false;
                        }
                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        return true;
                    case ExchangeNames.BSEFuture:
                    case ExchangeNames.BFUT:
                        return true;
                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECash:
                    case ExchangeNames.BSEEquity:
                        {
                            if (MarketData.IsBFScripmasterLoaded)
                            {
                                // Same two-step lookup as the NSE branch, but through the BSE cash
                                // and BSE F&O masters.
                                string scripName = MarketData.BCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                                return MarketData.BFScripmaster.Any(pair => pair.Value.Name == scripName);
                            }
                            return false;
                        }
                    // These currency cases are listed only for clarity; they share the default
                    // false.
                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.NSECurrencyFuture:
                    default:
                        return false;

                }


            }
            catch (Exception)
            {
                // Any failure means the option chain is not offered.
                return false;
            }

        }

        /// <summary>
        /// Takes the name directly, so there is no code-to-name step and no First that can throw.
        /// Unlike IsEnableOptionChain, BSE cash names return false here even when the BF master
        /// lists them.
        /// </summary>
        public static bool IsEnableOptionChainScripName(string exchange, string scripName)
        {
            try
            {
                switch (exchange)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                    case ExchangeNames.NSEEquity:
                        {
                            // Only NSE cash names are checked against a derivative master, and
                            // only once that master is loaded.
                            if (MarketData.IsNFScripmasterLoaded)
                                return MarketData.NFScripmaster.Any(pair => pair.Value.Name == scripName);
                            return false;
                        }
                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        return true;
                    case ExchangeNames.BSEFuture:
                    case ExchangeNames.BFUT:
                        return true;
                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.NSECurrencyFuture:
                    default:
                        return false;

                }


            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Returns raw InstType strings for the scrip and never removes duplicates across sources,
        /// because Distinct runs on each source separately. An unlisted exchange or any exception
        /// gives null, which differs from an empty list. The loaded flags are not checked here, so
        /// an unloaded master simply gives fewer types.
        /// </summary>
        public static List<string> GetAllInstrumentType(string exchange, string scripCode)
        {
            try
            {
                string scripName = string.Empty;
                List<string> strTypes = new List<string>();
                MarketIndex optIndex = null;
                switch (exchange)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                    case ExchangeNames.NSEEquity:
                        {
                            // Throws when the code is absent from the NSE cash master, and the
                            // method then returns null.
                            scripName = MarketData.NCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                            if (MarketData.NFScripmaster.Any(pair => pair.Value.Name == scripName))
                            {
                                // The list is still empty at this point, so assigning the F&O
                                // types here loses nothing.
                                strTypes = MarketData.NFScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList();
                            }
                            // A code with no IndexName in the index master is treated as a stock
                            // and also gets its own cash instrument types appended. An index code
                            // keeps only the F&O types of its name.
                            if (string.IsNullOrEmpty(MarketData.NCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.AddRange(MarketData.NCScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            }
                        }
                        break;

                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        {

                            // Futures codes take the types of the contract with that code. Unless
                            // the code names an index in NCIndexMaster, the two option constants
                            // are also appended.
                            strTypes.AddRange(MarketData.NFScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            if (string.IsNullOrEmpty(MarketData.NCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.Add(GeneralMessages.OptionsTradingType);
                                strTypes.Add(GeneralMessages.OptionStock);
                            }
                        }
                        break;

                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECash:
                    case ExchangeNames.BSEEquity:
                        {
                            // BSE mirror of the NSE cash branch; a missing code throws here,
                            // giving null.
                            scripName = MarketData.BCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                            if (MarketData.BFScripmaster.Any(pair => pair.Value.Name == scripName))
                            {
                                strTypes = MarketData.BFScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList();
                            }
                            if (string.IsNullOrEmpty(MarketData.BCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.AddRange(MarketData.BCScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            }
                        }
                        break;

                    case ExchangeNames.BSEFuture:
                    case ExchangeNames.BFUT:
                        {
                            // BSE futures mirror the NSE futures branch, using the BSE F&O and BSE
                            // index masters.
                            strTypes.AddRange(MarketData.BFScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            if (string.IsNullOrEmpty(MarketData.BCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.Add(GeneralMessages.OptionsTradingType);
                                strTypes.Add(GeneralMessages.OptionStock);
                            }
                        }
                        break;

                    case ExchangeNames.MCX:
                    case ExchangeNames.MCXFuture:
                    case ExchangeNames.MCXOption:
                        {
                            // The exchange is rewritten to its market-type form so that it can be
                            // compared with the ExchangeName stored in IndexValues.
                            exchange = GeneralMethod.ConvertExchToMktType(exchange);
                            // If the code is an index for this market type, the types are
                            // collected from NR contracts sharing the index's Name; otherwise they
                            // are collected by the code itself.
                            optIndex = MarketData.IndexValues.Where(e => e.Key == scripCode && e.Value.ExchangeName == exchange).Select(e => e.Value).FirstOrDefault();
                            if (optIndex == null)
                            {
                                strTypes = MarketData.NRScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList();
                            }
                            else
                            {
                                strTypes = MarketData.NRScripmaster.Values.Where(x => x.Name == optIndex.Name).Select(x => x.InstType).Distinct().ToList();
                            }
                        }
                        break;

                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.BSECurrency:
                    case ExchangeNames.NSECurrencyFuture:
                    case ExchangeNames.NSECurrency:
                        // Currency segments always report just OptionStock, without consulting any
                        // master.
                        strTypes.Add(GeneralMessages.OptionStock);
                        break;

                    default:
                        // Unlisted exchanges give null, so callers must check for null before
                        // using the list.
                        return null;
                }
                return strTypes;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same idea as GetAllInstrumentType, but the caller supplies the name, so no cash lookup
        /// can throw. For cash exchanges, the cash types come first and the F&amp;O types follow.
        /// </summary>
        public static List<string> GetInstrumentType(string exchange, string scripName, string scripCode)
        {
            try
            {
                List<string> strTypes = new List<string>();

                switch (exchange)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                    case ExchangeNames.NSEEquity:
                        {
                            // The index test is made on the code. Non-index scrips contribute
                            // their cash instrument types.
                            if (string.IsNullOrEmpty(MarketData.NCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.AddRange(MarketData.NCScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            }
                            if (MarketData.NFScripmaster.Any(pair => pair.Value.Name == scripName))
                                strTypes.AddRange(MarketData.NFScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList());
                        }
                        break;
                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        {
                            // NSE futures match contracts by name, while the BSE futures branch
                            // below matches by code.
                            strTypes.AddRange(MarketData.NFScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList());

                            // Here the index test compares names. If scripName equals any
                            // IndexName in NCIndexMaster, the two option constants are left out.
                            if (!MarketData.NCIndexMaster.Values.Any(e => e.IndexName == scripName))
                            {
                                strTypes.Add(GeneralMessages.OptionsTradingType);
                                strTypes.Add(GeneralMessages.OptionStock);
                            }
                        }
                        break;
                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECash:
                    case ExchangeNames.BSEEquity:
                        {
                            if (string.IsNullOrEmpty(MarketData.BCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.AddRange(MarketData.BCScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());
                            }
                            if (MarketData.BFScripmaster.Any(pair => pair.Value.Name == scripName))
                                strTypes.AddRange(MarketData.BFScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList());
                        }
                        break;
                    case ExchangeNames.BSEFuture:
                    case ExchangeNames.BFUT:
                        {
                            // Matches by code, and tests the code against the BSE index master, as
                            // GetAllInstrumentType does.
                            strTypes.AddRange(MarketData.BFScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.InstType).Distinct().ToList());

                            if (string.IsNullOrEmpty(MarketData.BCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))
                            {
                                strTypes.Add(GeneralMessages.OptionsTradingType);
                                strTypes.Add(GeneralMessages.OptionStock);
                            }
                        }
                        break;
                    case ExchangeNames.MCX:
                    case ExchangeNames.MCXFuture:
                    case ExchangeNames.MCXOption:
                        {
                            exchange = GeneralMethod.ConvertExchToMktType(exchange);

                            // MCX types come from NR contracts whose Name equals scripName, and
                            // replace the empty list.
                            strTypes = MarketData.NRScripmaster.Values.Where(e => e.Name == scripName).Select(e => e.InstType).Distinct().ToList();
                        }
                        break;
                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.BSECurrency:
                    case ExchangeNames.NSECurrencyFuture:
                    case ExchangeNames.NSECurrency:
                        // As in GetAllInstrumentType, currency segments yield only OptionStock.
                        strTypes.Add(GeneralMessages.OptionStock);
                        break;
                    default:
                        return null;
                }
                return strTypes;
            }
            catch (Exception)
            {
                return null;
            }


        }

        /// <summary>
        /// Returns one function type. A cash scrip with F&amp;O contracts gives OptionsTradingType
        /// when it is a stock and Options when it is an index. Futures give the FuncType of the
        /// first contract with the code. MCX and currency give Options. Unlisted exchanges give
        /// OptionsTradingType rather than null.
        /// </summary>
        public static string GetFuncType(string exchange, string scripCode)
        {
            try
            {
                string scripName = string.Empty;
                string strInstType = string.Empty;
                switch (exchange)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                    case ExchangeNames.NSEEquity:
                        {
                            // Throws when the code is not in the cash master; the catch returns
                            // null.
                            scripName = MarketData.NCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                            if (MarketData.NFScripmaster.Any(pair => pair.Value.Name == scripName))
                            {
                                // A code missing from the index master is a stock and gets
                                // OptionsTradingType; a code found there is an index and gets
                                // Options.
                                if (string.IsNullOrEmpty(MarketData.NCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))

                                    strInstType = GeneralMessages.OptionsTradingType;
                                else
                                    strInstType = GeneralMessages.Options;
                            }
                        }
                        break;

                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        {
                            // FirstOrDefault yields null when no F&O contract has this code.
                            return strInstType = MarketData.NFScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.FuncType).FirstOrDefault();
                        }
                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECash:
                    case ExchangeNames.BSEEquity:
                        {
                            // BSE cash mirrors the NSE cash branch, using the BSE masters.
                            scripName = MarketData.BCScripmaster.First(pair => pair.Key == scripCode).Value.ScripName;
                            if (MarketData.BFScripmaster.Any(pair => pair.Value.Name == scripName))
                            {
                                if (string.IsNullOrEmpty(MarketData.BCIndexMaster.Values.Where(e => e.IndexCode == scripCode).Select(e => e.IndexName).FirstOrDefault()))

                                    strInstType = GeneralMessages.OptionsTradingType;
                                else
                                    strInstType = GeneralMessages.Options;
                            }
                        }
                        break;
                    case ExchangeNames.BSEFuture:
                    case ExchangeNames.BFUT:
                        {
                            // Null when no BSE F&O contract has the code.
                            return strInstType = MarketData.BFScripmaster.Values.Where(e => e.ScripCode == scripCode).Select(e => e.FuncType).FirstOrDefault();
                        }
                    case ExchangeNames.MCX:
                    case ExchangeNames.MCXFuture:
                    case ExchangeNames.MCXOption:
                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.BSECurrency:
                    case ExchangeNames.NSECurrencyFuture:
                    case ExchangeNames.NSECurrency:
                        {
                            return strInstType = GeneralMessages.Options;
                        }
                    default:
                        return GeneralMessages.OptionsTradingType;
                }
                // Still empty when the cash scrip has no derivative contracts, which callers can
                // tell apart from the null returned on error.
                return strInstType;
            }
            catch (Exception)
            {

                // Reached mainly when a cash code is missing from its master.
                return null;
            }

        }
        /// <summary>
        /// Maps each raw type to display categories in input order and keeps every repeat. Each
        /// futures type adds two entries, and types that match no case are dropped. For example,
        /// [FutureStock, OptionStock, OptionStock] becomes [Futures, FutureIndex, Options,
        /// Options]. A null list throws, since nothing here catches.
        /// </summary>
        public static List<string> GetDistinctFutOptionType(List<string> liInstype)
        {
            List<string> liFinalInstrument = new List<string>();
            foreach (string strInstType in liInstype)
            {
                switch (strInstType)
                {
                    case GeneralMessages.FuturesTradingType:
                    case GeneralMessages.FutureStock:
                        liFinalInstrument.Add(GeneralMessages.Futures);
                        liFinalInstrument.Add(GeneralMessages.FutureIndex);
                        break;
                    case GeneralMessages.OptionIndex:
                    case GeneralMessages.OptionStock:
                        liFinalInstrument.Add(GeneralMessages.Options);
                        break;
                    case GeneralMessages.OptionsTradingType:
                        // OptionsTradingType is reported as GreeksOption instead of Options.
                        liFinalInstrument.Add(GeneralMessages.GreeksOption);

                        break;

                }
            }
            return liFinalInstrument;
        }

        /// <summary>
        /// True when the scrip name is not in the exchange's scrip master (its reverse master, name
        /// to code); aliases of the same segment read the same master. Unlisted exchanges and
        /// errors return true.
        /// </summary>
        public static bool CheckScripMaster(string exchName, string scripName)
        {
            try
            {
                // NSEEquity and BSEEquity have no case here, so they fall through to true like any
                // unlisted exchange.
                switch (exchName)
                {
                    case ExchangeNames.NSE:
                    case ExchangeNames.NSECash:
                        // The two-letter argument names the segment's master. A null or empty
                        // result means the name was not found, which gives true.
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("NC", scripName));
                    case ExchangeNames.BSE:
                    case ExchangeNames.BSECash:
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("BC", scripName));
                    case ExchangeNames.NSEFuture:
                    case ExchangeNames.FO:
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("NF", scripName));
                    case ExchangeNames.NSECurrencyFuture:
                    case ExchangeNames.NSECurrency:
                    case ExchangeNames.NSECurrencyFut:
                        // All three NSE currency aliases read the NR master.
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("NR", scripName));
                    case ExchangeNames.BSECurrencyFuture:
                    case ExchangeNames.BSECurrency:
                    case ExchangeNames.BSECurrencyFut:
                        // MarketData holds no BSE currency master, so no master is checked here.
                        return string.IsNullOrEmpty(ExchangeNames.BSECurrencyFuture + scripName);
                    case ExchangeNames.MCX:
                    case ExchangeNames.MCXFuture:
                    case ExchangeNames.MCXOption:
                        // All three MCX aliases read the MX master.
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("MX", scripName));
                    case ExchangeNames.NCDEXCommodity:
                    case ExchangeNames.NCDEXCommodityFuture:
                        // Both NCDEX aliases read the NX master.
                        return string.IsNullOrEmpty(XMLSerializationHelper.GetSymbolDataIsinfromSymbol("NX", scripName));
                }
                // Reached by every exchange without a case.
                return true;
            }
            catch (Exception ex)
            {
                // The error is logged with this method's name and then reported as true, so
                // callers cannot tell a failure apart from a name that is not found.
                GeneralException.LogError(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return true;
            }
        }

    }
}
