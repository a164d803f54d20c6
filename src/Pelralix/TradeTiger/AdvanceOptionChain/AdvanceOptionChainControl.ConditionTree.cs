/*
 * Supplies the option chain control's column tree, its input and mouse handlers, and its custom
 * column entry point. loadTreeview builds five groups of CTrend items, each holding CStrategies
 * children, and maps every child label to a grid column in kNameVGridColumn. The same group
 * objects go into lstTrends and lstComboTrends, and lstTrends backs both tree views. The
 * Initialized handlers store the TreeView and Popup that raise them, and later handlers rely on
 * those fields being set first. A grid double click looks up a scrip in one of two masters and
 * sends its cleaned text to SendMessageToSRM.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Input;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Text;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;


namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Interaction logic for AdvanceOptionChainControl.xaml
    /// </summary>
    public partial class AdvanceOptionChainControl 
    {
        /// <summary>
        /// Filters keys typed into txtrange by handing the control and the event args to
        /// Utility.NumericCheck, so that helper can act on the pending key.
        /// </summary>
        private void txtrange_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try 
            {
                Utility.NumericCheck(txtrange, e);
            }
            catch (Exception ex)
            {
                // A failure in the numeric check is logged and not rethrown, so a bad key check
                // never stops input handling.
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Builds the column chooser tree once. Each group follows the same steps: create a CTrend
        /// and a child collection, add CStrategies items that receive the group's CTrend, register
        /// each label as a key in kNameVGridColumn, then set the group's trendValue, IsExpanded and
        /// CStrategy and append it to lstTrends and lstComboTrends.
        /// </summary>
        public void loadTreeview() 
        {
            try
            {
                // The count check has its own try, so if it throws, the error is logged under
                // "LoadTreeView" and loading goes on rather than ending the method.
                try 
                {
                    if (tvConditions.Items.Count > 0) 
                    {
                        // The tree already has items, so loading again would append duplicate
                        // groups to lstTrends and lstComboTrends and register the same labels in
                        // kNameVGridColumn a second time.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Log(Constants.CurrentLogPath, "LoadTreeView", ex);
                }

                #region Expanded_Column
                // First group. It is the only one built with IsExpanded set to true, so it opens
                // with its children showing.
                CTrend expandedTrend = new CTrend();
                ObservableCollection<CStrategies> expandedTreeView = new ObservableCollection<CStrategies>();

                // Each label is both the tree item text and the kNameVGridColumn key, so the two
                // strings must match exactly, including the spelling "Previos Close". Renaming one
                // without the other breaks the link from tree item to column. The second
                // CStrategies argument is set separately for each item.
                expandedTreeView.Add(new CStrategies("LTP", true, expandedTrend)); 
                kNameVGridColumn.Add("LTP", updtdScripXMLColLTP);
                
                expandedTreeView.Add(new CStrategies("Previos Close", true, expandedTrend)); 
                kNameVGridColumn.Add("Previos Close", updtdScripXMLColPrevClose);
                
                expandedTreeView.Add(new CStrategies("ATP", true, expandedTrend));
                kNameVGridColumn.Add("ATP", updtdScripXMLColAtp);

                expandedTreeView.Add(new CStrategies("OI", false, expandedTrend));
                kNameVGridColumn.Add("OI", updtdScripXMLColOI);
                
                expandedTreeView.Add(new CStrategies("TQ", true, expandedTrend));
                kNameVGridColumn.Add("TQ", updtdScripXMLColTq);
               
                expandedTreeView.Add(new CStrategies("Volume", true, expandedTrend)); 
                kNameVGridColumn.Add("Volume", updtdScripXMLColVolTraded);
                
                expandedTreeView.Add(new CStrategies("LTQ", true, expandedTrend));
                kNameVGridColumn.Add("LTQ", updtdScripXMLColLTQ);
                
                expandedTreeView.Add(new CStrategies("OPEN", true, expandedTrend));
                kNameVGridColumn.Add("OPEN", updtdScripXMLColOpen);
                
                expandedTreeView.Add(new CStrategies("HIGH", true, expandedTrend));
                kNameVGridColumn.Add("HIGH", updtdScripXMLColHigh);
                
                expandedTreeView.Add(new CStrategies("LOW", false, expandedTrend));
                kNameVGridColumn.Add("LOW", updtdScripXMLColLow);
                
                expandedTreeView.Add(new CStrategies("CLOSE", false, expandedTrend)); 
                kNameVGridColumn.Add("CLOSE", updtdScripXMLColClose);
                
                expandedTreeView.Add(new CStrategies("ltt", true, expandedTrend)); 
                kNameVGridColumn.Add("ltt", updtdScripXMLColLtt);

                expandedTreeView.Add(new CStrategies("Bid Rate",false, expandedTrend));
                kNameVGridColumn.Add("Bid Rate", updtdScripXMLColBestBidRate);
                
                expandedTreeView.Add(new CStrategies("Ask Rate", false, expandedTrend));
                kNameVGridColumn.Add("Ask Rate", updtdScripXMLColBestAskRate);
               
                expandedTreeView.Add(new CStrategies("Best buy Qty", true, expandedTrend));
                kNameVGridColumn.Add("Best buy Qty", updtdScripXMLColBestBuyQty);
               
                expandedTreeView.Add(new CStrategies("Best Sell Qty", false, expandedTrend)); 
                kNameVGridColumn.Add("Best Sell Qty", updtdScripXMLColBestSellQty);
                
                expandedTreeView.Add(new CStrategies("Bid Qty (L1)", false, expandedTrend));
                kNameVGridColumn.Add("Bid Qty (L1)", updtdScripXMLColBidQty);
                
                expandedTreeView.Add(new CStrategies("Bid Rate (L1)", false, expandedTrend));
                kNameVGridColumn.Add("Bid Rate (L1)", updtdScripXMLColBidRate);
                
                // The child collection is attached only after it is filled. The trendValue string
                // names the group, and the double click handler tests for "TreeViewColumnsAdvOpt".
                expandedTrend.CStrategy = expandedTreeView;
                expandedTrend.trendValue = "TreeViewColumnsAdvOpt";
                expandedTrend.IsExpanded = true;
                // The same CTrend instance goes into both lists, so any later change to the group
                // or its children is seen through both.
                lstTrends.Add(expandedTrend);
                lstComboTrends.Add(expandedTrend);
                #endregion
                #region Detailed_Column
                // Second group, collapsed at start. Its steps register the dictionary key before
                // adding the tree item, and that order has no effect on the result.
                CTrend detailTrend = new CTrend();
                ObservableCollection<CStrategies> detailTreeView = new ObservableCollection<CStrategies>();

                // Each detail label maps to its own grid column field, for example "Delta Call" to
                // updtdScripXMLColCallDelta and "Delta" to updtdScripXMLColDelta, so the two are
                // separate keys.
                kNameVGridColumn.Add("Ask Qty (L1)", updtdScripXMLColAskQty);
                detailTreeView.Add(new CStrategies("Ask Qty (L1)", true, detailTrend));

                kNameVGridColumn.Add("Ask Rate (L1)", updtdScripXMLColAskRate);
                detailTreeView.Add(new CStrategies("Ask Rate (L1)", true, detailTrend));

                kNameVGridColumn.Add("LTT (HHMMSS)", updtdScripXMLColLTTHHMMSS);
                detailTreeView.Add(new CStrategies("LTT (HHMMSS)", false, detailTrend));

                kNameVGridColumn.Add("ATR", updtdScripXMLColATR);
                detailTreeView.Add(new CStrategies("ATR", true, detailTrend));
                
                kNameVGridColumn.Add("Score", updtdScripXMLColScore);
                detailTreeView.Add(new CStrategies("Score", true, detailTrend));

                kNameVGridColumn.Add("Delta Call", updtdScripXMLColCallDelta);
                detailTreeView.Add(new CStrategies("Delta Call", true, detailTrend));

                kNameVGridColumn.Add("Delta", updtdScripXMLColDelta);
                detailTreeView.Add(new CStrategies("Delta", true, detailTrend));

                kNameVGridColumn.Add("Gamma", updtdScripXMLColCallGamma);
                detailTreeView.Add(new CStrategies("Gamma", true, detailTrend));

                kNameVGridColumn.Add("Gamma PCT", updtdScripXMLColCallGammaPer);
                detailTreeView.Add(new CStrategies("Gamma PCT", false, detailTrend));

                kNameVGridColumn.Add("IV PCT", updtdScripXMLColCallIVPer);
                detailTreeView.Add(new CStrategies("IV PCT", false, detailTrend));

                kNameVGridColumn.Add("IV", updtdScripXMLColCallIV);
                detailTreeView.Add(new CStrategies("IV", true, detailTrend));

                kNameVGridColumn.Add("Rho", updtdScripXMLColCallRho);
                detailTreeView.Add(new CStrategies("Rho", false, detailTrend));

                kNameVGridColumn.Add("Theta", updtdScripXMLColCallTheta);
                detailTreeView.Add(new CStrategies("Theta", false, detailTrend));
                
                kNameVGridColumn.Add("Vega", updtdScripXMLColCallVega);
                detailTreeView.Add(new CStrategies("Vega", true, detailTrend));

                kNameVGridColumn.Add("Spread", updtdScripXMLColCallSpread);
                detailTreeView.Add(new CStrategies("Spread", false, detailTrend));

                kNameVGridColumn.Add("Best Bid Rate", updtdScripXMLColCallBestBidRate);
                detailTreeView.Add(new CStrategies("Best Bid Rate", false, detailTrend));

                kNameVGridColumn.Add("Best Ask Rate", updtdScripXMLColCallBestAskRate);
                detailTreeView.Add(new CStrategies("Best Ask Rate", false, detailTrend));

                kNameVGridColumn.Add("Intrinsic Value", updtdScripXMLColCallIntrinsicValue);
                detailTreeView.Add(new CStrategies("Intrinsic Value", false, detailTrend));

                kNameVGridColumn.Add("Time Value", updtdScripXMLColCallTimeValue);
                detailTreeView.Add(new CStrategies("Time Value", false, detailTrend));
                
                // The trendValue "TreeViewColumnsGreeks" is the other marker the double click
                // handler tests for.
                detailTrend.trendValue = "TreeViewColumnsGreeks";
                detailTrend.IsExpanded = false;
                detailTrend.CStrategy = detailTreeView;
                lstTrends.Add(detailTrend);
                lstComboTrends.Add(detailTrend);
                #endregion
                #region Strategy
                // Third group, collapsed. All sixteen strategy items are built with false as the
                // second argument, unlike the mixed values in the other groups.
                CTrend strategyTrend = new CTrend();
                ObservableCollection<CStrategies> strategyTreeView = new ObservableCollection<CStrategies>();

                // Labels that differ by one letter, such as "Delta Call" and "Delta Calls", are
                // separate keys mapped to separate columns, here the Buyer and BuyerNP fields.
                strategyTreeView.Add(new CStrategies("Strategy By Delta Call GEock (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Delta Call GEock (Buyer)", updtdScripXMLColCallOptimalPositionBuyer);

                strategyTreeView.Add(new CStrategies("Strategy By Rho GEock (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Rho GEock (Buyer)", updtdScripXMLColCallOptimalPositionBuyerRho);

                strategyTreeView.Add(new CStrategies("Strategy By Theta GEock (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Theta GEock (Buyer)", updtdScripXMLColCallOptimalPositionBuyerTheta);

                strategyTreeView.Add(new CStrategies("Strategy By Vega GEock (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Vega GEock (Buyer)", updtdScripXMLColCallOptimalPositionBuyerVega);

                strategyTreeView.Add(new CStrategies("Strategy By Delta Calls GEock (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Delta Calls GEock (Buyer)", updtdScripXMLColCallOptimalPositionBuyerNP);

                strategyTreeView.Add(new CStrategies("Strategy By Delta Put GEock (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Delta Put GEock (Seller)", updtdScripXMLColCallOptimalPositionSeller);

                strategyTreeView.Add(new CStrategies("Strategy By Rho GEock (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Rho GEock (Seller)", updtdScripXMLColCallOptimalPositionSellerRho);

                strategyTreeView.Add(new CStrategies("Strategy By Theta GEock (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Theta GEock (Seller)", updtdScripXMLColCallOptimalPositionSellerTheta);

                strategyTreeView.Add(new CStrategies("Strategy By Vega GEock (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Vega GEock (Seller)", updtdScripXMLColCallOptimalPositionSellerVega);

                strategyTreeView.Add(new CStrategies("Strategy By Delta Calls GEock (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Delta Calls GEock (Seller)", updtdScripXMLColCallOptimalPositionSellerNP);

                strategyTreeView.Add(new CStrategies("Strategy By Gamma (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Gamma (Buyer)", updtdScripXMLColCallOptimalPositionBuyerGamma);

                strategyTreeView.Add(new CStrategies("Strategy By Gamma (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Gamma (Seller)", updtdScripXMLColCallOptimalPositionSellerGamma);

                strategyTreeView.Add(new CStrategies("Strategy By IV (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By IV (Buyer)", updtdScripXMLColCallOptimalPositionBuyerIV);

                strategyTreeView.Add(new CStrategies("Strategy By IV (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By IV (Seller)", updtdScripXMLColCallOptimalPositionSellerIV);

                strategyTreeView.Add(new CStrategies("Strategy By Score (Buyer)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Score (Buyer)", updtdScripXMLColCallOptimalPositionBuyerScore);

                strategyTreeView.Add(new CStrategies("Strategy By Score (Seller)", false, strategyTrend));
                kNameVGridColumn.Add("Strategy By Score (Seller)", updtdScripXMLColCallOptimalPositionSellerScore);
                
                // The group is closed off like the others: trendValue, collapsed state, child
                // collection, then added to both lists.
                strategyTrend.trendValue = "TreeViewStrategy";
                strategyTrend.IsExpanded = false;
                strategyTrend.CStrategy = strategyTreeView;
                lstTrends.Add(strategyTrend);
                lstComboTrends.Add(strategyTrend);
                #endregion
                #region Misc

                // Fourth group, collapsed, holding the strike and the second to fifth bid levels
                // plus the first two bid order levels.
                CTrend miscTrend = new CTrend();
                ObservableCollection<CStrategies> miscTreeView = new ObservableCollection<CStrategies>();

                miscTreeView.Add(new CStrategies("Strike", true, miscTrend));
                kNameVGridColumn.Add("Strike", updtdScripXMLColCallStrikePrice);

                miscTreeView.Add(new CStrategies("Bid (L2)", true, miscTrend));
                kNameVGridColumn.Add("Bid (L2)", updtdScripXMLColCallBestBid2);

                miscTreeView.Add(new CStrategies("Bid (L3)", false, miscTrend));
                kNameVGridColumn.Add("Bid (L3)", updtdScripXMLColCallBestBid3);

                miscTreeView.Add(new CStrategies("Bid (L4)", false, miscTrend));
                kNameVGridColumn.Add("Bid (L4)", updtdScripXMLColCallBestBid4);

                miscTreeView.Add(new CStrategies("Bid (L5)", true, miscTrend));
                kNameVGridColumn.Add("Bid (L5)", updtdScripXMLColCallBestBid5);

                miscTreeView.Add(new CStrategies("Best Bid Orders (L1)", false, miscTrend));
                kNameVGridColumn.Add("Best Bid Orders (L1)", updtdScripXMLColCallBestBidOrders1);

                miscTreeView.Add(new CStrategies("Best Bid Orders (L2)", false, miscTrend));
                kNameVGridColumn.Add("Best Bid Orders (L2)", updtdScripXMLColCallBestBidOrders2);

                // The Misc group ends the same way as the others and is appended after Strategy,
                // so its place in lstTrends follows the build order.
                miscTrend.trendValue = "TreeViewColumnsMisc";
                miscTrend.IsExpanded = false;
                miscTrend.CStrategy = miscTreeView;
                lstTrends.Add(miscTrend);
                lstComboTrends.Add(miscTrend);
                #endregion
                #region Depth

                // Fifth and last group, collapsed. It carries the remaining depth columns: bid
                // orders from level 3, ask levels 2 to 5, ask orders, level quantities and the two
                // totals.
                CTrend depthTrend = new CTrend();
                ObservableCollection<CStrategies> depthTreeView = new ObservableCollection<CStrategies>();

                depthTreeView.Add(new CStrategies("Best Bid Orders (L3)", false, depthTrend));
                kNameVGridColumn.Add("Best Bid Orders (L3)", updtdScripXMLColCallBestBidOrders3);

                depthTreeView.Add(new CStrategies("Best Bid Orders (L4)", false, depthTrend));
                kNameVGridColumn.Add("Best Bid Orders (L4)", updtdScripXMLColCallBestBidOrders4);

                depthTreeView.Add(new CStrategies("Best Bid Orders (L5)", false, depthTrend));
                kNameVGridColumn.Add("Best Bid Orders (L5)", updtdScripXMLColCallBestBidOrders5);

                depthTreeView.Add(new CStrategies("Ask (L2)", false, depthTrend));
                kNameVGridColumn.Add("Ask (L2)", updtdScripXMLColCallBestAsk2);

                depthTreeView.Add(new CStrategies("Ask (L3)", true, depthTrend));
                kNameVGridColumn.Add("Ask (L3)", updtdScripXMLColCallBestAsk3);

                depthTreeView.Add(new CStrategies("Ask (L4)", false, depthTrend));
                kNameVGridColumn.Add("Ask (L4)", updtdScripXMLColCallBestAsk4);

                depthTreeView.Add(new CStrategies("Ask (L5)", false, depthTrend));
                kNameVGridColumn.Add("Ask (L5)", updtdScripXMLColCallBestAsk5);

                depthTreeView.Add(new CStrategies("Best Ask Orders (L1)", true, depthTrend));
                kNameVGridColumn.Add("Best Ask Orders (L1)", updtdScripXMLColCallBestAskOrders1);
                
                depthTreeView.Add(new CStrategies("Best Ask Orders (L2)", false, depthTrend));
                kNameVGridColumn.Add("Best Ask Orders (L2)", updtdScripXMLColCallBestAskOrders2);

                depthTreeView.Add(new CStrategies("Best Ask Orders (L3)", false, depthTrend));
                kNameVGridColumn.Add("Best Ask Orders (L3)", updtdScripXMLColCallBestAskOrders3);

                depthTreeView.Add(new CStrategies("Best Ask Orders (L4)", true, depthTrend));
                kNameVGridColumn.Add("Best Ask Orders (L4)", updtdScripXMLColCallBestAskOrders4);

                depthTreeView.Add(new CStrategies("Best Ask Orders (L5)", false, depthTrend));
                kNameVGridColumn.Add("Best Ask Orders (L5)", updtdScripXMLColCallBestAskOrders5);

                depthTreeView.Add(new CStrategies("Bid Qty (L2)", false, depthTrend));
                kNameVGridColumn.Add("Bid Qty (L2)", updtdScripXMLColCallBestBidQty2);

                depthTreeView.Add(new CStrategies("Bid Qty (L3)", true, depthTrend));
                kNameVGridColumn.Add("Bid Qty (L3)", updtdScripXMLColCallBestBidQty3);

                depthTreeView.Add(new CStrategies("Bid Qty (L4)", false, depthTrend));
                kNameVGridColumn.Add("Bid Qty (L4)", updtdScripXMLColCallBestBidQty4);

                depthTreeView.Add(new CStrategies("Bid Qty (L5)", false, depthTrend));
                kNameVGridColumn.Add("Bid Qty (L5)", updtdScripXMLColCallBestBidQty5);

                depthTreeView.Add(new CStrategies("Ask Qty (L2)", true, depthTrend));
                kNameVGridColumn.Add("Ask Qty (L2)", updtdScripXMLColCallBestAskQty2);

                depthTreeView.Add(new CStrategies("Ask Qty (L3)", false, depthTrend));
                kNameVGridColumn.Add("Ask Qty (L3)", updtdScripXMLColCallBestAskQty3);

                depthTreeView.Add(new CStrategies("Ask Qty (L4)", false, depthTrend));
                kNameVGridColumn.Add("Ask Qty (L4)", updtdScripXMLColCallBestAskQty4);

                depthTreeView.Add(new CStrategies("Ask Qty (L5)", true, depthTrend));
                kNameVGridColumn.Add("Ask Qty (L5)", updtdScripXMLColCallBestAskQty5);

                depthTreeView.Add(new CStrategies("Total Bid Qty", false, depthTrend));
                kNameVGridColumn.Add("Total Bid Qty", updtdScripXMLColCallTotalBidQty);

                depthTreeView.Add(new CStrategies("Total Ask Qty", false, depthTrend));
                kNameVGridColumn.Add("Total Ask Qty", updtdScripXMLColCallTotalAskQty);

                // Depth is the final group appended, so lstTrends ends in the order AdvOpt,
                // Greeks, Strategy, Misc, Depth, and any custom column group is added after it.
                depthTrend.trendValue = "TreeViewColumnsDepth";
                depthTrend.IsExpanded = false;
                depthTrend.CStrategy = depthTreeView;
                lstTrends.Add(depthTrend);
                lstComboTrends.Add(depthTrend);
                #endregion

                // Binding only after all five groups are built gives the tree a full list at once.
                // Because the guard above checks tvConditions.Items, this binding is what stops
                // later calls from loading again.
                tvConditions.ItemsSource = lstTrends;
                // Gives the tree the fixed automation id "TreeViewColumns" so UI automation can
                // find it.
                AutomationProperties.SetAutomationId(tvConditions, "TreeViewColumns");
                // trvStrategy is set in tvConditions_Initialized. If that handler has not run,
                // this line throws, the outer catch logs it, and tvConditions keeps the source it
                // already has.
                trvStrategy.ItemsSource = lstTrends;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Stores the TreeView that raised Initialized, and loadTreeview and the mouse handler then
        /// read it through trvStrategy.
        /// </summary>
        private void tvConditions_Initialized(object sender, EventArgs e)
        {
            try
            {
                // The cast throws if the sender is not a WPF TreeView, and the catch only logs it,
                // so trvStrategy keeps its previous value.
                trvStrategy = (System.Windows.Controls.TreeView)sender;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Stores the Popup that raised Initialized so that cmbTrend_DropDownOpened can later move
        /// focus to it.
        /// </summary>
        private void Popup_Initialized(object sender, EventArgs e)
        {
            try
            {
                popupper = (System.Windows.Controls.Primitives.Popup)sender;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }
        }

        #region Events
        /// <summary>
        /// On each left button release over the tree, the tree's current item source is passed to
        /// changeVisibilityOfColumn. After loadTreeview this is lstTrends.
        /// </summary>
        void tvConditions_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Reading ItemsSource through trvStrategy means this depends on
                // tvConditions_Initialized having run. If it has not, the call throws and the
                // error is logged.
                changeVisibilityOfColumn(trvStrategy.ItemsSource);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }

        }

        /// <summary>
        /// Moves focus to the stored popup when the drop down opens. This relies on
        /// Popup_Initialized having set popupper, and unlike the other handlers it has no try
        /// block.
        /// </summary>
        void cmbTrend_DropDownOpened(object sender, EventArgs e)
        {
            popupper.Focus();
        }
        #endregion

        #region Event: grid double click

        /// <summary>
        /// Handles a double click on the grid. It picks a scrip master from flagCurrency, finds a
        /// scrip whose DisplayName contains "PE " or "CE ", strips the "#1#" to "#5#" markers from
        /// its text, and sends the result with the matching code.
        /// </summary>
        void gridOptionChain_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // A negative FocusedRowHandle means no data row has focus, and then nothing is
                // looked up and the grid is not refocused.
                if (grdView1.FocusedRowHandle >= 0)
                {
                    {
                        // The row handle under the mouse is turned into text, and that text
                        // decides below which of the two trend markers, if any, applies.
                        string mySelectedTransaction = grdView1.GetRowHandleByMouseEventArgs(e).ToString();
                        // flagCurrency set to true gives "666" and the currency master, and false
                        // gives "777" and nfScripMaster. The test below only chooses the branch,
                        // and each branch sets strColumn again to the same value.
                        string strColumn = flagCurrency ? "666" : "777";
                        string strScripCode = string.Empty;
                        if (strColumn.Contains("777"))
                        {
                            strColumn = "777";
                            // Filters the master's values with InCondition, sorts them by
                            // DisplayName, wraps each in an anonymous type and removes duplicates.
                            // Anonymous types compare by their Scrip value, so Distinct removes
                            // scrips that are equal to each other.
                            var listOfToken = nfScripMaster.Values.Where(InCondition).OrderBy(asd => asd.DisplayName).Select(x => new { Scrip = x }).Distinct().ToList();
                            if (listOfToken.Count > 0)
                            {
                                // strScripCode is filled only when the row handle text contains
                                // one of the two markers. Otherwise it stays empty and the send
                                // step below is skipped.
                                if (mySelectedTransaction.Contains("TreeViewColumnsAdvOpt"))
                                {
                                    // Takes the first scrip in DisplayName order whose name
                                    // contains "PE ". If none matches, Find returns null, reading
                                    // Scrip throws, and the outer catch logs it.
                                    strScripCode = Convert.ToString(listOfToken.Find(xxx => xxx.Scrip.DisplayName.Contains("PE ")).Scrip);
                                }
                                else if (mySelectedTransaction.Contains("TreeViewColumnsGreeks"))
                                {
                                    strScripCode = Convert.ToString(listOfToken.Find(xxx => xxx.Scrip.DisplayName.Contains("CE ")).Scrip);
                                }
                            }
                        }
                        else
                        {
                            strColumn = "666";
                            // Both masters are matched on DisplayName (the scrip has no SymbolRoot).
                            // The "PE " and "CE " tests below apply
                            // to that field.
                            var listOfToken = nfCurrencyScripMaster.Values.Where(InCondition).OrderBy(asd => asd.DisplayName).Select(x => new { Scrip = x }).Distinct().ToList();
                            // An empty filtered list leaves strScripCode empty, so nothing is sent
                            // for this click.
                            if (listOfToken.Count > 0)
                            {
                                // Same marker test as the other branch, with the AdvOpt marker
                                // selecting a "PE " scrip.
                                if (mySelectedTransaction.Contains("TreeViewColumnsAdvOpt"))
                                {
                                    strScripCode = Convert.ToString(listOfToken.Find(xxx => xxx.Scrip.DisplayName.Contains("PE ")).Scrip);
                                }
                                else if (mySelectedTransaction.Contains("TreeViewColumnsGreeks"))
                                {
                                    strScripCode = Convert.ToString(listOfToken.Find(xxx => xxx.Scrip.DisplayName.Contains("CE ")).Scrip);
                                }
                            }
                        }

                        // Removes each of the five markers "#1#" to "#5#" wherever they occur in
                        // the scrip text before it is sent.
                        StringBuilder myStringBuilder = new StringBuilder(strScripCode);
                        myStringBuilder.Replace("#1#", "");
                        myStringBuilder.Replace("#2#", "");
                        myStringBuilder.Replace("#3#", "");
                        myStringBuilder.Replace("#4#", "");
                        myStringBuilder.Replace("#5#", "");


                        // A right button click returns here, after the lookup, without sending and
                        // without refocusing the grid.
                        if (e.ChangedButton == MouseButton.Right)
                        {
                            return;
                        }
                        // An empty result means no scrip was chosen, and then SendMessageToSRM is
                        // not called.
                        string myStrPacket = myStringBuilder.ToString();
                        if (!string.IsNullOrEmpty(myStrPacket))
                        {
                            // Sends the trimmed scrip text together with the strColumn code chosen
                            // above and false as the fourth argument.
                            GeneralFunctions.SendMessageToSRM(GeneralEvents.Reference, string.Empty, myStrPacket.Trim(), false, strColumn);
                        }
                    }

                    // Gives focus back to the grid after a left-button double click on a focused
                    // row, whether or not anything was sent.
                    gridOptionChain.Focus();
                }
            }
            catch (Exception ex)
            {
                // This handler logs through LogNew with the handler name and the full exception
                // text, unlike the Constants.CurrentLogPath logging used elsewhere in this class.
                Logger.Logger.LogNew(GeneralEvents.Reference, this,
                    string.Format("gridOptionChain_MouseDoubleClick: {0}", ex.ToString()));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Opens the custom column builder. On the first add it also creates a tree group whose
        /// children are arrScripMasterCol, and it blocks the dialog once three custom columns
        /// exist.
        /// </summary>
        void mnuAddCustomcolumn_ItemClick(object sender, ItemClickEventArgs e)
        {
            FileStream fileStreamPath = null;
            try
            {
                // The group is created only when no custom columns exist yet and customColumnTrend
                // is not already in lstTrends, so repeated empty adds do not append a second
                // group.
                if (arrScripMasterCol.Count == 0 && !lstTrends.Contains(customColumnTrend))
                {
                    customColumnTrend = new CTrend();
                    customColumnTrend.trendValue = "Build Ur Own Column System(Right Click On Column Menu List)";
                    customColumnTrend.IsExpanded = false;
                    // The group uses arrScripMasterCol itself as its children, so columns added to
                    // that collection later appear under this group in the tree.
                    customColumnTrend.CStrategy = arrScripMasterCol;
                    lstTrends.Add(customColumnTrend);
                    lstComboTrends.Add(customColumnTrend);
                }
                else if (arrScripMasterCol.Count == 3)
                {
                    // Exactly three existing custom columns shows the error and returns before the
                    // dialog opens. Counts of one or two, or zero when the group already exists,
                    // go on to the dialog.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Maximum three custom columns can be added.", "Error", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                
                
                // The builder gets comobj, the label to column map kNameVGridColumn built by
                // loadTreeview, and an empty string.
                CustomStrategybuilder customUI = new CustomStrategybuilder(comobj, kNameVGridColumn, string.Empty);
                
                // ShowDialog blocks until the builder closes. Its return value is not used, and
                // IsSaved decides what happens next.
                bool? result1 = customUI.ShowDialog();
               

                // Only a saved builder adds a column, using the file path and column name it
                // exposes. If it was cancelled, any group created above stays in the lists with no
                // children.
                if (customUI.IsSaved)
                    AddCustomStrategyColumn(customUI.filepath, customUI.ColumnName);

            }
            catch (Exception ex)
            {
                Logger.Logger.Log(Constants.CurrentLogPath, ex);
            }
            finally
            {
                //Close file stream
                if (fileStreamPath != null)
                    fileStreamPath.Close();
            }
        }
        #endregion
    }
}
