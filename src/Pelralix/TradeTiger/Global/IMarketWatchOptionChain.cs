/*
 * Declares a void callback type that takes a list of MarketWatchItem with a bool flag, and
 * OptionTypeCode, an enum stored as short whose Description attributes hold display labels such as
 * "Calls+Puts".
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Handlers return nothing, so one instance of this delegate type can chain several handlers.
    /// </summary>
    public delegate void OnScripReqHandler(List<MarketWatchItem> e,bool isSubscrib);

    #region Enum
    /// <summary>
    /// CEPE is -1, below NONE, so default(OptionTypeCode) is still NONE (0); XX and FUT are
    /// separate values, 1 and 6.
    /// </summary>
    public enum OptionTypeCode : short
    {
        [System.ComponentModel.Description("None")]
        NONE = 0,
        [System.ComponentModel.Description("Fut")]
        XX = 1,
        [System.ComponentModel.Description("Calls")]
        CE = 2,
        [System.ComponentModel.Description("Puts")]
        PE = 3,
        [System.ComponentModel.Description("CA")]
        CA = 4,
        [System.ComponentModel.Description("PA")]
        PA = 5,
        [System.ComponentModel.Description("Future")]
        FUT = 6,
        [System.ComponentModel.Description("Spot")]
        SPOT = 7,
        [System.ComponentModel.Description("Calls+Puts")]
        CEPE = -1
    }
    #endregion

}
