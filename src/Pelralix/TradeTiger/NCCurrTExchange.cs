namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Order link of the NSE currency segment. Its replies come in the same form as those of the
    /// MCX currency segment, so they are parsed and routed as MXCurrTExchange does.
    /// </summary>
    public partial class NCCurrTExchange : MXCurrTExchange
    {
    }
}
