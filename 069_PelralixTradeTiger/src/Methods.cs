namespace Pelralix.TradeTiger
{
    internal static class Methods
    {
        /// <summary>
        /// The program's decoder of its inline hidden strings is held by no file and none is written; the text is
        /// handed on as it stands, undecoded.
        /// </summary>
        internal static string DecryptString(string text)
        {
            return text;
        }
    }
}
