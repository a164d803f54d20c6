/*
 * Demand, supply or neither; None is zero and therefore the default value.
 */
namespace Pelralix.TradeTiger.Chart
{
    public enum DSPattern
    {
        None,
        Demand,
        Supply
    }
}
