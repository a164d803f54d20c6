/*
 * Builds the list of screening conditions that the summary offers for the chosen exchange, lists
 * the index values for one exchange, and removes the tooltip delay on mouse moves.
 * LoadConditionsBasedOnExchange compares the new and previous exchange names and refills the
 * shared lstConditions only when the choice crosses between the BSE/NSE group and the other
 * exchanges. Each item is filled in, passed to B and then appended, so the order of items in
 * lstConditions is the order written here. FetchIndexValues reads the shared
 * MarketData.IndexValues under a lock and returns its own sorted list, headed by a %Chg entry.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// Fills lstConditions with the screening conditions for exchn. Exchanges other than BSE and NSE get
        /// the full set. BSE and NSE get only the four price items. Every item gets its grid columns
        /// from B before it is added to lstConditions.
        /// </summary>
        public void LoadConditionsBasedOnExchange(string exchn, string prevExchn)
        {
            var ci = new ConditionItem();

            // The list is rebuilt only when the exchange moves between the BSE/NSE group and any
            // other exchange. A switch inside the same group, such as NSE to BSE, leaves lstConditions as it
            // is. The same holds for a switch between two other exchanges.
            if (exchn != "BSE" && exchn != "NSE")
            {
                // Only a move away from BSE or NSE triggers a rebuild here. A null or any other
                // prevExchn leaves the list untouched, so a first load on a non-BSE/NSE exchange
                // with no previous exchange adds nothing.
                if (prevExchn == "BSE" || prevExchn == "NSE")
                {
                    // Clearing first keeps the four BSE/NSE items from staying in front of the new
                    // set. Traced for exchn "MCX" and prevExchn "NSE", the list ends with 19
                    // items, or 20 when the user has the RCAS module.
                    lstConditions.Clear();

                    // The four price items all share Id 0 and get an empty button list, while the
                    // numbered conditions below fill theirs with button names.
                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "NSE Close";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day High";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day Low";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);

                    // Ids 1 and 2 differ only in their name and in the fourth button entry:
                    // Low_LTP here and Up_Low in the next item. Neither sets IsJustSubmited, so
                    // both keep the value ConditionItem starts with.
                    ci = new ConditionItem();
                    ci.Id = 1;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP is fall below NSE Close";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Day Low");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("High_LTP");
                    ci.ConditionButtonImage.Add("Low_LTP");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);



                    ci = new ConditionItem();
                    ci.Id = 2;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP is Above NSE Close";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Day Low");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("High_LTP");
                    ci.ConditionButtonImage.Add("Up_Low");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);



                    // Only this item uses TimeIntervalType.All. Daily and Yesterday Data below use
                    // Daily, and every other item uses None.
                    ci = new ConditionItem();
                    ci.Id = 3;
                    ci.TimeInterval = TimeIntervalType.All;
                    ci.ConditionName = "Day(30 min History)";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Volume");
                    ci.ConditionButtonImage.Add("Bu_Qty");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    B(ci);
                    lstConditions.Add(ci);

                    // No item takes Id 4. Daily follows Id 3 with Id 5, and Yesterday Data depends
                    // on that Id.
                    ci = new ConditionItem();
                    ci.Id = 5;
                    ci.TimeInterval = TimeIntervalType.Daily;
                    ci.ConditionName = "Daily";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Daily High");
                    ci.ConditionButtonImage.Add("Daily Low");
                    ci.ConditionButtonImage.Add("Daily Volume");
                    ci.ConditionButtonImage.Add("Total Bu Qty");
                    ci.ConditionButtonImage.Add("Total Sell Qty");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 6;
                    ci.TimeInterval = TimeIntervalType.Daily;
                    // Yesterday Data reuses the Daily button list, so Daily (Id 5) must already be
                    // in lstConditions here. Without it, FirstOrDefault returns null and the next line throws.
                    // The first item with Id 5 is the one taken.
                    ConditionItem itemConditionSortYesData = lstConditions.FirstOrDefault(item => item.Id == 5);
                    // Passing the list to the List<string> constructor copies its entries, so
                    // Yesterday Data gets its own six-entry list and a later change to one list
                    // does not show in the other.
                    ci.ConditionButtonImage = new List<string>(itemConditionSortYesData.ConditionButtonImage);
                    ci.ConditionName = "Yesterday Data";
                    B(ci);
                    lstConditions.Add(ci);

                    // Circuit, the two 52Week items, Buy Order, Sell Order and Portfolio Exposure
                    // set no ConditionButtonImage, so they keep whatever value ConditionItem gives
                    // by default.
                    ci = new ConditionItem();
                    ci.Id = 7;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Circuit";
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.Id = 8;
                    ci.ConditionName = "52Week High";
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.Id = 9;
                    ci.ConditionName = "52Week Low";
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 10;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Stock and Index";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("LTP Pc Index");
                    ci.ConditionButtonImage.Add("Top More");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 11;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Index and Stock";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("LTP Pc Index");
                    ci.ConditionButtonImage.Add("Top More");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);


                    ci = new ConditionItem();
                    // Ids 10 and 11 are also used by Stock and Index and Index and Stock above. A
                    // lookup by Id returns whichever of them comes first in lstConditions.
                    ci.Id = 10;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Buy Order";
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 11;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Sell Order";
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 12;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Buy SL Order";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Trg_Prc");
                    ci.ConditionButtonImage.Add("Disc_QTY");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 13;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Sell SL Order";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Trg_Prc");
                    ci.ConditionButtonImage.Add("Disc_QTY");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 14;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Portfolio Exposure";
                    B(ci);
                    lstConditions.Add(ci);

                    // RCAS is added only when the user's module dictionary holds the RCAS key, and
                    // always as the last item. Its presence changes the count of items but not the
                    // position of any item before it.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RCAS))
                    {
                        ci = new ConditionItem();
                        ci.Id = 15;
                        ci.TimeInterval = TimeIntervalType.None;
                        ci.ConditionName = "RCAS";
                        ci.ConditionButtonImage = new List<string>();
                        ci.ConditionButtonImage.Add("FirstCrossTime");
                        ci.ConditionButtonImage.Add("CrossOverCount");
                        ci.ConditionButtonImage.Add("TopBuyerCount");
                        ci.ConditionButtonImage.Add("TopSellerCount");
                        ci.ConditionButtonImage.Add("ExchangeIns");
                        B(ci);
                        lstConditions.Add(ci);
                    }
                    // Returning here ends a completed rebuild. When no rebuild is needed, control
                    // falls through to the final return with lstConditions as it was.
                    return;
                }
            }
            else if (exchn == "BSE" || exchn == "NSE")
            {
                // A null prevExchn counts as coming from the other group, so a first load on BSE
                // or NSE with no previous exchange still builds the four price items.
                if (prevExchn != "BSE" && prevExchn != "NSE")
                {
                    // Clearing drops the full set of the other exchanges, which would otherwise
                    // stay after these four items. The BSE/NSE list ends with exactly four
                    // entries, all with Id 0.
                    lstConditions.Clear();

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "NSE Close";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day High";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day Low";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    lstConditions.Add(ci);
                }
            }
            // Both branches reach this point when the exchange stays within its group, and in that
            // case lstConditions is left as it was.
            return;
        }

        /// <summary>
        /// Returns a new list on each call: the indexes whose ExchangeName equals exchangeName
        /// exactly, sorted by Name, with a %Chg entry first. When no index matches, the result
        /// holds only that %Chg entry.
        /// </summary>
        public static List<MarketIndex> FetchIndexValues(string exchangeName)
        {
            // The lock only keeps out code that locks the same dictionary while changing it.
            // ToList runs inside the lock, so the caller gets a snapshot that later changes to
            // IndexValues do not alter.
            lock (MarketData.IndexValues)
            {
                // The match is a case-sensitive string comparison, so "nse" does not select
                // indexes stored under "NSE".
                var list = MarketData.IndexValues.Values.Where(IndexValue => IndexValue.ExchangeName == exchangeName).OrderBy(Q => Q.Name).ToList();
                // The entry is inserted after OrderBy, so it stays at position 0 whatever the
                // index names sort to. Its ExchangeName is "Index" rather than the requested
                // exchange.
                list.Insert(0, new MarketIndex { Name = "%Chg", ExchangeName = "Index" });
                return list;
            }
        }

        void SummaryGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // The zero delay is set on this whole control, not on sender, so every tooltip inside
            // it shows at once. Each move only sets the same value again.
            ToolTipService.SetInitialShowDelay(this, 0);
        }

    }
}
