/*
 * Decides, row by row, which scrip master and market-watch rows this control shows, by comparing
 * each row's fields with the current state of its combo boxes and search text boxes. The currency
 * predicates test a CurrencyScripMaster against cmbScripCurrency (exact Name) and
 * cmbExpiryCurrency (Series), and test it against be and bd through fixed slices of InstrumentName
 * only when cmbExpiryCurrency sits at index 4. The cash predicates test a CashScripMaster against
 * txtIndices by prefix or containment and then require IN to be 0, and the market-watch ones test
 * ScripName against txtShowCur. Every predicate reads control state when it is called rather than
 * caching it, so its answer follows the latest selection or text, and since WPF controls check
 * thread access, calls belong on the control's UI thread.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl
    {
        #region Filter: ScripCategory_Filter_Ex_D
        /// <summary>
        /// Passes a row only when Ex is one of the listed codes, compared case-insensitively
        /// through ToUpper, and it then passes the combo checks below. A null Ex always rejects the
        /// row. Index 0 of cmbExpiryCurrency, be and bd means no restriction from that combo.
        /// </summary>
        private bool ScripCategory_Filter_Ex_D(CurrencyScripMaster masterscrip)
        {
            // Because && binds tighter than ||, each Ex != null test guards only the ToUpper call
            // paired with it, so a null Ex makes every term false instead of throwing. ToUpper
            // uses the current culture; an Ex of e, for example, becomes E and passes the second
            // term.
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D")
            {
                // SelectedIndex 0 short-circuits before GetItemAt, so Series is never read. Any
                // other index compares Series with the item's ToString by ordinal, case-sensitive
                // ==; at an index whose item text is X, only rows with Series exactly X continue.
                // An index of -1 reaches GetItemAt(-1), which throws ArgumentOutOfRangeException.
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    // The be and bd checks apply only when cmbExpiryCurrency is at index 4. Any other accepted cmbExpiryCurrency
                    // index passes the row here.
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        // Reached only at index 4 after be was either at index 0 or matched the
                        // last four characters of InstrumentName, compared case-sensitively; for
                        // ABCDEFGH that slice is EFGH. A null InstrumentName throws there, and one
                        // shorter than four characters makes Substring throw
                        // ArgumentOutOfRangeException.
                        if (bd.SelectedIndex != 0)
                        {
                            // Substring(3, 3) takes the fourth to sixth characters, so ABCDEFGH
                            // gives DEF; both sides are upper-cased, which makes this the only
                            // case-insensitive combo check. InstrumentName needs at least six
                            // characters, and a bd at -1 reaches GetItemAt(-1) and throws.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        // bd at index 0 adds no condition, so the row passes on Ex, Series and be
                        // alone.
                        return true;
                    }
                    // At index 4 a be mismatch rejects the row, and bd is then never read.
                    return false;
                }
            }
            // Reached when Ex is not accepted or Series does not match the selected expiry.
            return false;
        }
        #endregion

        #region Filter: ScripCategory_Filter_Ex_Y_I_Masters
        /// <summary>
        /// Uses the same rules as ScripCategory_Filter_Ex_D, except that the Ex codes it passes
        /// are Y, E, C and I in place of D, E and C.
        /// </summary>
        private bool ScripCategory_Filter_Ex_Y_I_Masters(CurrencyScripMaster masterscrip)
        {
            // Same guarded pattern as the D filter: each null check protects only its own ToUpper,
            // and the four terms accept Y, E, C or I.
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "Y" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "I")
            {
                // Index 0 accepts any Series, including null; other indexes need an exact,
                // case-sensitive Series match.
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    // Only index 4 goes on to the be and bd slices of InstrumentName; every other
                    // index that passed the Series test returns true here.
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        if (bd.SelectedIndex != 0)
                        {
                            // Case-insensitive match of characters four to six of InstrumentName
                            // against the bd item; fewer than six characters throw.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        return true;
                    }
                    return false;
                }
            }
            // Rows with an Ex outside Y, E, C and I, or a Series mismatch, end here.
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_Ex_D
        private bool StockModule_Filter_Ex_D(CurrencyScripMaster masterscrip)
        {
            // Ex is tested first, so a row with a rejected or null Ex is dropped before
            // cmbScripCurrency is read and cannot throw from an empty selection.
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D")
            {
                // cmbScripCurrency must have a selection, because GetItemAt(-1) throws when
                // nothing is selected.
                if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
                {
                    // Past the Name test the rules match ScripCategory_Filter_Ex_D: index 0 of
                    // cmbExpiryCurrency accepts any Series, and index 4 adds the be and bd checks.
                    if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // Upper-cases both sides, so a bd item of def matches an
                                // InstrumentName of ABCDEFGH.
                                return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                            }
                            return true;
                        }
                        // The row passed Ex, Name and Series but failed the be suffix at index 4.
                        return false;
                    }
                }
            }
            // Also reached when Name differs from the selected currency, since that branch has no
            // else.
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_Ex_Y_I_Masters
        /// <summary>
        /// Uses the same rules as StockModule_Filter_Ex_D: Name, then Ex (Y, E, C or I in place of
        /// D, E or C), Series and the index-4 checks on InstrumentName.
        /// </summary>
        private bool StockModule_Filter_Ex_Y_I_Masters(CurrencyScripMaster masterscrip)
        {
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "Y" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "I")
            {
                // Name must equal the selected item's ToString exactly, case included; with Ex
                // already accepted, a Name that differs only in case rejects the row.
                if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                    {
                        // Any accepted index other than 4 ends the checks here with true.
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // InstrumentName must have at least six characters for
                                // Substring(3, 3), or this throws.
                                return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_Ex_D
        /// <summary>
        /// Has the same order of checks as StockModule_Filter_Ex_D: Ex, then exact Name, then
        /// Series, then the index-4 slices, so for a given row and control state both return the
        /// same result.
        /// </summary>
        private bool ScripCurrency_Filter_Ex_D(CurrencyScripMaster masterscrip)
        {
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "D")
            {
                // Only rows whose Ex passed reach this read of cmbScripCurrency, so an empty
                // selection throws only when such a row exists.
                if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                    {
                        // At index 0 the Series test and the index-4 test both pass at once.
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // The bd comparison ignores case, unlike the Name, Series and be
                                // comparisons above it.
                                return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_Ex_Y_I_Masters
        /// <summary>
        /// Same rules as ScripCurrency_Filter_Ex_D, with Ex codes Y, E, C and I in place of D, E and C.
        /// </summary>
        private bool ScripCurrency_Filter_Ex_Y_I_Masters(CurrencyScripMaster masterscrip)
        {
            // Accepts Y, E, C or I; the checks that follow match ScripCurrency_Filter_Ex_D.
            if (masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "Y" || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "E") || ((masterscrip.Ex != null) && masterscrip.Ex.ToUpper() == "C") || masterscrip.Ex != null && masterscrip.Ex.ToUpper() == "I")
            {
                // Exact, case-sensitive Name match with the selected cmbScripCurrency item.
                if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                    {
                        if (cmbExpiryCurrency.SelectedIndex != 4)
                        {
                            return true;
                        }
                        else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                        {
                            if (bd.SelectedIndex != 0)
                            {
                                // Characters four to six of InstrumentName, compared with the bd
                                // item after upper-casing both.
                                return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_CurrencyMasters
        /// <summary>
        /// Passes a row only when Name equals the selected cmbScripCurrency item exactly and
        /// InstrumentName is null or empty; Ex, Series, be and bd play no part.
        /// </summary>
        private bool StockModule_Filter_CurrencyMasters(CurrencyScripMaster masterscrip)
        {
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                // IsNullOrEmpty accepts both null and an empty InstrumentName, so rows carrying
                // any instrument text, even a single space, are dropped.
                return string.IsNullOrEmpty(masterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_IndexMasters
        /// <summary>
        /// Has the same body as StockModule_Filter_CurrencyMasters: an exact Name match with the
        /// selected cmbScripCurrency item and a null or empty InstrumentName.
        /// </summary>
        private bool StockModule_Filter_IndexMasters(CurrencyScripMaster masterscrip)
        {
            // cmbScripCurrency is read for every row, so an empty selection throws from
            // GetItemAt(-1) on the first row.
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                return string.IsNullOrEmpty(masterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_FutureMasters
        /// <summary>
        /// Same rule as StockModule_Filter_CurrencyMasters: exact Name match and a null or empty
        /// InstrumentName.
        /// </summary>
        private bool StockModule_Filter_FutureMasters(CurrencyScripMaster masterscrip)
        {
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                return string.IsNullOrEmpty(masterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        #region Filter: StockModule_Filter_OptionMasters
        /// <summary>
        /// Same rule as StockModule_Filter_CurrencyMasters: exact Name match and a null or empty
        /// InstrumentName.
        /// </summary>
        private bool StockModule_Filter_OptionMasters(CurrencyScripMaster masterscrip)
        {
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                return string.IsNullOrEmpty(masterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        #region Filter: ScripCategory_Filter_CurrencyMasters
        /// <summary>
        /// Applies the cmbExpiryCurrency, be and bd rules of the Ex filters without any Ex check, so rows with a
        /// null or other Ex code can pass.
        /// </summary>
        private bool ScripCategory_Filter_CurrencyMasters(CurrencyScripMaster masterscrip)
        {
            // With no Ex or Name test this is the only gate, and index 0 sends every row straight
            // to the true below, whatever its Series, Ex or InstrumentName.
            if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex != 4)
                {
                    return true;
                }
                else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                {
                    // At index 4 a null InstrumentName throws when be is not at index 0, and, when
                    // be is at index 0, throws here once bd is not at index 0.
                    if (bd.SelectedIndex != 0)
                    {
                        return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                    }
                    return true;
                }
                // be was set and the last four characters of InstrumentName did not equal its
                // item.
                return false;
            }
            return false;
        }
        #endregion

        #region Filter: ScripCategory_Filter_IndexMasters
        /// <summary>
        /// Applies the cmbExpiryCurrency, be and bd rules without any Ex or Name check.
        /// </summary>
        private bool ScripCategory_Filter_IndexMasters(CurrencyScripMaster masterscrip)
        {
            // The body matches ScripCategory_Filter_CurrencyMasters line for line, so both return
            // the same result for the same row and control state.
            if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex != 4)
                {
                    return true;
                }
                else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                {
                    if (bd.SelectedIndex != 0)
                    {
                        // Needs an InstrumentName of six or more characters; ABCDEFGH yields DEF
                        // for the comparison.
                        return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region Filter: ScripCategory_FutureMasters_Filter
        /// <summary>
        /// Applies the cmbExpiryCurrency, be and bd rules without any Ex or Name check.
        /// </summary>
        private bool ScripCategory_FutureMasters_Filter(CurrencyScripMaster masterscrip)
        {
            // Same Series, be and bd rules as ScripCategory_Filter_CurrencyMasters;
            // cmbScripCurrency is never read, so it may have no selection.
            if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex != 4)
                {
                    return true;
                }
                else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                {
                    if (bd.SelectedIndex != 0)
                    {
                        // Case-insensitive comparison of characters four to six of InstrumentName.
                        return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region Filter: ScripCategory_OptionMasters_Filter
        /// <summary>
        /// Applies the cmbExpiryCurrency, be and bd rules without any Ex or Name check.
        /// </summary>
        private bool ScripCategory_OptionMasters_Filter(CurrencyScripMaster masterscrip)
        {
            // Same Series, be and bd rules as ScripCategory_Filter_CurrencyMasters, with no Ex or
            // Name test.
            if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex != 4)
                {
                    return true;
                }
                else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                {
                    if (bd.SelectedIndex != 0)
                    {
                        // Characters four to six of InstrumentName against the bd item, both
                        // upper-cased.
                        return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_CurrencyMasters
        /// <summary>
        /// Name must match the selected currency, then the cmbExpiryCurrency, be and bd rules apply. Ex is not
        /// checked.
        /// </summary>
        private bool ScripCurrency_Filter_CurrencyMasters(CurrencyScripMaster masterscrip)
        {
            // The Name test comes first, so cmbScripCurrency is read for every row and must have a
            // selection.
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                // Index 0 accepts any Series; any other index needs an exact match with that
                // item's text.
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        if (bd.SelectedIndex != 0)
                        {
                            // Reached only at index 4 with bd set; throws if InstrumentName is
                            // shorter than six characters.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        return true;
                    }
                    // be is set and its item did not equal the last four characters of
                    // InstrumentName.
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_IndexMasters
        /// <summary>
        /// Name match, then the cmbExpiryCurrency, be and bd rules, as in ScripCurrency_Filter_CurrencyMasters.
        /// </summary>
        private bool ScripCurrency_Filter_IndexMasters(CurrencyScripMaster masterscrip)
        {
            // Exact Name match first; rows of another currency never reach the Series test.
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        if (bd.SelectedIndex != 0)
                        {
                            // Compares characters four to six of InstrumentName with the bd item,
                            // ignoring case.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_FutureMasters
        /// <summary>
        /// Name match, then the cmbExpiryCurrency, be and bd rules, as in ScripCurrency_Filter_CurrencyMasters.
        /// </summary>
        private bool ScripCurrency_Filter_FutureMasters(CurrencyScripMaster masterscrip)
        {
            // Exact Name match first, then Series, then the index-4 checks.
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        if (bd.SelectedIndex != 0)
                        {
                            // Compares characters four to six of InstrumentName with the bd item,
                            // ignoring case.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripCurrency_Filter_OptionMasters
        /// <summary>
        /// Name match, then the cmbExpiryCurrency, be and bd rules, as in ScripCurrency_Filter_CurrencyMasters.
        /// </summary>
        private bool ScripCurrency_Filter_OptionMasters(CurrencyScripMaster masterscrip)
        {
            // Exact Name match first, then Series, then the index-4 checks.
            if (masterscrip.Name == cmbScripCurrency.Items.GetItemAt(cmbScripCurrency.SelectedIndex).ToString())
            {
                if (cmbExpiryCurrency.SelectedIndex == 0 || masterscrip.Series == cmbExpiryCurrency.Items.GetItemAt(cmbExpiryCurrency.SelectedIndex).ToString())
                {
                    if (cmbExpiryCurrency.SelectedIndex != 4)
                    {
                        return true;
                    }
                    else if (be.SelectedIndex == 0 || masterscrip.InstrumentName.Substring(masterscrip.InstrumentName.Length - 4, 4) == be.Items.GetItemAt(be.SelectedIndex).ToString())
                    {
                        if (bd.SelectedIndex != 0)
                        {
                            // Compares characters four to six of InstrumentName with the bd item,
                            // ignoring case.
                            return masterscrip.InstrumentName.Substring(3, 3).ToUpper() == bd.Items.GetItemAt(bd.SelectedIndex).ToString().ToUpper();
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region Filter: MarketWatchScript_Filter
        /// <summary>
        /// Substring match on StockName that ignores case by upper-casing both sides. An empty
        /// txtShowCur.Text matches every row. A null StockName throws.
        /// </summary>
        private bool MarketWatchScript_Filter(MarketWatchItem marketwatchscrip)
        {
            // ScripName and the search text are both upper-cased with the current culture, and
            // Contains then compares ordinally, so a search of ab matches a ScripName of XABY. A
            // null ScripName throws NullReferenceException.
            return ((marketwatchscrip.ScripName).ToUpper().Contains(txtShowCur.Text.ToUpper()));
        }
        #endregion

        #region Filter: MarketWatch_ScriptCode_Filter
        /// <summary>
        /// Tests ScripName with the same rule as MarketWatchScript_Filter, so both return the same
        /// result for a row.
        /// </summary>
        private bool MarketWatch_ScriptCode_Filter(MarketWatchItem marketwatchscrip)
        {
            return ((marketwatchscrip.ScripName).ToUpper().Contains(txtShowCur.Text.ToUpper()));
        }
        #endregion

        #region Filter: MarketWatch_ExchangeCode_Filter
        /// <summary>
        /// Tests ScripName with the same rule as MarketWatchScript_Filter, so both return the same
        /// result for a row.
        /// </summary>
        private bool MarketWatch_ExchangeCode_Filter(MarketWatchItem marketwatchscrip)
        {
            return ((marketwatchscrip.ScripName).ToUpper().Contains(txtShowCur.Text.ToUpper()));
        }
        #endregion

        #region Filter: FullStockName_Filter
        /// <summary>
        /// Passes a cash row whose CompanyName begins with txtIndices.Text, ignoring case by
        /// ordinal comparison, and whose IN is 0. An empty search text is a prefix of every string,
        /// so every row with IN equal to 0 passes; a null CompanyName throws.
        /// </summary>
        private bool FullStockName_Filter(CashScripMaster indexmasterscrip)
        {
            if (indexmasterscrip.CompanyName.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase))
            {
                // A prefix match is not enough: a row with any nonzero IN is dropped.
                return indexmasterscrip.IN == 0;
            }
            return false;
        }
        #endregion

        #region Filter: SymbolCode_Filter
        /// <summary>
        /// Same rule as FullStockName_Filter, applied to ScripCode: a case-insensitive prefix match
        /// and then IN equal to 0.
        /// </summary>
        private bool SymbolCode_Filter(CashScripMaster indexmasterscrip)
        {
            if (indexmasterscrip.ScripCode.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase))
            {
                return indexmasterscrip.IN == 0;
            }
            return false;
        }
        #endregion

        #region Filter: Indices_Filter
        /// <summary>
        /// Passes only rows whose Symbol, but not ScripCode, starts with the search text, so on the
        /// same text it never passes a row that SymbolCode_Filter passes. With text ab, ScripCode
        /// XAB1 and Symbol ABC, the ScripCode test fails, the Symbol test passes ignoring case, and
        /// IN decides. An empty text is a prefix of every ScripCode, so it rejects all rows.
        /// </summary>
        private bool Indices_Filter(CashScripMaster indexmasterscrip)
        {
            if (indexmasterscrip.ScripCode.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase) == false)
            {
                if (indexmasterscrip.Symbol.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return indexmasterscrip.IN == 0;
                }
            }
            return false;
        }
        #endregion

        #region Filter: ScripSearch_Filter
        /// <summary>
        /// Catches rows the prefix filters miss: neither ScripCode nor Symbol may begin with the
        /// text, ignoring case, but one of them must contain it. Contains here is ordinal and
        /// case-sensitive, so text AB finds Symbol XABY but not xaby. An empty text rejects every
        /// row because it is a prefix of each ScripCode.
        /// </summary>
        private bool ScripSearch_Filter(CashScripMaster masterscrip)
        {
            if (!(masterscrip.ScripCode.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase)))
            {
                if (!((masterscrip.Symbol.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase))))
                {
                    // Symbol is checked before ScripCode, and the || skips ScripCode once Symbol
                    // contains the text.
                    if ((masterscrip.Symbol.Contains(txtIndices.Text)) || (masterscrip.ScripCode.Contains(txtIndices.Text)))
                    {
                        return masterscrip.IN == 0;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Filter: FullSymbolname_Filter_Indices
        /// <summary>
        /// Passes a currency row whose FullName begins with the text, ignoring case, or whose
        /// ScripCode contains it case-sensitively, and whose InstrumentName is null or empty. The
        /// || skips ScripCode once FullName matches, so a null ScripCode throws only on rows whose
        /// FullName fails.
        /// </summary>
        private bool FullSymbolname_Filter_Indices(CurrencyScripMaster currencymasterscrip)
        {
            if (currencymasterscrip.FullName.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase) || (currencymasterscrip.ScripCode.Contains(txtIndices.Text)))
            {
                return string.IsNullOrEmpty(currencymasterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        #region Filter: Symbol_Filter_Indices
        /// <summary>
        /// The prefix test ignores case while Contains does not, so text ab passes ScripCode ABX
        /// through StartsWith and Xab through Contains, but not XAB. Rows must also have a null or
        /// empty InstrumentName.
        /// </summary>
        private bool Symbol_Filter_Indices(CurrencyScripMaster currencymasterscrip)
        {
            if (currencymasterscrip.ScripCode.StartsWith(txtIndices.Text, StringComparison.OrdinalIgnoreCase) || (currencymasterscrip.ScripCode.Contains(txtIndices.Text)))
            {
                return string.IsNullOrEmpty(currencymasterscrip.InstrumentName);
            }
            return false;
        }
        #endregion

        private void AddScripControl_Initialized()
        {
            InitDataView();
        }
    }
}
