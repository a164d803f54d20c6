namespace FeedStructures
{
    /// <summary>
    /// The cost of carry values the futures and options tick (NFTick ParseFeedByte) reads from the structure,
    /// which its binary layout (ByteToStruct) does not carry; they stay at their defaults unless set.
    /// </summary>
    public partial class NF7208
    {
        public int DPR { get; set; }

        public int Lptradeflag { get; set; }
    }
}
