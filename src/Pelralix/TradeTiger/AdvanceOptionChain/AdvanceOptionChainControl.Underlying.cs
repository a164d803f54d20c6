/*
 * Fills the underlying and expiry combo boxes of the option chain and supplies the predicates that
 * pick contracts by the current underlying, expiry and instrument type. BindUndeLying reads either
 * nfScripMaster or nfCurrencyScripMaster, depending on flagCurrency, and lists distinct names
 * alphabetically and the expiries that are not yet past in date order. Most predicates read the
 * combo selections at call time, so they rely on BindUndeLying having filled and selected both
 * combos first. The nested types hold a two-contract row, a collection of trend groups whose
 * strategy flags decide which columns are shown, and a snapshot of exchange, underlying, expiry,
 * range and chosen columns.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using System.Collections.ObjectModel;

using DevExpress.Xpf.Core;

#endregion

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>
        /// Rebuilds both combos from scratch. The new sources are assigned only after every expiry
        /// has parsed, so a failure is reported and both combos are left empty rather than half
        /// filled.
        /// </summary>
        private void BindUndeLying()
        {
            // Both branches run the same steps. The false branch uses every nfScripMaster entry,
            // and the true branch uses only nfCurrencyScripMaster entries whose Segment is "CD".
            if (flagCurrency == false)
            {
                try
                {
                    cmbunderlying.ItemsSource = null;
                    cmbexpiry.ItemsSource = null;
                    var underlyingList1 = nfScripMaster.Select(n => n.Value.Name).Distinct().ToList();
                    underlyingList1.Sort();
                    var validExpiry = new List<DateTime>();
                    var finalExpies = new List<string>();
                    foreach (var expiry in nfScripMaster.Select(n => n.Value.Expiry).Distinct())
                    {
                        // The expiry text must be exactly day, month and year digits in ddMMyyyy
                        // form. Any other form makes ParseExact throw, which ends the whole bind
                        // through the catch. Comparing against today's date at midnight keeps
                        // contracts that expire today.
                        var dateExpiry = DateTime.ParseExact(expiry.ToString(), "ddMMyyyy", CultureInfo.InvariantCulture);
                        if (dateExpiry >= DateTime.Now.Date) validExpiry.Add(dateExpiry);
                    }
                    // Sorting as DateTime and only then formatting back is what gives date order.
                    // Sorting the ddMMyyyy strings directly would order by day first, so the 2nd
                    // of a later month would come before the 15th of an earlier one.
                    validExpiry.Sort();
                    foreach (var i in validExpiry)
                    {
                        finalExpies.Add(i.ToString("ddMMyyyy"));
                    }
                    cmbunderlying.ItemsSource = underlyingList1;
                    // Because both lists are sorted, index 0 selects the alphabetically first name
                    // and the nearest unexpired expiry.
                    cmbunderlying.SelectedIndex = 0;
                    cmbexpiry.ItemsSource = finalExpies;
                    cmbexpiry.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    GeneralExceptions.SendExceptionMsg(GeneralEvents.Reference, this, "function BindUndeLying " + ex.Message + "EXCEPTION" + ex.StackTrace);
                }
            }
            else
            {
                try
                {
                    cmbunderlying.ItemsSource = null;
                    cmbexpiry.ItemsSource = null;
                    // Names and expiries come only from entries in the "CD" segment, so other
                    // currency segments never reach the combos.
                    var underlyingList1 = nfCurrencyScripMaster.Where(n => n.Value.Segment == "CD").Select(n => n.Value.Name).Distinct().ToList();
                    underlyingList1.Sort();
                    var validExpiry = new List<DateTime>();
                    var finalExpies = new List<string>();
                    foreach (var expiry in nfCurrencyScripMaster.Where(n => n.Value.Segment == "CD").Select(n => n.Value.Expiry).Distinct())
                    {
                        var dateExpiry = DateTime.ParseExact(expiry.ToString(), "ddMMyyyy", CultureInfo.InvariantCulture);
                        if (dateExpiry >= DateTime.Now.Date) validExpiry.Add(dateExpiry);
                    }
                    validExpiry.Sort();
                    foreach (var i in validExpiry)
                    {
                        finalExpies.Add(i.ToString("ddMMyyyy"));
                    }
                    cmbunderlying.ItemsSource = underlyingList1;
                    cmbunderlying.SelectedIndex = 0;
                    cmbexpiry.ItemsSource = finalExpies;
                    cmbexpiry.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    GeneralExceptions.SendExceptionMsg(GeneralEvents.Reference, this, "function BindUndeLying " + ex.Message + "EXCEPTION" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// METHOD FIND ALL FIELDS MATCHING WITH THE UNDERLYING VALUE 
        /// </summary>
        private bool findScripFunction(DerScripMaster e)
        {
            // Matches index or stock options of the selected underlying in any expiry.
            // SelectedItem must be set, since its ToString is called directly. Trim lets padded
            // instrument names still match.
            return e.Name == cmbunderlying.SelectedItem.ToString() && (e.InstrumentName.Trim() == "OPTIDX" || e.InstrumentName.Trim() == "OPTSTK");
        }

        private bool findScripFunction2(DerScripMaster e)
        {
            // A SelectedIndex of -1 means no expiry is chosen, and then every expiry of the
            // underlying passes.
            return e.InstrumentName.Trim() == "OPTIDX" && e.Name == cmbunderlying.SelectedItem.ToString() && (cmbexpiry.SelectedIndex == -1 || e.Expiry == cmbexpiry.SelectedItem.ToString());
        }

        private bool findScripFunction3(DerScripMaster e)
        {
            // Applies the same test as findScripFunction for DerScripMaster.
            return e.Name == cmbunderlying.SelectedItem.ToString() && (e.InstrumentName.Trim() == "OPTIDX" || e.InstrumentName.Trim() == "OPTSTK");
        }

        private bool optionFunction3(DerScripMaster e)
        {
            // Takes the underlying from the undlying field rather than from the combo, so it can
            // match a name that is not currently selected.
            return e.InstrumentName.Trim() == "OPTIDX" && e.Name == undlying && (cmbexpiry.SelectedIndex == -1 || e.Expiry == cmbexpiry.SelectedItem.ToString());
        }

        private bool optionFunction2(DerScripMaster e)
        {
            // Ignores expiry entirely. The OptionType test is an exact string comparison with no
            // Trim.
            return e.InstrumentName.Trim() == "OPTIDX" && e.Name == cmbunderlying.SelectedItem.ToString() && e.OptionType == "";
        }

        private bool optionFunction4(DerScripMaster e)
        {
            // Compares against Items[0], the first listed expiry, which after BindUndeLying's sort
            // is the nearest unexpired one, whatever the user has selected.
            return e.InstrumentName.Trim() == "OPTIDX" && e.Name == undlying && (cmbexpiry.SelectedIndex == -1 || e.Expiry == cmbexpiry.Items[0].ToString());
        }

        private bool findScripFunction(CurrencyScripMaster e)
        {
            // The currency predicates compare InstrumentName without Trim, so the stored value
            // must match exactly.
            return e.InstrumentName == "FUTCUR" && e.Name == cmbunderlying.SelectedItem.ToString();
        }

        private bool optionFunction2(CurrencyScripMaster e)
        {
            // optionFunction2 and optionFunction3 for CurrencyScripMaster apply the same test,
            // keyed on the undlying field.
            return e.InstrumentName == "FUTCUR" && e.Name == undlying;
        }

        private bool optionFunction3(CurrencyScripMaster e)
        {
            return e.InstrumentName == "FUTCUR" && e.Name == undlying;
        }

        private bool findScripFunction4(KeyValuePair<int, string> e)
        {
            // Only the value is compared with currentfutexpiry; the int key plays no part.
            return e.Value == currentfutexpiry;
        }

        private bool OptionFunction4(DerScripMaster e)
        {
            // Applies the same test as findScripFunction2.
            return e.InstrumentName.Trim() == "OPTIDX" && e.Name == cmbunderlying.SelectedItem.ToString() && (cmbexpiry.SelectedIndex == -1 || e.Expiry == cmbexpiry.SelectedItem.ToString());
        }

        private bool OptionFunction5(DerScripMaster e)
        {
            // Applies the same test as findScripFunction for DerScripMaster.
            return e.Name == cmbunderlying.SelectedItem.ToString() && (e.InstrumentName.Trim() == "OPTIDX" || e.InstrumentName.Trim() == "OPTSTK");
        }

        private bool OptionFunction6(CurrencyScripMaster e)
        {
            // The currency-option counterpart of OptionFunction4, with the same rule that -1
            // accepts any expiry.
            return e.InstrumentName == "OPTCUR" && e.Name == cmbunderlying.SelectedItem.ToString() && (cmbexpiry.SelectedIndex == -1 || e.Expiry == cmbexpiry.SelectedItem.ToString());
        }

        private bool OptionFunction7(CurrencyScripMaster e)
        {
            // Accepts both futures and options of the selected currency underlying.
            return e.Name == cmbunderlying.SelectedItem.ToString() && (e.InstrumentName == "OPTCUR" || e.InstrumentName == "FUTCUR");
        }

        private bool FindCurrencyScripFunction2(DerScripMaster e)
        {
            // Picks the contract by strike, expiry and underlying. The focused grid row's cell and
            // the contract's StrikePrice are both converted to decimal, so "100" and 100.0 compare
            // equal. Unlike the -1 checks above, this needs an expiry to be selected.
            return Convert.ToDecimal(gridOptionChain.GetCellValue(grdView1.FocusedRowHandle, cl)) == Convert.ToDecimal(e.StrikePrice) && e.Expiry == cmbexpiry.SelectedItem.ToString() && e.Name == cmbunderlying.SelectedItem.ToString();
        }

        private bool OptionFunction8(CurrencyScripMaster e)
        {
            // The currency counterpart of FindCurrencyScripFunction2, with the same decimal strike
            // comparison and the same need for a selected expiry.
            return e.Name == cmbunderlying.SelectedItem.ToString() && Convert.ToDecimal(gridOptionChain.GetCellValue(grdView1.FocusedRowHandle, cl)) == Convert.ToDecimal(e.StrikePrice) && e.Expiry == cmbexpiry.SelectedItem.ToString();
        }

        #region Nested type: dualScrip

        public partial class dualScrip
        {
            #region PROPERTIES

            /// <summary>
            /// Two code and name pairs sit side by side in one row and share the exchange, lot
            /// size, strike and active flag.
            /// </summary>
            public string scripCode1 { get; set; }
            public string exchangeName { get; set; }
            public string scripName1 { get; set; }
            public string scripCode2 { get; set; }
            public string scripName2 { get; set; }
            public bool isActive { get; set; }
            public string lotsize { get; set; }
            public double strikeprice { get; set; }

            #endregion
        }

        /// <summary>
        /// Each CTrend carries a CStrategy list whose IsDefaultValue flags decide which strategy
        /// columns count as shown. The members below read or set those flags across all groups.
        /// </summary>
        public class TrendHolder : ObservableCollection<CTrend>
        {
            #region ConstructorRegion

            public TrendHolder()
            {
            }

            #endregion ConstructorRegion

            /// <summary>The names of the shown columns, group by group, and the same as one line each.</summary>
            public List<string> ColumnNames
            {
                // Recomputed on every read, so it always reflects the current flags.
                get { return this.SelectMany(t => t.CStrategy).Where(c => c.IsDefaultValue).Select(c => c.Name).ToList(); }
            }

            public string StrategyString
            {
                get { return string.Join(Environment.NewLine, ColumnNames); }
            }



            /// <summary>
            /// Finds trends by trendValue and sets both the chart visibility and every strategy
            /// flag of each matching trend. Errors are reported, not rethrown.
            /// </summary>
            public void SelectUnSelect(string trendname, bool selectTunSelectF)
            {
                try
                {

                    for (int i = 0; i < this.Count; i++)
                    {
                        // Upper-casing both sides makes the match case-insensitive.
                        string _traadValue = (this[i].trendValue).ToUpper();
                        if (_traadValue == trendname.ToUpper())
                        {
                            this[i].IsChartVisible = selectTunSelectF;

                            // The filter tests only the trend's own value, which is already known
                            // to match, so every strategy in this trend is selected here.
                            var cSTrategyHolders = this[i].CStrategy.Where(cs => _traadValue == trendname.ToUpper());
                            for (int j = 0; j < cSTrategyHolders.Count(); j++)
                            {
                                cSTrategyHolders.ElementAt(j).IsDefaultValue = selectTunSelectF;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    GeneralExceptions.SendExceptionMsg(Global.GeneralEvents.Reference, this, ex);
                }

            }

            /// <summary>
            /// Yields the same names as ColumnNames. If an exception occurs, the names gathered so
            /// far are returned.
            /// </summary>
            public List<string> SelectedColumns()
            {
                List<string> selectedCols = new List<string>();
                try
                {
                    for (int i = 0; i < this.Count; i++)
                    {

                        var selectedNames = this[i].CStrategy.Where(cs => cs.IsDefaultValue == true).Select(cs => cs.Name);
                        foreach (var s in selectedNames)
                        {
                            selectedCols.Add(s.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralExceptions.SendExceptionMsg(Global.GeneralEvents.Reference, this, ex);
                }
                return selectedCols;
            }


        

            /// <summary>
            /// Clears every flag, then sets one flag per requested name.
            /// </summary>
            public void SelectDefaultValues(List<string> lstStrategyNames)
            {
                try
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        foreach (var d in this[i].CStrategy)
                        {
                            d.IsDefaultValue = false;
                        }
                    }

                    // For each name, only the first group holding it is marked, and only that
                    // group's first match. For example, with "A" in groups 0 and 1, only group 0's
                    // first "A" is set. A null list throws after the clearing step, which leaves
                    // nothing selected.
                    for (int j = 0; j < lstStrategyNames.Count; j++)
                    {
                        for (int i = 0; i < this.Count; i++)
                        {
                            var matches = this[i].CStrategy.Where(cs => cs.Name == lstStrategyNames[j]);
                            if (matches.FirstOrDefault() != null)
                            {
                                matches.FirstOrDefault().IsDefaultValue = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    GeneralExceptions.SendExceptionMsg(Global.GeneralEvents.Reference, this, ex);
                }
            }
        }

        /// <summary>
        /// A plain holder for one chain setup. Nothing here checks that its values agree with each
        /// other.
        /// </summary>
        public class CState
        {
            /// <summary>
            /// Exchange name example BSEFUT, NSEFO..
            /// </summary>
            public string Exchange { get; set; }

            /// <summary>
            /// Underlying 
            /// </summary>
            public string Underlying { get; set; }

            /// <summary>
            /// Future / Option Expiry
            /// </summary>
            public string Expiry { get; set; }

            /// <summary>
            /// Number of strikes to be used around the ATM strike
            /// </summary>
            public int Range { get; set; }

            /// <summary>
            /// List of strategy names that are active
            /// </summary>
            public List<string> SelectedColumns { get; set; }

            /// <summary>
            /// The custom strategy columns shown with this state, and the text of the shown columns
            /// (the column tree's StrategyString)
            /// </summary>
            public List<string> customstgyID { get; set; }
            public string TVString { get; set; }
        }

        #endregion
    }
}
