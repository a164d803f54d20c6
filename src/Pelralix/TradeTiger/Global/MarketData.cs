/*
 * Keeps the application's static market reference data and resolves a scrip's display name.
 * Dictionaries keyed by exchange code hold ADS data, master versions, market status, holidays and
 * special days. Dictionaries keyed by string hold each exchange's scrip master, a reverse string
 * map per exchange, and the index group and index masters. GetScripName looks a code up through
 * this class's FetchScrip (the Scripmaster alias names MarketData itself) and casts the result to
 * that exchange's master type to read a name. All fields are public, static and mutable, and all
 * start empty except DicScripMaping.
 */
using System;
using System.Collections.Generic;
using PrivoLin;
using Scripmaster = Pelralix.TradeTiger.Global.MarketData;
using DevExpress.Xpf.Grid;
namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        public static Dictionary<string, MarketIndex> IndexValues = new Dictionary<string, MarketIndex>();
        public static Dictionary<Constants.ExCode, MarketADS> ADS = new Dictionary<Constants.ExCode, MarketADS>();
        /// <summary>
        /// Scrip master version per exchange code, held as a long.
        /// </summary>
        public static Dictionary<Constants.ExCode, long> ScripMasterVersion = new Dictionary<Constants.ExCode, long>();
        public static Dictionary<Constants.ExCode, Constants.Status> MarketStatus = new Dictionary<Constants.ExCode, Constants.Status>();
        /// <summary>
        /// Holiday list per exchange, each day held as an int.
        /// </summary>
        public static Dictionary<Constants.ExCode,List<int>> HolidayMaster=new Dictionary<Constants.ExCode,List<int>>();
        public static Dictionary<Constants.ExCode, List<SpecialDaysData>> LstSpecialDaysData = new Dictionary<Constants.ExCode, List<SpecialDaysData>>();
        /// <summary>
        /// One scrip master dictionary per exchange code in its name. The value type follows the
        /// segment: cash for NC and BC, derivatives for NF and BF, currency for NR and RM,
        /// commodity for MX and NX, and MFMaster for MF. GetScripName casts to the same type for
        /// each exchange.
        /// </summary>
        public static Dictionary<string, CashScripMaster> NCScripmaster = new Dictionary<string, CashScripMaster>();
        public static Dictionary<string, DerScripMaster> NFScripmaster = new Dictionary<string, DerScripMaster>();
        public static Dictionary<string, CurrencyScripMaster> NRScripmaster = new Dictionary<string, CurrencyScripMaster>();
        public static Dictionary<string, CashScripMaster> BCScripmaster = new Dictionary<string, CashScripMaster>();
        public static Dictionary<string, DerScripMaster> BFScripmaster = new Dictionary<string, DerScripMaster>();
        public static Dictionary<string, CommScripMaster> MXScripmaster = new Dictionary<string, CommScripMaster>();
        public static Dictionary<string, CurrencyScripMaster> RMScripmaster = new Dictionary<string, CurrencyScripMaster>();
        public static Dictionary<string, CommScripMaster> NXScripmaster = new Dictionary<string, CommScripMaster>();
        public static Dictionary<string,MFMaster> MFScripmaster = new Dictionary<string,MFMaster>();   
        /// <summary>
        /// Label renames for the "International" group, each mapping a caption with its unit to a
        /// short one, e.g. "Market Cap ($ Millions)" to "Market Cap"; this is the only field filled
        /// at load.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> DicScripMaping = new Dictionary<string, Dictionary<string, string>>()
        {
            {
                "International",
                new Dictionary<string, string>()
                {
                    {"Market Cap ($ Millions)", "Market Cap"},
                    {"52-Week High ($ Millions)","52-Week High"},
                    {"52-Week Low ($ Millions)","52-Week Low"}
                }
            }

        };
        public static List<SurveillanceData> SurveillanceMaster = new List<SurveillanceData>();
        /// <summary>
        /// One string-to-string map per exchange, matching the nine scrip master dictionaries above
        /// one for one.
        /// </summary>
        public static Dictionary<string, string> ReverseNCScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseNFScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseNRScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseBCScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseBFScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseMXScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseRMScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseNXScripMaster = new Dictionary<string, string>();
        public static Dictionary<string, string> ReverseMFScripMaster = new Dictionary<string, string>();
        /// <summary>
        /// Index groups and index masters for NC and BC; the two lists below hold group names in
        /// order.
        /// </summary>
        public static Dictionary<string, string> NCIndexGroupMaster = new Dictionary<string, string>();
        public static Dictionary<string, CashIndexMaster> NCIndexMaster = new Dictionary<string, CashIndexMaster>();
        public static Dictionary<string, string> BCIndexGroupMaster = new Dictionary<string, string>();
        public static Dictionary<string, CashIndexMaster> BCIndexMaster = new Dictionary<string, CashIndexMaster>();
        public static List<string> BCListIndexgroup = new List<string>();
        public static List<string> ListIndexgroup = new List<string>();

        public static Dictionary<string, CashIndexMaster> FOIndexMaster = new Dictionary<string, CashIndexMaster>();
        /// <summary>
        /// Returns a scrip's short name, or the scheme name for MF, chosen by exchange code. It
        /// returns null when the code is empty, the exchange is unknown, no master of the expected
        /// type comes back, or an exception occurs.
        /// </summary>
        public static string GetScripName(string exchange, string scripCode)
        {
            try
            {
                // Stays null when scripCode is null or empty, so the cast below yields null and
                // the case breaks out to the final null.
                object temp = null;
                // "NSE" and "BC" share the cash branch with "NC", and "CDS" and "RM" share the
                // currency branch with "NR".
                switch (exchange)
                {
                    case "NC":
                    case "NSE":
                    case "BC":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            // Passes the exchange string unchanged, so "NSE" is looked up as
                            // "NSE", not as "NC".
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        // The as-cast turns a master of any other type into null instead of
                        // throwing InvalidCastException.
                        var toReturn = temp as CashScripMaster;
                        if (toReturn != null)
                        {
                            return toReturn.ShortName;
                        }

                        break;
                    // NF and BF run identical code; both expect a derivatives master.
                    case "NF":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        var toReturn1 = temp as DerScripMaster;
                        if (toReturn1 != null)
                        {
                            return toReturn1.ShortName;
                        }

                        break;
                    case "BF":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        var toReturn2 = temp as DerScripMaster;
                        if (toReturn2 != null)
                        {
                            return toReturn2.ShortName;
                        }

                        break;
                    case "NR":
                    case "CDS":
                    case "RM":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        var toReturn3 = temp as CurrencyScripMaster;
                        if (toReturn3 != null)
                        {
                            return toReturn3.ShortName;
                        }

                        break;
                    // MX and NX both expect a commodity master.
                    case "MX":
                    case "NX":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        var toReturn4 = temp as CommScripMaster;
                        if (toReturn4 != null)
                        {
                            return toReturn4.ShortName;
                        }

                        break;
                    case "MF":
                        if (!string.IsNullOrEmpty(scripCode))
                        {
                            temp = Scripmaster.FetchScrip(exchange, scripCode);
                        }
                        // A mutual fund scheme's name is its scheme name.
                        var toReturn5 = temp as MFMaster;
                        if (toReturn5 != null)
                        {
                            return toReturn5.SchemeName;
                        }

                        break;
                    // Any other exchange, null included, ends here and returns null.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup is logged and swallowed; the caller only sees
                // null.
                ErrorLogger.Log(GeneralEvents.Reference, null, ex);
            }

            return null;
        }
    }
}
