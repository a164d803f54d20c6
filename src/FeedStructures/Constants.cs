/*
 * Central table of fixed values shared by the feed code: exchange segment codes and their exchange
 * names, commodity unit strings, text delimiters, byte widths, message ids, date formats and a
 * fixed culture. Nothing here runs logic. The class only holds values, so it needs no setup and no
 * order of calls. The const members are copied into callers when they compile. The public static
 * fields are read at run time and can be reassigned, and the char arrays can be changed in place.
 * Any such change is seen by every user in the process.
 */
namespace FeedStructures
{
using System.Globalization;
    /// <summary>
    /// This Contans all Generaly used constants and related to All Feeds and Feed excahnges.
    /// </summary>
    public static class Constants
    {
        #region All Charcter Related Constants

        /// <summary>
        /// The pipe appears here as a char, later as the string PipeSeperator and as the char array
        /// PipeSymbol. Each form suits APIs that take that type.
        /// </summary>
        public const char CharSeperator = '|';
        public const char SeperatorQuery = ',';
       
        #endregion

        #region ExchangeSegment that is consistent in all Feeds

        /// <summary>
        /// Two-letter segment codes. Most have a matching ExchangeName constant below. MF has none.
        /// </summary>
        public const string NSECash = "NC";
        public const string NSEFO = "NF";
        public const string BSECash = "BC";
        public const string MCX = "MX";
        public const string NCDEX = "NX";
        public const string BF = "BF";
        public const string RN = "RN";
        public const string RM = "RM";

        public const string MF = "MF";

        #endregion

        #region Exchange Name

        public const string ExchangeNameNC = "NSE";
        public const string ExchangeNameNF = "NSEFO";
        public const string ExchangeNameBC = "BSE";
        public const string ExchangeNameBF = "BSEFO";
        public const string ExchangeNameRN = "NSECURR";
        public const string ExchangeNameRM = "MCXCURR";
        public const string ExchangeNameMX = "MCX";
        public const string ExchangeNameNX = "NCDEX";

        #endregion

        #region For MCXSX

        public const string FUTURE = "FUT";
        /// <summary>
        /// Singular and plural spellings such as KG/KGS and BARREL/BARRELS are both kept. Ordinal
        /// string equality treats them as different text, so each spelling needs its own constant
        /// to match.
        /// </summary>
        public const string KG = "KG";
        public const string MT = "MT";
        public const string GMS = "GMS";
        public const string KGS = "KGS";
        public const string BARREL = "BARREL";
        public const string BARRELS = "BARRELS";
        public const string TICK = "TICK";
        public const string LOT = "LOT";

        public const string RsPerQuintal = "RS/QUINTAL";
        public const string RsPer10Gms = "RS/10GMS";
        public const string RsPer10Kgs = "RS/10KGS";
        public const string RsPerMT = "RS/MT";
        public const string RsPerKg = "RS/KG";
        public const string RsPer20Kgs = "RS/20KGS";
        public const string RsPerBarrel = "RS/BARREL";
        public const string RsPer40Kgs = "RS/40KGS";

        #endregion

        #region Units for NCDEX

        /// <summary>
        /// Several of these share text with the MCXSX constants: MXKGS equals KGS, MXMT equals MT
        /// and MXTICK equals TICK. Comparing against either constant matches the same input.
        /// </summary>
        public const string MXKGS = "KGS";
        public const string MXGRMS = "GRMS";
        public const string MXMT = "MT";
        public const string MXBALES = "BALES";
        public const string MXDMT = "DMT";
        public const string MXBBL = "BBL";
        /// <summary>
        /// Default string comparison is case-sensitive, so "mmBtu" and "MMBTU" are separate
        /// constants.
        /// </summary>
        public const string MXmmBtu = "mmBtu";
        public const string MXMMBTU = "MMBTU";
        public const string MXEUR = "EUR";
        public const string MXJPY = "JPY";
        public const string MXUSD = "USD";
        public const string MXGBP = "GBP";
        public const string MXTICK = "TICK";

        #endregion

        #region StringConstants

        public const string ZeroStr = "0";
        public const string SSKICode = "SSKI";
        public const string NoDataFound = "No Data Found";
        /// <summary>
        /// A custom numeric format that always shows two decimals. For example, 0.5 formats as
        /// "0.50" and 3.456 as "3.46".
        /// </summary>
        public const string TwoDecimal = "0.00";
        public const string StringEmpty = "";
        public const int ZeroInt = 0;
        #endregion

        #region Delimters

        /// <summary>
        /// These delimiters are static fields, not consts. Callers read them at run time, and any
        /// reassignment affects every parser and writer that uses them.
        /// </summary>
        public static string StartDelimiter = "~~~|";
        public static string EndDelimiter = "###";
        public static string PipeSeperator = "|";
        public static string DollarSeperator = "$";
        public static string CommaSeperator = ",";
        public static string ColonSeperator = ":";
        public static string CapSeperator = "^";
        public static string AdvanceSeperator = "A";
        public static string DeclineSeperator = "D";
        public static string SameSeperator = "S";
        public static string SpaceSeperator = " ";
        public static string LogSeparator = "@";
        public static string UnCompressIndicator = "U";

        public static string SingleSpace = " ";

        public static char[] PipeSymbol = new char[] { '|' };
        public static char[] DollarSymbol = new char[] { '$' };
        public static char[] CommaSymbol = new char[] { ',' };
        public static char[] SpaceSymbol = new char[] { ' ' };
        public static char[] CapSymbol = new char[] { '^' };
        /// <summary>
        /// When passed to Split or Trim, a char array is treated as a set of single characters, not
        /// as the sequence "|###". TrimEnd with it removes any trailing run of '|' and '#' in any
        /// order.
        /// </summary>
        public static char[] EndDelimiterSymbol = new char[] { '|', '#', '#', '#' };

        #endregion

        #region LengthOfFormats

        /// <summary>
        /// The first five widths equal the byte sizes of C# short (2), int (4), float (4), long (8)
        /// and double (8).
        /// </summary>
        public static short ShortLength = 2;
        public static short IntLength = 4;
        public static short FloatLength = 4;
        public static short LongLength = 8;
        public static short DoubleLength = 8;
        public static short HeaderLength = 17;
        public static short TSHeaderLength = 43;
        public static short GBHeaderLength = 45;

        #endregion

        #region  Fields

        public static string MarketFeed = "7208";
        public static string HeartBeat = "HeartBeat";

        #endregion

        #region IdNumbers

        public static int tCount = 60000;
        /// <summary>
        /// The ids are distinct, with gaps at 3 to 7 and 11 to 12.
        /// </summary>
        public static int NewsId = 1;
        public static int EconomicEventsId = 2;
        public static int CAId = 8;
        public static int NewListingId = 9;
        public static int KeyEventsId = 10;
        public static int EarningsId = 13;
        public static int UpIpoId = 14;
        public static int FNAId = 15;
        public static int OpenNowId = 16;
        public static int ToBeListedId = 17;
        public static int EventReportId = 18;
        public static int CorpEarningsId = 19;
        public static int NewListingUpdateId = 20;
        public static int BonusId = 21;
        public static int DividendId = 22;
        public static int SplitId = 23;
        public static int RightsId = 24;
        public static int EconomicEventsUpdateId = 25;
        public static int KeyEventsUpdatesId = 26;


        #endregion

        #region CultureInfo

        /// <summary>
        /// Day-first and month-first patterns sit in one list. When both day and month are 12 or
        /// less, a value fits patterns of both kinds, so the parse is ambiguous. Some entries pair
        /// 24-hour HH with an AM/PM designator tt.
        /// </summary>
        public static string[] DateFormats = new string[] { "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy h:mm:ss tt", "dd/M/yyyy h:mm:ss tt",
        "dd/M/yyyy HH:mm:ss tt", "d/M/yyyy h:mm:ss tt", "d/M/yyyy HH:mm:ss tt", "d/MM/yyyy h:mm:ss tt", "d/MM/yyyy HH:mm:ss tt",
        "M/dd/yyyy h:mm:ss tt", "M/dd/yyyy HH:mm:ss", "M/d/yyyy h:mm:ss tt", "M/d/yyyy HH:mm:ss", "MM/dd/yyyy h:mm:ss tt", 
        "MM/dd/yyyy HH:mm:ss", "MM/d/yyyy h:mm:ss tt", "MM/d/yyyy HH:mm:ss" };

        /// <summary>
        /// A fixed en-US culture keeps the AM/PM designators and separators the same whatever the
        /// machine's regional settings are.
        /// </summary>
        public static CultureInfo CultureInfo = new CultureInfo("en-US");

        /// <summary>
        /// This format uses a 12-hour clock with a two-digit hour and a designator. The stock and
        /// depth formats use a 24-hour clock. Depth also pads the month to two digits but not the
        /// day.
        /// </summary>
        public static string IndexDateFormat = "M/d/yyyy hh:mm:ss tt";
        public static string StkDateFormat = "M/d/yyyy HH:mm:ss";
        public static string DepthDateFormat = "MM/d/yyyy HH:mm:ss";
        public static string DateFormatForSQL = "MM/dd/yyyy HH:mm:ss";

        #endregion

        #region CorpAction

        /// <summary>
        /// These name strings pair with the ids above, for example Earnings with EarningsId (13)
        /// and Bonus with BonusId (21).
        /// </summary>
        public static string Earnings = "Earnings";
        public static string EarningsUpdates = "EarningsUpdates";
        public static string NewListing = "NewListing";
        public static string NewListingUpdates = "NewListingUpdates";
        public static string Bonus = "Bonus";
        public static string Dividends = "Dividends";
        public static string Splits = "Splits";
        public static string Rights = "Rights";

        #endregion

        #region Economic Events
        public static string Economicevents = "Economicevents";
        public static string EconomiceventUpdates = "EconomiceventUpdates";

        #endregion

        #region Key Events
        public static string KeyEvents = "KeyEvents";
        public static string KeyEventsUpdates = "KeyEventsUpdates";
        #endregion

    }
}
