using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.AdvanceOptionChain;
using DevExpress.Xpf.Grid.LookUp;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        private void grdView2_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {

                if (e.Column == gridHedgePortfolio.Columns["Qty"])
                {
                    int iLot = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Qty").ToString().ToInt();
                    // A quantity of zero falls back to the instrument's lot size, so a cleared
                    // cell never stores a zero lot.
                    if (iLot == 0)
                        iLot = ktokenvLotSize[gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Token").ToString().ToInt()];
                    this.ScripLotSizes[gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Token").ToString().ToInt()] = iLot;
                  
                    Greeks oGreeks = new Greeks();
                    greeks oCGreek = new greeks();

                   
                    //Common Greeks
                    oCGreek.dbOption = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Qty").ToString().ToInt();
                    oCGreek.optiontype = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Call_Put").ToString();
                    oCGreek.strikeprice = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Strike").ToString());
                    oCGreek.expiry = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Expiry").ToString();
                    oCGreek.Ltp = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "LTP").ToString());
                    oCGreek.spotprice = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Spot").ToString());
                    oCGreek.FutPrice = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Fut").ToString());

                    // The implied volatility and rate come from the global greeks settings, not
                    // from the row.
                    oCGreek.volatility = CCOmmon.customGreeksSetting.VolInPer;
                    oCGreek.interestrate = CCOmmon.customGreeksSetting.InterestRate;

                    oCGreek.underlying = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "UnderLying").ToString();
                    oCGreek.UOM = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Lot").ToString().ToInt();
                    oCGreek.sFormattedName = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "FormattedInsName").ToString();
                    oCGreek.Lot = iLot;
                    
                    oCGreek.token = gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "Token").ToString().ToInt();
                    oCGreek.bidqty = 0.0;
                    oCGreek.askqty = 0.0;
                    oCGreek.bid = 0.0;
                    oCGreek.ask = 0.0;
                    oCGreek.P = 0;
                    oCGreek.sins_tp = 0;
                    // close and last are both set to the row's LTP, so no previous close is
                    // carried over.
                    oCGreek.close = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "LTP").ToString());
                    oCGreek.last = Utility.StringToDouble(gridHedgePortfolio.GetCellValue(grdView2.FocusedRowHandle, "LTP").ToString());
                    oCGreek.PreviousDayExpiryClosePrice = 0.0;

                    lock (dthedge)
                    {
                        if (dthedge != null)
                        {
                            if (dthedge.Rows.Count > 0)
                            {
                                DataRow[] dr = new DataRow[1];
                                // Select is assumed to return the row for this token. If it does
                                // not, dr[0] throws and the general catch below logs the error.
                                dr = dthedge.Select("[Token] = " + oCGreek.token);
                                dr[0]["Qty"] = oCGreek.Lot;
                                dthedge.AcceptChanges();
                            }
                        }

                    }

                    // Only tokens with a known futures expiry take the hedge path. Every other
                    // token gets its portfolio risk and NAV recalculated instead.
                    if (KFutTokenVExpiry.ContainsKey(Convert.ToInt32(gridHedgePortfolio.GetCellValue(this.grdView2.FocusedRowHandle, "Token"))))
                    {
                        // Only option rows, marked "ce" or "pe", are rewritten in the hedge table.
                        if (oCGreek.optiontype == "ce" || oCGreek.optiontype == "pe")
                        {
                            if (this.HedgeToken.Contains(oCGreek.token))
                            {
                                DataRow[] drs = new DataRow[1];

                                lock (dthedge)
                                {
                                    string filter = "[Token] = " + oCGreek.token;
                                    drs = dthedge.Select(filter);

                                    if (drs.Length > 0)
                                    {
                                        if (oCGreek.Lot == 0)
                                        {
                                            oCGreek.Lot = ktokenvLotSize[oCGreek.token];
                                        }

                                        // The whole row is replaced by position, so this array
                                        // must follow the hedge table's column order exactly.
                                        // Adding or reordering a column there means changing this
                                        // list.
                                        drs[0].ItemArray = new object[]
                                        {
                                            oCGreek.sFormattedName,
                                            oCGreek.underlying,
                                            oCGreek.token,
                                            -1,
                                            "pe",
                                            oCGreek.token,
                                            oCGreek.Ltp,
                                            oCGreek.Ltp,
                                            oCGreek.Lot,
                                            oCGreek.expiry,
                                            oCGreek.strikeprice,
                                            0,
                                            oCGreek.Lot,
                                            0,
                                            0,
                                            0,
                                            0,
                                            0,
                                            0,
                                            0,
                                            0,
                                            oCGreek.underlying + " " + oCGreek.expiry,
                                            0,
                                            0,
                                            oCGreek.FutPrice
                                        };
                                    }
                                }
                            }

                            // Hedge greeks are stored under "HEDGE_" + token, which keeps them
                            // apart from portfolio entries for the same token.
                            if (kTokenvGreeks.ContainsKey("HEDGE_" + oCGreek.token))
                            {
                                kTokenvGreeks["HEDGE_" + oCGreek.token] = oCGreek;
                            }
                            else 
                            { 
                                kTokenvGreeks.Add("HEDGE_" + oCGreek.token, oCGreek); 
                            }
                            this.RefreshGrid(oCGreek);
                        }
                    }
                    else
                    {
                        oGreeks.Refresh_RelatedBook_PortfolioGreek_Risk_NAV(this, oCGreek);
                        this.RefreshGrid(oCGreek);
                    }


                }
            }
            catch (InvalidCastException ex)
            {
                CLogger.LogError("EXCEPTION AT SearchControl_GotFocus  ::     ", ex);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT SearchControl_GotFocus  ::     ", ex);
            }

        }

        public void RefreshGrid(greeks gr)
        {
            try
            {
                // The update is queued on the UI thread at background priority. Exceptions raised
                // inside the lambda surface on the dispatcher and are not caught by the handlers
                // below.
                DispatcherOperation op = this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
                {
                    
                    int i = -1;
                    greeks item;
                    if (this.kTokenvGreeks.ContainsKey(gr.llToken.ToString()))
                    {
                        item = kTokenvGreeks[gr.llToken.ToString()];
                        // GetRowHandleByListIndex(0) always resolves to the first list row,
                        // whatever the token.
                        var griditem = this.gridPortfolio.GetRowHandleByListIndex(i + 1);

                        lock (dt)
                        {
                            dt.AcceptChanges();
                        }

                        // A zero LTP is treated as no price, so the stored greeks are left
                        // unchanged.
                        if(gr.Ltp != 0.0)
                        {
                            item = getItemArrivalGreeks(item, gr);

                            // A row with zero quantity has its price and greeks shown as zero, and
                            // that item is not written back to kTokenvGreeks.
                            if (Utility.ToInt(this.gridPortfolio.GetCellValue(griditem, "Qty")) == 0)
                            {
                                item.Ltp = 0.0;
                                item.delta = 0.0;
                                item.gamma = 0.0;
                                item.theta = 0.0;
                                item.vega = 0.0;
                                item.volatility = 0.0;
                                item.rho = 0.0;
                                item.PreviousDayExpiryClosePrice = 0.0;
                            }
                            else
                                this.kTokenvGreeks[gr.llToken.ToString()] = item;

                            // The row is repainted only while isfeed is set.
                            if (this.isfeed)
                            {
                                PortFolioGreeksWatchControl.gr.RefreshRow(griditem);
                            }

                        }

                    }
                    
                }));
            }
            catch (IndexOutOfRangeException ex)
            {
                CLogger.LogError("EXCEPTION AT RefreshGrid    ::     ", ex);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT RefreshGrid    ::     ", ex);
            }
        }

        private void mnuSendOrder_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Constants.OrderType oOrderType = Constants.OrderType.New;
                this.TakeTrade(oOrderType, this.grdView1.FocusedRowHandle, false, gridPortfolio);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT mnuSendOrder_ItemClick    ::     ", ex);
            }
        }

        private void mnuDeleteScrip_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.DeleteScrip(gridPortfolio);
                // The watch grid is rebuilt for the selected portfolio only when one is selected.
                if (this.eu.SelectedItem != null)
                {
                    this.UpdateGreekWatchGrid(this.eu.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT mnuDeleteScrip_ItemClick    ::     ", ex);
            }
        }

        private void mnuhedgeSendOrder_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Constants.OrderType oOrderType = Constants.OrderType.New;
                this.TakeTrade(oOrderType, this.grdView2.FocusedRowHandle, true, gridHedgePortfolio);
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT mnuSendOrder_ItemClick    ::     ", ex);
            }
        }

        private void mnuhedgeDeleteScrip_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.DeleteScrip(gridHedgePortfolio);
                if (this.eu.SelectedItem != null)
                {
                    this.UpdateGreekWatchGrid(this.eu.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT mnuDeleteScrip_ItemClick    ::     ", ex);
            }
        }

        private void PortFolioGreeksWatchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    this.DeleteScrip(gridPortfolio);
                    if (this.eu.SelectedItem != null)
                    {
                        this.UpdateGreekWatchGrid(this.eu.SelectedItem.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT PortFolioGreeksWatchControl_PreviewKeyDown    ::     ", ex);
            }
        }

        void DeleteScrip(GridControl e)
        {
            try
            {
                // DeleteScrip locks on the grid it is given, so deletes on the same grid cannot
                // overlap.
                lock (e)
                {
                    int rowHandle = 0;
                    string sToken;
                    string sUnderlying;
                    if (e == gridPortfolio)
                    {
                        rowHandle = this.grdView1.FocusedRowHandle;
                        // The token and formatted name must be read before DeleteRow, because the
                        // focused row no longer exists afterwards.
                        sToken = this.gridPortfolio.GetCellValue(rowHandle, fg).ToString();
                        sUnderlying = CCommon.getUnderlyingFromFormattedFeed(this.gridPortfolio.GetCellValue(rowHandle, fe).ToString());
                        lock (dt)
                        {
                            this.grdView1.DeleteRow(this.grdView1.FocusedRowHandle);
                            dt.AcceptChanges();
                        }
                        // The portfolio feed key is "@" + token, which matches the key form
                        // checked in UpdateInMarketWatch.
                        this.RemoveScripFeed(sUnderlying, "@" + sToken);
                        if (this.PortfolioToken.Contains(sToken.ToInt()))
                        {
                            this.PortfolioToken.Remove(sToken.ToInt());
                        }
                    }
                    else
                    {
                        rowHandle = this.grdView2.FocusedRowHandle;
                        sToken = this.gridHedgePortfolio.GetCellValue(rowHandle, AB).ToString();
                        sUnderlying = CCommon.getUnderlyingFromFormattedFeed(this.gridHedgePortfolio.GetCellValue(rowHandle, Y).ToString());
                        lock (dthedge)
                        {
                            this.grdView2.DeleteRow(this.grdView2.FocusedRowHandle);
                            dthedge.AcceptChanges();
                        }
                        // The hedge feed key is "HEDGE_" + token.
                        this.RemoveScripFeed(sUnderlying, "HEDGE_" + sToken);
                        if (this.HedgeToken.Contains(sToken.ToInt()))
                        {
                            this.HedgeToken.Remove(sToken.ToInt());
                        }
                    }
                    // A negative handle means no data row was focused. The lot-size entry is then
                    // kept and cu is not updated.
                    if (rowHandle < 0)
                    {
                        return;
                    }
                    if (this.ScripLotSizes.ContainsKey(sToken.ToInt()))
                    {
                        this.ScripLotSizes.Remove(sToken.ToInt());
                    }
                    cu = sToken;
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError("EXCEPTION AT DeleteScrip    ::     ", ex);
            }
        }

        private void btnRefreshPNL_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                dr = CCommon.GetDTItemDataValue(CGlobalVariables.trade.portfolioString(6));

                du = new List<MarketWatchItem>();
                foreach (DataRow drItems in dr.Rows)
                {
                    // Tokens already in ds are skipped, so pressing Refresh again does not count a
                    // token's trades twice.
                    if (!ds.Contains(Utility.ToInt(drItems["Token"])))
                    {
                        // Only rows whose status is "O", in either case, are counted towards
                        // profit and loss.
                        if (drItems["Status"].ToString() == "O" || drItems["Status"].ToString() == "o")
                        {
                            ds.Add(Utility.ToInt(drItems["Token"]));
                           
                            ManualTradeReport manualTradeReport;

                            // A trade whose MessageID is already tracked only folds its quantity
                            // and price into the existing report. The continue stops a second
                            // MarketWatchItem being raised for that MessageID.
                            if (dm.ContainsKey(Utility.ToInt(drItems["MessageID"])))
                            {

                                manualTradeReport = dm[Utility.ToInt(drItems["MessageID"])];
                                lock (dm)  /* THIS IS ADDED SO THAT SYCNHRONIZATION BETWEEN TWO THREADS WORKS see in offline mode. */
                                {
                                    if (drItems["BuySell"].ToString().ToUpper() == "B")
                                    {
                                        // This is a running weighted average of the buy price.
                                        // Holding 50 at 10 and adding 30 at 12 gives (50*10 +
                                        // 30*12) / 80 = 10.75. The average must be computed before
                                        // dbBuyQty grows, because it uses the old quantity as its
                                        // weight.
                                        manualTradeReport.PreAvgBuyPrice = ((manualTradeReport.PreAvgBuyPrice * manualTradeReport.dbBuyQty) + (Constants.GetDouble(drItems["Qty"]) * Constants.GetDouble(drItems["Limitprice"]))) / (manualTradeReport.dbBuyQty + Constants.GetDouble(drItems["Qty"]));
                                        manualTradeReport.dbBuyQty = manualTradeReport.dbBuyQty + Constants.GetDouble(drItems["Qty"]);
                                    }
                                    else
                                    {
                                        // This is the same weighted average for the sell side. It
                                        // is also computed before dbSellQty is increased, so the
                                        // old quantity weights the old average.
                                        manualTradeReport.PreAvgSellPrice = ((manualTradeReport.PreAvgSellPrice * manualTradeReport.dbSellQty) + (Constants.GetDouble(drItems["Qty"]) * Constants.GetDouble(drItems["Limitprice"]))) / (manualTradeReport.dbSellQty + Constants.GetDouble(drItems["Qty"]));
                                        manualTradeReport.dbSellQty = manualTradeReport.dbSellQty + Constants.GetDouble(drItems["Qty"]);
                                    }
                                }
                                continue;
                            }

                            manualTradeReport = new ManualTradeReport();
                            manualTradeReport.IOUNo = Utility.ToInt(drItems["MessageID"]);
                            if (drItems["BuySell"].ToString().ToUpper() == "B")
                            {
                                manualTradeReport.dbBuyQty = Constants.GetDouble(drItems["Qty"]);
                                manualTradeReport.PreAvgBuyPrice = Constants.GetDouble(drItems["Limitprice"]);

                            }
                            else
                            {
                                manualTradeReport.dbSellQty = Constants.GetDouble(drItems["Qty"]);
                                manualTradeReport.PreAvgSellPrice = Constants.GetDouble(drItems["Limitprice"]);
                            }
                            // The report is keyed by MessageID. UpdateInMarketWatch and the
                            // calculation loop look it up with the feed's Tick.Token, so the MessageID
                            // and that token must be the same number.
                            dm.Add(Utility.ToInt(drItems["MessageID"]), manualTradeReport);

                            MarketWatchItem marketWatchItems = new MarketWatchItem();
                            marketWatchItems.sBoardName = CCommon.GetExchangeSegment(CConstants.CM_ACTIVEXL_NAME);
                            marketWatchItems.sFormatedName = CConstants.CM_ACTIVEXL_NAME;
                            // llToken carries the MessageID and lToken the instrument token. Feed
                            // updates for this item are matched back to dm through the MessageID.
                            marketWatchItems.llToken = Utility.ToInt(drItems["MessageID"]);
                            marketWatchItems.lToken = Utility.ToInt(drItems["Token"]);
                            MarketWatchItem market = marketWatchItems;
                            du.Add(market);

                        }
                    }
                }
                // OnGetScripFeed is raised only when it has a subscriber and at least one new item was built.
                if (OnGetScripFeed != null)
                {
                    if (du.Count > 0)
                    {
                        OnGetScripFeed(this, du);
                    }
                }
               
                // The NAV greeks are reloaded on every refresh, even when no new trades were
                // found.
                LoadNAVGreeksWatch();

            }
            catch (InvalidCastException ex)
            {
                CLogger.LogError("btnRefreshPNL_Click EXCEPTION :", ex);
            }
            catch (Exception ex)
            {
                CLogger.LogError("btnRefreshPNL_Click EXCEPTION :", ex);
            }


        }
    }
}
