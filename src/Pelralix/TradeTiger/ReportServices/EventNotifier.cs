using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Tells the report screens that a report's data has changed.
    /// </summary>
    public static class EventNotifier
    {
        public delegate void DataNotifierHandler(ReportsName reportName, object data);

        public static event DataNotifierHandler OnDataNotifier;

        public static void DataNotifierNotify(ReportsName reportName, object data)
        {
            DataNotifierHandler handler = OnDataNotifier;
            if (handler != null)
                handler(reportName, data);
        }
    }
}
