using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The names under which the DFT and web-socket responses convert their raw values: prices go
    /// through ConvertToFloat (the exchange's scaling), server times through GetDateTimeString.
    /// </summary>
    public static partial class Utility
    {
        public static float GetPrice(ExchangeCode exchange, int value) { return ConvertToFloat(exchange, value); }

        public static float GetDecimalValue(ExchangeCode exchange, int value) { return ConvertToFloat(exchange, value); }

        public static float ConvertToDecimalPrice(ExchangeCode exchange, int value) { return ConvertToFloat(exchange, value); }

        public static string ConvertToTimeString(long dftDate, string format) { return GetDateTimeString(dftDate, format); }

        public static int TryParseInt(this string value) { return ParseIntValue(value); }

        public static string ConvertLongToDateString(long dftDate, string format) { return GetDateTimeString(dftDate, format); }
    }
}
