/*
 * Acts as the static hub between smart search and the rest of the trading client: the host assigns
 * the public delegate fields, and smart search code calls through them, mostly after a null check,
 * so an unassigned hook does nothing. Alongside the hooks sit stateless helpers. They decide which
 * modules a search may match, turn report filter text into short codes and read Y/N flags. Others
 * walk the WPF visual tree to find the rows a ListView currently shows. Every helper catches its
 * own exceptions, logs them and returns a fallback value, so callers never see a throw from here.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Global.DFT;
    using Pelralix.TradeTiger.OrderServices;

    public partial class SSUtility
    { 

        /// <summary>
        /// The constructor does nothing; the members that follow are static, so callers use them
        /// without an instance.
        /// </summary>
        public SSUtility()
        {
        }

        /// <summary>
        /// Hooks into the host, null until assigned. Being static, one assignment serves the whole
        /// process, and assigning with = replaces any earlier handler. SendGrapahHeadRequest and
        /// AddToMarketWatch invoke the first and fourth of these hooks.
        /// </summary>
        public static Action<List<MarketWatchItem>> OnGraphMarketPriceRequest;
        /// <summary>
        /// Takes its arguments as an untyped object array and hands back a DataTable paired with a
        /// flag.
        /// </summary>
        public static Func<object[], Tuple<DataTable, bool>> OnSearchInReports;
        public static Action<List<MarketWatchItem>> OnFutureTick;
        public static Action<List<MarketWatchItem>> OnAddToMarketWatch;
        public static Action<MarketWatchItem> OnOpenChart;
        public static Action<MarketWatchItem> OnSetAlert;
        public static Action<ReportsName, bool, string[]> OnOpenReports;
        public static Action<bool> OnSmartSearchWndMinimized;
        public static Func<ReportsName, string, object[], DataRow> OnGetReportRow;
        public static Func<ResearchType, bool, object[], List<ResearchSmartSearch>> OnSearchInResearch;
        public static Action<SS_Modules, object[]> OnSendSearchNewsReq;
        public static Func<bool, bool, SS_Modules, object[], List<ISearchResult>> OnSearchInNews;
        public static Action<int> OnOpenNewsDetails;
        /// <summary>
        /// Keyed by module plus a parameter dictionary, so one hook can serve searches of any
        /// module.
        /// </summary>
        public static Func<SS_Modules, Dictionary<SS_Params, object>, IEnumerable<ISearchResult>> GetSearchData;
        public static Action<IModule> OnClickInSearch;
        public static Action<string> OnWorldIndicesReq;
        public static Func<string, DataRow[]> GetFNOChildOrder;
        public static Action<bool> OnScrollVisibility;
        public static Func<bool> IsPopupOpen;
        public static Action<object, ActionCommand> OnSmartSearchAction;
        /// <summary>
        /// Returns a dictionary keyed by module for a source object, the search words and a module.
        /// </summary>
        public static Func<object, List<SearchWord>, SS_Modules, Dictionary<SS_Modules, object>> GetModule;
        public static Func<object, string> GetFocusedModule;
        public static Action<IOrder, OrderInvoke> OnPopupOrder;
        /// <summary>
        /// One list shared process-wide and created empty, so readers need no null check; a change
        /// made by one caller is seen by every other.
        /// </summary>
        public static List<SearchWord> SearchWordsList = new List<SearchWord>();

        /// <summary>
        /// Writes a smart search line to the program's log: an exception at the error level,
        /// anything else as information.
        /// </summary>
        public static void Log(string message, LogType logType)
        {
            if (logType == LogType.Exception)
                Pelralix.TradeTiger.Logger.Logger.WriteLogFile(message);
            else
                Pelralix.TradeTiger.Logger.Logger.WriteToLogInfo(message);
        }

        /// <summary>
        /// A new empty result list, filled by the caller.
        /// </summary>
        public static List<ISearchResult> GetTempList()
        {
            return new List<ISearchResult>();
        }

        /// <summary>
        /// Forwards scrips to the graph price hook. A null list throws at Count, and that
        /// exception, like any thrown by the handler, is logged rather than passed on.
        /// </summary>
        public static void SendGrapahHeadRequest(List<MarketWatchItem> lstScripReq)
        {
            try
            {
                // An empty list stops here, so the handler never receives an empty request.
                if (lstScripReq.Count > 0)
                {
                    if (SSUtility.OnGraphMarketPriceRequest != null)
                    {
                        SSUtility.OnGraphMarketPriceRequest(lstScripReq);
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed; the caller gets no sign that the request
                // failed.
                SSUtility.Log("Gen->" + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Unlike SendGrapahHeadRequest, this has no count check, so an empty or null list reaches
        /// the handler as it is.
        /// </summary>
        public static void AddToMarketWatch(List<MarketWatchItem> lstMktItems)
        {
            try
            {
                if (SSUtility.OnAddToMarketWatch != null)
                {
                    SSUtility.OnAddToMarketWatch(lstMktItems);
                }
            }
            catch (Exception exception)
            {
                SSUtility.Log("Gen->" + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Searches the scrip search's last input again with the given columns shown (SmartSearchWindow's buttons ask for
        /// all columns or the ATM ones); a module that has not searched yet lists nothing.
        /// </summary>
        public static void PerformSearch(ScripSearchModule module, SS_ColumnType columnType)
        {
            module.VisibleColumns = columnType;
            module.UpdateResult(module.InputData, module.IsMoreClick);
        }

        /// <summary>
        /// True for a null, empty or white-space text (Global's Helper decides).
        /// </summary>
        public static bool IsBlank(string text)
        {
            return Helper.IsNullOrEmptyOrWhiteSpace(text);
        }

        /// <summary>
        /// Looks up whether the pair of modules is allowed. Most current modules accept themselves
        /// plus a parent group (MARKETWATCH, CHART, REPORTS or RESEARCH). For example,
        /// PREDEFINEDMARKETWATCH with MARKETWATCH gives true, but with LOCALMARKETWATCH gives
        /// false. A current module with no case, such as MARKETWATCH or CHART, falls through the
        /// switch and returns false.
        /// </summary>
        public static bool IsValidModule(SS_Modules currentModule, SS_Modules searchModule)
        {
            bool flag = false;
            try
            {
                switch (currentModule)
                {
                    // Stacked case labels share one assignment; any search module not listed
                    // leaves the flag false.
                    case SS_Modules.SCRIP:
                        switch (searchModule)
                        {
                            case SS_Modules.SCRIP:
                            case SS_Modules.NEWORDER:
                            case SS_Modules.MARKETWATCH:
                            case SS_Modules.PREDEFINEDMARKETWATCH:
                            case SS_Modules.LOCALMARKETWATCH:
                            case SS_Modules.GLOBALMARKETWATCH:
                            case SS_Modules.MARKETDEPTH:
                            case SS_Modules.ADDSCRIP:
                                flag = true;
                                break;
                        }
                        break;

                    // The same market group as SCRIP, but without SCRIP, NEWORDER or ADDSCRIP.
                    case SS_Modules.CURRSCRIP:
                        flag = (searchModule == SS_Modules.CURRSCRIP) || (searchModule == SS_Modules.MARKETWATCH) || (searchModule == SS_Modules.PREDEFINEDMARKETWATCH) || (searchModule == SS_Modules.LOCALMARKETWATCH) || (searchModule == SS_Modules.GLOBALMARKETWATCH) || (searchModule == SS_Modules.MARKETDEPTH);
                        break;

                    case SS_Modules.DPSR:
                        flag = (searchModule == SS_Modules.REPORTS) || (searchModule == SS_Modules.DPSR);
                        break;

                    case SS_Modules.NETPOSITION:
                        flag = (searchModule == SS_Modules.REPORTS) || (searchModule == SS_Modules.NETPOSITION);
                        break;

                    case SS_Modules.PREDEFINEDMARKETWATCH:
                        flag = (searchModule == SS_Modules.MARKETWATCH) || (searchModule == SS_Modules.PREDEFINEDMARKETWATCH);
                        break;

                    case SS_Modules.LOCALMARKETWATCH:
                        flag = (searchModule == SS_Modules.MARKETWATCH) || (searchModule == SS_Modules.LOCALMARKETWATCH);
                        break;

                    case SS_Modules.GLOBALMARKETWATCH:
                        flag = (searchModule == SS_Modules.MARKETWATCH) || (searchModule == SS_Modules.GLOBALMARKETWATCH);
                        break;

                    // INDICATOR is the only case that does not accept itself; it matches CHART
                    // alone.
                    case SS_Modules.INDICATOR:
                        flag = searchModule == SS_Modules.CHART;
                        break;

                    case SS_Modules.RECENTINDICATORS:
                        flag = (searchModule == SS_Modules.CHART) || (searchModule == SS_Modules.RECENTINDICATORS);
                        break;

                    case SS_Modules.CHARTINTERVAL:
                        flag = (searchModule == SS_Modules.CHART) || (searchModule == SS_Modules.CHARTINTERVAL);
                        break;

                    case SS_Modules.CHARTTYPE:
                        flag = (searchModule == SS_Modules.CHART) || (searchModule == SS_Modules.CHARTTYPE);
                        break;

                    case SS_Modules.CHARTBOOK:
                        flag = (searchModule == SS_Modules.CHART) || (searchModule == SS_Modules.CHARTBOOK);
                        break;

                    // ORDERBOOK is the only case that also accepts NEWORDER, beside REPORTS and
                    // itself.
                    case SS_Modules.ORDERBOOK:
                        flag = (searchModule == SS_Modules.REPORTS) || (searchModule == SS_Modules.NEWORDER) || (searchModule == SS_Modules.ORDERBOOK);
                        break;

                    // STOCKIDEA also accepts its STOCKIDEANEW and STOCKIDEAALL variants.
                    case SS_Modules.STOCKIDEA:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.STOCKIDEA) || (searchModule == SS_Modules.STOCKIDEANEW) || (searchModule == SS_Modules.STOCKIDEAALL);
                        break;

                    case SS_Modules.ALPHADELIVERYPICKS:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.ALPHADELIVERYPICKS);
                        break;

                    case SS_Modules.DERIVATIVECALLS:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.DERIVATIVECALLS);
                        break;

                    case SS_Modules.MOMENTUM:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.MOMENTUM);
                        break;

                    case SS_Modules.SMARTCHART:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.SMARTCHART);
                        break;

                    case SS_Modules.MID:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.MID);
                        break;

                    case SS_Modules.CTFT:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.CTFT);
                        break;

                    case SS_Modules.INTRADAYCALL:
                        flag = (searchModule == SS_Modules.RESEARCH) || (searchModule == SS_Modules.INTRADAYCALL);
                        break;

                    // News, corporate action, earnings, macro event and the four IPO modules
                    // accept only themselves, with no parent group.
                    case SS_Modules.NEWS:
                        flag = searchModule == SS_Modules.NEWS;
                        break;

                    case SS_Modules.CORPORATEACTIONS:
                        flag = searchModule == SS_Modules.CORPORATEACTIONS;
                        break;

                    case SS_Modules.EARNINGS:
                        flag = searchModule == SS_Modules.EARNINGS;
                        break;

                    case SS_Modules.MACROEVENTS:
                        flag = searchModule == SS_Modules.MACROEVENTS;
                        break;

                    case SS_Modules.UPCOMINGIPO:
                        flag = searchModule == SS_Modules.UPCOMINGIPO;
                        break;

                    case SS_Modules.OPENNOWIPO:
                        flag = searchModule == SS_Modules.OPENNOWIPO;
                        break;

                    case SS_Modules.NEWLISTINGIPO:
                        flag = searchModule == SS_Modules.NEWLISTINGIPO;
                        break;

                    case SS_Modules.TOBELISTEDIPO:
                        flag = searchModule == SS_Modules.TOBELISTEDIPO;
                        break;

                    // Chart recents follow the chart pattern: CHART or itself.
                    case SS_Modules.RECENTSCHARTS:
                        flag = (searchModule == SS_Modules.CHART) || (searchModule == SS_Modules.RECENTSCHARTS);
                        break;
                }
            }
            catch (Exception exception)
            {
                SSUtility.Log("Gen->" + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Turns a display label into the code a report filter expects. The label is trimmed, then
        /// compared case-sensitively. A filter type without a case returns string.Empty. A null
        /// value throws at Trim, and the catch returns "P". For example, OrderStatus with " Traded
        /// " gives "T".
        /// </summary>
        public static string GetReportFilterParameter(SS_Params filterType, string value, SegmentType Segment = default(SegmentType))
        {
            string returnValue;
            try
            {
                returnValue = string.Empty;
                switch (filterType)
                {
                    // Four cancel and reject labels collapse into "C2". Unknown text falls back to
                    // "P", the same code as Pending.
                    case SS_Params.OrderStatus:
                        switch (value.Trim())
                        {
                            case "Pending":
                                returnValue = "P";
                                break;
                            case "Initiated":
                                returnValue = "I";
                                break;
                            case "Full Matched":
                                returnValue = "F";
                                break;
                            case "C_Cancelled":
                            case "Cancelled":
                            case "C_Rejected":
                            case "Rejected":
                                returnValue = "C2";
                                break;
                            case "Confirmed":
                                returnValue = "C";
                                break;
                            case "Expired":
                                returnValue = "E";
                                break;
                            case "Partially_Filled":
                                returnValue = "L";
                                break;
                            case "Open":
                                returnValue = "O";
                                break;
                            case "AMO_Pending":
                                returnValue = "X";
                                break;
                            case "Traded":
                                returnValue = "T";
                                break;
                            case "Partially_Matched":
                                returnValue = "P1";
                                break;
                            case "Sqaured_Off":
                                returnValue = "X1";
                                break;
                            case "Triggered":
                                returnValue = "G";
                                break;
                            default:
                                returnValue = "P";
                                break;
                        }
                        break;

                    // Upper-case BUY and SELL become "Purchase" and "Sale", while mixed-case Buy
                    // and Sell pass through unchanged. Any other text yields "P".
                    case SS_Params.BuySellType:
                        switch (value.Trim())
                        {
                            case "ALL":
                                returnValue = "All";
                                break;
                            case "BUY":
                                returnValue = "Purchase";
                                break;
                            case "SELL":
                                returnValue = "Sale";
                                break;
                            case "Buy":
                                returnValue = "Buy";
                                break;
                            case "Sell":
                                returnValue = "Sell";
                                break;
                            default:
                                returnValue = "P";
                                break;
                        }
                        break;

                    // The mapping depends on whether Segment was left at its default value.
                    case SS_Params.OrderType:
                        if (Segment == default(SegmentType))
                        {
                            switch (value.Trim())
                            {
                                case "Normal":
                                    returnValue = "NORMAL";
                                    break;
                                case "Spread/CO":
                                    returnValue = "SPREAD/CO";
                                    break;
                                default:
                                    // Returns the original value, not the trimmed one. For
                                    // example, " Limit " comes back with its spaces, while "
                                    // Normal " still maps to "NORMAL".
                                    returnValue = value;
                                    break;
                            }
                        }
                        else
                        {
                            // There is no default branch, so text other than Normal or Advance
                            // leaves string.Empty.
                            switch (value.Trim())
                            {
                                case "Normal":
                                    returnValue = "NORMAL";
                                    break;
                                case "Advance":
                                    returnValue = "SPREAD";
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetReportFilterParameter() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                // Any failure returns "P", the same fallback the switches use for unknown text.
                returnValue = "P";
            }
            return returnValue;
        }

        /// <summary>
        /// True only for MARKETWATCH, MARKETDEPTH and CHART; every other module gives false.
        /// </summary>
        public static bool IsDefaultModule(SS_Modules module)
        {
            try
            {
                if (((module != SS_Modules.MARKETWATCH) && (module != SS_Modules.MARKETDEPTH)) && (module != SS_Modules.CHART))
                {
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetReportFilterParameter() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Reads a flag from text after trimming. "Y" or "1" gives true. Everything else gives
        /// false, including "y", which fails because the comparison is case-sensitive. A null text
        /// throws at Trim, and the catch also returns false.
        /// </summary>
        public static bool GetBoolean(string text)
        {
            try
            {
                string trimmedText = text.Trim();
                if ((trimmedText == "Y") || (trimmedText == "1"))
                {
                    return true;
                }
                // The explicit N/0 test gives the same result as the fall-through below it; only
                // the Y/1 test changes the outcome.
                if ((trimmedText == "N") || (trimmedText == "0"))
                {
                    return false;
                }
                return false;
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetBoolean() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Maps the child's bounds into the reference element's coordinates. The child counts as
        /// shown when its top-left or bottom-right corner lies inside the reference's own
        /// rectangle. For example, with a reference 300 high, a row at y=290 and 30 high has its
        /// top-left corner at (0,290), which is inside, so the result is true.
        /// </summary>
        private static bool ChildVisualIntersectsWithPoint(FrameworkElement child, FrameworkElement reference)
        {
            try
            {
                // A null child arrives when the ListView has not generated a container for an
                // item, so that item counts as not shown.
                if (child == null)
                {
                    return false;
                }
                if (!child.IsVisible)
                {
                    return false;
                }
                // TransformToAncestor throws when reference is not an ancestor of child; the catch
                // logs that and the method returns false.
                Rect elem = child.TransformToAncestor(reference).TransformBounds(new Rect(0.0, 0.0, child.ActualWidth, child.ActualHeight));
                Rect pt = new Rect(0.0, 0.0, reference.ActualWidth, reference.ActualHeight);
                return pt.Contains(elem.TopLeft) || pt.Contains(elem.BottomRight);
            }
            catch (Exception exception)
            {
                SSUtility.Log("ChildVisualIntersectsWithPoint() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
            return false;
        }

        /// <summary>
        /// Walks the items in order and collects a run of shown rows. Rows before the first shown
        /// one are skipped. The walk stops at the first row that is not shown after the run starts.
        /// For example, with rows 0–2 off screen, 3–8 shown and 9 hidden, it returns items 3–8 and
        /// never examines row 10 or later.
        /// </summary>
        internal static List<object> GetVisibleItems(ListView listView, FrameworkElement scrollViewer)
        {
            List<object> returnValue = new List<object>();
            try
            {
                IEnumerator enumerator = ((IEnumerable)listView.Items).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        object current = enumerator.Current;
                        // ContainerFromItem returns null for an item whose container is not
                        // realized, which ChildVisualIntersectsWithPoint treats as not shown.
                        ListViewItem item = listView.ItemContainerGenerator.ContainerFromItem(current) as ListViewItem;
                        if (SSUtility.ChildVisualIntersectsWithPoint(item, scrollViewer))
                        {
                            returnValue.Add(current);
                            continue;
                        }
                        // Because rows are contiguous, the first row not shown after a shown one
                        // ends the visible block, so the loop stops early.
                        if (returnValue.Any<object>())
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    // Manual disposal, as a foreach would do it, so the enumerator is released
                    // even when the loop breaks or throws.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetVisibleItems() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
            return returnValue;
        }

        /// <summary>
        /// Depth-first search for the first descendant of type T. Each child is tested, then its
        /// own subtree is searched, before the next sibling is tried. It returns null when no match
        /// exists; an exception is logged and swallowed.
        /// </summary>
        internal static T GetVisualChild<T>(Visual parent) where T: Visual
        {
            T child = default(T);
            try
            {
                int vChilds = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < vChilds; i++)
                {
                    Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                    child = v as T;
                    // Recurses only when the child itself is not a T, so a match is returned
                    // before anything nested inside it.
                    if (child == null)
                    {
                        child = GetVisualChild<T>(v);
                    }
                    // Stops at the first match, whether it came from this child or from its
                    // subtree.
                    if (child != null)
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                SSUtility.Log("GetVisualChild() => " + exception.Message + " StackTrace=> " + exception.StackTrace, LogType.Exception);
            }
            return child;
        }
    }
}
