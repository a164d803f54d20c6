/*
 * Members are numbered implicitly from Scrip = 0 to None = 7, so the default is Scrip.
 */
namespace Pelralix.TradeTiger.Tools
{
    #region Namespaces
    #endregion

    public enum SS_ModuleType
    {
        Scrip,
        CurrScrip,
        Dpsr,
        NetPosition,
        OrderBook,
        Tools,
        FAQs,
        None
    }
}
