/*
 * Builds and holds the strategy tree for one product and tracks which part of it is selected for
 * display. Setting ProductID runs LoadStrategiesForProduct, which rebuilds StrategyGroups from the
 * StrategyManager masters: one StrategyGroup per trade master entry, each holding Strategy objects
 * whose Index children are filled from the ATC masters, the market data scrip masters and the best
 * strategy scrips. Selection flows in one direction: the BLLEvents callback sets
 * SelectedStrategyGrp, which refreshes Indexes, and SelectedIndex in turn refreshes Scrips.
 * ApplytoallStrategy copies scrip selections from the selected strategy to the others, and
 * CancelEdit clears every selection before handing off to StrategyManager.DeInitializeStrategies.
 * Exceptions in these methods are reported through GeneralEvents.Reference.OnException and are not
 * rethrown.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyRepository.Models;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.StrategyRepository
{
    [Serializable]
    public class StrategySettingsVM : Notifier 
    {
        /// <summary>
        /// Backing field of SelectedStrategyGrp; null means no group is selected, and Indexes and
        /// ApplytoallStrategy read it directly and bail out on null.
        /// </summary>
        StrategyGroup strategyGrp;
        /// <summary>
        /// Created once; the load clears and refills this same instance, so bound views follow the
        /// changes through collection notifications and the private setter is not needed for
        /// reloads.
        /// </summary>
        private ObservableCollection<StrategyGroup> strategyGroups = new ObservableCollection<StrategyGroup>();
        /// <summary>
        /// Filter passed to the strategy master lookup and to the match against existing
        /// strategies; it stays 0 until ProductID is set.
        /// </summary>
        int productID = 0;

        public StrategySettingsVM()
        {
           // The assignment replaces whatever handler was stored before, so selection changes
           // reach the instance constructed last.
           BLLEvents.OnSelectionChangedArgs = OnSelectionChangedMeth;
        }

        /// <summary>
        /// Selecting a group makes it the current one, while any deselection clears the current
        /// group, even when the deselected group is not the one currently selected.
        /// </summary>
        void OnSelectionChangedMeth(StrategyGroup SelectedStrategy, bool IsSelected)
        {
            try
            {
                if (IsSelected)
                    SelectedStrategyGrp = SelectedStrategy;
                else
                    SelectedStrategyGrp = null;
            }
            catch (Exception ex)
            {
                // Failures are reported here and the selection is left as it was before the call.
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(ex));
            }
         }                        
        public ObservableCollection<StrategyGroup> StrategyGroups 
        {
            get { return strategyGroups; }
            // Raises the change only when the whole collection is replaced, not when its contents
            // change.
            private set { strategyGroups = value; NotifyPropertyChanged("StrategyGroups"); }
        }

        public int ProductID
        {
            get { return productID; }
            // Every set triggers a full load, which replaces the groups in StrategyGroups.
            set { productID = value; LoadStrategiesForProduct(); }
        }

        /// <summary>
        /// Derived from the selected group's SelectedStrategy, with no backing field, so the
        /// SelectedStrategyGrp setter raises "Indexes" to make views re-read it; null when either
        /// the group or its strategy is missing.
        /// </summary>
        public List<CheckItemBase> Indexes
        {

            get
            {
                if (strategyGrp == null)
                    return null;

                if (strategyGrp.SelectedStrategy == null)
                    return null;

                return strategyGrp.SelectedStrategy.Items;
            }
        }

        private Index selectedIndex;
        public Index SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // The generic helper receives the backing field by ref, so storing the value and
                // notifying happen in one call.
                NotifyPropertyChanged<Index>("SelectedIndex", ref selectedIndex, value);
                // Scrips is computed from selectedIndex, so it must be re-announced each time the
                // index changes.
                NotifyPropertyChanged("Scrips");
            }
        }

        private Scrip selectedScrip;
        public Scrip SelectedScrip
        {
            get { return selectedScrip; }
            set
            {
                NotifyPropertyChanged<Scrip>("SelectedScrip", ref selectedScrip, value);
            }
        }

        /// <summary>
        /// Returns the selected index's own collection, or null when no index is selected; it has
        /// no backing field of its own.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Scrip> Scrips
        {
            get
            {
                if (selectedIndex == null)
                    return null;
                
                return selectedIndex.Scrips;
            }
        }

       
        public StrategyGroup SelectedStrategyGrp
        {
            get { return strategyGrp; }
            set
            {
                // Indexes depends on this field, so it is notified right after the field is
                // updated.
                NotifyPropertyChanged<StrategyGroup>("SelectedStrategyGrp", ref strategyGrp, value);
                NotifyPropertyChanged("Indexes");
            }
        }

        DisplaySettings displaySettings = new DisplaySettings();
        /// <summary>
        /// Unlike the other properties, replacing the settings object raises no change
        /// notification.
        /// </summary>
        public DisplaySettings DisplaySetting
        {
            get { return displaySettings; }
            set { displaySettings = value; }
        }

        /// <summary>
        /// Rebuild in two passes: first every group and its strategies are created and linked, then
        /// the StrategyHelper loaders run over the finished groups. A strategy can appear under
        /// several groups; only the first time it is met are its indexes and scrips loaded, and
        /// later groups share the same object.
        /// </summary>
        private void LoadStrategiesForProduct()
        {
            try
            {


                var TradeMaster = StrategyManager.GetTradeMaster(StrategyManager.GetStrategyMaster());
                // Returning before the Clear keeps the previously loaded groups when no trade
                // master is available.
                if (TradeMaster == null)
                    return;

                strategyGroups.Clear();

                foreach (var tmster in TradeMaster)
                {

                    StrategyGroup SGroup = null;


                    // Every rebuilt group starts unselected, so any earlier selection state on
                    // groups is not carried over.
                    SGroup = new StrategyGroup
                                          {
                                              GroupId = StrategyHelper.GetTradeMasterId(tmster),
                                              GroupName = StrategyHelper.GetTradeMasterName(tmster),
                                              isSelected = false
                                          };

                    // Strategy masters are narrowed to the new group's subgroup id and the current
                    // productID.
                    var stratmstres = StrategyManager.GetStrategyMaster(StrategyManager.GetStrategyMaster(), StrategyHelper.GetSubGroupId(SGroup), productID);
                    foreach (var startmst in stratmstres)
                    {

                        Strategy StratGroup;


                        // A strategy with the same StrategyId and productID from
                        // StrategyManager.GetStrategies is reused instead of building a second
                        // object for it.
                        StratGroup = StrategyManager.GetStrategies(StrategyManager.GetStrategyMaster()).FirstOrDefault(obj => obj.StrategyId == startmst.StrategyId && obj.ProductId == productID);


                        bool isNewStrategy = StratGroup == null;
                        if (isNewStrategy)
                        {
                            // Parent is set to the subgroup id of the group that first creates the
                            // strategy; groups that meet it later do not change it.
                            StratGroup = new Strategy(startmst.ProductId)
                            {
                                StrategyId = startmst.StrategyId,
                                isSelected = false,
                                StrategyName = startmst.StrategyName,
                                Parent = StrategyHelper.GetSubGroupId(SGroup),
                                Name = StrategyManager.GetStrategyDisplayName(StrategyManager.GetStrategyMaster(), startmst.StrategyId),
                                SubscriptionStrings = StrategyHelper.GetSubscription(StrategyManager.GetStrategyMaster(), productID, startmst.StrategyId)

                            };
                        }
                        else
                        {   // For Outside Loop already addeded Items...On Les visibility
                            StrategyHelper.toVisible(StratGroup.Items);
                            StratGroup.isVisible = false;
                        }

                        // The link is kept both ways, so a shared strategy lists every group it
                        // was added to in Groups, and each of those groups lists the strategy.
                        StratGroup.Groups.Add(SGroup);
                        SGroup.AddItem(StratGroup);

                        // Loading only new strategies keeps a reused strategy from getting its
                        // indexes and scrips added a second time.
                        if (isNewStrategy)
                        {
                            // The ATC indexes are loaded first, so the best strategy index added
                            // next is placed after them and can reuse the Scrip objects they
                            // already put into UniqueScrips.
                            LoadScripsForStrategy(StratGroup);
                            LoadBestStrategyScrips(StratGroup);
                        }
                    }

                    // The group is published to the collection only after all of its strategies
                    // are attached.
                    strategyGroups.Add(SGroup);
                }


                // Runs only after every group exists, so the helpers see the complete set of
                // groups and their shared strategies.
                foreach (var item in strategyGroups)
                {
                    // The foreach casts each item to Strategy, so group items are expected to be
                    // strategies only.
                    foreach (Strategy strats in item.Items)
                    {
                        StrategyHelper.LoadScripsForOthers(strats);
                    }

                    StrategyHelper.LoadScripsForGroup(item);

                }

              

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

        /// <summary>
        /// Adds one extra LightGray Index, named after the strategy's display name, holding the
        /// best strategy scrips for this product and strategy. Scrips are matched against
        /// UniqueScrips by name, ignoring case, together with the exec id, so the same Scrip object
        /// can sit in several indexes and a selection made through one shows in all. Example:
        /// UniqueScrips holds "Abc" with ExecId 1; a best scrip "ABC" with exec id 1 adds that
        /// existing object, while "ABC" with exec id 2 creates and registers a new Scrip.
        /// </summary>
        private void LoadBestStrategyScrips(Strategy StratGroup)
        {
            try
            {
                IList<BestStrategyScrip> lastChildBest = StrategyManager.GetBestStrategyScrips(StrategyManager.GetStrategyMaster(), StratGroup.ProductID, StratGroup.StrategyId);

                // With an empty result no index is added at all, rather than an empty one.
                if (lastChildBest.Count() > 0)
                {

                    Index ScripIndex = new Index();
                    ScripIndex.ColorCode = "LightGray";
                    ScripIndex.IndexName = StrategyHelper.GetStrategyDisplayName(StrategyManager.GetStrategyMaster(), StratGroup);


                    foreach (BestStrategyScrip scripC in lastChildBest)
                    {


                        Scrip lastChildscrip = StratGroup.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == StrategyHelper.GetScripName(scripC).ToUpper() && StrategyHelper.GetScripNameExecId(scripC) == ss.ExecId);
                        if (lastChildscrip == null)
                        {
                            Scrip StrategyScrip = new Scrip();
                            StrategyScrip.ScripName = StrategyHelper.GetScripName(scripC);
                            StrategyScrip.ExecId = StrategyHelper.GetScripNameExecId(scripC);
                            lastChildscrip = StrategyScrip;
                            StratGroup.UniqueScrips.Add(lastChildscrip);
                            ScripIndex.AddScrip(lastChildscrip);
                        }
                        else
                            ScripIndex.AddScrip(lastChildscrip);

                    }

                    // The index is attached only after it has been filled.
                    StratGroup.AddItem(ScripIndex);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

        /// <summary>
        /// For every ATC master entry, whose key is an exec code, each partial ATC index is mapped
        /// to a display name, merged into the strategy's Index of that name (created if absent),
        /// and filled with scrips chosen by the exec code. Scrips are shared across indexes through
        /// UniqueScrips, matched by name ignoring case and by ExecId.
        /// </summary>
        private void LoadScripsForStrategy(Strategy StratGroups)
        {
            ATCMaster Atc;
            ATCIndex AtIndex;
            foreach (KeyValuePair<string, ATCMaster> EatcMaster in StrategyManager.GetStrategyMaster().dicATCMaster)
            {
                // The try sits inside the loop, so a failure in one ATC master is reported and the
                // remaining masters are still processed.
                try
                {
                    int ExecId;
                    Index childIndex = null;

                    Atc = EatcMaster.Value;

                    ExecId = StrategyManager.GetAtcScrips(StrategyManager.GetStrategyMaster(), EatcMaster.Key);

                    foreach (var aIndex in Atc.PartialATCIndex)
                    {
                        AtIndex = aIndex;

                        string ScripType;

                        ScripType = AtIndex.IndexName;

                        // The "ALL" test comes first, so an "ALL" index becomes "INDEX" even under
                        // the currency or BF/NF keys.
                        if (ScripType == "ALL")
                        {
                            ScripType = "INDEX";
                        }
                        else if (EatcMaster.Key == ATCValidations.EXECID_CD_FUT || EatcMaster.Key == ATCValidations.EXECID_CD_OPT)
                        {
                            ScripType = IndicesNames.BCNCs;
                        }
                        else if (EatcMaster.Key ==ATCValidations.EXECID_BF ||EatcMaster.Key==ATCValidations.EXECID_NF)
                        {
                            ScripType = IndicesNames.BFNFs;
                        }

                        CheckItemBase isIndexAvailable;

                        // Each item is cast to Index for the name test, so every item in a
                        // strategy's Items is expected to be an Index at this point.
                        isIndexAvailable = StratGroups.Items.FirstOrDefault(s => ((Index)s).IndexName == ScripType) as Index;
                        //Add if Index not available and Add Scrips to it
                        if (isIndexAvailable == null)
                        {
                            childIndex = new Index();
                            StratGroups.AddItem(childIndex);
                        }
                        else
                            childIndex = isIndexAvailable as Index;


                        // Name and color are written on every pass, so when several ATC indexes
                        // merge into one Index, the last one's ScripCode becomes its ColorCode.
                        childIndex.IndexName = ScripType;
                        childIndex.ColorCode = AtIndex.ScripCode;
                        if (EatcMaster.Key == ATCValidations.EXECID_BC)
                        {

                            // ScripCode is matched with Contains, a substring test, and the
                            // results are sorted by ScripName so scrips are added in alphabetical
                            // order.
                            IEnumerable<CashScripMaster> BCScripMst = from bc in MarketData.BCScripmaster.Values.Where
                                                                        ((s) => s.ScripCode.Contains(AtIndex.ScripCode))
                                                                      orderby bc.ScripName select bc;
                            foreach (CashScripMaster CashSM in BCScripMst)
                            {
                                // The same name, ignoring case, with the same ExecId reuses the
                                // registered Scrip; otherwise a new one is created and registered
                                // before being added.
                                Scrip isScripavb = StratGroups.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == CashSM.ScripName.ToUpper() && ss.ExecId == ExecId);

                                if (isScripavb == null)
                                {
                                    Scrip sScripName = new Scrip();
                                    sScripName.ScripName = CashSM.ScripName;
                                    sScripName.ExecId = ExecId;
                                    isScripavb = sScripName;
                                    StratGroups.UniqueScrips.Add(isScripavb);
                                    childIndex.AddScrip(isScripavb);

                                }
                                else
                                    childIndex.AddScrip(isScripavb);

                            }
                        }
                        else if (EatcMaster.Key == ATCValidations.EXECID_NC)
                        {
                            IEnumerable<CashScripMaster> NCScripMst = null;

                            // Same substring filter and name ordering as the BC branch, but read
                            // from the NC cash master.
                            NCScripMst = from nc in MarketData.NCScripmaster.Values.Where
                                             ((s) => s.ScripCode.Contains(AtIndex.ScripCode))
                                         orderby nc.ScripName select nc;


                            foreach (CashScripMaster CashSM in NCScripMst)
                            {
                                Scrip isScripavb = StratGroups.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == CashSM.ScripName.ToUpper() && ss.ExecId == ExecId);

                                if (isScripavb == null)
                                {
                                    Scrip sScripName = new Scrip();
                                    sScripName.ScripName = CashSM.ScripName;
                                    sScripName.ExecId = ExecId;
                                    isScripavb = sScripName;
                                    StratGroups.UniqueScrips.Add(isScripavb);
                                    childIndex.AddScrip(isScripavb);
                                }
                                else
                                    childIndex.AddScrip(isScripavb);
                            }

                        }
                        else if (EatcMaster.Key == ATCValidations.EXECID_NF)
                        {

                            IOrderedEnumerable<DerScripMaster> NFScripMst = null;

                            // The derivative master is ordered by Name, which is also the name
                            // given to the created scrips.
                            NFScripMst = from nF in MarketData.NFScripmaster.Values.Where
                                            ((s) => s.ScripCode.Contains(AtIndex.ScripCode))
                                         orderby nF.Name select nF;

                            // Only "ALL" indexes add derivative scrips; other index names under
                            // this key get the Index but no scrips from this branch.
                            if (AtIndex.IndexName == "ALL")
                            {
                                foreach (DerScripMaster DerSM in NFScripMst)
                                {
                                    Scrip isScripavb = StratGroups.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == DerSM.Name.ToUpper() && ss.ExecId == ExecId);

                                    if (isScripavb == null)
                                    {
                                        Scrip sScripName = new Scrip();
                                        sScripName.ScripName = DerSM.Name;
                                        sScripName.ExecId = ExecId;
                                        isScripavb = sScripName;
                                        StratGroups.UniqueScrips.Add(isScripavb);
                                        childIndex.AddScrip(isScripavb);
                                    }
                                    else
                                        childIndex.AddScrip(isScripavb);


                               }
                            }

                        }
                        else if (EatcMaster.Key == ATCValidations.EXECID_BF || EatcMaster.Key == ATCValidations.EXECID_NF)
                        {
                            // This branch adds a single scrip named after the ATC index itself
                            // rather than reading a market data master.
                            Scrip isScripavb = StratGroups.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == AtIndex.IndexName.ToUpper() && ss.ExecId == ExecId);

                            if (isScripavb == null)
                            {
                                Scrip sScripName = new Scrip();
                                sScripName.ScripName = AtIndex.IndexName;
                                sScripName.ExecId = ExecId;
                                isScripavb = sScripName;

                                StratGroups.UniqueScrips.Add(isScripavb);
                                childIndex.AddScrip(isScripavb);
                            }
                            else
                                childIndex.AddScrip(isScripavb);


                        }
                        else if (EatcMaster.Key == ATCValidations.EXECID_CD_FUT || EatcMaster.Key == ATCValidations.EXECID_CD_OPT)
                        {
                            IOrderedEnumerable<CurrencyScripMaster> CDScripMst = null;

                            // Currency scrips come from NRScripmaster with the same substring
                            // filter; as with the derivatives branch, only "ALL" indexes receive
                            // them.
                            CDScripMst = from nF in MarketData.NRScripmaster.Values.Where
                                           ((s) => s.ScripCode.Contains(AtIndex.ScripCode))
                                         orderby nF.Name select nF;


                            if (AtIndex.IndexName == "ALL")
                            {
                                foreach (CurrencyScripMaster DerSM in CDScripMst)
                                {
                                    Scrip isScripavb = StratGroups.UniqueScrips.FirstOrDefault(ss => ss.ScripName.ToUpper() == DerSM.Name.ToUpper() && ss.ExecId == ExecId);

                                    if (isScripavb == null)
                                    {
                                        Scrip sScripName = new Scrip();
                                        sScripName.ScripName = DerSM.Name;
                                        sScripName.ExecId = ExecId;
                                        isScripavb = sScripName;
                                        StratGroups.UniqueScrips.Add(isScripavb);
                                        childIndex.AddScrip(isScripavb);
                                    }
                                    else
                                        childIndex.AddScrip(isScripavb);

                                }
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
                }
            }
        }

      

        private void SetQty(int TradeQty)
        {
            try
            {
            }
            catch (Exception e)
            {

                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

        /// <summary>
        /// Requires both a selected group and a selected strategy, otherwise it does nothing. For
        /// every other strategy in all groups it marks as selected each scrip that matches a
        /// selected scrip of the source strategy by name, ignoring case, and by ExecId. It only
        /// sets selections and never clears them. Example: the source has "ABC"/ExecId 1 selected;
        /// a target scrip "abc"/1 becomes selected, while "abc"/2 is left alone.
        /// </summary>
        public void ApplytoallStrategy()
        {
            if (strategyGrp == null)
                return;

            if (strategyGrp.SelectedStrategy == null)
                return;

            try
            {


                foreach (StrategyGroup st in strategyGroups)
                {
                    foreach (CheckItemBase itms in st.Items)
                    {
                        // Items are expected to be strategies; the cast result is used without a
                        // null check.
                        Strategy selectStratgy = itms as Strategy;

                        // Reference comparison skips the source strategy, so its own selection is
                        // not reprocessed.
                        if (selectStratgy == strategyGrp.SelectedStrategy)
                            continue;

                        // The join matches on the upper-cased name only, and the following Where
                        // keeps the pairs whose exec ids also agree.
                        var collec = selectStratgy.UniqueScrips.Join
                                        (
                                             strategyGrp.SelectedStrategy.UniqueScrips.Where(ss => ss.isSelected == true),
                                             aa => aa.ScripName.ToUpper(),
                                             bb => bb.ScripName.ToUpper(),
                                             (aa, bb) => new { aa, bb }
                                        ).Where(cc => cc.aa.ExecId == cc.bb.ExecId).Select(selsss => selsss.aa);

                        foreach (Scrip scripp in collec)
                            scripp.isSelected = true;

                    }
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

        public void BeginEdit()
        {
            try
            {
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

        /// <summary>
        /// Every scrip selection in every strategy is cleared before
        /// StrategyManager.DeInitializeStrategies runs, and the flag is passed through to it
        /// unchanged.
        /// </summary>
        public void CancelEdit(bool isDisplaySettingsSettoOriginal)
        {
            try
            {

                foreach (StrategyGroup stGrp in strategyGroups)
                {
                    // Assumes each group item is a Strategy, as the load builds them.
                    foreach (Strategy sttrat in stGrp.Items)
                    {
                        var Collec = sttrat.UniqueScrips.Where(ss => ss.isSelected == true);

                        foreach (Scrip script in Collec)
                            script.isSelected = false;

                    }
                }

                StrategyManager.DeInitializeStrategies(StrategyManager.GetStrategyMaster(), isDisplaySettingsSettoOriginal);

                // Going through the property rather than the field raises the notifications for
                // both SelectedStrategyGrp and Indexes.
                SelectedStrategyGrp = null;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }



        public void EndEdit()
        {
            try
            {

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnException(this, ExceptionUtility.FormatException(e));
            }
        }

    }
}
