/*
 * Declares an empty class with no members, so it carries no data.
 */
using System.Windows;

namespace Pelralix.TradeTiger.StrategySetting
{
    public class OrderTradexx
    {
    }
}
