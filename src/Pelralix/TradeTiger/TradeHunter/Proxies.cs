using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Proxy for the obfuscated pop-up class the business objects call: shows a call pop-up
    /// window on the given call.
    /// </summary>
    internal sealed class YBShowPopUps
    {
        internal static readonly YBShowPopUps Reference = new YBShowPopUps();

        internal void ShowTradeHunterPopUps(ObservableCollection<THCallDetails> datas, long callId)
        {
            new TradeHunterPopUp().OnInitiatePopup(datas, callId);
        }
    }

    /// <summary>
    /// Proxy for the obfuscated pop-up class the business objects call: shows a level pop-up
    /// window on the given level.
    /// </summary>
    internal sealed class ZBShowPopUps
    {
        internal static readonly ZBShowPopUps Reference = new ZBShowPopUps();

        internal void ShowTradeHunterPopUps(ObservableCollection<ZoneDataItem> datas, long zoneId)
        {
            new LevelWatchPopup().OnInitiatePopup(datas, zoneId);
        }
    }

    /// <summary>
    /// Proxy for the obfuscated parser the strategy call's constructor calls: reads the row into
    /// the call through its own UpdateData.
    /// </summary>
    internal static class CallDetailsParser
    {
        internal static void InitWithData(THStrategyCallDetails call, string[] actualData)
        {
            call.UpdateData(actualData);
        }
    }

    /// <summary>
    /// Proxy for the obfuscated logger TradeHunter's calls and orders write to: hands the line on
    /// to the program's log.
    /// </summary>
    internal static class PelraLixLogger
    {
        internal static void L(GeneralEvents events, object sender, string message)
        {
            events.InformationHandler(sender, message);
        }

        internal static void L(GeneralEvents events, string message, Exception exception)
        {
            events.ExceptionHandler(message, exception);
        }
    }

    /// <summary>
    /// Proxy for the obfuscated field reader of TradeHunter's rows: reads each field through the
    /// program's conversions (text that is no number reads as zero).
    /// </summary>
    internal static class ParserHelper
    {
        internal static int GetInt(string value) { return value.ToInt32(); }

        internal static long GetLong(string value) { return value.ToLong(); }

        internal static short GetShort(string value) { return (short)value.ToInt32(); }

        internal static byte GetByte(string value) { return (byte)value.ToInt32(); }

        internal static float GetFloat(string value) { return value.ToSingle(); }

        internal static string GetString(string value) { return value ?? string.Empty; }

        /// <summary>The text where it reads as a date in the format, else empty.</summary>
        internal static string CheckDate(string value, string format)
        {
            DateTime date;
            return DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? value : string.Empty;
        }
    }

    /// <summary>
    /// The scrip master's settings the TradeHunter orders read.
    /// </summary>
    internal static class ScripMasterIoc
    {
        /// <summary>
        /// Whether orders follow the strategy flow (breakout orders) rather than the TT breakout
        /// ones; no setting of the program holds it, so it is off.
        /// </summary>
        internal static bool hasStrategyFLow()
        {
            return false;
        }
    }
}
