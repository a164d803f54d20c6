namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// One row of the earnings results list. ConstOrStand tells which date layout the row takes:
    /// 1 picks the single-date template, any other value the multi-date one.
    /// </summary>
    public class EarningsInfoResultViewModel
    {
        public int ConstOrStand { get; set; }
    }
}
