using System.Collections.Concurrent;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The windows of the new reports that the feed hands ticks to.
    /// </summary>
    public static class FWindowManage
    {
        /// <summary>The strategy report window's manager; null while no strategy report is open.</summary>
        public static StrategyWindowManager strtgyWdwMng;
    }

    /// <summary>
    /// The strategy report window's manager: the tick queues of its report and of its detail view.
    /// </summary>
    public class StrategyWindowManager
    {
        /// <summary>The ticks the strategy report reads.</summary>
        public TickRecordQueue oFeedQueue = new TickRecordQueue();

        /// <summary>The ticks the detail view reads while it is open.</summary>
        public TickRecordQueue emfDetail = new TickRecordQueue();
    }

    /// <summary>
    /// A queue of ticks that a report takes in order.
    /// </summary>
    public class TickRecordQueue
    {
        private readonly ConcurrentQueue<Tick> records = new ConcurrentQueue<Tick>();

        /// <summary>Adds one tick to the end of the queue.</summary>
        public void AddNewRecord(Tick tick)
        {
            if (tick != null)
            {
                records.Enqueue(tick);
            }
        }
    }
}
