using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Downloader;
using System.IO;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.Ignite;
using System.IO.Compression;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using Pelralix.TradeTiger.TraderLibrary;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        void NCExchange_OnMarketWatch(object sender, MarketWatchVO indices)
        {
            // Index updates from this event are stored in the BSE national index table.
            UpdateIndices(indices, MarketData.BSENationalIndexHT);
        }
    }
}
