namespace Pelralix.TradeTiger.OrderReport
{
    public partial class TrailingSquareOff
    {
        /// <summary>
        /// The label texts that CreateOrder reads. Each holds its own name,
        /// as the order report's other keys do.
        /// </summary>
        private static class Strings
        {
            public const string Revoke = "Revoke";
        }
    }
}
