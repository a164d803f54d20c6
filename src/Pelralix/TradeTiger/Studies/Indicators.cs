/*
 * Declares an empty Indicators class with no members or behaviour.
 */
namespace Pelralix.TradeTiger.Studies
{
    public class Indicators
    {
    }
}
