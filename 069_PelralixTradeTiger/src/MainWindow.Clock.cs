using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Held while the exchange clock (Constants.ExchangeTime) is written and shown: by the one-second
        /// timerTick_Tick and by UpdateTime, each of which then calls UpdateTimeExchangeWise.
        /// </summary>
        object gh = new object();
    }
}
