using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// The relative strength screen's shared state: whether it is closed, the program's theme and
    /// the indices traded in F&amp;O.
    /// </summary>
    public static class FTConstant
    {
        public static bool IsRelativeStrengthClosed;

        public static void ApplyTheme(FrameworkElement element)
        {
            ResourceDictionary theme = Themes.ResourceDictionary;
            if (theme != null && !element.Resources.MergedDictionaries.Contains(theme))
            {
                element.Resources.MergedDictionaries.Add(theme);
            }
        }

        /// <summary>
        /// The underlying symbols of the index futures in the F&amp;O scrip master, each once.
        /// </summary>
        public static IEnumerable<string> DistinctFoIndex()
        {
            return MarketData.NFScripmaster.Values.Where(s => s.InstrumentName == "FUTIDX" && !string.IsNullOrEmpty(s.ScripSymbol)).Select(s => s.ScripSymbol).Distinct();
        }
    }

    /// <summary>
    /// The relative strength screen's log line, written through the program's log events.
    /// </summary>
    public static class FTLogFile
    {
        public static void WriteFTLog(GeneralEvents events, object sender, string message)
        {
            events.LogWrite(sender, message);
        }
    }
}
