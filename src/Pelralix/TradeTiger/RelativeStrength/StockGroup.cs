/*
 * Holds a group name and the name it is mapped under.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class StockGroup
    {
        public string Name { get; set; }
        public string MappedUnder { get; set; }
    }
}
