namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's state that its members share.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        public Pelralix.TradeTiger.AlertToTrade.UCATViewConfirm ucATViewConfirm;
    }
}
