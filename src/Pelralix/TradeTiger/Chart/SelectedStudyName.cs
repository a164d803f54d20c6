namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The default file name the data listing offers for an export.
    /// </summary>
    public static class SelectedStudyName
    {
        /// <summary>
        /// Joins the scrip code, exchange and scrip type with "_" (empty parts left out) and adds the
        /// extension, e.g. "22_NC_eq" + extension.
        /// </summary>
        public static string GetFileStudyName(string scripCode, string exchange, string scripType, string extension)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            foreach (string part in new[] { scripCode, exchange, scripType })
            {
                if (!string.IsNullOrEmpty(part))
                {
                    parts.Add(part.Trim());
                }
            }
            return string.Join("_", parts) + extension;
        }
    }
}
