/*
 * Holds the settings for filtering corporate-action news: one news date, a start and end date, a
 * symbol, a type, a flag for filtering by symbol, and a list of corporate-action rows. Each
 * property only reads or writes its backing field, with no checks.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class CANewsFilter
    {
        private DateTime _CANewsDate, _CAStartDate, _CAEndDate;
        private string _CASymbol, _CAType;
        private List<CorporateActionsModel> _CAViewData;
        private bool _isFilterBySymbol;

        /// <summary>
        /// CASymbol starts empty and CAViewData starts as an empty list, so neither is null on a
        /// new filter. CAType stays null and all three dates stay at DateTime.MinValue until set.
        /// </summary>
        public CANewsFilter()
        {
            this._CASymbol = string.Empty;
            this._CAViewData = new List<CorporateActionsModel>();
        }

        public DateTime CANewsDate
        {
            get { return _CANewsDate; }
            set { _CANewsDate = value; }
        }

        public DateTime CAStartDate
        {
            get { return _CAStartDate; }
            set { _CAStartDate = value; }
        }

        public DateTime CAEndDate
        {
            get { return _CAEndDate; }
            set { _CAEndDate = value; }
        }

        public string CASymbol
        {
            get { return _CASymbol; }
            set { _CASymbol = value; }
        }

        public string CAType
        {
            get { return _CAType; }
            set { _CAType = value; }
        }

        public List<CorporateActionsModel> CAViewData
        {
            get { return _CAViewData; }
            set { _CAViewData = value; }
        }
        public bool IsFilterBySymbol
        {
            get { return _isFilterBySymbol; }
            set { _isFilterBySymbol = value; }
        }

    }
}
