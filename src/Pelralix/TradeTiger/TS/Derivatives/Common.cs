namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Separators and number formats of the trading server's key=value messages.
    /// </summary>
    internal static class Common
    {
        public const string DELIMITER = "|";
        public const char DELIMITER_CHAR = '|';
        public const string EQUALS = "=";
        public const char EQUALS_CHAR = '=';
        public const string LONG_DEFAULT = "0";
        public const string FLOAT_DEFAULT = "0.00";
    }
}
