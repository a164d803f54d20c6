/*
 * Declares an empty public class that holds no members and has no behavior.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    public class MyConst
    {
    }
}
