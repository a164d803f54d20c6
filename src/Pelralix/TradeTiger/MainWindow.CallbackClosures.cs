// Callbacks of MainWindow's market watch routed events, written against another MainWindow version (ChildWindow, Ribbon, SendOrder, StatusPanel, SelfSupportLogger, CQueue<NCTick>); not compiled.
using System;
using System.IO;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        [Serializable]
        internal sealed partial class Callbacks
        {
            public static readonly Callbacks Default = new Callbacks();

            public Callbacks()
            {
            }

            internal void CloseChildWindow()
            {
                try
                {
                    // The null check only covers a missing child window; an exception from Close
                    // is logged instead of being thrown to the caller.
                    if (MainWindow.Reference.ChildWindow != null)
                    {
                        MainWindow.Reference.ChildWindow.Close();
                    }
                }
                catch (Exception e)
                {
                    SelfSupportLogger.Instance.Write(StringTable.Get(202251) + e);
                }
            }

            internal void HideAlertPanel()
            {
                // Any failure here, including a missing Current or Ribbon, is logged and
                // swallowed.
                try
                {
                    // Collapsed rather than Hidden, so the alert panel also gives up its layout
                    // space in the ribbon.
                    MainWindow.Reference.Ribbon.tbdpAlert.Visibility = Visibility.Collapsed;
                }
                catch (Exception e)
                {
                    SelfSupportLogger.Instance.Write(StringTable.Get(202312) + e);
                }
            }

            internal void Noop()
            {
            }

            /// <summary>
            /// The exchange and segment come from the string table, while code and symbol are
            /// copied from the scrip. The secondary variant differs only in those two table
            /// entries.
            /// </summary>
            internal MarketWatchItem CreatePrimaryCommodityItem(CommScripMaster scrip)
            {
                MarketWatchItem marketWatchItem = new MarketWatchItem();
                marketWatchItem.Exchange = StringTable.Get(17688);
                marketWatchItem.ScripCode = scrip.ScripCode;
                marketWatchItem.Symbol = scrip.Symbol;
                marketWatchItem.Segment = StringTable.Get(9776);
                return marketWatchItem;
            }

            internal MarketWatchItem CreateSecondaryCommodityItem(CommScripMaster scrip)
            {
                MarketWatchItem marketWatchItem = new MarketWatchItem();
                marketWatchItem.Exchange = StringTable.Get(18254);
                marketWatchItem.ScripCode = scrip.ScripCode;
                marketWatchItem.Symbol = scrip.Symbol;
                marketWatchItem.Segment = StringTable.Get(9781);
                return marketWatchItem;
            }

            internal void PlaceOrder(IOrder order)
            {
                // The order is sent with no extra context, normal invocation and a zero final
                // argument; PlaceOrderSecond sends it exactly the same way.
                MainWindow.Reference.SendOrder(order, null, OrderInvoke.Normal, 0);
            }

            internal void PlaceOrderSecond(IOrder order)
            {
                MainWindow.Reference.SendOrder(order, null, OrderInvoke.Normal, 0);
            }

            internal void DisableStatusPanel()
            {
                // Nothing in this class sets the status panel back to enabled.
                MainWindow.Reference.StatusPanel.IsEnabled = false;
            }

            internal string GetFileBaseName(FileInfo file)
            {
                // Only the text before the first dot is kept, so "a.b.csv" yields "a"; a name
                // without a dot comes back whole, and one starting with a dot yields an empty
                // string.
                return file.Name.Split(new char[] { '.' })[0];
            }

            internal bool IsInSegment(MarketWatchItem item)
            {
                return item.Segment == StringTable.Get(9441);
            }

            /// <summary>
            /// The string-array, string, MarketWatchVO, Tick and NCTick overloads repeat the same
            /// two checks, so a change to the threshold or the tuple shape has to be made in all
            /// five pairs.
            /// </summary>
            internal bool IsQueueBacklogged(CQueue<string[]> queue)
            {
                // More than 100 items counts as backlogged; exactly 100 does not. The same
                // threshold is used for every queue element type below.
                return queue.Count > 100;
            }

            internal Tuple<string, string, int> DescribeQueue(CQueue<string[]> queue)
            {
                // The tuple order is name, description, count, and a caller reading Item3 expects
                // the count.
                return Tuple.Create(queue.Name, queue.Description, queue.Count);
            }

            internal bool IsQueueBacklogged(CQueue<string> queue)
            {
                return queue.Count > 100;
            }

            internal Tuple<string, string, int> DescribeQueue(CQueue<string> queue)
            {
                return Tuple.Create(queue.Name, queue.Description, queue.Count);
            }

            internal bool IsQueueBacklogged(CQueue<MarketWatchVO> queue)
            {
                return queue.Count > 100;
            }

            internal Tuple<string, string, int> DescribeQueue(CQueue<MarketWatchVO> queue)
            {
                return Tuple.Create(queue.Name, queue.Description, queue.Count);
            }

            internal bool IsQueueBacklogged(CQueue<Tick> queue)
            {
                return queue.Count > 100;
            }

            internal Tuple<string, string, int> DescribeQueue(CQueue<Tick> queue)
            {
                return Tuple.Create(queue.Name, queue.Description, queue.Count);
            }

            internal bool IsQueueBacklogged(CQueue<NCTick> queue)
            {
                return queue.Count > 100;
            }

            internal Tuple<string, string, int> DescribeQueue(CQueue<NCTick> queue)
            {
                return Tuple.Create(queue.Name, queue.Description, queue.Count);
            }

            internal void RemoveIndexMaster(string indexName)
            {
                // RemoveIndexMasterEntry does the same removal on the same shared market-data map.
                MarketData.NCIndexMaster.Remove(indexName);
            }

            internal int CompareByIndexName(CashIndexMaster first, CashIndexMaster second)
            {
                // This is an ordinal-insensitive, culture-sensitive comparison from
                // string.Compare, so the sort order of index names follows the current culture.
                return string.Compare(first.IndexName, second.IndexName);
            }

            internal string GetIndexCode(CashIndexMaster index)
            {
                return index.IndexCode;
            }

            internal string GetIndexName(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal string GetIndexName2(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal string GetIndexName3(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal string GetIndexName4(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal string GetIndexName5(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal string GetIndexName6(CashIndexMaster index)
            {
                return index.IndexName;
            }

            internal void RemoveIndexMasterEntry(string indexName)
            {
                MarketData.NCIndexMaster.Remove(indexName);
            }
        }
    }
}
