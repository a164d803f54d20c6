/*
 * Stores square-off entries per research master ID under a lock on cm, and routes scrip
 * subscription requests from the research screens to the co callback. The static methods remove,
 * read, test and clear those entries. SendSubscriptionForStockIdeas records scrips per tool window
 * in DicScripItems and passes only new ones to RaiseScripRequest, which drops duplicates before
 * calling co. ProcessSubscripUnSubscription and ProcessAllSubscripUnSubscription fill cn under its
 * own lock. SerializeResearchData and DeleteResearchData pick ck or cj by account type and pass
 * that name to each research object and then to the user object.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        #region Function for handling Res Square  off data

        /// <summary>
        /// Removes the entry for one scrip under a research master ID and drops the ID once its
        /// list is empty. For example, if "R1" holds scrips A, A and B, removing A leaves A and B.
        /// Removing the last one also removes "R1".
        /// </summary>
        public static void RemoveSqrOffData(string researchMasterID, string scripCode)
        {
            try
            {
                // The lookup, removal and empty check run under one lock, so no other locked
                // caller sees a half-updated list. The lock is released even if an exception is
                // thrown inside it.
                lock (cm)
                {
                    if (cm.ContainsKey(researchMasterID))
                    {
                        // The query is deferred. It runs once for Count() and again for
                        // ElementAt(0), both before anything is removed, so the two runs agree.
                        IEnumerable<ResSqOffData> dataItem = from item in cm[researchMasterID] where item.ScripCode == scripCode select item;

                        if (dataItem.Count() > 0)
                        {
                            // Only the first matching entry is removed. Further entries with the
                            // same ScripCode stay.
                            bool IsSuccess = cm[researchMasterID].Remove(dataItem.ElementAt(0));
                        }


                        // This also runs when nothing matched, so an ID whose list was already
                        // empty is removed as well.
                        if (cm[researchMasterID].Count == 0)
                        {
                            bool Issuccess = cm.Remove(researchMasterID);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller gets no sign that the
                // removal failed.
                GeneralEvents.Reference.PublishErrorLog(null, "ResearchMaster" + ".RemoveSqrOffData" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the ID is unknown, so callers must check for null
        /// before reading.
        /// </summary>
        public static List<ResSqOffData> GetSqrOffData(string researchMasterID)
        {
            lock (cm)
            {
                if (cm.ContainsKey(researchMasterID))
                {
                    return cm[researchMasterID];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True only when the ID is present and its list has at least one entry. An ID mapped to an
        /// empty list counts as having no data.
        /// </summary>
        public static bool IsSqrOffData(string researchMasterID)
        {
            lock (cm)
            {
                if (cm.ContainsKey(researchMasterID))
                {
                    if (cm[researchMasterID].Count == 0)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True only when the ID has a non-empty list and at least one entry whose ResearchChildID
        /// equals researchChildID. The string comparison is exact.
        /// </summary>
        public static bool IsSqrOffDetailData(string researchMasterID, string researchChildID)
        {
            lock (cm)
            {
                if (cm.ContainsKey(researchMasterID))
                {
                    if (cm[researchMasterID].Count == 0)
                    {
                        return false;
                    }

                    if ((from item in cm[researchMasterID] where item.ResearchChildID == researchChildID select item).Count() > 0)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        public static void DisposeSqrOffData()
        {
            try
            {
                // Clears the whole store, so square-off data for every research
                // product is discarded.
                lock (cm)
                {
                    cm.Clear();
                }

            }
            catch (Exception ex)
            {
                // A failure while clearing is logged and not rethrown.
                GeneralEvents.Reference.PublishErrorLog(null, "ResearchMaster" + ".DisposeSqrOffData" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        #endregion

        /// <summary>
        /// Replaces the contents of cn with the given items and sends a copy of them to co, if co
        /// is set.
        /// </summary>
        public void ProcessSubscripUnSubscription(ObservableCollection<MarketWatchItem> tempScripReqList, bool isSubscrib)
        {
            try
            {
                List<MarketWatchItem> request = null;
                lock (cn)
                {
                    // Clearing first discards anything ProcessAllSubscripUnSubscription appended
                    // earlier. Only the items passed in here are sent.
                    cn.Clear();
                    // Fills the list with the items of the incoming collection. Later changes
                    // to that ObservableCollection do not reach the request below.
                    cn.AddRange(tempScripReqList);
                    // ToList makes a new list while the lock is held. co receives that copy, not
                    // cn.
                    request = cn.ToList<MarketWatchItem>();
                }


                // An empty input sends nothing, so co is never called with an empty list from
                // here.
                if (request.Count > 0)
                {
                    if (co != null)
                    {
                        // co is called after the lock on cn is released, so it can run without
                        // blocking other users of cn.
                        co(request, isSubscrib);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorLog(this, "ResearchMaster" + ".ProcessSubscripUnSubscription" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        /// <summary>
        /// Appends the subscription list of one research object to cn, chosen by product type and,
        /// for some product types, by tool window name. Unlike ProcessSubscripUnSubscription it
        /// does not clear cn, and it does not call co.
        /// </summary>
        public void ProcessAllSubscripUnSubscription(string ToolWndwName, string researchProductType)
        {
            try
            {
                // A null researchProductType matches no branch and adds nothing.
                lock (cn)
                {
                    // string.Equals is an exact, case-sensitive match, so "currintraday" would
                    // match nothing.
                    if (researchProductType != null && researchProductType.Equals("CurrIntraDay"))
                    {
                        // The window name selects one of three objects for this product type. A
                        // name that matches none of them adds nothing for it.
                        if (ToolWndwName != null && ToolWndwName.Equals("IntradayControl"))
                        {
                            cn.AddRange(objResIntraday.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("IntradayCommControl"))
                        {
                            cn.AddRange(objResIntradayComm.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("CurrencyIntraday"))
                        {
                            cn.AddRange(objCurrIntraday.GetSubscriptionList());
                        }
                    }

                    if (researchProductType != null && researchProductType.Equals("DeliveryBTST"))
                    {
                        cn.AddRange(objResBTST.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("DeliveryMonthlyCloser"))
                    {
                        cn.AddRange(objResMID.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("CurrMomentum"))
                    {
                        if (ToolWndwName != null && ToolWndwName.Equals("MomentumControl"))
                        {
                            cn.AddRange(objResMomentum.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("MomentumCommControl"))
                        {
                            cn.AddRange(objResMomentumComm.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("CurrencyMomentum"))
                        {
                            cn.AddRange(objCurrMomentum.GetSubscriptionList());
                        }

                    }

                    if (researchProductType != null && researchProductType.Equals("CommDTC"))
                    {
                        cn.AddRange(objResCommDTC.GetSubscriptionList());
                    }


                    if (researchProductType != null && researchProductType.Equals("CurrSmartChart"))
                    {
                        if (ToolWndwName != null && ToolWndwName.Equals("PositionalControl"))
                        {
                            cn.AddRange(objResPositional.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("PositionalCommControl"))
                        {
                            cn.AddRange(objResPositionalComm.GetSubscriptionList());
                        }

                        if (ToolWndwName != null && ToolWndwName.Equals("CurrencyPositional"))
                        {
                            cn.AddRange(objCurrSmartChart.GetSubscriptionList());
                        }
                    }

                    if (researchProductType != null && researchProductType.Equals("AlphaDelivery"))
                    {
                        cn.AddRange(objResAlphaDelivery.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("HotChocolates"))
                    {
                        cn.AddRange(objResHotChocolates.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("SmartTradeIdeas"))
                    {
                        cn.AddRange(objResSmartTradeIdeas.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("SmartTrade250"))
                    {
                        cn.AddRange(objResSmartTrade250.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("SmartTrade500"))
                    {
                        cn.AddRange(objResSmartTrade500.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("SmartTradeMega"))
                    {
                        cn.AddRange(objResSmartTradeMega.GetSubscriptionList());
                    }


                    if (researchProductType != null && researchProductType.Equals("StocksAndIdeas"))
                    {
                        cn.AddRange(objResStockIdeas.GetSubscriptionList());
                    }

                    if (researchProductType != null && researchProductType.Equals("PositionalCalls"))
                    {
                        // This product type takes its list from InitilizeScripRequestList instead
                        // of GetSubscriptionList, as do NiftyDerivStrategy, InterCommSpread,
                        // NiftyPairTrading, CrossCurrency and OptionStrategy below.
                        cn.AddRange(objResDeliverySeries.InitilizeScripRequestList());
                    }

                    if (researchProductType != null && researchProductType.Equals("FAndO"))
                    {
                        cn.AddRange(objResNiftyDerivatives.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("NiftyDerivStrategy"))
                    {
                        cn.AddRange(objResNiftyDerivStrategy.InitilizeScripRequestList());
                    }
                    if (researchProductType != null && researchProductType.Equals("InterCommSpread"))
                    {
                        cn.AddRange(objResInterCommSpread.InitilizeScripRequestList());
                    }
                    if (researchProductType != null && researchProductType.Equals("NiftyPairTrading"))
                    {
                        cn.AddRange(objResNiftyPairTrading.InitilizeScripRequestList());
                    }
                    if (researchProductType != null && researchProductType.Equals("DerivativeIdea"))
                    {
                        cn.AddRange(objResDerivativeIdea.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("CurrPositional"))
                    {
                        cn.AddRange(objCurrPositional.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("Directional"))
                    {
                        cn.AddRange(objDirectional.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("SpecialResearch"))
                    {
                        cn.AddRange(objSpecialResearch.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("CrossCurrency"))
                    {
                        cn.AddRange(objCrossCurrency.InitilizeScripRequestList());
                    }
                    if (researchProductType != null && researchProductType.Equals("Options"))
                    {
                        cn.AddRange(objOptions.GetSubscriptionList());
                    }
                    if (researchProductType != null && researchProductType.Equals("OptionStrategy"))
                    {
                        cn.AddRange(objOptionStrategy.InitilizeScripRequestList());
                    }


                    if (researchProductType != null && researchProductType.Equals("PremiumTechnicalView"))
                    {
                        cn.AddRange(objResPremiumTechnicalView.GetSubscriptionList());
                    }
                }
            }
            catch (Exception ex)
            {
                // The logged method name here is the one used by ProcessSubscripUnSubscription.
                GeneralEvents.Reference.PublishErrorLog(this, "ResearchMaster" + ".ProcessSubscripUnSubscription" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        /// <summary>
        /// This method is responsible to send Subscription Request to OS.
        /// </summary>
        /// <param name="marketwatchitems">Indicates the List of Scrip Map to be sent for Subscription/UnSubscription.</param>
        /// <param name="isSubsribe">Indicates whether the Reqquest has to taken as Subscription Or UnSubscription.</param>
        public void RaiseScripRequest(List<MarketWatchItem> marketwatchitems, bool isSubsribe)
        {
            // Keeps the first item for each ExchangeCode and Token pair. For example, three items
            // where two share an exchange code and token give two items. A null list makes the
            // query throw, and this method does not catch it.
            var ScripItems = from item in marketwatchitems
                             group item by new { item.ExchangeCode, item.Token } into itemGroup
                             select itemGroup.First();

            // The grouping is deferred and runs twice, once for Count() and once for ToList().
            if (ScripItems.Count() > 0)
            {
                if (co != null)
                {
                    co(ScripItems.ToList<MarketWatchItem>(), isSubsribe);
                }
            }
        }

        /// <summary>
        /// Wraps one item in a new list and sends it without the duplicate filtering that
        /// RaiseScripRequest applies.
        /// </summary>
        public void RaiseSingleScripRequest(MarketWatchItem marketwatchitems, bool isSubsribe)
        {
            List<MarketWatchItem> ScripItems = new List<MarketWatchItem>();
            ScripItems.Add(marketwatchitems);
            if (co != null)
            {
                co(ScripItems, isSubsribe);
            }
        }

        /// <summary>
        /// This function is responsible to send the subscription request form each and ever research section(screen) in TT.
        /// </summary>
        public void SendSubscriptionForStockIdeas(string sToolWndName, List<MarketWatchItem> lstMWItem)
        {

            try
            {
                List<MarketWatchItem> tempMWItem = null;

                // TryGetValue leaves tempMWItem null when the window has no entry, and that case
                // goes to the else branch.
                DicScripItems.TryGetValue(sToolWndName, out tempMWItem);

                if (tempMWItem != null && tempMWItem.Count > 0)
                {
                    // Removes matches from the caller's own lstMWItem, so the caller's list is
                    // shorter when this method returns.
                    for (int i = 0; i < tempMWItem.Count; i++)
                    {

                        // Matches on Token and exchange code. An incoming item is
                        // dropped when the same scrip is already held for this window.
                        MarketWatchItem MyMarketWatchItemList = lstMWItem.FirstOrDefault(MWINFO => MWINFO.Token == tempMWItem[i].Token && MWINFO.ExchangeCode == tempMWItem[i].ExchangeCode);
                        if (MyMarketWatchItemList != null)
                        {
                            // Here the dictionary and list has the values for the current token
                            lstMWItem.Remove(MyMarketWatchItemList);
                        }
                    }

                    // When every incoming scrip is already held, nothing is stored or sent.
                    if (lstMWItem.Count > 0)
                    {
                        // The new scrips are added to the same list the dictionary already holds.
                        // The assignment that follows stores that same list again.
                        tempMWItem.AddRange(lstMWItem);
                        DicScripItems[sToolWndName] = tempMWItem;

                        // Only the new scrips go out, and RaiseScripRequest also drops duplicates
                        // among them.
                        RaiseScripRequest(lstMWItem, true);
                    }
                }
                else
                {
                    // The dictionary has no values or null/empty values for this window
                    if (lstMWItem.Count > 0)
                    {
                        // A copy is stored, so later changes to the caller's list do not change
                        // what is held for the window.
                        tempMWItem = lstMWItem.ToList<MarketWatchItem>();
                        DicScripItems[sToolWndName] = tempMWItem;
                        RaiseScripRequest(tempMWItem, true);
                    }
                }

            }
            catch (Exception ex)
            {

                // A null lstMWItem or a failure in co ends up here. It is logged, and any partial
                // update to DicScripItems stays in place.
                GeneralEvents.Reference.PublishErrorLog(this, "ResearchMaster" + ".SendSubscriptionForStockIdeas" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        /// <summary>
        /// This function is responsible to Save the TTResearch configuration settings.
        /// </summary>
        public void SerializeResearchData()
        {
            try
            {
                var fileName = string.Empty;
                // The check is an exact, case-sensitive match on "demo". Any other account type
                // uses cj.
                if (App.GetUser().AccountType == "demo")
                {
                    fileName = ck;
                }
                else
                {
                    fileName = cj;
                }

                // All calls share one try block, so an exception from one object skips every
                // object after it and the user data as well.
                this.objResIntraday.SerializeData(fileName);
                this.objResIntradayComm.SerializeData(fileName);
                this.objResBTST.SerializeData(fileName);
                this.objResMID.SerializeData(fileName);
                this.objResPositional.SerializeData(fileName);
                this.objResPositionalComm.SerializeData(fileName);
                this.objResMomentum.SerializeData(fileName);
                this.objResMomentumComm.SerializeData(fileName);
                this.objResPremiumTechnicalView.SerializeData(fileName);
                this.objResHotChocolates.SerializeData(fileName);
                this.objResSmartTradeIdeas.SerializeData(fileName);
                this.objResSmartTrade250.SerializeData(fileName);
                this.objResStockIdeas.SerializeData(fileName);
                this.objResDeliverySeries.SerializeData(fileName);
                this.objResNiftyDerivatives.SerializeData(fileName);
                this.objResSmartTrade500.SerializeData(fileName);
                this.objResSmartTradeMega.SerializeData(fileName);
                this.objResNiftyDerivStrategy.SerializeData(fileName);
                this.objResInterCommSpread.SerializeData(fileName);
                this.objResNiftyPairTrading.SerializeData(fileName);
                this.objResDerivativeIdea.SerializeData(fileName);
                this.objResCommDTC.SerializeData(fileName);
                this.objResAlphaDelivery.SerializeData(fileName);
                this.objCurrPositional.SerializeData(fileName);
                this.objDirectional.SerializeData(fileName);
                this.objSpecialResearch.SerializeData(fileName);
                this.objCrossCurrency.SerializeData(fileName);
                this.objOptions.SerializeData(fileName);
                this.objOptionStrategy.SerializeData(fileName);
                this.objCurrIntraday.SerializeData(fileName);
                this.objCurrMomentum.SerializeData(fileName);
                this.objCurrSmartChart.SerializeData(fileName);

                // The user's modified data is written last, with the same file name as the
                // research objects.
                App.GetUser().SerializeModifiedData(fileName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorLog(null, "ResearchMaster" + "SerializeResearchData" + ex.Message + "\n " + ex.StackTrace);

            }
        }

        /// <summary>
        /// This function is responsible to Remove the TTResearch configuration settings.
        /// </summary>
        public void DeleteResearchData()
        {
            try
            {

                var fileName = string.Empty;
                // The file name is chosen the same way as in SerializeResearchData, so deletion
                // targets the name used when saving for this account type.
                if (App.GetUser().AccountType == "demo")
                {
                    fileName = ck;
                }
                else
                {
                    fileName = cj;
                }

                // The objects are handled in the same order as when saving. An exception stops the
                // remaining deletes, including the user's data.
                this.objResIntraday.DeleteData(fileName);
                this.objResIntradayComm.DeleteData(fileName);
                this.objResBTST.DeleteData(fileName);
                this.objResMID.DeleteData(fileName);
                this.objResPositional.DeleteData(fileName);
                this.objResPositionalComm.DeleteData(fileName);
                this.objResMomentum.DeleteData(fileName);
                this.objResMomentumComm.DeleteData(fileName);
                this.objResPremiumTechnicalView.DeleteData(fileName);
                this.objResHotChocolates.DeleteData(fileName);
                this.objResSmartTradeIdeas.DeleteData(fileName);
                this.objResSmartTrade250.DeleteData(fileName);
                this.objResStockIdeas.DeleteData(fileName);
                this.objResDeliverySeries.DeleteData(fileName);
                this.objResNiftyDerivatives.DeleteData(fileName);
                this.objResSmartTrade500.DeleteData(fileName);
                this.objResSmartTradeMega.DeleteData(fileName);
                this.objResNiftyDerivStrategy.DeleteData(fileName);
                this.objResInterCommSpread.DeleteData(fileName);
                this.objResNiftyPairTrading.DeleteData(fileName);
                this.objResDerivativeIdea.DeleteData(fileName);
                this.objResCommDTC.DeleteData(fileName);
                this.objResAlphaDelivery.DeleteData(fileName);
                this.objCurrPositional.DeleteData(fileName);
                this.objDirectional.DeleteData(fileName);
                this.objSpecialResearch.DeleteData(fileName);
                this.objCrossCurrency.DeleteData(fileName);
                this.objOptions.DeleteData(fileName);
                this.objOptionStrategy.DeleteData(fileName);
                this.objCurrIntraday.DeleteData(fileName);
                this.objCurrMomentum.DeleteData(fileName);
                this.objCurrSmartChart.DeleteData(fileName);
                App.GetUser().DeleteModifiedData(fileName);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller cannot tell whether all
                // deletes ran.
                GeneralEvents.Reference.PublishErrorLog(null, "ResearchMaster" + "DeleteResearchData" + ex.Message + "\n " + ex.StackTrace);

            }
        }

    }

}
