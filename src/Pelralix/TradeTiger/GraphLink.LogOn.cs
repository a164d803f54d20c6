using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The link between the charts: the ribbon's chart opener (MainWindow.OpenChartFromRibbon) hands it the
    /// scrip just opened, by scrip when Constants.isEnabledGraphLinkByScrip is set, by exchange when
    /// Constants.isEnabledGraphLinkByExchange is set. It keeps that scrip as the one the linked charts follow.
    /// </summary>
    internal sealed class GraphLink
    {
        /// <summary>The one link of the program.</summary>
        internal static readonly GraphLink Communicator = new GraphLink();

        /// <summary>The scrip the linked charts follow: its exchange (ScripName) and token.</summary>
        internal MarketDepthEventArgs LinkValue { get; private set; }

        /// <summary>
        /// Link by scrip: the window the pick came from (sender) sets the exchange and token the linked charts follow.
        /// </summary>
        internal void SetGraphRealTimeValue(object sender, string exchange, string token)
        {
            LinkValue = new MarketDepthEventArgs(exchange, token, false);
        }

        /// <summary>Link by exchange: the scrip the linked charts follow is now the one given.</summary>
        internal void OnLinkValueChanged(MarketDepthEventArgs e)
        {
            LinkValue = e;
        }
    }
}
