using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// The repository views' error log: the events object, the sender and the error, written to
    /// the program's error log.
    /// </summary>
    public static class Syslog
    {
        public static void Write(params object[] args) { GeneralEvents.Reference.Error(args); }
    }
}
