namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The admin report's resource texts by key (the MAXSTRING… column names and messages); each key
    /// holds its own name.
    /// </summary>
    internal static class clsVariables
    {
        internal static string GetMyResouceString(string key) { return key; }
    }
}
