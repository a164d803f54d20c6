/*
 * Holds one news item tied to a scrip, bindable through Notifier. The headline, content and impact
 * setters store the value and then raise a change under a StockBoardStrings name. The live price
 * fields LTPrice, PerChange and Difference go through Notifier's ref overload, which receives the
 * field itself. The identity, source, time, version and flag properties raise nothing, so a view
 * bound to them does not refresh when they change after binding.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class NewsView : Notifier, ICMP
    {
        long newsViewId;
        int scripCode;
        string scripName;
        string exchange;
        int newsTypeId;
        string newsImpact;
        string headLines;
        string newsContent;
        string source;
        string sourceLink;
        DateTime newsDateTime;
        DateTime updateDateTime;
        long newsVersion;
        /// <summary>
        /// isActive is a byte rather than a bool, so callers compare it with numbers; nothing here
        /// limits it to 0 and 1.
        /// </summary>
        byte isActive;
        float ltPrice;
        float perChange;
        float difference;

        public long NewsViewId
        {
            get { return newsViewId; }
            set { newsViewId = value; }
        }

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        public int NewsTypeId
        {
            get { return newsTypeId; }
            set { newsTypeId = value; }
        }

        public string NewsImpact
        {
            get { return newsImpact; }
            // The change is raised on every set, even when the new value equals the old one.
            set
            {
                newsImpact = value;
                this.NotifyPropertyChanged(StockBoardStrings.NewsImpactpropertyname);
            }
        }
        public string HeadLines
        {
            get { return headLines; }
            set
            {
                headLines = value;
                this.NotifyPropertyChanged(StockBoardStrings.HeadLinepropertyname);
            }
        }
        public string NewsContent
        {
            get { return newsContent; }
            set
            {
                newsContent = value;
                this.NotifyPropertyChanged(StockBoardStrings.NewsContentpropertyname);
            }
        }

        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        public string SourceLink
        {
            get { return sourceLink; }
            set { sourceLink = value; }
        }

        public DateTime NewsDateTime
        {
            get { return newsDateTime; }
            set { newsDateTime = value; }
        }

        public DateTime UpdateDateTime
        {
            get { return updateDateTime; }
            set { updateDateTime = value; }
        }

        public long NewsVersion
        {
            get { return newsVersion; }
            set { newsVersion = value; }
        }

        public byte IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public float LTPrice
        {
            get { return ltPrice; }
            set
            {
                // The setter never assigns ltPrice itself: the field changes only through the ref
                // argument, so whether the value is stored depends on what Notifier's overload
                // does with it.
                NotifyPropertyChanged(StockBoardStrings.LTPricepropertyname, ref ltPrice, value);
            }
        }

        public float PerChange
        {
            get { return perChange; }
            set
            {
                NotifyPropertyChanged(StockBoardStrings.PerChangepropertyname, ref perChange, value);
            }
        }

        public float Difference
        {
            get { return difference; }
            set
            {
                NotifyPropertyChanged(StockBoardStrings.Differencepropertyname, ref difference, value);
            }
        }

        /// <summary>
        /// previousLTPrice is public as well as behind PreviousLTPrice, so either path can write
        /// it, and neither raises a change.
        /// </summary>
        public float previousLTPrice;
        public float PreviousLTPrice
        {
            get { return previousLTPrice; }
            set { previousLTPrice = value; }
        }
    }
}
