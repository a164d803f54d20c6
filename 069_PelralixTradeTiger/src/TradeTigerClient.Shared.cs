namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's state that its built pieces share (moved here unchanged from TradeTigerClient.cs, which waits
    /// for the screens of other parts).
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        public Pelralix.TradeTiger.AlertToTrade.UCATViewConfirm ucATViewConfirm;
    }
}
