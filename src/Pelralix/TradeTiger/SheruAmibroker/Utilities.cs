using System;
using System.IO;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Text forms of the values the AmiBroker strategy files store, and the link's error log.
    /// </summary>
    public static class Utilities
    {
        public static string ToString<T>(ref T value)
        {
            return Convert.ToString(value);
        }

        public static string ToString(string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// The amount rounded to two places, e.g. 12.345 gives "12.35" (in the current culture,
        /// as Convert.ToDecimal reads it back).
        /// </summary>
        public static string RoundOffDecimal(ref decimal value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("0.00");
        }

        public static string ToStringDateTime(DateTime value)
        {
            return value.ToString("dd-MM-yyyy HH:mm:ss");
        }

        public static void ExceptionLog(string methodName, string className, Exception exception)
        {
            StrategyMasterLogger.Reference().LogError(className + "." + methodName, exception);
        }
    }

    /// <summary>
    /// File checks of the AmiBroker strategy files.
    /// </summary>
    public static class FileOperations
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static void DeleteFile(string path)
        {
            File.Delete(path);
        }
    }
}
