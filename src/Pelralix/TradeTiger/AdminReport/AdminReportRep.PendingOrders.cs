/*
 * Builds and refreshes child report rows for pending orders, working on two shared tables,
 * resultTable and dtReportChild. For each row that RefreshPendingOrder selects from resultTable,
 * AddPendingParentOrder and AddPendingCounterOrder each copy the row, rewrite many of its columns
 * (with the product column swapped by FormatProduct) and merge it into dtReportChild.
 * RefreshPendingOrder then may copy values from a matching resultTable row into one of the new
 * child rows and remove that source row. It also relabels the other child row, based on the copied
 * product and value. Both add calls must run first, because the later Select calls look for the
 * child rows they create.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.AdminReport
{
    using System;
    using System.Linq;
    using System.Data;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;


    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.OrderServices;

    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// Refreshes the pending order.
        /// </summary>
        void RefreshPendingOrder()
        {
            try
            {
                // DataTable.Select returns an array, so removing rows from resultTable inside the
                // loop does not break this enumeration.
                foreach (DataRow dataRow in resultTable.Select(global::A.ZHB.A(24880)))
                {
                    // This inner try lets one bad row be handled without abandoning the remaining
                    // rows.
                    try
                    {
                        // Set before the two add calls copy ItemArray, so both new child rows also
                        // carry false in this column.
                        dataRow[global::A.ZHB.A(1)] = false;
                        AddPendingParentOrder(dataRow);
                        AddPendingCounterOrder(dataRow);
                        // Only rows whose ZHB.A(16817) value differs from ZHB.A(4908) go through
                        // the copy and relabel steps; all other rows get just the two child rows.
                        if (dataRow[global::A.ZHB.A(16817)].ToString() != global::A.ZHB.A(4908))
                        {
                            // True only for the two product values that FormatProduct swaps with
                            // each other (ZHB.A(12627) and ZHB.A(12634)).
                            bool bShowGrossAmt = dataRow[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(12627) ||
                                                dataRow[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(12634);
                            // Chooses which of the two child rows gets the copied source values:
                            // the one matched with suffix ZHB.A(25855) here, or the one matched
                            // with ZHB.A(25918) in the else branch, where the roles are reversed.
                            if (dataRow[global::A.ZHB.A(16993)].ToString() == global::A.ZHB.A(4908))
                            {
                                string Product = string.Empty;
                                // LTP keeps this starting value unless bShowGrossAmt is true and a
                                // source row is found.
                                string LTP = global::A.ZHB.A(4908);
                                // The filter is built by joining a fixed prefix, this row's
                                // ZHB.A(1353) value and a fixed suffix, so it depends on that
                                // value's text.
                                foreach (DataRow rowChild in dtReportChild.Select(string.Concat(global::A.ZHB.A(25450), dataRow[global::A.ZHB.A(1353)], global::A.ZHB.A(25855))))
                                {
                                    // Finds the resultTable rows linked through this row's
                                    // ZHB.A(16817) value; when none match, the child row stays as
                                    // the add methods left it and Product stays empty.
                                    foreach (DataRow rowOrigChild in resultTable.Select(string.Concat(global::A.ZHB.A(24913), dataRow[global::A.ZHB.A(16817)], global::A.ZHB.A(4888))))
                                    {
                                        rowChild[global::A.ZHB.A(1353)] = rowOrigChild[global::A.ZHB.A(1353)];
                                        rowChild[global::A.ZHB.A(9748)] = rowOrigChild[global::A.ZHB.A(9748)];
                                        rowChild[global::A.ZHB.A(15814)] = rowOrigChild[global::A.ZHB.A(15814)];
                                        rowChild[global::A.ZHB.A(12612)] = rowOrigChild[global::A.ZHB.A(12612)];
                                        rowChild[global::A.ZHB.A(16611)] = rowOrigChild[global::A.ZHB.A(16611)];
                                        rowChild[global::A.ZHB.A(16894)] = rowOrigChild[global::A.ZHB.A(16894)];
                                        rowChild[global::A.ZHB.A(8698)] = rowOrigChild[global::A.ZHB.A(8698)];
                                        rowChild[global::A.ZHB.A(16682)] = rowOrigChild[global::A.ZHB.A(16682)];
                                        rowChild[global::A.ZHB.A(16705)] = rowOrigChild[global::A.ZHB.A(16705)];
                                        // Clearing this column on the child means a later pass
                                        // will not treat it as linked again.
                                        rowChild[global::A.ZHB.A(16817)] = string.Empty;
                                        if (bShowGrossAmt)
                                        {
                                            // The ZHB.A(13523) value is copied only for the two
                                            // product values; otherwise the child keeps the value
                                            // set by the add method.
                                            rowChild[global::A.ZHB.A(13523)] = rowOrigChild[global::A.ZHB.A(13523)];
                                            LTP = rowOrigChild[global::A.ZHB.A(13523)].ToString();
                                        }
                                        // If several source rows match, the values from the last
                                        // one remain in the child row and in Product.
                                        Product = rowOrigChild[global::A.ZHB.A(9748)].ToString();
                                        // The source row is removed so that its data appears only
                                        // through the child row; AcceptChanges then commits the
                                        // removal on the table and the row.
                                        resultTable.Rows.Remove(rowOrigChild);
                                        resultTable.AcceptChanges();
                                        rowOrigChild.AcceptChanges();
                                    }
                                    dtReportChild.AcceptChanges();
                                }
                                // The other child row of the pair is relabelled from the Product
                                // and LTP values collected above.
                                foreach (DataRow rowChild in dtReportChild.Select(string.Concat(global::A.ZHB.A(25450), dataRow[global::A.ZHB.A(1353)], global::A.ZHB.A(25918))))
                                {
                                    rowChild[global::A.ZHB.A(1353)] = global::A.ZHB.A(4908);
                                    rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(11327);
                                    // In this branch the labelled row takes its ZHB.A(13523) value
                                    // from the parent row's ZHB.A(13652) column.
                                    rowChild[global::A.ZHB.A(13523)] = dataRow[global::A.ZHB.A(13652)];
                                    rowChild[global::A.ZHB.A(16817)] = string.Empty;
                                    if (bShowGrossAmt)
                                    {
                                        // Product is upper-cased before each test, so these checks
                                        // ignore case, while the values it is compared with are
                                        // used as given.
                                        if (Product.ToUpper() == global::A.ZHB.A(11257) ||
                                            Product.ToUpper() == global::A.ZHB.A(11327)
                                            )
                                        {
                                            rowChild[global::A.ZHB.A(9748)] = rowChild[global::A.ZHB.A(9748)].ToString();
                                        }
                                        else if (Product.ToUpper() == global::A.ZHB.A(11293) ||
                                                 (Product.ToUpper() == global::A.ZHB.A(7563) && LTP.ConvertTo<decimal>() == decimal.Zero ||
                                                 Product.ToUpper() == global::A.ZHB.A(12641) && LTP.ConvertTo<decimal>() == decimal.Zero))
                                        {
                                            rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(3692);
                                        }
                                        else if (Product.ToUpper() == global::A.ZHB.A(12583) ||
                                                 Product.ToUpper() == global::A.ZHB.A(25476))
                                        {
                                            rowChild[global::A.ZHB.A(13523)] = global::A.ZHB.A(4908);
                                        }
                                        else if (Product.ToUpper() != global::A.ZHB.A(12583))
                                        {
                                            rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(25503);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                string Product = string.Empty;
                                string LTP = global::A.ZHB.A(4908);
                                foreach (DataRow rowChild in dtReportChild.Select(string.Concat(global::A.ZHB.A(25450), dataRow[global::A.ZHB.A(1353)], global::A.ZHB.A(25918))))
                                {
                                    foreach (DataRow rowOrigChild in resultTable.Select(string.Concat(global::A.ZHB.A(24913), dataRow[global::A.ZHB.A(16817)], global::A.ZHB.A(4888))))
                                    {
                                        rowChild[global::A.ZHB.A(1353)] = rowOrigChild[global::A.ZHB.A(1353)];
                                        rowChild[global::A.ZHB.A(9748)] = rowOrigChild[global::A.ZHB.A(9748)];
                                        rowChild[global::A.ZHB.A(15814)] = rowOrigChild[global::A.ZHB.A(15814)];
                                        rowChild[global::A.ZHB.A(12612)] = rowOrigChild[global::A.ZHB.A(12612)];
                                        rowChild[global::A.ZHB.A(16611)] = rowOrigChild[global::A.ZHB.A(16611)];
                                        rowChild[global::A.ZHB.A(16894)] = rowOrigChild[global::A.ZHB.A(16894)];
                                        rowChild[global::A.ZHB.A(8698)] = rowOrigChild[global::A.ZHB.A(8698)];
                                        rowChild[global::A.ZHB.A(16682)] = rowOrigChild[global::A.ZHB.A(16682)];
                                        rowChild[global::A.ZHB.A(16705)] = rowOrigChild[global::A.ZHB.A(16705)];
                                        rowChild[global::A.ZHB.A(16817)] = string.Empty;
                                        if (bShowGrossAmt)
                                        {
                                            rowChild[global::A.ZHB.A(13523)] = rowOrigChild[global::A.ZHB.A(13523)];
                                            LTP = rowOrigChild[global::A.ZHB.A(13523)].ToString();
                                        }
                                        else
                                        {
                                            // Without the gross-amount products, the copied row
                                            // gets the fixed ZHB.A(4908) value instead of the
                                            // source amount.
                                            rowChild[global::A.ZHB.A(13523)] = global::A.ZHB.A(4908);
                                        }
                                        Product = rowOrigChild[global::A.ZHB.A(9748)].ToString();
                                        resultTable.Rows.Remove(rowOrigChild);
                                        resultTable.AcceptChanges();
                                        rowOrigChild.AcceptChanges();
                                    }
                                }
                                // Unlike the first branch, this labelled row keeps its own
                                // ZHB.A(13523) value and is not given the parent's ZHB.A(13652).
                                foreach (DataRow rowChild in dtReportChild.Select(string.Concat(global::A.ZHB.A(25450), dataRow[global::A.ZHB.A(1353)], global::A.ZHB.A(25855))))
                                {
                                    rowChild[global::A.ZHB.A(1353)] = global::A.ZHB.A(4908);
                                    rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(11327);
                                    rowChild[global::A.ZHB.A(16817)] = string.Empty;
                                    if (bShowGrossAmt)
                                    {
                                        if (Product.ToUpper() == global::A.ZHB.A(11257) ||
                                            Product.ToUpper() == global::A.ZHB.A(11327)
                                            )
                                        {
                                            // The label here is taken from Product as read from
                                            // the removed source row.
                                            rowChild[global::A.ZHB.A(9748)] = Product;
                                        }
                                        else if (Product.ToUpper() == global::A.ZHB.A(11293) ||
                                                 (Product.ToUpper() == global::A.ZHB.A(7563) && LTP.ConvertTo<decimal>() == decimal.Zero ||
                                                 Product.ToUpper() == global::A.ZHB.A(12641) && LTP.ConvertTo<decimal>() == decimal.Zero))
                                        {
                                            rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(3692);
                                        }
                                        else if (Product.ToUpper() == global::A.ZHB.A(12583) ||
                                                 Product.ToUpper() == global::A.ZHB.A(25476))
                                        {
                                            rowChild[global::A.ZHB.A(13523)] = global::A.ZHB.A(4908);
                                        }
                                        else if (Product.ToUpper() != global::A.ZHB.A(12583))
                                        {
                                            rowChild[global::A.ZHB.A(9748)] = global::A.ZHB.A(25503);
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The message is prefixed with ZHB.A(24934) and includes the stack trace;
                        // the loop goes on with the next row.
                        L(global::A.ZHB.A(24934) + ex.Message + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                L(global::A.ZHB.A(24934) + ex.Message + ex.StackTrace);

            }
        }
        /// <summary>
        /// Formats the product.
        /// </summary>
        /// <param name="strProduct">The string product.</param>
        /// <returns>A formatted product.</returns>
        string FormatProduct(string strProduct)
        {
            try
            {
                if (strProduct != null)
                {
                    if (strProduct == global::A.ZHB.A(5649))
                    {
                        return global::A.ZHB.A(25975);
                    }
                    else if (strProduct == global::A.ZHB.A(13518))
                    {
                        return global::A.ZHB.A(25978);
                    }
                    else if (strProduct == global::A.ZHB.A(25975) ||
                             strProduct == global::A.ZHB.A(5642))
                    {
                        return global::A.ZHB.A(5649);
                    }
                    else if (strProduct == global::A.ZHB.A(25978))
                    {
                        return global::A.ZHB.A(13518);
                    }
                    else if (strProduct == global::A.ZHB.A(12627))
                    {
                        return global::A.ZHB.A(12634);
                    }
                    else if (strProduct == global::A.ZHB.A(12634))
                    {
                        return global::A.ZHB.A(12627);
                    }
                    else if (strProduct == global::A.ZHB.A(5663))
                    {
                        return global::A.ZHB.A(5652);
                    }
                    else if (strProduct == global::A.ZHB.A(5652))
                    {
                        return global::A.ZHB.A(5663);
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // The error goes to GeneralEvents.Reference.OnException and the caller gets
                // string.Empty, the same result as for an unknown product.
                GeneralEvents.Reference.OnException(global::A.ZHB.A(25983), ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Adds the pending parent order.
        /// </summary>
        /// <param name="row">The data row.</param>
        void AddPendingParentOrder(DataRow row)
        {
            try
            {
                // When the key already exists, this table stays empty, so the Merge below adds
                // nothing.
                DataTable dtRefChild = new DataTable();
                DataRow drRef = row;
                // Rows.Contains with an object array searches by primary key, so dtReportChild
                // needs a three-column primary key in this order. The key is tested with the given
                // row's values, although the new row gets other ZHB.A(1273) and ZHB.A(1313) values
                // below.
                if (!dtReportChild.Rows.Contains(new object[] { drRef[global::A.ZHB.A(4598)], drRef[global::A.ZHB.A(1273)], drRef[global::A.ZHB.A(1313)] }))
                {
                    // Clone copies the schema and the primary key without rows, and ItemArray
                    // fills the new row by column position. This means the given row's columns
                    // must line up with dtReportChild's.
                    dtRefChild = dtReportChild.Clone();
                    dtRefChild.Rows.Add(drRef.ItemArray);
                    foreach (DataRow drs in dtRefChild.Select())
                    {
                        drs[global::A.ZHB.A(1353)] = global::A.ZHB.A(4908);
                        // The product column gets the FormatProduct counterpart, so a row with
                        // ZHB.A(12627) produces a child row with ZHB.A(12634).
                        drs[global::A.ZHB.A(5285)] = FormatProduct(drRef[global::A.ZHB.A(5285)].ToString());
                        // For ZHB.A(5649) or ZHB.A(13518) the parent row takes ZHB.A(15814) from
                        // ZHB.A(16947), otherwise from ZHB.A(16970); AddPendingCounterOrder uses
                        // the opposite column.
                        if (drRef[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(5649) || drRef[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(13518))
                        {
                            drs[global::A.ZHB.A(15814)] = drRef[global::A.ZHB.A(16947)];
                        }
                        else
                        {
                            drs[global::A.ZHB.A(15814)] = drRef[global::A.ZHB.A(16970)];
                        }
                        drs[global::A.ZHB.A(12612)] = 0;
                        drs[global::A.ZHB.A(16611)] = 0;
                        drs[global::A.ZHB.A(16657)] = 0;
                        // The parent row's ZHB.A(13523) is zero, while the counter row takes the
                        // given row's ZHB.A(13652).
                        drs[global::A.ZHB.A(13523)] = 0;
                        // The first matching case sets the label; here the ZHB.A(25103) and
                        // ZHB.A(11327) tests compare without upper-casing, unlike
                        // AddPendingCounterOrder.
                        if (drRef[global::A.ZHB.A(9748)].ToString().ToUpper() == global::A.ZHB.A(11257))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(11257);
                        else if (drRef[global::A.ZHB.A(16749)].ToString() == global::A.ZHB.A(25103) || drRef[global::A.ZHB.A(9748)].ToString() == global::A.ZHB.A(11327))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(11327);
                        else if (drRef[global::A.ZHB.A(16749)].ToString().ToUpper() == global::A.ZHB.A(25134))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(3777);
                        else
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(25165);
                        drs[global::A.ZHB.A(16749)] = "";
                        drs[global::A.ZHB.A(8698)] = "";
                        drs[global::A.ZHB.A(16682)] = "";
                        drs[global::A.ZHB.A(16705)] = "";
                        drs[global::A.ZHB.A(16894)] = "";
                        drs[global::A.ZHB.A(13542)] = 0;
                        drs[global::A.ZHB.A(16780)] = 0;
                        drs[global::A.ZHB.A(16947)] = 0;
                        drs[global::A.ZHB.A(16970)] = 0;
                        drs[global::A.ZHB.A(13652)] = 0;
                        drs[global::A.ZHB.A(16993)] = global::A.ZHB.A(4908);
                        // This fixed ZHB.A(1273) value (ZHB.A(25349) for the counter row) tells
                        // the two child rows apart. ZHB.A(1313) takes the given row's ZHB.A(1353),
                        // which the filters in RefreshPendingOrder build on.
                        drs[global::A.ZHB.A(1273)] = global::A.ZHB.A(25078);
                        drs[global::A.ZHB.A(1313)] = drRef[global::A.ZHB.A(1353)];
                    }
                }
                // Merge adds the new row, or matches an existing row with the same primary key.
                dtReportChild.Merge(dtRefChild);
            }
            catch (Exception ex)
            {
                L(global::A.ZHB.A(26030) + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Adds the pending counter order.
        /// </summary>
        /// <param name="row">The data row.</param>
        void AddPendingCounterOrder(DataRow row)
        {
            try
            {
                DataTable dtRefChild = new DataTable();
                DataRow drRef = row;
                // Runs after the parent row has been merged, and tests the same key taken from the
                // given row.
                if (!dtReportChild.Rows.Contains(new object[] { drRef[global::A.ZHB.A(4598)], drRef[global::A.ZHB.A(1273)], drRef[global::A.ZHB.A(1313)] }))
                {
                    dtRefChild = dtReportChild.Clone();
                    dtRefChild.Rows.Add(drRef.ItemArray);
                    foreach (DataRow drs in dtRefChild.Select())
                    {
                        drs[global::A.ZHB.A(1353)] = global::A.ZHB.A(4908);
                        drs[global::A.ZHB.A(5285)] = FormatProduct(drRef[global::A.ZHB.A(5285)].ToString());
                        if (drRef[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(5649) || drRef[global::A.ZHB.A(5285)].ToString() == global::A.ZHB.A(13518))
                        {
                            drs[global::A.ZHB.A(15814)] = drRef[global::A.ZHB.A(16970)];
                        }
                        else
                        {
                            drs[global::A.ZHB.A(15814)] = drRef[global::A.ZHB.A(16947)];
                        }
                        drs[global::A.ZHB.A(12612)] = 0;
                        drs[global::A.ZHB.A(16611)] = 0;
                        drs[global::A.ZHB.A(16657)] = 0;
                        drs[global::A.ZHB.A(13523)] = drRef[global::A.ZHB.A(13652)];
                        if (drRef[global::A.ZHB.A(9748)].ToString().ToUpper() == global::A.ZHB.A(11257))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(11257);
                        else if (drRef[global::A.ZHB.A(16749)].ToString().ToUpper() == global::A.ZHB.A(25103) || drRef[global::A.ZHB.A(9748)].ToString().ToUpper() == global::A.ZHB.A(11327))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(11327);
                        else if (drRef[global::A.ZHB.A(16749)].ToString().ToUpper() == global::A.ZHB.A(25134))
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(3777);
                        else
                            drs[global::A.ZHB.A(9748)] = global::A.ZHB.A(25165);
                        drs[global::A.ZHB.A(8698)] = "";
                        drs[global::A.ZHB.A(16682)] = "";
                        drs[global::A.ZHB.A(16705)] = "";
                        drs[global::A.ZHB.A(16894)] = "";
                        drs[global::A.ZHB.A(16749)] = "";
                        drs[global::A.ZHB.A(13542)] = 0;
                        drs[global::A.ZHB.A(16780)] = 0;
                        drs[global::A.ZHB.A(16947)] = 0;
                        drs[global::A.ZHB.A(16970)] = 0;
                        drs[global::A.ZHB.A(13652)] = 0;
                        drs[global::A.ZHB.A(16993)] = global::A.ZHB.A(4908);
                        drs[global::A.ZHB.A(1273)] = global::A.ZHB.A(25349);
                        drs[global::A.ZHB.A(1313)] = drRef[global::A.ZHB.A(1353)];
                    }
                }
                dtReportChild.Merge(dtRefChild);
            }
            catch (Exception ex)
            {
                // Uses the same ZHB.A(26030) message prefix as AddPendingParentOrder, so log text
                // alone does not show which of the two methods failed.
                L(global::A.ZHB.A(26030) + ex.Message + ex.StackTrace);
            }
        }
    }
}
#pragma warning restore 1591
