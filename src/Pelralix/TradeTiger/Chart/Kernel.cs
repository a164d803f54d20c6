using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart layer as the study insertion (GraphContainer.InsertSubGraph) calls it: a buffer of a key's bars (the bars the
    /// chart data holds for the scrip), the key's feed asked for, the error log and the activity log.
    /// </summary>
    internal sealed class Kernel
    {
        public static readonly Kernel instance = new Kernel();

        /// <summary>A buffer of the key's bars, computed from the bars held for its scrip.</summary>
        public ChartBuffer GetGraphData(GraphContainer chart, GraphKey key)
        {
            ChartBuffer buffer = new ChartBuffer(key);
            buffer.CalculateIntervalData();
            return buffer;
        }

        /// <summary>The key's scrip is subscribed (or dropped), so its bars follow the feed.</summary>
        public void UpdateGraphData(GraphContainer chart, GraphKey key, bool unsubscribe, object state)
        {
            GraphContainer.SubscribeFeed(!unsubscribe, key.Exchange, key.ScripCode);
        }

        public static void WriteLogInfo(GeneralEvents events, object sender, string message)
        {
            events.Error(sender, message);
        }

        public static void InsertUATStudLog(UATStudyData data)
        {
            UserActivityLogger.Log.LogUserActivity(data);
        }
    }
}
