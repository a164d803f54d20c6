using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// The ticker window that the main window opens for one segment and the feed updates (members as its callers use them).
    /// </summary>
    public partial class TickerWindow : Window
    {
        public delegate void AlwaysOnTopTickerHandler(bool isOnTop);

        /// <summary>Raised when the user keeps the ticker above the other windows or releases it; the main window follows it.</summary>
        public event AlwaysOnTopTickerHandler OnAlwaysOnTopTicker;

        /// <summary>The segment the ticker shows; the feed hands on only ticks of this segment.</summary>
        public Constants.Segement selectedSegment;

        /// <summary>The segment the main window opens the ticker for.</summary>
        public Constants.Segement Segment
        {
            get { return selectedSegment; }
            set { selectedSegment = value; }
        }

        /// <summary>The ticker's scrolling strip (the part's UCScroller), the window's content.</summary>
        private readonly UCScroller scroller = new UCScroller();

        private Dictionary<string, TickerData> tickerScrips;

        /// <summary>A ticker window: one line high, its content the scrolling strip.</summary>
        public TickerWindow()
        {
            Title = "Ticker";
            Height = 60;
            Width = 800;
            Content = scroller;
        }

        /// <summary>
        /// The scrips the ticker shows, keyed by scrip key: the strip shows each as its name, last price and change in
        /// percent, closed by the strip's separator.
        /// </summary>
        public Dictionary<string, TickerData> TickerScrips
        {
            get { return tickerScrips; }
            set
            {
                tickerScrips = value;
                scroller.DisplayDatas.Clear();
                foreach (TickerData scrip in value.Values)
                    scroller.DisplayDatas.Add(TickerText(scrip));
            }
        }

        /// <summary>
        /// A tick of a scrip (FeedServerExchanges.SetValueIntoTicker): when the ticker lists the scrip on that exchange, its
        /// entry takes the last price and the change in percent, and its text in the strip is shown anew; a scrip the
        /// ticker does not list is left alone. The entry keeps its name (the scrip master entry handed in names none of
        /// the feed's scrips: its symbol is its own class's). Done on the window's thread.
        /// </summary>
        public void UpdateTicker(string exchange, string scripCode, ScripMaster scripMaster, string ltp, float percentChange)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TickerData scrip;
                if (tickerScrips == null || !tickerScrips.TryGetValue(scripCode, out scrip) || scrip.Exchange != exchange)
                    return;
                scrip.LTP = ltp;
                scrip.PercentChange = percentChange;
                scroller.DisplayDatas[tickerScrips.Keys.ToList().IndexOf(scripCode)] = TickerText(scrip);
            }));
        }

        /// <summary>A scrip's text in the strip: its name, last price and change in percent, closed by the strip's separator.</summary>
        private static string TickerText(TickerData scrip)
        {
            return scrip.ScripName + " " + scrip.LTP + " (" + scrip.PercentChange + "%)      |";
        }
    }
}
