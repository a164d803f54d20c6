using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TraderLibrary;
using Microsoft.Web.WebView2.Core;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;

using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ticker;


#region AddingTabItmesToRibbonFromConstants
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region CreateIgnitePerformanceWindow


        #endregion CreateIgnitePerformanceWindow

        #region CreateIgnitePerformanceChart

        #endregion CreateIgnitePerformanceChart

        #region CreateResearchStockIdeaToolWindow

        #endregion
        #region CreateCloseResCallToolWindow


        public void OnResearchWindowSize(int width, int height)
        {

            // The width and height arguments are not used. Only the sizing mode is set, so a
            // floated panel follows the size of its content.
            toolResearchCallCentral.FloatSizingBehavior = FloatSizingBehavior.ToContent;
        }

        public void OnResearchWindowCaption(string caption)
        {

        }

        #endregion CreateCloseResCallToolWindow

        #region CreateIgniteHitListWatchToolWindow

        #endregion CreateIgniteHitListWatchToolWindow




        #region CreateOptionChainWindow

        #endregion CreateOptionChainWindow


        #region CreateRelativeStrengthToolWindow
        #endregion CreateRelativeStrengthToolWindow

        #region CreateTradeCalculatorToolWindow
        #endregion CreateTradeCalculatorToolWindow
    }
}
#endregion
