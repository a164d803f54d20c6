/*
 * Declares two delegate types inside the partial MainWindow class. They carry no behavior and only
 * fix the signatures that matching methods must have.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows.Interop;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.StockBoard;
using WF = System.Windows.Forms;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.StrategySetting;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using System.ServiceModel;
using Pelralix.TradeTiger.MarketDepth;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Matches any method that takes no arguments and returns nothing; because it is private,
        /// it can be named only inside MainWindow.
        /// </summary>
        private delegate void InitializeUIDelegate();

        #region Events

        /// <summary>
        /// A matching handler receives the sender, a Constants.Server value and a message string,
        /// and returns nothing. Because it is nested and public, outside code names it as
        /// MainWindow.OnDataRequestHandler.
        /// </summary>
        public delegate void OnDataRequestHandler(object sender, Constants.Server server, string message);

        #endregion Events
    }
}
