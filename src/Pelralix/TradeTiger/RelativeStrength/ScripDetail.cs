/*
 * Pairs a scrip code with its name as plain settable text.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class ScripDetail
    {
        public string ScripCode { get; set; }
        public string ScripName { get; set; }
    }
}
