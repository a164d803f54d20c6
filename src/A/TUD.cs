using Pelralix.TradeTiger.Global.DFT;

namespace A
{
	/// <summary>
	/// Action of a websocket request; its number is the action sent on the wire.
	/// </summary>
	internal enum TUD : short
	{
		Subscribe,
		UnSubscribe
	}

	/// <summary>
	/// A feed request line turned into its websocket trans code, action and texts.
	/// </summary>
	internal class YUD
	{
		public WSTransCode TransCode { get; set; }
		public TUD RequestType { get; set; }
		public string Request { get; set; }
		public bool Flag { get; set; }
		public string Data { get; set; }
	}
}
