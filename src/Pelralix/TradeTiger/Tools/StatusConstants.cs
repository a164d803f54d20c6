namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The status texts a screen's user-activity record carries: a module shown (ON) or turned off by the user (OFF).
    /// </summary>
    public static class StatusConstants
    {
        public const string ON = "ON";
        public const string OFF = "OFF";
    }
}
