using System;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Reports an exception of a pattern check, with the method it came from, to the application's log.
    /// </summary>
    public static class AppExceptionHandler
    {
        public static void HandleException(GeneralEvents reference, MethodBase method, Exception exception)
        {
            reference.OnExceptionOccured(method, exception);
        }
    }
}
