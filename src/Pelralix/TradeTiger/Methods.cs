namespace Pelralix.TradeTiger
{
    internal static class Methods
    {
        /// <summary>
        /// The program has no decoder of its inline hidden strings; the text is
        /// handed on as it stands, undecoded.
        /// </summary>
        internal static string DecryptString(string text)
        {
            return text;
        }
    }
}
