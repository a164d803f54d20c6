namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Base of the rows the smart search lists (NetPosition). The rows raise no change
    /// notification, so it holds nothing.
    /// </summary>
    public abstract class ViewModelBase
    {
    }
}
