/*
 * Ribbon click handlers for the mutual fund watch, plus several web-link actions on the main
 * window. The mutual fund handlers look up the watch keyed by Constants.LastFocusedMFMarketWatch
 * in the feed server's DicMFMarketWatchCollection and act on that watch, so whichever watch last
 * had focus decides what every button changes. The web-link handlers build a URL by appending an
 * identifier to a base link and hand it to Links.WebLinks.OpenWebLink. Most handlers catch any
 * exception and log it through GlobalLogger, so a failure stops the action without reaching WPF's
 * event routing.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.IO.Compression;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;
using System.Security;
using System.Web;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Web.Script.Serialization;
using System.Xml.Xsl;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TraderLibrary;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using System.ServiceProcess;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Links;
#endregion

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Event Handlers : Mutual Funds

        #region PreRequisites

        #endregion
        #region MFTab

        #region Remove
        /// <summary>
        /// Removes the selected scheme from the focused mutual fund watch, then updates the switch
        /// button from the grid's remaining rows. For example, removing the last of one row leaves
        /// VisibleRowCount at 0, so false is passed; with rows left, true is passed.
        /// </summary>
        private void MFRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].RemoveSelectedScheme();
                }

                // The row count is read after RemoveSelectedScheme, so the button state reflects
                // the grid as it is after the removal.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].gridControl1.VisibleRowCount > 0)
                    {
                        MFBPlusSwitchButtonShowHide(true);
                    }
                    else
                    {
                        MFBPlusSwitchButtonShowHide(false);
                    }
                }
                // Handled is set only when no exception occurred; on failure the event keeps
                // routing.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        #endregion

        #region Remove All
        /// <summary>
        /// All the work, including any error handling, happens in the static
        /// RemoveAllMFBPlusWithEvenDemat, which receives this window.
        /// </summary>
        private void MFRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.RemoveAllMFBPlusWithEvenDemat(this);
            e.Handled = true;
        }
        #endregion

        #region GridLine
        /// <summary>
        /// Toggles grid lines by reading IsShowGridLines and passing its opposite to SetProperty.
        /// There is no ContainsKey guard here, so with no focused watch the dictionary indexer
        /// throws KeyNotFoundException, which is caught and logged.
        /// </summary>
        private void MFGridLines_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].IsShowGridLines)
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SetProperty(false);
                }
                else
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SetProperty(true);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves the focused watch's scheme list and then calls ExportMFBPlus, in that order; when
        /// no focused watch exists, neither step runs.
        /// </summary>
        private void MFSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    string strPath = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SaveSchemeList();

                    ExportMFBPlus();
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Loading is delegated to the static LoadMFBplus with this window as its owner.
        /// </summary>
        private void MFLoad_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.LoadMFBplus(this);
            e.Handled = true;
        }
        #endregion

        #region Columns

        #endregion

        #region Buy Scheme MenuItem
        #endregion

        #region SIP MenuItem
        #endregion

        #region FlexSIP MenuItem
        #endregion

        #endregion

        #endregion
        #region Event Handlers :Company Info

        /// <summary>
        /// CompanyInfoMethod catches and logs its own exceptions, so this outer catch only covers
        /// anything thrown outside that call.
        /// </summary>
        private void CompanyInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CompanyInfoMethod();

                e.Handled = true;
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        /// <summary>
        /// Public so other code can open company info without a click event. It uses the equity
        /// watch (DicMarketWatchCollection and LastFocusedMarketWatch), not the mutual fund one.
        /// When no equity watch is focused, it opens the bare company-info link with no scrip
        /// identifier.
        /// </summary>
        public void CompanyInfoMethod()
        {

            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    MarketWatchItem marketWatchItem = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    // Resolves the selected item's exchange and scrip code to a scrip master entry
                    // and stores that entry's ID on the item. When no entry is found,
                    // InfoClickIcon becomes an empty string, so nothing is appended to the base
                    // link.
                    marketWatchItem.InfoClickIcon = Utility.GetScripMasterBySecurity(marketWatchItem.Exchange, marketWatchItem.ScripCode) != null ? Utility.GetScripMasterBySecurity(marketWatchItem.Exchange, marketWatchItem.ScripCode).ID : string.Empty;

                    // With an ID of 500, the URL becomes LinkCompanyInfo followed by
                    // "500&BSSChartAvailable=0"; the fixed query parameter is always appended,
                    // even when the ID is empty.
                    string strLink = Links.WebLinks.LinkCompanyInfo + marketWatchItem.InfoClickIcon + "&BSSChartAvailable=0";
                    Links.WebLinks.OpenWebLink(this, strLink, string.Empty, Links.WebLinks.OpenNewWindow);
                }
                else
                {
                    Links.WebLinks.OpenWebLink(this, Links.WebLinks.LinkCompanyInfo, string.Empty, Links.WebLinks.OpenNewWindow);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        #endregion

        #region View and Print ScripMargin

        /// <summary>
        /// Opens the scrip margin page for an account. Sub-broker and branch users must first have
        /// a client selected in Constants.ConvertClientID; every other user type uses
        /// Constants.BOID directly.
        /// </summary>
        private void LScripMargin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (UserInfo.UserType == Constants.UserType.Sub_Broker || UserInfo.UserType == Constants.UserType.Branch)
                {
                    // The client ID counts as selected only when it is non-empty and differs from
                    // Constants.NSE_SM_EXCHANGE; otherwise the user is asked to pick a client and
                    // no page opens.
                    if (Constants.ConvertClientID.Length > 0 && Constants.ConvertClientID != Constants.NSE_SM_EXCHANGE)
                    {

                        string strLink = WebLinks.LinkScripMargin + Constants.ConvertClientID;
                        Links.WebLinks.OpenWebLink(this, strLink, "", WebLinks.OpenNewWindow);
                    }

                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.Show("Please select  Client ID.", Global.Language.TextCustMessage);
                    }

                }
                else
                {
                    string strLink = WebLinks.LinkScripMargin + Constants.BOID;
                    Links.WebLinks.OpenWebLink(this, strLink, string.Empty, WebLinks.OpenNewWindow);
                }
                // Handled is set in both the link and the prompt paths, so a missing client
                // selection still ends the event.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, a failure is also shown to the user as an
                // unable-to-launch message before the exception object is logged.
                CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.Show(Global.Language.TextUnableToLaunchWeb, Global.Language.TextCustMessage);

                GlobalLogger.Instance.Log(ex);
            }
        }
        #endregion

        #region Web Order Placement

        /// <summary>
        /// Opens web order placement in the secure open mode. Sub-broker and branch users get the
        /// DNTPB link; all others get the normal link. Both paths pass the same window title text.
        /// </summary>
        private void WebOrderPlacement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A SessionID of zero is treated as not connected. The method warns and returns
                // before Handled is set, so nothing opens.
                if (Constants.SessionID == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.Show(Global.Language.TextTradeTigerIsNotConnected, Global.Language.TextCustMessage);
                    return;
                }

                if (UserInfo.UserType == Constants.UserType.Sub_Broker || UserInfo.UserType == Constants.UserType.Branch)
                {
                    Links.WebLinks.OpenWebLink(this, WebLinks.LinkOrderPlacementDNTPB, Global.Language.TextWebOrderPlacement, WebLinks.OpenSecure);
                    e.Handled = true;
                }
                else
                {
                    Links.WebLinks.OpenWebLink(this, WebLinks.LinkOrderPlacementNormal, Global.Language.TextWebOrderPlacement, WebLinks.OpenSecure);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }

        }

        #endregion

        #region Events :Order Report, Portfolio Summary, Postion Report, Cash Statements







        #endregion
        #region Events :Mutual Funds MenuItem

        /// <summary>
        /// Charts the scheme selected in the focused mutual fund watch. The GraphKey pairs the
        /// mutual fund compare marker with the scheme's ScripCode. Only ChartWithCompare and
        /// ChartScrip are passed to InvokeGraph, with every flag false and both trailing arguments
        /// null.
        /// </summary>
        private void MFChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    string strScripCode = string.Empty;
                    strScripCode = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].GetSelectedMFMarketWatchItem().ScripCode;

                    GraphKey objGrphKey = new GraphKey();
                    objGrphKey.ChartWithCompare = Constants.StringMutualFund;
                    objGrphKey.ChartScrip = strScripCode;
                    objGrphKey.ChartScripExchange = Constants.NSE_SM_EXCHANGE;

                    if (!string.IsNullOrEmpty(objGrphKey.ChartWithCompare))
                    {
                        // A selected item with an empty or null ScripCode produces no chart and no
                        // message.
                        if (!string.IsNullOrEmpty(objGrphKey.ChartScrip))
                        {
                            TradeTigerClient.Reference.InvokeGraph(objGrphKey.ChartWithCompare, objGrphKey.ChartScrip, false, false, false, false, null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }

        /// <summary>
        /// Exports the focused mutual fund watch grid to XLS through ExportMFMarketWatchGridToXLS.
        /// Nothing happens when no mutual fund watch is registered under the last-focused key.
        /// </summary>
        private void MFExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    ExportMFMarketWatchGridToXLS(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch]);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }
        #endregion
    }
}
