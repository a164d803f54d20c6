using System;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The text key of an enumeration value the market watch looks things up by. The keys are used
    /// only inside the program, so each is the value's own name.
    /// </summary>
    internal static class StringEnum
    {
        public static string GetStringValue(Enum value)
        {
            return value.ToString();
        }
    }

    /// <summary>The market watch columns looked up by key.</summary>
    internal enum MktColumnENUM
    {
        COL_SYMBOL
    }

    /// <summary>The prefixes of the market watch's exception reports.</summary>
    internal enum ExceptionENUM
    {
        CallEnded
    }
}
