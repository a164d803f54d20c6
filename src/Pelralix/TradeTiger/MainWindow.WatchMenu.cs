using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the market watch's context menu reads: its opening (cmMarketWatch_IsVisibleChanged), Add To Chart
    /// Book, Add To MW and Rename (mnuItemAddToChartBook_Click, mnuItemAddToMW_Click, mnuItemRenameGMW_Click) and the MF
    /// watch's Hide/UnHide (mnuItemMFHideUnHide_Click).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The ribbon's exchange file and refresh controls that the menu's opening sets by the focused row's segment; as
        /// with pu and pn, MainWindow.xaml names no element for them, so they show nowhere.
        /// </summary>
        RibbonButton exchangeFileControl = new RibbonButton(), refreshControl = new RibbonButton();

        private void OpenExchangeFileControl(bool isOpen)
        {
            exchangeFileControl.IsEnabled = isOpen;
        }

        private void ShowRefreshControl(bool isShown)
        {
            refreshControl.Visibility = isShown ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Shows or hides the advance order items of the menu (Max, EMF, Big Trade Plus with its trailing stop-loss items,
        /// bracket trailing stop-loss); the bracket and trailing stop-loss items the menu's opening sets itself.
        /// </summary>
        private void AdvanceOrderVisibility(Visibility visibility)
        {
            foreach (MenuItem item in new[] { contextMenu.mnuBuyMax, contextMenu.mnuSellMax, contextMenu.mnuBuyEMF, contextMenu.mnuSellEMF,
                contextMenu.mnuBuyBigTradePlus, contextMenu.mnuSellBigTradePlus, contextMenu.mnuBuyBigTradePlusTSL,
                contextMenu.mnuSellBigTradePlusTSL, contextMenu.mnuBktTSLOrderBuy, contextMenu.mnuBktTSLOrderSell })
            {
                item.Visibility = visibility;
            }
        }

        /// <summary>
        /// An equity row's Big Trade Plus items, shown while the product setting offers it (ECWatchSetting), as the
        /// scanner's menu shows them.
        /// </summary>
        private void ShowBigTrade()
        {
            contextMenu.mnuBuyBigTradePlus.Visibility = contextMenu.mnuSellBigTradePlus.Visibility =
                ECWatchSetting.Instance.IsBigTradePlusApplicable ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Whether the option chain may open for the scrip: the user's option chain flag (Segregation).</summary>
        private bool IsOptionChain(MarketWatchItem scrip)
        {
            return Segregation.IsOptionChainEnabled;
        }

        /// <summary>Whether research may open for the scrip: the user's research flag (Segregation), for a scrip with a symbol.</summary>
        private bool ShowResearchMenu(string symbol, string isin)
        {
            return Segregation.IsAllResearchEnabled && !string.IsNullOrEmpty(symbol);
        }

        /// <summary>
        /// The last step of the menu's opening for a scrip. No screen holds the dock caption's split button its name
        /// gives, so nothing is done.
        /// </summary>
        private void DockCaptionCollapseSplitButtonForNetrtionWFM(string symbol)
        {
        }

        /// <summary>
        /// The MF watch's Hide/UnHide sent to the focused MF watch: its hide/unhide screen (the client's MFHideUnHideWindow)
        /// lists the watch's columns, those shown ticked; OK shows the ticked ones and hides the others. It is shown as a
        /// dialog over the main window, which OK and Cancel close.
        /// </summary>
        private void SendMessage2MFMarketwatch(string command)
        {
            MFMarketWatchControl watch = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
            MFHideUnHideControl screen = TradeTigerClient.Reference.MFHideUnHideWindow = new MFHideUnHideControl();
            screen.PopulateColumns(watch);
            Window dialog = new Window { Title = watch.Caption, Owner = this, Content = screen, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            screen.btnOk.Click += (sender, e) => dialog.Close();
            screen.btnCancel.Click += (sender, e) => dialog.Close();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Saves an MF watch's grid (its columns shown and hidden) into the saved layout of that name, where the layout
        /// save keeps it (SaveLayout1_Click: the layout's Backup folder, a file under the watch's caption); nothing while
        /// no layout of the name is saved.
        /// </summary>
        private static void SaveMarketWatch(string layout, MFMarketWatchControl watch)
        {
            string folder = Path.Combine(FoldersPath.Reference.LayoutUserDefinedFolderPath, layout ?? string.Empty, "Backup");
            if (!string.IsNullOrEmpty(layout) && Directory.Exists(folder))
                watch.SaveFile(Path.Combine(folder, watch.Caption + ".xml"));
        }

        /// <summary>The scrip steps of the menu's Add To MW and Add To Chart Book.</summary>
        private static class RunProject
        {
            /// <summary>
            /// The scrips put into the focused market watch (the feed's add, AddScripsToMarketWatch: each handed to the
            /// watch as a scrip added by hand), or taken out of it.
            /// </summary>
            public static void RestoreScrip(TradeTigerClient client, List<MarketWatchItem> scrips, bool isAdded, Constants.TTModules module)
            {
                client.FeedServerExchanges.AddScripsToMarketWatch(scrips, isAdded, module);
            }

            /// <summary>
            /// The chart book of the focused market watch, opened on a chart: for a blank graph a new chart of the watch's
            /// focused scrip (the client's chart opener, InvokeGraph), else the chart the client focused last; the chart's
            /// Chart Book list then takes the watch as its chart book, as picking the watch under its Saved Market Watch
            /// item does (its scrips become the book's pages). The label, name, flags and source are not read.
            /// </summary>
            public static void SwitchToRunProjectNew(TradeTigerClient client, string chartBookLabel, string chartBookName, bool blankGraph, bool isLinked, bool isSaved, bool isLoaded, string source, object state)
            {
                if (blankGraph)
                {
                    MarketWatchItem scrip = client.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    client.InvokeGraph(scrip.Exchange, scrip.Token, true);
                }
                GraphBaseContainer chartBook = (GraphBaseContainer)client.LastFocusChart.Parent.Parent.Parent;
                chartBook.tsChartBookList_DropDownOpened(chartBook, EventArgs.Empty);
                chartBook.tsSavedMarketWatchSub.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().First(item => item.Text == Constants.LastFocusedMarketWatch).PerformClick();
            }
        }

        /// <summary>The window steps of the menu's Add To MW and Rename.</summary>
        private static class CommonMethods
        {
            /// <summary>
            /// The window that the menu's Add To MW fills: a new market watch, as the ribbon's Market Watch opens one
            /// (lMarketWatch_Click), which becomes the focused watch.
            /// </summary>
            public static void DockAddScripWindow(MainWindow window)
            {
                window.lMarketWatch_Click(null, null);
            }

            /// <summary>
            /// Renames the focused market watch: the name asked for becomes its caption and its tab's text (its window's
            /// title stays the key the watch is found by).
            /// </summary>
            public static void RenameMW(MainWindow window)
            {
                MarketWatchControl watch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                TextBox name = new TextBox { Text = watch.Caption, Width = 200, Margin = new Thickness(8) };
                Button ok = new Button { Content = "OK", IsDefault = true, Width = 75, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
                Window dialog = new Window { Title = "Rename MarketWatch", Owner = window, Content = new StackPanel { Children = { name, ok } }, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
                ok.Click += (sender, e) => dialog.DialogResult = true;
                if (dialog.ShowDialog() == true && !string.IsNullOrWhiteSpace(name.Text))
                {
                    watch.Caption = name.Text.Trim();
                    window.dockSiteMain.ToolWindows[Constants.LastFocusedMarketWatch].TabText = watch.Caption;
                }
            }
        }
    }
}
