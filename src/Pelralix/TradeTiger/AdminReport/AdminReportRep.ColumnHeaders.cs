/*
 * Sets captions, order and visibility for the columns of the grid dy in this report control, which
 * has an order layout, an alternate layout and a default caption set. ArrangeOrderColumns with
 * SetOrderColumnHeaders and ArrangeAlternateColumns with SetAlternateColumnHeaders work on the
 * same columns, one pair placing and hiding them and the other setting their captions. Each method
 * looks columns up by name in dy.Columns and chooses between the CustID and S2kID identity columns
 * from Global.UserSettings.Reference. Each method runs inside one try block, so a failed or null
 * lookup ends that method early, and the error is only logged.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using System;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Sets the default captions and the identity column choice. It only changes Header and
        /// Visible and never moves a column, so any position set earlier stays as it is.
        /// </summary>
        private void SetDefaultColumnHeaders()
        {
            try
            {
                // GridColumnLtp is the marker the code checks for. If the grid has no column by
                // that name, the method returns before it changes anything, including the
                // CustID/S2kID visibility.
                if (dy.Columns["GridColumnLtp"] == null)
                {
                    return;
                }
                // CustID is checked first, so when both flags are true the CustID column is shown
                // and S2kID is hidden. When both flags are false, neither column's visibility is
                // touched and both keep their previous state.
                if (Global.UserSettings.Reference.CustID)
                {
                    dy.Columns["GridColumnCustID"].Header = "User Name";
                    dy.Columns["GridColumnCustID"].Visible = true;
                    dy.Columns["GridColumnS2kID"].Visible = false;
                }
                else if (Global.UserSettings.Reference.S2kID)
                {
                    dy.Columns["GridColumnS2kID"].Header = "S2KID";
                    dy.Columns["GridColumnCustID"].Visible = false;
                    dy.Columns["GridColumnS2kID"].Visible = true;
                }
                // From here on each lookup is unguarded. If a name is missing, the null result
                // throws inside the try, and every caption after it in this list is left
                // unchanged.
                dy.Columns["GridColumnLtp"].Header = "GridColumnLtp";
                dy.Columns["GridColumnValidity"].Header = "Validity";
                dy.Columns["GridColumnUserName"].Header = "User Name";
                dy.Columns["GridColumn1273"].Header = "User Name";
                // This runs after the branch above, so the CustID caption is "User Name" whichever
                // flag was set. The S2kID caption keeps the value from the branch, or whatever it
                // had before.
                dy.Columns["GridColumnCustID"].Header = "User Name";
                dy.Columns["GridColumnUserGroup"].Header = "User Group";
                dy.Columns["GridColumnRuleName"].Header = "Rule Name";
                dy.Columns["GridColumnInstrumentType2"].Header = "Instru.Type2";
                dy.Columns["GridColumnTokenName"].Header = "Header17209";
                dy.Columns["GridColumn16611"].Header = "Asset Token";
                dy.Columns["GridColumnTime"].Header = "Order Time";
                dy.Columns["GridColumn13523"].Header = "Header17276";
                dy.Columns["GridColumnIP"].Header = "IP";
                dy.Columns["GridColumn16682"].Header = "Header17324";
                dy.Columns["GridColumn16705"].Header = "Header17351";
                dy.Columns["GridColumnStatus"].Header = "Status";
                dy.Columns["GridColumnProductType"].Header = "Product Type";
                dy.Columns["GridColumnSchemeCode"].Header = "Code";
                dy.Columns["GridColumn16749"].Header = "Header17461";
                dy.Columns["GridColumn13542"].Header = "Header17492";
                dy.Columns["GridColumn16780"].Header = "Header17527";
                dy.Columns["GridColumn16817"].Header = "Header17562";
                dy.Columns["GridColumnTriggerPrice"].Header = "GridColumnTriggerPrice";
                dy.Columns["GridColumn16894"].Header = "Gtt Status";
                dy.Columns["GridColumnOrderType"].Header = "Order Type";
                dy.Columns["GridColumn9930"].Header = "Header17639";
                // This is one of only two guarded lookups in this list. A grid without
                // GridColumnAmountUsed skips this caption and still gets the ones that follow.
                if (dy.Columns["GridColumnAmountUsed"] != null)
                {
                    dy.Columns["GridColumnAmountUsed"].Header = "Amount Used";
                }
                dy.Columns["GridColumnGttMarketRate"].Header = "Gtt Market Rate";
                dy.Columns["GridColumnTradeNo"].Header = "Trade No";
                dy.Columns["GridColumn16947"].Header = "Header17712";
                dy.Columns["GridColumn16970"].Header = "Header17735";
                // Guarded like GridColumnAmountUsed, so a missing GridColumn16993 does not stop
                // the last two captions.
                if (dy.Columns["GridColumn16993"] != null)
                {
                    dy.Columns["GridColumn16993"].Header = "Header17758";
                }
                dy.Columns["GridColumn13652"].Header = "Header17781";
                dy.Columns["GridColumn1294"].Header = "Header17814";
            }
            catch (System.Exception ex)
            {
                // The message starts with the method name and joins the exception message and
                // stack trace with no separator. The exception is not rethrown, so the caller
                // carries on with the grid partly updated.
                LogError(string.Concat("SetDefaultColumnHeaders ExceptionTrace: ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Places the order-layout columns by VisibleIndex, then hides the columns not shown by
        /// default. Unlike SetDefaultColumnHeaders, it does not first check that GridColumnLtp
        /// exists.
        /// </summary>
        private void ArrangeOrderColumns()
        {
            try
            {
                // The lookup is unguarded, so if GridColumnLtp is missing the exception is logged
                // and no column in this method is placed or hidden.
                dy.Columns["GridColumnLtp"].VisibleIndex = 0;
                dy.Columns["GridColumnLTT"].VisibleIndex = 1;
                dy.Columns["GridColumnPrice"].VisibleIndex = 2;
                dy.Columns["GridColumnUserName"].VisibleIndex = 3;
                // Slot 4 goes to whichever identity column the flags choose, with CustID winning
                // when both are set. If neither flag is set, slot 4 is not assigned here.
                if (Global.UserSettings.Reference.CustID)
                {
                    dy.Columns["GridColumnCustID"].VisibleIndex = 4;
                    dy.Columns["GridColumnCustID"].Visible = true;
                    dy.Columns["GridColumnS2kID"].Visible = false;
                }
                else if (Global.UserSettings.Reference.S2kID)
                {
                    dy.Columns["GridColumnS2kID"].VisibleIndex = 4;
                    dy.Columns["GridColumnCustID"].Visible = false;
                    dy.Columns["GridColumnS2kID"].Visible = true;
                }
                dy.Columns["GridColumnUserGroup"].VisibleIndex = 5;
                dy.Columns["GridColumnRuleName"].VisibleIndex = 6;
                dy.Columns["GridColumnInstrumentType2"].VisibleIndex = 7;
                dy.Columns["GridColumnTokenName"].VisibleIndex = 8;
                dy.Columns["GridColumnAssetToken"].VisibleIndex = 9;
                dy.Columns["GridColumnTime"].VisibleIndex = 10;
                dy.Columns["GridColumnRuleHitTime"].VisibleIndex = 11;
                dy.Columns["GridColumnStatus"].VisibleIndex = 12;
                dy.Columns["GridColumnIP"].VisibleIndex = 13;
                dy.Columns["GridColumnServerLTP"].VisibleIndex = 14;
                dy.Columns["GridColumnOrderSource"].VisibleIndex = 15;
                dy.Columns["GridColumnProductType"].VisibleIndex = 16;
                dy.Columns["GridColumnClientType"].VisibleIndex = 17;
                dy.Columns["GridColumnSchemeCode"].VisibleIndex = 18;
                dy.Columns["GridColumnOrderNumber"].VisibleIndex = 19;
                dy.Columns["GridColumnOrderVersion"].VisibleIndex = 20;
                dy.Columns["GridColumnLimitPrice"].VisibleIndex = 21;
                dy.Columns["GridColumnTriggerPrice"].VisibleIndex = 22;
                dy.Columns["GridColumnOrderType"].VisibleIndex = 23;
                dy.Columns["GridColumnValidity"].VisibleIndex = 24;
                dy.Columns["GridColumnDiscQty"].VisibleIndex = 25;
                dy.Columns["GridColumnGTTFlag"].VisibleIndex = 26;
                dy.Columns["GridColumnTradedTime"].VisibleIndex = 27;
                dy.Columns["GridColumnGTTTime"].VisibleIndex = 28;
                dy.Columns["GridColumnGTTEndDateTime"].VisibleIndex = 29;
                dy.Columns["GridColumnGTTLimitPrice"].VisibleIndex = 30;
                dy.Columns["GridColumnGTTStatus"].VisibleIndex = 31;
                dy.Columns["GridColumnGttMarketRate"].VisibleIndex = 32;
                dy.Columns["GridColumnTradeNo"].VisibleIndex = 33;
                // These five quantity columns are given positions 35 to 39 and then hidden further
                // down. Their place in the order is recorded even though they start out hidden.
                dy.Columns["GridColumnTradedQty"].VisibleIndex = 35;
                dy.Columns["GridColumnPendingQty"].VisibleIndex = 36;
                dy.Columns["GridColumnOrderQuantity"].VisibleIndex = 37;
                dy.Columns["GridColumnCancelledQty"].VisibleIndex = 38;
                dy.Columns["GridColumnDiscReceived"].VisibleIndex = 39;
                // Guarded, so a grid without GridColumnAmountUsed still runs the hiding steps
                // below.
                if (dy.Columns["GridColumnAmountUsed"] != null)
                {
                    dy.Columns["GridColumnAmountUsed"].VisibleIndex = 40;
                }
                // The presence of TestColumn decides whether GridColumn1273 and GridColumn1294 are
                // hidden too. Those two lookups are unguarded inside the block. TestColumn is also
                // taken out of the column chooser.
                if (dy.Columns["TestColumn"] != null)
                {
                    dy.Columns["TestColumn"].Visible = false;
                    dy.Columns["TestColumn"].ShowInColumnChooser = false;
                    dy.Columns["GridColumn1273"].Visible = false;
                    dy.Columns["GridColumn1294"].Visible = false;
                }
                // These are only set to not visible. ShowInColumnChooser is not changed here,
                // unlike TestColumn and GridColumnRefreshButton.
                dy.Columns["GridColumnTradedQty"].Visible = false;
                dy.Columns["GridColumnPendingQty"].Visible = false;
                dy.Columns["GridColumnOrderQuantity"].Visible = false;
                dy.Columns["GridColumnCancelledQty"].Visible = false;
                dy.Columns["GridColumnDiscReceived"].Visible = false;
                // The same hiding applies to this block of numbered columns. Each lookup is
                // unguarded, so a missing name stops the rest of the list and the refresh-button
                // step.
                dy.Columns["GridColumn18245"].Visible = false;
                dy.Columns["GridColumn18252"].Visible = false;
                dy.Columns["GridColumn18261"].Visible = false;
                dy.Columns["GridColumn18286"].Visible = false;
                dy.Columns["GridColumn18305"].Visible = false;
                dy.Columns["GridColumn13542"].Visible = false;
                dy.Columns["GridColumn16780"].Visible = false;
                dy.Columns["GridColumn16947"].Visible = false;
                dy.Columns["GridColumn16970"].Visible = false;
                dy.Columns["GridColumn18334"].Visible = false;
                dy.Columns["GridColumn13611"].Visible = false;
                dy.Columns["GridColumn16749"].Visible = false;
                dy.Columns["GridColumn18363"].Visible = false;
                dy.Columns["GridColumn18392"].Visible = false;
                dy.Columns["GridColumn18433"].Visible = false;
                dy.Columns["GridColumn18474"].Visible = false;
                dy.Columns["GridColumn18499"].Visible = false;
                dy.Columns["GridColumn18524"].Visible = false;
                // Guarded, so a grid without a refresh-button column just skips this step. When
                // the column exists, it is hidden and kept out of the column chooser.
                if (dy.Columns["GridColumnRefreshButton"] != null)
                {
                    dy.Columns["GridColumnRefreshButton"].Visible = false;
                    dy.Columns["GridColumnRefreshButton"].ShowInColumnChooser = false;
                }
            }
            catch (System.Exception ex)
            {
                // Logged with this method's name, the same way as the other methods. Columns
                // placed or hidden before the failing lookup keep their new state.
                LogError(string.Concat("ArrangeOrderColumns ExceptionTrace: ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Sets the captions for the columns that ArrangeOrderColumns places. It changes no
        /// position or visibility, so it can run before or after that method with the same result.
        /// </summary>
        private void SetOrderColumnHeaders()
        {
            try
            {
                dy.Columns["GridColumnPrice"].Header = "Price";
                dy.Columns["GridColumnUserName"].Header = "User Name";
                // Only the identity column chosen by the flags gets a caption here, with CustID
                // checked first. If neither flag is set, both identity captions are left as they
                // were.
                if (Global.UserSettings.Reference.CustID)
                {
                    dy.Columns["GridColumnCustID"].Header = "User Name";
                }
                else if (Global.UserSettings.Reference.S2kID)
                {
                    dy.Columns["GridColumnS2kID"].Header = "S2KID";
                }
                dy.Columns["GridColumnUserGroup"].Header = "User Group";
                dy.Columns["GridColumnRuleName"].Header = "Rule Name";
                dy.Columns["GridColumnInstrumentType2"].Header = "Instru.Type2";
                dy.Columns["GridColumnTokenName"].Header = "Token Name";
                dy.Columns["GridColumnAssetToken"].Header = "Asset Token";
                dy.Columns["GridColumnTime"].Header = "Order Time";
                dy.Columns["GridColumnRuleHitTime"].Header = "Rule Hit Time";
                dy.Columns["GridColumnIP"].Header = "IP";
                dy.Columns["GridColumnServerLTP"].Header = "Server LTP";
                dy.Columns["GridColumnOrderSource"].Header = "Order Source";
                dy.Columns["GridColumnStatus"].Header = "Status";
                dy.Columns["GridColumnProductType"].Header = "Product Type";
                dy.Columns["GridColumnClientType"].Header = "Client Type";
                dy.Columns["GridColumnSchemeCode"].Header = "Code";
                dy.Columns["GridColumnOrderNumber"].Header = "Order Number";
                dy.Columns["GridColumnValidity"].Header = "Validity";
                dy.Columns["GridColumnOrderType"].Header = "Order Type";
                dy.Columns["GridColumnDiscQty"].Header = "Disc Qty";
                dy.Columns["GridColumnGTTFlag"].Header = "GTT Flag";
                dy.Columns["GridColumnTradedTime"].Header = "Traded Time";
                dy.Columns["GridColumnGTTTime"].Header = "GTT Time";
                dy.Columns["GridColumnGTTEndDateTime"].Header = "Gtt Expiry DateTime";
                dy.Columns["GridColumnGTTLimitPrice"].Header = "Gtt Limit Price";
                dy.Columns["GridColumnGttMarketRate"].Header = "Gtt Market Rate";
                dy.Columns["GridColumnTradeNo"].Header = "Trade No";
                dy.Columns["GridColumnGTTStatus"].Header = "Gtt Status";
                dy.Columns["GridColumnTradedQty"].Header = "Traded Qty";
                dy.Columns["GridColumnPendingQty"].Header = "Pending Qty";
                dy.Columns["GridColumnOrderQuantity"].Header = "Order Quantity";
                dy.Columns["GridColumnCancelledQty"].Header = "Cancelled Qty";
                dy.Columns["GridColumnDiscReceived"].Header = "Disc Received";
                // This is the only guarded lookup in this method. Every other name must exist, or
                // the captions after it are skipped.
                if (dy.Columns["GridColumnAmountUsed"] != null)
                {
                    dy.Columns["GridColumnAmountUsed"].Header = "Amount Used";
                }
            }
            catch (System.Exception ex)
            {
                LogError(string.Concat("SetOrderColumnHeaders ExceptionTrace: ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Arranges the alternate layout: it hides GridColumnLtp and places up to eighteen columns
        /// at positions 1 to 18. Columns that already had positions from ArrangeOrderColumns are
        /// moved only if they appear in this list.
        /// </summary>
        private void ArrangeAlternateColumns()
        {
            try
            {
                // Beyond hiding the column, this also removes it from the column chooser, so the
                // user cannot show it again from there.
                dy.Columns["GridColumnLtp"].Visible = false;
                dy.Columns["GridColumnLtp"].ShowInColumnChooser = false;
                dy.Columns["GridColumn5221"].VisibleIndex = 1;
                // The identity column takes position 2 under the same CustID-first rule as the
                // order layout. When neither flag is set, position 2 is left to whatever column
                // already holds it.
                if (Global.UserSettings.Reference.CustID)
                {
                    dy.Columns["GridColumnCustID"].VisibleIndex = 2;
                    dy.Columns["GridColumnCustID"].Visible = true;
                    dy.Columns["GridColumnS2kID"].Visible = false;
                }
                else if (Global.UserSettings.Reference.S2kID)
                {
                    dy.Columns["GridColumnS2kID"].VisibleIndex = 2;
                    dy.Columns["GridColumnCustID"].Visible = false;
                    dy.Columns["GridColumnS2kID"].Visible = true;
                }
                // From here each name is looked up without a guard. A missing name leaves all the
                // later columns at their old positions.
                dy.Columns["GridColumnTriggerPrice"].VisibleIndex = 3;
                dy.Columns["GridColumn19167"].VisibleIndex = 4;
                dy.Columns["GridColumn284"].VisibleIndex = 5;
                dy.Columns["GridColumn3060"].VisibleIndex = 6;
                dy.Columns["GridColumn19190"].VisibleIndex = 7;
                dy.Columns["GridColumn7379"].VisibleIndex = 8;
                dy.Columns["GridColumn892"].VisibleIndex = 9;
                dy.Columns["GridColumn19205"].VisibleIndex = 10;
                dy.Columns["GridColumn19218"].VisibleIndex = 11;
                dy.Columns["GridColumn7356"].VisibleIndex = 12;
                dy.Columns["GridColumn19239"].VisibleIndex = 13;
                dy.Columns["GridColumn19254"].VisibleIndex = 14;
                dy.Columns["GridColumn7331"].VisibleIndex = 15;
                dy.Columns["GridColumn3075"].VisibleIndex = 16;
                dy.Columns["GridColumn729"].VisibleIndex = 17;
                dy.Columns["GridColumnValidity"].VisibleIndex = 18;
            }
            catch (System.Exception ex)
            {
                // The exception is logged and not rethrown, so a partly applied alternate layout
                // stays in place.
                LogError(string.Concat("ArrangeAlternateColumns ExceptionTrace: ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Captions and number formats for the alternate layout. GridColumnAmountUsed is looked up
        /// before use, since not every layout has it.
        /// </summary>
        private void SetAlternateColumnHeaders()
        {
            try
            {
                // CustID wins when both flags are set. With neither flag set, no identity caption
                // is written.
                if (Global.UserSettings.Reference.CustID)
                {
                    dy.Columns["GridColumnCustID"].Header = "User Name";
                }
                else if (Global.UserSettings.Reference.S2kID)
                {
                    dy.Columns["GridColumnS2kID"].Header = "S2KID";
                }
                // Captions for the alternate-layout columns follow, in the same order that
                // ArrangeAlternateColumns places them.
                dy.Columns["GridColumn19167"].Header = "Header19352";
                dy.Columns["GridColumn284"].Header = "Header19377";
                dy.Columns["GridColumn3060"].Header = "Header19402";
                dy.Columns["GridColumn19190"].Header = "Header19419";
                dy.Columns["GridColumn7379"].Header = "Header19436";
                dy.Columns["GridColumn892"].Header = "Header19449";
                dy.Columns["GridColumn19205"].Header = "Header19468";
                dy.Columns["GridColumn19218"].Header = "Header19483";
                dy.Columns["GridColumn7356"].Header = "Header19508";
                dy.Columns["GridColumn19239"].Header = "Header19527";
                dy.Columns["GridColumn19254"].Header = "Header19544";
                dy.Columns["GridColumn7331"].Header = "Header19571";
                dy.Columns["GridColumn3075"].Header = "Header19592";
                dy.Columns["GridColumn729"].Header = "Header19619";
                dy.Columns["GridColumnValidity"].Header = "Validity";
                // Guarded so that a layout without this column still gets the N2 formats below.
                if (dy.Columns["GridColumnAmountUsed"] != null)
                {
                    dy.Columns["GridColumnAmountUsed"].Header = "Amount Used";
                }
                // "N2" is the standard .NET numeric format with two decimals and group separators,
                // so 1234.5 is shown as 1,234.50 under a culture that uses a comma as the group
                // separator. Each of the five columns gets its own new TextEditSettings. Any
                // EditSettings the column had before is replaced, not merged.
                dy.Columns["GridColumn7379"].EditSettings = new TextEditSettings { DisplayFormat = "N2" };
                dy.Columns["GridColumn7331"].EditSettings = new TextEditSettings { DisplayFormat = "N2" };
                dy.Columns["GridColumn19190"].EditSettings = new TextEditSettings { DisplayFormat = "N2" };
                dy.Columns["GridColumn19254"].EditSettings = new TextEditSettings { DisplayFormat = "N2" };
                dy.Columns["GridColumn3060"].EditSettings = new TextEditSettings { DisplayFormat = "N2" };
            }
            catch (System.Exception ex)
            {
                LogError(string.Concat("SetAlternateColumnHeaders ExceptionTrace: ", ex.Message, ex.StackTrace));
            }
        }
    }
}
