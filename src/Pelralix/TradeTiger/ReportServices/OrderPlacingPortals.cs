namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The portal mark that NCOrder compares with field 12 of a confirmation. It holds its own name.
    /// </summary>
    public static class OrderPlacingPortals
    {
        public const string TTWX = "TTWX";
    }
}
