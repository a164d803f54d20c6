using System;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The text-to-value conversion the report's members call on a cell's text (LTP.ConvertTo&lt;decimal&gt;()).
    /// </summary>
    internal static class StringConversions
    {
        internal static T ConvertTo<T>(this string value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
