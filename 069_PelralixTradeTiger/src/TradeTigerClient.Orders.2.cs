using StringTable = global::TradeTiger.StringTable;
using System;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFMarketWatch;
using CustomMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
    }
}
