namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// The strategy settings' name for the program's string table: StrategySetting.Str(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class StrategySetting
    {
        internal static string Str(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
