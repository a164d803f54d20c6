/*
 * Configures the DevExpress grid GridControlCP for three layouts, named Period, POSumm and Detail
 * by their methods, by setting each column's VisibleIndex, header text and visibility, and for
 * Period also a numeric edit mask. Columns are looked up by field name, so the grid must already
 * hold columns with those names, typically created from the bound data, before any method runs.
 * Only columns that some data sets lack are null-checked, and each method runs inside a single try
 * block. The first missing unchecked column therefore ends that method, the error is logged, and
 * the settings made before it stay in place. Whether the CustomerId or the S2Kid column is placed
 * depends on Global.UserSettings.Reference, and CustID is checked first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Grid;
namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Source table read only by the POSumm methods, which ask whether it has a
        /// SummaryOptionalColumn. If it is unassigned when they run, the Contains call throws and
        /// the rest of that method is skipped and logged.
        /// </summary>
        private DataTable AR_dtClientTable;
        #region Wpf COntrols
        /// <summary>
        /// The grid that every method here configures. The null checks below rely on a name lookup
        /// returning null when the grid has no column with that field name.
        /// </summary>
        internal DevExpress.Xpf.Grid.GridControl GridControlCP;
        #endregion

        #region Masters
        /// <summary>
        /// Arranges the Period layout left to right with VisibleIndex values 0 to 31. It then gives
        /// nine columns a three-decimal mask: Qty, CompanyName, Price, PriceChangedInSessIDMins,
        /// TriggerPrice, Saleable, OrdBrokerID, BaseOrderRMSID and Value.
        /// </summary>
        private void AR_SetPeriodColAtrribute()
        {
            try
            {
                // Indexes are assigned in ascending order. A guarded column that is absent leaves
                // its number unused, so the columns after it keep their stated indexes.
                GridControlCP.Columns["ClientCode"].VisibleIndex = 0;
                GridControlCP.Columns["ClientName"].VisibleIndex = 1;
                // Because this is an else-if, CustomerId is placed when both flags are true. When
                // neither flag is true, this step places no column at index 2.
                if (Global.UserSettings.Reference.CustID == true)
                    GridControlCP.Columns["CustomerId"].VisibleIndex = 2;
                else if (Global.UserSettings.Reference.S2kID == true)
                    GridControlCP.Columns["S2Kid"].VisibleIndex = 2;
                GridControlCP.Columns["OrderDateTime"].VisibleIndex = 3;
                GridControlCP.Columns["CompanyName"].VisibleIndex = 4;
                GridControlCP.Columns["Type"].VisibleIndex = 5;
                GridControlCP.Columns["BuySell"].VisibleIndex = 6;
                GridControlCP.Columns["Qty"].VisibleIndex = 7;
                // Value, DayORExc, DataCenterName and ExtraColumn are the only optional columns in
                // this ordering. Any other missing name throws on its lookup, which also skips the
                // mask setup further down.
                if (GridControlCP.Columns["Value"] != null)
                {
                    GridControlCP.Columns["Value"].VisibleIndex = 8;
                }
                GridControlCP.Columns["Price"].VisibleIndex = 9;
                GridControlCP.Columns["PriceChangedInSessIDMins"].VisibleIndex = 10;
                GridControlCP.Columns["TriggerPrice"].VisibleIndex = 11;
                GridControlCP.Columns["SquareOff"].VisibleIndex = 12;
                GridControlCP.Columns["Saleable"].VisibleIndex = 13;
                GridControlCP.Columns["BrokerId"].VisibleIndex = 14;
                GridControlCP.Columns["OrdBrokerID"].VisibleIndex = 15;
                GridControlCP.Columns["OrderRMSID"].VisibleIndex = 16;
                GridControlCP.Columns["BaseOrderRMSID"].VisibleIndex = 17;
                GridControlCP.Columns["EnteredBy"].VisibleIndex = 18;
                GridControlCP.Columns["ModifiedByUserName"].VisibleIndex = 19;
                GridControlCP.Columns["IP"].VisibleIndex = 20;
                GridControlCP.Columns["Device"].VisibleIndex = 21;
                GridControlCP.Columns["BranchCode"].VisibleIndex = 22;
                GridControlCP.Columns["Row"].VisibleIndex = 23;
                GridControlCP.Columns["Status"].VisibleIndex = 24;
                GridControlCP.Columns["BuySellAlgoUserNumber"].VisibleIndex = 25;
                GridControlCP.Columns["OrdIP"].VisibleIndex = 26;
                GridControlCP.Columns["Validity"].VisibleIndex = 27;
                if (GridControlCP.Columns["DayORExc"] != null)
                {
                    GridControlCP.Columns["DayORExc"].VisibleIndex = 28;
                }
                if (GridControlCP.Columns["DataCenterName"] != null)
                {
                    GridControlCP.Columns["DataCenterName"].VisibleIndex = 29;
                }
                GridControlCP.Columns["IsBackUpData"].VisibleIndex = 30;
                if (GridControlCP.Columns["ExtraColumn"] != null)
                {
                    GridControlCP.Columns["ExtraColumn"].VisibleIndex = 31;
                }

                // Grid Result text Alignment
                DevExpress.Xpf.Grid.GridColumn QtyRightAlignText = GridControlCP.Columns["Qty"];
                // Each column gets its own settings object from a separate ControlStyle call
                // before its mask is set. The mask f3 is the fixed-point numeric format with three
                // decimal places, so a value of 12.5 is shown as 12.500.
                DevExpress.Xpf.Editors.Settings.TextEditSettings QtyStyleRightAlign = MastersInfo.ControlStyle();
                QtyStyleRightAlign.Mask = "f3";
                // EditSettingsWithMaskBehavior applies the prepared settings to the column. The
                // same three steps repeat unchanged for each of the following columns.
                QtyRightAlignText.EditSettingsWithMaskBehavior(QtyStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn CNRightAlignText = GridControlCP.Columns["CompanyName"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings CNStyleRightAlign = MastersInfo.ControlStyle();
                CNStyleRightAlign.Mask = "f3";
                CNRightAlignText.EditSettingsWithMaskBehavior(CNStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn CPRightAlignText = GridControlCP.Columns["Price"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings CPStyleRightAlign = MastersInfo.ControlStyle();
                CPStyleRightAlign.Mask = "f3";
                CPRightAlignText.EditSettingsWithMaskBehavior(CPStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn PCRightAlignText = GridControlCP.Columns["PriceChangedInSessIDMins"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings PCStyleRightAlign = MastersInfo.ControlStyle();
                PCStyleRightAlign.Mask = "f3";
                PCRightAlignText.EditSettingsWithMaskBehavior(PCStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn TRRightAlignText = GridControlCP.Columns["TriggerPrice"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings TRStyleRightAlign = MastersInfo.ControlStyle();
                TRStyleRightAlign.Mask = "f3";
                TRRightAlignText.EditSettingsWithMaskBehavior(TRStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn SARightAlignText = GridControlCP.Columns["Saleable"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings SAStyleRightAlign = MastersInfo.ControlStyle();
                SAStyleRightAlign.Mask = "f3";
                SARightAlignText.EditSettingsWithMaskBehavior(SAStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn OBRightAlignText = GridControlCP.Columns["OrdBrokerID"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings OBStyleRightAlign = MastersInfo.ControlStyle();
                OBStyleRightAlign.Mask = "f3";
                OBRightAlignText.EditSettingsWithMaskBehavior(OBStyleRightAlign);

                DevExpress.Xpf.Grid.GridColumn BORightAlignText = GridControlCP.Columns["BaseOrderRMSID"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings BOStyleRightAlign = MastersInfo.ControlStyle();
                BOStyleRightAlign.Mask = "f3";
                BORightAlignText.EditSettingsWithMaskBehavior(BOStyleRightAlign);

                // Value is styled last, after the eight columns that the ordering step treats as
                // always present.
                DevExpress.Xpf.Grid.GridColumn VARightAlignText = GridControlCP.Columns["Value"];
                DevExpress.Xpf.Editors.Settings.TextEditSettings VAStyleRightAlign = MastersInfo.ControlStyle();
                VAStyleRightAlign.Mask = "f3";
                VARightAlignText.EditSettingsWithMaskBehavior(VAStyleRightAlign);
            }
            catch (Exception E)
            {
                // The method name, message and stack trace are joined without separators into one
                // log entry. The exception is then swallowed, so the grid keeps whatever order and
                // masks were set before the failure.
                LogError(string.Concat("AR_SetPeriodColAtrribute : ", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Sets header captions for the Period field set, then hides columns that stay in the grid
        /// but are not shown by default. It assigns no positions, so the order still comes from
        /// AR_SetPeriodColAtrribute.
        /// </summary>
        private void AR_SetHeadingNames()
        {
            try
            {
                GridControlCP.Columns["ClientCode"].Header = "ClientCode";
                GridControlCP.Columns["ClientName"].Header = "ClientName";
                if (Global.UserSettings.Reference.CustID == true)
                    GridControlCP.Columns["CustomerId"].Header = "CustomerId";
                else if (Global.UserSettings.Reference.S2kID == true)
                    GridControlCP.Columns["S2Kid"].Header = "S2Kid";
                // Most captions repeat the field name. The ones that differ are OrderDateTime as
                // Date, PriceChangedInSessIDMins as Modify Time(Mins), OrderRMSID as Order Id,
                // OrdIP as Equipment IP and IsBackUpData as Exchange.
                GridControlCP.Columns["OrderDateTime"].Header = "Date";
                GridControlCP.Columns["CompanyName"].Header = "CompanyName";
                GridControlCP.Columns["Type"].Header = "Type";
                GridControlCP.Columns["BuySell"].Header = "BuySell";
                GridControlCP.Columns["Qty"].Header = "Qty";
                // Same optional set as the ordering step. Value gets a caption only when the grid
                // has that column.
                if (GridControlCP.Columns["Value"] != null)
                {
                    GridControlCP.Columns["Value"].Header = "Value";
                }
                GridControlCP.Columns["Price"].Header = "Price";
                GridControlCP.Columns["PriceChangedInSessIDMins"].Header = "Modify Time(Mins)";
                GridControlCP.Columns["TriggerPrice"].Header = "Trigger Price";
                GridControlCP.Columns["SquareOff"].Header = "SquareOff";
                GridControlCP.Columns["Saleable"].Header = "Saleable";
                GridControlCP.Columns["BrokerId"].Header = "Broker Id";
                GridControlCP.Columns["OrdBrokerID"].Header = "OrdBrokerID";
                GridControlCP.Columns["OrderRMSID"].Header = "Order Id";
                GridControlCP.Columns["BaseOrderRMSID"].Header = "Base OrderRMSID";
                GridControlCP.Columns["EnteredBy"].Header = "Entered By";
                GridControlCP.Columns["ModifiedByUserName"].Header = "Modified UserName";
                GridControlCP.Columns["IP"].Header = "IP";
                GridControlCP.Columns["Device"].Header = "Device";
                GridControlCP.Columns["BranchCode"].Header = "BranchCode";
                GridControlCP.Columns["Row"].Header = "Row";
                GridControlCP.Columns["Status"].Header = "Status";
                GridControlCP.Columns["OrdIP"].Header = "Equipment IP";
                GridControlCP.Columns["BuySellAlgoUserNumber"].Header = "Algo User Number";
                GridControlCP.Columns["Validity"].Header = "Validity";
                // DayORExc receives the same caption text as Validity. Both columns are hidden a
                // few lines below.
                if (GridControlCP.Columns["DayORExc"] != null)
                {
                    GridControlCP.Columns["DayORExc"].Header = "Validity";
                }
                if (GridControlCP.Columns["DataCenterName"] != null)
                {
                    GridControlCP.Columns["DataCenterName"].Header = "DataCenterName";
                }
                // The caption Exchange is shown for the IsBackUpData field.
                GridControlCP.Columns["IsBackUpData"].Header = "Exchange";
                // Visibility changes run after all captions are set, so a failure here leaves the
                // captions in place. DayORExc and DataCenterName are checked for null, while
                // S2Kid, Validity and HiddenColumn are not. A grid lacking one of those three
                // throws, and the later hides do not run.
                if (GridControlCP.Columns["DayORExc"] != null)
                    GridControlCP.Columns["DayORExc"].Visible = false;
                if (GridControlCP.Columns["DataCenterName"] != null)
                    GridControlCP.Columns["DataCenterName"].Visible = false;
                // S2Kid is hidden whatever the S2kID setting is, including when
                // AR_SetPeriodColAtrribute gave it index 2.
                GridControlCP.Columns["S2Kid"].Visible = false;
                GridControlCP.Columns["Validity"].Visible = false;
                GridControlCP.Columns["HiddenColumn"].Visible = false;
            }
            catch (Exception E)
            {
                LogError(string.Concat("AR_SetHeadingNames : ", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Arranges the POSumm layout with the customer identifier first and the remaining fields
        /// at indexes 1 to 19. It hides SummaryOptionalColumn when the source table carries it.
        /// </summary>
        private void AR_SetPOSummColAtrribute()
        {
            try
            {
                // Unlike the Period layout, the identifier lookups here are null-checked, so a
                // missing CustomerId or S2Kid column is skipped instead of aborting the method. If
                // neither setting flag is true, nothing is placed at index 0.
                if (Global.UserSettings.Reference.CustID == true)
                {
                    if ((GridControlCP.Columns["CustomerId"] != null))
                    {
                        GridControlCP.Columns["CustomerId"].VisibleIndex = 0;
                    }
                }
                else if (Global.UserSettings.Reference.S2kID == true)
                {
                    if ((GridControlCP.Columns["S2Kid"] != null))
                    {
                        GridControlCP.Columns["S2Kid"].VisibleIndex = 0;
                    }
                }
                // From here on, every lookup is unguarded, including ExtraColumn, which is
                // optional in the Period layout.
                GridControlCP.Columns["ClientCode"].VisibleIndex = 1;
                GridControlCP.Columns["ClientName"].VisibleIndex = 2;
                GridControlCP.Columns["CompanyName"].VisibleIndex = 3;
                GridControlCP.Columns["TradeDateTime"].VisibleIndex = 4;
                GridControlCP.Columns["Type"].VisibleIndex = 5;
                GridControlCP.Columns["OrderQty"].VisibleIndex = 6;
                GridControlCP.Columns["PendingQty"].VisibleIndex = 7;
                GridControlCP.Columns["CancelQty"].VisibleIndex = 8;
                GridControlCP.Columns["InternalCancelQty"].VisibleIndex = 9;
                GridControlCP.Columns["TradeQty"].VisibleIndex = 10;
                GridControlCP.Columns["SquareOffQty"].VisibleIndex = 11;
                GridControlCP.Columns["BuySell"].VisibleIndex = 12;
                GridControlCP.Columns["SummaryColumn13"].VisibleIndex = 13;
                GridControlCP.Columns["SummaryColumn14"].VisibleIndex = 14;
                GridControlCP.Columns["SummaryColumn15"].VisibleIndex = 15;
                GridControlCP.Columns["SummaryColumn16"].VisibleIndex = 16;
                GridControlCP.Columns["SummaryColumn17"].VisibleIndex = 17;
                GridControlCP.Columns["SummaryColumn18"].VisibleIndex = 18;
                GridControlCP.Columns["ExtraColumn"].VisibleIndex = 19;
                // Presence is tested on AR_dtClientTable rather than on the grid. The grid lookup
                // inside therefore assumes the grid mirrors the table's columns.
                if (AR_dtClientTable.Columns.Contains("SummaryOptionalColumn"))
                {
                    // The column stays in the grid but is not displayed.
                    GridControlCP.Columns["SummaryOptionalColumn"].Visible = false;
                }
            }
            catch (Exception E)
            {
                LogError(string.Concat("AR_SetPOSummColAtrribute : ", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Sets captions for the POSumm field set. The statements are not in display order, because
        /// positions come only from AR_SetPOSummColAtrribute.
        /// </summary>
        private void AR_SetPOSummHeadingNames()
        {
            try
            {
                // The CustomerId and S2Kid lookups follow the same CustID-first choice as the
                // layout method but are not null-checked here. If the chosen column is missing,
                // every caption after it is skipped.
                if (Global.UserSettings.Reference.CustID == true)
                    GridControlCP.Columns["CustomerId"].Header = "CustomerId";
                else if (Global.UserSettings.Reference.S2kID == true)
                    GridControlCP.Columns["S2Kid"].Header = "S2Kid";
                GridControlCP.Columns["ClientCode"].Header = "Client Code";
                GridControlCP.Columns["ClientName"].Header = "Client Name";
                GridControlCP.Columns["CompanyName"].Header = "Company Name";
                GridControlCP.Columns["SummaryColumn13"].Header = "Summary Column 13";
                GridControlCP.Columns["TradeDateTime"].Header = "Trade Date Time";
                GridControlCP.Columns["OrderQty"].Header = "Order Qty";
                GridControlCP.Columns["CancelQty"].Header = "Cancel Qty";
                GridControlCP.Columns["SquareOffQty"].Header = "SquareOff Qty";
                GridControlCP.Columns["SummaryColumn17"].Header = "Summary Column 17";
                GridControlCP.Columns["InternalCancelQty"].Header = "Internal Cancel Qty";
                GridControlCP.Columns["Type"].Header = "Type";
                GridControlCP.Columns["SummaryColumn18"].Header = "Summary Column 18";
                GridControlCP.Columns["ExtraColumn"].Header = "Extra Column";
                GridControlCP.Columns["PendingQty"].Header = "Pending Qty";
                GridControlCP.Columns["TradeQty"].Header = "Trade Qty";
                GridControlCP.Columns["BuySell"].Header = "Buy Sell";
                GridControlCP.Columns["SummaryColumn14"].Header = "Summary Column 14";
                GridControlCP.Columns["SummaryColumn15"].Header = "Summary Column 15";
                GridControlCP.Columns["SummaryColumn16"].Header = "Summary Column 16";
                // Uses the same source-table test as AR_SetPOSummColAtrribute, so the optional
                // column gets a caption exactly when that method hides it.
                if (AR_dtClientTable.Columns.Contains("SummaryOptionalColumn"))
                {
                    GridControlCP.Columns["SummaryOptionalColumn"].Header = "Summary Optional Column";
                }
            }
            catch (Exception E)
            {
                // Failures here go to ErrorLogger with GeneralEvents.Reference instead of the
                // string-based LogError used by the Period methods. As there, the exception is
                // swallowed.
                ErrorLogger.Log(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, E);
            }
        }

        /// <summary>
        /// Arranges the Detail layout. It hides ClientCode, places BranchCode, the customer
        /// identifier and the detail fields from index 1 upward, and hides DetailHiddenColumn when
        /// present.
        /// </summary>
        private void AR_SetDetailColAtrribute()
        {
            try
            {
                // ClientCode is hidden and its filtering is disabled, so it neither shows nor can
                // be filtered from the grid's column UI. The column still exists and keeps its
                // data.
                GridControlCP.Columns["ClientCode"].Visible = false;
                GridControlCP.Columns["ClientCode"].IsFilterEnabled = false;
                GridControlCP.Columns["BranchCode"].VisibleIndex = 1;
                // The identifier column is given index 2. DetailColumn2 is then assigned index 2
                // on the next statement, which is the one set last.
                if (Global.UserSettings.Reference.CustID == true)
                    GridControlCP.Columns["CustomerId"].VisibleIndex = 2;
                else if (Global.UserSettings.Reference.S2kID == true)
                    GridControlCP.Columns["S2Kid"].VisibleIndex = 2;
                // DetailColumn2 through DetailColumn16 and BuySell are required. A missing one
                // throws and skips every later index, including the optional columns below.
                GridControlCP.Columns["DetailColumn2"].VisibleIndex = 2;
                GridControlCP.Columns["DetailColumn3"].VisibleIndex = 3;
                GridControlCP.Columns["DetailColumn4"].VisibleIndex = 4;
                GridControlCP.Columns["DetailColumn5"].VisibleIndex = 5;
                GridControlCP.Columns["DetailColumn6"].VisibleIndex = 6;
                GridControlCP.Columns["DetailColumn7"].VisibleIndex = 7;
                GridControlCP.Columns["BuySell"].VisibleIndex = 8;
                GridControlCP.Columns["DetailColumn9"].VisibleIndex = 9;
                GridControlCP.Columns["DetailColumn10"].VisibleIndex = 10;
                GridControlCP.Columns["DetailColumn11"].VisibleIndex = 11;
                GridControlCP.Columns["DetailColumn12"].VisibleIndex = 12;
                GridControlCP.Columns["DetailColumn13"].VisibleIndex = 13;
                GridControlCP.Columns["DetailColumn14"].VisibleIndex = 14;
                GridControlCP.Columns["DetailColumn15"].VisibleIndex = 15;
                GridControlCP.Columns["DetailColumn16"].VisibleIndex = 16;
                // DetailColumn17 through DetailColumn24 are optional and each is checked
                // separately. An absent one leaves its index unused and does not affect the
                // others.
                if (GridControlCP.Columns["DetailColumn17"] != null)
                {
                    GridControlCP.Columns["DetailColumn17"].VisibleIndex = 17;
                }
                if (GridControlCP.Columns["DetailColumn18"] != null)
                {
                    GridControlCP.Columns["DetailColumn18"].VisibleIndex = 18;
                }
                if (GridControlCP.Columns["DetailColumn19"] != null)
                {
                    GridControlCP.Columns["DetailColumn19"].VisibleIndex = 19;
                }
                if (GridControlCP.Columns["DetailColumn20"] != null)
                {
                    GridControlCP.Columns["DetailColumn20"].VisibleIndex = 20;
                }
                if (GridControlCP.Columns["DetailColumn21"] != null)
                {
                    GridControlCP.Columns["DetailColumn21"].VisibleIndex = 21;
                }
                if (GridControlCP.Columns["DetailColumn22"] != null)
                {
                    GridControlCP.Columns["DetailColumn22"].VisibleIndex = 22;
                }
                if (GridControlCP.Columns["DetailColumn23"] != null)
                {
                    GridControlCP.Columns["DetailColumn23"].VisibleIndex = 23;
                }
                if (GridControlCP.Columns["DetailColumn24"] != null)
                {
                    GridControlCP.Columns["DetailColumn24"].VisibleIndex = 24;
                }
                // Hidden only when present. This is the last step, so it runs only if every
                // earlier lookup succeeded.
                if (GridControlCP.Columns["DetailHiddenColumn"] != null)
                {
                    GridControlCP.Columns["DetailHiddenColumn"].Visible = false;
                }
            }
            catch (Exception E)
            {
                ErrorLogger.Log(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, E);
            }
        }

        #endregion
    }
}
