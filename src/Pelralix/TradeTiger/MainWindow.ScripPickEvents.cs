using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The scrip picks that tool windows (the heat map among them) hand on to the windows linked
    /// to them.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>A scrip's price picked in a tool window: exchange, token, Ctrl held, the tick if any, module.</summary>
        public delegate void LtpEventsHandler(string exchange, string token, bool isCtrl, object tick, Constants.TTModules module);

        /// <summary>A scrip picked (double-clicked) in a trading window: exchange, token, four flags, two values.</summary>
        public delegate void SelFromTrdWindowEventsHandler(string exchange, string token, bool flag1, bool flag2, bool flag3, bool flag4, object value1, object value2);

        /// <summary>Raised by RaiseLtpEvents for the windows linked to the picking window.</summary>
        public event LtpEventsHandler OnLtpEvents;

        /// <summary>Raised by RaiseSelFromTrdWindowEvents for the windows linked to the trading window.</summary>
        public event SelFromTrdWindowEventsHandler OnSelFromTrdWindowEvents;

        /// <summary>
        /// Hands a scrip's price picked in a tool window on to the subscribers of OnLtpEvents.
        /// </summary>
        public void RaiseLtpEvents(string exchange, string token, bool isCtrl, object tick, Constants.TTModules module)
        {
            OnLtpEvents?.Invoke(exchange, token, isCtrl, tick, module);
        }

        /// <summary>
        /// Hands a scrip picked in a trading window on to the subscribers of OnSelFromTrdWindowEvents.
        /// </summary>
        public void RaiseSelFromTrdWindowEvents(string exchange, string token, bool flag1, bool flag2, bool flag3, bool flag4, object value1, object value2)
        {
            OnSelFromTrdWindowEvents?.Invoke(exchange, token, flag1, flag2, flag3, flag4, value1, value2);
        }

        /// <summary>
        /// Brings a new span calculator up to date with the log-in: the exchanges the user trades and the
        /// customer ID's visibility, through the calculator's own EnableDisableExchange.
        /// </summary>
        public void RefreshSpanCalculator()
        {
            if (TradeTigerClient.Reference.SpanCalculatorWindow == null)
                return;
            TradeTigerClient.Reference.SpanCalculatorWindow.EnableDisableExchange();
        }
    }
}
