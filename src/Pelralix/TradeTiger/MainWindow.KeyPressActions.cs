/*
 * Builds the alpha-screen scan menus for the main window, reacts when one of their entries is
 * clicked, and renames context-menu items to match function-key shortcut settings. ApplyKeyPressed
 * changes the Name of one of six context-menu items. LoadScansForAlphaScreen reads the scanner's
 * condition sets and creates ribbon menu items. Each item goes under a per-set parent when the
 * user holds the matching module access, or into the shared lists xt and xu otherwise, and is
 * wired to one of three click handlers. Those handlers look the clicked header up again in the
 * same condition sets, open a StockGraph window and send the matching condition's query on.
 * CloseGraphicalWindow detaches a graph from the graphical view before closing its tool window.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TS.Equity;
using MessageBox=System.Windows.MessageBox;
using Window=System.Windows.Window;
using Path=System.IO.Path;
using Point=System.Windows.Point;
using ConditionCollection=Pelralix.TradeTiger.IgniteScanner.ConditionCollection;

namespace Pelralix.TradeTiger
{
/// <summary>

/// Interaction logic for MainWindow.xaml

/// </summary>

    public partial class MainWindow
    {
        #region Alias
        #region Alias
        /// <summary>
        /// Maps a shortcut entry onto a context-menu item by writing e.Send into that item's Name,
        /// so the shortcut's target can be read back from the menu item later.
        /// </summary>
        private void ApplyKeyPressed(ShortCuts e)
        {
            // Only the keys F6 to F11 are handled. Any other KeyPress value leaves every menu item
            // unchanged.
            switch (e.KeyPress)
            {
                case "F6":
                    {
                        // When Qty is exactly "N", Replace("N", "") turns it into an empty string,
                        // so the Name becomes "_" followed by Send. For example, Send "X" gives
                        // "_X". Any other Qty, including one that merely contains N, stores Send
                        // unchanged.
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemBuy.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemBuy.Name = e.Send;
                        }
                    }
                    break;
                case "F7":
                    {
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemSell.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemSell.Name = e.Send;
                        }
                    }
                    break;
                case "F8":
                    {
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemShortSell.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemShortSell.Name = e.Send;
                        }
                    }
                    break;
                case "F9":
                    {
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemLoadScripList.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemLoadScripList.Name = e.Send;
                        }
                    }
                    break;
                case "F10":
                    {
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemViewGraph.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemViewGraph.Name = e.Send;
                        }
                    }
                    break;
                case "F11":
                    {
                        if (e.Qty == "N")
                        {
                            contextMenu.mnuItemAddScrip.Name = e.Qty.Replace("N", "") + "_" + e.Send;
                        }
                        else
                        {
                            contextMenu.mnuItemAddScrip.Name = e.Send;
                        }
                    }
                    break;
            }
        }
        #endregion Alias
        #endregion Alias

        #region GraphicalView

        /// <summary>
        /// The key must exist in both dockSiteMain.ToolWindows and DicGraphCollection, because both
        /// are read by indexer without a prior lookup.
        /// </summary>
        private void CloseGraphicalWindow(String toolWindowKey)                                       
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows[toolWindowKey];

            // The graph entry is taken out of the graphical view before its window closes. This
            // way any close handling already sees the flag cleared.
            CommunicationTradeTiger.GetInstance().DicGraphCollection[toolWindowKey].isPartOfGraphicalView = false;     

            toolWindow.Close();
        }                                                           
        #endregion GraphicalView


        /// <summary>
        /// Fills the alpha-screen ribbon menus from the scanner condition sets. Every failure
        /// inside is caught and logged, so a partly built menu can remain if an exception occurs
        /// midway.
        /// </summary>
        private void LoadScansForAlphaScreen()
        {
            try
            {
                // Makes sure a TradeTigerMain instance exists before it is used. The first call
                // creates it through main(), and later calls only refresh its factory instance.
                if (TradeTigerMain.GetCurrent() == null)
                {
                    TradeTigerMain.main();
                }
                else
                {                    
                    TradeTigerMain.GetCurrent().SetFactoryInstance();                    
                }

                IGNITEMain igMain = TradeTigerMain.GetCurrent().GetIgniteMain();

                // With no scanner conditions loaded, nothing is built and the method returns
                // quietly.
                if (ScannerConditionDetWnd.igMain != null)
                {
                    foreach (ConditionSet objConditionSet in ScannerConditionDetWnd.igMain.AllConditions)
                    {
                        // jf is a field, so after the loop it still refers to the parent item
                        // built for the last condition set.
                        jf = new RibbonMenuItem();
                        jf.Header = objConditionSet.Header;
                        jf.Tag = objConditionSet.Tag;                       
                        // Three parallel trees are built per condition set: cash, currency and
                        // F&O. The cash and F&O parents carry the set's Tag, while the currency
                        // parent carries the set's Header.
                        RibbonMenuItem menuItemBuyCurrency = new RibbonMenuItem();                       
                        menuItemBuyCurrency.Header = objConditionSet.Header;
                        menuItemBuyCurrency.Tag = objConditionSet.Header;
                        RibbonMenuItem menuItemBuyFO = new RibbonMenuItem();                       
                        menuItemBuyFO.Header = objConditionSet.Header;
                        menuItemBuyFO.Tag = objConditionSet.Tag;
                        foreach (ConditionCollection objCondition in objConditionSet.ConditionList)
                        {
                            // Each condition gets one child per tree. The cash and F&O children
                            // share the condition's Tag object, while the currency child is tagged
                            // with its Header. This difference decides which duplicate checks
                            // below can match each other.
                            RibbonMenuItem menuCashBuyChild = new RibbonMenuItem();
                            
                            menuCashBuyChild.Header = objCondition.Header;
                           
                            menuCashBuyChild.Tag = objCondition.Tag;

                            RibbonMenuItem menuCurrencyBuyChild = new RibbonMenuItem();
                            menuCurrencyBuyChild.Header = objCondition.Header;
                            menuCurrencyBuyChild.Tag = objCondition.Header;

                            RibbonMenuItem menuFOBuyChild = new RibbonMenuItem();                          
                            menuFOBuyChild.Header = objCondition.Header;
                            menuFOBuyChild.Tag = objCondition.Tag;


                            // Each handler later finds its condition again by the clicked item's
                            // Header, not its Tag, so headers are what link a click back to a
                            // condition.
                            menuCashBuyChild.Click += MenuItemCashBuy_Click;
                            menuCurrencyBuyChild.Click += MenuItemCurrencyBuy_Click;
                            menuFOBuyChild.Click += MenuItemFOBuy_Click;

                            // Users with cash access get the child nested under the set's parent
                            // jf. Without access, the child goes flat into xt for market type "D"
                            // or into xu for every other type, but only if no item with an equal
                            // Tag is already there. This check keeps repeated loads from
                            // duplicating entries.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenCash))
                            {
                                jf.Items.Add(menuCashBuyChild);
                            }
                            else if (objCondition.MarketType == "D")
                            {
                                if (xt.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuCashBuyChild.Tag)) == null)
                                    xt.Items.Add(menuCashBuyChild);
                            }
                            else if (xu.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuCashBuyChild.Tag)) == null)
                            {
                                xu.Items.Add(menuCashBuyChild);
                            }// Cash
                            // The same placement is applied to the currency child. Its Tag is the
                            // condition's Header, so its duplicate check compares headers rather
                            // than tags.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenCurrency))
                            {
                                menuItemBuyCurrency.Items.Add(menuCurrencyBuyChild);
                            }
                            else if (objCondition.MarketType == "D")
                            {
                                if (xt.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuCurrencyBuyChild.Tag)) == null)
                                    xt.Items.Add(menuCurrencyBuyChild);
                            }
                            else if (xu.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuCurrencyBuyChild.Tag)) == null)
                            {
                                xu.Items.Add(menuCurrencyBuyChild);
                            }//Currency
                            // Without F&O access, the F&O child has the same Tag object as the
                            // cash child. If cash access is also missing, the cash child already
                            // placed in xt or xu matches this check, and the F&O child is then not
                            // added.
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenfno))
                            {
                                menuItemBuyFO.Items.Add(menuFOBuyChild);
                            }
                            else if (objCondition.MarketType == "D")
                            {
                                if (xt.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuFOBuyChild.Tag)) == null)
                                    xt.Items.Add(menuFOBuyChild);
                            }
                            else if (xu.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuFOBuyChild.Tag)) == null)
                            {
                                xu.Items.Add(menuFOBuyChild);
                            }//FO
                        }
                        // The set's parent jf goes into ahe when agj is not selected, and into xr
                        // otherwise. Tags are compared as strings, and an existing item with the
                        // same tag text blocks the add. jf is placed whether or not it received
                        // any cash children.
                        if (agj.IsSelected == false)
                        {
                            if (agj.IsSelected == false)
                            {
                                if (ahe.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.ToString() == jf.Tag.ToString()) == null)
                                    ahe.Items.Add(jf);
                            }
                        }
                        else if (xr.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.ToString() == jf.Tag.ToString()) == null)
                        {
                            xr.Items.Add(jf);
                        }
                        // The F&O and currency parents are only attached for users holding those
                        // modules. Without that access, their children were placed flat in xt or
                        // xu above.
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenfno))//FO
                        {
                            if (aho.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuItemBuyFO.Tag)) == null)
                                aho.Items.Add(menuItemBuyFO);
                        }
                        if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenCurrency))//Currency
                        {
                            if (aif.Items.OfType<RibbonMenuItem>().FirstOrDefault(item => item.Tag.Equals(menuItemBuyCurrency.Tag)) == null)
                                aif.Items.Add(menuItemBuyCurrency);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the build early and is only logged, so the caller never sees
                // it.
                FileLogger.Instance.Log("Graphical Exception: ", ex);
            }
        }

        /// <summary>
        /// Handles a click on a cash scan item. Conditions are searched set by set in AllConditions
        /// order, and the first one whose Header equals the clicked item's Header wins, even when
        /// several sets share that header.
        /// </summary>
        private void MenuItemCashBuy_Click(object CSen, RoutedEventArgs Ce)
        {
            // With cash access, any market type can match. Once the first match has been sent, the
            // method returns.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenCash))
            {
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    // The cast assumes the click's Source is a MenuItem; RibbonMenuItem derives
                    // from it. "as string" binds to Header, so two strings are compared by value.
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string).FirstOrDefault();
                    if (objCondition != null)
                    {
                        // The order matters. The StockGraph window is loaded first, the factory
                        // instance is refreshed, further StockGraph windows are loaded, and mentor
                        // mode is switched off. Only then are the condition's market type, header
                        // and technical query sent.
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        return;
                    }
                }
            }
            else
            {
                // Without cash access, only conditions of market type "D" can match, which mirrors
                // how LoadScansForAlphaScreen placed these children in xt.
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string && item.MarketType == "D").FirstOrDefault();
                    if (objCondition != null)
                    {
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        break;
                    }
                }
                // The alpha-screen collection is cleared after the search whether or not a match
                // was found. The access branch above never reaches this call, because it returns
                // early on a match.
                CommunicationTradeTiger.ClearCollectionForAlphaScreen(TradeTigerMain.GetCurrent(), Constants.AlphaScreenModules.None, false);
            }
        }

        /// <summary>
        /// Handles a click on a currency scan item. The lookup, window opening and query sending
        /// are the same as for cash, but gated by the currency module.
        /// </summary>
        private void MenuItemCurrencyBuy_Click(object CSen, RoutedEventArgs Ce)
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenCurrency))
            {
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    // The currency child's Tag is its Header, but this lookup uses Header
                    // directly, so the different tagging has no effect on which condition is
                    // found.
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string).FirstOrDefault();
                    if (objCondition != null)
                    {
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        return;
                    }
                }
            }
            else
            {
                // Without currency access, the search is limited to market type "D", just like the
                // cash handler.
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string && item.MarketType == "D").FirstOrDefault();
                    if (objCondition != null)
                    {
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        break;
                    }
                }
                // This clear runs on every click made without currency access, including one where
                // nothing matched.
                CommunicationTradeTiger.ClearCollectionForAlphaScreen(TradeTigerMain.GetCurrent(), Constants.AlphaScreenModules.None, false);
            }
        }

        /// <summary>
        /// Handles a click on an F&amp;O scan item in the same way as the cash handler, gated by
        /// the F&amp;O module.
        /// </summary>
        private void MenuItemFOBuy_Click(object CSen, RoutedEventArgs Ce)
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.alphaScreenfno))
            {
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string).FirstOrDefault();
                    if (objCondition != null)
                    {
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        return;
                    }
                }

            }
            else
            {
                // Without F&O access, only "D" conditions match. The first matching set stops the
                // search, and the collection is then cleared below.
                foreach (ConditionSet objMainCondition in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    ConditionCollection objCondition = objMainCondition.ConditionList.Where(item => item.Header == ((MenuItem)Ce.Source).Header as string && item.MarketType == "D").FirstOrDefault();
                    if (objCondition != null)
                    {
                        LoadWindowWtihDllCall("StockGraph", true, false, null, false);
                        TradeTigerMain.GetCurrent().SetFactoryInstance();
                        bool success = LoadMultipleWindow("StockGraph", true);
                        TradeTigerMain.GetCurrent().IsMentor = false;
                        TradeTigerMain.GetCurrent().SendAlphaResultToMentor(objCondition.MarketType, objCondition.Header, objCondition.TechnicalQuery);
                        break;
                    }
                }
                // As in the other handlers, this clear runs only on the branch without access,
                // after the search ends.
                CommunicationTradeTiger.ClearCollectionForAlphaScreen(TradeTigerMain.GetCurrent(), Constants.AlphaScreenModules.None, false);
            }
        }
    }
}
