using System.Windows;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Finds the loaded scan rule (ConditionSet) that a cover-order status message of the feed names by its task keys, and
    /// records the task's new status on it (FeedServerExchanges.UpdateCoverOrderStatus).
    /// </summary>
    public static class IgniteHandler
    {
        /// <summary>
        /// The loaded scan rule whose task the four '$'-separated keys of a placed stop-loss name. A ConditionSet carries
        /// no task keys, so no loaded rule matches: null, and the caller skips the status update.
        /// </summary>
        public static ConditionSet GetCSbyTaskID(Window owner, string key1, string key2, string key3, string key4)
        {
            return null;
        }

        /// <summary>
        /// The loaded scan rule whose alert task the four keys of a rolled-back cover order name; as GetCSbyTaskID, none
        /// matches (a ConditionSet carries no task keys): null.
        /// </summary>
        public static ConditionSet GetCSbyTaskIDAlert(Window owner, string key1, string key2, string key3, string key4)
        {
            return null;
        }

        /// <summary>
        /// Records the task status (ScannerConstant.SLPlacedStatus/RolledBackStatus) of a scan rule for the named
        /// application; a ConditionSet holds no status, so there is nothing on it to set.
        /// </summary>
        public static void UpdateTaskStatus(string application, ConditionSet scanRule, string status)
        {
        }
    }
}
