namespace Pelralix.TradeTiger.Chart
{
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Global;

    /// <summary>Graph keys of the chart's scrip-code graphs that the chart save looks up.</summary>
    internal static class ConstantScripCodesData
    {
        /// <summary>The news-and-events graph's key (the key GraphDesigner reads the news header under).</summary>
        internal static readonly string NEWSANDEVENTS = SharedMethods.GetString(44170);
    }

    /// <summary>One saved news or event of a chart: the values the chart save keeps of a ChartNewsAndEvents.</summary>
    internal class EvtClr
    {
        internal EvtClr(Constants.NewsTypes category, string stockCategory, string headLine, string description, string exchangeEvent, string newsDate)
        {
            this.Category = category;
            this.StockCategory = stockCategory;
            this.HeadLine = headLine;
            this.Description = description;
            this.ExchangeEvent = exchangeEvent;
            this.NewsDate = newsDate;
        }

        internal Constants.NewsTypes Category { get; private set; }
        internal string StockCategory { get; private set; }
        internal string HeadLine { get; private set; }
        internal string Description { get; private set; }
        internal string ExchangeEvent { get; private set; }
        internal string NewsDate { get; private set; }
    }

    /// <summary>The news and events that saved charts keep, by scrip code.</summary>
    internal static class Newseventextention
    {
        private static readonly Dictionary<string, List<EvtClr>> EventsByScrip = new Dictionary<string, List<EvtClr>>();

        /// <summary>Keeps an event under its scrip's code.</summary>
        internal static void AddEvtcolor(EvtClr evt, string scripCode)
        {
            List<EvtClr> events;
            if (!EventsByScrip.TryGetValue(scripCode, out events))
            {
                events = new List<EvtClr>();
                EventsByScrip.Add(scripCode, events);
            }

            events.Add(evt);
        }
    }

    /// <summary>Finds scrips of the derivative scrip masters by their contracts' expiry.</summary>
    internal static class ScripDataController
    {
        /// <summary>The first NF or BF contract whose expiry (read as a number) lies from fromDate to toDate; null when none does.</summary>
        internal static ScripData GetScripDataByExpiry(long fromDate, long toDate)
        {
            foreach (DerScripMaster scrip in MarketData.NFScripmaster.Values.Concat(MarketData.BFScripmaster.Values))
            {
                long expiry;
                if (long.TryParse(scrip.ExpiryDate, out expiry) && expiry >= fromDate && expiry <= toDate)
                {
                    return new ScripData(scrip.Exchange, scrip.ScripCode);
                }
            }

            return null;
        }
    }
}
