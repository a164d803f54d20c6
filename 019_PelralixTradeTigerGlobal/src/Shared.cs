using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.ModuleInjection;
using DevExpress.Mvvm.POCO;
using Pelralix.TradeTiger.Global;
using System.Collections.Concurrent;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Security.Cryptography;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Helpers;
using DevExpress.Data;


                

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Values are explicit and skip 1, so persisted or transmitted flags must keep these numbers.
    /// </summary>
    public enum ActionFlag
    {
        Insert = 0,
        Rename = 2,
        Delete = 3,
        Update = 4,
        Replace = 5
    }

    /// <summary>
    /// Description text is the display label; BracketTSL shows as "Bracket+TSL".
    /// </summary>
    public enum AdvOrderType
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Bracket")]
        Bracket = 1,
        [Description("TSL")]
        TSL = 2,
        [Description("Bracket+TSL")]
        BracketTSL = 3,
        [Description("Cover")]
        Cover = 4
    }

    /// <summary>
    /// ClosePosition sits among asset classes but labels the close-position P/L report.
    /// </summary>
    public enum Assets
    {
        [Description("All Assets")]
        AllAssets = 0,
        [Description("Equity")]
        Equity = 1,
        [Description("Derivative")]
        Derivative = 2,
        [Description("Currency")]
        Currency = 3,
        [Description("MutualFund")]
        MutualFund = 4,
        [Description("Close Position-P/L Report")]
        ClosePosition = 5
    }

    public enum BrushColor
    {
        UpColor = 0,
        DownColor = 1
    }

    public enum BuySellType
    {
        Buy = 0,
        Sell = 1
    }

    /// <summary>
    /// Ordinal exchange index 0 to 7, distinct from the numeric ExchangeCode values.
    /// </summary>
    public enum Exchange
    {
        NSE = 0,
        BSE = 1,
        NSEFO = 2,
        BSEFO = 3,
        MCX = 4,
        NCDEX = 5,
        NSECURR = 6,
        MCXCURR = 7
    }

    /// <summary>
    /// Stored as short. Ones digit groups the segment (1 cash, 2 derivatives, 3 currency), except
    /// MCX 32, NCDEX 42 and WI 91.
    /// </summary>
    public enum ExchangeCode : short
    {
        [Description("NSE")]
        NC = 11,
        [Description("BSE")]
        BC = 21,
        [Description("NSEFO")]
        NF = 12,
        [Description("BSEFO")]
        BF = 22,
        /// <summary>
        /// Description maps each code back to its Exchange name, e.g. RM to "MCXCURR".
        /// </summary>
        [Description("MCXCURR")]
        RM = 33,
        [Description("NSECURR")]
        RN = 13,
        [Description("MCX")]
        MX = 32,
        [Description("NCDEX")]
        NX = 42,
        /// <summary>
        /// WI has no matching Exchange member.
        /// </summary>
        [Description("WORLDINDICES")]
        WI = 91
    }

}
