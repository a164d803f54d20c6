/*
 * Request contract exposing a single settable Parameter string.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public interface IDFTRequest
    {
        string Parameter { get; set; }

    }
}
