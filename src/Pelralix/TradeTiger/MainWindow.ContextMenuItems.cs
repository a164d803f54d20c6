using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Order;
using System.Windows.Threading;
using System.IO;
using System.Threading;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Chart;
using Microsoft.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Indices;
using System.Speech.Synthesis;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Research;
using System.Windows.Forms;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using System.Security.Cryptography.X509Certificates;
using Pelralix.TradeTiger.MFAddScrip;
using System.Management;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Global.DFT;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using Microsoft.Web.WebView2.Core;
using static System.Net.Mime.MediaTypeNames;
using Clipboard = System.Windows.Clipboard;
using Rectangle = System.Windows.Shapes.Rectangle;
using Color = System.Windows.Media.Color;
using MenuItem = System.Windows.Controls.MenuItem;
using Password = System.Windows.Controls.PasswordBox;
using System.ServiceModel.Channels;
using CustomMessageBoxWin = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketDepth;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// With no symbol, the symbol-dependent items are disabled. In both cases Paste shows only
        /// when the clipboard helper returns a non-empty list.
        /// </summary>
        private void UpdateContextMenuItems(string symbol)
        {
            try
            {
                if (string.IsNullOrEmpty(symbol))
                {
                    contextMenu.mnuItemViewMarketDepth.IsEnabled = false;
                    contextMenu.mnuItemAddAlert.IsEnabled = false;
                    contextMenu.mnuItemOptionChain.IsEnabled = false;
                    contextMenu.mnuItemContractInfo.IsEnabled = false;
                    contextMenu.mnuItemSetAsTopBar.IsEnabled = false;
                    if (ClipBoardUtil.GetTextFromClipboard() != null)
                    {
                        if (ClipBoardUtil.GetTextFromClipboard().Count > 0)
                            contextMenu.mnuItemPaste.Visibility = Visibility.Visible;
                        else
                            contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                    }
                    return;
                }

                contextMenu.mnuItemViewMarketDepth.IsEnabled = true;
                contextMenu.mnuItemAddAlert.IsEnabled = true;
                contextMenu.mnuItemOptionChain.IsEnabled = true;
                contextMenu.mnuItemContractInfo.IsEnabled = true;
                contextMenu.mnuItemSetAsTopBar.IsEnabled = true;
                if (ClipBoardUtil.GetTextFromClipboard() != null)
                {
                    if (ClipBoardUtil.GetTextFromClipboard().Count > 0)
                        contextMenu.mnuItemPaste.Visibility = Visibility.Visible;
                    else
                        contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                }
                else
                {
                    contextMenu.mnuItemPaste.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex);
            }

        }

        /// <summary>
        /// Each buy product type has a menu item and a sub item; both are toggled together so they
        /// stay in step.
        /// </summary>
        private void EnableBuyMenuItems(bool bln)
        {
            MenuBuyMIS.IsEnabled = bln;
            SubItemBuyMIS.IsEnabled = bln;
            MenuBuyNRML.IsEnabled = bln;
            SubItemBuyNRML.IsEnabled = bln;
            MenuBuyPOS.IsEnabled = bln;
            SubItemBuyPOS.IsEnabled = bln;
            MenuBuyOPT.IsEnabled = bln;
            SubItemBuyOPT.IsEnabled = bln;
            MenuBuyDEL.IsEnabled = bln;
            SubItemBuyDEL.IsEnabled = bln;
            MenuBuyBO.IsEnabled = bln;
            SubItemBuyBO.IsEnabled = bln;
            MenuBuyCSH.IsEnabled = bln;
            SubItemBuyCSH.IsEnabled = bln;
            MenuBuyBOC.IsEnabled = bln;
            SubItemBuyBOC.IsEnabled = bln;
        }

        private void EnableSellMenuItems(bool bln)
        {
            m_objMenuSellMO.IsEnabled = bln;
            SubItemSellMIS.IsEnabled = bln;
            MenuSellNRML.IsEnabled = bln;
            SubItemSellNRML.IsEnabled = bln;
            MenuSellPOS.IsEnabled = bln;
            MenuSellDEL.IsEnabled = bln;
            MenuSellBO.IsEnabled = bln;
            SubItemSellMIS.IsEnabled = bln;
            MenuSellCSH.IsEnabled = bln;
            MenuSellPOS.IsEnabled = bln;
            MenuSellBOC.IsEnabled = bln;
        }

        /// <summary>
        /// Returns true if an option chain can open for the row. Currency always qualifies, as does
        /// MCX currency under the new layout. NSE or BSE equity qualifies only when its segment is
        /// enabled and a matching derivative scrip with an analysis symbol exists. Enabled MCX and
        /// spot forex qualify. Any exception counts as false.
        /// </summary>
        private static bool CanOpenOptionChain(Tick dtSelectedRow)
        {
            bool canOpenBulkOrderWin;
            try
            {
                if (dtSelectedRow.Exchange == ExchangeNames.CurrencyCode || (TraderManager.GetInstance().IsNewOptionChainLayout == true && dtSelectedRow.Exchange == ExchangeNames.McxcdsCode))
                    return true;

                if ((dtSelectedRow.Exchange == ExchangeNames.NseCode && TradeManager.GetInstance().NSECMEnabled() != TradeStatus.NotEnabled)
                      || (TraderManager.GetInstance().IsNewOptionChainLayout == true && dtSelectedRow.Exchange == ExchangeNames.BseCode && TradeManager.GetInstance().BSECMEnabled() != TradeStatus.NotEnabled))
                {
                    var idDerScrip =
                           (dtSelectedRow.Exchange == ExchangeNames.NseCode)
                               ? TradeTigerClient.Reference.FeedServerExchanges.NFExchange
                                   .DicScripMaster.Values
                               : TradeTigerClient.Reference.FeedServerExchanges.BFExchange
                                   .DicScripMaster.Values;
                    String analysisSymbol = null;

                    // Instrument names with a space are matched on the text before the first space
                    // together with the symbol; otherwise only the full instrument name is
                    // compared.
                    if (dtSelectedRow.InstrumentName.Contains(' '))
                    {
                        var selectedRowInstrumentName = dtSelectedRow.InstrumentName.SubstringSv(0, dtSelectedRow.InstrumentName.IndexOf(' '));
                        analysisSymbol = idDerScrip.Where(o => o.InstrumentName == selectedRowInstrumentName && o.Symbol == dtSelectedRow.Symbol).Select(y => y.AnalysisSymbol).FirstOrDefault();

                    }
                    else
                    {
                        analysisSymbol = idDerScrip.Where(o => o.InstrumentName == dtSelectedRow.InstrumentName).Select(y => y.AnalysisSymbol).FirstOrDefault();
                    }

                    
                    if (string.IsNullOrEmpty(analysisSymbol))
                        canOpenBulkOrderWin = false;
                    else
                        canOpenBulkOrderWin = true;

                }
                else if (dtSelectedRow.Exchange == ExchangeNames.McxCode &&
                         TradeManager.GetInstance().MCXEnabled() != TradeStatus.NotEnabled)
                {
                    canOpenBulkOrderWin = true;
                }

                else if (dtSelectedRow.Exchange == ExchangeNames.SpotForex)
                {
                    canOpenBulkOrderWin = true;
                }


                else
                {
                    canOpenBulkOrderWin = false;
                }
            }
            catch (Exception exp)
            {
                canOpenBulkOrderWin = false;
            }
            return canOpenBulkOrderWin;
        }

        /// <summary>
        /// Futures are never offered from the last-focused market watch or the 52-week-low window.
        /// For NSE, First throws if no EQ scrip matches the symbol, and the catch turns that into
        /// false.
        /// </summary>
        private               bool   CanShowFutures(string exchange, string symbol)
        {
            try
            {
                if (layout.ActiveWindow != null)
                {
                    if (layout.ActiveWindow.Name.
                    Contains(CommonStrings.LastFocusedMktWtch) ||
                    layout.ActiveWindow.Name.
                    Contains(CommonStrings.Company_52WeekLow))
                        return false;
                    if (exchange != null)
                    {
                        switch (exchange)
                        {
                            case ExchangeNames.NseCode:
                                if (TradeManager.GetInstance().NSECMEnabled() != TradeStatus.NotEnabled)
                                {
                                    var nseCmScrip =
                                        TradeTigerClient.Reference.FeedServerExchanges
                                            .NCExchange
                                            .DicScripMaster.First(
                                                p =>
                                                    p.Value.Symbol == symbol && p.Value.InstrumentName ==
                                                    Constants.EQ);
                                    // The analysis symbol, when present, replaces the trading
                                    // symbol, because futures are looked up under it.
                                    var analysisSymbol = nseCmScrip.Value.AnalysisSymbol;
                                    if (!string.IsNullOrEmpty(analysisSymbol))
                                        symbol = analysisSymbol;
                                    return TradeTigerClient.Reference.FeedServerExchanges
                                        .NFExchange
                                        .DicScripMaster.Any(
                                            p =>
                                                p.Value.Symbol == symbol && p.Value.InstrumentName ==
                                                CommonStrings.FuturesStockIndex);
                                }
                                else
                                {
                                    return false;
                                }

                            case ExchangeNames.CurrencyCode:
                                return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Every branch sets true once a research record matches exchange and security id, so the
        /// link checks here do not change the result; only a missing record, or an exception, gives
        /// false.
        /// </summary>
        private static bool CanOpenResearch(string exchange, string selectedSymbol)
        {
            bool canOpenResearch = false;
            try
            {
                var analysisData =
                    GeneralResearchSubscriptionTables.GetInstance().GenResearchTable.GenResearchDataDict.Values.
                        FirstOrDefault(
                            p => p.ExchangeCode == exchange &&
                                 p.SecurityId == selectedSymbol);

                if (analysisData != null)
                {
                    if (Pelralix.TradeTiger.Research.DataModel.Utilities.Utility.GetResearchLinks(analysisData))
                    {
                        canOpenResearch = true;
                    }
                    else if (Pelralix.TradeTiger.Research.DataModel.Utilities.Utility.GetReportLinks(analysisData))
                    {
                        canOpenResearch = true;
                    }
                    else
                    {
                        canOpenResearch = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex);
            }
            return canOpenResearch;
        }

        public void mnuItemSaveScripListForCMW_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    mkt = sender as MarketWatchControl;
                }

                if (mkt != null)
                {
                    string newCurrentMarketWatchKey = null;
                    // At most 50 scrips can be saved per market watch; a larger list is refused
                    // with a message giving how many to remove, e.g. 62 scrips gives 62 - 50 = 12
                    // to drop.
                    var markerWatchLayerLimit = 50;
                    var preMarketWatchCnt = mkt.marketWatchItems.Count;

                    // An empty market watch is never saved and shows no message.
                    if (preMarketWatchCnt == 0) return;

                    if (preMarketWatchCnt <= markerWatchLayerLimit)
                    {

                        try
                        {
                            if (!IsCMultiChartSuffix(mkt))
                            {
                                if (!CoreUtilities.GetInstance().CloudLimitForCMW(mkt))
                                {
                                    return;
                                }
                            }

                            // New saves are allowed while fewer than 5 loaded cloud market watches
                            // exist; an auto watch or a caption that still starts with the default
                            // name may always be saved. Otherwise the user is asked whether to
                            // overwrite.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection
                                    .Count(o => o.Value.DefineName == CommonStrings.DefClMWatch
                                && o.Value.isLoaded) < 5
                                ||
                                mkt.DefineName == CommonStrings.AutoWatchName
                                
                                ||mkt.Caption.StartsWith(CommonStrings.DefaultMWName)     
                    
                                )
                            {

                                var saveScripsWin = SaveScripListWindow.GetInstance();

                                saveScripsWin.Owner = this;
                                saveScripsWin.OnClose += SaveScripsWin_OnClose;
                                saveScripsWin.OnAlreadyOpen += SaveScripsWin_OnAlreadyOpen;
                                saveScripsWin.IsScriptEncryptKey = true;
                                saveScripsWin.MarketWatchName = mkt.Caption.Trim();
                                saveScripsWin.NoOfScripsSaved = mkt.marketWatchItems;
                                saveScripsWin.IsFlash = IsCMultiChartSuffix(mkt);
                                // The grid layout, not only the symbol list, is serialised, then
                                // UTF-8 encoded, LZMA-compressed and Base64-encoded so it can
                                // travel as a string. The stream is rewound first, because Save
                                // leaves the position at the end and ReadToEnd would otherwise
                                // return nothing.
                                var rr = new MemoryStream();
                                mkt.gridControl.Save(rr);
                                var pos = rr.Seek(0, SeekOrigin.Begin);

                                var reader = new StreamReader(rr);

                                var compression = new LZMAcompression();
                                saveScripsWin.ScriptsList = Convert.ToBase64String(
                                    compression.Compress(Encoding.UTF8.GetBytes(reader.ReadToEnd())));

                                // An already loaded watch is saved in place without a dialog and
                                // is treated as not user defined; only an unsaved watch opens the
                                // name dialog.
                                if (mkt.isLoaded)
                                {
                                    mkt.isUserDefine = false;
                                }
                                saveScripsWin.IsUserDefine = mkt.isUserDefine;

                                if (mkt.isLoaded)
                                    saveScripsWin.SaveScripList(null, null);
                                else
                                    saveScripsWin.ShowDialog();

                                // When the save window reports that the cloud limit was hit, the
                                // flag is copied onto the control and nothing is renamed.
                                if (saveScripsWin.IsCloudLimitForCMW)
                                {
                                    mkt.cloudLimitForCMW = saveScripsWin.IsCloudLimitForCMW;
                                    return;
                                }

                                // A non-null name returned by the dialog becomes both the caption
                                // and the key that drives the renaming and menu updates below.
                                if (saveScripsWin.MarketWatchName != null)
                                    mkt.Caption = newCurrentMarketWatchKey = saveScripsWin.MarketWatchName;
                            }

                            else
                            {
                                var result = CustomMessageBoxWin.Show(CommonStrings.MaxUserSavedMktWatch +
                                                                         Environment.NewLine +
                                                                         Environment.NewLine +
                                                                         CommonStrings.ConfirmToOverWrite,
                                    CommonStrings.Confirm,
                                    CustomMessageBoxWin.MessageBoxButton.YesNo, CustomMessageBoxWin.MessageBoxIcon.Warning,
                                    CustomMessageBoxWin.SetButtonFocus.OnClose);

                                // No saves through the flash path under the window's own key;
                                // Cancel leaves without saving. Any other answer only marks the
                                // event handled, and execution then falls through to the plain
                                // save further down.
                                if (result == CustomMessageBoxWin.MessageBoxResult.No)
                                {

                                    SaveScripListForCMW(true, mkt.ToolWindowKey);

                                }
                                else
                                {
                                    if (result == CustomMessageBoxWin.MessageBoxResult.Cancel)
                                    {
                                        return;
                                    }

                                    e.Handled = true;
                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.GetInstance.WriteLogWF(ex.ToString());
                        }

                        // This block runs only after a new name came back from the save window: it
                        // swaps the context menu to the saved-watch items, gives the watch a cloud
                        // display name and re-keys its docking window.
                        if (!string.IsNullOrEmpty(newCurrentMarketWatchKey))
                        {
                            contextMenu.mnuItemAddToMW.Visibility = Visibility.Visible;
                            contextMenu.mnuItemRenameGMW.Visibility = Visibility.Visible;
                            contextMenu.mnuItemAddToGMW.Visibility = Visibility.Collapsed;
                            // Watches already marked with the user string keep their display name;
                            // others get the cloud prefix plus a running counter, which then
                            // advances so the next one is unique.
                            if (!mkt.DiffMWName.Equals(CommonStrings.UserStr))
                            {
                                mkt.DiffMWName = CommonStrings.CloudMWPrefix + CMarketWatchIndex;
                                CMarketWatchIndex++;
                            }
                            mkt.isLoaded = true;
                            if (layout.Windows.FirstOrDefault(o => o.Name == mkt.ToolWindowKey) is ToolWindow win)
                            {
                                win.Name = CommonStrings.AE_UserTextToCheckMW + newCurrentMarketWatchKey;
                                win.Title = win.Name;

                                // The dictionary is re-keyed only in this branch. It removes the
                                // old key before adding the new one so the watch is never listed
                                // twice, and it updates LastFocusedMarketWatch and ToolWindowKey
                                // to match, because later lookups use those values.
                                if (win.Name.Equals(CommonStrings.Falsestring))
                                {
                                    win.AlertOccured(mkt.DiffMWName);
                                    win.Flash = false;

                                    if (CoreUtilities.GetInstance()
                                        .DicMarketWatchCollection
                                        .ContainsKey(mkt.ToolWindowKey))
                                    {
                                        CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection
                                            .Remove(mkt.ToolWindowKey);
                                        CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection[win.Name] = mkt;
                                        Constants.LastFocusedMarketWatch = win.Name;
                                        mkt.ToolWindowKey = win.Name;
                                    }
                                }
                               
                            }
                            mkt.ItemSourceChange(false);
                            mkt.IsSaveFlash = false;
                            if (RbnmnuitmMain != null)
                                MarketWatchUtilitiesWPF.ChangeCompactMarketWatchList(this, newCurrentMarketWatchKey, RbnmnuitmMain);
                            MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                        }
                        else
                        {

                            MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);

                        }
                    }
                    else
                    {
                        // The value now holds how many scrips exceed the limit, not the total, for
                        // use in the message.
                        preMarketWatchCnt = preMarketWatchCnt - markerWatchLayerLimit;
                        var result = CustomMessageBoxWin.MessageBoxResult.OK;

                        result = CustomMessageBoxWin.Show(CommonStrings.ChangeScriptMakeLess + preMarketWatchCnt + CommonStrings.ScriptsAndTryAgain,
                           CommonStrings.StrSave, CustomMessageBoxWin.MessageBoxButton.OK, CustomMessageBoxWin.MessageBoxIcon.Error,
                       CustomMessageBoxWin.SetButtonFocus.OnClose);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);

            }
        }

        /// <summary>
        /// Any user-named watch with the same caption that is currently loaded is unloaded and its
        /// item source is refreshed, so the name can be reused.
        /// </summary>
        private void SaveScripsWin_OnAlreadyOpen(object sender, string mktWatchName)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    foreach (var mktWatch in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection)
                    {
                        if (mktWatch.Value.DiffMWName == CommonStrings.UserStr)
                        {
                            if (mktWatch.Value.Caption == mktWatchName)
                            {
                                if (mktWatch.Value.isLoaded)
                                {
                                    mktWatch.Value.isLoaded = false;
                                    mktWatch.Value.ItemSourceChange(true);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// The save window can raise OnClose off the UI thread, so the menu work is marshalled to
        /// the dispatcher before it touches WPF objects.
        /// </summary>
        private void SaveScripsWin_OnClose(object sender, string mktWatchName)
        {
            try
            {
                if (System.Windows.Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(
                        delegate
                        {
                            SetSaveScripsWinUserDefine(sender, mktWatchName);
                        }));
                }
                else
                {
                    SetSaveScripsWinUserDefine(sender, mktWatchName);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// The loaded state is read from the shared mkt field, not from the menu item whose header
        /// matched the name.
        /// </summary>
        private void SetSaveScripsWinUserDefine(object sender, string mktWatchName)
        {
            try
            {
                var wi = sender as SaveScripListWindow;
                if (wi != null)
                {
                    foreach (var value in cstmnuMktWatch.Items)
                    {
                        if (!(value is RibbonSeparator))
                        {
                            if (value is RibbonMenuItem)
                            {
                                if (((RibbonMenuItem)value).Header.ToString() == mktWatchName)
                                {
                                    if (mkt.isLoaded == true)
                                    {
                                        wi.IsUserDefine = true;
                                    }
                                    else
                                    {
                                        wi.IsUserDefine = false;
                                    }

                                }

                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        /// <summary>
        /// Header and footer menus are both updated, and IsPopulateToList is reset afterwards; an
        /// exception skips the reset.
        /// </summary>
        public void CreateLoadRemoveScripListForCMW(string mktWatchName, RibbonMenuItem rb)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName, rb);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName, rb);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        public void CreateLoadRemoveScripListForCMW(string mktWatchName)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }

        public void CreateLoadRemoveScripListForCMW(string mktWatchName, string oldMktWatchName, RibbonMenuItem rb)
        {
            try
            {
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileHeader, mktWatchName, oldMktWatchName, rb);
                MarketWatchUtilitiesWPF.CreateLoadRemoveScripListForCMW(this, CommonStrings.ScriptWatchFileFooter, mktWatchName, oldMktWatchName, rb);
                IsPopulateToList = false;
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteLog(exp);
            }
        }
    }
}
