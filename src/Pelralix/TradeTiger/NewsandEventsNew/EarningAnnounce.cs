/*
 * Earnings announcement states, numbered 0 to 2, each with display text held in a Description
 * attribute.
 */
using System.ComponentModel;


namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningAnnounce
    {
        [Description("Awaited")]
        Awaited,
        [Description("Declared")]
        Declared, 
        [Description("Awaited + Declared")]
        AwaitedAndDeclared
    }
}
