namespace Pelralix.TradeTiger.Global
{
    public static class ApiConstants
    {
        /// <summary>
        /// Request kind of the research rows' market-watch information (the today's-calls rows sent
        /// through OrdersLib.SendMWInfo).
        /// </summary>
        public const string RR = "RR";
    }
}
