namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// One row of the thread monitor's chart timing lists: the time key and its start/active counts.
    /// </summary>
    public class ChartTiming
    {
        public string Time { get; set; }
        public int Start { get; set; }
        public int Active { get; set; }
    }
}
