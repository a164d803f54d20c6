namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The portal mark that NCOrder compares with field 12 of a confirmation. Written from its
    /// caller; no file gives the text, so it holds its own name.
    /// </summary>
    public static class OrderPlacingPortals
    {
        public const string TTWX = "TTWX";
    }
}
