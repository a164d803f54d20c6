/*
 * Sets which columns of `ti` are visible, where they sit and whether the user can reach them from
 * the column customization form, based on the product type string in `currentProductType`.
 * SetColumnVisible is the full rebuild: it hides every column and withdraws it from the
 * customization form, re-enables a fixed list of field names with explicit visible indexes, then
 * hides a few more per product type. RemoveColumnVisible re-shows the same list without the reset
 * or the reindexing, restores several headers, applies a similar per-type hide, and finally
 * appends a descending sort on LTT. DisableColumnVisible only hides every column. The two larger
 * methods catch any exception and report it through GeneralEvents, with message IDs 7 and 8
 * respectively.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.Research.Classes;
using System.Windows.Resources;


namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCResearchWat.xaml
    /// </summary>
    public partial class UCResearchWat : UserControl
    {
        /// <summary>
        /// Every column is first hidden, so only the field names listed below can end up visible. A
        /// name whose lookup returns null is skipped, so a field absent from `ti` causes no error.
        /// Each property change repeats the lookup by field name rather than holding the column in
        /// a local.
        /// </summary>
        private void SetColumnVisible()
        {
            // An exception anywhere stops the remaining steps and is reported with ID 7 below.
            // Columns changed before the failure keep their new state, which can leave a partial
            // layout.
            try
            {
                // Clearing both Visible and ShowInCustomizationForm on every column means a column
                // left visible by an earlier product type does not linger. It also cannot be
                // re-added through the customization form unless a step below enables it again.
                for (int i = 0; i < ti.Columns.Count; i++)
                {
                    ti.Columns[i].Visible = false;
                    ti.Columns[i].ShowInCustomizationForm = false;
                }

                // indexImg is given an empty header and VisibleIndex 0, which makes it the
                // left-most column.
                if (ti.GetColumnByFieldNameSafe("indexImg") != null)
                {
                    ti.GetColumnByFieldNameSafe("indexImg").Header = "";
                    ti.GetColumnByFieldNameSafe("indexImg").Visible = true;
                    ti.GetColumnByFieldNameSafe("indexImg").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("indexImg").VisibleIndex = 0;
                }

                // The VisibleIndex values assigned from here on set the left-to-right order of the
                // shown columns. ScripCode takes 1, ScripShortName 2, LTP 3, and so on up to
                // Low52Week at 17.
                if (ti.GetColumnByFieldNameSafe("ScripCode") != null)
                {
                    ti.GetColumnByFieldNameSafe("ScripCode").Visible = true;
                    ti.GetColumnByFieldNameSafe("ScripCode").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("ScripCode").VisibleIndex = 1;
                }

                if (ti.GetColumnByFieldNameSafe("ScripShortName") != null)
                {
                    ti.GetColumnByFieldNameSafe("ScripShortName").Visible = true;
                    ti.GetColumnByFieldNameSafe("ScripShortName").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("ScripShortName").VisibleIndex = 2;
                }

                if (ti.GetColumnByFieldNameSafe("LTP") != null)
                {
                    ti.GetColumnByFieldNameSafe("LTP").Visible = true;
                    ti.GetColumnByFieldNameSafe("LTP").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("LTP").VisibleIndex = 3;
                }

                if (ti.GetColumnByFieldNameSafe("Scripname") != null)
                {
                    ti.GetColumnByFieldNameSafe("Scripname").Visible = true;
                    ti.GetColumnByFieldNameSafe("Scripname").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Scripname").VisibleIndex = 4;
                }

                if (ti.GetColumnByFieldNameSafe("CHANGE") != null)
                {
                    ti.GetColumnByFieldNameSafe("CHANGE").Visible = true;
                    ti.GetColumnByFieldNameSafe("CHANGE").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("CHANGE").VisibleIndex = 5;
                }

                if (ti.GetColumnByFieldNameSafe("Volume") != null)
                {
                    ti.GetColumnByFieldNameSafe("Volume").Visible = true;
                    ti.GetColumnByFieldNameSafe("Volume").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Volume").VisibleIndex = 6;
                }

                if (ti.GetColumnByFieldNameSafe("BP") != null)
                {
                    ti.GetColumnByFieldNameSafe("BP").Visible = true;
                    ti.GetColumnByFieldNameSafe("BP").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("BP").VisibleIndex = 7;
                }

                if (ti.GetColumnByFieldNameSafe("BQ") != null)
                {
                    ti.GetColumnByFieldNameSafe("BQ").Visible = true;
                    ti.GetColumnByFieldNameSafe("BQ").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("BQ").VisibleIndex = 8;
                }

                if (ti.GetColumnByFieldNameSafe("SP") != null)
                {
                    ti.GetColumnByFieldNameSafe("SP").Visible = true;
                    ti.GetColumnByFieldNameSafe("SP").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("SP").VisibleIndex = 9;
                }

                if (ti.GetColumnByFieldNameSafe("SQ") != null)
                {
                    ti.GetColumnByFieldNameSafe("SQ").Visible = true;
                    ti.GetColumnByFieldNameSafe("SQ").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("SQ").VisibleIndex = 10;
                }

                // The EPS header is set explicitly to "EPS" whatever value it held before. Its
                // siblings in this method keep whatever header they already have.
                if (ti.GetColumnByFieldNameSafe("EPS") != null)
                {
                    ti.GetColumnByFieldNameSafe("EPS").Header = "EPS";
                    ti.GetColumnByFieldNameSafe("EPS").Visible = true;
                    ti.GetColumnByFieldNameSafe("EPS").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("EPS").VisibleIndex = 11;
                }

                if (ti.GetColumnByFieldNameSafe("Dividend") != null)
                {
                    ti.GetColumnByFieldNameSafe("Dividend").Visible = true;
                    ti.GetColumnByFieldNameSafe("Dividend").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Dividend").VisibleIndex = 12;
                }

                if (ti.GetColumnByFieldNameSafe("Dividend_Flag") != null)
                {
                    ti.GetColumnByFieldNameSafe("Dividend_Flag").Visible = true;
                    ti.GetColumnByFieldNameSafe("Dividend_Flag").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Dividend_Flag").VisibleIndex = 14;
                }

                if (ti.GetColumnByFieldNameSafe("LTT") != null)
                {
                    ti.GetColumnByFieldNameSafe("LTT").Visible = true;
                    ti.GetColumnByFieldNameSafe("LTT").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("LTT").VisibleIndex = 15;
                }

                if (ti.GetColumnByFieldNameSafe("AvgPri") != null)
                {
                    ti.GetColumnByFieldNameSafe("AvgPri").Visible = true;
                    ti.GetColumnByFieldNameSafe("AvgPri").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("AvgPri").VisibleIndex = 16;
                }
                if (ti.GetColumnByFieldNameSafe("Low52Week") != null)
                {
                    ti.GetColumnByFieldNameSafe("Low52Week").Visible = true;
                    ti.GetColumnByFieldNameSafe("Low52Week").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Low52Week").VisibleIndex = 17;
                }

                // When no product type is set, no per-type hiding runs and every listed column
                // that exists stays visible.
                if (currentProductType != null)
                {
                    // Cases are matched by exact, case-sensitive string comparison. "currency" and
                    // "CURRENCY" therefore take different branches, and an unlisted spelling such
                    // as "Equity" matches no case and hides nothing. For "EQUITY", for example,
                    // everything listed above stays shown except BP.
                    switch (currentProductType)
                    {
                        case "CALL":
                        case "PUT":
                        case "CONDITIONAL":
                            // For CALL, PUT and CONDITIONAL, ScripCode and BP are hidden again and
                            // also withdrawn from the customization form, so the user cannot bring
                            // them back.
                            if (ti.GetColumnByFieldNameSafe("ScripCode") != null)
                            {
                                ti.GetColumnByFieldNameSafe("ScripCode").Visible = false;
                                ti.GetColumnByFieldNameSafe("ScripCode").ShowInCustomizationForm = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                                ti.GetColumnByFieldNameSafe("BP").ShowInCustomizationForm = false;
                            }
                            // CONDITIONAL also shows ExpiryDate at index 18 under the header
                            // "Action" with a template from the control's resources. For every
                            // other type ExpiryDate stays hidden by the initial reset loop.
                            if (currentProductType.Equals("CONDITIONAL"))
                            {
                                if (ti.GetColumnByFieldNameSafe("ExpiryDate") != null)
                                {
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").Visible = true;
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").ShowInCustomizationForm = true;
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").VisibleIndex = 18;
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").Header = "Action";
                                    // The template is cleared before it is reassigned. If the
                                    // "shareActionDataTemplate" resource is missing or is not a
                                    // DataTemplate, the `as` cast yields null and the column is
                                    // left with no custom cell template.
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").CellTemplate = null;
                                    ti.GetColumnByFieldNameSafe("ExpiryDate").CellTemplate = Resources["shareActionDataTemplate"] as DataTemplate;
                                }
                            }
                            break;

                        // Lower-case "currency" hides the BQ, SP and SQ columns, while upper-case
                        // "CURRENCY" is handled in the branch below and hides only BP.
                        case "currency":
                            if (ti.GetColumnByFieldNameSafe("BQ") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BQ").Visible = false;
                                ti.GetColumnByFieldNameSafe("BQ").ShowInCustomizationForm = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("SP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("SP").Visible = false;
                                ti.GetColumnByFieldNameSafe("SP").ShowInCustomizationForm = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("SQ") != null)
                            {
                                ti.GetColumnByFieldNameSafe("SQ").Visible = false;
                                ti.GetColumnByFieldNameSafe("SQ").ShowInCustomizationForm = false;
                            }
                            break;

                        // Each of these types, including both spellings of equity and derivative,
                        // removes only BP from view and from the customization form.
                        case "EQUITY":
                        case "equity":
                        case "DERIVATIVE":
                        case "derivative":
                        case "DERIVATIVES":
                        case "CURRENCY":
                        case "COMMODITY":
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                                ti.GetColumnByFieldNameSafe("BP").ShowInCustomizationForm = false;
                            }
                            break;

                        // digitalcontent hides BP, LTT and AvgPri and withdraws them from the
                        // customization form.
                        case "digitalcontent":
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                                ti.GetColumnByFieldNameSafe("BP").ShowInCustomizationForm = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("LTT") != null)
                            {
                                ti.GetColumnByFieldNameSafe("LTT").Visible = false;
                                ti.GetColumnByFieldNameSafe("LTT").ShowInCustomizationForm = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("AvgPri") != null)
                            {
                                ti.GetColumnByFieldNameSafe("AvgPri").Visible = false;
                                ti.GetColumnByFieldNameSafe("AvgPri").ShowInCustomizationForm = false;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is consumed here and the caller continues normally with whatever
                // layout was reached.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.GenerateMessage("Information Message.ID - 7", ex);
            }
        }


        /// <summary>
        /// Only Visible is cleared; ShowInCustomizationForm keeps its current value, so columns
        /// that were offered in the customization form can still be re-added there. There is no
        /// try/catch, so any exception reaches the caller.
        /// </summary>
        private void DisableColumnVisible()
        {
            for (int i = 0; i < ti.Columns.Count; i++)
            {
                ti.Columns[i].Visible = false;
            }
        }

        /// <summary>
        /// Unlike SetColumnVisible, this method does not hide all columns first and assigns no
        /// VisibleIndex. Columns outside the list keep their current visibility, and shown columns
        /// keep their current order. ShowInCustomizationForm is set only for Dividend,
        /// Dividend_Flag, LTT, AvgPri and Low52Week; every other column keeps its earlier
        /// customization-form setting.
        /// </summary>
        private void RemoveColumnVisible()
        {
            // An exception stops the remaining steps, including the LTT sort at the end, and is
            // reported with ID 8.
            try
            {
                // indexImg is made visible with an empty header, matching the rebuild in
                // SetColumnVisible but without pinning it to index 0.
                if (ti.GetColumnByFieldNameSafe("indexImg") != null)
                {
                    ti.GetColumnByFieldNameSafe("indexImg").Header = "";
                    ti.GetColumnByFieldNameSafe("indexImg").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("ScripCode") != null)
                {
                    ti.GetColumnByFieldNameSafe("ScripCode").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("ScripShortName") != null)
                {
                    ti.GetColumnByFieldNameSafe("ScripShortName").Visible = true;
                }

                // From here several headers are written back to the field name itself: LTP,
                // Volume, BQ, SP, SQ, EPS, LTT, AvgPri and Low52Week. Columns not in that group
                // keep whatever header they already carry.
                if (ti.GetColumnByFieldNameSafe("LTP") != null)
                {
                    ti.GetColumnByFieldNameSafe("LTP").Visible = true;
                    ti.GetColumnByFieldNameSafe("LTP").Header = "LTP";
                }

                if (ti.GetColumnByFieldNameSafe("Scripname") != null)
                {
                    ti.GetColumnByFieldNameSafe("Scripname").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("CHANGE") != null)
                {
                    ti.GetColumnByFieldNameSafe("CHANGE").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("Volume") != null)
                {
                    ti.GetColumnByFieldNameSafe("Volume").Visible = true;
                    ti.GetColumnByFieldNameSafe("Volume").Header = "Volume";
                }

                if (ti.GetColumnByFieldNameSafe("BP") != null)
                {
                    ti.GetColumnByFieldNameSafe("BP").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("BQ") != null)
                {
                    ti.GetColumnByFieldNameSafe("BQ").Header = "BQ";
                    ti.GetColumnByFieldNameSafe("BQ").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("SP") != null)
                {
                    ti.GetColumnByFieldNameSafe("SP").Header = "SP";
                    ti.GetColumnByFieldNameSafe("SP").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("SQ") != null)
                {
                    ti.GetColumnByFieldNameSafe("SQ").Visible = true;
                    ti.GetColumnByFieldNameSafe("SQ").Header = "SQ";
                }

                if (ti.GetColumnByFieldNameSafe("EPS") != null)
                {
                    ti.GetColumnByFieldNameSafe("EPS").Header = "EPS";
                    ti.GetColumnByFieldNameSafe("EPS").Visible = true;
                }

                // These last five columns are also offered again in the customization form before
                // being shown, which the earlier columns in this method are not.
                if (ti.GetColumnByFieldNameSafe("Dividend") != null)
                {
                    ti.GetColumnByFieldNameSafe("Dividend").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Dividend").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("Dividend_Flag") != null)
                {
                    ti.GetColumnByFieldNameSafe("Dividend_Flag").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Dividend_Flag").Visible = true;
                }

                if (ti.GetColumnByFieldNameSafe("LTT") != null)
                {
                    ti.GetColumnByFieldNameSafe("LTT").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("LTT").Visible = true;
                    ti.GetColumnByFieldNameSafe("LTT").Header = "LTT";
                }

                if (ti.GetColumnByFieldNameSafe("AvgPri") != null)
                {
                    ti.GetColumnByFieldNameSafe("AvgPri").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("AvgPri").Visible = true;
                    ti.GetColumnByFieldNameSafe("AvgPri").Header = "AvgPri";
                }

                if (ti.GetColumnByFieldNameSafe("Low52Week") != null)
                {
                    ti.GetColumnByFieldNameSafe("Low52Week").ShowInCustomizationForm = true;
                    ti.GetColumnByFieldNameSafe("Low52Week").Visible = true;
                    ti.GetColumnByFieldNameSafe("Low52Week").Header = "Low52Week";
                }

                // The case table matches the one in SetColumnVisible, but hiding here touches only
                // Visible. A column hidden here stays in the customization form if it was already
                // there, so the user can show it again.
                if (currentProductType != null)
                {
                    switch (currentProductType)
                    {
                        // Unlike SetColumnVisible, CONDITIONAL has no ExpiryDate step here, so
                        // that column keeps whatever visibility, header and template it already
                        // has.
                        case "CALL":
                        case "PUT":
                        case "CONDITIONAL":
                            if (ti.GetColumnByFieldNameSafe("ScripCode") != null)
                            {
                                ti.GetColumnByFieldNameSafe("ScripCode").Visible = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                            }
                            break;

                        // As in SetColumnVisible, lower-case "currency" hides BQ, SP and SQ, while
                        // upper-case "CURRENCY" falls into the next branch and hides only BP.
                        case "currency":
                            if (ti.GetColumnByFieldNameSafe("BQ") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BQ").Visible = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("SP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("SP").Visible = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("SQ") != null)
                            {
                                ti.GetColumnByFieldNameSafe("SQ").Visible = false;
                            }
                            break;

                        case "EQUITY":
                        case "equity":
                        case "DERIVATIVE":
                        case "derivative":
                        case "DERIVATIVES":
                        case "CURRENCY":
                        case "COMMODITY":
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                            }
                            break;

                        // digitalcontent hides the same three columns as in SetColumnVisible, in a
                        // different order, with no effect on the result.
                        case "digitalcontent":
                            if (ti.GetColumnByFieldNameSafe("LTT") != null)
                            {
                                ti.GetColumnByFieldNameSafe("LTT").Visible = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("BP") != null)
                            {
                                ti.GetColumnByFieldNameSafe("BP").Visible = false;
                            }
                            if (ti.GetColumnByFieldNameSafe("AvgPri") != null)
                            {
                                ti.GetColumnByFieldNameSafe("AvgPri").Visible = false;
                            }
                            break;
                    }
                }

                // The sort is added whenever the LTT column exists, even when the digitalcontent
                // branch has just hidden it. AddRange appends to the entries already in SortInfo
                // instead of replacing them, so any earlier sort stays in place ahead of this one.
                if (ti.GetColumnByFieldNameSafe("LTT") != null)
                {
                    ti.SortInfo.AddRange(new GridSortInfo[] { new GridSortInfo("LTT", ListSortDirection.Descending) });
                }
            }
            catch (Exception ex)
            {
                // As with ID 7 above, the exception is consumed and the caller is not told that
                // the layout may be incomplete.
                GeneralEvents.Reference.GenerateMessage("Information Message.ID - 8", ex);
            }
        }
    }
}
