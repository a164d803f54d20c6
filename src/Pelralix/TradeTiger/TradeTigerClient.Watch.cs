using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    using Pelralix.MCastRawSocket;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MFAddScrip;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AddStgyScrip;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Global;
    using Chart;
    using GraphSettings;
    using Ignite.ViewModel;
    using Ignite;
    using Ignite.View;
    using IgniteScanner;
    using Pelralix.TradeTiger.Login;
    using MarketWatch;
    using MarketDepth;
    using MFMarketWatch;
    using MFOrderReport;
    using NewsandEventsNew;
    using Indices;
    using RelativeStrength;
    using OrderReport;
    using OptionChain;
    using OptionCalculator;
    using Order;
    using PriceAlert;
    using ReportServices;
    using Research.Controls;
    using Research;
    using TradeTigerLayer;
    using SpanCalculator;
    using StockBoard;
    using StrategySetting;
    using TradeHunter;
    using SheruAmibroker;
    using Tools;
    using UserSettings;
    using XltOption;
    using Ticker;
    using ExchangeIndices;
    using CustomerInfo;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    /// <summary> TradeTiger main class </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Wach page at Portfolio..
        /// </summary>
        public UCResearchWat UCResearchWatch;
    }
}
