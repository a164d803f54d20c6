namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>A tab of the index view (Index, Spot, Currency).</summary>
    public class TabItem_Index
    {
        public string HeaderName { get; set; }
    }
}
