namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The beep types offered for alerts (BeepTypeVM lists them in this order).
    /// </summary>
    public static class Operations
    {
        public enum BeepType
        {
            Normal,
            Critical,
            Not_Critical
        }
    }
}
