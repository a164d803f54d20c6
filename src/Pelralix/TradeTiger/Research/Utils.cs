using System;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The helpers the research close alert reads as Utils: the text of a failure for the log, the
    /// system beep and the file check of its sound.
    /// </summary>
    internal static class Utils
    {
        internal static string GetExceptionData(string methodName, Exception ex, string details, string message)
        {
            return string.Concat(methodName, " : ", message, " ", details, Environment.NewLine, ex.StackTrace);
        }

        internal static void BeepSound(int frequency, int duration) { Console.Beep(frequency, duration); }

        internal static bool FileExists(string path) { return System.IO.File.Exists(path); }

        /// <summary>The date the text gives, or now when it gives none.</summary>
        internal static DateTime GetSanitizedDateFromStringOrNow(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, out date) ? date : DateTime.Now;
        }
    }
}
