using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SmartSearch;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds a DataTable row-filter string for the given report. The layout of args is
        /// positional: [1] new-filter flag, [3] client codes, [4] symbol, then report-specific
        /// values at [5] to [7].
        /// </summary>
        private string BuildQuery(ReportsName reportName, Constants.SegmentType segmentType, params object[] args)
        {
            try
            {
                StringBuilder sbFilters = new StringBuilder();
                // args[1] selects between two filter styles. When false, the filter starts with a
                // client-code clause that is always present. When true, every criterion is
                // optional and joined with "and" only when text already exists.
                bool isNewFilterDataHaveToBind = Convert.ToBoolean(args[1]);
                // args[3] holds client codes already joined by quote-comma-quote. They are escaped
                // as a list so each code sits inside in('...'). The indexes args[1] and args[3]
                // are read unconditionally, so args needs at least four entries or the catch
                // returns an empty filter.
                string clientcodes = (args[3] == null) ? String.Empty : EscapeFilterList(Convert.ToString(args[3]));
                string symbol = string.Empty;
                string rmscode = string.Empty;
                string paymentid = string.Empty;
                string settlementId = string.Empty;
                string expiryDate = string.Empty;
                switch (reportName)
                {
                    case ReportsName.NoncoverorderReport:
                        if (!isNewFilterDataHaveToBind)
                        {
                            sbFilters.Append("clientcode in('" + clientcodes + "')");
                            symbol = (args[4] == null) ? string.Empty : Convert.ToString(args[4]);
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" and scripname like '" + EscapeFilterValue(symbol) + "%'");
                        }
                        else
                        {
                            symbol = (args[4] != null) ? Convert.ToString(args[4]) : string.Empty;
                            rmscode = (args[5] != null) ? Convert.ToString(args[5]) : string.Empty;
                            paymentid = (args[6] != null) ? Convert.ToString(args[6]) : string.Empty;
                            settlementId = (args[7] != null) ? Convert.ToString(args[7]) : string.Empty;
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" scripname like '" + EscapeFilterValue(symbol) + "%'");
                            if (!string.IsNullOrWhiteSpace(clientcodes))
                            {
                                // The builder is tested for text before each clause, so "and" is
                                // only added between clauses. If the first clause is skipped, the
                                // filter does not start with a dangling "and".
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" clientcode in('" + clientcodes + "')");
                            }
                            if (!string.IsNullOrWhiteSpace(rmscode))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                // The RMS code name is resolved to ids through smart search and
                                // inserted unquoted into in(...). The lookup result must therefore
                                // already be a comma-separated id list in a form valid for the
                                // filter.
                                sbFilters.Append(" rmscode in(" + ConversionMethods.GetIdFromNameSmartSearch(SS_Params.RMSCode, rmscode, Constants.SegmentType.None) + ")");
                            }
                            if (!string.IsNullOrWhiteSpace(paymentid))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" paymentid in(" + ConversionMethods.GetIdFromNameSmartSearch(SS_Params.Payment_Id, paymentid, Constants.SegmentType.None) + ")");
                            }
                            if (!string.IsNullOrWhiteSpace(settlementId))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" Settlement in('" + EscapeFilterValue(settlementId) + "')");
                            }
                        }
                        break;
                    case ReportsName.SquareOffReport:
                        if (!isNewFilterDataHaveToBind)
                        {
                            switch (segmentType)
                            {
                                case Constants.SegmentType.FO:
                                    // Here symbol has not been read from args, so it is still the
                                    // empty string set above.
                                    sbFilters.Append("clientcode in('" + clientcodes + "')" + " and instType ='" + EscapeFilterValue(symbol) + "'");
                                    break;
                                case Constants.SegmentType.CURRENCY:
                                    sbFilters.Append("clientcode in('" + clientcodes + "')" + " and Series ='" + EscapeFilterValue(symbol) + "'");
                                    break;
                            }
                        }
                        else
                        {
                            symbol = (args[4] != null) ? Convert.ToString(args[4]) : string.Empty;
                            rmscode = (args[5] != null) ? Convert.ToString(args[5]) : string.Empty;
                            paymentid = (args[6] != null) ? Convert.ToString(args[6]) : string.Empty;
                            settlementId = (args[7] != null) ? Convert.ToString(args[7]) : string.Empty;
                            if (!string.IsNullOrWhiteSpace(symbol))
                            {
                                // OPTIDX and OPTSTK are matched exactly, with case, and become
                                // Settlement filters instead of a scrip name prefix. Any other
                                // symbol is used as a scrip name prefix with a trailing %
                                // wildcard.
                                switch (symbol)
                                {
                                    case "OPTIDX":
                                        sbFilters.Append(" Settlement in('Index Options')");
                                        break;
                                    case "OPTSTK":
                                        sbFilters.Append(" Settlement in('Stock Options')");
                                        break;
                                    default:
                                        sbFilters.Append(" scripname like '" + EscapeFilterValue(symbol) + "%'");
                                        break;
                                }
                            }
                            else
                            {
                                // With no symbol, the segment picks a default Settlement clause.
                                // Segments other than FO and CURRENCY add nothing here, so the
                                // next clause starts the filter.
                                switch (segmentType)
                                {
                                    case Constants.SegmentType.FO:
                                        sbFilters.Append(" Settlement in('Index Options')");
                                        break;
                                    case Constants.SegmentType.CURRENCY:
                                        sbFilters.Append(" Settlement in('Stock Options')");
                                        break;
                                }
                            }
                            if (!string.IsNullOrWhiteSpace(clientcodes))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" clientcode in('" + clientcodes + "')");
                            }
                            if (!string.IsNullOrWhiteSpace(rmscode))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" rmscode in(" + ConversionMethods.GetIdFromNameSmartSearch(SS_Params.RMSCode, rmscode, Constants.SegmentType.None) + ")");
                            }
                            if (!string.IsNullOrWhiteSpace(paymentid))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                // This report resolves the payment id with the FO segment, while
                                // the noncover report uses None. The column name PaymentId also
                                // differs in case from paymentid.
                                sbFilters.Append(" PaymentId in(" + ConversionMethods.GetIdFromNameSmartSearch(SS_Params.Payment_Id, paymentid, Constants.SegmentType.FO) + ")");
                            }
                            if (!string.IsNullOrWhiteSpace(settlementId))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" SettlementId in('" + EscapeFilterValue(settlementId) + "')");
                            }
                        }
                        break;
                    case ReportsName.CoverOrderReport:
                        if (!isNewFilterDataHaveToBind)
                        {
                            sbFilters.Append("clientcode in('" + clientcodes + "')");
                            symbol = (args[4] == null) ? string.Empty : Convert.ToString(args[4]);
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" and scripname like '" + EscapeFilterValue(symbol) + "%'");
                        }
                        else
                        {
                            symbol = (args[4] != null) ? Convert.ToString(args[4]) : string.Empty;
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" scripname like '" + EscapeFilterValue(symbol) + "%'");
                            if (!string.IsNullOrWhiteSpace(clientcodes))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" clientcode in('" + clientcodes + "')");
                            }
                        }
                        break;
                    case ReportsName.NetPostion:
                        if (!isNewFilterDataHaveToBind)
                        {
                            sbFilters.Append("ClientCode in('" + clientcodes + "')");
                            symbol = (args[4] == null) ? string.Empty : Convert.ToString(args[4]);
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" and scripname like '" + EscapeFilterValue(symbol) + "%'");
                        }
                        else
                        {
                            symbol = (args[4] != null) ? Convert.ToString(args[4]) : string.Empty;
                            expiryDate = (args[5] != null) ? Convert.ToString(args[5]) : string.Empty;
                            if (!string.IsNullOrWhiteSpace(symbol))
                                sbFilters.Append(" scripname like '" + EscapeFilterValue(symbol) + "%'");
                            if (!string.IsNullOrWhiteSpace(clientcodes))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" ClientCode in('" + clientcodes + "')");
                            }
                            if (!string.IsNullOrWhiteSpace(expiryDate))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                // The expiry date is passed to like without a wildcard. It matches
                                // exactly unless the caller includes % in the value.
                                sbFilters.Append(" ExpDate like '" + EscapeFilterValue(expiryDate) + "'");
                            }
                        }
                        break;
                    case ReportsName.NetPositionConversion_BOD:
                        if (!isNewFilterDataHaveToBind)
                        {
                            switch (segmentType)
                            {
                                case Constants.SegmentType.FO:
                                    sbFilters.Append("clientcode in('" + clientcodes + "')" + " and instType ='" + EscapeFilterValue(symbol) + "'");
                                    break;
                                case Constants.SegmentType.CURRENCY:
                                    sbFilters.Append("clientcode in('" + clientcodes + "')" + " and Series ='" + EscapeFilterValue(symbol) + "'");
                                    break;
                            }
                        }
                        else
                        {
                            symbol = (args[4] != null) ? Convert.ToString(args[4]) : string.Empty;
                            expiryDate = (args[5] != null) ? Convert.ToString(args[5]) : string.Empty;
                            if (!string.IsNullOrWhiteSpace(symbol))
                            {
                                switch (symbol)
                                {
                                    case "OPTIDX":
                                        sbFilters.Append(" Settlement in('Index Options')");
                                        break;
                                    case "OPTSTK":
                                        sbFilters.Append(" Settlement in('Stock Options')");
                                        break;
                                    default:
                                        sbFilters.Append(" scripname like '" + EscapeFilterValue(symbol) + "%'");
                                        break;
                                }
                            }
                            else
                            {
                                // These Settlement defaults differ from the SquareOffReport ones:
                                // Index Futures and Currency Futures here, against Index Options
                                // and Stock Options there.
                                switch (segmentType)
                                {
                                    case Constants.SegmentType.FO:
                                        sbFilters.Append(" Settlement in('Index Futures')");
                                        break;
                                    case Constants.SegmentType.CURRENCY:
                                        sbFilters.Append(" Settlement in('Currency Futures')");
                                        break;
                                }
                            }
                            if (!string.IsNullOrWhiteSpace(clientcodes))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" clientcode in('" + clientcodes + "')");
                            }
                            if (!string.IsNullOrWhiteSpace(expiryDate))
                            {
                                if (!string.IsNullOrWhiteSpace(sbFilters.ToString()))
                                    sbFilters.Append(" and");
                                sbFilters.Append(" ExpiryDate like '" + EscapeFilterValue(expiryDate) + "'");
                            }
                        }
                        break;
                }
                // Returns an empty string when no criterion applies. Callers get the same empty
                // string from the catch block on failure.
                return Convert.ToString(sbFilters);
            }
            catch (Exception ex)
            {
                // Any exception, including a too-short args array, is logged and produces an empty
                // filter instead of being thrown.
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex, "E");
                return string.Empty;
            }
        }

        /// <summary>
        /// Copies rows from the filtered view into the preview table for the report. Returns true
        /// only when the three-row preview cap stops the copy early.
        /// </summary>
        private bool UpdateOrderReport(ReportsName reportName, DataView dv, bool isNewFilterDataHaveToBind)
        {
            try
            {
                foreach (DataRowView drv in dv)
                {
                    switch (reportName)
                    {
                        case ReportsName.CoverOrderReport:
                            // The CoverOrderReport preview stops at three rows in cr. Returning
                            // true tells the caller the cap was hit and later rows were skipped.
                            // With the new-filter flag set, every row in the view is copied.
                            if (!isNewFilterDataHaveToBind && Convert.ToInt32(cr.Rows.Count) == 3)
                                return true;
                            cr.Rows.Add(
                                drv["Clientcode"],
                                drv["scripname"],
                                drv["OrderTime"],
                                drv["Order_Side"],
                                drv["Qty"],
                                drv["Rate"],
                                drv["TriggerPrice"],
                                drv["CoverStatus"]);
                            break;
                        case ReportsName.NetPostion:
                            if (!isNewFilterDataHaveToBind && Convert.ToInt32(cq.Rows.Count) == 3)
                                return true;
                            cq.Rows.Add(
                                drv["Order_number"],
                                drv["Clientcode"],
                                drv["scripname"],
                                drv["Order_CTime"],
                                drv["trantype"],
                                drv["Order_Qty"],
                                drv["Order_DQty"],
                                drv["Order_Rate"],
                                drv["OrderStatus"],
                                drv["StopLoss"]);
                            break;
                        case ReportsName.SquareOffReport:
                            if (!isNewFilterDataHaveToBind && Convert.ToInt32(cp.Rows.Count) == 3)
                                return true;
                            cp.Rows.Add(
                                drv["ClientCode"],
                                drv["scrip"],
                                drv["scripname"],
                                drv["UsedQty"],
                                drv["OpenQty"],
                                drv["OpenAvgSellPrice"],
                                drv["RealisedPL"],
                                drv["UnRealisedPNL"],
                                "",
                                drv["ExpDate"]);
                            break;
                        case ReportsName.NoncoverorderReport:
                            // SquareOffReport and NoncoverorderReport both fill cp, so the
                            // three-row cap counts rows from either report in the same table.
                            if (!isNewFilterDataHaveToBind && Convert.ToInt32(cp.Rows.Count) == 3)
                                return true;
                            // An empty string fills the second column, which the SquareOffReport
                            // rows use for scrip. The column order of cp must stay the same for
                            // both reports.
                            cp.Rows.Add(
                                drv["Clientcode"],
                                "",
                                drv["scripname"],
                                drv["UsedQty"],
                                drv["OpenQty"],
                                drv["OpenAvgSellPrice"],
                                drv["RealisedPNL"],
                                drv["UnRealisedPNL"],
                                drv["Setlmnt_Amount"],
                                drv["ExpDate"]);
                            break;
                        case ReportsName.NetPositionConversion_BOD:
                            // NetPostion and NetPositionConversion_BOD share cq, and the cap
                            // counts rows across both.
                            if (!isNewFilterDataHaveToBind && Convert.ToInt32(cq.Rows.Count) == 3)
                                return true;
                            // Empty strings pad unused columns so the values line up with cq's
                            // column order.
                            cq.Rows.Add(
                                drv["ClientCode"],
                                drv["OrderNo"],
                                drv["scripname"],
                                drv["Order_Time"],
                                drv["trantype"],
                                drv["Quantity"],
                                drv["Price"],
                                "",
                                "",
                                "",
                                drv["order_status"]);
                            break;
                    }
                }
                // Reaching here means every row was copied, or the cap was never hit. The catch
                // also returns false, so a failure looks the same as a complete copy.
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex);
                return false;
            }
        }

        /// <summary>
        /// Looks up a single order by order number, or a single position by client and scrip, in
        /// the cached report tables.
        /// </summary>
        private DataRow GetOrder(ReportsName RName, string exchange, object[] args)
        {
            try
            {
                DataRow dr = null;
                if (RName == ReportsName.NoncoverorderReport)
                {
                    // The order number is quoted and escaped for the Select expression. args[0]
                    // must be present.
                    string Ordersno = "'" + EscapeFilterValue(Convert.ToString(args[0])) + "'";
                    if (exchange == Global.Exchange.NSE ||
                        exchange == Global.Exchange.BSE)
                    {
                        // The row count is checked before Select so an empty report table returns
                        // null without running the filter.
                        if (Convert.ToInt32(((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNCOrder).dtOrderReport.Rows.Count) > 0)
                            dr = ((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNCOrder).dtOrderReport.Select("Order_number=" + Ordersno + "").FirstOrDefault();
                    }
                    else if (exchange == Global.Exchange.NSEFO ||
                        exchange == Global.Exchange.BSEFO ||
                        exchange == Global.Exchange.NSECURR ||
                        exchange == Global.Exchange.MCX)
                    {
                        // The flag chooses which report source holds the F&O and currency orders.
                        // Both expose a table with the same name, so the filter text is identical.
                        if (Constants.IsNewFOReport)
                        {
                            if (Convert.ToInt32(((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNFOrders).dtNFOrderReport.Rows.Count) > 0)
                                dr = ((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNFOrders).dtNFOrderReport.Select("Order_number=" + Ordersno + "").FirstOrDefault();
                        }
                        else if (Convert.ToInt32(((OrderReport.PreRequest)GlobalDataModel.OrderReportRequest.oNFOrders).dtNFOrderReport.Rows.Count) > 0)
                            dr = ((OrderReport.PreRequest)GlobalDataModel.OrderReportRequest.oNFOrders).dtNFOrderReport.Select("Order_number=" + Ordersno + "").FirstOrDefault();
                    }
                }
                else if (RName == ReportsName.NetPostion)
                {
                    string ClientCode = EscapeFilterValue(Convert.ToString(args[0]));
                    string ScripCode = EscapeFilterValue(Convert.ToString(args[1]));
                    // The NSE and BSE tests are redundant with the list that follows. Only the
                    // listed derivative and commodity exchanges are searched, and any other
                    // exchange returns null.
                    if (exchange != Global.Exchange.NSE &&
                        exchange != Global.Exchange.BSE &&
                        (exchange == Global.Exchange.NSEFO ||
                        exchange == Global.Exchange.BSEFO ||
                        exchange == Global.Exchange.NSECURR ||
                        exchange == Global.Exchange.MCX))
                    {
                        if (Constants.IsNewFOReport)
                        {
                            // Matches on client code, exchange and scrip name. exchange is
                            // inserted without escaping, so it must come from the
                            // Constants.Exchange values.
                            if (Convert.ToInt32(((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNFNetPostion).dtNFNetPostionReport.Rows.Count) > 0)
                                dr = ((ReportServices.PreRequest)GlobalDataModel.ReportServicesRequest.oNFNetPostion).dtNFNetPostionReport.Select("clientcode='" + ClientCode + "' and Exchange = '" + exchange + "' and scripname = '" + ScripCode + "'").FirstOrDefault();
                        }
                        else if (Convert.ToInt32(((OrderReport.PreRequest)GlobalDataModel.OrderReportRequest.oNFNetPostion).dtNFNetPostionReport.Rows.Count) > 0)
                            dr = ((OrderReport.PreRequest)GlobalDataModel.OrderReportRequest.oNFNetPostion).dtNFNetPostionReport.Select("clientcode='" + ClientCode + "' and Exchange = '" + exchange + "' and scripname = '" + ScripCode + "'").FirstOrDefault();
                    }
                }
                // Null when nothing matches, the report name or exchange is not handled, or the
                // table is empty. FirstOrDefault also returns null when there is no match.
                return dr;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex);
                return null;
            }
        }

        private void HandleGlobalMarketWatchItemUpdate(List<MarketWatchItem> items)
        {
            ConstantFunctions.MarketWatch_ScripDetailsByLTPChanges(this, items, TTModules.Excel);
        }

        private void HandleGlobalMarketWatchItemUpdateGraphSettings(List<MarketWatchItem> items)
        {
            ConstantFunctions.MarketWatch_ScripDetailsByLTPChangesGraphSettings(graphSettingsControl1, items, true, Constants.TTModules.Excel);
        }

        private void SendOrderToTTBAk(IOrder currentOrder, OrderInvoke orderInvoke)
        {
            ConstantFunctions.SendOrderToTTBAk(this, currentOrder, null, orderInvoke, 0);
        }

        private void AddScripToMarketWatch(MarketWatchItem item)
        {
            TTBAlert.g_prodManager.AddMarketWatchItem(item);
        }

        /// <summary>
        /// Opens the price alert for a market watch scrip and seeds it with the chart tick's last
        /// traded price.
        /// </summary>
        private void MarketWatchUpdateFromTradeTiger(MarketWatchItem item)
        {
            try
            {
                Tick tick = FindChartTick(item.ExchangeType, item.ScripCode);

                // With no chart tick, the price alert panel is still shown but is not loaded or
                // fed a price.
                if (tick == null)
                {
                    TTBAlert.g_prodManager.ShowProduct("PriceAlert", true);
                    return;
                }
                // The product is loaded before it is shown and the control is pointed at the scrip
                // before updateFeed. This way the price goes to the scrip just selected.
                TTBAlert.g_prodManager.LoadProduct("PriceAlert", null, false);
                TTBAlert.g_prodManager.ShowProduct("PriceAlert", true);

                priceAlertControl1.GetMarketWatch(item.ExchangeType, item.ScripCode, item.FeedType);

                PriceAlertControl pa = priceAlertControl1;
                float LTP = tick.LTP;

                // The price is sent as a float formatted with the current culture's ToString.
                pa.updateFeed(LTP.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex);
            }
        }

        private void ChangeDateFormat(bool isNSENSEFO)
        {
            try
            {
                ConstantFunctions.ChangeDateFormat(this, isNSENSEFO);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex);
            }
        }

        /// <summary>
        /// Fetches research results for a symbol. args is passed through unchanged to the research
        /// service.
        /// </summary>
        private List<ResearchSmartSearch> GetResearchBySymbol(Constants.ResearchType researchType, bool UseToken, object[] args)
        {
            try
            {
                List<ResearchSmartSearch> result = null;
                // When research is disabled the method returns null, not an empty list, so callers
                // must handle null.
                if (GlobalConstants.TradeTigerInside.EnableResearch)
                {
                    switch (researchType)
                    {
                        case Constants.ResearchType.Reports:
                        case Constants.ResearchType.TechnicalReports:
                        case Constants.ResearchType.StrategyScanner:
                            // The product display is reset only for the report-style research
                            // types, before fetching.
                            TTBAlert.g_prodManager.ProductDisplayReset();
                            break;
                    }
                    result = Research.Research.GetResearch(TTIsLoaded, researchType, UseToken, args);
                }
                return result;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(string.Concat(MethodBase.GetCurrentMethod().DeclaringType.FullName, Constants.Dot, System.Reflection.MethodInfo.GetCurrentMethod().ToString()), ex);
                // Failures also return null, which callers cannot tell apart from disabled
                // research.
                return null;
            }
        }
    }
}
