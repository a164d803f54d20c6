namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Base of the smart search view model.
    /// </summary>
    class BaseViewModel
    {
    }
}
