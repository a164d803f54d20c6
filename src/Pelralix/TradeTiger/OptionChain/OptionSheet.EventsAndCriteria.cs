using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Colors = System.Windows.Media.Colors;
using Color = System.Windows.Media.Color;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Signatures for the sheet's callbacks: opening user settings, setting a row as top bar,
        /// market price and LTP requests, and pushing ticks into the chain.
        /// </summary>
        public delegate void OnOpenUserSettingsHandler();
        public delegate void OnSetAsTopBarHandler(MarketWatchItem mktItem);
        public delegate void OnMarketPriceRequestHandler(object sender, string exchange, string scripCode);
        /// <summary>
        /// isSubscribe true subscribes the listed items to LTP updates, false unsubscribes them.
        /// </summary>
        public delegate void OnLtpRequestHandler(bool isSubscribe, List<MarketWatchItem> lstMarketWatchItem);
        public delegate void OnTickUpdateOptionChainHandler(Tick tick);

        public event OnOpenUserSettingsHandler OnOpenUserSettings;
        public event OnSetAsTopBarHandler OnSetAsTopBar;
        public event OnMarketPriceRequestHandler OnMarketPriceRequest;
        public event OnLtpRequestHandler OnLtpRequest;
        public static OnTickUpdateOptionChainHandler OnTickUpdateOptionChain;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property.
        /// </summary>
        private void bfx(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Hands the host the contracts to subscribe (true) or unsubscribe (false).
        /// </summary>
        private void WatchCompletelist(bool isSubscribe, List<MarketWatchItem> lstMarketWatchItem)
        {
            if (this.OnLtpRequest != null)
                this.OnLtpRequest(isSubscribe, lstMarketWatchItem);
        }
    }

    /// <summary>
    /// Holds the exchange, scrip, expiry and strike range selected for the chain.
    /// </summary>
    public partial class OptionChainFilterCriteria
    {
        public OptionChainFilterCriteria()
        {

        }
        public string Exchange { get; set; }
        public string ScripName { get; set; }
        public string Expiry { get; set; }
        /// <summary>
        /// Number of strikes to show around the reference price; no bound is enforced here.
        /// </summary>
        public Int32 Range { get; set; }
        public float LTP { get; set; }
        /// <summary>
        /// True when only Range changed, so the other fields match the previous request.
        /// </summary>
        public bool IsOnlyRangeChange { get; set; }
        /// <summary>
        /// The expiry of the after-market (AMO) series, filled from the first expiry listed when
        /// none is set.
        /// </summary>
        public string AmoExpiry { get; set; }
        /// <summary>
        /// The segment of the underlying (compared upper-case), which decides the scrip master the
        /// chain is read from.
        /// </summary>
        public string UnderLyingSegment { get; set; }
        /// <summary>
        /// True when the chain's instruments are to be loaded.
        /// </summary>
        public bool LoadInstruments { get; set; }
    }

    /// <summary>
    /// Like OptionChainFilterCriteria but keyed by segment, with no LTP or range-only flag.
    /// </summary>
    public class OptionGreekFilterCriteria
    {
        public OptionGreekFilterCriteria()
        {

        }
        public string Segment { get; set; }
        public string ScripName { get; set; }
        public string Expiry { get; set; }
        public Int32 Range { get; set; }
    }
}
