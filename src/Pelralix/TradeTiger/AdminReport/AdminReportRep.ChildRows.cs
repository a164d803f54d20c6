/*
 * Builds and updates the child rows of the admin report in dtReportChild from parent report rows.
 * Each child copies its parent, gets an average net rate and net-position marker chosen by order
 * type, and has parent-only fields cleared. InsertChildRow stages row copies in dtReportChildTemp.
 * PrepareChildRowPreAprAvgRate walks that staging table, finds each row's parent in aa by
 * Client_Code, and runs PrepareChildRowBuy and PrepareChildRowSell with the staged row as the
 * second argument. It then spreads the staged values over a pair of child rows found by the
 * parent's Position. FindOrderType maps order-type strings to OrderGroup names.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Binding = System.Windows.Data.Binding;
using Point = System.Windows.Point;
namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Inserts a child row for drBuy when none exists under the key (NSCode, OrderDate,
        /// "Child"); otherwise it updates the first child whose NSCode equals drBuy's NSCode.
        /// drSell is optional, and when null the parent's own averages are used. Rows.Contains with
        /// a three-value array needs dtReportChild to have a three-column primary key.
        /// </summary>
        private void PrepareChildRowSell(DataRow drBuy, DataRow drSell)
        {
            if (!dtReportChild.Rows.Contains(new object[] { drBuy["NSCode"], drBuy["OrderDate"], "Child" }))
            {
                DataRow dr = dtReportChild.NewRow();
                // Starting from a full copy of the parent keeps columns not reset below, such as
                // OrderDate, at the parent's values; this needs both tables to share one column
                // layout.
                dr.ItemArray = drBuy.ItemArray;
                dr["Position"] = "0";
                dr["OrderType"] = GetOrderType(Convert.ToString(drBuy["OrderType"]));
                if (Convert.ToString(drBuy["OrderType"]) == "Buy" || Convert.ToString(drBuy["OrderType"]) == "Sell")
                {
                    // With no staged row, the sell rates copied from the parent stay as they are.
                    if (drSell != null)
                    {
                        dr["SellOrderRate"] = drSell["SellOrderRate"];
                        dr["SellTradeRate"] = drSell["SellTradeRate"];
                    }
                }
                // Buy and Sell take the staged row's NetRate when given, otherwise the parent's
                // BuyAvgRate or SellAvgRate. Sqr and Sqr0 always take BuyAvgRate, and any other
                // type takes SellAvgRate. Example: a Buy parent with BuyAvgRate 101.5 and drSell
                // null gets AvgNetRate 101.5.
                if (Convert.ToString(drBuy["OrderType"]) == "Buy")
                {
                    dr["AvgNetRate"] = drSell == null ? drBuy["BuyAvgRate"] : drSell["NetRate"];
                }
                else if (Convert.ToString(drBuy["OrderType"]) == "Sell")
                {
                    dr["AvgNetRate"] = drSell == null ? drBuy["SellAvgRate"] : drSell["NetRate"];
                }
                else if ((Convert.ToString(drBuy["OrderType"]) == "Sqr") || (Convert.ToString(drBuy["OrderType"]) == "Sqr0"))
                {
                    dr["AvgNetRate"] = drBuy["BuyAvgRate"];
                }
                else 
                {
                    dr["AvgNetRate"] = drBuy["SellAvgRate"];
                }
                dr["AvgBuyRate"] = 0;
                dr["AvgSellRate"] = 0;
                dr["SellValue"] = 0;
                dr["BuyQuantity"] = drBuy["Quantity"];
                // The marker is compared case-insensitively and checked in order, so a "sqr"
                // position wins over a "?" Diff. "sqr" and "sqr0" are stored lowercase, and a "?"
                // Diff or "-" position gives "-". Any Diff other than "#" gives "$", while a "#"
                // Diff keeps the NetPosition copied from the parent.
                if (Convert.ToString(drBuy["NetPosition"]).ToLower() == "sqr")
                {
                    dr["NetPosition"] = "sqr";
                }
                else if (Convert.ToString(drBuy["NetPosition"]).ToLower() == "sqr0")
                {
                    dr["NetPosition"] = "sqr0";
                }
                else if (Convert.ToString(drBuy["Diff"]).ToLower() == "?" || Convert.ToString(drBuy["NetPosition"]).ToLower() == "-")
                {
                    dr["NetPosition"] = "-";
                }
                else if (Convert.ToString(drBuy["Diff"]).ToLower() != "#")
                {
                    dr["NetPosition"] = "$";
                }
                // The needed values were already read from drBuy above, so blanking or zeroing
                // these columns on the child loses nothing.
                dr["Rate"] = "";
                dr["PreAprAvgRate"] = "";
                dr["SqOrderQty"] = "";
                dr["TradeRate"] = "";
                dr["Diff"] = "";
                dr["SellQuantity"] = 0;
                dr["NetRate"] = 0;
                dr["SellAvgRate"] = 0;
                dr["BuyAvgRate"] = 0;
                dr["Quantity"] = 0;
                dr["BuyPreRate"] = drSell == null ? "0" : Convert.ToString(drSell["BuyPreRate"]);
                // APO "Child" matches the third part of the lookup key. NSCode is replaced by the
                // parent's Position, which is the value PrepareChildRowPreAprAvgRate later filters
                // child rows by.
                dr["APO"] = "Child";
                dr["NSCode"] = drBuy["Position"];
                dtReportChild.Rows.Add(dr);
                return;
            }
            // On the update path only AvgNetRate, BuyQuantity, NetPosition, BuyPreRate, APO and
            // NSCode change; the other columns keep their current values. With no match nothing
            // happens.
            DataRow[] ddr =
                dtReportChild.Select("NSCode='" + drBuy["NSCode"]?.ToString() + "'");
            if (ddr.Length == 0)
            {
                return;
            }
            if (Convert.ToString(drBuy["OrderType"]) == "Buy")
            {
                ddr[0]["AvgNetRate"] = drSell == null ? drBuy["BuyAvgRate"] : drSell["NetRate"];
            }
            else if (Convert.ToString(drBuy["OrderType"]) == "Sell")
            {
                ddr[0]["AvgNetRate"] = drSell == null ? drBuy["SellAvgRate"] : drSell["NetRate"];
            }
            else if ((Convert.ToString(drBuy["OrderType"]) == "Sqr") || (Convert.ToString(drBuy["OrderType"]) == "Sqr0"))
            {
                ddr[0]["AvgNetRate"] = drBuy["BuyAvgRate"];
            }
            else
            {
                ddr[0]["AvgNetRate"] = drBuy["SellAvgRate"];
            }
            ddr[0]["BuyQuantity"] = drBuy["Quantity"];
            if (Convert.ToString(drBuy["NetPosition"]).ToLower() == "sqr")
            {
                ddr[0]["NetPosition"] = "sqr";
            }
            else if (Convert.ToString(drBuy["NetPosition"]).ToLower() == "sqr0")
            {
                ddr[0]["NetPosition"] = "sqr0";
            }
            else if (Convert.ToString(drBuy["Diff"]).ToLower() == "?" || Convert.ToString(drBuy["NetPosition"]).ToLower() == "-")
            {
                ddr[0]["NetPosition"] = "-";
            }
            else if (Convert.ToString(drBuy["Diff"]).ToLower() != "#")
            {
                ddr[0]["NetPosition"] = "$";
            }
            ddr[0]["BuyPreRate"] = drSell == null ? "0" : Convert.ToString(drSell["BuyPreRate"]);
            ddr[0]["APO"] = "Child";
            ddr[0]["NSCode"] = drBuy["Position"];
        }
        private void PrepareChildRowPreAprAvgRate()
        {
            try
            {
                foreach (DataRow newCdr in dtReportChildTemp.Rows)
                {
                    // Rows whose LineNo is "0" have no parent. For the rest, LineNo holds the
                    // parent's Client_Code in aa.
                    if (Convert.ToString(newCdr["LineNo"]) != "0")
                    {
                        DataRow[] parentRows = aa.Select("Client_Code='" + newCdr["LineNo"]?.ToString() + "'");
                        if (parentRows.Length != 0)
                        {
                            // flag is taken from the parent's order type before the two Prepare
                            // calls run.
                            var flag = Convert.ToString(parentRows[0]["OrderType"]) == "Buy" || Convert.ToString(parentRows[0]["OrderType"]) == "Sell";
                            PrepareChildRowBuy(parentRows[0], newCdr);
                            PrepareChildRowSell(parentRows[0], newCdr);
                            short PreRate;
                            // Child rows carry the parent's Position as their NSCode. The code
                            // below reads indexes 0 and 1, so it expects at least two such rows.
                            // With fewer, the indexing throws into the catch below.
                            DataRow[] PreRows = dtReportChild.Select("NsCode='" + parentRows[0]["Position"]?.ToString() + "'");
                            if (flag)
                            {
                                if (PreRows.Length != 0 && Convert.ToString(PreRows[0]["OrderType"]) == "BuySell")
                                    PreRate = Convert.ToInt16(parentRows[0]["BuyPreRate"]);
                                else
                                    PreRate = Convert.ToInt16(PreRows[0]["BuyPreRate"]);
                            }
                            else
                                PreRate = Convert.ToInt16(parentRows[0]["BuyPreRate"]);
                            // PreRate picks which row of the pair receives the staged values. With
                            // 0, PreRows[0] takes them and PreRows[1] becomes the partner; with
                            // any other value, such as 1, the roles swap. Convert.ToInt16 throws
                            // for non-numeric text or values outside -32768..32767.
                            if (PreRate == 0)
                            {
                                DataRow dr = PreRows[0];
                                dr["Position"] = newCdr["Position"];
                                dr["Rate"] = newCdr["Rate"];
                                dr["NetPosition"] = newCdr["NetPosition"];
                                dr["SellTradeRate"] = newCdr["SellTradeRate"];
                                dr["BuyQuantity"] = newCdr["BuyQuantity"];
                                dr["AvgNetRate"] = newCdr["AvgNetRate"];
                                dr["PreAprAvgRate"] = newCdr["PreAprAvgRate"];
                                dr["SqOrderQty"] = newCdr["SqOrderQty"];
                                dr["AvgBuyRate"] = newCdr["AvgBuyRate"];
                                dr["AvgSellRate"] = newCdr["AvgSellRate"];
                                dr["TradeRate"] = newCdr["TradeRate"];
                                dr["LineNo"] = string.Empty;

                                // The partner starts with Position "0" and NetPosition "Block",
                                // then adjusts to the marker just written on dr.
                                DataRow dr1 = PreRows[1];
                                dr1["Position"] = "0";
                                dr1["NetPosition"] = "Block";
                                if (flag)
                                {
                                    dr1["BuyQuantity"] = parentRows[0]["Quantity"];
                                    // Since && binds tighter than ||, the next test reads as
                                    // block, or buy with zero quantity, or sell with zero
                                    // quantity. An empty or non-numeric BuyQuantity makes
                                    // Convert.ToDecimal throw.
                                    if (Convert.ToString(dr["NetPosition"]).ToLower() == "sqr0" || Convert.ToString(dr["NetPosition"]).ToLower() == "-" || Convert.ToString(dr["NetPosition"]).ToLower() == "sqr")
                                    {
                                        dr1["NetPosition"] = Convert.ToString(dr["NetPosition"]);
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() == "block" || Convert.ToString(dr["NetPosition"]).ToLower() == "buy" && Convert.ToDecimal(Convert.ToString(dr["BuyQuantity"])) == decimal.Zero || Convert.ToString(dr["NetPosition"]).ToLower() == "sell" && Convert.ToDecimal(Convert.ToString(dr["BuyQuantity"])) == decimal.Zero)
                                    {
                                        dr1["NetPosition"] = "Block";
                                        dr1["BuyQuantity"] = "0";
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() == "sqrco" || Convert.ToString(dr["NetPosition"]).ToLower() == "sqr0co")
                                    {
                                        dr1["BuyQuantity"] = "0";
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() != "sqrco")
                                    {
                                        dr1["NetPosition"] = "Sqr0Co";
                                    }
                                }
                                else
                                {
                                    // For a parent that is neither Buy nor Sell, the partner keeps
                                    // "Block" and takes the parent's Quantity.
                                    dr1["BuyQuantity"] = parentRows[0]["Quantity"];
                                }
                                dr1["LineNo"] = string.Empty;

                            }
                            else
                            {
                                // In this branch the staged row's BuyQuantity is copied only for
                                // Buy or Sell and is "0" otherwise. Unlike the zero branch, the
                                // partner's BuyQuantity is not set from the parent's Quantity.
                                DataRow dr = PreRows[1];
                                dr["Position"] = newCdr["Position"];
                                dr["Rate"] = newCdr["Rate"];
                                dr["NetPosition"] = newCdr["NetPosition"];
                                dr["SellTradeRate"] = newCdr["SellTradeRate"];
                                // The test uses the staged row's OrderType, whereas flag uses the
                                // parent's.
                                if (Convert.ToString(newCdr["OrderType"]) == "Buy" || Convert.ToString(newCdr["OrderType"]) == "Sell")
                                {
                                    dr["BuyQuantity"] = newCdr["BuyQuantity"];
                                }
                                else
                                {
                                    dr["BuyQuantity"] = "0";
                                }
                                dr["AvgNetRate"] = newCdr["AvgNetRate"];
                                dr["AvgBuyRate"] = newCdr["AvgBuyRate"];
                                dr["AvgSellRate"] = newCdr["AvgSellRate"];
                                dr["PreAprAvgRate"] = newCdr["PreAprAvgRate"];
                                dr["SqOrderQty"] = newCdr["SqOrderQty"];
                                dr["TradeRate"] = newCdr["TradeRate"];
                                dr["LineNo"] = string.Empty;

                                DataRow dr1 = PreRows[0];
                                dr1["Position"] = "0";
                                dr1["NetPosition"] = "Block";
                                if (flag)
                                {
                                    if (Convert.ToString(dr["NetPosition"]).ToLower() == "sqr0" || Convert.ToString(dr["NetPosition"]).ToLower() == "-" || Convert.ToString(dr["NetPosition"]).ToLower() == "sqr")
                                    {
                                        dr1["NetPosition"] = Convert.ToString(dr["NetPosition"]);
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() == "block" || Convert.ToString(dr["NetPosition"]).ToLower() == "buy" && Convert.ToDecimal(Convert.ToString(dr["BuyQuantity"])) == decimal.Zero || Convert.ToString(dr["NetPosition"]).ToLower() == "sell" && Convert.ToDecimal(Convert.ToString(dr["BuyQuantity"])) == decimal.Zero)
                                    {
                                        dr1["NetPosition"] = "Block";
                                        dr1["BuyQuantity"] = "0";
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() == "sqrco" || Convert.ToString(dr["NetPosition"]).ToLower() == "sqr0co")
                                    {
                                        dr1["BuyQuantity"] = "0";
                                    }
                                    else if (Convert.ToString(dr["NetPosition"]).ToLower() != "sqrco")
                                    {
                                        dr1["NetPosition"] = "Sqr0Co";
                                    }
                                }
                                dr1["LineNo"] = string.Empty;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One try wraps the whole loop, so the first failure stops every remaining staged
                // row and is only logged.
                GlobalLoggers.Logger("Error(" + ex.Message + ")" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Builds child rows for a row without a staged partner. AvgNetRate therefore comes from
        /// the row's own averages, and BuyPreRate is "0". If the Buy step throws, the Sell step is
        /// skipped.
        /// </summary>
        private void PrepareChildRow(DataRow newCdr)
        {
            try
            {
                PrepareChildRowBuy(newCdr, null);
                PrepareChildRowSell(newCdr, null);
            }
            catch (Exception er)
            {
                GlobalLoggers.Logger("AdminReportRep : private void PrepareChildRow : " + er.ToString());
            }
        }
        /// <summary>
        /// Stages a copy of the row in dtReportChildTemp, which is the table
        /// PrepareChildRowPreAprAvgRate walks. APO is cleared on the copy, and ItemArray assignment
        /// needs the source row to match the temp table's column layout.
        /// </summary>
        private void InsertChildRow(DataRow row)
        {
            try
            {
                DataRow newCdr = dtReportChildTemp.NewRow();
                newCdr.ItemArray = row.ItemArray;
                newCdr["APO"] = string.Empty;
                dtReportChildTemp.Rows.Add(newCdr);
            }
            catch (Exception ex)
            {
                GlobalLoggers.Logger("AdminReportRep : private void InsertChildRow : Error(" + ex.ToString());
            }
        }
        /// <summary>
        /// Maps an order type to an OrderGroup name using case-sensitive matches. Types ending in
        /// "Co" give Company, "RMSGrpCl" defers to orderType2, and anything else gives Client.
        /// Example: ("RMSGrpCl", "$") gives Company, while ("RMSGrpCl", "Sell") falls to the inner
        /// default and gives Group.
        /// </summary>
        private string FindOrderType(string orderType, string orderType2)
        {
            try
            {
                switch (orderType)
                {
                    case "BuyCo":
                    case "RMSGrpCo":
                    case "SqrCo":
                    case "BlockCo":
                    case "SellCo":
                    case "BlockGrpCo":
                        return OrderGroup.Company.ToString();

                    case "RMSGrpCl":
                        // The listed group types and the inner default both give Group. Only the
                        // company types, "$", "#" and "BSQSqSCo" switch the result to Company.
                        switch (orderType2)
                        {
                            case "RMSGrpCl":
                            case "Block":
                            case "BlockGrp":
                            case "RMSGrp":
                            case "SqrCl":
                                return OrderGroup.Group.ToString();
                            case "BuyCo":
                            case "SellCo":
                            case "BlockGrpCo":
                            case "BlockCo":
                            case "SqrCo":
                            case "$":
                            case "BSQSqSCo":
                            case "#":
                                return OrderGroup.Company.ToString();
                            default:
                                return OrderGroup.Group.ToString();
                        }

                    // These cases return the same Client name as the outer default.
                    case "Block":
                    case "BlockGrp":
                    case "RMSGrp":
                    case "SqrCl":
                        return OrderGroup.Client.ToString();

                    default:
                        return OrderGroup.Client.ToString();

                }
            }
            catch (Exception ex)
            {
                // On any exception the result falls back to Client.
                ErrorLogger.Log(GeneralEvents.Reference, "AdminReportRep : private string FindOrderType", ex);
                return OrderGroup.Client.ToString();
            }
        }
    }
}
