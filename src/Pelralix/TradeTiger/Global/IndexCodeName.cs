/*
 * Pairs an index's name with its code, both as settable strings.
 */
namespace Pelralix.TradeTiger.Global
{
    public class IndexCodeName
    {
        public string IndexName { get; set; }
        public string IndexCode { get; set; }
    }
}
