/*
 * Holds a single Message string as a plain public field.
 */
namespace Pelralix.TradeTiger.Global
{
    public class PEBandCreateOrUpdateResponse
    {
        public string Message;
    }
}
