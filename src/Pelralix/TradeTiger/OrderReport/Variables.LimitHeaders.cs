using System.Collections.Generic;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The header names of the last commodity (MXLimitstatement) and currency (NCCurrencyLimit) limit
    /// statements, kept for the value messages that follow a header.
    /// </summary>
    public static class Variables
    {
        private static string[] data = new string[0];
        private static string[] currencyData = new string[0];

        /// <summary>Keeps the commodity statement's header names.</summary>
        public static void SetData(List<string> names)
        {
            data = names.ToArray();
        }

        /// <summary>The commodity statement's header names.</summary>
        public static string[] GetData()
        {
            return data;
        }

        /// <summary>Keeps the currency statement's header names.</summary>
        public static void SetCurrencyData(List<string> names)
        {
            currencyData = names.ToArray();
        }

        /// <summary>The currency statement's header names.</summary>
        public static string[] GetCurrencyData()
        {
            return currencyData;
        }
    }

    /// <summary>
    /// The limit statements' reading of a reply field (Name=Value, as OrderReportHeader reads them).
    /// </summary>
    public static class Message_Conversion
    {
        /// <summary>The value of a Name=Value reply field, trimmed (the field itself when it has no '=').</summary>
        public static string MessageConversion_MTLS(string field)
        {
            if (field == null)
                return string.Empty;
            int at = field.IndexOf('=');
            return (at < 0 ? field : field.Substring(at + 1)).Trim();
        }
    }
}
