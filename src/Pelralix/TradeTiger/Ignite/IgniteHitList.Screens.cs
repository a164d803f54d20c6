namespace Pelralix.TradeTiger.Ignite
{
    public partial class IgniteHitList
    {
        /// <summary>The hit list's position text, which the chart shows when the hit list is generated.</summary>
        public string Position { get; set; }

        /// <summary>The token of the item (scrip) the hit list is for.</summary>
        public string ItemToken { get; set; }

        /// <summary>The kind of message the hit list came in (Constants.InfoMessage for an info message).</summary>
        public string MessageType { get; set; }
    }
}
