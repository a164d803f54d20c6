/*
 * Holds one trading strategy as a checkable tree node with its trade and strategy ids, name,
 * indexes, unique scrips and one subscription entry per exchange. Subscription text arrives
 * through UpdateSubscriptioNList, and UpdateSubscribeScrip or ReloadData turn the stored entries
 * into checked scrips. GetActiveSelectedStock works the other way. It compares each exchange's
 * checked scrips with its entry, builds pipe-separated records for the exchanges that differ, and
 * rewrites the entries to match. Name, order, selection and check changes raise property
 * notifications, and when a parent StrategyGroup is present the check and selection changes are
 * also passed to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Controls;
using System.Collections.Concurrent;





namespace Pelralix.TradeTiger.StrategyRepository
{
    [Serializable()]
    public class Strategy : CheckItemBase
    {
        int tradeId;
        int strategyId;
        string strategyName;
        int displayOrder;
        bool isSelectedStrategy;

       
        /// <summary>
        /// Backs the Indexes property, which hides the base list of the same name. AddIndex,
        /// UpdateSubscribeScrip and ResetStrategyDataByCoreData work on base.Indexes, while
        /// VerifyCheckedState reads this collection.
        /// </summary>
        ObservableCollection<Index> indexes = new ObservableCollection<Index>();
        /// <summary>
        /// Counted by DisplayName, rechecked by ReloadData and grouped by exchange when
        /// subscription records are built.
        /// </summary>
        public List<Scrip> UniqueScrips = new List<Scrip>();
        /// <summary>
        /// Expected to hold one entry per exchange id, because both UpdateSubscriptioNList and
        /// GetActiveSelectedStock look an entry up by ExchangeID and add one only when none
        /// matches.
        /// </summary>
        public List<SubscribeScrip> SubscriptionStrings = new List<SubscribeScrip>();
        /// <summary>
        /// Excluded from serialization, so a deserialized strategy has a null Parent because field
        /// initializers do not run then.
        /// </summary>
        [NonSerialized]
        private StrategyGroup parent = new StrategyGroup();

        int productID;
        public int ProductID
        {
            get { return productID; }
            set { productID = value; } 

        }

        /// <summary>
        /// The argument is stored as StrategyId and ProductID stays at zero. Both base lists start
        /// empty so that AddIndex can add to them.
        /// </summary>
        public Strategy(int productID)
        {

            base.Indexes = new List<CheckItemBase>();
            ScripDetails = new List<CheckItemBase>();
            StrategyId = productID;
        }

        public Strategy(Strategy strategy)
        {

        }

        public int TradeId
        {
            get
            {
                return tradeId;
            }
            set
            {
                this.NotifyPropertyChanged("TradeId", ref tradeId, value);
            }
        }


        public int StrategyId
        {
            get
            {
                return strategyId;
            }
            set
            {
                this.NotifyPropertyChanged("StrategyId", ref strategyId, value);
            }
        }


        public string StrategyName
        {
            get
            {
                return strategyName;
            }
            set
            {
                this.NotifyPropertyChanged("StrategyName", ref strategyName, value);
                // DisplayName is built from the name, so its change is raised as well.
                this.FirePropChanged("DisplayName");
            }
        }

        public string DisplayName
        {
            get
            {
                // Counts only scrips whose check is exactly true, so unchecked and null-checked
                // scrips are left out. For example, a strategy named Alpha with three checked
                // scrips shows "Alpha (3)".
                return strategyName + " (" + this.UniqueScrips.Where(S => S.IsChecked == true).Count() + ")";
            }
        }

        /// <summary>
        /// To display Order
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                return displayOrder;
            }
            set
            {
                this.NotifyPropertyChanged("DisplayOrder", ref displayOrder, value);
            }
        }

        
        public ObservableCollection<Index> Indexes
        {
            get { return indexes; }
        }

        /// <summary>
        /// To Add indexes with respect to strategy.
        /// </summary>
        /// <param name="index">Index object.</param>
        public void AddIndex(Index index)
        {
            // Links in both directions: the strategy joins the index's parents first, then the
            // index joins the base list. If the first step throws, the index is not added and the
            // error is only logged.
            try
            {
                ((CheckItemBase)index).Parent.Add(this);
                base.Indexes.Add(index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent("[AddIndex]", ex);
            }

        }
        public StrategyGroup Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        /// To Set the Check state.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="updateChildren"></param>
        /// <param name="updateParent"></param>
        public void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
        }

        /// <summary>
        /// To Verify the check state
        /// </summary>
        public void VerifyCheckedState()
        {
            try
            {
                // Computes a tri-state result. If all indexes agree, their common value is used;
                // any disagreement gives null, and an empty collection also leaves null. For
                // example, true, true, false ends as null at the third index.
                bool? state = null;
                for (int i = 0; i < this.Indexes.Count(); ++i)
                {
                    bool? current = this.Indexes.ElementAt(i).IsChecked;
                    if (i == 0)
                        state = current;

                    else if (state != current)
                    {
                        state = null; 
                        break;
                    }
                }
                this.SetIsChecked(state, false, true);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.FireLogEvent("[VerifyCheckedState]", ex);
            }
        }

        /// <summary>
        /// To Fire the changed event.
        /// </summary>
        /// <param name="pName"></param>
        public void FirePropChanged(string pName)
        {
            try
            {
                this.NotifyPropertyChanged(pName);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.FireLogEvent("[FirePropChanged]", ex);
            }
        }

        public bool IsSelectedStrategy
        {
            get
            {
                return isSelectedStrategy;
            }
            set
            {
                this.NotifyPropertyChanged("IsSelectedStrategy", ref isSelectedStrategy, value);
                // Only selecting the strategy calls SetSelected on the parent; clearing the flag
                // just raises the notification.
                if(isSelectedStrategy)
                this.Parent.SetSelected(this);
                

            }
        }

        public void UpdateSubscriptioNList(string[] data)
        {
            try
            {
                // Expected fields are data[2] exchange id, data[3] comma-separated scrip ids,
                // data[4] subscription method and data[5] an integer active flag, where any
                // non-zero value means active. A short array or a non-numeric field throws, and
                // the error is only logged.
                var existingSub = SubscriptionStrings.FirstOrDefault(S => S.ExchangeID == Convert.ToInt32(data[2]));
                if (existingSub == null)
                {
                    // The scrip list is wrapped in commas, so "12,15" is stored as ",12,15,". This
                    // lets ReloadData search for ",12," without matching 112 or 125.
                    SubscriptionStrings.Add(new SubscribeScrip { IsActive = Convert.ToBoolean(Convert.ToInt32(data[5])), ExchangeID = Convert.ToInt32(data[2]), Scrips = string.Concat(",", data[3], ","), SubscriptionMethod = Convert.ToInt32(data[4]) });
                }
                else
                {
                    existingSub.IsActive = Convert.ToBoolean(Convert.ToInt32(data[5]));
                    existingSub.Scrips = string.Concat(",", data[3], ",");
                    existingSub.SubscriptionMethod = Convert.ToInt32(data[4]);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent("[UpdateSubscriptioNList]", ex);
            }
            
        }

        /// <summary>
        /// To Update the subscribe script
        /// </summary>
        public void UpdateSubscribeScrip()
        {
            try
            {
                CheckItemBase subScrip=null;
                foreach (CheckItemBase indexBase in base.Indexes)
                {
                    Index indeBase = indexBase as Index;
                    foreach (SubscribeScrip item in SubscriptionStrings)
                    {
                        if (item.IsActive)
                        {
                            // Keeps the scrips of this index that are on the entry's exchange and
                            // whose id is one of the comma-split Scrips. Each detail is cast to
                            // Scrip, and a failed cast makes the filter throw, which ends the
                            // whole pass through the catch.
                            IEnumerable<CheckItemBase> filteredScripsByExchangeId = indeBase.ScripDetails.Select(S => new { _base = (CheckItemBase)S, _scrip = S as Scrip })
                                .Where(S => S._scrip.ExchangeID == item.ExchangeID && item.Scrips.Split(',').Contains(S._scrip.Id.ToString()))
                                .Select(S => S._base);
                            foreach (CheckItemBase scripBase in filteredScripsByExchangeId)
                            {
                                subScrip = scripBase;
                                // Only ever sets checks. Scrips that are not listed, and those
                                // under inactive entries, keep their current state.
                                subScrip.IsChecked = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent("[SubscriptionSelected]", ex);
            }
        }


        /// <summary>
        /// To Reload Data.
        /// </summary>
        public void ReloadData()
        {
            try
            {
                
                foreach (var scrip in UniqueScrips)
                {
                    // Recomputes every check from scratch. A scrip becomes checked when any entry,
                    // active or not, contains ",id,".
                    scrip.IsChecked = SubscriptionStrings.Any(S => S.Scrips.Contains(string.Concat(",", scrip.Id, ",")));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent("[ReloadData]", ex);
            }
               
        }

        /// <summary>
        /// To form subscrip data
        /// </summary>
        public Tuple<string, int, string, string> GetActiveSelectedStock()
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbUnSubscribeData = new StringBuilder();
            List<int> unSubScrips = new List<int>();
            // Groups all unique scrips, checked or not, by exchange. An exchange whose scrips are
            // all unchecked therefore still yields an empty id list and can produce a clearing
            // record.
            var result = from d in UniqueScrips
                         group d by d.ExchangeID into g
                         select new { exchange = g.Key, scrip = g };
            int iCount = 0;
            foreach (var finalList in result)
            {
                // For example, checked ids 12 and 15 give "12,15", and no checked scrips give an
                // empty string.
                string subscribeScrip = string.Join(",", finalList.scrip.Where(S => S.IsChecked == true).Select(S => S.Id));
                var existingSub = SubscriptionStrings.FirstOrDefault(S => S.ExchangeID == finalList.exchange);
                // Skips the exchange when the id list equals one whole element of the stored
                // comma-split Scrips. It also skips when the list is empty and there is either no
                // entry or a stored list that splits to an empty element. For example, "12"
                // against ",12," is skipped, while "12,15" never equals a single element and is
                // always sent.
                if ((!string.IsNullOrEmpty(subscribeScrip) && existingSub != null && (existingSub.Scrips.Split(',').Contains(subscribeScrip))) ||
                    ((string.IsNullOrEmpty(subscribeScrip) && existingSub == null) || (string.IsNullOrEmpty(subscribeScrip) && existingSub != null && existingSub.Scrips.Split(',').Contains(subscribeScrip))))
                    continue;
                else
                {
                    iCount++;
                    // Builds the subscribe record TradeId|StrategyId|exchange|ids|flag, where the
                    // flag is 1 when the id list is non-empty, and ends it with the first
                    // character of Constants.RecordDelimiter. For example, trade 7, strategy 3,
                    // exchange 1 and ids "12,15" give 7|3|1|12,15|1.
                    sb.Append(this.TradeId).Append("|").Append(strategyId).Append("|")
                        .Append(finalList.exchange).Append("|").Append(subscribeScrip).Append("|")
                        .Append(subscribeScrip == string.Empty ? 0 : 1).Append(Constants.RecordDelimiter.ElementAt(0));

                    // Builds the same record with an extra 0 field before the flag, for example
                    // 7|3|1|12,15|0|1.
                    sbUnSubscribeData.Append(this.TradeId).Append("|").Append(strategyId).Append("|")
                        .Append(finalList.exchange).Append("|").Append(subscribeScrip).Append("|")
                        .Append(0).Append("|")
                        .Append(subscribeScrip == string.Empty ? 0 : 1).Append(Constants.RecordDelimiter.ElementAt(0));

                    if (existingSub != null)
                    {
                        // Split always returns at least one element, so every changed exchange
                        // that already has an entry is listed for unsubscribing.
                        if (existingSub.Scrips.Split(',').Any()) unSubScrips.Add(finalList.exchange);
                        if (subscribeScrip == string.Empty) existingSub.IsActive = false; else existingSub.IsActive = true;
                        existingSub.Scrips = subscribeScrip;
                    }
                    else
                    {
                        // Reached only with a non-empty id list, because an empty list with no
                        // entry is skipped above, so the new entry starts active.
                        SubscribeScrip newscrip = new SubscribeScrip();
                        newscrip.ExchangeID = finalList.exchange;
                        newscrip.Scrips = subscribeScrip;
                        newscrip.IsActive = true;
                        SubscriptionStrings.Add(newscrip);
                        unSubScrips.Add(finalList.exchange);
                    }
                 }
            }
            // Returns the subscribe records, the number of changed exchanges, the unsubscribe
            // records, and the comma-joined ids of the exchanges to unsubscribe, or an empty
            // string when there are none.
            return Tuple.Create( sb.ToString(),iCount, sbUnSubscribeData.ToString(),unSubScrips.Count>0 ? string.Join(",",unSubScrips):"");
        }
        /// <summary>
        /// To form unsubscribe data
        /// </summary>
        public Tuple<string,int> GetInActiveSelectedStock()
        {
            try
            {
                StringBuilder sbUnSubscribeData = new StringBuilder();
                var result = from d in UniqueScrips.Where(S => S.IsChecked == true)
                             group d by d.ExchangeID into g
                             select new { exchange = g.Key, scrip = g };
                // Picks inactive entries for which some exchange with checked scrips differs from
                // the entry's own exchange. For example, checks only on exchange 1 select an
                // inactive entry on exchange 2 but not one on exchange 1. With nothing checked, no
                // entry is picked.
                var filteredScrip = SubscriptionStrings.Where(scrip => result.Count(S=>S.exchange != scrip.ExchangeID) > 0 && scrip.IsActive==false);
                int iCount = 0;
                foreach (SubscribeScrip finalList in filteredScrip)
                {
                    iCount++;
                    // Builds the record TradeId|StrategyId|exchange||0 with an empty id list and
                    // ends it with the delimiter's first character.
                    sbUnSubscribeData.Append(this.TradeId).Append("|").Append(strategyId).Append("|")
                            .Append(finalList.ExchangeID).Append("|").Append(string.Empty).Append("|")
                            .Append("0") .Append(Constants.RecordDelimiter.ElementAt(0));
                }
                return Tuple.Create(sbUnSubscribeData.ToString(), iCount);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.FireLogEvent("[GetInActiveSelectedStock]", ex);
                // On any failure, callers get an empty record string and a count of zero.
                return Tuple.Create(string.Empty, 0);
            }
        
        }
        /// <summary>
        /// To Set selected.
        /// </summary>
        public override bool? IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Assigning the same value returns here, which also ends the re-entrant assignment
                // further down.
                if (isChecked == value) return;
                
                this.NotifyPropertyChanged("IsChecked", ref isChecked, value);

                // Hands the value to the parent group when there is one; otherwise the indexes are
                // updated from this strategy.
                if (this.Parent != null)
                    this.Parent.IsChecked = value;
                else if (this.Indexes != null)
                    this.UpdateIndexes(this, this);
                
                // Re-assigns so that a null never stays stored. A null is first stored and
                // propagated, then this line sets false and propagates again. For true or false,
                // the re-entry returns at the equality check.
                if (isChecked == true)
                    this.IsChecked = true;
                else
                    this.IsChecked = false;
            }
        }
        public void ResetStrategyDataByCoreData()
        {
            // Replaces the lists built by the constructor and AddIndex with the ones
            // StrategyMasterDatas holds for strategyId.
            base.Indexes = StrategyMasterDatas.Reference.GetStrategyIndexesByStrategyId(strategyId);
            this.ScripDetails = StrategyMasterDatas.Reference.GetUniqueScripsByStrategyId(strategyId);
        }

        public int AssetId { get; set; }
        public int ExchangeId { get; set; }
        public int StrategyOrder { get; set; }
        public string AllowedScrips { get; set; }

        /// <summary>
        /// The subscribed products: asset, exchange, product id, series, year and contract month (seconds).
        /// </summary>
        public List<string[]> SubscriptionSetList = new List<string[]>();

        /// <summary>
        /// Takes the strategy id and the master's trade for it.
        /// </summary>
        public void UpdateStrategy(int strategyId)
        {
            StrategyId = strategyId;
            // The id is set first because the master lookup reads StrategyId.
            UpdateFromAllStrategy();
        }

        /// <summary>
        /// Takes trade, name and order again from the strategy master of StrategyId, when there is one.
        /// </summary>
        public void UpdateFromAllStrategy()
        {
            StrategyMaster master = StrategyMasterDatas.Reference.GetStrategybyStrategyID(StrategyId);
            // When no master exists for the id, trade, name and order keep their current values.
            if (master == null)
                return;
            TradeId = master.TradeId;
            // Goes through the StrategyName setter, so a DisplayName change is raised too. The
            // master's order is stored in StrategyOrder, not DisplayOrder.
            StrategyName = master.StrategyName;
            StrategyOrder = master.StrategyOrder;
        }

        /// <summary>
        /// A scrip's selection changed under one of the strategy's indexes: the shown count follows.
        /// </summary>
        public void GetSelectedInformation(string source)
        {
            FirePropChanged("DisplayName");
        }
    }
}
