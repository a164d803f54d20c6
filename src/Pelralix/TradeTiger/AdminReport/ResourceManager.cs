namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Another version's name for the admin report's resource texts (B… keys, the same numbers as the
    /// MAXSTRING… keys of clsVariables); each key holds its own name.
    /// </summary>
    internal static class ResourceManager
    {
        internal static string GetString(string key) { return key; }
    }
}
