using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger.Global.UserActivity
{
    /// <summary>
    /// The codes of the chart's activity records, as TTUserTracking numbers them.
    /// </summary>
    public enum LogEvent
    {
        AddStudy = TTUserTracking.StudyOpen,
        ModifyStudy = TTUserTracking.ModifyStudyOpen,
        RemoveStudy = TTUserTracking.RemoveStudyOpen,
        LoadChart = TTUserTracking.LoadChart
    }

    /// <summary>
    /// Hands the chart's activity records (and saved chart files) to the activity tracking queue.
    /// </summary>
    public class UserActivityLogger
    {
        public static readonly UserActivityLogger Log = new UserActivityLogger();

        public void LogUserActivity(UATHeader activity)
        {
            UserActivityTracking.SendToServer(activity);
        }

        public static void LogChartFile(string chartPath, UATHeader activity)
        {
            UserActivityTracking.SendFileToServer(chartPath, activity);
        }
    }
}
