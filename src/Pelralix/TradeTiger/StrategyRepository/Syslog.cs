using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// Writes the strategy repository's errors and notes to the program's log through the given
    /// GeneralEvents: an exception goes in as an exception, anything else as information.
    /// </summary>
    public static class Syslog
    {
        public static void Write(GeneralEvents reference, object source, object detail)
        {
            if (detail is Exception)
                reference.ExceptionLog(source, detail);
            else
                reference.SendLog(source, detail);
        }
    }
}
