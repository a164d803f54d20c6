namespace PrivoLin
{
    /// <summary>
    /// The keys and the key-value separator of the reply records that SimulatorUpdateDPSR writes
    /// (response, depository client id, customer id); each holds its own name.
    /// </summary>
    public static class TradeToolKeys
    {
        public static readonly string r = "r";
        public static readonly string[] FU = { "FU" };
        public static readonly string iK = "iK";
        public static readonly string G0 = "G0";
    }
}
