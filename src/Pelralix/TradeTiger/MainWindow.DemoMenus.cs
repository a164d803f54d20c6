/*
 * Routes ribbon and menu clicks in the main window to web pages for market commentary and feature
 * demos. Each handler ignores its sender and event arguments and makes one call to
 * WebLinks.OpenWebLink, passing the window, a link taken from a WebLinks member, and two trailing
 * arguments. Which page opens, and how, is decided entirely by that link value and by OpenWebLink.
 * The handlers share no state, so they can fire in any order and any number of times.
 */
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Linq;

using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Threading;
using System.Net;
using Microsoft.Win32;
using System.Data.SqlClient;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using ActiproSoftware.Windows.Controls.Docking;
using System.Web;
using Pelralix.TradeTiger.Global;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.Web.UI;
using System.Diagnostics.Eventing.Reader;

using Pelralix.TradeTiger.Global.DFT;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The four market-commentary handlers from here through mnuComCurUpdate_Click are private,
        /// so only event wiring inside MainWindow can reach them. They pass null for the two
        /// trailing arguments, whereas the demo handlers below pass string.Empty. Any difference
        /// between those two values is handled inside OpenWebLink, so keep each handler's choice
        /// when adding a similar one.
        /// </summary>
        private void mnuPreMark_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPreMark, null, null);
        }
        private void mnuMarkUpdate_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMarketUpdate, null, null);
        }
        /// <summary>
        /// The sender is never read, so any control wired to this handler opens the market outlook
        /// page.
        /// </summary>
        private void mnuMakOutlook_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMarketOutlook, null, null);
        }
        /// <summary>
        /// This is the last handler that passes null; from the next handler onward every call
        /// passes string.Empty instead.
        /// </summary>
        private void mnuComCurUpdate_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkCmtyCurUpdate, null, null);
        }
        /// <summary>
        /// The demo handlers start here and are public. Other classes holding a MainWindow
        /// reference can call them directly with any sender and event arguments, because neither
        /// parameter is used.
        /// </summary>
        public void mnuLayandScriplstDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkLayScripListDemo, string.Empty, string.Empty);
        }
        public void mnuTickQryDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTickQryDEmo, string.Empty, string.Empty);
        }
        public void mnuActnWatchDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkActionWatchDemo, string.Empty, string.Empty);
        }
        public void mnuOptnCalcDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkOptonCalcDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// This handler and the option calculator handler above open separate WebLinks entries, so
        /// each demo can point at its own page.
        /// </summary>
        public void mnuSpanCalcDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkSpanCalcDemo, string.Empty, string.Empty);
        }
        public void mnuTickerDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTickerDemo, string.Empty, string.Empty);
        }
        public void mnuOrderbookPstnDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkOrderBookPstnDemo, string.Empty, string.Empty);
        }
        public void mnuModifyCancelDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkModifyCancelDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// The handler name and the WebLinks member name differ in form, so search for the member
        /// name when tracing which menu opens which report demo.
        /// </summary>
        public void mnuTypsRprt_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTypsOfRprtDemo, string.Empty, string.Empty);
        }
        public void mnuUSrStngsDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkUsrStngsDemo, string.Empty, string.Empty);
        }
        public void mnuGrphStngsDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkGrphStngs, string.Empty, string.Empty);
        }
        public void mnuShortcutsDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkShortcutDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// Each order-type demo handler has one matching WebLinks member; changing that member
        /// moves every menu item wired to the handler.
        /// </summary>
        public void mnuBktOrdrStpLossDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkBktOrdrStpLossDemo, string.Empty, string.Empty);
        }
        public void mnuGTDOrderDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkGTDOrderDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// mnuPreDfndOrdrQty_Click below opens this same LinkPreDefOrdrQtyDemo link, so editing the
        /// link value changes the page behind both menu entries.
        /// </summary>
        public void mnuPreDefOrdrQtyDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPreDefOrdrQtyDemo, string.Empty, string.Empty);
        }
        public void mnuHeatMapDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkHeatMapDemo, string.Empty, string.Empty);
        }
        public void mnuDOCFDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkDOCFDemo, string.Empty, string.Empty);
        }
        public void mnuTrdFrmMSEx_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTrdFrmMSExDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// This handler shares its link with mnuPreDefOrdrQtyDemo_Click, so two handler names lead
        /// to one demo page.
        /// </summary>
        public void mnuPreDfndOrdrQty_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPreDefOrdrQtyDemo, string.Empty, string.Empty);
        }
        public void mnuTrdngFrmChrts_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTrdngFrmChrtsDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// The chart-related handlers, from trading-from-charts down to chart book, each open their
        /// own WebLinks member with the same empty trailing arguments.
        /// </summary>
        public void mnuChrtngTols_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkChrtngTolsDemo, string.Empty, string.Empty);
        }
        public void mnuChrtBook_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkChrtBookDemo, string.Empty, string.Empty);
        }
        /// <summary>
        /// This is the final demo handler, and like every other handler here it adds no logic
        /// before or after the OpenWebLink call.
        /// </summary>
        public void mnuAlrtToTrade_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAlrtToTradeDemo, string.Empty, string.Empty);
        }

        #region ScripMaster
        //------------------ ScripMaster Downloader --------------------

        #endregion

    }
}
