namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner's shared helpers: its texts, read by key from the application's resources.
    /// </summary>
    public static partial class Common
    {
        public sealed class Resource
        {
            public static readonly Resource Reference = new Resource();

            /// <summary>
            /// The text of that key in the application's resource dictionaries, or null where
            /// none holds it.
            /// </summary>
            public string GetString(string key)
            {
                return TradeHunter.AppSettings.GetResourceValue(key) as string;
            }
        }
    }
}
