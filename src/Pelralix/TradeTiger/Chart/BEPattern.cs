/*
 * Boring, exciting or neither; None is zero, so an unset value reads None.
 */
namespace Pelralix.TradeTiger.Chart
{
    public enum BEPattern
    {
        None,
        Boring,
        Exciting
    }
}
