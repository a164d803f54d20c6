namespace Pelralix.TradeTiger.Order
{
    public static partial class CommonFunctions
    {
        /// <summary>
        /// The values of a separated text, one per item, as a table row takes them (UnsettledPos adds
        /// a confirmation's client row split on Constants.Colon).
        /// </summary>
        public static object[] InArray(string value, string separator)
        {
            return value.Split(new string[] { separator }, System.StringSplitOptions.None);
        }
    }
}
