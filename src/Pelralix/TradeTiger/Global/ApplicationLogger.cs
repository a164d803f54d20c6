using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Logging calls of the screens that name the events object first; they hand on to its error and info log.
    /// </summary>
    public static class ApplicationLogger
    {
        public static void LogError(GeneralEvents events, params object[] args)
        {
            events.LogError(args);
        }

        public static void LogInfo(GeneralEvents events, params object[] args)
        {
            events.OnInfoLogger(args);
        }
    }

    public static partial class GeneralExtensions
    {
        /// <summary>The source line of the call, for the error log.</summary>
        public static int GetLineNumber([CallerLineNumber] int lineNumber = 0)
        {
            return lineNumber;
        }
    }
}
