namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        public enum OrderInstruction
        {
        }

        public enum BuyOrSell
        {
            BUY, SELL
        }

        public static class BCFILE
        {
            public static string Separator = "|";
        }

        /// <summary>The market watch settings in force (colours the watch falls back to).</summary>
        public static MKTSettings DefaultMwSettings { get { return MKTSettings.Reference; } }
    }
}
