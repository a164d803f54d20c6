using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    /// <summary>
    /// The helpers another version's add-scrip code calls: AdSBINE(offset) reads the
    /// program's string table (StringTable.Get), ConstructErrorMessage logs through GeneralEvents.
    /// </summary>
    internal static class GeneralMethods
    {
        internal static string AdSBINE(int offset) { return global::TradeTiger.StringTable.Get(offset); }

        internal static void ConstructErrorMessage(GeneralEvents reference, object sender, string message) { GeneralEvents.LogEvent(reference, sender, message); }
    }
}
