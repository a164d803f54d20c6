/*
 * Defines shared enums for action flags, advanced order types, asset classes, brush colours,
 * buy/sell sides, ordinal exchange indices and numeric exchange codes. Several enums declare
 * aliases that reuse another member's value instead of taking a new number. Some members carry a
 * Description attribute whose text is a display label. Exchange and ExchangeCode share some member
 * names but use different numbers, so values must not be cast from one enum to the other.
 */
using Pelralix.TradeTiger.Global;
using System.Collections.Concurrent;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Security.Cryptography;
using DevExpress.Xpf.Grid;
using DevExpress.Data;


                

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Values are explicit and skip 1, so persisted or transmitted flags must keep these numbers.
    /// </summary>
    public enum ActionFlag
    {
        /// <summary>
        /// Insert is 0, the default value, so an ActionFlag field that is never assigned reads as
        /// Insert.
        /// </summary>
        Insert = 0,
        Rename = 2,
        Delete = 3,
        Update = 4,
        Replace = 5,
        Create = 6
    }

    /// <summary>
    /// Description text is the display label; BracketTSL shows as "Bracket+TSL".
    /// </summary>
    public enum AdvOrderType
    {
        /// <summary>
        /// Only the first five members carry a Description label; members from AMO onward have
        /// none.
        /// </summary>
        [Description("Normal")]
        Normal = 0,
        [Description("Bracket")]
        Bracket = 1,
        [Description("TSL")]
        TSL = 2,
        [Description("Bracket+TSL")]
        BracketTSL = 3,
        [Description("Cover")]
        Cover = 4,
        /// <summary>
        /// New values run consecutively from 5 to 86, while aliases such as BRACKET_TSL reuse an
        /// existing number, so converting 3 back to a name may give BracketTSL, BRACKETTSL or
        /// BRACKET_TSL.
        /// </summary>
        AMO = 5, Advance = 6, AlertOnly = 7, AlertTrigger = 8, BIGTRADE = 9, BIGTRADEPLUSTSL = 10, BO = 11, BOCO = 12,
        BOTSL = 13, BRACKET = Bracket, BRACKETORDER = 14, BRACKETTSL = BracketTSL, BRACKETTSLORDER = 15, BRACKET_TSL = BracketTSL, Basket = 16, BracketCover = 17,
        /// <summary>
        /// BracketOrder aliases BRACKETORDER 14, a value separate from Bracket 1, so the two
        /// spellings do not compare equal.
        /// </summary>
        BracketOrder = BRACKETORDER, BracketSLTP = 18, BracketTSLOrder = BRACKETTSLORDER, BracketTSL_Order = BRACKETTSLORDER, BracketTarget = 19, BracketTargetTSL = 20, BracketWithTrailing = 21, BuyBackAtExit = 22,
        COML = 23, CS = 24, Cash = 25, Co = 26, CoverOrder = 27, Cover_StopLossOrder = 28, DEFAULT = 29, DayOrGTCGTD = 30,
        EQOption = 31, FRESH = 32, FlipOrderCovered = 33, Forward = 34, GTT_GTC = 35, Ignite = 36, Immed = 37, LIMIT = 38,
        /// <summary>
        /// Market aliases MARKET 41, which differs from MarketOrder 44.
        /// </summary>
        LTP = 39, LimitOrder = 40, MARKET = 41, MOIS = 42, Market = MARKET, MarketIfTouched = 43, MarketOrder = 44, NEW_ORDER = 45,
        /// <summary>
        /// None aliases NONE 46, so the default value 0 of this enum is Normal, not None.
        /// </summary>
        NONE = 46, New = 47, None = NONE, Nothing = 48, OCO = 49, OST = 50, OTO = 51, OTS = 52,
        Ordinary = 53, PO = 54, ProAdv = 55, Product = 56, Protection = 57, REGULAR = 58, Regular = REGULAR, RegularLmt = 59,
        RegularLot = 60, RegularLotTPB = 61, RegularOrder = 62, SL = 63, SL_Limit = 64, SL_Market = 65, STOP_LOSS = 66, Simple = 67,
        SimpleAdvOrder = 68, SpreadMulti = 69, SquareOffCovered = 70, Stop = 71, StopLoss = STOP_LOSS, StopLossCovered = 72, StopLossLimit = 73, StopLossSI = 74,
        TRAILING_STOP_LOSS = 75, TSLORDER = 76, TSL_Order = TSLORDER, TargetEntry = 77, TargetStoploss = 78, ThreeLegged = 79, Trailing = 80, TrailingBracket = 81,
        TrailingBracketOrder = 82, TrailingSL = 83, TrailingSlAdvOrder = 84, TrailingSlOrder = 85, TrailingStopLoss = TRAILING_STOP_LOSS, W = 86
    }

    /// <summary>
    /// ClosePosition sits among asset classes but labels the close-position P/L report.
    /// </summary>
    public enum Assets
    {
        /// <summary>
        /// AllAssets is 0, the default for an unassigned Assets value.
        /// </summary>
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
        ClosePosition = 5,
        /// <summary>
        /// MUTUALFUND shares the value 4 with MutualFund, so a Description lookup by value finds
        /// "MutualFund".
        /// </summary>
        MUTUALFUND = MutualFund
    }

    /// <summary>
    /// BrushColor has no Description labels, and UpColor is its default value 0.
    /// </summary>
    public enum BrushColor
    {
        UpColor = 0,
        DownColor = 1,
        DeepOrange = 2, Normal = 3, Red = 4, WrongIndication = 5
    }

    public enum BuySellType
    {
        Buy = 0,
        Sell = 1,
        /// <summary>
        /// BUY and SELL alias 0 and 1, but B is 2 and S is 5, so B does not compare equal to Buy.
        /// </summary>
        B = 2, BUY = Buy, BuySell = 3, Purchase = 4, S = 5, SELL = Sell, TRANSACTION_BUY = 6, TRANSACTION_SELL = 7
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
        MCXCURR = 7,
        /// <summary>
        /// Past index 7, new values run consecutively from 8 to 128, and alias members such as
        /// BSE_CM take no number of their own.
        /// </summary>
        BC = 8, BCD = 9, BCM = 10, BCOMM = 11, BDM = 12, BF = 13, BFO = 14, BN = 15,
        BO_NFO = 16, BO_NSE = 17, BS = 18, BSECD = 19, BSECDE = 20, BSECF = 21, BSECM = 22, BSECUR = 23,
        BSECURR = 24, BSECX = 25, BSEDE = 26, BSEDerivatives = 27, BSEFAO = 28, BSEFNO = 29, BSEIRD = 30, BSENCDEX = 31,
        /// <summary>
        /// BSE_FO aliases BSEFO, so it resolves to ordinal index 3.
        /// </summary>
        BSE_CM = BSECM, BSE_CURR = BSECURR, BSE_CURRENCY = 32, BSE_EQUITY = 33, BSE_FO = BSEFO, BSX = 34, BseCash = 35, BseCommodities = 36,
        BseCurrency = BSE_CURRENCY, BseDerivatives = BSEDerivatives, Bsecds = 37, CDS = 38, CDSL = 39, CF = 40, COM = 41, CSB = 42,
        CUR = 43, CURRENCY = 44, CashMarket = 45, Comex = 46, Commodity = 47, Currency = CURRENCY, Currencyfo = 48, Cusfut = 49,
        Cusopt = 50, FO = 51, ICEX = 52, INDICES = 53, MCD = 54, MCDEX = 55, MCDX_OPT = 56, MCOMDTY = 57,
        MCXCASH = 58, MCXCDS = 59, MCXCM = 60, MCXCSE = 61, MCXFO = 62, MCXSX = 63, MCXSXFO = 64, MCX_SX = MCXSX,
        MF = 65, MX = 66, MXO = 67, MX_CURRENCY = 68, Mutual_Fund = 69, NATIONALCURRENCY = 70, NBFO = 71, NC = 72,
        NCD = 73, NCDEXFO = 74, NCDX = 75, NCDXFO = 76, NCF = 77, NCM = 78, NCO = 79, NCOMCDS = 80,
        NCOMM = 81, NCX = 82, NDM = 83, NDX = 84, NF = 85, NFF = 86, NFO = 87, NFU = 88,
        NONAME_F = 89, NONMARKETPRICE = 90, NR = 91, NSECD = 92, NSECDE = 93, NSECDS = 94, NSECF = 95, NSECM = 96,
        NSECOM = 97, NSECUR = 98, NSECurrency = 99, NSEDerivatives = 100, NSEFAO = 101, NSEFNO = 102, NSEFUT = 103, NSEINT = 104,
        NSEIRD = 105, NSEMF = 106, NSEMX = 107, NSENCDEX = 108, NSENCDX = 109, NSEPDE = 110, NSEWDM = 111, NSEX = 112,
        /// <summary>
        /// NSE_FO and NSE_CURR alias NSEFO 2 and NSECURR 6, which keeps them inside the first eight
        /// ordinal indices.
        /// </summary>
        NSE_CD = NSECD, NSE_CM = NSECM, NSE_CURR = NSECURR, NSE_CURRENCY = NSECurrency, NSE_EQUITY = 113, NSE_FO = NSEFO, NSE_FUTCUR = 114, NSE_FUTIDX = 115,
        NSX = 116, NSXFO = 117, NX = 118, NYMEX = 119, NseCash = 120, NseCommodities = 121, NseCurrency = NSECurrency, NseDerivatives = NSEDerivatives,
        Nsecds = NSECDS, Nsefut = NSEFUT, Nseopt = 122, OLS = 123, RACX_CDS = 124, RM = 125, RN = 126, USEQ = 127,
        USFNO = 128
    }

    /// <summary>
    /// Stored as short. Ones digit groups the segment (1 cash, 2 derivatives, 3 currency), except
    /// MCX 32, NCDEX 42 and WI 91.
    /// </summary>
    public enum ExchangeCode : short
    {
        /// <summary>
        /// Names here repeat some Exchange member names with other numbers: ExchangeCode.NC is 11
        /// while Exchange.NC is 72.
        /// </summary>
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
        /// <summary>
        /// MX is 32 here but 66 in Exchange, so casting the number across the two enums gives a
        /// different member.
        /// </summary>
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
