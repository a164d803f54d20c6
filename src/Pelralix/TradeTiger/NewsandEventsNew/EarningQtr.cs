/*
 * Holds one parsed earnings quarter: a key and two period strings.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class EarningQtr
    {
        public string QtrKey { get; set; }
        public string QYear { get; set; }
        public string QMYear { get; set; }
    }

   
}
