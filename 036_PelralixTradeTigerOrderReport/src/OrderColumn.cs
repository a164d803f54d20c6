namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Names of the order report columns that the row commands read. No file gives their values;
    /// each is a key inside the program, so it holds its own name.
    /// </summary>
    public static partial class OrderColumn
    {
        public const string Expand = "Expand";
    }
}
