/*
 * Callback signature that takes no arguments and returns nothing.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public delegate void OnDataCompletedHandler();
}
