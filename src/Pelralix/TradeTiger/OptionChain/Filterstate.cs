namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// The chain's filter as last applied: scrip, expiry, strike range and the check boxes.
    /// </summary>
    public class Filterstate
    {
        public string Script { get; set; }
        public string Expiry { get; set; }
        public int Range { get; set; }
        public bool CallChecked { get; set; }
        public bool PutChecked { get; set; }
        public bool ActiveChecked { get; set; }
        public bool ShowSelectedRangeChecked { get; set; }
        public bool ShowAllScrips { get; set; }
    }
}
