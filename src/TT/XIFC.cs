namespace TT
{
    /// <summary>
    /// The view of a login identifier that the API layer compares (TTServer.IsNavigationAllowed): the
    /// identifiers here are plain text, so the view of one is the identifier itself.
    /// </summary>
    internal static class XIFC
    {
        internal static string Wrapper_sndata_ViewValue(string value) { return value; }
    }
}
