namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// The sound the strategy repository's notifications play (the repository window resets it to none
    /// when it opens).
    /// </summary>
    public static class AudioHelper
    {
        public enum NotificationEnum { Nothing }

        public static NotificationEnum CurrentAudio { get; set; }
    }
}
