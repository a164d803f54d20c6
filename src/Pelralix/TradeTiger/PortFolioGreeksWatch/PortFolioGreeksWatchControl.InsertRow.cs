/*
 * Adds a scrip as a row to one of two DataTable-backed grids, keeps the PortfolioGreekWatchItems
 * Tick list in step with the grid focus, and totals Greek columns into four text outputs.
 * InsertRowInGrid picks dt with gridPortfolio or dthedge with gridHedgePortfolio by comparing gr
 * to each grid. It adds a zero-filled row when the table has no row for the scrip, or refreshes
 * the lot size of the existing row when dy is set. Lot sizes come from ModuleLotSize first and
 * then ktokenvLotSize. RuntimeNetGreeks reads those same tables back, and both methods log
 * exceptions through LogManager instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// THIS FUNCTION IS USED TO INSERT NEW SCRIP INTO PORTFOLIO/HEDGEPORTFOLIO GRID
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="exchangeName"></param>
        /// <param name="scripName"></param>
        /// <param name="isSelected"></param>
        /// <returns></returns>
        public bool InsertRowInGrid(string scripCode, string exchangeName, string scripName, bool isSelected,string Modules)
        {
            // Any exception in the method is logged and turned into a false return. That includes
            // a FormatException from Convert.ToInt32 on a non-numeric scripCode and a
            // KeyNotFoundException from a missing dictionary key.
            try
            {
                DataRow datarow = null;
                List<Tick> Pwatchitemlist = PortfolioGreekWatchItems.Where(i => i.ScripCode == scripCode && i.ExchangeName == exchangeName).ToList();
                // The new Tick is built whether the row is new or already exists, and this Tick is
                // the one stored in PortfolioGreekWatchItems below.
                Tick pwatchItem = new Tick(ApplicationHelpers.GetExchangeType(exchangeName));
                pwatchItem.ScripCode = scripCode;
                // cu is set to scripCode here, so the nfScripMaster lookup by cu at the name step
                // uses the same key that ContainsKey checked.
                cu = scripCode;
                pwatchItem.ScripName = scripName;
                pwatchItem.ExchangeName = exchangeName;
                pwatchItem.ScripType = ApplicationHelpers.GetScripType(exchangeName);
                // gr is compared by reference with each grid. If it matches neither, no table
                // changes, but the Tick list is still updated below.
                if (gr == this.gridPortfolio)
                {
                    // The filter expression is Constants.DtExchange with the scrip code appended.
                    // Zero matches means the scrip is not yet in dt, so a new row is built;
                    // otherwise the existing-row branch runs.
                    if (Enumerable.Count(dt.Select(Constants.DtExchange + pwatchItem.ScripCode)) == 0)
                    {
                        datarow = dt.NewRow();
                        datarow[Constants.ExName] = pwatchItem.ExchangeName;
                        // The name comes from nfScripMaster first and rnScripMaster second. If
                        // neither holds the code, the Scripname column keeps its default value.
                        if (nfScripMaster.ContainsKey(scripCode))
                        {
                            datarow[Constants.Scripname] = nfScripMaster[cu].Name;
                        }
                        else if (rnScripMaster.ContainsKey(scripCode))
                        {
                            datarow[Constants.Scripname] = rnScripMaster[scripCode].Name;
                        }
                        // Parsing uses the invariant culture, so "22" becomes 22. A non-numeric
                        // code throws here, before the row is added, and the method returns false.
                        datarow[Constants.DtLtp] = Convert.ToInt32(scripCode, CultureInfo.InvariantCulture);
                        // The remaining numeric columns start at zero. A new row therefore adds
                        // nothing to the RuntimeNetGreeks sums until those columns are filled in.
                        datarow[Constants.DtChange] = 0;
                        datarow[Constants.DtFuture] = "";
                        datarow[Constants.DtFutureLtp] = 0;
                        datarow[Constants.DtFutureLtpchange] = 0;
                        datarow[Constants.DtNetFutureQty] = 0;
                        datarow[Constants.DtNetFutureValue] = 0;
                        datarow[Constants.DtDelta] = 0;
                        datarow[Constants.DtGamma] = 0;
                        datarow[Constants.DtVega] = 0;
                        datarow[Constants.DtTheta] = 0;
                        datarow[Constants.DtConversion] = 0;
                        datarow[Constants.DtBreakEvenPrice] = 0;
                        datarow[Constants.DtOptionsQty] = 0;
                        datarow[Constants.DtNetPremimValue] = 0;
                        datarow[Constants.DtNetGreeksQty] = 0;
                        datarow[Constants.DtNetGreeksValue] = 0;
                        datarow[Constants.DtTotalValue] = 0;

                        // Lot size precedence is ModuleLotSize, then ktokenvLotSize. If neither
                        // holds the parsed code, LotSize is left unset.
                        if (ModuleLotSize.ContainsKey(Convert.ToInt32(scripCode, CultureInfo.InvariantCulture))) 
                        {
                            datarow[Constants.LotSize] = ModuleLotSize[Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)];
                        }
                        else if (ktokenvLotSize.ContainsKey(Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)))
                        {
                            if (Modules == Constants.AlphaTradeModules)
                            {
                                datarow[Constants.LotSize] = ktokenvLotSize[Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)];
                            }
                            else
                            { 
                                datarow[Constants.LotSize] = ktokenvLotSize[Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)];
                            }

                            // The ktokenvLotSize value is copied into ModuleLotSize, so a later dy
                            // refresh for this code takes the ModuleLotSize branch.
                            if (!ModuleLotSize.ContainsKey(Convert.ToInt32(scripCode)))
                            { 
                                ModuleLotSize[Convert.ToInt32(scripCode)] = ktokenvLotSize[Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)];
                            }
                        }

                        datarow[Constants.DtScripDescription] = scripName;
                        // The hedge ratio is read from rnBetaDownside when the parsed code is
                        // present there, and is 0d otherwise.
                        datarow[Constants.DtHedgeRatio] = rnBetaDownside.ContainsKey(Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)) ? rnBetaDownside[Convert.ToInt32(scripCode, CultureInfo.InvariantCulture)] : 0d;
                        datarow[Constants.DtMultipleContract] = 0;
                        // New portfolio rows start selected (true), while new hedge rows start
                        // with DtIsCheckedhedge set to 0.
                        datarow[Constants.DtIsSelected] = true;
                        dt.Rows.Add(datarow);
                        // AcceptChanges sets the added row's RowState to Unchanged, so the table
                        // reports no pending changes afterwards.
                        dt.AcceptChanges();
                        gridPortfolio.ItemsSource = dt;
                    }
                    else
                    {
                        // For an existing row, the lot size is refreshed only when dy is true;
                        // otherwise the table is left as it was.
                        if (dy)
                        {
                            // The count check above guarantees at least one match, so rowArry[0]
                            // exists. Only that first matching row is updated.
                            DataRow[] rowArry = dt.Select(Constants.DtExchange + pwatchItem.ScripCode);
                            if (ModuleLotSize.ContainsKey(Convert.ToInt32(scripCode)))
                            {
                                rowArry[0][Constants.LotSize] = ModuleLotSize[Convert.ToInt32(scripCode)];
                            }
                            else if (ktokenvLotSize.ContainsKey(Convert.ToInt32(scripCode)))
                            {
                                rowArry[0][Constants.LotSize] = ktokenvLotSize[Convert.ToInt32(scripCode)];
                            }

                            dt.AcceptChanges();
                        }
                    
                    }
                }
                else if (gr == gridHedgePortfolio)
                {

                    // This mirrors the portfolio path on dthedge, using the DtExchangehedge filter
                    // prefix and the hedge column constants.
                    if (Enumerable.Count(dthedge.Select(Constants.DtExchangehedge + pwatchItem.ScripCode)) == 0)
                    {
                        datarow = dthedge.NewRow();
                        datarow[Constants.ExNameHedge] = pwatchItem.ExchangeName;
                        if (nfScripMaster.ContainsKey(scripCode))
                        {
                            datarow[Constants.DtScripNameHedge] = nfScripMaster[cu].Name;
                        }
                        else if (rnScripMaster.ContainsKey(scripCode))
                        {
                            datarow[Constants.DtScripNameHedge] = rnScripMaster[scripCode].Name;
                        }
                        datarow[Constants.Dtltphedge] = Convert.ToInt32(scripCode);
                        datarow[Constants.DtChangehedge] = 0;
                        datarow[Constants.DtFuturehedge] = "";
                        datarow[Constants.DtLtpfuturehedge] = 0;
                        datarow[Constants.DtLtpChangefuturehedge] = 0;
                        datarow[Constants.DtNetFutureQtyhedge] = 0;
                        datarow[Constants.DtNetValuelhedge] = 0;
                        datarow[Constants.DtNetDeltahedge] = 0;
                        datarow[Constants.DtNetGammahedge] = 0;
                        datarow[Constants.DtNetVegahedge] = 0;
                        datarow[Constants.DtNetThetahedge] = 0;
                        datarow[Constants.DtNetConversionhedge] = 0;
                        datarow[Constants.DtBreakEvenPricehedge] = 0;
                        datarow[Constants.DtOptionQtyhedge] = 0;
                        datarow[Constants.DtNetPremiumValuehedge] = 0;
                        datarow[Constants.DtNetQtyhedge] = 0;
                        datarow[Constants.DtNetGreeksValuehedge] = 0;
                        datarow[Constants.DtTotalValuehedge] = 0;
                        // This path reads ktokenvLotSize directly, without consulting
                        // ModuleLotSize or checking ContainsKey. A missing code throws before
                        // Rows.Add, so no hedge row is added and the method returns false.
                        datarow[Constants.DtLotsize] = ktokenvLotSize[Convert.ToInt32(scripCode)];
                        datarow[Constants.DtScripDescriptionHedge] = scripName;
                        datarow[Constants.DtHedgeRatioHedge] = 0;
                        datarow[Constants.DtMultipleContracthedge] = 0;
                        datarow[Constants.DtIsCheckedhedge] = 0;
                        dthedge.Rows.Add(datarow);

                        dthedge.AcceptChanges();

                        gridHedgePortfolio.ItemsSource = dthedge;
                        // Average price is recalculated only when ga has items and a selection,
                        // because SelectedItem is read from it.
                        if (ga.Items.Count > 0 && ga.SelectedItem != null)
                        {
                            CalculateAvgPrice(this, ga.SelectedItem.ToString(), Constants.DtIsSelectedhedge);
                        }
                    }
                    else
                    {
                        if (dy)
                        {
                            // Again only the first matching hedge row gets the refreshed lot size,
                            // with ModuleLotSize taking precedence over ktokenvLotSize.
                            DataRow[] rowArry = dthedge.Select(Constants.DtExchangehedge + pwatchItem.ScripCode);
                            if (ModuleLotSize.ContainsKey(Convert.ToInt32(scripCode)))
                            {
                                rowArry[0][Constants.DtLotsize] = ModuleLotSize[Convert.ToInt32(scripCode)];

                            }
                            else if (ktokenvLotSize.ContainsKey(Convert.ToInt32(scripCode)))
                            {
                                rowArry[0][Constants.DtLotsize] = ktokenvLotSize[Convert.ToInt32(scripCode)];

                            }
                            dthedge.AcceptChanges();
                        }
                    }
                }

                // On the dispatcher thread, the list is changed synchronously and the focus logic
                // runs. From any other thread, only an Add is queued through BeginInvoke, so the
                // method returns true before the item is in the list and no focus handling
                // happens.
                if (Thread.CurrentThread == Dispatcher.Thread)
                {
                    lock (Pwatchitemlist)
                    {
                        // The Tick is appended when either view's FocusedRowHandle is negative or
                        // equals 2147483612. Otherwise it overwrites the entry at the focused
                        // handle of the view that matches gr.
                        if (grdView1.FocusedRowHandle < 0 || grdView1.FocusedRowHandle == 2147483612 || grdView2.FocusedRowHandle < 0 || grdView2.FocusedRowHandle == 2147483612)
                        {
                            PortfolioGreekWatchItems.Add(pwatchItem);
                            if (gr == gridPortfolio)
                            {
                                // After the append, focus moves to the last visible row; for
                                // example, a VisibleRowCount of 5 gives handle 4.
                                grdView1.FocusedRowHandle = gr.VisibleRowCount - 1;
                            }
                            else
                            {
                                grdView2.FocusedRowHandle = gr.VisibleRowCount - 1;
                            }
                        }
                        else if (gr == gridPortfolio)
                        {
                            // The focused row handle is used directly as the list index, so handle
                            // 2 replaces the third Tick. A handle at or beyond Count throws
                            // ArgumentOutOfRangeException, which ends in a false return.
                            PortfolioGreekWatchItems[grdView1.FocusedRowHandle] = pwatchItem;
                        }
                        else
                        {
                            PortfolioGreekWatchItems[grdView2.FocusedRowHandle] = pwatchItem;
                        }
                    }
                }
                else
                {
                    // ThreadStart only wraps the lambda as a delegate for BeginInvoke; no new
                    // thread is started.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => PortfolioGreekWatchItems.Add(pwatchItem)));
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.Error(Constants.InsertRowInGridError, ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// THIS FUNCTION IS USED TO CALCULATE TOTAL GREEKS IN TEXTBOX
        /// </summary>
        /// <param name="scrip"></param>
        public void RuntimeNetGreeks(string scrip)
        {
            try
            {
                // The five sums are reset on every call so totals never carry over. For a null or
                // empty scrip they stay zero, and zeros are written out.
                cw = 0;
                cx = 0;
                cy = 0;
                cz = 0;
                da = 0;
                if (!String.IsNullOrEmpty(scrip))
                {
                    // The filter compares ExchangeName with eu's selected item as a string. A null
                    // selection concatenates as empty, which gives the filter "ExchangeName =''".
                    DataRow[] rowArry = dt.Select("ExchangeName ='" + (eu.SelectedItem == null ? null : eu.SelectedItem.ToString()) + "'");
                    if (rowArry.Count() > 0)
                    {
                        foreach (DataRow _drPortfolio in rowArry)
                        {
                            // Each cell goes through Convert.ToString and is then parsed as a
                            // double in the invariant culture. A cell that does not parse throws,
                            // the catch logs it, and the text outputs keep their previous values.
                            cw = cw + Convert.ToDouble(Convert.ToString(_drPortfolio[Constants.DtDelta]), CultureInfo.InvariantCulture);
                            cx = cx + Convert.ToDouble(Convert.ToString(_drPortfolio[Constants.DtGamma]), CultureInfo.InvariantCulture);
                            cz = cz + Convert.ToDouble(Convert.ToString(_drPortfolio[Constants.DtVega]), CultureInfo.InvariantCulture);
                            cy = cy + Convert.ToDouble(Convert.ToString(_drPortfolio[Constants.DtTheta]), CultureInfo.InvariantCulture);
                            da = da + Convert.ToDouble(Convert.ToString(_drPortfolio[Constants.DtConversion]), CultureInfo.InvariantCulture);
                        }
                        // Hedge rows are added only when at least one portfolio row matched, and
                        // every hedge row counts regardless of exchange. For example, portfolio
                        // deltas 1.5 and 2.0 plus a hedge delta of -0.5 give cw = 3.0.
                        if (dthedge.Rows.Count > 0)
                        {
                            foreach (DataRow _drHedge in dthedge.Rows)
                            {
                                cw = cw + Convert.ToDouble(Convert.ToString(_drHedge[Constants.DtNetDeltahedge]), CultureInfo.InvariantCulture);
                                cx = cx + Convert.ToDouble(Convert.ToString(_drHedge[Constants.DtNetGammahedge]), CultureInfo.InvariantCulture);
                                cz = cz + Convert.ToDouble(Convert.ToString(_drHedge[Constants.DtNetVegahedge]), CultureInfo.InvariantCulture);
                                cy = cy + Convert.ToDouble(Convert.ToString(_drHedge[Constants.DtNetThetahedge]), CultureInfo.InvariantCulture);
                                da = da + Convert.ToDouble(Convert.ToString(_drHedge[Constants.DtNetConversionhedge]), CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
                // Each sum is formatted with Constants.d3 in the invariant culture: cw from the
                // Delta columns, cx from Gamma, cz from Vega and cy from Theta.
                string Format = Constants.d3;
                gi.Text = cw.ToString(Format, CultureInfo.InvariantCulture);
                gj.Text = cx.ToString(Format, CultureInfo.InvariantCulture);
                gl.Text = cz.ToString(Format, CultureInfo.InvariantCulture);
                gk.Text = cy.ToString(Format, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                LogManager.Instance.Error(Constants.RuntimeNetGreeksError, ex);
            }
        }
    }
}
