namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The custom study's name, which the window's operand lists (LoadRightOperatorsInGrid) look up by DisplayName, and the
    /// channel and high/low operators after which the left operand's list offers no High (LoadLeftOperands compares the
    /// picked operator, SelectedIOperator, with them); each is valued by its name (High, Low and All are Constants').
    /// </summary>
    public static partial class ScannerConstant
    {
        public const string Custom = "Custom";
        public const string LowerLowChannel = "LowerLowChannel";
        public const string HigherLow = "HigherLow";
        public const string LowerHigh = "LowerHigh";
        public const string HigherHighChannel = "HigherHighChannel";
    }
}
