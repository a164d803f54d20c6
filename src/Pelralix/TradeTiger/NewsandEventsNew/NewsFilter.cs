/*
 * Carries the criteria of a news search (date, symbol, keyword and headline), three boolean flags,
 * and the list of NewsModel rows to show.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsFilter
    {
        #region Public Properties
        public DateTime NewsDate { get; set; }
        public string Symbol { get; set; }
        public string KeywordSearch { get; set; }
        public string HeadLines { get; set; }
        public List<NewsModel> ViewData { get; set; }

        
        public bool IsFilterBySymbol { get; set; }
        public bool IsFilterByHeader { get; set; }
        public bool IsFilterByNewsDate { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only Symbol and ViewData get values here. KeywordSearch and HeadLines stay null,
        /// NewsDate stays DateTime.MinValue and every flag starts false.
        /// </summary>
        public NewsFilter()
        {
            Symbol = string.Empty;
            ViewData = new List<NewsModel>();
        }
        #endregion


    }
}
