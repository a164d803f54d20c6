/*
 * Handles the context-menu commands of the main window's market watch and mutual-fund watch. Each
 * handler finds the focused control in the FeedServerExchanges dictionaries, keyed by
 * Constants.LastFocusedMarketWatch or Constants.LastFocusedMFMarketWatch, acts on it, and often
 * re-enables or disables menu items through ModuleCommunicationHelper according to the grid's
 * visible row count. The snap-to-Excel handlers set the shared fields jm and jl on the UI thread
 * and then queue SnapToExcel on the thread pool, which copies those fields into the new
 * SnapToExcelList, so they must be set before the work is queued. The toggle items keep their
 * on/off state in the menu item's Tag string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Indices;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;


namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {





        /// <summary>
        /// mnuItemShowGridLine_Click
        /// It will show /hide gridlines in the scrip container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemShowGridLine_Click(object sender, RoutedEventArgs e)
        {
            MarketWatchControl selectedMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
            if (selectedMarketWatch != null)
            {
                // The Tag, not the Header, holds the toggle state, and both are rewritten so the
                // next click takes the other branch. For example, Tag "Show Grid Line" shows the
                // lines and becomes "Hide Grid Line". A Tag holding any other text makes the click
                // do nothing.
                if (Convert.ToString(contextMenu.mnuItemShowGridLine.Tag) == "Show Grid Line")
                {
                    selectedMarketWatch.ShowOrHideGridLines(true);
                    contextMenu.mnuItemShowGridLine.Header = "Hide Grid Line";
                    contextMenu.mnuItemShowGridLine.Tag = "Hide Grid Line";
                    // Renaming btnGridLine keeps the ribbon button in step with the menu toggle.
                    // The name is the only thing this handler changes on the button.
                    btnGridLine.Name = "ButtonHideGrid";
                }
                else if (Convert.ToString(contextMenu.mnuItemShowGridLine.Tag) == "Hide Grid Line")
                {
                    selectedMarketWatch.ShowOrHideGridLines(false);
                    contextMenu.mnuItemShowGridLine.Header = "Show Grid Line";
                    contextMenu.mnuItemShowGridLine.Tag = "Show Grid Line";
                    btnGridLine.Name = "ButtonGrid";
                }
            }
        }

        /// <summary>
        /// mnuItemShowMenu_Click
        /// It will show /hide menu in the scrip container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemShowMenu_Click(object sender, RoutedEventArgs e)
        {
            // This uses the same Tag-driven toggle as the grid-line item. It also writes the
            // choice to GeneralSettings.Instance.ShowMenuInMW, so the setting follows what the
            // focused watch now shows.
            if (Convert.ToString(contextMenu.mnuItemShowMenu.Tag) == "Show Menu")
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsMenuVisible(true);
                GeneralSettings.Instance.ShowMenuInMW = true;
                contextMenu.mnuItemShowMenu.Header = "Hide Menu";
                contextMenu.mnuItemShowMenu.Tag = "Hide Menu";
            }
            else if (Convert.ToString(contextMenu.mnuItemShowMenu.Tag) == "Hide Menu")
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsMenuVisible(false);
                GeneralSettings.Instance.ShowMenuInMW = false;
                contextMenu.mnuItemShowMenu.Header = "Show Menu";
                contextMenu.mnuItemShowMenu.Tag = "Show Menu";
            }
        }

        /// <summary>
        /// mnuItemProperties_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemProperties_Click(object sender, RoutedEventArgs e)
        {
            // The user properties are shown for the market watch module, then the window is shown
            // or created, and the market watch tab is focused last, once the window is up.
            ModuleCommunicationHelper.ShowUserProperties(this, Constants.MARKETWATCH);
            bool value = ModuleCommunicationHelper.ShowOrCreateWindow(this, Constants.MARKETWATCH, true);
            bool val = Reference.UserSettingsWindow.tabMarketWatch.Focus();
        }

        /// <summary>
        /// For showing price alert window in GAIN_OPTION which is used for setting pricebreachalert of a script
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        void mnuItemAddAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When no watch is registered under the focused key, the else branch at the bottom
                // opens the alert window empty instead.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    Tick tick = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedTick;

                    // With no selected tick there is nothing to prefill, so the alert window opens
                    // blank and the handler returns before building any list.
                    if (tick == null)
                    {
                        bool showOrCreateAddAlertWindow = ModuleCommunicationHelper.ShowOrCreateWindow(this, "AddPriceAlert", true);
                        return;
                    }
                    List<MarketWatchItem> priceAlertlist = new List<MarketWatchItem>();

                    // A one-item list is built from the selected tick's token, scrip name,
                    // exchange and instrument type, the same four fields the add-scheme handler
                    // maps.
                    MarketWatchItem objItem = new MarketWatchItem();
                    objItem.Token = tick.Token;
                    objItem.Symbol = tick.ScripName;
                    objItem.Exchange = tick.ExchangeName;
                    objItem.InstrumentType = tick.InstrumentType;
                    priceAlertlist.Add(objItem);

                    // The steps run in order: the scrip is handed to the module, the module is
                    // loaded, and the window is shown. Only after that is the price alert control
                    // fetched and given the price.
                    ModuleCommunicationHelper.AddScripsToModule(Reference, "AddPriceAlert", priceAlertlist);
                    ModuleCommunicationHelper.LoadModule(this, "AddPriceAlert", null, false);

                    bool showOrCreateAddPriceAlertWindow = ModuleCommunicationHelper.ShowOrCreateWindow(this, "AddPriceAlert", true);

                    PriceAlertControl priceAlert = ModuleCommunicationHelper.GetPriceAlertControl(Reference);
                    // SetPrice takes text, so the float LTP is turned into a string with the
                    // current culture. For example, 245.5 becomes "245.5".
                    float ltp = tick.LTP;
                    priceAlert.SetPrice(ltp.ToString());
                }
                else
                {
                    bool showOrCreateAddPriceAlertWindow = ModuleCommunicationHelper.ShowOrCreateWindow(this, "AddPriceAlert", true);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a failed alert setup never leaves the
                // click handler.
                _log.Error(ex);
            }
        }
        /// <summary>
        /// Opens the contract details window for the focused watch's selected item, and only when
        /// that item carries both a token and an exchange.
        /// </summary>
        private void mnuItemViewGraph_Click(object sender, RoutedEventArgs e)
        {
            // This handler has no try block and reads SelectedMWItem without a null
            // check.
            MarketWatchItem selectedObject = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
            // The GraphKey is filled with the Graph data type, but only its Token and Exchange are
            // used below, first for the emptiness check and then as arguments.
            GraphKey selectedItemKey = new GraphKey();
            selectedItemKey.Token = selectedObject.Token;
            selectedItemKey.Exchange = selectedObject.Exchange;
            selectedItemKey.DataType = Constants.GraphDataType.Graph;
            // If either the token or the exchange is null or empty, no window opens.
            if (!string.IsNullOrEmpty(selectedItemKey.Token) && !string.IsNullOrEmpty(selectedItemKey.Exchange))
            {
                ModuleCommunicationHelper.OpenContractDetailsWindow(Reference, selectedItemKey.Token, selectedItemKey.Exchange, false, false, false, false, null, null);
            }
        }
        /// <summary>
        /// Opens market depth for the selected item's token and exchange, with the WATCH module
        /// given as the source. Nothing happens when the focused key is not in the collection.
        /// </summary>
        private void mnuItemViewMarketDepth_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
            {
                MarketWatchItem SelectedObject = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;

                ModuleCommunicationHelper.OpenMarketDepthWindow(Reference, SelectedObject.Token, SelectedObject.Exchange, false, null, Constants.TTModules.WATCH);
            }
        }

        /// <summary>
        /// mnuItemLoadSnap_Click
        ///  for load snap to excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemLoadSnap_Click(object sender, RoutedEventArgs e)
        {
            // If this watch already has a snap whose Excel is open, its worksheet is brought
            // forward and the handler returns, so no second snap is started on top of it.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel != null)
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.IsExcelOpen())
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.ActiveWorkSheet();
                    return;
                }
            }
            // jm false is later copied into SnapToExcelList.isActiveOrderSheet, which marks this
            // as the plain (non-order) snap.
            jm = false;
            OpenFileDialog loadSnapToExcelDialog = new OpenFileDialog();
            loadSnapToExcelDialog.Filter = "Excel Files(*.XLSX)|*.XLSX";
            // The dialog opens in the user-defined snap folder and lists only .XLSX files.
            loadSnapToExcelDialog.InitialDirectory = FoldersPath.Reference.SnapToExcelUserDefinedPath;
            if (loadSnapToExcelDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The display call runs on the UI thread before the work is queued. jl false is
                // copied into isnew, matching a load of an existing workbook.
                ShowNDWindow.Display();
                jl = false;
                // The chosen path is the thread-pool state object, and SnapToExcel receives it as
                // its object parameter.
                bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(SnapToExcel), loadSnapToExcelDialog.FileName);
            }
        }

        /// <summary>
        /// mnuItemNewSnap_Click
        ///  for create a new snap to excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemNewSnap_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel != null)
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.IsExcelOpen())
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.ActiveWorkSheet();
                    return;
                }
            }
            jm = false;
            SaveFileDialog saveSnapToExcelDialog = new SaveFileDialog();
            // The snap folder is created if it is missing, so the save dialog's InitialDirectory
            // points at a real folder.
            DirectoryInfo di = new System.IO.DirectoryInfo(FoldersPath.Reference.SnapToExcelUserDefinedPath);
            if (!di.Exists)
            {
                di.Create();
            }
            saveSnapToExcelDialog.InitialDirectory = FoldersPath.Reference.SnapToExcelUserDefinedPath;
            saveSnapToExcelDialog.Filter = "Excel Files(*.XLSX)|*.XLSX";
            if (saveSnapToExcelDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowNDWindow.Display();
                // jl true marks the snap as new, in contrast to the load handlers, which set it
                // false.
                jl = true;
                bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(SnapToExcel), saveSnapToExcelDialog.FileName);
            }
            // The UAT entry with NewSnap true is written whether the dialog returned OK or was
            // cancelled. It is not written when the early return for an open snap was taken.
            UATSnapToExcel_Open snaptoexcel = new UATSnapToExcel_Open();
            snaptoexcel.NewSnap = true;
            UATLogger.Log(snaptoexcel);
        }
        /// <summary>
        /// This is the order-sheet variant of the new-snap handler: jm is true, and there is no
        /// open-snap check before the dialog. SnapToExcel itself still activates an open worksheet
        /// instead of creating a new one.
        /// </summary>
        void mnuItemNewSnapOrder_Click(object sender, RoutedEventArgs e)
        {
            jm = true;
            SaveFileDialog saveSnapToExcelDialog = new SaveFileDialog();
            DirectoryInfo di = new System.IO.DirectoryInfo(FoldersPath.Reference.SnapToExcelUserDefinedPath);
            if (!di.Exists)
            {
                di.Create();
            }
            saveSnapToExcelDialog.InitialDirectory = FoldersPath.Reference.SnapToExcelUserDefinedPath;
            saveSnapToExcelDialog.Filter = "Excel Files(*.XLSX)|*.XLSX";
            if (saveSnapToExcelDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowNDWindow.Display();
                // As in the plain new snap, jl true marks a new workbook. The file path goes to
                // the pool thread.
                jl = true;
                bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(SnapToExcel), saveSnapToExcelDialog.FileName);
            }
        }

        /// <summary>
        /// This is the order-sheet variant of loading a snap: jm true and jl false, with no early
        /// open-snap check here.
        /// </summary>
        void mnuItemLoadSnapOrder_Click(object sender, RoutedEventArgs e)
        {
            jm = true;
            OpenFileDialog loadSnapToExcelDialog = new OpenFileDialog();
            loadSnapToExcelDialog.Filter = "Excel Files(*.XLSX)|*.XLSX";
            loadSnapToExcelDialog.InitialDirectory = FoldersPath.Reference.SnapToExcelUserDefinedPath;
            if (loadSnapToExcelDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowNDWindow.Display();
                jl = false;
                bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(SnapToExcel), loadSnapToExcelDialog.FileName);
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread, queued by the snap handlers. It builds and starts a
        /// SnapToExcelList for the focused watch, or re-activates the worksheet when Excel is
        /// already open.
        /// </summary>
        public void SnapToExcel(object filePath)
        {
            try
            {
                // A null focused key, or one that is only whitespace such as "  " (trimmed length
                // 0), ends the work silently.
                if (Constants.LastFocusedMarketWatch != null)
                {
                    if (Constants.LastFocusedMarketWatch.Trim().Length <= 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                // A new SnapToExcelList is created only when oSnapToExcel is null or reports that
                // Excel is not open. Otherwise the else branch re-activates the existing
                // worksheet.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel == null || (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.IsExcelOpen()))
                {


                    // The list is given the path, converted with Convert.ToString, and the watch
                    // control itself, and it is stored on the control's SnapToExcel property.
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SnapToExcel = new SnapToExcelList(Convert.ToString(filePath), TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);

                    // The flags the menu handler set before queuing are copied in before Start, so
                    // Start runs with isnew and isActiveOrderSheet already set.
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SnapToExcel.isnew = jl;
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SnapToExcel.isActiveOrderSheet = jm;
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SnapToExcel.Start();
                }
                else
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].oSnapToExcel.ActiveWorkSheet();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as text and swallowed. Unhandled exceptions on a
                // thread-pool thread end the process in .NET.
                _log.Error(Convert.ToString(ex));
            }
        }

        /// <summary>
        /// mnuItemLoadSchemeList_Click
        ///  for load scheme list to MF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemLoadSchemeList_Click(object sender, RoutedEventArgs e)
        {
            // Opens a text file of schemes from the MF list folder and loads it into a newly
            // created MF watch.
            OpenFileDialog loadListDailog = new OpenFileDialog();
            loadListDailog.InitialDirectory = FoldersPath.Reference.MFScripListFolderPath;
            loadListDailog.Filter = "Text Files(*.txt)|*.txt";
            if (loadListDailog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Each load gets a fresh control name from the running index. For example, with
                // index 3 the name is "MFMarketWatch3" and the index becomes 4 for the next load.
                string LastFocusedMFMarketWatch = "MFMarketWatch" + MFMarketWatchIndex.ToString();
                MFMarketWatchIndex++;
                // The file name without its extension becomes the watch caption. For example,
                // "Debt.txt" gives "Debt".
                string filename = Path.GetFileNameWithoutExtension(loadListDailog.FileName);
                MFMarketWatchControl newMakretWatch = ModuleCommunicationHelper.ShowOrCreateMFMarketWatchWithName(this, LastFocusedMFMarketWatch, filename, true);
                ToolWindow searchMarketWatchToolWindow = dockSiteMain.ToolWindows.FirstOrDefault(tw => tw.Title == filename);
                if (searchMarketWatchToolWindow != null)
                {
                    searchMarketWatchToolWindow.Title = filename;
                }
                // The schemes are read from the full selected path into the new control after it
                // has been created and shown.
                newMakretWatch.LoadSchemeList(loadListDailog.FileName);
            }
        }

        /// <summary>
        /// mnuItemSaveSchemeList_Click
        ///  For Save scheme list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemSaveSchemeList_Click(object sender, RoutedEventArgs e)
        {
            // Saving only proceeds when an MF watch is registered under the focused MF key.
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                string caption = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].Caption;
                // The tool window is found by its Name, which matches the MF watch key, rather
                // than by its title.
                ToolWindow searchMarketWatchToolWindow = dockSiteMain.ToolWindows.FirstOrDefault(tw => tw.Name == Constants.LastFocusedMFMarketWatch);
                string SaveSchemeFileName;
                // The chained assignment puts the control's caption into both SaveSchemeFileName
                // and the window Title. TabText is then given the same caption before the save
                // helper runs.
                searchMarketWatchToolWindow.Title = SaveSchemeFileName = caption;
                searchMarketWatchToolWindow.TabText = SaveSchemeFileName;
                ModuleCommunicationHelper.SaveSchemeList(this);
            }
        }

        /// <summary>
        /// mnuItemRemoveAllScheme_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemRemoveAllScheme_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                MFMarketWatchControl mfMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                // RemoveAllSchemes runs only when rows are visible. The row count is then read
                // again, so the menu state reflects the grid after removal.
                if (mfMarketWatch.gridControl1.VisibleRowCount != 0)
                {
                    mfMarketWatch.RemoveAllSchemes();
                }
                // An empty grid disables the scheme menu items and any remaining rows enable them.
                // For example, 0 rows after clearing disables them.
                if (mfMarketWatch.gridControl1.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableSchemeMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableSchemeMenuItems(this, true);
                }
            }
        }

        /// <summary>
        /// Removes the selected scheme and then sets the scheme menu items from the remaining row
        /// count, with the same rule as remove-all.
        /// </summary>
        void mnuItemRemoveScheme_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
            {
                MFMarketWatchControl mfMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                mfMarketWatch.RemoveSelectedScheme();
                if (mfMarketWatch.gridControl1.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableSchemeMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableSchemeMenuItems(this, true);
                }
            }
        }

        /// <summary>
        /// Requirement:
        /// Copy Scrip from one Watch to another Watch
        /// new menu to appear RMC-Copy of any scrip
        /// it will search the market watch which is opened last
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The copy acts on the focused watch. The menu enablement follows its visible row
                // count, and UpdateMenuState(true) runs last.
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];

                currentTabMarketWatch.CopyScrips();

                if (currentTabMarketWatch.gridControl.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, true);

                }
                currentTabMarketWatch.UpdateMenuState(true);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the full exception text that the
                // buy and sell handlers log.
                _log.Error("Copy Exception Error! - " + ex.Message);
            }

        }

        /// <summary>
        /// Returns true when the caller must not place the order. View-only users see a warning box
        /// with a single OK button and get true. Every other user type gets false with no UI.
        /// </summary>
        private bool mnuOrder()
        {
            bool dontProceed = false;
            if (Constants.MyUser == Constants.User.ViewOnlyUser)
            {
                var order = CustomMessageBox.CustomMessageBox.Show("This type of order is not permitted", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                dontProceed = true;
            }
            return dontProceed;
        }

        /// <summary>
        /// Buy from the watch. The view-only check runs only after a non-null watch is found, and
        /// the selected rows are gathered as Buy orders.
        /// </summary>
        void mnuchkItemBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                if (currentTabMarketWatch != null)
                {
                    if (mnuOrder())
                        return;
                    List<OrderInfo> orderInfolist = currentTabMarketWatch.GetSelectedOrderInfo(Constants.OrderTradeType.Buy);
                    // An empty selection opens nothing. Otherwise the first OrderInfo is the order
                    // shown and the whole list is passed alongside it, with the source set to
                    // MarketWatch.
                    if (orderInfolist.Count > 0)
                    {
                        ModuleCommunicationHelper.OpenOrderEntry(Reference, orderInfolist[0], orderInfolist, true, false, true, OrderInvoke.MarketWatch);
                    }
                }

            }
            catch (Exception ex)
            {
                _log.Error("Buy Exception Error! - " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// This is the sell counterpart of the buy handler. It has the same view-only gate and the
        /// same first-item-plus-list call, and the orders are built with the Sell trade type.
        /// </summary>
        void mnuchkItemSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                if (currentTabMarketWatch != null)
                {
                    if (mnuOrder())
                        return;

                    List<OrderInfo> orderInfolist = currentTabMarketWatch.GetSelectedOrderInfo(Constants.OrderTradeType.Sell);
                    if (orderInfolist.Count > 0)
                    {
                        ModuleCommunicationHelper.OpenOrderEntry(Reference, orderInfolist[0], orderInfolist, true, false, true, OrderInvoke.MarketWatch);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Sell Exception Error! - " + Convert.ToString(ex));
            }
        }



        /// <summary>
        /// Moves the watch's checked scrips into the MF watch, but only when CheckedList is
        /// non-null and holds at least one item.
        /// </summary>
        void mnuchkItemAddScheme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                if (currentTabMarketWatch.CheckedList != null)
                {
                    if (currentTabMarketWatch.CheckedList.Count > 0)
                    {
                        // The MF watch is shown before the schemes are added.
                        ModuleCommunicationHelper.ShowMFMarketWatch(this);
                        // Each checked tick maps to a MarketWatchItem with its token, scrip name,
                        // exchange and instrument type. For example, two checked ticks give a
                        // two-item list.
                        List<MarketWatchItem> addedScripsForMF = currentTabMarketWatch.CheckedList.Select(tick => new MarketWatchItem { Token = tick.Token, Symbol = tick.ScripName, Exchange = tick.ExchangeName, InstrumentType = tick.InstrumentType }).ToList();

                        // AddSchemes is called with true and the WATCH module as the source.
                        // Afterwards the market watch menu state is refreshed from this watch's
                        // row count.
                        TradeTigerClient.Reference.FeedServerExchanges.AddSchemes(addedScripsForMF, true, Constants.TTModules.WATCH);

                        if (currentTabMarketWatch.gridControl.VisibleRowCount == 0)
                        {

                            ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, false);
                        }
                        else
                        {
                            ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, true);
                        }
                        currentTabMarketWatch.UpdateMenuState(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("AddSchemeMenuItem_Click Exception" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Pasting the ScripList which was Copied earlier using Copy Function of MarketWatch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemPaste_Click(object sender, RoutedEventArgs e)
        {
            // Pastes the scrip list copied earlier into the focused watch. It then applies the
            // same row-count menu rule and the UpdateMenuState(true) call as copy.
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];

                currentTabMarketWatch.PasteScripList();

                if (currentTabMarketWatch.gridControl.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, true);
                }
                currentTabMarketWatch.UpdateMenuState(true);
            }
            catch (Exception ex)
            {
                // Only the message is logged. The exception is swallowed, so a failed paste leaves
                // the menu state as it was before the click.
                _log.Error("Scrip Pasting Exception - " + ex.Message);
            }
        }

        /// <summary>
        /// DeSelect All the Scrips present in the MarketWatch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mnuItemUnselectall_Click(object sender, RoutedEventArgs e)
        {
            // Clears every selection in the focused watch. The menu items are then set from the
            // visible row count, which unselecting does not change.
            try
            {
                MarketWatchControl currentTabMarketWatch = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];

                currentTabMarketWatch.UnselectAll();

                if (currentTabMarketWatch.gridControl.VisibleRowCount == 0)
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, false);
                }
                else
                {
                    ModuleCommunicationHelper.EnableMarketWatchMenuItems(this, true);
                }
                currentTabMarketWatch.UpdateMenuState(true);
            }
            catch (Exception ex)
            {
                _log.Error("Unselect All Exception - " + Convert.ToString(ex));
            }
        }

    }
}
