namespace Pelralix.TradeTiger.SheruAmibroker.Internal
{
    /// <summary>
    /// Error lines of the internal calculators, written to the AmiBroker strategy log App opens.
    /// </summary>
    internal static class Logger
    {
        internal static void LogWriter(string message)
        {
            AmiStrategyMasterLogger.File?.Log(NSpring.Logging.Level.Exception, message);
        }
    }
}
