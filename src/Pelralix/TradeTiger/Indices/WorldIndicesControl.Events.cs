namespace Pelralix.TradeTiger.Indices
{
    public partial class WorldIndicesControl
    {
        /// <summary>Handler of the screen's requests and log lines (the sender and the request or message text).</summary>
        public delegate void OnWorldIndicesHandler(object sender, string text);

        /// <summary>A world indices request for the server (the client sends it on the feed link).</summary>
        public event OnWorldIndicesHandler OnWorldIndicesRequest;

        /// <summary>A line for the error log.</summary>
        public event OnWorldIndicesHandler OnLogger;
    }
}
