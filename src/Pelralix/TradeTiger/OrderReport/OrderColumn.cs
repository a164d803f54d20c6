namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Names of the order report columns that the row commands read. Each is a key inside the
    /// program and holds its own name.
    /// </summary>
    public static partial class OrderColumn
    {
        public const string Expand = "Expand";
    }
}
