namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Lets the user reorder the items of a ListView by dragging them (IndicatorTool's list of
    /// studies); its members are those its callers use.
    /// </summary>
    public class ListViewDragDropManager<ItemType> where ItemType : class
    {
    }
}
