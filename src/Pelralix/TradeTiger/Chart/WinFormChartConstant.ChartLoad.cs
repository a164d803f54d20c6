namespace Pelralix.TradeTiger.Chart
{
    public partial class WinFormChartConstant
    {
        /// <summary>
        /// The extensions of the chart files that LoadChart opens: c3 the chart file the load dialog lists (*.sct),
        /// c1 a file of the chart's bars, c2 the chart's drawings kept beside it.
        /// </summary>
        public static class FileType
        {
            public const string c1 = ".csv";
            public const string c2 = ".scd";
            public const string c3 = ".sct";
        }

        /// <summary>
        /// The sources the chart's user activity records name for an action.
        /// </summary>
        public static class FeatureActivityLevelConstant
        {
            /// <summary>The action came with no sender.</summary>
            public const string NoSenderFound = "No Sender Found";
        }
    }
}
