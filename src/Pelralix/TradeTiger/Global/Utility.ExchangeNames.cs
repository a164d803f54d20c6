/*
 * Converts between the program's exchange identifiers (the ExchangeCode and Exchange enums,
 * Constants.ExCode values, and short, long and order-form exchange name strings) and parses raw
 * text into numbers, flags, seconds and formatted date strings. Each mapper is a standalone switch
 * with exact, case-sensitive string matching. Unmatched input falls through to an empty string,
 * -1, null, ExCode.UnKnown or, for the two order-name mappers, the input itself. The converters
 * wrap their work in try/catch, log any exception through LogHelper.ErrorLogger and return a
 * neutral value instead of throwing. GetDateTimeString passes the static field DFTdtPingTime by
 * reference to FeedHelper.GetDate, so that call may read or replace a value shared across calls.
 */
#region Using specified namespaces

using System;

#endregion

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Gets the exchange for an exchange code.
        /// </summary>
        /// <param name="exchangeCode">The exchange code.</param>
        /// <returns></returns>
        private static Exchange? GetExchange(ExchangeCode exchangeCode)
        {
            // Maps each of the eight ExchangeCode values listed here to its Exchange value; any
            // other code yields null rather than a default exchange, so callers must handle a
            // missing result.
            switch (exchangeCode)
            {
                case ExchangeCode.NC: return Exchange.NSE;
                case ExchangeCode.NF: return Exchange.NSEFO;
                case ExchangeCode.RN: return Exchange.NSECURR;
                case ExchangeCode.BC: return Exchange.BSE;
                case ExchangeCode.BF: return Exchange.BSEFO;
                case ExchangeCode.MX: return Exchange.MCX;
                case ExchangeCode.RM: return Exchange.MCXCURR;
                case ExchangeCode.NX: return Exchange.NCDEX;
                default: return null;
            }
        }

        /// <summary>
        /// Gets the date time string.
        /// </summary>
        /// <param name="dftDate">The DFT date.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static string GetDateTimeString(long dftDate, string format = "dd-MMM-yyyy HH#mm#ss")
        {
            try
            {
                // Zero is treated as "no feed time" and answered with the fixed text Cli_Time,
                // without calling the date helper.
                if (dftDate == 0)
                {
                    return("Cli_Time");
                }
                else
                {
                    #region [ TradeTiger_Working ]
                    // The time is passed by reference together with DFTdtPingTime, so
                    // FeedHelper.GetDate may update that shared field as a side effect of
                    // formatting.
                    DateTime dtDFT = FeedHelper.GetDate(ref DFTdtPingTime, dftDate);
                    // '#' is not a DateTime format specifier, so it is copied literally and then
                    // replaced, giving a plain colon instead of the culture's time separator that
                    // ':' would produce; for example HH#mm#ss formats as 09#15#00 and becomes
                    // 09:15:00.
                    return (dtDFT.ToString(format).Replace('#', ':'));
                    #endregion
                }
            }
            catch (Exception ex)
            { LogHelper.ErrorLogger(GeneralEvents.Reference, string.Format("Utility.GetDateTimeString() - Error while converting DFT DateTime. DFT-{0}.", dftDate), ex); }
            // Reached only after an exception has been logged, so callers can tell a failure
            // (empty string) apart from a zero input (Cli_Time).
            return string.Empty;
        }

        /// <summary>
        /// Converts to timespan.
        /// </summary>
        /// <param name="dftTime">The DFT time.</param>
        /// <returns></returns>
        internal static TimeSpan ConvertToTimespan(long dftTime)
        {
            DateTime retDftTime;
            // Starts at zero so that a failed decode or an exception still returns a valid, empty
            // TimeSpan.
            TimeSpan timeSpan = new TimeSpan(0, 0, 0);
            try
            {
                // The number is turned into its decimal text with "00:00:00" appended (12345
                // becomes "1234500:00:00") before decoding, and only the time-of-day part of the
                // decoded DateTime is kept.
                if (LPEncode.Sconvert_decodeDFTtoDate(dftTime + "00:00:00", out retDftTime))
                    timeSpan = retDftTime.TimeOfDay;
            }
            catch (Exception ex)
            { LogHelper.ErrorLogger(GeneralEvents.Reference, "Utility.ConvertToTimespan() - Error while converting DFT to timespan.", ex); }
            return timeSpan;
        }

        /// <summary>
        /// Converts to double.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static double ConvertToDouble(string param)
        {
            try
            {
                double douParam = 0;
                // Whitespace-only text returns 0 without parsing; a null param throws on Trim,
                // which the catch logs before returning 0.
                if (param.Trim().Length == 0) return douParam;
                // The TryParse result is ignored because a failed parse already leaves douParam at
                // 0; for example "12.50" gives 12.5 and "abc" gives 0. Parsing follows the current
                // culture.
                double.TryParse(param, out douParam);// Converting from string as sometimes point 0 (.00) comes directly from Api.
                return douParam;
            }
            catch (Exception ex) { LogHelper.ErrorLogger(GeneralEvents.Reference, null, ex.DecodeError()); }
            return 0;
        }

        /// <summary>
        /// Converts to decimal.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static decimal ConvertToDecimal(string param)
        {
            try
            {
                decimal douParam = 0.00m;

                // Null returns 0 here, before Trim is reached, so null input never reaches the
                // catch block.
                if (param == null) return douParam;
                if (param == null || param.Trim().Length == 0) return douParam;
                // As in ConvertToDouble, a failed parse leaves 0, so "7.25" gives 7.25 and "n/a"
                // gives 0.
                decimal.TryParse(param, out douParam);// Converting from string as sometimes point 0 (.00) comes directly from Api.
                return douParam;
            }
            catch (Exception ex)
            { LogHelper.ErrorLogger(GeneralEvents.Reference, null, ex.DecodeError()); }
            return 0.00m;
        }

        /// <summary>
        /// Converts to boolean.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static bool ConvertToBoolean(string param)
        {
            try
            {
                // A null param throws on Trim and is logged by the catch, which also ends in
                // false.
                if (param.Trim().Length == 0) return false;
                // Only the exact, case-sensitive text "Y" is true; "y", "Yes" and "1" all fall
                // through to false.
                if (param != null && param == "Y") 
                    return true;
            }
            catch (Exception ex)
            { LogHelper.ErrorLogger(GeneralEvents.Reference, null, ex.DecodeError()); }
            return false;
        }

        /// <summary>
        /// Converts to seconds.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static int ConvertToSeconds(string param)
        {
            try
            {
                int intParam = 0;
                // Empty or whitespace text returns 0; null throws and is answered with 0 by the
                // outer catch.
                if (param.Trim().Length == 0) return intParam;
                string[] lstParam = param.Split(':');
                // Fewer than three colon-separated parts yields 0, and parts beyond the third are
                // ignored: "01:02:03" gives 3 + 2*60 + 1*3600 = 3723, and "1:2:3:4" also gives
                // 3723.
                if (lstParam.Length > 2)
                {
                    try
                    {
                        // Seconds are added first. If minutes or hours fail to parse, the parts
                        // already added are discarded and 0 is returned after the error is logged.
                        intParam = int.Parse(lstParam[2].Trim());
                        intParam += int.Parse(lstParam[1].Trim()) * 60;
                        intParam += int.Parse(lstParam[0].Trim()) * 60 * 60;
                    }
                    catch (Exception ex) { intParam = 0; LogHelper.ErrorLogger(GeneralEvents.Reference, null, ex.DecodeError()); }
                }
                return intParam;
            }
            catch (Exception ex) { LogHelper.ErrorLogger(GeneralEvents.Reference, null, ex.DecodeError()); }
            return 0;
        }

        /// <summary>
        /// Gets the name of the exchange short.
        /// </summary>
        /// <param name="exchCode">The exch code.</param>
        /// <returns></returns>
        public static string GetExchangeShortName(Constants.ExCode exchCode)
        {
            // ExCode.General maps to the one-letter name "G". ExCode.MF and any other value
            // without a case here yield an empty string.
            switch (exchCode)
            {
                case Constants.ExCode.BseCash: return "BSE";
                case Constants.ExCode.BseFNO: return "BSEFO";
                case Constants.ExCode.General: return "G";
                case Constants.ExCode.MCX: return "MCX";
                case Constants.ExCode.MCXCURR: return "MCXCURR";
                case Constants.ExCode.NCDEX: return "NCDEX";
                case Constants.ExCode.NseCash: return "NSE";
                case Constants.ExCode.NseFNO: return "NSEFO";
                case Constants.ExCode.NSECURR: return "NSECURR";
                default: return string.Empty;
            }
        }
       
        /// <summary>
        /// Gets the short name of the exchange.
        /// </summary>
        /// <param name="longExchangeName">Name of the long exchange.</param>
        /// <returns></returns>
        public static string GetShortExchangeName(string longExchangeName)
        {
            // Accepts both long names and names already in short form, so applying it twice gives
            // the same result; "MCX" and "MCXFNO" both become "MCX". Matching is case-sensitive,
            // and null or unknown text yields an empty string.
            switch (longExchangeName)
            {
                case "BSECASH": return "BSE";
                case "BSE": return "BSE";
                case "BSEFNO": return "BSEFO";
                case "NSECASH": return "NSE";
                case "NSE": return "NSE";
                case "NSEFNO": return "NSEFO";
                case "MCX": return "MCX";
                case "MCXFNO": return "MCX";
                case "NSECURR": return "NSECURR";
                case "MCXCURR": return "MCXCURR";
                case "NCDEXFO": return "NCDEX";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Gives the same short names that GetExchange's enum values stand for, so an ExchangeCode
        /// can be turned into a name by chaining the two.
        /// </summary>
        public static string GetShortExchangeName(Exchange exchage)
        {
            switch (exchage)
            {
                case Exchange.NSE: return "NSE";
                case Exchange.BSE: return "BSE";
                case Exchange.NSEFO: return "NSEFO";
                case Exchange.BSEFO: return "BSEFO";
                case Exchange.MCX: return "MCX";
                case Exchange.NCDEX: return "NCDEX";
                case Exchange.NSECURR: return "NSECURR";
                case Exchange.MCXCURR: return "MCXCURR";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The positions 0 to 7 exist only in these cases, in this order, and do not follow
        /// alphabetical order; changing them changes the index every caller gets. Short names and
        /// "MCXFNO" are not recognised and return -1.
        /// </summary>
        public static int GetIndexOfExchangeName(string longExchangeName)
        {
            switch (longExchangeName)
            {
                case "NSECASH": return 0;
                case "BSECASH": return 1;
                case "NSEFNO": return 2;
                case "MCX": return 3;
                case "NCDEXFO": return 4;
                case "BSEFNO": return 5;
                case "NSECURR": return 6;
                case "MCXCURR": return 7;
                default: return -1;
            }
        }

        /// <summary>
        /// Gets the name of the long exchange for mkt index.
        /// </summary>
        /// <param name="shortExchangeName">Short name of the exchange.</param>
        /// <returns></returns>
        public static string GetLongExchangeNameForMktIndex(string shortExchangeName)
        {
            // Accepts short names only, so passing a long name such as "NSECASH" returns an empty
            // string. GetLongExchangeName accepts both forms.
            switch (shortExchangeName)
            {
                case "NSE": return "NSECASH";
                case "BSE": return "BSECASH";
                case "NSEFO": return "NSEFNO";
                case "BSEFO": return "BSEFNO";
                case "NSECURR": return "NSECURR";
                case "MCX": return "MCX";
                case "MCXCURR": return "MCXCURR";
                case "NCDEX": return "NCDEXFO";
                default: return string.Empty;
            }
        }
        
        /// <summary>
        /// Gets the name of the long exchange.
        /// </summary>
        /// <param name="shortExchangeName">Short name of the exchange.</param>
        /// <returns></returns>
        public static string GetLongExchangeName(string shortExchangeName)
        {
            // Long names map to themselves, so input already in long form passes through
            // unchanged. "MF" becomes "MCX", while "MCXFNO" has no case and yields an empty
            // string.
            switch (shortExchangeName)
            {
                case "NSE": return "NSECASH";
                case "NSECASH": return "NSECASH";
                case "NSEFO": return "NSEFNO";
                case "NSEFNO": return "NSEFNO";
                case "BSE": return "BSECASH";
                case "BSECASH": return "BSECASH";
                case "BSEFO": return "BSEFNO";
                case "BSEFNO": return "BSEFNO";
                case "MCX": return "MCX";
                case "NCDEX": return "NCDEXFO";
                case "NCDEXFO": return "NCDEXFO";
                case "MF": return "MCX";
                case "NSECURR": return "NSECURR";
                case "MCXCURR": return "MCXCURR";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gets the name of the long exchange.
        /// </summary>
        /// <param name="exchange">The exchange code.</param>
        /// <returns></returns>
        public static string GetLongExchangeName(Constants.ExCode exchange)
        {
            // ExCode.General gives "General" and ExCode.MF gives "MF". Feeding that "MF" back into
            // the string overload of GetLongExchangeName yields "MCX", not "MF".
            switch (exchange)
            {
                case Constants.ExCode.BseCash: return "BSECASH";
                case Constants.ExCode.BseFNO: return "BSEFNO";
                case Constants.ExCode.General: return "General";
                case Constants.ExCode.MCX: return "MCX";
                case Constants.ExCode.NCDEX: return "NCDEXFO";
                case Constants.ExCode.NseCash: return "NSECASH";
                case Constants.ExCode.NseFNO: return "NSEFNO";
                case Constants.ExCode.MF: return "MF";
                case Constants.ExCode.NSECURR: return "NSECURR";
                case Constants.ExCode.MCXCURR: return "MCXCURR";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gets the segment exchange wise.
        /// </summary>
        /// <param name="longExchangeName">Name of the long exchange.</param>
        /// <returns></returns>
        public static string GetSegmentExchangeWise(string longExchangeName)
        {
            // Only long names are recognised, and both NSEFNO and BSEFNO report the segment text
            // "NSEFNO". Currency exchanges, short names and anything unmatched get an empty
            // string.
            switch (longExchangeName)
            {
                case "BSECASH":
                case "NSECASH":
                    return "CASHMKT";
                case "NSEFNO":
                case "BSEFNO":
                    return "NSEFNO";
                case "MCX":
                case "NCDEXFO":
                case "MCXFNO":
                    return "COMMODITY";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Unlike the other mappers, unmatched names are returned as given rather than as an empty
        /// string. MCX becomes "MCXFNO", and NSECURR is sent as "NSEFNO".
        /// </summary>
        public static string GetExchangeNameForOrder(string exchangeShortName)
        {
            string exchange = string.Empty;
            switch (exchangeShortName)
            {
                case "NSE": exchange = "NSECASH"; break;
                case "NSEFO": exchange = "NSEFNO"; break;
                case "BSE": exchange = "BSECASH"; break;
                case "BSEFO": exchange = "BSEFNO"; break;
                case "MCX": exchange = "MCXFNO"; break;
                case "NCDEX": exchange = "NCDEXFO"; break;
                case "NSECURR": exchange = "NSEFNO"; break;
                case "MCXCURR": exchange = "MCXCURR"; break;
                default: exchange = exchangeShortName; break;
            }
            return exchange;
        }

        /// <summary>
        /// Identical to GetExchangeNameForOrder except that NSECURR keeps its own name "NSECURR"
        /// instead of becoming "NSEFNO".
        /// </summary>
        public static string GetExchangeNameForOrderNew(string exchangeShortName)
        {
            string exchange = string.Empty;
            switch (exchangeShortName)
            {
                case "NSE": exchange = "NSECASH"; break;
                case "NSEFO": exchange = "NSEFNO"; break;
                case "BSE": exchange = "BSECASH"; break;
                case "BSEFO": exchange = "BSEFNO"; break;
                case "MCX": exchange = "MCXFNO"; break;
                case "NCDEX": exchange = "NCDEXFO"; break;
                case "NSECURR": exchange = "NSECURR"; break;
                case "MCXCURR": exchange = "MCXCURR"; break;
                default: exchange = exchangeShortName; break;
            }
            return exchange;
        }

        /// <summary>
        /// Accepts long, short and order-form names (MCXFNO as well as MCX) for the same code.
        /// "MF", "General" and anything unmatched, including differently cased text, return
        /// ExCode.UnKnown.
        /// </summary>
        public static Constants.ExCode GetExchangeCode(string exchName)
        {
            switch (exchName)
            {
                case "NSECASH":
                case "NSE":
                    return Constants.ExCode.NseCash;
                case "NSEFNO":
                case "NSEFO":
                    return Constants.ExCode.NseFNO;
                case "BSECASH":
                case "BSE":
                    return Constants.ExCode.BseCash;
                case "BSEFNO":
                case "BSEFO":
                    return Constants.ExCode.BseFNO;
                case "MCXFNO":
                case "MCX":
                    return Constants.ExCode.MCX;
                case "NCDEXFO":
                case "NCDEX":
                    return Constants.ExCode.NCDEX;
                case "NSECURR":
                    return Constants.ExCode.NSECURR;
                case "MCXCURR":
                    return Constants.ExCode.MCXCURR;
                default: return Constants.ExCode.UnKnown;
            }
        }
    }
 }
