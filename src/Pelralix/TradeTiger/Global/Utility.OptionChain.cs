using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the option chain and smart option handlers of the client (TradeTigerClient.UcOptionChain_OnMarketPriceRequest,
    /// UcSmartOption_OnMarketPriceRequest and the other UcOptionChain handlers) read: the placeholder tick and row of a scrip asked for before it is subscribed,
    /// and the look-ups of an option chain's window and watch.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>A blank derivative tick of the segment (the option chain and smart option ask for NFO).</summary>
        public static Tick InitializeTick(Constants.ExCode exCode)
        {
            Tick tick = new NFTick();
            tick.Exchange = exCode;
            return tick;
        }

        /// <summary>Sets the tick's token.</summary>
        public static void SetToken(Tick tick, string token)
        {
            tick.Token = token;
        }

        /// <summary>Sets the tick's exchange code of the scrip.</summary>
        public static void SetExternalScripCode(Tick tick, string code)
        {
            tick.ExchCode = code;
        }

        /// <summary>The feed's exchange name of the segment.</summary>
        public static string GetFeedExchange(Constants.ExCode exCode)
        {
            return exCode.ToString();
        }

        /// <summary>The feed's exchange name of an exchange code given as text (the code itself).</summary>
        public static string GetFeedExchange(string exchange)
        {
            return exchange;
        }

        /// <summary>Sets the tick's exchange name.</summary>
        public static void SetFeedExchange(Tick tick, string exchange)
        {
            tick.ExchangeName = exchange;
        }

        /// <summary>A new market watch entry for a tick.</summary>
        public static MarketWatchVO PrepareMarketWatchVO()
        {
            return new MarketWatchVO();
        }

        /// <summary>Points the market watch entry at the tick it updates.</summary>
        public static void FillMarketVOWithTick(MarketWatchVO marketWatchVO, Tick tick)
        {
            marketWatchVO.Tick = tick;
        }

        /// <summary>A new market watch row.</summary>
        public static MarketWatchItem PrepareMarketWatchItem()
        {
            return new MarketWatchItem();
        }

        /// <summary>Sets the row's exchange.</summary>
        public static void SetExchange(MarketWatchItem item, string exchange)
        {
            item.Exchange = exchange;
        }

        /// <summary>Sets the row's scrip code.</summary>
        public static void SetScripCode(MarketWatchItem item, string scripCode)
        {
            item.ScripCode = scripCode;
        }

        /// <summary>Sets the row's token.</summary>
        public static void SetToken(MarketWatchItem item, string token)
        {
            item.Token = token;
        }

        /// <summary>Sets the row's trading symbol.</summary>
        public static void SetTradeSymbol(MarketWatchItem item, string symbol)
        {
            item.Symbol = symbol;
        }

        /// <summary>The counter's value, advancing the counter (the option chain's query keys).</summary>
        public static int GetOptionCounter(ref int counter)
        {
            return counter++;
        }

        /// <summary>
        /// Brings the focused market watch up to date after the option chain added or sorted its scrips: its grid is
        /// refreshed (with or without the filter, the same refresh).
        /// </summary>
        public static void InvokeFomarketWatchSwitchForOptionChain(FeedServerExchanges feedServerExchanges, bool isFilterRequired)
        {
            MarketWatchControl marketWatch;
            if (feedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch) && marketWatch != null)
                marketWatch.gridControl.RefreshData();
        }

        /// <summary>
        /// The option view's other side: for a tool window, the view it holds; for a view, the tool window that holds
        /// it (null when none).
        /// </summary>
        public static object SelectOptionView(object view)
        {
            ToolWindow toolWindow = view as ToolWindow;
            if (toolWindow != null)
                return toolWindow.Content;
            FrameworkElement element = view as FrameworkElement;
            while (element != null && !(element is ToolWindow))
                element = element.Parent as FrameworkElement;
            return element;
        }

        /// <summary>The market watch an option view's container holds.</summary>
        public static object SelectGridFOMarketWatchContainer(ContentPresenter container)
        {
            return container == null ? null : container.Content;
        }
    }
}
