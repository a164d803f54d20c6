using System;
using System.Globalization;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Shared markers and formats for news messages. Most are static fields and not const, so any
    /// code can change them at run time.
    /// </summary>
    public partial class CConstants
    {
        /// <summary>
        /// Start, end and data markers that frame the parts of a news message; sender and reader
        /// have to use the same strings.
        /// </summary>
        public static string StartDelimeter = "<SKIN3047S>";
        public static string EndDelimeter = "<SKIN3047E>";
        public static string EndDataDelimeter = "<SKIN3047E/>";
        public static string EndDelimeterRaw = "<SKIN3047E/RAW>";
        public static string DataDelimeter = "<SKIN3047Data>";
        public static string Hyphen = "-";
        /// <summary>
        /// Despite its name this is a tagged marker and not a plain underscore character.
        /// </summary>
        public static string Underscore = "<SKIN3047S!_>";
        public static string ALL = "ALL";

        /// <summary>
        /// -1 is the starting session value, before any session is set.
        /// </summary>
        public static int SessionID = -1;

        public static string Description = "<SKIN3047DSC>";
        public static string HeckylData = @"<SKI33HEADS>EARNDESC<SKI33HEADE><SKI33RESPS>
        <Results><EarningID>4752-1541567400-E5FC587D-0090</EarningID><EarningName>NORTHWIND TRADERS</EarningName><sSymbol>NWTRADERS</sSymbol><Exchange>NSE</Exchange><Scripcode>4752</Scripcode><EarningDate>2019-11-07T09:30:00+05:30</EarningDate><DataSource>LSEG-analystMeetApp</DataSource>
        <ResultType>S</ResultType><ResultDesc>Analyst Meet</ResultDesc><DateDelivered>2019-11-07T00:00:00+05:30</DateDelivered><PreliminaryNews>Yes</PreliminaryNews>
        <PrelimResultType>Unaudited</PrelimResultType><PrelimAuditedDate>2002-11-30T00:00:00+05:30</PrelimAuditedDate><preliminaryInvestorMeetDate>2019-11-07T12:30:00+05:30</preliminaryInvestorMeetDate>
        <preliminaryInvestorMeetDate2>2002-11-30T00:00:00+05:30</preliminaryInvestorMeetDate2><preliminaryInvestorMeetDate3>2002-11-30T00:00:00+05:30</preliminaryInvestorMeetDate3><PreliminarySortFlag>YYY</PreliminarySortFlag>
        <audioWebcastURL>https://webcast.example/WebCast?Id=00000000000000000000000000000000</audioWebcastURL><audioWebcastURL2></audioWebcastURL2><conferenceCallTime>1230</conferenceCallTime>
        <conferenceCallNumber>000-00000000</conferenceCallNumber><pressReleaseURL></pressReleaseURL><pressReleaseURL2></pressReleaseURL2><presentationURL></presentationURL>
        <presentationURL2></presentationURL2><status>Prelim</status></Results>. ";

        /// <summary>
        /// Result type codes: "S" goes with the "Standalone" text and "C" with the "Consolidated"
        /// text below.
        /// </summary>
        public const string EarningResultTypeS = "S";
        public const string EarningResultTypeC = "C";
        public const string EarningDefaultValue = "0";
        public static string EarningResultTypeSDesc = "Standalone";
        public static string EarningResultTypeCDesc = "Consolidated";

        public static bool IsEnableSkService = false;
        /// <summary>
        /// en-GB culture reads dates day first, which matches the dd/MM/yyyy formats here.
        /// </summary>
        public static CultureInfo CultureInfo = new CultureInfo("en-GB");
        /// <summary>
        /// new DateTime() equals DateTime.MinValue and marks a date that was not set.
        /// </summary>
        public static DateTime DefaultDate = new DateTime();
        public static string EventsDateFormat = "dd/MM/yyyy";
        /// <summary>
        /// Uses HH, the 24-hour clock, so 14:00 is written as 14.
        /// </summary>
        public static string EventOutFormat = "yyyy-MM-dd HH:mm:ss";

        public static string dateformat = "dd/MM/yyyy hh:mm:ss";
        /// <summary>
        /// Formats are tried in order and the first match wins. A date such as 03/04/2020 matches
        /// dd/MM first, so it is read as 3 April. The hour uses 24-hour HH; only the ISO entry has
        /// a K time zone offset.
        /// </summary>
        public static string[] DateFormats = new string[] { "dd/MM/yyyy HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ssK", 
        "yyyy-MM-dd HH:mm:ss", 
        "ddMMyyyy" , "ddMMyyyy HH:mm:ss", "ddMMyy" ,"ddMMyy HH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd" ,"yyyyMMdd HH:mm:ss",
        "ddMMyyHH:mm:ss" , "ddMMyyyyHH:mm:ss" ,"yyMMdd","yyMMdd HH:mm:ss"  , "yyyyMMddHH:mm:ss" ,"ddMMyyyy HH:mm:ss" ,"ddMMyyHH:mm:ss","ddMMyyyyHH:mm:ss"
        };

        public const string Seperator = "|";

        /// <summary>
        /// Longest one-line description a filing/announcement row shows before it is cut and "..." added.
        /// </summary>
        public static int DescribeMaxLength = 100;
        /// <summary>
        /// Styling of the news text page: background and text colour (hex) and the font, set by the
        /// news display settings and read each time a description is assigned.
        /// </summary>
        public static string CmbNEWSBackColorHex = "#FFFFFF";
        public static string CmbNEWSTextColor = "#000000";
        public static string CntrlNEWSFontSize = "12px";
        public static string CntrlNEWSFontFam = "Segoe UI";
        
        public const string CharExchScripCodeSeperator = "$";

        public const string SingleReq = "1";

        public const string UnCompress = "U";

        public const string NewsModule = "3047";

        public const string ANGeneralNews = "GENERAL NEWS";

        /// <summary>
        /// Texts and formats the events ticker (TodaysEvents) reads; each holds its own name.
        /// </summary>
        public static string EventsListUI = "EventsListUI";
        public static string EventsListUILabel2 = "EventsListUILabel2";
        public static string EventsListCorporateActions = "EventsListCorporateActions";
        public static string INVESTOR_GROUP = "INVESTOR_GROUP";
        public static string NULLVALUE = "NULLVALUE";
        public static string EventsUiEvents = "EventsUiEvents";
        public static string EventsListSME = "EventsListSME";
        public static string EventsListIPO = "EventsListIPO";
        public static string EventsListIPOstring = "EventsListIPOstring";
        public static string EventsListDeals = "EventsListDeals";
        public static string NEWS_NEVENT_DATETIME_FORMAT = "NEWS_NEVENT_DATETIME_FORMAT";
        public static string LEFTDELIMITEDVALUE = "LEFTDELIMITEDVALUE";
        
    }
}
