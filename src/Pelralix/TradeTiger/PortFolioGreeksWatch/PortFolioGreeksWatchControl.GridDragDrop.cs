using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    public partial class PortFolioGreeksWatchControl : UserControl
    {
        public void RemoveAllScrips()
        {
            try
            {
                List<MarketWatchItem> scripsSubscribe = new List<MarketWatchItem>();
                // The cast assumes every portfolio item is a MarketWatchItem. Any other type
                // throws InvalidCastException and is logged.
                scripsSubscribe = PortfolioGreekWatchItems.Select(x => (MarketWatchItem)x).ToList();

                List<MarketWatchItem> scripsFinalUnsubscribe = new List<MarketWatchItem>();

                foreach (MarketWatchItem mkwi in scripsSubscribe)
                {
                    int holdqty = 0;
                    MarketWatchItem objclean = null;
                    // Only the first space-separated part of the symbol is used for the extra
                    // entry.
                    string[] instdetail = mkwi.DisplaySymbol.Split(' ');

                    if (mkwi.Exchange == Constants.EXCHANGE_NSEFO)
                    {
                        // For a token with an entry in kOptvFut, an extra item is queued whose
                        // Token is the stored quantity value, not the original token.
                        if (kOptvFut.ContainsKey(Convert.ToInt32(mkwi.Token, CultureInfo.InvariantCulture)))
                        {
                            holdqty = kOptvFut[Convert.ToInt32(mkwi.Token, CultureInfo.InvariantCulture)];
                            objclean = new MarketWatchItem
                            {
                                ExchangeSegment = Utility.CheckMarketType(mkwi.Exchange),
                                Exchange = mkwi.Exchange,
                                Token = holdqty.ToString(CultureInfo.InvariantCulture),
                                DisplaySymbol = instdetail[0],
                            };
                        }
                    }
                    else if (mkwi.Exchange == Constants.EXCHANGE_NSECUR)
                    {
                        // The currency path parses without InvariantCulture, unlike the NSEFO
                        // path.
                        if (kCurrOptvFut.ContainsKey(Convert.ToInt32(mkwi.Token)))
                        {
                            holdqty = kCurrOptvFut[Convert.ToInt32(mkwi.Token)];
                            objclean = new MarketWatchItem
                            {
                                ExchangeSegment = Utility.CheckMarketType(mkwi.Exchange),
                                Exchange = mkwi.Exchange,
                                Token = holdqty.ToString(),
                                DisplaySymbol = instdetail[0],
                            };
                        }
                    }
                    if (objclean != null)
                    {
                        scripsFinalUnsubscribe.Add(objclean);
                    }

                }
                // LstMarketWatch receives the originals followed by the extra entries. The list is
                // assigned before PortfolioGreekWatchItems is cleared.
                scripsSubscribe.AddRange(scripsFinalUnsubscribe);

                LstMarketWatch = scripsSubscribe;
                cu = "FINCLEANPORTFOLIO";
                this.PortfolioGreekWatchItems.Clear();

            }
            catch (IndexOutOfRangeException indexee)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "FDItem_DoubleClick4", indexee);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "FDItem_DoubleClick4", ex);
            }
        }

        private void grdView1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                cv = true;
            }
        }

        private void grdView1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (cv)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {

                        if (grdView1.Grid.VisibleRowCount > 0)
                        {
                            int idx = grdView1.GetRowHandleByMouseEventArgs(e);
                            if (idx != grdView1.FocusedRowHandle)
                            {
                                // Int32.MinValue is the handle returned when the mouse is not over
                                // a data row, so the drag still starts when leaving the row area.
                                if (grdView1.FocusedRowHandle > -1 || (idx == Int32.MinValue))
                                {
                                    DataRowView dataRowView = grdView1.FocusedRow as DataRowView;

                                    if (dataRowView == null)
                                        return;
                                    // The item is built from positional columns 0, 2 and 21 of the
                                    // row. Reordering dt's columns changes what is dragged.
                                    object[] fDITem = dataRowView.Row.ItemArray;
                                    if (fDITem != null)
                                    {
                                        MarketWatchItem dragItem = new MarketWatchItem
                                        {
                                            Exchange = Convert.ToString(fDITem[0]),
                                            Token = Convert.ToString(fDITem[2]),
                                            DisplaySymbol = Convert.ToString(fDITem[21])

                                        };

                                        // Payload layout is { row handle, item, caption }.
                                        // grdView1_Drop reads [1] as the item and [2] as the
                                        // source caption.
                                        object[] data = new object[3] { grdView1.FocusedRowHandle, dragItem, Caption };
                                        DragDropEffects dde = DragDrop.DoDragDrop(grdView1, data, DragDropEffects.Copy | DragDropEffects.Move);
                                    }
                                    // cv is cleared once a drag has been attempted, so one press
                                    // starts at most one drag. grdView1_MouseUp also clears it.
                                    cv = false;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch182", "grdView1_MouseMove", ex);
            }
        }

        private void grdView1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            cv = false;
        }

        private void grdView1_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                if (VisualHelper.FindAncestor<TableView>(grdView1, e.OriginalSource as DependencyObject) != null)
                {
                    // Holding Ctrl shows Copy, otherwise Move. Outside the table view nothing is
                    // accepted.
                    e.Effects = ControlKeyPressed(e) ? DragDropEffects.Copy : DragDropEffects.Move;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch203", "grdView1_DragOver", ex);
            }
        }

        private void grdView1_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // GetData returns null if the payload is not an object[]. The following index
                // access then throws and is logged.
                object[] objDragged = (object[])e.Data.GetData(typeof(object[]));
                // gr and dy are set before the type is inspected, so they change even when the
                // drop is ignored below.
                gr = gridPortfolio; dy = true;
                // The third element is the source caption, or "MarketIndex" for index drags. It
                // matches the payload built in grdView1_MouseMove.
                String instrumentType = objDragged[2].ToString();
                if (instrumentType == "MarketIndex")
                {
                    MarketIndex mkwIndex = objDragged[1] as MarketIndex;
                    if (mkwIndex != null)
                    {
                        var exchange = (mkwIndex.Exchange).ToString();

                        bool c = LoadInstrumentsToMarketWatch(mkwIndex.Token, exchange, mkwIndex.Symbol, false, string.Empty);
                        XAFunctions(mkwIndex.Exchange, mkwIndex.Token, exchange, mkwIndex.Symbol);
                    }
                }
                else
                {
                    // A drop whose source caption equals this control's own caption is ignored, so
                    // dragging a row within the same grid does nothing.
                    if (Caption == instrumentType)
                    {
                        return;
                    }
                    Constants.LastFocusedMarketWatch = ToolWindowKey;

                    //DRAG AND DROP VIA GRID
                    if (objDragged[1] is List<MarketWatchItem>)
                    {
                        List<MarketWatchItem> mKwiList = objDragged[1] as List<MarketWatchItem>;
                        DragDropItemOnGrid(mKwiList);
                    }
                    else if (objDragged[1] is MarketWatchItem) //single record drag to portfolio
                    {
                        MarketWatchItem mkwi = objDragged[1] as MarketWatchItem;
                        var mkwlist = new List<MarketWatchItem>();
                        mkwlist.Add(mkwi);
                        DragDropItemOnGrid(mkwlist);
                    }
                    else if (objDragged[1] is List<OrderInfo>)//drag data from MarketWatchPosition
                    {
                        #region MarketWatchPositionDraggedData
                        var OrderList = objDragged[1] as List<OrderInfo>;
                        List<MarketWatchItem> mKwiList = new List<MarketWatchItem>();
                        if (OrderList != null)
                        {
                            // Net open quantity per token is accumulated in kOptvFut. A BUY adds
                            // OpenQuantity and any other side subtracts it. For example, a buy of
                            // 75 and a sell of 25 on one token leave 50.
                            foreach (var mkwi in OrderList)
                            {
                                var qty = 0;

                                if (mkwi.OrderBuySell == Constants.OrderTradeType.BUY)
                                {
                                    qty = mkwi.OpenQuantity;
                                }
                                else
                                {
                                    qty = (mkwi.OpenQuantity) * (-1);
                                }
                                if (kOptvFut.ContainsKey(Convert.ToInt32(mkwi.Token, CultureInfo.InvariantCulture)))
                                {
                                    // Lookups here parse the token without InvariantCulture,
                                    // unlike the ContainsKey check above. Both must map to the
                                    // same int key.
                                    kOptvFut[Convert.ToInt32(mkwi.Token)] = kOptvFut[Convert.ToInt32(mkwi.Token)] + qty;
                                }
                                else
                                {
                                    kOptvFut.Add(Convert.ToInt32(mkwi.Token), qty);
                                }
                                MarketWatchItem objclean = new MarketWatchItem
                                {
                                    ExchangeSegment = Utility.CheckMarketType(mkwi.Exchange),
                                    Exchange = mkwi.Exchange,
                                    Token = mkwi.Token,
                                    DisplaySymbol = mkwi.DisplaySymbol
                                };

                                // Contains uses MarketWatchItem equality. If that is reference
                                // equality, this freshly created object is never found, and
                                // duplicate tokens can enter mKwiList.
                                if (!mKwiList.Contains(objclean))
                                {
                                    MarketWatchItem mwi = new MarketWatchItem
                                    {
                                        ExchangeSegment = Utility.CheckMarketType(mkwi.Exchange),
                                        Exchange = mkwi.Exchange,
                                        Token = mkwi.Token,
                                        DisplaySymbol = mkwi.DisplaySymbol
                                    };
                                    mKwiList.Add(mwi);
                                }
                            }
                            // Second pass after all positions are summed. A token whose buys and
                            // sells cancel to exactly 0 is given 50 in kOptvFut.
                            foreach (var mkwi in OrderList)
                            {
                                // The indexer is safe here because the first pass has added every
                                // token in OrderList.
                                if (kOptvFut[Convert.ToInt32(mkwi.Token)] == 0)
                                {
                                    kOptvFut[Convert.ToInt32(mkwi.Token)] = 50;
                                }
                            }
                        }
                        DragDropItemOnGrid(mKwiList);
                        // dy is set true on every drop but is reset only on this position path.
                        // Index and single-item drops leave it true.
                        dy = false;

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch216", "grdView1_Drop", ex);
            }
        }

        private void DragDropItemOnGrid(List<MarketWatchItem> mkwList)
        {
            try
            {
                if (mkwList.Count > 0)
                {
                    var selectedExchange = string.Empty;
                    // The expiry is taken from the first item only. Every item in the list is
                    // assumed to share it.
                    if (nfScripMaster.ContainsKey(mkwList[0].Token))
                    {
                        selectedExchange = nfScripMaster[mkwList[0].Token].LastTradingDay;
                    }
                    else if (rnScripMaster.ContainsKey(mkwList[0].Token))
                    {
                        selectedExchange = rnScripMaster[mkwList[0].Token].ExpiryDate;
                    }

                    if (!string.IsNullOrWhiteSpace(selectedExchange))
                    {
                        var instdetail = selectedExchange.Split(' ');
                        // The expiry string is cut at its first space. For example, "27JUN2024
                        // 14:30" compares as "27JUN2024" against the selected expiry.
                        if (eu.SelectedItem != null && eu.SelectedItem.ToString() != instdetail[0])
                        {
                            // A mismatch only blocks the drop when the grid already has rows. An
                            // empty grid switches expiry silently.
                            if (dt.Rows.Count > 0)
                            {
                                if (!openfromreport)
                                {
                                    if (CustomMessageBox.Show("Exchange should be " + eu.SelectedItem.ToString() + " to Drop Instrument " + instdetail[0], "Portfolio", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Warning) == CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        PopulateCommontoAutoFunc(mkwList, selectedExchange);
                                    }
                                }
                                else
                                {
                                    CustomMessageBox.Show("Please Select Correct Portfolio file and then Drag Instrument", "Portfolio", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                }
                                // Returns after the prompt whichever answer was chosen. A Yes has
                                // already populated, and a No adds nothing.
                                return;
                            }
                        }
                        PopulateCommontoAutoFunc(mkwList, selectedExchange);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "DragDropItemOnGrid", ex);
            }
        }

        private void PopulateCommontoAutoFunc(List<MarketWatchItem> mkwList, string selectedExchange)
        {
            try
            {
                // Changing et and calling the selection handler directly rebuilds the expiry list
                // before eu is set. Reversing these steps would set an expiry that is not yet in
                // the list.
                if (((eu.SelectedItem == null) || (eu.SelectedItem.ToString() != selectedExchange.Split(' ')[0])))
                {
                    et.SelectedItem = Utility.CheckMarketType(mkwList[0].Exchange) == Constants.EXCHANGE_NSECUR ? Constants.EXCHANGE_NSECUR : Constants.EXCHANGE_NSEFO;
                    // Called with null event args. cmbExchange_SelectionChanged does not read e,
                    // so this is allowed.
                    cmbExchange_SelectionChanged(this, null);
                    eu.SelectedItem = selectedExchange.Split(' ')[0];
                    cmbScripDerivative_SelectionChanged(this, null);
                }
                // A single item goes through XAFunctions with the full expiry string. Several
                // items go through the bulk loader.
                if (mkwList.Count == 1)
                {
                    XAFunctions(Utility.CheckMarketType(mkwList[0].Exchange), mkwList[0].Token, mkwList[0].Exchange, selectedExchange);
                }
                else
                {
                    LoadInstrumentsToMarketWatch(mkwList);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "PopulateCommontoAutoFunc", ex);
            }
        }

        private void grdView1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    // Delete while the LotSize column is focused is left to the cell editor, so no
                    // row is removed.
                    if (grdView1.FocusedColumn.FieldName.ToString() != "LotSize")
                    {
                        RemoveItemsFromGridSendToServer(gridPortfolio);

                        // After removal the remaining scrips are reloaded for the current expiry,
                        // if one is selected.
                        if (eu.SelectedItem != null)
                        {
                            LoadScripsForExpiry(eu.SelectedItem.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch244", "grdView1_PreviewKeyDown", ex);
            }
        }

        private void grdView2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    if (grdView2.FocusedColumn.FieldName.ToString() != "LotSize")
                    {
                        RemoveItemsFromGridSendToServer(gridHedgePortfolio);

                        if (eu.SelectedItem != null)
                        {
                            LoadScripsForExpiry(eu.SelectedItem.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch318", "grdView2_PreviewKeyDown", ex);
            }
        }

        private void grdView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                DataRowView dataRowView = grdView1.FocusedRow as DataRowView;
                string imageFolder = "pack://application:,,,/Pelralix.TradeTiger.PortFolioGreeksWatch;component/Images/ImageForGridMenu/";
                if (dataRowView != null)
                {
                    if (dataRowView.Row.ItemArray.Count() > 0)
                    {
                        // The context menu entry is switched by lot size. A positive lot size
                        // offers pushing to the watch, and anything else offers sending to the
                        // back of the portfolio.
                        if (Utility.ToInt(dataRowView["LotSize"]) > 0)
                        {
                            ez.Glyph = new BitmapImage(new Uri(imageFolder + "Push_to_MarketWatch.png"));
                            ez.Content = "Push to Watch";
                        }
                        else
                        {
                            ez.Glyph = new BitmapImage(new Uri(imageFolder + "sent_to_back_of_portfolio.png"));
                            ez.Content = "Send to back of Portfolio";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortFolioGreeksWatch244", "grdView1_PreviewKeyDown", ex);
            }
        }

        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            eq.Height = GridLength.Auto;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded height is a star share of 160 relative to the other rows. Collapsing
            // returns it to Auto so the row shrinks to the header.
            eq.Height = new GridLength(160, GridUnitType.Star);
        }
    }
}
