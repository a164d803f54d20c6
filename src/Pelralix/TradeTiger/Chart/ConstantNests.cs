namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart's log prefixes: each names the chart action whose failure the text after it
    /// describes.
    /// </summary>
    public static partial class ConstantNests
    {
        /// <summary>Prefix of a failed mode change on an ignite call.</summary>
        public static string ChangeModeEvent = "ChangeModeEvent";

        /// <summary>Prefix of a failed mode change on an ignite hit list (high/low).</summary>
        public static string ChangeModeOnGenerateHighLow = "ChangeModeOnGenerateHighLow";
    }
}
