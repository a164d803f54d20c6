using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Bars;
using System.Windows.Forms.Integration;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep
    {
        #region function - mnuBracketOrder_ItemClick
        /// <summary>
        /// Toggles the bracket group of the focused row's symbol. If a visible row is found, that
        /// single row is collapsed and the method returns immediately. Rows that come earlier are
        /// expanded and get the detail-column visibility flags; rows that come later are left
        /// untouched.
        /// </summary>
        [Modifications("2014-01-10", "In Button Collopse not need to update child Data","2.4.0.7")]
        private void mnuBracketOrder_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // A null cell value becomes an empty string, so the Select below then matches only
                // rows with an empty GreekSymbol.
                string GreekSymbol = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "GreekSymbol"));

                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("GreekSymbol='" + GreekSymbol + "'"))
                {
                    try
                    {
                        // The cast requires the Visibility column to hold boxed Visibility values.
                        // A DBNull or a string here throws, and that is logged for this row only.
                        if ((Visibility)dr["Visibility"] == System.Windows.Visibility.Visible)
                        {
                            dr["Visibility"] = System.Windows.Visibility.Collapsed;
                            return;
                        }
                        else
                        {
                            // Expanding also shows the "greater" marker column and hides the
                            // "less", symbol and price columns, so the row displays as an expanded
                            // group header.
                            dr["Visibility"] = System.Windows.Visibility.Visible;
                            dr["ColumnsVisibilityGreater"] = System.Windows.Visibility.Visible;
                            dr["ColumnsVisibilityLess"] = System.Windows.Visibility.Collapsed;
                            dr["ColumnsVisibilityGreekSymbol"] = System.Windows.Visibility.Collapsed;
                            dr["ColumnsVisibilityPrice"] = System.Windows.Visibility.Collapsed;
                        }
                    }
                    catch (Exception exc)
                    {
                        LogWriter.WriteLog(this, "CashReportWindowRep - mnuBracketOrder_ItemClick - " + exc.Message + " - " + exc.StackTrace);
                    }
                }

            }
            catch (Exception exc)
            {
                LogWriter.WriteLog(this, "CashReportWindowRep - mnuBracketOrder_ItemClick : " + Convert.ToString(exc));
            }
        }
        #endregion


        /// <summary>
        /// Brings every bracket child leg of the symbol in inData[13] in line with its parent rows
        /// in dtOrderReport, then folds acknowledged parents into their child rows. Children are
        /// matched when their BracketGroupID equals the parent's GreekSymbol. inData must have at
        /// least 14 entries. An exception on one parent row is logged and the loop moves on to the
        /// next parent.
        /// </summary>
        public void UpdateBktRow(string[] inData)
        {
            try
            {
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("GreekSymbol='" + inData[13] + "'"))
                {
                    try
                    {
                        // Every parent row of the symbol is forced into the expanded state before
                        // its children are synced, whatever state it was in before.
                        dr["Visibility"] = System.Windows.Visibility.Visible;
                        dr["ColumnsVisibilityGreater"] = System.Windows.Visibility.Visible;
                        dr["ColumnsVisibilityLess"] = System.Windows.Visibility.Collapsed;
                        dr["ColumnsVisibilityGreekSymbol"] = System.Windows.Visibility.Collapsed;
                        dr["ColumnsVisibilityPrice"] = System.Windows.Visibility.Collapsed;

                        // Without StrModifiedtime in dtReportChild, the child table is not in its
                        // full shape, so this parent's sync and merge are skipped entirely.
                        if (!dtReportChild.Columns.Contains("StrModifiedtime"))
                        {
                            continue;
                        }

                        // Only checks whether the group has any children. If it has none, the
                        // column setup on the parent row runs instead of the child sync.
                        gv = dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] + "'");

                        if (gv.Length > 0)
                        {
                            foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                         "' and OrderStatus='1'"))
                            {
                                // Child legs with OrderStatus '1' and order type "2" or "5" take
                                // the parent's Price as trigger; every other type takes the
                                // parent's LTP. Legs with OrderStatus '2' use the reverse mapping.
                                if (Convert.ToString(dr1["OrderTypeVal"]) == "2" || Convert.ToString(dr1["OrderTypeVal"]) == "5")
                                {
                                    dr1["TriggerPrice"] = dr["Price"];
                                }
                                else
                                {
                                    dr1["TriggerPrice"] = dr["LTP"];
                                }
                                dr1["TrailingPips"] = dr["TrailingPips"];
                                dr1["TargetPrice"] = dr["TargetPrice"];
                                dr1["StoplossPrice"] = dr["StoplossPrice"];
                                dr1["StrModifiedtime"] = dr["StrModifiedtime"];
                            }

                            foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                         "' and OrderStatus='2'"))
                            {
                                if (Convert.ToString(dr1["OrderTypeVal"]) == "2" || Convert.ToString(dr1["OrderTypeVal"]) == "5")
                                {
                                    dr1["TriggerPrice"] = dr["LTP"];
                                }
                                else
                                {
                                    dr1["TriggerPrice"] = dr["Price"];
                                }
                                dr1["StrModifiedtime"] = dr["StrModifiedtime"];
                                dr1["TrailingPips"] = dr["TrailingPips"];
                                dr1["TargetPrice"] = dr["TargetPrice"];
                                dr1["StoplossPrice"] = dr["StoplossPrice"];
                                dr1["StrModifiedtime"] = dr["StrModifiedtime"];

                            }

                            // A parent that is "filled", or already marked "102", stamps every
                            // child in the group with "102". A parent marked "pending" stamps
                            // "pending" instead. Because the pending check runs second, it wins if
                            // both conditions are true.
                            foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] + "'"))
                            {
                                if (Convert.ToString(dr["StatusID"].ToString().ToLower()) == "filled" ||
                                    Convert.ToString(dr["StatusIDNeeded"].ToString().ToLower()) == "102")
                                {
                                    dr1["StatusIDNeeded"] = "102";
                                }
                                if (Convert.ToString(dr["StatusIDNeeded"].ToString().ToLower()) == "pending")
                                {
                                    dr1["StatusIDNeeded"] = "pending";
                                }
                                dr1["IsWatchOrStrategy"] = dr["IsWatchOrStrategy"];
                            }

                            // Commits the child edits so the rows are not left in a modified state
                            // before the status merge below reads them.
                            dtReportChild.AcceptChanges();
                        }
                        else
                        {
                            EstTDColums(dr);
                            EstTDColumsHistory(dr);
                        }

                        // The merge runs only once per parent: while the parent's OrderStatus is
                        // not yet "Acknowledgement" and its OrderStatusNeeded says it should be.
                        if (Convert.ToString(dr["OrderStatus"]) != "Acknowledgement")
                        {
                            if (Convert.ToString(dr["OrderStatusNeeded"]) == "Acknowledgement")
                            {
                                if (Convert.ToString(dr["OrderStatusNeeded"]) == "Acknowledgement")
                                {
                                    foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] + "' and OrderStatus='1'"))
                                    {
                                        // Select returns an array, so the parent row can be
                                        // removed from dtOrderReport inside this loop without
                                        // breaking the enumeration. Each matching parent's
                                        // identity and pricing fields are copied onto the child
                                        // before the parent row is dropped.
                                        foreach (DataRow drord in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderID='" + dr["OrderID"] + "'"))
                                        {
                                            dr1["GreekSymbol"] = drord["GreekSymbol"];
                                            dr1["OrderID"] = drord["OrderID"];
                                            dr1["StatusIDNeeded"] = drord["StatusIDNeeded"];
                                            dr1["IsWatchOrStrategy"] = drord["IsWatchOrStrategy"];
                                            dr1["TriggerPrice"] = drord["TriggerPrice"];
                                            dr1["BuySell"] = drord["BuySell"];
                                            dr1["ExchangeID"] = drord["ExchangeID"];
                                            dr1["Segment"] = drord["Segment"];
                                            dr1["ProductType"] = drord["ProductType"];
                                            dr1["CompanyName"] = drord["CompanyName"];

                                            // Once removed, the parent is no longer in the report,
                                            // and the child row shows the order in its place.
                                            // Anything that still needs this parent's values must
                                            // read them before this line.
                                            RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(drord);
                                            // Accepting changes right after each removal keeps the
                                            // table free of pending deletes for the next Select.
                                            RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                        }
                                    }

                                    // After the '1' legs have absorbed the parent, the '2' legs of
                                    // the same group are marked acknowledged with status code
                                    // 11119.
                                    foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] + "' and OrderStatus='2'"))
                                    {
                                        dr1["OrderStatus"] = "Acknowledgement";
                                        dr1["StatusIDNeeded"] = 11119;
                                    }
                                }
                                else
                                {
                                    // This branch mirrors the one above with the leg roles
                                    // swapped. The '2' legs take the parent's values, and their
                                    // StrModifiedtime is set to the literal "Acknowledgement". The
                                    // '1' legs then get the acknowledged status.
                                    foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                                 "' and OrderStatus='2'"))
                                    {
                                        foreach (DataRow drord in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderID='" + dr["OrderID"] + "'"))
                                        {
                                            dr1["GreekSymbol"] = drord["GreekSymbol"];
                                            dr1["OrderID"] = drord["OrderID"];
                                            dr1["StatusIDNeeded"] = drord["StatusIDNeeded"];
                                            dr1["IsWatchOrStrategy"] = drord["IsWatchOrStrategy"];
                                            dr1["TriggerPrice"] = drord["TriggerPrice"];
                                            dr1["StrModifiedtime"] = "Acknowledgement";
                                            dr1["BuySell"] = drord["BuySell"];
                                            dr1["ExchangeID"] = drord["ExchangeID"];
                                            dr1["Segment"] = drord["Segment"];
                                            dr1["ProductType"] = drord["ProductType"];
                                            dr1["CompanyName"] = drord["CompanyName"];

                                            RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(drord);
                                            RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                        }
                                    }

                                    foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] + "' and OrderStatus='1'"))
                                    {
                                        dr1["OrderStatus"] = "Acknowledgement";
                                        dr1["StatusIDNeeded"] = 11119;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        LogWriter.WriteLog(this, "CashReportWindowRep - UpdateBktRow - " + Convert.ToString(exc));
                    }
                }

                // Second pass over the same symbol. It runs outside the per-row try, so an
                // exception here ends the whole update and is logged by the outer handler. Parents
                // already removed in the first pass are absent from this Select.
                foreach (DataRow dr in  RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("GreekSymbol='" + inData[13] + "'"))
                {
                    if (Convert.ToString(dr["OrderStatus"]) != "Acknowledgement")
                    {
                        if (Convert.ToString(dr["OrderStatusNeeded"]) == "Acknowledgement")
                        {
                            // Child rows are touched only when dtReportChild has been built with
                            // the StrModifiedtime column. Without it, this pass skips the group.
                            if (dtReportChild.Columns.Contains("StrModifiedtime"))
                            {
                                foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                             "' and OrderStatus='1'"))
                                {
                                    // Same merge as in the first pass, but without copying
                                    // IsWatchOrStrategy. Again, removal is allowed because Select
                                    // returned an array.
                                    foreach (DataRow drord in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderID='" + dr["OrderID"] + "'"))
                                    {
                                        dr1["GreekSymbol"] = drord["GreekSymbol"];
                                        dr1["StatusIDNeeded"] = drord["StatusIDNeeded"];
                                        dr1["TriggerPrice"] = drord["TriggerPrice"];
                                        dr1["BuySell"] = drord["BuySell"];
                                        dr1["ExchangeID"] = drord["ExchangeID"];
                                        dr1["CompanyName"] = drord["CompanyName"];
                                        dr1["OrderID"] = drord["OrderID"];
                                        dr1["Segment"] = drord["Segment"];
                                        dr1["ProductType"] = drord["ProductType"];

                                        RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(drord);
                                        RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                    }
                                }

                                foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                             "' and OrderStatus='2'"))
                                {
                                    dr1["OrderStatus"] = "Acknowledgement";
                                    dr1["StatusIDNeeded"] = 11119;
                                    // Here the acknowledged '2' legs also inherit the parent's
                                    // modified time. The first-pass equivalent does not do this.
                                    dr1["StrModifiedtime"] = dr["StrModifiedtime"];
                                }
                            }
                        }
                        else
                        {
                            if (dtReportChild.Columns.Contains("StrModifiedtime"))
                            {
                                // Mirror case: the '2' legs absorb the parent, and their
                                // StrModifiedtime becomes the literal "Acknowledgement".
                                foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                             "' and OrderStatus='2'"))
                                {
                                    foreach (DataRow drord in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderID='" + dr["OrderID"] + "'"))
                                    {
                                        dr1["GreekSymbol"] = drord["GreekSymbol"];
                                        dr1["StatusIDNeeded"] = drord["StatusIDNeeded"];
                                        dr1["TriggerPrice"] = drord["TriggerPrice"];
                                        dr1["StrModifiedtime"] = "Acknowledgement";
                                        dr1["BuySell"] = drord["BuySell"];
                                        dr1["ExchangeID"] = drord["ExchangeID"];
                                        dr1["CompanyName"] = drord["CompanyName"];
                                        dr1["OrderID"] = drord["OrderID"];
                                        dr1["Segment"] = drord["Segment"];
                                        dr1["ProductType"] = drord["ProductType"];

                                        RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(drord);
                                        RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                    }
                                }

                                foreach (DataRow dr1 in dtReportChild.Select("BracketGroupID='" + dr["GreekSymbol"] +
                                                                             "' and OrderStatus='1'"))
                                {
                                    dr1["OrderStatus"] = "Acknowledgement";
                                    dr1["StatusIDNeeded"] = 11119;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogWriter.WriteLog(this, "CashReportWindowRep - UpdateBktRow - " + exc.Message + " - " + exc.StackTrace);
            }
        }
    }
}
