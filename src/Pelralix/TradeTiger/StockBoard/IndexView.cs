/*
 * Holds one market index's view record and a collection of such records. The record carries trend,
 * targets, reversal levels, support and resistance, day open/high/low, volume, last traded price
 * and percent change. Most of those setters raise change notifications through the Notifier base
 * so bound displays refresh, while the identity fields (IndexViewId, IndexCode, ViewId, IndexName,
 * ViewName, IndexDateTime, IndexVersion, IsActive) do not. IndexViews looks views up by index
 * code, trend name and the active flag, upserts whole records by IndexViewId, and builds
 * "low-high" range strings from a view's day prices.
 */
using System;
using Pelralix.TradeTiger.StockBoard;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;
using System.Collections.ObjectModel;
using System.Data;
using System.Xml.Serialization;
using System.Collections;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public partial class IndexView : Notifier, ICMP
    {
        /// <summary>
        /// Key that IndexViews.Update uses to decide between replacing an existing entry and
        /// appending a new one.
        /// </summary>
        private long indexViewId;
        public long IndexViewId
        {
            get { return indexViewId; }
            set { indexViewId = value; }
        }

        private int indexCode;
        public int IndexCode
        {
            get { return indexCode; }
            set { indexCode = value; }
        }

        private string indexName;
        public string IndexName
        {
            get { return indexName; }
            set { indexName = value; }
        }

        private string exchange;
        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; NotifyPropertyChanged("Exchange"); }
        }

        private int viewId;
        public int ViewId
        {
            get { return viewId; }
            set { viewId = value; }
        }

        private string viewName;
        public string ViewName
        {
            get { return viewName; }
            set { viewName = value; }
        }

        /// <summary>
        /// The collection queries call TrendName.Equals, Contains or ToUpper on each item they
        /// examine, so any examined item with a null TrendName throws there.
        /// </summary>
        private string trendName;
        public string TrendName
        {
            get { return trendName; }
            set { trendName = value; NotifyPropertyChanged("TrendName"); }
        }

        private float targetOne;
        public float TargetOne
        {
            get { return targetOne; }
            set { targetOne = value; NotifyPropertyChanged("TargetOne"); }
        }

        private float targetTwo;
        public float TargetTwo
        {
            get { return targetTwo; }
            set { targetTwo = value; NotifyPropertyChanged("TargetTwo"); }
        }

        private float reversal;
        public float Reversal
        {
            get { return reversal; }
            set { reversal = value; NotifyPropertyChanged("Reversal"); }
        }
        private float reversalTwo;
        public float ReversalTwo
        {
            get { return reversalTwo; }
            set { reversalTwo = value; NotifyPropertyChanged("ReversalTwo"); }
        }

        private string riskReward;
        public string RiskReward
        {
            get { return riskReward; }
            set { riskReward = value; NotifyPropertyChanged("RiskReward"); }
        }

        private string support;
        public string Support
        {
            get { return support; }
            set { support = value; NotifyPropertyChanged("Support"); }
        }

        private string resistance;
        public string Resistance
        {
            get { return resistance; }
            set { resistance = value; NotifyPropertyChanged("Resistance"); }
        }

        private string viewAction;
        public string ViewAction
        {
            get { return viewAction; }
            set { viewAction = value; NotifyPropertyChanged("ViewAction"); }
        }

        private DateTime indexDateTime;
        public DateTime IndexDateTime
        {
            get { return indexDateTime; }
            set { indexDateTime = value; }
        }

        private long indexVersion;
        public long IndexVersion
        {
            get { return indexVersion; }
            set { indexVersion = value; }
        }

        private float prevClose;
        public float PrevClose
        {
            get { return prevClose; }
            set { prevClose = value; NotifyPropertyChanged("PrevClose"); }
        }
        private float high;
        public float High
        {
            get { return high; }
            set { high = value; NotifyPropertyChanged("High"); }
        }

        private float low;
        public float Low
        {
            get { return low; }
            set { low = value; NotifyPropertyChanged("Low"); }
        }

        private float open;
        public float Open
        {
            get { return open; }
            set { open = value; NotifyPropertyChanged("Open"); }
        }

        private decimal volume;
        public decimal Volume
        {
            get { return volume; }
            set { volume = value; NotifyPropertyChanged("Volume"); }
        }

        /// <summary>
        /// The collection queries, apart from GetExchangeCode, treat only the value 1 as active;
        /// every other byte value is skipped.
        /// </summary>
        private byte isActive;
        public byte IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        private float differenceIndex;
        public float DifferenceIndex
        {
            get { return differenceIndex; }
            set { differenceIndex = value; NotifyPropertyChanged("DifferenceIndex"); }
        }

        private float ltPrice;
        public float LTPrice
        {
            get
            {
                return ltPrice;
            }
            set
            {
                // The field is passed by reference, so the Notifier overload does both the storing
                // and the notifying; this setter makes no assignment of its own.
                NotifyPropertyChanged("LTPrice", ref ltPrice, value);
            }

        }

        private float perChange;
        public float PerChange
        {
            get
            {
                return perChange;
            }
            set
            {
                NotifyPropertyChanged("PerChange", ref perChange, value);
            }
        }

        /// <summary>
        /// Setting PreviousLTPrice raises no change notification.
        /// </summary>
        public float previousLTPrice;
        public float PreviousLTPrice
        {
            get { return previousLTPrice; }
            set { previousLTPrice = value; }
        }
    }
    [Serializable]
    public class IndexViews : ObservableCollection<IndexView>
    {
        /// <summary>
        /// Returns the first active view whose code matches and whose trend name equals viewName
        /// exactly and case-sensitively, or null when none does.
        /// </summary>
        public IndexView GetIndexViewByScripCode(int indexCode, string viewName)
        {
            return this.FirstOrDefault(e => e.IndexCode == indexCode && e.TrendName.Equals(viewName) && e.IsActive == 1);
        }

        /// <summary>
        /// Ignores the active flag and trend, returning the exchange of the first view with this
        /// code, or null if the code is absent.
        /// </summary>
        public string GetExchangeCode(int indexCode)
        {
            return this.Where(e => e.IndexCode == indexCode).Select(e => e.Exchange).FirstOrDefault();
        }

        /// <summary>
        /// Lazy query, re-run on each enumeration, so it reflects later additions; the "DAILY" test
        /// is a case-sensitive substring match and repeated trend names are not removed.
        /// </summary>
        public IEnumerable<string> GetIndexViewTypes(int scripCode)
        {
            return this.Where(e => e.IndexCode == scripCode && e.IsActive == 1 && e.TrendName.Contains("DAILY")).Select(e => e.TrendName);
        }

        /// <summary>
        /// Builds display names such as "ABC (XYZ)" from IndexName "ABC" and Exchange "XYZ";
        /// Distinct drops repeats only as far as IndexCodeName's own equality allows, so several
        /// trends of one index may each yield an entry.
        /// </summary>
        public IEnumerable<IndexCodeName> GetIndexViewScrips()
        {
            return this.Where(e => e.IsActive == 1).Select(e => new IndexCodeName { IndexCode = e.IndexCode.ToString(), IndexName = String.Format("{0} ({1})", e.IndexName, e.Exchange) }).Distinct();
        }

        /// <summary>
        /// Forwards to the base collection, so ObservableCollection still raises its add
        /// notification for the new item.
        /// </summary>
        public void Add(IndexView item)
        {
            base.Add(item);
        }

        /// <summary>
        /// Upsert: the stored instance is replaced, not updated field by field, so anything holding
        /// the old IndexView keeps seeing stale values; the indexer raises a replace notification.
        /// Any exception is logged and swallowed, so callers get no error signal.
        /// </summary>
        public void Update(IndexView item)
        {
            try
            {
                var indexView = this.FirstOrDefault(e => e.IndexViewId == item.IndexViewId);
                if (indexView == null)
                    this.Add(item);
                else
                    this[this.IndexOf(indexView)] = item;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogException("Marketviews Exception:", ex.GetFullException());
            }
        }
        /// <summary>
        /// Returns {range, open} from the active view whose trend is "DAILY" in any case, or null
        /// when none exists or an exception was logged. Range examples: High 120 and Low 100 give
        /// "100-120"; High 120 and Low 0 give "120"; High 0 gives Low's text, so "0" when both are
        /// zero.
        /// </summary>
        private string[] GetHighLowForDay(string indexName)
        {

            try
            {
                var indexView = this.FirstOrDefault(e => e.IndexName == indexName && e.TrendName.ToUpper().Equals("DAILY") && e.IsActive == 1);
                if (indexView != null)
                {
                    var highLow = new string[2];
                    highLow[0] = indexView.High > 0 ?
                        (indexView.Low > 0 ? String.Format("{0}-{1}", indexView.Low, indexView.High) : indexView.High.ToString()) :
                        indexView.Low.ToString();
                    highLow[1] = indexView.Open.ToString();
                    return highLow;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogException("Index Views Exception", ex.GetFullException());
            }
            return null;
        }

        /// <summary>
        /// For every active view with the same index name whose trend name contains the given
        /// view's trend, Support becomes the given Open (empty when Open is 0) and Resistance the
        /// same low-high range rule as GetHighLowForDay. Each assignment fires its own
        /// notification, and a failure midway leaves earlier items already updated.
        /// </summary>
        private void RefreshCollection(IndexView indexView)
        {
            try
            {
                foreach (var item in this.Where(e => e.IndexName == indexView.IndexName && e.TrendName.Contains(indexView.TrendName) && e.IsActive == 1))
                {
                    item.Support = indexView.Open > 0 ? indexView.Open.ToString() : string.Empty;
                    item.Resistance = indexView.High > 0 ?
                        (indexView.Low > 0 ? String.Format("{0}-{1}", indexView.Low, indexView.High) : indexView.High.ToString()) :
                        indexView.Low.ToString();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogException("Refresh collection exception :", ex.GetFullException());
            }
        }
    }
}
