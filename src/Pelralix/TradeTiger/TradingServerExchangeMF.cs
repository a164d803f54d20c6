using System.Windows;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Holds no state and does nothing beyond construction, so any instance is interchangeable with
    /// any other.
    /// </summary>
    public class TradingServerExchangeMF
    {
        public TradingServerExchangeMF()
        {
        }
    }
}
