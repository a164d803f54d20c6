/*
 * Holds the day, symbol and keyword criteria read by FilterFNANews, and fnaViewData, the buffer
 * that FilterFNANews fills and showFNANewsInPages empties.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class FNANewsFilter
    {
        public FNANewsFilter()
        {
            this.KeywordSearch = string.Empty;
            this.fnaViewData = new System.Collections.Generic.List<FNAModel>();
        }
        public System.DateTime NewsDate { get; set; }
        public string Symbol { get; set; }
        public string KeywordSearch { get; set; }
        public string HeadLines { get; set; }
        public System.Collections.Generic.List<FNAModel> fnaViewData { get; set; }
    }
}
