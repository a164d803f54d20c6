/*
 * Lists the call/put performance states for an option chain, each with a Description attribute
 * holding its display text.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Call Put Performance enumerator
    /// </summary>
    public enum CallPutPerformance
    {
        [Description("")]Null,
        /// <summary>
        /// Display text comes from the Description attribute, not the member name.
        /// </summary>
        [Description("Long Build Up")]LongBuiltUp,
        [Description("Short Build Up")]ShortBuiltUp,
        [Description("Long Unwinding")] LongUnwinding,
        [Description("Short Covering")]ShortCovering
    }

}
