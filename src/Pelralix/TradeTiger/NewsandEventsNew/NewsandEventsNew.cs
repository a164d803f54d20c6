/*
 * Declares an empty NewsandEventsNew class with only a parameterless constructor.
 */
using System.Windows;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class NewsandEventsNew
    {
        public NewsandEventsNew()
        {
        }
    }
}
