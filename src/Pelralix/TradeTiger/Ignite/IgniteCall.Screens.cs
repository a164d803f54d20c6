namespace Pelralix.TradeTiger.Ignite
{
    public partial class IgniteCall
    {
        /// <summary>The call's initial depth text, which the chart shows when the call is generated.</summary>
        public string InitialDepth { get; set; }

        /// <summary>The key (token or scrip code) of the chart tab group the call is played on.</summary>
        public string playerID { get; set; }

        /// <summary>The kind of message the call came in (Constants.InfoMessage for an info message).</summary>
        public string MessageType { get; set; }

        /// <summary>The code of that message (34 for an XLT call).</summary>
        public int MessageCode { get; set; }
    }
}
