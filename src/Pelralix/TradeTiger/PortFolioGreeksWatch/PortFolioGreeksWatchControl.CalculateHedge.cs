/*
 * Sizes hedge positions for the symbol chosen in cmbSymbol so that one chosen greek of that
 * symbol's rows in dt is offset by the rows of dthedge. The greek totals are summed from dt first.
 * The selected branch then runs a first pass that splits the total equally over the qualifying
 * hedge rows and sets each row's quantity in whole lots, rounding at more than half a lot. Except
 * for rho, a second pass adds the new hedge exposures back in and trims the leftover one row at a
 * time. With no hedge rows at all, the delta branch instead builds a new "XX" entry and hands it
 * to addHedgeScript. Each rewritten row's quantity goes to ctrl.greekValueRaiser, and
 * calculateGreek runs after the switch.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using DevExpress.Utils;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// greek picks the branch and is matched case-insensitively; a null greek makes the whole
        /// call a no-op, and an unknown name only reaches the closing calculateGreek call.
        /// addScript matters only when the selected symbol has no hedge rows: if it equals "Hedge",
        /// the gamma, vega, theta and rho branches show an error message box instead of sizing
        /// anything. Nothing is returned; the results are the rewritten dthedge rows and the
        /// quantities passed to ctrl.greekValueRaiser.
        /// </summary>
        public void calculateHedge(String greek, String addScript = "")
        {
            #region greeksCalculate
            try
            {
                // Shared by every row and branch below; each branch assigns it for a row before
                // reading it, so a value left over from an earlier row is never used for the next
                // one.
                int qty = 0;
                // These start as the symbol's summed greeks from dt; the delta, gamma, vega and
                // theta branches later reuse their variable as the running leftover that the
                // second pass shrinks row by row.
                double tdelta = 0, tgamma = 0, ttheta = 0, tvega = 0, trho = 0;
                // Counts only hedge rows of the selected symbol; the gamma, vega, theta and rho
                // branches need it to be above zero before they touch dthedge.
                int cntScript = 0;
                // When greek is null, no totals are summed, no rows change and calculateGreek is
                // not called.
                if (greek != null)
                {
                    // With nothing selected, the null-conditional turns the filter into Symbol =
                    // '', so only rows whose Symbol is empty would match.
                    DataRow[] portfolioRows = dt.Select("Symbol = '" + cmbSymbol.SelectedItem?.ToString() + "'");
                    if (portfolioRows.Count() > 0)
                    {
                        foreach (DataRow dr in portfolioRows)
                        {
                            // Each cell goes through ToString and an invariant-culture parse, so a
                            // decimal point is expected. An empty or non-numeric cell throws
                            // FormatException, which the outer catch logs, and that happens before
                            // any hedge row has been changed.
                            tdelta = tdelta + Convert.ToDouble(dr["delta"].ToString(), CultureInfo.InvariantCulture);
                            tgamma = tgamma + Convert.ToDouble(dr["gamma"].ToString(), CultureInfo.InvariantCulture);
                            ttheta = ttheta + Convert.ToDouble(dr["theta"].ToString(), CultureInfo.InvariantCulture);
                            tvega = tvega + Convert.ToDouble(dr["vega"].ToString(), CultureInfo.InvariantCulture);
                            trho = trho + Convert.ToDouble(dr["rho"].ToString(), CultureInfo.InvariantCulture);
                        }
                    }
                    // Evaluated once, before the switch. The delta branch does not use it and
                    // tests dthedge.Rows.Count over the whole table instead.
                    cntScript = (dthedge.Select("Symbol ='" + cmbSymbol.SelectedItem?.ToString() + "'")).Count();
                    // Lower-casing with the invariant culture lets "Delta", "DELTA" and "delta"
                    // all reach the same branch.
                    switch (greek.ToLower(CultureInfo.InvariantCulture))
                    {
                        case "delta":
                            #region Delta Calc
                            if (cmbSymbol.SelectedItem != null)
                            {
                                // Runs here before the delta sizing and again after the switch, so
                                // the delta branch calls calculateGreek twice in one call.
                                calculateGreek(cmbSymbol.SelectedItem.ToString());
                                // With existing hedge rows the branch resizes them in two passes;
                                // with none it builds one new "XX" hedge from the symbol's rows in
                                // dt.
                                if (dthedge.Rows.Count > 0)
                                {
                                    // Both passes and both AcceptChanges calls run under this
                                    // lock, so other code that locks the same table cannot
                                    // interleave with the resizing.
                                    lock (dthedge)
                                    {
                                        // Only rows whose Delta column is positive take part in
                                        // either pass, and the total is split equally among them.
                                        // If no row qualifies, the double division below yields
                                        // infinity or NaN, but the same Delta test then skips
                                        // every row, so that value is never read.
                                        int rowHedgeQty = 0;
                                        foreach (DataRow dr in dthedge.Rows)
                                        {
                                            if (Convert.ToDecimal(dr["Delta"].ToString(), CultureInfo.InvariantCulture) > 0)
                                                rowHedgeQty++;
                                        }
                                        // Example: a total delta of 500 over two qualifying rows
                                        // gives diffDelta = 250 for each row.
                                        double diffDelta = tdelta / (rowHedgeQty);
                                        foreach (DataRow dr in dthedge.Rows)
                                        {
                                            if (Utility.ToDecimal(dr["Delta"].ToString()) > 0)
                                            {
                                                // kTokenvGreeks is keyed by customToken, an
                                                // underscore and the row's Script token, while
                                                // ktokenvLotSize is keyed by the Script token alone.
                                                string scriptname = customToken + "_" + dr["Script"].ToString();
                                                double currentHedgeDelta = 0;
                                                greeks g = kTokenvGreeks[scriptname];
                                                // currentHedgeDelta is the delta carried by one lot.
                                                // Options use per-unit delta times lot size, for
                                                // example 0.4 × 50 = 20. FUT and XX rows count each
                                                // unit as delta 1, so one lot of 50 carries 50.
                                                if (g.OptionType != "FUT" && g.OptionType != "XX")
                                                {
                                                    currentHedgeDelta = g.Delta * ktokenvLotSize[Convert.ToInt32(dr["Script"].ToString(), CultureInfo.InvariantCulture)];
                                                }
                                                else
                                                {
                                                    currentHedgeDelta = ktokenvLotSize[Convert.ToInt32(dr["Script"].ToString(), CultureInfo.InvariantCulture)];
                                                }
                                                int hedgeQtyStrategy = 0;
                                                // Both arms truncate toward zero. When the signs
                                                // agree, the ratio is positive and floor truncates;
                                                // when they differ, the ratio is negative and
                                                // ceiling truncates. Example: 250 / 20 = 12.5 gives
                                                // 12, and -250 / 20 = -12.5 gives -12.
                                                if (currentHedgeDelta > 0 && diffDelta > 0 || currentHedgeDelta < 0 && diffDelta < 0)
                                                {
                                                    hedgeQtyStrategy = Convert.ToInt32(Math.Floor(diffDelta / currentHedgeDelta));
                                                }
                                                else
                                                {
                                                    hedgeQtyStrategy = Convert.ToInt32(Math.Ceiling(diffDelta / currentHedgeDelta));
                                                }
                                                // C# % keeps the sign of the dividend, so the sign
                                                // is dropped before the test. The count moves one
                                                // lot away from zero only when the leftover is more
                                                // than half a lot. Example: 275 / 20 truncates to 13
                                                // with remainder 15, and 15 / 20 = 0.75 bumps it to
                                                // 14. With 250 the remainder 10 is exactly half, so
                                                // the count stays 12.
                                                double Mod = diffDelta % currentHedgeDelta;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / Math.Abs(currentHedgeDelta) > 0.50)
                                                    {
                                                        if (hedgeQtyStrategy < 0)
                                                            hedgeQtyStrategy = hedgeQtyStrategy - 1;
                                                        else
                                                            hedgeQtyStrategy = hedgeQtyStrategy + 1;
                                                    }
                                                }
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // A row that would get zero lots still receives one
                                                // lot. It is sold when diffDelta and the lot's delta
                                                // share a sign and bought otherwise, so every
                                                // qualifying row ends up with a non-zero quantity.
                                                if (hedgeQtyStrategy == 0)
                                                {
                                                    if ((diffDelta > 0 && currentHedgeDelta > 0) || (diffDelta < 0 && currentHedgeDelta < 0))
                                                    {
                                                        qty = lotSize * -1;
                                                    }
                                                    else
                                                    {
                                                        qty = lotSize;
                                                    }

                                                }
                                                else
                                                {
                                                    // The lot count is normally negated into an opposing
                                                    // position, for example 12 lots of 50 become -600.
                                                    // It is kept positive only when the greeks entry
                                                    // already holds a negative Qty, the count is
                                                    // positive and the type is not XX.
                                                    if (g.Qty < 0 && hedgeQtyStrategy > 0 && g.OptionType != "XX")
                                                    {
                                                        qty = hedgeQtyStrategy * lotSize;
                                                    }
                                                    else
                                                    {
                                                        qty = hedgeQtyStrategy * lotSize * -1;
                                                    }

                                                }
                                                // Matches the one-lot delta above: FUT and XX
                                                // quantities count as delta 1 per unit, while
                                                // options scale by per-unit delta. For example, -600
                                                // × 0.4 gives -240.
                                                double exposureDelta;
                                                if (g.OptionType == "FUT" || g.OptionType == "XX")
                                                    exposureDelta = qty;
                                                else
                                                    exposureDelta = qty * g.Delta;
                                                // ItemArray replaces every column in table order, so
                                                // these 21 values must stay in the column order of
                                                // dthedge. The quantity goes in the ninth slot. The
                                                // eight exposure slots are that quantity times the
                                                // per-unit greeks from kTokenvGreeks, and the other
                                                // slots are re-read from the row and converted back
                                                // to their types.
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    exposureDelta,
                                                    qty * g.Gamma,
                                                    qty * g.Theta,
                                                    qty * g.Vega,
                                                    qty * g.Rho,
                                                    qty * g.Vanna,
                                                    qty * g.Charm,
                                                    qty * g.Vomma,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                // Receives the same quantity just written into the
                                                // row.
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                        // Commits the first-pass rewrites so every row's RowState
                                        // is Unchanged again before the second pass reads the new
                                        // exposures.
                                        dthedge.AcceptChanges();
                                        // Adding every row's Exposure Delta to the portfolio total
                                        // leaves the delta still unhedged. Rows skipped above also
                                        // count with their existing exposure. Example: 500 +
                                        // (-240) + (-230) leaves 30.
                                        foreach (DataRow dr in dthedge.Rows)
                                        {
                                            tdelta += Convert.ToDouble(dr["Exposure Delta"].ToString());
                                        }
                                        // The second pass walks the rows in table order and spends
                                        // the leftover on them one at a time. It skips rows whose
                                        // Delta is not positive, whose exposure is zero, whose
                                        // Type is XX or whose key is missing from kTokenvGreeks.
                                        foreach (DataRow dr in dthedge.Rows)
                                        {
                                            string scriptname = customToken + "_" + dr["Script"].ToString();
                                            int Strikeqty = 0;
                                            if (Utility.ToDecimal(dr["Delta"].ToString()) > 0)
                                            {
                                                if (double.Parse(dr["Exposure Delta"].ToString()) != 0)
                                                {
                                                    if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                                    {
                                                        int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                        // When Open Qty holds the quantity behind the row's
                                                        // exposure, this is the delta of one lot. Example:
                                                        // -240 / -600 × 50 = 20.
                                                        double value = double.Parse(dr["Exposure Delta"].ToString(), CultureInfo.InvariantCulture) / Convert.ToInt32(dr["Open Qty"].ToString(), CultureInfo.InvariantCulture) * lotSize;
                                                        // Same truncation toward zero as the first pass.
                                                        // Example: a leftover of 30 with value 20 gives
                                                        // floor(1.5) = 1.
                                                        if (value > 0 && tdelta > 0 || value < 0 && tdelta < 0)
                                                        {
                                                            Strikeqty = Convert.ToInt32(Math.Floor(tdelta / value));
                                                        }
                                                        else
                                                        {
                                                            Strikeqty = Convert.ToInt32(Math.Ceiling(tdelta / value));
                                                        }
                                                        // The divisor here has its sign removed, so the
                                                        // remainder takes the sign of tdelta, and the
                                                        // half-lot test is applied to absolute values.
                                                        // Example: 30 % 20 = 10, and 10 / 20 is not above
                                                        // 0.5, so the count stays 1.
                                                        double Mod = tdelta % Math.Abs(value);
                                                        if (Math.Abs(Mod) > 0)
                                                        {
                                                            if (Math.Abs(Mod) / Math.Abs(value) > 0.50)
                                                            {
                                                                if (Strikeqty > 0)
                                                                    Strikeqty++;
                                                                else
                                                                    Strikeqty--;
                                                            }
                                                        }
                                                        // A leftover below about half a lot of this row
                                                        // leaves its quantity unchanged.
                                                        if (Strikeqty == 0)
                                                        {
                                                            qty = 0;
                                                        }
                                                        else
                                                        {
                                                            // Example: 1 lot of 50 becomes qty = -50, which is
                                                            // added to the open quantity of -600 to give -650.
                                                            qty = Strikeqty * lotSize * -1;
                                                        }
                                                        int openQty = Utility.ToInteger(dr["Open Qty"].ToString());
                                                        // Keeps a row from being trimmed to exactly zero by
                                                        // moving the lot count one step toward zero.
                                                        // Example: an open quantity of 50, lot size 50 and
                                                        // Strikeqty 1 would give -50 + 50 = 0, so Strikeqty
                                                        // drops to 0 and the row keeps its 50.
                                                        if (qty + openQty == 0)
                                                        {
                                                            if (Strikeqty < 0)
                                                                Strikeqty++;
                                                            else
                                                                Strikeqty--;
                                                            qty = Strikeqty * lotSize * -1;
                                                        }
                                                        // The leftover moves toward zero by the lots just
                                                        // taken times the absolute per-lot delta, so the
                                                        // next row only sees what remains. Example: 30 - 1 ×
                                                        // 20 = 10.
                                                        if (tdelta > 0)
                                                            tdelta += (Math.Abs(Strikeqty)) * Math.Abs(value) * -1;
                                                        else
                                                            tdelta += (Math.Abs(Strikeqty)) * Math.Abs(value);
                                                        // Writes the new total quantity and rescales each
                                                        // stored exposure by total over old quantity instead
                                                        // of re-reading greeks. Example: -650 / -600 scales
                                                        // an Exposure Delta of -240 to about -260.
                                                        dr.ItemArray = new Object[]{
                                                            dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                            dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                            qty + openQty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                            (qty + openQty) * double.Parse(dr["Exposure Delta"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Gamma"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Theta"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Vega"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Rho"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Vanna"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Charm"].ToString()) / openQty,
                                                            (qty + openQty) * double.Parse(dr["Exposure Vomma"].ToString()) / openQty,
                                                            Utility.ToDecimal(dr["LTP"].ToString())};
                                                        ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty + openQty);
                                                    }
                                                    else
                                                    {
                                                        // These rows are neither rewritten nor reported, so
                                                        // they keep their first-pass values.
                                                        qty = 0;
                                                    }
                                                }
                                            }
                                        }
                                        dthedge.AcceptChanges();
                                    }
                                }
                                else
                                {
                                    // This path needs at least one dt row for the selected symbol;
                                    // otherwise the delta branch ends without creating anything.
                                    DataRow[] symbolRows = dt.Select("Symbol = '" + cmbSymbol.SelectedItem?.ToString() + "'");
                                    if (symbolRows.Count() > 0)
                                    {
                                        DataRow hedgeSource = null;
                                        // The first matching row with a non-zero FutToken is
                                        // preferred as the template for the new hedge; if there is
                                        // none, the first row is used.
                                        foreach (DataRow dr in symbolRows)
                                        {
                                            if (dr["Symbol"].ToString() == cmbSymbol.SelectedItem.ToString())
                                            {
                                                if (Utility.ToInteger(dr["FutToken"].ToString()) != 0)
                                                {
                                                    hedgeSource = dr;
                                                    break;
                                                }
                                            }
                                        }
                                        if (hedgeSource == null)
                                            hedgeSource = symbolRows[0];
                                        int token = Utility.ToInteger(hedgeSource["Token"].ToString());
                                        // The expiry fallback is the second space-separated word
                                        // of ScripName, and it stays empty when the name has one
                                        // word or none. It is used only when the Expiry column
                                        // reads "NA".
                                        string scripExpiry = "";
                                        if (hedgeSource["ScripName"].ToString() != "")
                                        {
                                            string[] nameParts = hedgeSource["ScripName"].ToString().Split(new char[] { ' ' });
                                            if (nameParts.Count() > 1)
                                                scripExpiry = nameParts[1];
                                        }
                                        // The lot size comes from the row's Token, not from
                                        // FutToken. Example with a lot of 50: a delta of 130 gives
                                        // floor(2.6) = 2 with remainder 30, and 0.6 bumps it to 3
                                        // lots, so qty = -150. A delta of 110 gives -100. A delta
                                        // of 20 has zero lots and a remainder of 0.4, so the
                                        // zero-lot rule sells one lot, giving -50.
                                        int lots = Convert.ToInt32(Math.Floor(tdelta / ktokenvLotSize[token]));
                                        double Mod = tdelta % ktokenvLotSize[token];
                                        if (Math.Abs(Mod) > 0 && Math.Abs(Mod) / ktokenvLotSize[token] > 0.50)
                                        {
                                            if (lots < 0)
                                                qty = (lots - 1) * ktokenvLotSize[token] * -1;
                                            else
                                                qty = (lots + 1) * ktokenvLotSize[token] * -1;
                                        }
                                        else if (lots == 0)
                                        {
                                            if (tdelta > 0)
                                                qty = ktokenvLotSize[token] * -1;
                                            else
                                                qty = ktokenvLotSize[token];
                                        }
                                        else
                                        {
                                            qty = lots * ktokenvLotSize[token] * -1;
                                        }
                                        // The new entry carries zero greeks, Price -1 and
                                        // OptionType "XX". Once it is present, the first delta
                                        // pass counts it at delta 1 per unit. The gamma, vega,
                                        // theta and rho passes skip XX rows.
                                        greeks hedgeComb = default(greeks);
                                        hedgeComb.Token = Utility.ToInteger(hedgeSource["FutToken"].ToString());
                                        hedgeComb.Strike = 0;
                                        // Qty and OpenQty both start at the computed hedge
                                        // quantity.
                                        hedgeComb.Qty = qty;
                                        hedgeComb.OpenQty = qty;
                                        hedgeComb.Delta = 0;
                                        hedgeComb.Gamma = 0;
                                        hedgeComb.Theta = 0;
                                        hedgeComb.Vega = 0;
                                        hedgeComb.Rho = 0;
                                        hedgeComb.Vanna = 0;
                                        hedgeComb.Charm = 0;
                                        hedgeComb.Symbol = hedgeSource["Symbol"].ToString();
                                        hedgeComb.Exchange = hedgeSource["Exchange"].ToString();
                                        hedgeComb.Price = -1;
                                        hedgeComb.OptionType = "XX";
                                        // Interest rate and volatility come from the shared
                                        // CCOmmon.customGreeksSetting, not from the source row.
                                        hedgeComb.InterestRate = CCOmmon.customGreeksSetting.InterestRate;
                                        hedgeComb.Volatility = CCOmmon.customGreeksSetting.VolInPer;
                                        // Token is set to FutToken even when it is zero, while
                                        // ScripToken falls back to the row's Token in that case.
                                        hedgeComb.ScripToken = Utility.ToInteger(hedgeSource["FutToken"].ToString()) == 0 ? Utility.ToInteger(hedgeSource["Token"].ToString()) : Utility.ToInteger(hedgeSource["FutToken"].ToString());
                                        hedgeComb.SpotPrice = Convert.ToDouble(hedgeSource["LTP"].ToString());
                                        hedgeComb.Expiry = hedgeSource["Expiry"].ToString() == "NA" ? scripExpiry : hedgeSource["Expiry"].ToString();
                                        hedgeComb.LotSize = Utility.ToInteger(hedgeSource["LotSize"].ToString());
                                        hedgeComb.LTP = Convert.ToDouble(hedgeSource["LTP"].ToString());
                                        hedgeComb.Vomma = 0;
                                        hedgeComb.Premium = 0;
                                        addHedgeScript(hedgeComb);
                                    }
                                }
                            }
                            #endregion
                            break;
                        case "gamma":
                            #region Gamma
                            // Needs a selected symbol and at least one hedge row for it; otherwise
                            // nothing is sized.
                            if (cmbSymbol.SelectedItem != null && cntScript > 0)
                            {
                                // Counts rows with a positive Delta column and a non-zero Gamma in
                                // kTokenvGreeks. The same test guards the loop below, so a zero
                                // count never reaches a row.
                                int rowHedgeQty = 0;
                                lock (dthedge)
                                {
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Gamma != 0)
                                            rowHedgeQty++;
                                    }
                                    // The gamma total from dt is split equally over the qualifying
                                    // rows, as in the delta branch.
                                    double diffGamma = tgamma / rowHedgeQty;
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Gamma != 0)
                                        {
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int Strikeqty = 0;
                                                greeks g = kTokenvGreeks[scriptname];
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // value is the gamma of one lot of this row, for
                                                // example 0.5 × 50 = 25.
                                                double value = g.Gamma * lotSize;
                                                // Only the sign of diffGamma picks floor or ceiling,
                                                // so the count is truncated toward zero only when
                                                // value shares that sign.
                                                if (diffGamma > 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(diffGamma / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(diffGamma / value));
                                                }
                                                // Above half a lot, the count moves one step away
                                                // from zero, and a zero count becomes ±1 following
                                                // diffGamma's sign. Example: 90 / 25 = 3.6 floors to
                                                // 3, and the remainder 15 / 25 = 0.6 raises it to 4,
                                                // so qty = -200.
                                                double Mod = diffGamma % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / value > 0.50)
                                                    {
                                                        if (Strikeqty > 0)
                                                            Strikeqty++;
                                                        else if (Strikeqty < 0)
                                                            Strikeqty--;
                                                        else if (diffGamma > 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                // As in the delta branch, a qualifying row never
                                                // gets zero: one lot is sold when diffGamma is
                                                // positive and bought otherwise.
                                                if (Strikeqty == 0)
                                                {
                                                    if (diffGamma > 0)
                                                        qty = lotSize * -1;
                                                    else
                                                        qty = lotSize;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                // Same 21-column layout as the delta branch, but
                                                // Exposure Delta is quantity times per-unit delta
                                                // here with no FUT special case.
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    qty * g.Delta,
                                                    qty * g.Gamma,
                                                    qty * g.Theta,
                                                    qty * g.Vega,
                                                    qty * g.Rho,
                                                    qty * g.Vanna,
                                                    qty * g.Charm,
                                                    qty * g.Vomma,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                            else
                                            {
                                                // XX rows and rows missing from kTokenvGreeks are
                                                // reported with quantity 0 but are not rewritten, so
                                                // their table values stay as they were.
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                    // The leftover is the dt total plus the Exposure Gamma of
                                    // every hedge row after the first pass.
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        tgamma += Convert.ToDouble(dr["Exposure Gamma"].ToString());
                                    }
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        int Strikeqty = 0;
                                        // The second pass qualifies rows by a non-zero stored
                                        // Exposure Gamma rather than by the greeks entry.
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && double.Parse(dr["Exposure Gamma"].ToString()) != 0)
                                        {
                                            string scriptname = customToken + "_" + dr["Script"].ToString();
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int openQty = Utility.ToInteger(dr["Open Qty"].ToString());
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // When Open Qty holds the quantity behind the row's
                                                // exposure, this is the gamma of one lot, worked out
                                                // from stored values.
                                                double value = double.Parse(dr["Exposure Gamma"].ToString()) / openQty * lotSize;
                                                qty = 0;
                                                // Truncation follows the sign of the leftover; the
                                                // rounding and the zero-total guard that follow
                                                // match the first pass and the delta branch.
                                                if (tgamma < 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(tgamma / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(tgamma / value));
                                                }
                                                double Mod = tgamma % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / value > 0.50)
                                                    {
                                                        if (Strikeqty > 0)
                                                            Strikeqty++;
                                                        else if (Strikeqty < 0)
                                                            Strikeqty--;
                                                        else if (tgamma > 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                if (Strikeqty == 0)
                                                {
                                                    qty = 0;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                if (qty + openQty == 0)
                                                {
                                                    if (Strikeqty < 0)
                                                        Strikeqty++;
                                                    else
                                                        Strikeqty--;
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                // Unlike the delta branch, the signed lot count
                                                // times the signed per-lot gamma is subtracted, so
                                                // the sign of the leftover decides the direction.
                                                tgamma += Strikeqty * value * -1;
                                                // The row gets the total quantity, and each exposure
                                                // is rescaled by total over old quantity.
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty + openQty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    (qty + openQty) * double.Parse(dr["Exposure Delta"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Gamma"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Theta"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Vega"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Rho"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Vanna"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Charm"].ToString()) / openQty,
                                                    (qty + openQty) * double.Parse(dr["Exposure Vomma"].ToString()) / openQty,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty + openQty);
                                            }
                                            else
                                            {
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                }
                            }
                            else
                            {
                                // Shown only when the caller passed "Hedge"; any other addScript
                                // ends this branch silently.
                                if (addScript == "Hedge")
                                    CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.AdvanceOptionChain.CCLocalization.CUSTOMHEADERADDPOS, Globals.HelperInstance.GetIMainWindow().ToWindow(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            }
                            #endregion
                            break;
                        case "vega":
                            #region Vega
                            // Same two-pass scheme as gamma, driven by each row's Vega from
                            // kTokenvGreeks and by the dt vega total.
                            if (cmbSymbol.SelectedItem != null && cntScript > 0)
                            {
                                int rowHedgeQty = 0;
                                lock (dthedge)
                                {
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Vega != 0)
                                            rowHedgeQty++;
                                    }
                                    double diffVega = tvega / rowHedgeQty;
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Vega != 0)
                                        {
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int Strikeqty = 0;
                                                greeks g = kTokenvGreeks[scriptname];
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // The vega of one lot; the half-lot bump and the
                                                // one-lot minimum below work as in the gamma branch.
                                                double value = g.Vega * lotSize;
                                                if (diffVega > 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(diffVega / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(diffVega / value));
                                                }
                                                double Mod = diffVega % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / value > 0.50)
                                                    {
                                                        if (Strikeqty > 0)
                                                            Strikeqty++;
                                                        else if (Strikeqty < 0)
                                                            Strikeqty--;
                                                        else if (diffVega > 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                if (Strikeqty == 0)
                                                {
                                                    if (diffVega > 0)
                                                        qty = lotSize * -1;
                                                    else
                                                        qty = lotSize;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    qty * g.Delta,
                                                    qty * g.Gamma,
                                                    qty * g.Theta,
                                                    qty * g.Vega,
                                                    qty * g.Rho,
                                                    qty * g.Vanna,
                                                    qty * g.Charm,
                                                    qty * g.Vomma,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                            else
                                            {
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        // The leftover is the dt vega total plus every hedge row's
                                        // Exposure Vega after the first pass.
                                        tvega += Convert.ToDouble(dr["Exposure Vega"].ToString());
                                    }
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        int Strikeqty = 0;
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && double.Parse(dr["Exposure Vega"].ToString()) != 0)
                                        {
                                            string scriptname = customToken + "_" + dr["Script"].ToString();
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int openQty = Utility.ToInteger(dr["Open Qty"].ToString());
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // The per-lot vega of the row, rebuilt from its
                                                // stored exposure and Open Qty.
                                                double value = double.Parse(dr["Exposure Vega"].ToString()) / openQty * lotSize;
                                                qty = 0;
                                                // A positive leftover floors and any other leftover
                                                // takes the ceiling, the same split as the gamma
                                                // branch's test on a negative leftover.
                                                if (tvega > 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(tvega / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(tvega / value));
                                                }
                                                double Mod = tvega % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / value > 0.50)
                                                    {
                                                        if (Strikeqty > 0)
                                                            Strikeqty++;
                                                        else if (Strikeqty < 0)
                                                            Strikeqty--;
                                                        else if (tvega > 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                if (Strikeqty == 0)
                                                {
                                                    qty = 0;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                if (qty + openQty == 0)
                                                {
                                                    if (Strikeqty < 0)
                                                        Strikeqty++;
                                                    else
                                                        Strikeqty--;
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                // The leftover shrinks by the lots taken before qty
                                                // is folded into the total. The row therefore gets
                                                // the total directly and scales its exposures by qty
                                                // over the old open quantity.
                                                tvega += Strikeqty * value * -1;
                                                qty = qty + openQty;
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    qty * double.Parse(dr["Exposure Delta"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Gamma"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Theta"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vega"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Rho"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vanna"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Charm"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vomma"].ToString()) / openQty,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                            else
                                            {
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                }
                            }
                            else
                            {
                                if (addScript == "Hedge")
                                    CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.AdvanceOptionChain.CCLocalization.CUSTOMHEADERADDPOS, Globals.HelperInstance.GetIMainWindow().ToWindow(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            }
                            #endregion
                            break;
                        case "theta":
                            #region Theta
                            // Same two-pass outline as vega, driven by each row's Theta from
                            // kTokenvGreeks and by the dt theta total.
                            if (cmbSymbol.SelectedItem != null && cntScript > 0)
                            {
                                int rowHedgeQty = 0;
                                lock (dthedge)
                                {
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Theta != 0)
                                            rowHedgeQty++;
                                    }
                                    double diffTheta = ttheta / rowHedgeQty;
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        string scriptname = customToken + "_" + dr["Script"].ToString();
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && kTokenvGreeks[scriptname].Theta != 0)
                                        {
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                greeks g = kTokenvGreeks[scriptname];
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // The theta of one lot of this row.
                                                double value = g.Theta * lotSize;
                                                int Strikeqty = 0;
                                                // Example with a negative total: diffTheta = -90 and
                                                // value = -25 give floor(3.6) = 3, a remainder of
                                                // -15 whose size 0.6 bumps the count to 4, and qty =
                                                // -200.
                                                if (diffTheta < 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(diffTheta / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(diffTheta / value));
                                                }
                                                double Mod = diffTheta % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / Math.Abs(value) > 0.50)
                                                    {
                                                        if (Strikeqty < 0)
                                                            Strikeqty--;
                                                        else if (Strikeqty > 0)
                                                            Strikeqty++;
                                                        else if (diffTheta < 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                // A zero count still gives one lot: sold when
                                                // diffTheta is positive and bought otherwise.
                                                if (Strikeqty == 0)
                                                {
                                                    if (diffTheta > 0)
                                                        qty = lotSize * -1;
                                                    else
                                                        qty = lotSize;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    qty * g.Delta,
                                                    qty * g.Gamma,
                                                    qty * g.Theta,
                                                    qty * g.Vega,
                                                    qty * g.Rho,
                                                    qty * g.Vanna,
                                                    qty * g.Charm,
                                                    qty * g.Vomma,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                            else
                                            {
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        ttheta += Convert.ToDouble(dr["Exposure Theta"].ToString());
                                    }
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        int Strikeqty = 0;
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && double.Parse(dr["Exposure Theta"].ToString()) != 0)
                                        {
                                            string scriptname = customToken + "_" + dr["Script"].ToString();
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int openQty = Utility.ToInteger(dr["Open Qty"].ToString());
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // The per-lot theta of the row, rebuilt from its
                                                // stored exposure and Open Qty.
                                                double value = double.Parse(dr["Exposure Theta"].ToString()) / openQty * lotSize;
                                                qty = 0;
                                                if (ttheta < 0)
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Floor(ttheta / value));
                                                }
                                                else
                                                {
                                                    Strikeqty = Convert.ToInt32(Math.Ceiling(ttheta / value));
                                                }
                                                double Mod = ttheta % value;
                                                if (Math.Abs(Mod) > 0)
                                                {
                                                    if (Math.Abs(Mod) / Math.Abs(value) > 0.50)
                                                    {
                                                        if (Strikeqty < 0)
                                                            Strikeqty++;
                                                        else if (Strikeqty > 0)
                                                            Strikeqty--;
                                                        else if (diffTheta < 0)
                                                            Strikeqty = 1;
                                                        else
                                                            Strikeqty = -1;
                                                    }
                                                }
                                                if (Strikeqty == 0)
                                                {
                                                    qty = 0;
                                                }
                                                else
                                                {
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                // The same guard as the other branches keeps the
                                                // trimmed total from landing exactly on zero.
                                                if (qty + openQty == 0)
                                                {
                                                    if (Strikeqty < 0)
                                                        Strikeqty++;
                                                    else
                                                        Strikeqty--;
                                                    qty = Strikeqty * lotSize * -1;
                                                }
                                                // The leftover is reduced by the signed lot count
                                                // times the per-lot theta, and then qty becomes the
                                                // row's total quantity before the write.
                                                ttheta += (Strikeqty) * value * -1;
                                                qty = qty + openQty;
                                                dr.ItemArray = new Object[]{
                                                    dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                    dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                    qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                    qty * double.Parse(dr["Exposure Delta"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Gamma"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Theta"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vega"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Rho"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vanna"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Charm"].ToString()) / openQty,
                                                    qty * double.Parse(dr["Exposure Vomma"].ToString()) / openQty,
                                                    Utility.ToDecimal(dr["LTP"].ToString())};
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                            else
                                            {
                                                qty = 0;
                                                ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                            }
                                        }
                                    }
                                    dthedge.AcceptChanges();
                                }
                            }
                            else
                            {
                                if (addScript == "Hedge")
                                    CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.AdvanceOptionChain.CCLocalization.CUSTOMHEADERADDPOS, Globals.HelperInstance.GetIMainWindow().ToWindow(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            }
                            #endregion
                            break;
                        case "rho":
                            #region Rho
                            // Rho has a single pass and no trimming of the leftover; each
                            // qualifying row is set once from an equal share of the dt rho total.
                            if (cmbSymbol.SelectedItem != null && cntScript > 0)
                            {
                                int rowHedgeQty = 0;
                                // This count runs before the lock is taken and qualifies rows by a
                                // non-zero stored Exposure Rho, not by the greeks entry.
                                foreach (DataRow dr in dthedge.Rows)
                                {
                                    if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && double.Parse(dr["Exposure Rho"].ToString()) != 0)
                                        rowHedgeQty++;
                                }
                                double diffRho = trho / rowHedgeQty;
                                lock (dthedge)
                                {
                                    foreach (DataRow dr in dthedge.Rows)
                                    {
                                        if (Utility.ToDecimal(dr["Delta"].ToString()) > 0 && double.Parse(dr["Exposure Rho"].ToString()) != 0)
                                        {
                                            string scriptname = customToken + "_" + dr["Script"].ToString();
                                            if (dr["Type"].ToString() != "XX" && kTokenvGreeks.ContainsKey(scriptname))
                                            {
                                                int lotSize = ktokenvLotSize[Utility.ToInteger(dr["Script"].ToString())];
                                                // The count is floored whatever the signs, not
                                                // truncated toward zero as in the other branches.
                                                int opositionqty = Convert.ToInt32(Math.Floor(diffRho / (kTokenvGreeks[scriptname].Rho * lotSize)));
                                                double reminderPosition = diffRho % (kTokenvGreeks[scriptname].Rho * lotSize);
                                                if (Math.Abs(reminderPosition) > 0 && Math.Abs(reminderPosition) * 100 / lotSize > 50)
                                                {
                                                    if (opositionqty < 0)
                                                    {
                                                        qty = ((opositionqty - 1) * lotSize) * -1;
                                                    }
                                                    else
                                                    {
                                                        qty = ((opositionqty + 1) * lotSize) * -1;
                                                    }
                                                }
                                                else if (opositionqty == 0)
                                                    qty = lotSize * -1;
                                                else
                                                    qty = (opositionqty * lotSize) * -1;
                                            }
                                            else
                                            {
                                                // Unlike the other branches, XX rows and rows
                                                // missing from kTokenvGreeks are still rewritten
                                                // below, with quantity 0 and exposures scaled to 0.
                                                qty = 0;
                                            }
                                            // Exposures are rescaled by the new quantity over the
                                            // Open Qty stored in the row before this rewrite.
                                            dr.ItemArray = new Object[]{
                                                dr["Symbol"], dr["Expiry"].ToString(), Utility.ToInteger(dr["Script"].ToString()), Utility.ToDecimal(dr["SpotPrice"].ToString()),
                                                dr["Type"], Utility.ToInteger(dr["LotSize"].ToString()), Utility.ToDecimal(dr["Price"].ToString()), Utility.ToDecimal(dr["Delta"].ToString()),
                                                qty, dr["TMBuy"].ToString(), Utility.ToInteger(dr["MinQty"].ToString()), Utility.ToDecimal(dr["MinPrice"].ToString()),
                                                qty * double.Parse(dr["Exposure Delta"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Gamma"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Theta"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Vega"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Rho"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Vanna"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Charm"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                qty * double.Parse(dr["Exposure Vomma"].ToString()) / double.Parse(dr["Open Qty"].ToString()),
                                                Utility.ToDecimal(dr["LTP"].ToString())};
                                            ctrl.greekValueRaiser(Utility.ToInteger(dr["Script"].ToString()), qty);
                                        }
                                    }
                                    // Commits the rho rewrites inside the lock.
                                    dthedge.AcceptChanges();
                                }
                            }
                            else
                            {
                                if (addScript == "Hedge")
                                    CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.AdvanceOptionChain.CCLocalization.CUSTOMHEADERADDPOS, Globals.HelperInstance.GetIMainWindow().ToWindow(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            }
                            #endregion
                            break;
                    }
                    // Runs for every non-null greek, including names that matched no branch, but
                    // not when an exception ends the call earlier.
                    if (cmbSymbol.SelectedItem != null)
                        calculateGreek(cmbSymbol.SelectedItem.ToString());
                }
            }
            catch (InvalidCastException e)
            {
                // Cast failures and all other exceptions are logged under the same label and
                // swallowed, so callers never see them. The lock is released as the exception
                // leaves its block, but rows rewritten before the failure keep their new values
                // without AcceptChanges, and the closing calculateGreek call is skipped.
                ExceptionUtility.LogError(ExceptionUtility.CallerInfo(), "Hedge_gridControlData_CustomUnboundColumnData", e);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ExceptionUtility.CallerInfo(), "Hedge_gridControlData_CustomUnboundColumnData", ex);
            }
            #endregion
        }
    }
}
