/*
 * Marks research calls as acted on or closed in the database, and queues general research items
 * for display. The two "acted" methods look up the call's category and call type from the master
 * research ID. They pass the ID to the matching per-category handler object and then flag the same
 * master ID as acted in the research feed. The child-ID variant first resolves the master ID from
 * the child ID. PlayResearch copies its arguments into a GenResearchData record and passes it to
 * GenResearchUpdate. Every method catches and logs its own exceptions, so callers never see a
 * failure.
 */
#region Using
using System;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
#endregion Using

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// Entry point when only a child research ID is known. After resolving the master ID, it
        /// runs the same category switch as MarkResCallAsActedByMasterID, so a category added to
        /// one switch must also be added to the other.
        /// </summary>
        public void MarkResCallAsActedByChildID(string ResearchUniqueID)
        {
            try
            {
                // Every later lookup, handler call and feed update uses the resolved master ID,
                // never the child ID passed in.
                string strMastResearchID = ResearchPlusFeed.GetMasterIDFromChildID(ConnectionString.NimbusDBConString, ResearchUniqueID);

                // When the master ID comes back null, the method logs and returns early, so
                // neither a handler nor the feed is marked for that child.
                if (EnumValidator.IsStringNull(strMastResearchID))
                {
                    GeneralEvents.Reference.Log(Log.Level.Error, this, "Trying to Act on A Null string");
                    return;
                }

                // The category picks the handler object. The call type is read only by the three
                // categories that split further into commodity, currency and equity variants.
                string researchCategory = ResearchPlus.GetResearchCategoryByID(ConnectionString.NimbusDBConString, strMastResearchID);
                
                string ResearchType = ResearchPlus.GetCallTypeFromID(ConnectionString.NimbusDBConString, strMastResearchID);

                // A null category skips the whole switch, but the feed is still marked as acted
                // below. A category that matches no case also drops through with no handler
                // called, because the switch has no default branch.
                if (null != researchCategory)
                {
                    switch (researchCategory)
                    {
                        case "intradaycash":
                            // The call type is matched by substring, and "Comm-" is tested before
                            // "Curr-". For example, "Comm-Gold" goes to the commodity handler,
                            // "Curr-USDINR" to the currency handler, and any other value such as
                            // "Cash-Buy" to the equity handler. A null call type here makes
                            // Contains throw, which the catch logs, and the feed update is then
                            // skipped.
                            if (ResearchType.Contains("Comm-"))
                                objResIntradayComm.MarkResCallAsAct(strMastResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrIntraday.MarkResCallAsAct(strMastResearchID);
                            else
                                objResIntraday.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "miditeration":
                            objResMID.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "belltosell":
                            objResBTST.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "positional":
                            // Same three-way split as intradaycash, routed to the momentum family
                            // of handlers.
                            if (ResearchType.Contains("Comm-"))
                                objResMomentumComm.MarkResCallAsAct(strMastResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrMomentum.MarkResCallAsAct(strMastResearchID);
                            else
                                objResMomentum.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "merabigguy":
                            objResCommDTC.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smarttechnicalview":
                            objResPremiumTechnicalView.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smartpositional":
                            // Same three-way split, but the currency branch goes to
                            // objCurrSmartChart rather than a handler named after positional.
                            if (ResearchType.Contains("Comm-"))
                                objResPositionalComm.MarkResCallAsAct(strMastResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrSmartChart.MarkResCallAsAct(strMastResearchID);
                            else
                                objResPositional.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "hotchocolates":
                            objResHotChocolates.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smarttradeideas":
                            objResSmartTradeIdeas.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smarttrade250":
                            objResSmartTrade250.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smarttrade500":
                            objResSmartTrade500.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "smarttrademega":
                            objResSmartTradeMega.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "stockideas":
                            objResStockIdeas.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "deliveryseries":
                            // Some handler types expose MarkResCallAsActed instead of
                            // MarkResCallAsAct, so when copying a case, use the member that the
                            // target handler type actually has.
                            objResDeliverySeries.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "niftyderivatives":
                            objResNiftyDerivatives.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "niftyderivatives_strategy":
                            objResNiftyDerivStrategy.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "intercommodity_spread":
                            objResInterCommSpread.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "niftypair_trading":
                            objResNiftyPairTrading.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "alphadelivery":
                            objResAlphaDelivery.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "derivativeidea":
                            objResDerivativeIdea.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "currpositional":
                            objCurrPositional.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "directional":
                            objDirectional.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "crosscurrency":
                            objCrossCurrency.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "options":
                            objOptions.MarkResCallAsAct(strMastResearchID);
                            break;
                        case "currencyoption_strategy":
                            objOptionStrategy.MarkResCallAsActed(strMastResearchID);
                            break;
                        case "specialresearch":
                            objSpecialResearch.MarkResCallAsAct(strMastResearchID);
                            break;

                    }
                }

                // Runs after the switch whether or not any case matched. It is reached only if no
                // lookup or handler call has thrown first, so a handler failure leaves the feed
                // unmarked.
                ResearchPlusFeed.MarkAsActd(ConnectionString.NimbusDBConString, strMastResearchID);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller cannot tell whether the
                // handler or the feed update happened.
                GeneralEvents.Reference.Log(Log.Level.Error, this, "Exception in MarkResCallAsActedByChildID - " + ex.ToString() + " at - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same dispatch as the child-ID variant, but it takes the master ID directly and does no
        /// null check. A null or unknown ID is passed straight to the lookups.
        /// </summary>
        public void MarkResCallAsActedByMasterID(string MasterResearchID)
        {
            try
            {
                string researchCategory = ResearchPlus.GetResearchCategoryByID(ConnectionString.NimbusDBConString, MasterResearchID);

                string ResearchType = ResearchPlus.GetCallTypeFromID(ConnectionString.NimbusDBConString, MasterResearchID);

                // As in the child-ID path, a null category still reaches the feed update below.
                if (null != researchCategory)
                {
                    switch (researchCategory)
                    {
                        case "intradaycash":
                            // "Comm-" is checked before "Curr-". A type containing neither goes to
                            // the equity intraday handler.
                            if (ResearchType.Contains("Comm-"))
                                objResIntradayComm.MarkResCallAsAct(MasterResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrIntraday.MarkResCallAsAct(MasterResearchID);
                            else
                                objResIntraday.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "miditeration":
                            objResMID.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "belltosell":
                            objResBTST.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "positional":
                            // Positional calls follow the same commodity, currency and equity
                            // order of checks.
                            if (ResearchType.Contains("Comm-"))
                                objResMomentumComm.MarkResCallAsAct(MasterResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrMomentum.MarkResCallAsAct(MasterResearchID);
                            else
                                objResMomentum.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "merabigguy":
                            objResCommDTC.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smarttechnicalview":
                            objResPremiumTechnicalView.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smartpositional":
                            // The currency branch of smartpositional uses objCurrSmartChart,
                            // matching the child-ID switch.
                            if (ResearchType.Contains("Comm-"))
                                objResPositionalComm.MarkResCallAsAct(MasterResearchID);
                            else if (ResearchType.Contains("Curr-"))
                                objCurrSmartChart.MarkResCallAsAct(MasterResearchID);
                            else
                                objResPositional.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "hotchocolates":
                            objResHotChocolates.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smarttradeideas":
                            objResSmartTradeIdeas.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smarttrade250":
                            objResSmartTrade250.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smarttrade500":
                            objResSmartTrade500.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "smarttrademega":
                            objResSmartTradeMega.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "stockideas":
                            objResStockIdeas.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "deliveryseries":
                            // Handler names ending in Acted must be kept as they are in both
                            // switches.
                            objResDeliverySeries.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "niftyderivatives":
                            objResNiftyDerivatives.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "niftyderivatives_strategy":
                            objResNiftyDerivStrategy.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "intercommodity_spread":
                            objResInterCommSpread.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "niftypair_trading":
                            objResNiftyPairTrading.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "alphadelivery":
                            objResAlphaDelivery.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "derivativeidea":
                            objResDerivativeIdea.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "currpositional":
                            objCurrPositional.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "directional":
                            objDirectional.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "crosscurrency":
                            objCrossCurrency.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "options":
                            objOptions.MarkResCallAsAct(MasterResearchID);
                            break;
                        case "currencyoption_strategy":
                            objOptionStrategy.MarkResCallAsActed(MasterResearchID);
                            break;
                        case "specialresearch":
                            objSpecialResearch.MarkResCallAsAct(MasterResearchID);
                            break;

                    }
                }

                // The feed is marked for the master ID even when no category case matched.
                ResearchPlusFeed.MarkAsActd(ConnectionString.NimbusDBConString, MasterResearchID);
               
            }
            catch (Exception ex)
            {
                // Swallowed like the child-ID variant, so a partial update, with the handler done
                // but the feed not marked, is possible and is only visible in the log.
                GeneralEvents.Reference.Log(Log.Level.Error, this, "Exception in MarkResCallAsActedByMasterID - " + ex.ToString() + " at - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Closing touches only the ResearchPlus record for the master ID. Unlike the acted
        /// methods, it calls no per-category handler and makes no research feed update.
        /// </summary>
        public void CloseCallInResearchMaster(string masterResearchID)
        {
            try
            {
                // The ID is passed through without validation, so a null or unknown ID goes to the
                // data layer as is.
                ResearchPlus.MarkResCallAsClosed(ConnectionString.NimbusDBConString, masterResearchID);
            }
            catch (Exception ex)
            {
                // Failures are logged under this method's name and are not reported to the caller.
                GeneralEvents.Reference.Log(Log.Level.Error, this, "Exception in CloseCallInResearchMaster - " + ex.ToString() + " at - " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Static helper that publishes a general research item. The parameter names do not match
        /// the record fields they fill: contractCode is stored as actionTaken, masterID as
        /// callType, head as symbol, and body as research. Code that reads GenResearchData must use
        /// this mapping.
        /// </summary>
        internal static void PlayResearch(string head, string body, string logoPath, string imagePath, string contractCode, string masterID, string Date, bool notify, bool newsTicker, bool popup, string normalDisplay, string expireDate)
        {
            try
            {

                // The record comes from AllGlobalStructure, and each field assigned below
                // overwrites whatever the returned object held.
                GenResearchData objGenResearchData = AllGlobalStructure.GetGenResearchData();
                // The contract code is stored in actionTaken, not in a contract field. Readers of
                // actionTaken receive the contract code.
                objGenResearchData.actionTaken = contractCode;
                // The master research ID is carried in callType.
                objGenResearchData.callType = masterID;
                // The three display flags are copied unchanged, and this method never reads them
                // itself.
                objGenResearchData.newsTicker = newsTicker;
                objGenResearchData.notify = notify;
                objGenResearchData.popup = popup;
                // The headline text is stored in symbol.
                objGenResearchData.symbol = head;
                // The date stays a string, unlike expireDate, which is converted below.
                objGenResearchData.date = Date;
                objGenResearchData.research = body;
                objGenResearchData.LogoPath = logoPath;
                objGenResearchData.ImagePath = imagePath;
                // Only the expiry is parsed, using StringExtensions.ToDate. If that conversion
                // throws, control jumps to the catch and GenResearchUpdate is never called for
                // this item.
                objGenResearchData.expireDate = StringExtensions.ToDate(expireDate);
                objGenResearchData.normalDisplay = normalDisplay;
                // Hands the filled record to GenResearchUpdate on the NimbusDB connection. Storing
                // and showing the research both happen there, not in this method.
                ResearchMaster.GenResearchUpdate(ConnectionString.NimbusDBConString, objGenResearchData);
            }
            catch (Exception ex)
            {
                
                // The log source is null because a static method has no instance to pass as this.
                GeneralEvents.Reference.Log(Log.Level.Error, null, "Error while Showing researches." + ex.ToString() + " at - " + ex.StackTrace);
            }
        }
    }
}
