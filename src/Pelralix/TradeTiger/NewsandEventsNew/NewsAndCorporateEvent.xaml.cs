/*
 * Declares an internal enumeration naming report kinds, each tied to an explicit integer.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Explicit, gapped values mean reordering members never changes their numbers.
    /// </summary>
    internal enum EventReports
    {
        EconomicEvents = 2,
        NewListing = 9,
        KeyEvents = 10,
        Earnings = 13,
        CorporateEarnings = 19,
        NewListingUpdate = 20,
        Bonus = 21,
        Dividend = 22,
        Split = 23,
        Rights = 24,
        EconomicEventUpdate = 25,
        KeyEventsUpdate = 26,
    }
}
