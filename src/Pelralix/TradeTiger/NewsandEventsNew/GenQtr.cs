/*
 * Quarter-end months mapped to quarter numbers 1 to 4, so 0 matches none.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum GenQtr
    {
        MAR = 1,
        JUN = 2,
        SEP = 3,
        DEC = 4
    }
}
