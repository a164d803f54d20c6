/*
 * Turns IPO records into smart-search result models and opens report windows for smart-search and
 * tree requests. GetIPOModelsBySSParameters converts each record whose runtime type matches the
 * chosen module into a display model and returns the list. OpenAppropriateReport reads a
 * positional parameter array, picks a source report table, filters it through GetDataView and
 * opens a book view. It returns a tuple telling the caller whether any view was opened.
 * SSUtility_OnOpenReports picks a cash, derivatives or other report window from the first string
 * parameter and hands the whole parameter array to OpenForEntireController.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Markup;


using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS.Equity;

using Constants = Pelralix.TradeTiger.Global.Constants;
using System.IO;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.NewsandEventsNew;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region Smart Search Requests

        /// <summary>
        /// Builds the result list by running every record through the switch arm for the selected
        /// module. The list holds only the records whose runtime type matches that module, in input
        /// order. An empty list means no record matched or the module has no arm. A null return
        /// means an exception was caught and logged; a null records argument ends up here too,
        /// because foreach on null throws. Example: three records, two OpenNow and one NewListings,
        /// with module OPENNOWIPO give a list of two SS_OtherIPOsModel items.
        /// </summary>
        private List<ISearchResult> GetIPOModelsBySSParameters(IEnumerable<IPOModle> records, SS_Modules selectedSearchModule)
        {
            try
            {
                // Created before the switch so a module with no case label still returns an empty
                // list rather than null.
                List<ISearchResult> ipoModels = new List<ISearchResult>();
                switch (selectedSearchModule)
                {
                    case SS_Modules.NewListings:
                        foreach (var item in records)
                        {
                            // The `as` cast yields null for records of another concrete type, so
                            // mismatched records are skipped without error rather than throwing an
                            // InvalidCastException.
                            var ipoItem = item as NewListings;
                            if (ipoItem != null)
                            {
                                ipoModels.Add(new SS_NewListingIPOModel()
                                {
                                    CompanyName = ipoItem.Companyname,
                                    Segment = ipoItem.Segment,
                                    UnderLyingCode = ipoItem.UnderLyingCode,
                                    Exchange= ipoItem.Exchange,
                                    ExchCode = ipoItem.ExchCode,
                                    Series = ipoItem.SeriesName,

                                });
                            }


                        }
                        break;
                    // The OPENNOWIPO, UPIPO and TobeListed arms all produce SS_OtherIPOsModel with
                    // the same four fields (open date, company name, min and max price band). Only
                    // the source type and the open-date property name differ.
                    case SS_Modules.OPENNOWIPO:
                        foreach (var item in records)
                        {
                            var ipoItem = item as OpenNow;
                            if (ipoItem != null)
                            {
                                ipoModels.Add(new SS_OtherIPOsModel()
                                {
                                    OpenDateTime = ipoItem.OpenDate,
                                    CompanyName = ipoItem.CompanyName,
                                    MinPriceBand = ipoItem.MinPriceBand,
                                    MaxPriceBand = ipoItem.MaxPriceBand,
                                });
                            }


                        }
                        break;
                    case SS_Modules.UPIPO:
                        foreach (var item in records)
                        {
                            var ipoItem = item as UPIPO;
                            if (ipoItem != null)
                            {
                                ipoModels.Add(new SS_OtherIPOsModel()
                                {
                                    OpenDateTime = ipoItem.Opendate,
                                    CompanyName = ipoItem.CompanyName,
                                    MinPriceBand = ipoItem.MinPriceBand,
                                    MaxPriceBand = ipoItem.MaxPriceBand,
                                });
                            }


                        }
                        break;
                    case SS_Modules.TobeListed:
                        foreach (var item in records)
                        {
                            var ipoItem = item as TObeListed;
                            if (ipoItem != null)
                            {
                                ipoModels.Add(new SS_OtherIPOsModel()
                                {
                                    OpenDateTime = ipoItem.Opendate,
                                    CompanyName = ipoItem.CompanyName,
                                    MinPriceBand = ipoItem.MinPriceBand,
                                    MaxPriceBand = ipoItem.MaxPriceBand,
                                });
                            }


                        }
                        break;
                }
                return ipoModels;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("[GetIPOModelsBySSParameters]" + ex.Message, "TradeTigerClient", ex.StackTrace);
                // Null, not an empty list, lets callers tell a failed conversion apart from a
                // search that matched nothing.
                return null;
            }
        }


        #endregion

        #region Report Window Methods

        /// <summary>
        /// Opens a book report view from positional parameters: [0] is a ReportsName name, [1] is
        /// the border-open flag, [2] is the opened-from-tree flag, and [4] is the exchange, read
        /// only on border opens. The whole array also goes on to GetDataView, so later slots can
        /// affect the row filter. A result of (table, true) means a view opened, and (table, false)
        /// means none did. Null means the report type has no case, or an exception (bad name, short
        /// array, bad cast) was caught and logged.
        /// </summary>
        private Tuple<DataTable, bool> OpenAppropriateReport(object[] parameter)
        {
            try
            {
                DataTable dtReportTable = null;
                DataView dv = null;

                Tuple<DataTable, bool> result = null;

                // Enum.Parse throws for a string that names no ReportsName member, and the outer
                // catch turns that into a null result.
                ReportsName reportType = (ReportsName)Enum.Parse(typeof(ReportsName), Convert.ToString(parameter[0]));

                // Convert.ToBoolean gives false for a null entry, parses "True" or "False"
                // strings, and throws FormatException for other text.
                bool callFromBorderOpen = Convert.ToBoolean(parameter[1]);

                bool isOpenedFromTree = Convert.ToBoolean(parameter[2]);

                // The Length check keeps a four-slot border call from throwing. Non-border calls
                // always get an empty exchange, which sends TurnOver and OrderBook down their
                // cascade branch.
                string exchange = (callFromBorderOpen && parameter.Length > 4) ? (parameter[4] + string.Empty) : string.Empty;

                switch (reportType)
                {
                    case ReportsName.AccountPosition:
                        // Cleared before any lookup, so both the true and the false tuple hand
                        // back the same freshly cleared cr.
                        cr.Clear();

                        // Constants.IsNewReport picks which source supplies the table:
                        // ReportServices.PreRequest through NSURPT, or OrderReport.PreRequest
                        // through RSURPT. The same choice repeats for every cash table below, and
                        // IsNewFOReport makes the choice for derivative tables.
                        dtReportTable = Constants.IsNewReport ? ((ReportServices.PreRequest)NSURPT.oDPSR).dtDPSRReport : ((OrderReport.PreRequest)RSURPT.oDPSR).dtDPSRReport;

                        dv = GetDataView(reportType, Constants.SegmentType.Cash, dtReportTable, parameter);
                        // A view is opened only when the filtered copy has rows. An empty or null
                        // view falls through to the false tuple.
                        if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                        {
                            // The order is filter, then UpdateBooksDefaultView, then
                            // OpenBookReport. True is returned only when OpenBookReport itself
                            // reports success.
                            UpdateBooksDefaultView(dv, "DerivativesBook");
                            if (OpenBookReport(reportType, dv, isOpenedFromTree))
                            {
                                result = Tuple.Create(cr, true);
                                return result;
                            }
                        }

                        result = Tuple.Create(cr, false);
                        return result;

                    case ReportsName.TurnOver:
                        cq.Clear();

                        // Without an exchange, the cascade tries cash, then FUTIDX derivatives,
                        // then FUTSTK derivatives, and stops at the first view that has rows and
                        // opens. Example: the cash view has 0 rows and the FUTIDX view has 3 rows
                        // and opens, so (cq, true) comes back and FUTSTK is never filtered.
                        if (!callFromBorderOpen || ReportUtilities.IsNullOrEmptyString(exchange))
                        {
                            dtReportTable = Constants.IsNewReport ? ((ReportServices.PreRequest)NSURPT.oNetposition).dtNetTurnOverReport : ((OrderReport.PreRequest)RSURPT.oNetposition).dtNetTurnOverReport;

                            dv = GetDataView(reportType, Constants.SegmentType.Cash, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "CashTrnOver");
                                if (OpenBookReport(reportType, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cq, true);
                                    return result;
                                }
                            }

                            // Re-read rather than reused from the cash step, because dtReportTable
                            // still holds the cash table at this point.
                            dtReportTable = Constants.IsNewFOReport ? ((ReportServices.PreRequest)NSURPT.oNFNetPostion).dtNFNetPostionReport : ((OrderReport.PreRequest)RSURPT.oNFNetPostion).dtNFNetPostionReport;

                            dv = GetDataView(ReportsName.DerivativeTurnOver, Constants.SegmentType.FUTIDX, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "DerivativesBook");
                                if (OpenBookReport(ReportsName.DerivativeTurnOver, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cq, true);
                                    return result;
                                }
                            }

                            // This is the same table as the FUTIDX step. Only the segment passed
                            // to GetDataView changes, so the FUTSTK pass is just a different row
                            // filter over the same data.
                            dtReportTable = Constants.IsNewFOReport ? ((ReportServices.PreRequest)NSURPT.oNFNetPostion).dtNFNetPostionReport : ((OrderReport.PreRequest)RSURPT.oNFNetPostion).dtNFNetPostionReport;

                            dv = GetDataView(ReportsName.DerivativeTurnOver, Constants.SegmentType.FUTSTK, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "DerivativesBook");
                                if (OpenBookReport(ReportsName.DerivativeTurnOver, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cq, true);
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            // parameter[4] carries the exchange when the report is opened from
                            // the border. Concatenating with an empty string turns
                            // a null entry into "" without throwing.
                            exchange = (parameter[4] + string.Empty);

                            // The case labels are compile-time constants, so the exchange must
                            // match one exactly, including case. An unmatched exchange opens
                            // nothing and reaches the false tuple below.
                            switch (exchange)
                            {
                                case Constants.Exchanges.NSE:
                                case Constants.Exchanges.BSE:
                                    dtReportTable = Constants.IsNewReport ? ((ReportServices.PreRequest)NSURPT.oNetposition).dtNetTurnOverReport : ((OrderReport.PreRequest)RSURPT.oNetposition).dtNetTurnOverReport;

                                    dv = GetDataView(reportType, Constants.SegmentType.Cash, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        if (OpenBookReport(reportType, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cq, true);
                                            return result;
                                        }
                                    }
                                    break;
                                // In this branch the derivative table always comes from RSURPT,
                                // whatever IsNewFOReport holds.
                                case Constants.Exchanges.NSEFO:
                                case Constants.BSX:
                                    dtReportTable = ((OrderReport.PreRequest)RSURPT.oNFNetPostion).dtNFNetPostionReport;

                                    dv = GetDataView(reportType, Constants.SegmentType.FUTIDX, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        if (OpenBookReport(ReportsName.DerivativeTurnOver, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cq, true);
                                            return result;
                                        }
                                    }
                                    break;
                                // Option exchange values are filtered with the FUTSTK segment,
                                // while NSEFO and BSX use FUTIDX.
                                case NAMES.OPINDEX:
                                case Constants.NSEOPT:
                                    dtReportTable = ((OrderReport.PreRequest)RSURPT.oNFNetPostion).dtNFNetPostionReport;

                                    dv = GetDataView(reportType, Constants.SegmentType.FUTSTK, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        if (OpenBookReport(ReportsName.DerivativeTurnOver, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cq, true);
                                            return result;
                                        }
                                    }
                                    break;
                            }
                        }
                        // Reached when no view opened in either branch. Every break from the
                        // exchange switch lands here.
                        result = Tuple.Create(cq, false);
                        return result;

                    // Follows the same layout as TurnOver: without an exchange it cascades cash,
                    // FUTIDX, then FUTSTK order tables, and with one it picks a single table.
                    // Unlike the TurnOver exchange branch, every path here calls
                    // UpdateBooksDefaultView with "OrderBook" before opening.
                    case ReportsName.OrderBook:

                        cp.Clear();
                        // The exchange was read at the top only when the border flag is set and
                        // the array has more than four slots, so the else branch can safely index
                        // parameter[4].
                        if (!callFromBorderOpen || ReportUtilities.IsNullOrEmptyString(exchange))
                        {
                            dtReportTable = Constants.IsNewReport ? ((ReportServices.PreRequest)NSURPT.oNCOrder).dtOrderReport : ((OrderReport.PreRequest)RSURPT.oNCOrder).dtOrderReport;
                            dv = GetDataView(ReportsName.OrderBook, Constants.SegmentType.Cash, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "OrderBook");
                                if (OpenBookReport(ReportsName.OrderBook, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cp, true);
                                    return result;
                                }
                            }

                            dtReportTable = Constants.IsNewFOReport ? ((ReportServices.PreRequest)NSURPT.oNFOrders).dtNFOrderReport : ((OrderReport.PreRequest)RSURPT.oNFOrders).dtNFOrderReport;
                            dv = GetDataView(ReportsName.DerivativeOrderBook, Constants.SegmentType.FUTIDX, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "OrderBook");
                                if (OpenBookReport(ReportsName.DerivativeOrderBook, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cp, true);
                                    return result;
                                }
                            }

                            dtReportTable = Constants.IsNewFOReport ? ((ReportServices.PreRequest)NSURPT.oNFOrders).dtNFOrderReport : ((OrderReport.PreRequest)RSURPT.oNFOrders).dtNFOrderReport;
                            dv = GetDataView(ReportsName.DerivativeOrderBook, Constants.SegmentType.FUTSTK, dtReportTable, parameter);
                            if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                            {
                                UpdateBooksDefaultView(dv, "OrderBook");
                                if (OpenBookReport(ReportsName.DerivativeOrderBook, dv, isOpenedFromTree))
                                {
                                    result = Tuple.Create(cp, true);
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            // The same null-to-empty read of parameter[4] as in the TurnOver
                            // branch.
                            exchange = (parameter[4] + string.Empty);

                            switch (exchange)
                            {
                                case Constants.Exchanges.NSE:
                                case Constants.Exchanges.BSE:
                                    dtReportTable = Constants.IsNewReport ? ((ReportServices.PreRequest)NSURPT.oNCOrder).dtOrderReport : ((OrderReport.PreRequest)RSURPT.oNCOrder).dtOrderReport;
                                    // The filter uses reportType, which is OrderBook here, so the
                                    // filter matches the cash cascade step.
                                    dv = GetDataView(reportType, Constants.SegmentType.Cash, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        UpdateBooksDefaultView(dv, "OrderBook");
                                        if (OpenBookReport(ReportsName.OrderBook, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cp, true);
                                            return result;
                                        }
                                    }
                                    break;
                                case Constants.Exchanges.NSEFO:
                                case Constants.BSX:
                                    dtReportTable = ((OrderReport.PreRequest)RSURPT.oNFOrders).dtNFOrderReport;
                                    dv = GetDataView(reportType, Constants.SegmentType.FUTIDX, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        UpdateBooksDefaultView(dv, "OrderBook");
                                        if (OpenBookReport(ReportsName.DerivativeOrderBook, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cp, true);
                                            return result;
                                        }
                                    }
                                    break;
                                case NAMES.OPINDEX:
                                case Constants.NSEOPT:
                                    dtReportTable = ((OrderReport.PreRequest)RSURPT.oNFOrders).dtNFOrderReport;
                                    dv = GetDataView(reportType, Constants.SegmentType.FUTSTK, dtReportTable, parameter);
                                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                                    {
                                        UpdateBooksDefaultView(dv, "OrderBook");
                                        if (OpenBookReport(ReportsName.DerivativeOrderBook, dv, isOpenedFromTree))
                                        {
                                            result = Tuple.Create(cp, true);
                                            return result;
                                        }
                                    }
                                    break;
                            }
                        }
                        // Every exchange or cascade path that opened nothing ends here, returning
                        // the cleared cp with false.
                        result = Tuple.Create(cp, false);
                        return result;

                    // Report types other than AccountPosition, TurnOver and OrderBook return the
                    // still-null result, so callers get the same null they get on an exception.
                    default:
                        return result;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(
                    "[OpenAppropriateReport(userType, reportType, parameter)]" + ex.Message,
                    "TradeTigerClient",
                    ex.StackTrace);

                // A null tuple on failure matches the unhandled-report-type case, so callers must
                // check for null before reading the items.
                return null;
            }
        }

        /// <summary>
        /// Opens the report window for a smart-search or tree request. A non-null parameter array
        /// routes by its first entry into the cash or derivatives windows and then forwards to
        /// OpenForEntireController. A null array routes by reportType into stand-alone reports that
        /// take no parameters. With params, a call with no extra arguments passes an empty array,
        /// not null, so parameter[0] throws; the catch logs it and no window opens. Only an
        /// explicit null reaches the else branch.
        /// </summary>
        public void SSUtility_OnOpenReports(ReportsName reportType, bool isModuleSearch, params string[] parameter)
        {
            try
            {
                string exchSegment;
                if (parameter != null)
                {
                    // An empty first entry defaults to NSE, so it is handled as cash. A null first
                    // entry is not equal to string.Empty, so exchSegment becomes null. A null
                    // string matches no case label, and nothing opens.
                    exchSegment = (parameter[0] == string.Empty ? Constants.NSE : parameter[0]);

                    switch (exchSegment)
                    {
                        case Constants.CASH:
                        case Constants.NSE:
                        case Constants.BSE:
                            // Cash windows open only when IsNewReport is set. When it is clear,
                            // this call does nothing for cash segments.
                            if (Constants.IsNewReport)
                            {
                                // When ShowSeparateReportsWnd is false, one combined cash window
                                // opens and is told which reportType to show. Otherwise each
                                // report type has its own window.
                                if (!WindowProperties.ShowSeparateReportsWnd)
                                {
                                    OpenAllCashRptWindow(_treeLocationTitle, reportType);
                                    // The window is passed on only if the open call left it set in
                                    // its property. A null property skips the controller step.
                                    if (AllCashRptWindow != null)
                                    {
                                        // The whole parameter array, including the segment in slot
                                        // 0, goes to the window along with isModuleSearch.
                                        OpenForEntireController(AllCashRptWindow, isModuleSearch, parameter);
                                    }
                                }
                                else
                                {
                                    // Only OrderBook, TurnOver and AccountPosition have separate
                                    // cash windows. Any other reportType opens nothing here.
                                    switch (reportType)
                                    {
                                        case ReportsName.OrderBook:
                                            OpenCashOrderRptWindow(_treeLocationTitle, false);
                                            if (CashOrderRptWindow != null)
                                            {
                                                OpenForEntireController(CashOrderRptWindow, isModuleSearch, parameter);
                                            }
                                            break;

                                        case ReportsName.TurnOver:
                                            OpenCashNetPosRptWindow(_treeLocationTitle, null, false);
                                            if (CashNetPosRptWindow != null)
                                            {
                                                OpenForEntireController(CashNetPosRptWindow, isModuleSearch, parameter);
                                            }
                                            break;

                                        case ReportsName.AccountPosition:
                                            OpenCashDPSRRptWindow(_treeLocationTitle, null, false);
                                            if (CashDPSRRptWindow != null)
                                            {
                                                OpenForEntireController(CashDPSRRptWindow, isModuleSearch, parameter);
                                            }
                                            break;
                                    }
                                }
                            }
                            break;

                        case Constants.DERIVATIVES:
                        case Constants.NSEFO:
                        case Constants.BSX:
                        case Constants.NSEOPTSTK:
                        case Constants.NSEOPT:
                        case NAMES.OPINDEX:
                            // Derivative windows depend on IsNewFOReport, not IsNewReport, so the
                            // cash and derivatives flags can enable the two groups independently.
                            if (Constants.IsNewFOReport)
                            {
                                if (!WindowProperties.ShowSeparateReportsWnd)
                                {
                                    // Unlike the cash path, exchSegment is passed into the open
                                    // call itself, so the derivatives window gets the exchange as
                                    // well as the report type.
                                    OpenDerivativesPosRptWindow(_treeLocationTitle, reportType, exchSegment);
                                    if (AllDerivativesRptWindow != null)
                                    {
                                        OpenForEntireController(AllDerivativesRptWindow, isModuleSearch, parameter);
                                    }
                                }
                                else
                                {
                                    // Only DerivativeOrderBook and DerivativeTurnOver have
                                    // separate derivative windows. Any other reportType opens
                                    // nothing.
                                    switch (reportType)
                                    {
                                        case ReportsName.DerivativeOrderBook:
                                            OpenFOOrderRptWindow(_treeLocationTitle, exchSegment, false);
                                            if (FOOrderRptWindow != null)
                                            {
                                                OpenForEntireController(FOOrderRptWindow, isModuleSearch, parameter);
                                            }
                                            break;

                                        case ReportsName.DerivativeTurnOver:
                                            OpenFOTurnOverRptWindow(_treeLocationTitle, exchSegment, null, false);
                                            if (TurnOverRptWindow != null)
                                            {
                                                OpenForEntireController(TurnOverRptWindow, isModuleSearch, parameter);
                                            }
                                            break;
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // None of these windows go through OpenForEntireController, because there is
                    // no parameter array to forward. Each is opened with the tree title and a
                    // false flag, most of them also with a null argument.
                    switch (reportType)
                    {
                        case ReportsName.PERIODICREPORT:
                            OpenPeriodicReport(_treeLocationTitle, false);
                            break;

                        case ReportsName.ForceCloseRpt:
                            OpenForceCloseRpt(_treeLocationTitle, false);
                            break;

                        case ReportsName.ClientMargin:
                            OpenClientMarginRpt(_treeLocationTitle, null, false);
                            break;

                        case ReportsName.ProMargin:
                            OpenProMarginRpt(_treeLocationTitle, null, false);
                            break;

                        case ReportsName.ClientCashBankMissmatch:
                            OpenClientCashBankMissmatchRpt(_treeLocationTitle, null, false);
                            break;
                        case ReportsName.ProCashBankMissmatch:
                            OpenProCashBankMissmatchRpt(_treeLocationTitle, null, false);
                            break;
                        case ReportsName.ProCorporateAction:
                            OpenProCorporateActionEvents(_treeLocationTitle, null, false);
                            break;
                        case ReportsName.ProStatement:
                            OpenProStatementReport(_treeLocationTitle, null, false);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("[SSUtility_OnOpenReports]" + ex.Message, "TradeTigerClient", ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns a filtered copy of dtReport for one report type and segment. The copy comes from
        /// ReportUtilities.CopyTable, and the row filter comes from GetRowFilter. An empty copy is
        /// returned without a filter. Any exception is logged and gives null. When
        /// OpenAppropriateReport passes its own object[], params hands that same array through in
        /// normal form rather than wrapping it, so GetRowFilter sees the original slots.
        /// </summary>
        private DataView GetDataView(ReportsName reportType, Constants.SegmentType segmentType, DataTable dtReport, params object[] parameter)
        {
            try
            {
                DataView dv = ReportUtilities.CopyTable(dtReport);
                if (dv != null)
                {
                    // The filter is built only for a copy that has rows. An empty view is returned
                    // as is, and the caller's row-count check then treats it as nothing to open.
                    if (ReportUtilities.GetDataTableRowsCount(dv) > 0)
                    {
                        // The lock covers only the filter assignment. It excludes other code only
                        // if that code locks the same dtReport instance.
                        lock (dtReport)
                        {
                            dv.RowFilter = GetRowFilter(reportType, segmentType, parameter);
                        }
                    }
                }
                return dv;
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("GetDataView" + ex.Message, "TradeTigerClient", ex.StackTrace);
                // Null on failure. Callers pass the result straight to
                // ReportUtilities.GetDataTableRowsCount, so any change here must keep that call
                // working with a null view.
                return null;
            }
        }
        #endregion
    }
}
