/*
 * Request contract exposing one settable Parameter string.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public interface IDFTRequest
    {
        string Parameter { get; set; }
    }
}
