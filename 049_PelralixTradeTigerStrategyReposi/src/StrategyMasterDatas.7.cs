namespace Pelralix.TradeTiger.StrategyRepository
{
    public partial class StrategyMasterDatas
    {
    }

    /// <summary>
    /// Times are stored as strings, so their format and ordering depend on whoever fills them in.
    /// </summary>
    public class CallMaxDateTime
    {
        public int ProductID { get; set; }
        public string MaxInitDateTime { get; set; }
        public string MaxUpDateTime { get; set; }
        public string MaxSqrOffDateTime { get; set; }
    }
}
