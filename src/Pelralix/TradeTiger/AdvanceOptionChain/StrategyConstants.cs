namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The custom strategy builder's texts: the leg kinds of its picker (a future leg is type "O",
    /// a strike-price leg type "S", as CCOmmon reads a leg's strType), the strike offset's wrapping
    /// and its messages.
    /// </summary>
    public static class StrategyConstants
    {
        public const string PLUSSTRATEGY = "O";
        public const string PUTSTRATEGY = "S";
        public const string CALLSTRATEGY = "Option";
        public const string CALLSTRATEGYTEXT = "Call";
        public const string STRIKEPREFIX = "Strike";
        public const string STRIKESUFFIX = "";
        public const string SELECTPRICE = "Please select Buy or Sell.";
        public const string ENTER_STRATGEYNAME = "Please enter the strategy name.";
        public const string INCOMPLETE_STRATEGY = "The strategy is incomplete.";
        public const string STRATEGY_ALREADY_EXIST = " already exists.";
        public const string SAVETITLE = "Save Custom Strategy";
        public const string EXT = "stgy";
    }

    /// <summary>A leg's side as CCOmmon reads buy1sell2: "1" buy, "2" sell.</summary>
    public static class ConstantBuySell
    {
        public const string BUY = "1";
        public const string SELL = "2";
    }

    /// <summary>A leg's operator as CCOmmon reads it.</summary>
    public static class ConstantsPlusMinus
    {
        public const string PlusText = "+";
        public const string MinusText = "-";
    }

    /// <summary>The option leg's identifier as CCOmmon reads strType: "C" call, "P" put.</summary>
    public static class IdentifiersText
    {
        public const string CE = "C";
        public const string PE = "P";
    }
}

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>The chain's expiry text, as its underlying list writes the expiry picker's entries (loadUnderling: dd-MMM-yy).</summary>
    public static class WatchConstants
    {
        public const string dateformat4 = "dd-MMM-yy";
    }
}
