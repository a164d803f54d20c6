using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Adds an entry from the given source to the program's log through GeneralEvents.
    /// </summary>
    public static class EventLoging
    {
        public static void AddEvent(GeneralEvents reference, string source, string message)
        {
            GeneralEvents.LogEvent(reference, source, message);
        }
    }
}
