namespace Pelralix.Properties
{
    /// <summary>
    /// The message board's captions for the optimised-confirmation link: shown while optimised
    /// confirmations collapse exchange acknowledgements, and while every message is shown.
    /// </summary>
    internal static class Resource
    {
        internal static string tblkOptimisedText_Collapse { get { return "Optimised confirmation is on - click to change"; } }
        internal static string tblkOptimisedText_Visible { get { return "Optimised confirmation is off - click to change"; } }
    }
}
