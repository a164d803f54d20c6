namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>The feed type text (an EnFeedType description) of the last parsed record.</summary>
    public partial class NCTick
    {
        public string FeedType;
    }

    /// <summary>The feed type text (an EnFeedType description) of the last parsed record.</summary>
    public partial class MXTick
    {
        public string FeedType;
    }

    /// <summary>
    /// The feed types (field 7 of a record) the BSE ticks (BCTick, BFTick, RMTick) parse as
    /// ticks; each holds its own name as its code.
    /// </summary>
    public static class FeedType
    {
        public const string TICKS_AT_EVERY_TRADE = "TICKS_AT_EVERY_TRADE";
        public const string TICK_WITH_RESEND_ALL_DATA = "TICK_WITH_RESEND_ALL_DATA";
        public const string TICK_WITH_RESEND_RESEND_SELECTED_DATA = "TICK_WITH_RESEND_RESEND_SELECTED_DATA";
        public const string END_OF_DATA = "END_OF_DATA";
    }
}
