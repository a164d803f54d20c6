using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WebLinks = Pelralix.TradeTiger.Links.WebLinks;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {

        #region MFOrder


        #endregion MFOrder

        #region MFMarketwatch

        #region Menu Events

        /// <summary>
        /// open mutual fund flexi sip url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemFlexiSIP_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The dictionary is indexed directly, so a missing title key throws; the catch
                // below logs it and no browser page opens.
                WebLinks.OpenLink(this, Properties.Resources.FlexisipLinkTitle, WebLinks.MFLinks[Properties.Resources.FlexisipLinkTitle]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "FlexiSIP", ex);
            }
        }

        /// <summary>
        /// open mutual fund sip url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemSIP_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                WebLinks.OpenLink(this, Properties.Resources.MutualFundSIPLink, WebLinks.MFLinks[Properties.Resources.MutualFundSIPLink]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MutualFundSIP", ex);
            }
        }

        /// <summary>
        /// open mutual fund buy scheme url in browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemBuyScheme_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                WebLinks.OpenLink(this, Properties.Resources.MutualFundBuySchemeLink, WebLinks.MFLinks[Properties.Resources.MutualFundBuySchemeLink]);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Properties.Resources.TwmMainWindow + "MutualFundBuyScheme", ex);
            }
        }

        #endregion

        #endregion MFMarketwatch

        #region BulkOrder

        #endregion BulkOrder

        #region Cash Report

        /// <summary>
        /// Same rule as the bulk order grid: header menus are off only while the cash report is the
        /// active tabbed document.
        /// </summary>
        void gvCash_ShowGridMenu(object sender, GridMenuEventArgs e)/// for featurefilter in grid
        {
            if (ToolWndCashReport != null)
            {
                if (ToolWndCashReport.IsOpen)
                {
                    if (ToolWndCashReport.IsTabbedDocumentHost)
                    {
                        if (ToolWndCashReport.TabbedDocumentState == DockingWindowState.ActiveDocument)
                        {
                            if (e.MenuClassId.ToString() == "DevExpress.Xpf.Grid.HeaderMenu")
                            {
                                e.Column.AllowHeaderContextMenu = false;
                                return;
                            }
                        }
                        e.Column.AllowHeaderContextMenu = true;
                    }
                }
            }
        }

        #endregion Cash Report

        #region AdminReport

        /// <summary>
        /// Same header menu rule, applied to the admin report window.
        /// </summary>
        void gv_ShowGridMenu(object sender, GridMenuEventArgs e)/// for featurefilter in grid
        {
            if (ToolWndAdminReport != null)
            {
                if (ToolWndAdminReport.IsOpen)
                {
                    if (ToolWndAdminReport.IsTabbedDocumentHost)
                    {
                        if (ToolWndAdminReport.TabbedDocumentState == DockingWindowState.ActiveDocument)
                        {
                            if (e.MenuClassId.ToString() == "DevExpress.Xpf.Grid.HeaderMenu")
                            {
                                e.Column.AllowHeaderContextMenu = false;
                                return;
                            }
                        }
                        e.Column.AllowHeaderContextMenu = true;
                    }
                }
            }
        }

        #endregion AdminReport

        #region FNOReport

        /// <summary>
        /// Same header menu rule, applied to the FNO report window.
        /// </summary>
        void gvFno_ShowGridMenu(object sender, GridMenuEventArgs e)/// for featurefilter in grid
        {
            if (ToolWndFNOReport != null)
            {
                if (ToolWndFNOReport.IsOpen)
                {
                    if (ToolWndFNOReport.IsTabbedDocumentHost)
                    {
                        if (ToolWndFNOReport.TabbedDocumentState == DockingWindowState.ActiveDocument)
                        {
                            if (e.MenuClassId.ToString() == "DevExpress.Xpf.Grid.HeaderMenu")
                            {
                                e.Column.AllowHeaderContextMenu = false;
                                return;
                            }
                        }
                        e.Column.AllowHeaderContextMenu = true;
                    }
                }
            }
        }

        #endregion FNOReport

        #region MarketDepth

        #endregion MarketDepth

        #region OptionCalculator


        #endregion

        #region Order


        #endregion Order

      
        #region OrderNew

        #endregion

        /// <summary>
        /// Hides or unhides columns of the focused mutual fund market watch and saves it (the current layout,
        /// CurrentUserSetting.Instance.Layout, is the layout saved or loaded last, GlobalChartSettings.saveLayout, and
        /// the save into it MainWindow.SaveMarketWatch)
        /// </summary>
        private void mnuItemMFHideUnHide_Click(object sender, RoutedEventArgs e)
        {
            // All actions here work on the last focused mutual-fund market watch; nothing happens
            // if that key is not in the collection.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                // The hide/unhide command is sent first so that the save below writes the watch
                // with its new column state.
                SendMessage2MFMarketwatch(Constants.MarketWatchCommands.mnuItemMFHideUnHide);

                MFMarketWatchControl objMarket = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                // Saved under the current layout, so the hidden columns persist with that layout
                // only.
                SaveMarketWatch(GlobalChartSettings.saveLayout, objMarket);
                bool result = CommonFunctions.IsWorkSpaceSynchronized(this, Constants.MarketWatchCommands.mnuItemMFHideUnHide, true);
            }

        }

        /// <summary>
        /// show gird lines (with the next handler; the names they read are the MF watch's own: GridLinesVisibility its
        /// IsShowGridLines, the utility's SetGridLineHiddenProperty its SetProperty, SaveMarketWatchInXmlFile its
        /// SaveDataToFile)
        /// </summary>
        private void mnuItemMFShowGridLine_Click(object sender, RoutedEventArgs e)
        {
            // This handler indexes the collection without a ContainsKey check, so it throws if no
            // mutual-fund market watch has focus.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].IsShowGridLines)
            {
                // Toggles gridlines: visible lines are hidden (false), hidden ones shown (true).
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SetProperty(false);
            }
            else
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SetProperty(true);
            }
        }

        /// <summary>
        /// Exports the last focused mutual-fund market watch to a file (its SaveDataToFile: an Excel file
        /// the user picks); nothing happens if no such watch is registered.
        /// </summary>
        private void mnuItemSaveDataToFile_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SaveDataToFile();
            }
        }
    }
}
