namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public enum SetAlert { Create, Modify, Delete }
}
