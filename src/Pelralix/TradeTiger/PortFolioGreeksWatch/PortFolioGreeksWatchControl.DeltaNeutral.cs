#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;
using System.Reflection;
using Pelralix.TradeTiger.AdvanceOptionChain;
#endregion
namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Rebuilds the exchange and symbol choices from the report items and applies both filters
        /// in that order. Earlier choices are always discarded.
        /// </summary>
        public void onFNOTurnoverReport(List<MarketWatchItem> lstItem)
        {
            try
            {
                // Set before any filtering so the handlers called below can tell they were reached
                // from the turnover report and not from the user.
                openfromreport = true;
                dc.Clear();
                dx.Clear();
                string[] symbol;
                foreach (MarketWatchItem mw in lstItem)
                {
                    // Only the text before the first space is kept, so "NIFTY 28MAR 22000 CE" and
                    // "NIFTY 28MAR 21000 PE" both add "NIFTY" once. A null ScripName throws here
                    // and aborts the whole method.
                    symbol = mw.ScripName.Split(new char[] { ' ' });
                    if (!dc.Contains(symbol[0]))         //Only Symbolname will be added to combobox
                    {
                        dc.Add(symbol[0]);               
                    }

                    if (!dx.Contains(mw.ExchangeShortName))
                    {
                        dx.Add(mw.ExchangeShortName);
                    }
                }

                
                et.ItemsSource = dx;
                // Throws when lstItem is empty because dx then has no element; the exception is
                // caught and logged below and neither filter is applied.
                et.SelectedItem = dx[0];
                

                // The exchange filter runs before the symbol list is bound, so it sees the
                // exchange selection set above and the previous symbol selection.
                this.onFiltercliked(this, null);
                

                eu.ItemsSource = dc;
                // The loop leaves the last distinct symbol selected; each assignment replaces the
                // previous one, so only dc[dc.Count - 1] is in effect when the scrip filter runs.
                for (int i = 0; i < dc.Count; i++)
                {
                    eu.SelectedItem = dc[i];
                }
                this.onScripFilterClicked(this, null);
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the single delta-neutral hedge row for the given position. A column missing from
        /// dthedge or a value of the wrong type is caught and logged, and the row is then not
        /// added.
        /// </summary>
        public void CreateDeltaNeutralPosition(greeks gr)
        {
            try
            {
                // Only one hedge row exists at a time; each call replaces the previous position's
                // row.
                dthedge.Rows.Clear();
                gridHedgePortfolio.ItemsSource = null;
                // A zero position yields no hedge row and leaves the grid unbound, because the
                // rows and ItemsSource were cleared above.
                if (Math.Abs(gr.posqty) > 0)
                {
                    DataRow dr = dthedge.NewRow();
                    dr["Buy.K/S"] = gr.buysell;
                    dr["TradingSymbol"] = gr.tradesymbol;
                    dr["IV"] = gr.volatility;
                    dr["GAMMA"] = gr.gamma;
                    dr["DELTALOTS"] = gr.deltalot;
                    dr["DELTA"] = gr.delta;
                    dr["INRDELTA"] = gr.inrdelta;
                    dr["DELTAPL"] = gr.deltapl;
                    dr["PosQty"] = gr.posqty;
                    dr["DTR"] = gr.DTR;
                    dr["PreClosePrice"] = gr.prevprice;
                    dr["LTP"] = gr.Ltp;
                    dr["Hdelta"] = gr.Hdelta;
                    dr["Hlot"] = gr.Hlt;
                    dr["Exchange"] = gr.Hexch;
                    dr["ScripCode"] = gr.Hsc;
                    dr["HPrice"] = gr.Hprice;
                    dr["HQty"] = gr.Hqty;
                    dr["HValue"] = gr.Hvalue;
                    dr["HDeltaPL"] = gr.Hdeltapl;
                    dr["StrikePrice"] = gr.strikeprice;
                    // The key joins symbol and DTR with an underscore, so a symbol "ABC" with DTR
                    // 5 gives "ABC_5"; two positions differing only in another field share a key.
                    dr["ScripKey"] = gr.tradesymbol + "_" + gr.DTR;
                    dr["Theta"] = gr.theta;
                    dr["Vega"] = gr.vega;
                    // Every new hedge row starts with status 0.
                    dr["HedgeStatus"] = 0;
                    dthedge.Rows.Add(dr);
                    // The table is rebound only after the row is added, so the grid never shows
                    // the cleared, empty table for a non-zero position.
                    gridHedgePortfolio.ItemsSource = dthedge;
                    // Each IV value is recorded once; a repeat value is not added again.
                    if (!subscribed.Contains(gr.volatility))
                        subscribed.Add(gr.volatility);
                }
            }
            catch (InvalidCastException ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, MethodInfo.GetCurrentMethod().Name + "Exception :" + ex.Message);
            }
        }
    }
}
