namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// One entry of the context menu that SmartSearchViewModel.GetContextMenu gives.
    /// </summary>
    public class ContextMenuItem
    {
    }
}
