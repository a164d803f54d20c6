namespace FeedStructures
{
    /// <summary>
    /// The market picture values the BSE ticks (BCTick, BFTick ParseFeedByte) read from the
    /// structure that its binary layout (ByteToStruct) does not carry; they stay at their defaults
    /// unless set.
    /// </summary>
    public partial class BC7208
    {
        public int BSEPriceChange { get; set; }

        public string Precision { get; set; }

        public string AboveUpSwingRange { get; set; }

        public string BelowLowSwingRange { get; set; }

        public string HighPriceRange { get; set; }

        public int OpenInterest { get; set; }

        /// <summary>The last update time, in seconds from Constants.dtPingTime.</summary>
        public double LUT { get; set; }

        public int OIChange { get; set; }
    }
}
