/*
 * Handles the selection, button and cell-edit events that rebuild the portfolio and hedge tables
 * and grids of this control. Choosing an underlying may clear the existing tables, then records
 * one scrip-master token per underlying in dd, links it to a cash code through kTokenAndFutToken,
 * rebuilds the strike list db and calls OnStrikesLoaded. The refresh button reloads net positions
 * into dt and kGreeksTokenvQty and passes the nonzero ones to FillGreeksPortfolio and
 * FillFutPortfolio. Editing the quantity cell builds a greeks value from the focused row, writes
 * the quantity back to dt and kTokenvGreeks, and passes it to FillhedgePortfolio. Every handler
 * here catches all exceptions and only logs them through ErrorLogger.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Index 0 of ga is treated as no choice and loads nothing. Any higher index passes the
        /// item's text, with an empty second argument, to the string overload of
        /// FillhedgePortfolio.
        /// </summary>
        private void cmbhedge_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.ga.SelectedIndex > 0)
                {
                    this.FillhedgePortfolio(this.ga.SelectedItem.ToString(), "");
                }
            }
            catch (Exception ex)
            {
                // On failure the selection stays as chosen and only the log records the error, so
                // the hedge grid may keep its earlier contents.
                ErrorLogger.Instance.Write(StringTable.Get(7428), ex);
            }
        }

        /// <summary>
        /// Both branches below end in the same loading sequence: fill dd, map tokens, rebuild db,
        /// then call OnStrikesLoaded. Only the refused-underlying case returns before that
        /// sequence.
        /// </summary>
        private void cmbunderlying_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.eu.SelectedItem != null)
                {
                    if (this.openfromreport)
                    {
                        this.undlying = this.eu.SelectedItem.ToString();
                        // In report mode the portfolio grid is filtered with criteria built around
                        // the selected item, and the hedge table, hedge choice and hedge grid are
                        // reset so no hedge rows from a previous underlying remain visible.
                        this.gridPortfolio.FilterCriteria = CriteriaOperator.Parse(StringTable.Get(7558) + this.eu.SelectedItem + StringTable.Get(7589));
                        this.dthedge.Rows.Clear();
                        this.dthedge.AcceptChanges();
                        // If this assignment raises cmbhedge_SelectionChanged, that handler does
                        // nothing at index 0.
                        this.ga.SelectedIndex = 0;
                        this.gridHedgePortfolio.ItemsSource = null;
                        this.FillGridWithAllScrip(this.eu.SelectedItem.ToString());
                    }
                    else
                    {
                        // For this expiry type, an underlying not listed in dn is refused with a
                        // message and undlying keeps its old value. Nothing further is loaded
                        // for the refused item.
                        if (this.et.SelectedItem.ToString() == StringTable.Get(1207) && PortFolioGreeksWatchControl.dn.Contains(this.eu.SelectedItem.ToString()) == false)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mr = CustomMessageBox.CustomMessageBox.Show(StringTable.Get(7594));
                            return;
                        }
                        else
                        {
                            // Tables are cleared only when items are already loaded and the
                            // underlying really changed. Reselecting the same underlying keeps the
                            // loaded portfolio and hedge rows.
                            if (this.PortfolioGreekWatchItems.Count > 0)
                            {
                                if (this.undlying != this.eu.SelectedItem.ToString())
                                {
                                    this.ResetPortfolio();
                                    this.dt.Rows.Clear();
                                    this.dt.AcceptChanges();
                                    this.gridPortfolio.ItemsSource = null;
                                    this.dthedge.Rows.Clear();
                                    this.dthedge.AcceptChanges();
                                    this.ga.SelectedIndex = 0;
                                    this.gridHedgePortfolio.ItemsSource = null;
                                }
                            }
                            // undlying must be updated only after the comparison above. Assigning
                            // it earlier would make the comparison always equal and the reset
                            // would never run.
                            this.undlying = this.eu.SelectedItem.ToString();
                        }
                    }
                    // Rows are ordered by expiry and dd keeps only the first token seen for a key,
                    // so a new key gets the earliest-expiry token and an existing entry is never
                    // overwritten. A token that is not numeric throws here, and the catch then
                    // skips everything below.
                    foreach (var item in (from f in PortFolioGreeksWatchControl.nfScripMaster.Values
                                          where f.Underlying == this.eu.SelectedValue.ToString()
                                          orderby f.Expiry
                                          select new
                                          {
                                              f.Underlying,
                                              f.Token
                                          }))
                    {
                        if (this.dd.ContainsKey(item.Underlying) == false)
                        {
                            this.dd.Add(item.Underlying, Convert.ToInt32(item.Token, CultureInfo.InvariantCulture));
                        }
                    }
                    // This call has to follow the dd loop because kTokenAndFutToken reads dd for
                    // this underlying.
                    this.kTokenAndFutToken(this.undlying);
                    // A fresh list is created each time, so strikes of a previously chosen
                    // underlying never mix with the new ones.
                    this.db = new List<int>();
                    if (this.et.SelectedItem.ToString() == StringTable.Get(1207))
                    {
                        // This self-join pairs each matching option row with every option row of
                        // the same underlying and expiry. A strike already in the list is skipped.
                        foreach (var item in (from u in PortFolioGreeksWatchControl.rnScripMaster.Values
                                              join u2 in PortFolioGreeksWatchControl.rnScripMaster.Values
                                              on new { u.Underlying, u.Expiry } equals new { u2.Underlying, u2.Expiry }
                                              where u.OptionType == StringTable.Get(1393)
                                              where u2.OptionType == StringTable.Get(1393)
                                              where u.Underlying == this.eu.SelectedItem.ToString()
                                              orderby u2.StrikePrice
                                              select new { Strike = u2.StrikePrice }))
                        {
                            // Strikes are stored as integer hundredths, for example 152.5 becomes
                            // 15250. The Contains check keeps one entry per strike even though the
                            // join yields a row for every pairing.
                            int strike = Convert.ToInt32(item.Strike * 100f);
                            if (this.db.Contains(strike) == false)
                            {
                                this.db.Add(strike);
                            }
                        }
                    }
                    else
                    {
                        // This branch removes no duplicates, so a strike that appears in several
                        // rows is added once per row.
                        foreach (var item in (from u in PortFolioGreeksWatchControl.nfScripMaster.Values
                                              where
                                              u.Underlying == this.eu.SelectedItem.ToString()
                                              && u.OptionType == StringTable.Get(1393)
                                              orderby u.StrikePrice
                                              select new { Strike = u.StrikePrice }))
                        {
                            this.db.Add(Convert.ToInt32(item.Strike * 100f));
                        }
                    }
                    // OnStrikesLoaded is called with null arguments only after db is complete.
                    this.OnStrikesLoaded(null, null);
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere above stops the rest of the sequence. If it happens before
                // db is reassigned, the strike list from the previous selection is left in place.
                ErrorLogger.Instance.Write(StringTable.Get(7683), ex);
            }
        }

        /// <summary>
        /// Adds a KFuttokenVCashtoken entry that maps the dd token of e to a KCashSNameVSCode
        /// value, but only when no entry exists for that token yet. If e is found in both dd and
        /// KCashSNameVSCode, e itself is the lookup name. Otherwise the name from GetSpotName
        /// applied to undlying is used, if it is not empty. Existing entries are never overwritten.
        /// </summary>
        private void kTokenAndFutToken(string e)
        {
            try
            {
                string str = GetSpotName(this.undlying.ToUpper());

                // Both lookups use upper case, so the keys of dd and KCashSNameVSCode must be
                // stored in upper case for this branch to match.
                if (this.dd.ContainsKey(e.ToUpper()) && PortFolioGreeksWatchControl.KCashSNameVSCode.ContainsKey(e.ToUpper()))
                {
                    str = e.ToUpper();
                    if (PortFolioGreeksWatchControl.KFuttokenVCashtoken.ContainsKey(Convert.ToInt32(this.dd[str])) == false)
                    {
                        PortFolioGreeksWatchControl.KFuttokenVCashtoken[Convert.ToInt32(this.dd[str])] = PortFolioGreeksWatchControl.KCashSNameVSCode[str];
                    }
                }
                else if (string.IsNullOrEmpty(str) == false)
                {
                    if (PortFolioGreeksWatchControl.KCashSNameVSCode.ContainsKey(str))
                    {
                        // The fallback still indexes dd by e. If e is missing from dd, the
                        // exception is caught and logged and no mapping is added.
                        if (PortFolioGreeksWatchControl.KFuttokenVCashtoken.ContainsKey(Convert.ToInt32(this.dd[e.ToUpper()])) == false)
                        {
                            PortFolioGreeksWatchControl.KFuttokenVCashtoken[Convert.ToInt32(this.dd[e.ToUpper()])] = PortFolioGreeksWatchControl.KCashSNameVSCode[str];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Instance.Write(StringTable.Get(7823), ex);
            }
        }

        /// <summary>
        /// The picker is raised only when dt has a row that matches the select built from the
        /// selected item. With no match, or with no selection, the click does nothing and shows no
        /// message.
        /// </summary>
        private void btnaddscrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.eu.SelectedItem != null)
                {
                    if (this.dt.Select(StringTable.Get(6679) + this.eu.SelectedItem + StringTable.Get(7946)).Count() > 0)
                    {
                        // The static gr tells the scrip picker raised through LoadAddScrip which grid
                        // receives the added scrip, so it is set before LoadAddScrip is invoked.
                        PortFolioGreeksWatchControl.gr = this.gridHedgePortfolio;
                        Constants.LastFocusedPortfGreeksWatch = this.ToolWindowKey;
                        if (this.LoadAddScrip != null)
                        {
                            // The event receives this control. The null check avoids raising it
                            // when nothing is subscribed.
                            this.LoadAddScrip(this);
                        }
                        // The reload follows the event, so a scrip added before the handlers
                        // return is included.
                        this.FillGridWithAllScrip(this.eu.SelectedItem.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Instance.Write(StringTable.Get(7949), ex);
            }
        }

        /// <summary>
        /// Unlike the hedge add button, this one needs no matching dt row. With no underlying
        /// selected it shows an information message instead.
        /// </summary>
        private void btngrid1addscrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.eu.SelectedItem != null)
                {
                    // gridPortfolio is made the target grid before the event is raised.
                    PortFolioGreeksWatchControl.gr = this.gridPortfolio;
                    Constants.LastFocusedPortfGreeksWatch = this.ToolWindowKey;
                    if (this.LoadAddScrip != null)
                    {
                        this.LoadAddScrip(this);
                    }
                    if (this.eu.SelectedItem != null)
                    {
                        this.FillGridWithAllScrip(this.eu.SelectedItem.ToString());
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mr = CustomMessageBox.CustomMessageBox.Show(StringTable.Get(8062), Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Instance.Write(StringTable.Get(8123), ex);
            }
        }

        /// <summary>
        /// Reloads net positions and rebuilds the greeks and future portfolios from the rows whose
        /// quantity is not zero. dt is cleared even if neither scrip master is loaded, in which
        /// case no grid is refilled.
        /// </summary>
        private void btnrefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                gr = this.gridPortfolio;
                // The position table is emptied before reloading. kGreeksTokenvQty is only updated or
                // extended, so tokens that have closed keep their last quantity there.
                DataTable dtrefresh = CommonFunction.Instance.NetPostion(7);
                this.dt.Clear();
                List<MarketWatchItem> bindinglist = new List<MarketWatchItem>();
                foreach (DataRow item in dtrefresh.Rows)
                {
                    // The quantity is compared as a double, so only rows whose value is exactly
                    // zero are skipped.
                    if (Convert.ToDouble(item[StringTable.Get(8246)], CultureInfo.InvariantCulture) != 0)
                    {
                        if (this.kGreeksTokenvQty.ContainsKey(Convert.ToInt32(item[StringTable.Get(8259)])))
                        {
                            // An existing token's quantity is overwritten and a new token is
                            // added, so the dictionary keeps one entry per token.
                            this.kGreeksTokenvQty[Convert.ToInt32(item[StringTable.Get(8259)])] = Convert.ToInt32(item[StringTable.Get(8246)]);
                        }
                        else
                        {
                            this.kGreeksTokenvQty.Add(Convert.ToInt32(item[StringTable.Get(8259)]), Convert.ToInt32(item[StringTable.Get(8246)]));
                        }
                        MarketWatchItem marketWatchItem = new MarketWatchItem();
                        marketWatchItem.SymbolInfo = item[StringTable.Get(6165)].ToString();
                        marketWatchItem.Symbol = GetScripName.GetName(item[StringTable.Get(6165)].ToString());
                        marketWatchItem.Series = item[StringTable.Get(8270)].ToString();
                        MarketWatchItem bin = marketWatchItem;
                        // Token is stored as text on MarketWatchItem after it is parsed as an
                        // integer.
                        bin.Token = Convert.ToInt32(item[StringTable.Get(8259)]).ToString();
                        bindinglist.Add(bin);
                    }
                }
                if (PortFolioGreeksWatchControl.nfScripMaster.Count > 0 || PortFolioGreeksWatchControl.rnScripMaster.Count > 0)
                {
                    if (bindinglist.Count > 0)
                    {
                        // FillGreeksPortfolio runs only when at least one open position exists,
                        // while FillFutPortfolio below also runs with an empty list.
                        this.FillGreeksPortfolio(bindinglist);
                    }
                    this.FillFutPortfolio(bindinglist);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Instance.Write(StringTable.Get(8287), ex);
            }
        }

        /// <summary>
        /// Reacts only to edits in the quantity column. It stores the new quantity per token,
        /// copies the focused row into a greeks value, writes the quantity back to dt and then
        /// updates the hedge portfolio.
        /// </summary>
        private void grdView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column == this.gridPortfolio.Columns[StringTable.Get(1385)])
                {
                    // Values are read from the focused row, not from a row handle in e, so the
                    // edited row is expected to be the focused one.
                    int timeduration = Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(1385)).ToString());

                    if (timeduration == 0)
                    {
                        // A quantity of zero is replaced by the token's lot size. For example,
                        // entering 0 on a token with lot size 50 stores 50. A token missing from
                        // ktokenvLotSize throws, and nothing below runs.
                        timeduration = PortFolioGreeksWatchControl.ktokenvLotSize[Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6203)).ToString())];
                    }
                    this.kGreeksTokenvQty[Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6203)).ToString(), CultureInfo.InvariantCulture)] = timeduration;

                    PortfolioScripAdder scripAdder = new PortfolioScripAdder();
                    // values starts from default(greeks), so any field not assigned below keeps
                    // its default value.
                    PortFolioGreeksWatchControl.greeks values = default(PortFolioGreeksWatchControl.greeks);
                    values.futtoken = Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6258)).ToString(), CultureInfo.InvariantCulture);
                    values.SortByField = this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6182)).ToString();
                    values.CashToken = Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6401)).ToString(), CultureInfo.InvariantCulture);
                    values.GreekSymbol = this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6165)).ToString();
                    values.token = Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6203)).ToString(), CultureInfo.InvariantCulture);
                    values.ActiveNetQty = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6292)).ToString(), CultureInfo.InvariantCulture);
                    values.SaveNetQty = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6214)).ToString(), CultureInfo.InvariantCulture);
                    values.IV = this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6237)).ToString();
                    values.rho = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6275)).ToString(), CultureInfo.InvariantCulture);
                    values.AVGPrc = this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6388)).ToString();
                    values.NetQty = timeduration;
                    // ModifiyPrice and TempNetQty are filled from the same column as ActiveNetQty.
                    values.ModifiyPrice = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6292)).ToString(), CultureInfo.InvariantCulture);
                    values.TempNetQty = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6292)).ToString(), CultureInfo.InvariantCulture);
                    values.MaxProfit = 0;
                    values.MaxRisk = 0;
                    values.brokerage = 0;
                    values.CalBrokrage = 0;
                    values.BrokragePer = 0;
                    values.BrokrageRs = 0;
                    values.BrokrageMin = 0;
                    // The user IV and interest rate are copied from the shared customGreeksSetting
                    // at the time of the edit.
                    values.UserDefinedIV = Pelralix.TradeTiger.AdvanceOptionChain.CCOmmon.customGreeksSetting.VolInPer;
                    values.UserDefinedInterestRate = Pelralix.TradeTiger.AdvanceOptionChain.CCOmmon.customGreeksSetting.InterestRate;
                    values.BlockQty = Convert.ToDouble(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6528)).ToString(), CultureInfo.InvariantCulture);
                    lock (this.dt)
                    {
                        if (this.dt != null)
                        {
                            if (this.dt.Rows.Count > 0)
                            {
                                // Select(...)[0] expects a matching row. If there is none, the
                                // exception is logged after kGreeksTokenvQty has already been
                                // changed, and neither kTokenvGreeks nor the hedge portfolio is
                                // updated.
                                this.dt.Select(StringTable.Get(1368) + values.token)[0][StringTable.Get(1385)] = values.NetQty;
                                this.dt.AcceptChanges();
                            }
                        }
                    }
                    // Tokens found in KFutTokenVExpiry update their dt row and kTokenvGreeks in
                    // place. Any other token goes through PortfolioScripAdder.
                    if (PortFolioGreeksWatchControl.KFutTokenVExpiry.ContainsKey(Convert.ToInt32(this.gridPortfolio.GetCellValue(this.grdView1.FocusedRowHandle, StringTable.Get(6203)).ToString(), CultureInfo.InvariantCulture)))
                    {
                        if (values.InstrumentName == StringTable.Get(1933) || values.InstrumentName == StringTable.Get(1529))
                        {
                            if (this.PortfolioToken.Contains(values.token))
                            {
                                DataRow[] r = new DataRow[1];
                                lock (this.dt)
                                {
                                    r = this.dt.Select(StringTable.Get(8398) + values.token.ToString(CultureInfo.InvariantCulture) + StringTable.Get(6704));
                                    if (r.Length > 0)
                                    {
                                        if (values.NetQty == 0)
                                        {
                                            // This repeats the lot-size fallback for a zero
                                            // quantity before the row is rewritten.
                                            values.NetQty = PortFolioGreeksWatchControl.ktokenvLotSize[values.token];
                                        }
                                        // Replacing ItemArray rewrites the whole row, so the order
                                        // and count of these values must match the columns of dt.
                                        r[0].ItemArray = new object[] { values.SortByField, values.GreekSymbol, values.token, -1, StringTable.Get(1529), values.token, values.Symbol, values.Symbol, values.NetQty, values.expiry, values.MaxRisk, 0, values.NetQty, 0, 0, 0, 0, 0, 0, 0, 0, values.GreekSymbol + StringTable.Get(3792) + values.expiry, GredDataClases.UserBrokerCheck(this.LastFocused, values.token) ? GredDataClases.UserBrokerageAmount(this.LastFocused, values.token) : values.Symbol, values.GetBreakEvenVal() };
                                    }
                                }
                            }
                            // kTokenvGreeks is keyed by a fixed prefix plus the token. It is
                            // updated or added, so it holds one entry per token.
                            if (this.kTokenvGreeks.ContainsKey(StringTable.Get(1392) + values.token))
                            {
                                this.kTokenvGreeks[StringTable.Get(1392) + values.token] = values;
                            }
                            else
                            {
                                this.kTokenvGreeks.Add(StringTable.Get(1392) + values.token, values);
                            }
                            this.FillhedgePortfolio(values);
                        }
                    }
                    else
                    {
                        // AddScrip receives this control and the assembled values. The hedge
                        // portfolio is then recalculated with the same values.
                        scripAdder.AddScrip(this, values);
                        this.FillhedgePortfolio(values);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the edit is logged. Changes already made to kGreeksTokenvQty or
                // dt before the failure are kept.
                ErrorLogger.Instance.Write(StringTable.Get(8417), ex);
            }
        }
    }
}
