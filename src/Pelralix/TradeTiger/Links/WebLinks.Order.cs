namespace Pelralix.TradeTiger.Links
{
    /// <summary>The terms pages that the order windows show, each the appSettings value of its name.</summary>
    public static partial class WebLinks
    {
        public static string BigTradePlusTnC => Link();
        public static string LnkEMFTNC => Link();
        public static string EarlyPayLink => Link();
        public static string PhysicalMandateContract => Link();
        public static string EQTNCLink => Link();
        public static string TNCLink => Link();
    }
}
