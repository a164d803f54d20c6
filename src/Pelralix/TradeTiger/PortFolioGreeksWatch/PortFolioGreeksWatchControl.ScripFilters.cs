/*
 * Supplies the predicates and helpers the portfolio greeks watch uses to pick strategy legs,
 * option scrips and ticks, and to place a tick into its item list. The scrip checks accept only
 * instruments of type OPTFUT with option type AE whose name equals the item selected in eu.
 * TickFilter matches ticks on symbol and instrument name, and TickInserter reaches the control
 * through the filter's owner field, so that field must be set before Insert runs.
 */
namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    using Global;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderReport;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using DevExpress.Xpf.Grid;
    using Timer = System.Timers.Timer;
    using Pelralix.TradeTiger.Tools;
    using System.IO.Pipes;
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// True only when dc contains the leg's key and the element found at that key's index
        /// equals the key; when the key is absent, the name is compared with string.Empty instead.
        /// </summary>
        private bool IsStrategyLeg(KeyValuePair<string, double> leg)
        {
            string name = leg.Key;
            string symbol;
            if (dc.Contains(leg.Key))
            {
                symbol = dc[dc.IndexOf(leg.Key)];
            }
            else
            {
                symbol = string.Empty;
            }
            return name == symbol;
        }

      
        private bool IsSelectedCurrencyScrip(CurrencyScripMaster scrip)
        {
            // Name and option type are upper-cased on both sides here, so the match ignores case,
            // while the derivative check below compares them exactly.
            if (scrip.InstrumentType == "OPTFUT")
            {
                if (((DerScripMaster)scrip).Name.ToUpper() == this.eu.SelectedItem.ToString().ToUpper())
                {
                    return scrip.OptionType.ToUpper() == "AE";
                }
            }
            return false;
        }

        private bool IsSelectedDerivativeScrip(DerScripMaster scrip)
        {
            // Only the instrument type is upper-cased; a name differing from the selected item
            // only in case is rejected.
            if (scrip.InstrumentType.ToUpper() == "OPTFUT")
            {

                if (scrip.Name == this.eu.SelectedItem.ToString())
                {

                    return scrip.OptionType == "AE";
                }
            }
            return false;
        }
      
        private sealed class TickFilter
        {
            public string symbol;
            public string instrument;
            public PortFolioGreeksWatchControl owner;

            public TickFilter()
            {
            }
            internal bool Matches(Tick tick)
            {
                // Both symbol and instrument name must match exactly; equal symbols on different
                // instruments do not match.
                if (tick.Symbol == this.symbol)
                {
                    return tick.InstrumentName == this.instrument;
                }
                return false;
            }
        }
        private sealed class TickInserter
        {
            public Tick tick;
            public PortFolioGreeksWatchControl.TickFilter filter;

            public TickInserter()
            {
            }
            internal void Insert()
            {
                // The view is grdView1 when gr is gridPortfolio, otherwise grdView2. A negative
                // focused handle means no row is focused, so the tick is appended and focus moves
                // to the last visible row of gr.
                if ((PortFolioGreeksWatchControl.gr == this.filter.owner.gridPortfolio ? this.filter.owner.grdView1 : this.filter.owner.grdView2).FocusedRowHandle < 0)
                {
                    this.filter.owner.PortfolioGreekWatchItems.Add(this.tick);
                    if (PortFolioGreeksWatchControl.gr == this.filter.owner.gridPortfolio)
                    {
                        this.filter.owner.grdView1.FocusedRowHandle = PortFolioGreeksWatchControl.gr.VisibleRowCount - 1;
                        return;
                    }
                    this.filter.owner.grdView2.FocusedRowHandle = PortFolioGreeksWatchControl.gr.VisibleRowCount - 1;
                    return;
                }
                if (PortFolioGreeksWatchControl.gr == this.filter.owner.gridPortfolio)
                {
                    // Inserting at the focused index pushes the focused row down one place, so
                    // focus is advanced to follow it; with focus at 3 the tick takes index 3 and
                    // focus becomes 4.
                    this.filter.owner.PortfolioGreekWatchItems.Insert(this.filter.owner.grdView1.FocusedRowHandle, this.tick);
                    this.filter.owner.grdView1.FocusedRowHandle += 1;
                    return;
                }
                this.filter.owner.PortfolioGreekWatchItems.Insert(this.filter.owner.grdView2.FocusedRowHandle, this.tick);
                this.filter.owner.grdView2.FocusedRowHandle += 1;
            }
        }
    }
}
