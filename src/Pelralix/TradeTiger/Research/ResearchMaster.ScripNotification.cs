/*
 * Routes a research call to its on-screen notification and builds the items for the scrip block.
 * The ID-based DisplayResearchNotification asks GlobalCacheManager for the call's module name. For
 * most modules it then fetches the call from that module's object and picks an outlet from the
 * AppSettings.AppConfigValues flags: the module's own pop-up first, then the market-watch scrip,
 * then the report scrip. The object-based DisplayResearchNotification overloads go through
 * ShowResearchNotificationOnlyInScrip, which turns a simple or advanced call into a
 * ResearchPopUpItem and hands it to cp. Each method catches its own exceptions and logs them
 * through SysEvents.LogError instead of throwing.
 */
namespace Pelralix.TradeTiger.Research
{
    using Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using InstrumentType = Pelralix.TradeTiger.Global.InstrumentType;
    using OrderServices;
    using System;
    public partial class ResearchMaster
    {
        /// <summary>
        /// Research Notification.
        /// It calls the respective TTModules ShowNotification Method and shows the Call details.
        /// </summary>
        /// <param name="MasterResearchID">Master Research Id of the Respective Research Call.</param>
        /// <param name="instrument">Instrument ((I)nstrument or (C)urrency etc.,)</param>
        public void DisplayResearchNotification(string MasterResearchID, string instrument)
        {
            // The whole dispatch sits in one try, so a failure in the cache lookup, in a GetCall
            // or in any display method stops the rest of that branch and is only logged; the
            // caller gets a normal return either way.
            try
            {
                // The module name decides which module object holds the call; a null name means no
                // module is known for this ID, and the method then does nothing.
                string strmodulename = GlobalCacheManager.GetResearchModuleName(MasterResearchID);
                if (strmodulename != null)
                {
                    // Case labels must match the module name exactly, since a switch on a string
                    // compares ordinally and case-sensitively; a name with no matching case leaves
                    // the switch with no notification and no log entry.
                    switch (strmodulename)
                    {
                        case "CommIntraday":
                            // instrument is compared with the enum member names as produced by
                            // ToString, so it must read exactly "Instrument" or "Currency"; any
                            // other value, null included, takes the final else and uses the third
                            // module object of this case.
                            if (instrument == InstrumentType.Instrument.ToString())
                            {
                                if (AppSettings.AppConfigValues.CommIntraday) DisplayNotification(this, objResIntradayComm.GetCall(MasterResearchID));
                                // This is a separate if, not an else if: when CommIntraday and
                                // MWScrip are both true, the call goes to the pop-up and to the
                                // market-watch scrip, and GetCall runs a second time for the same
                                // ID. ReportScrip is used only when MWScrip is false.
                                if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResIntradayComm.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResIntradayComm.GetCall(MasterResearchID));
                            }
                            else if (instrument == InstrumentType.Currency.ToString())
                            {
                                if (AppSettings.AppConfigValues.CurrIntraday) DisplayNotification(this, objCurrIntraday.GetCall(MasterResearchID));
                                // Same separate-if pattern for the currency intraday path: with
                                // CurrIntraday and MWScrip both on, both outlets are used.
                                if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objCurrIntraday.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objCurrIntraday.GetCall(MasterResearchID));
                            }
                            else
                            {
                                // Here the three outlets form one else-if chain, so at most one
                                // runs: CallIntraday wins, then MWScrip, then ReportScrip; with
                                // all three false nothing is shown.
                                if (AppSettings.AppConfigValues.CallIntraday) DisplayNotification(this, objResIntraday.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResIntraday.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResIntraday.GetCall(MasterResearchID));
                            }
                            break;
                        // Cases without an instrument split use one module object and one setting,
                        // with the same pop-up, market-watch, report order as the default intraday
                        // path.
                        case "CallBTST":
                            if (AppSettings.AppConfigValues.CallBTST) DisplayNotification(this, objResBTST.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResBTST.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResBTST.GetCall(MasterResearchID));
                            break;
                        case "CallMID":
                            if (AppSettings.AppConfigValues.CallMID) DisplayNotification(this, objResMID.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResMID.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResMID.GetCall(MasterResearchID));
                            break;
                        // Same instrument split as CommIntraday: the commodity and default paths
                        // use a single else-if chain, while the currency path can show both the
                        // pop-up and a scrip notification.
                        case "CommMomentum":
                            if (instrument == InstrumentType.Instrument.ToString())
                            {
                                if (AppSettings.AppConfigValues.CommMomentum) DisplayNotification(this, objResMomentumComm.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResMomentumComm.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResMomentumComm.GetCall(MasterResearchID));
                            }
                            else if (instrument == InstrumentType.Currency.ToString())
                            {
                                if (AppSettings.AppConfigValues.CurrMomentum) DisplayNotification(this, objCurrMomentum.GetCall(MasterResearchID));
                                // Separate if again: with CurrMomentum and MWScrip both true, the
                                // call appears in the pop-up and in the market-watch scrip.
                                if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objCurrMomentum.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objCurrMomentum.GetCall(MasterResearchID));
                            }
                            else
                            {
                                if (AppSettings.AppConfigValues.CallMomentum) DisplayNotification(this, objResMomentum.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResMomentum.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResMomentum.GetCall(MasterResearchID));
                            }
                            break;
                        case "CallPremiumTechnicalView":
                            if (AppSettings.AppConfigValues.CallPremiumTechnicalView) DisplayNotification(this, objResPremiumTechnicalView.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResPremiumTechnicalView.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResPremiumTechnicalView.GetCall(MasterResearchID));
                            break;
                        case "CommPositional":
                            if (instrument == InstrumentType.Instrument.ToString())
                            {
                                if (AppSettings.AppConfigValues.CommPositional) DisplayNotification(this, objResPositionalComm.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResPositionalComm.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResPositionalComm.GetCall(MasterResearchID));
                            }
                            else if (instrument == InstrumentType.Currency.ToString())
                            {
                                // For a currency instrument this case reads from objCurrSmartChart
                                // and is gated by CurrSmartChart, not by a positional setting. Its
                                // scrip check is again a separate if, so the pop-up and the
                                // market-watch scrip can both be used.
                                if (AppSettings.AppConfigValues.CurrSmartChart) DisplayNotification(this, objCurrSmartChart.GetCall(MasterResearchID));
                                if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objCurrSmartChart.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objCurrSmartChart.GetCall(MasterResearchID));
                            }
                            else
                            {
                                if (AppSettings.AppConfigValues.CallPositional) DisplayNotification(this, objResPositional.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResPositional.GetCall(MasterResearchID));
                                else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResPositional.GetCall(MasterResearchID));
                            }
                            break;
                        case "CommDailyDeliveryTradeCall":
                            // This case and CommStockIdeas have no setting check and no scrip
                            // fallback, so the pop-up is shown whenever the module name matches.
                            DisplayNotification(this, objResHotChocolates.GetCall(MasterResearchID));
                            break;
                        case "CallSmartTrade":
                            if (AppSettings.AppConfigValues.CallSmartTrade) DisplayNotification(this, objResSmartTradeIdeas.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResSmartTradeIdeas.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResSmartTradeIdeas.GetCall(MasterResearchID));
                            break;
                        case "CallSmartTrade250":
                            if (AppSettings.AppConfigValues.CallSmartTrade250) DisplayNotification(this, objResSmartTrade250.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResSmartTrade250.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResSmartTrade250.GetCall(MasterResearchID));
                            break;
                        case "CallSmartTrade500":
                            if (AppSettings.AppConfigValues.CallSmartTrade500) DisplayNotification(this, objResSmartTrade500.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResSmartTrade500.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResSmartTrade500.GetCall(MasterResearchID));
                            break;
                        case "CallSmartTradeMega":
                            if (AppSettings.AppConfigValues.CallSmartTradeMega) DisplayNotification(this, objResSmartTradeMega.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResSmartTradeMega.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResSmartTradeMega.GetCall(MasterResearchID));
                            break;
                        case "CommStockIdeas":
                            DisplayNotification(this, objResStockIdeas.GetCall(MasterResearchID));
                            break;
                        case "DliSmartDerDelSeries":
                            // Calls fetched with RetrieveResearchCall go to
                            // DisplayNotificationInAdv instead of DisplayNotification. This one is
                            // shown unconditionally, while DerWatDerIdea, CommInterCommSpread,
                            // DerWatPairTrade, CurrCrossCurrency and CurrOptionsStrategy gate it
                            // by their own settings with the usual scrip fallback.
                            DisplayNotificationInAdv(this, objResDeliverySeries.RetrieveResearchCall(MasterResearchID));
                            break;
                        case "CallDerivativeCall":
                            if (AppSettings.AppConfigValues.CallDerivativeCall) DisplayNotification(this, objResNiftyDerivatives.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResNiftyDerivatives.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResNiftyDerivatives.GetCall(MasterResearchID));
                            break;
                        case "DerWatDerIdea":
                            // The scrip display methods are given the RetrieveResearchCall result
                            // here, as well as GetCall results elsewhere.
                            if (AppSettings.AppConfigValues.DerWatDerIdea) DisplayNotificationInAdv(this, objResNiftyDerivStrategy.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResNiftyDerivStrategy.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResNiftyDerivStrategy.RetrieveResearchCall(MasterResearchID));
                            break;
                        case "CommInterCommSpread":
                            if (AppSettings.AppConfigValues.CommInterCommSpread) DisplayNotificationInAdv(this, objResInterCommSpread.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResInterCommSpread.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResInterCommSpread.RetrieveResearchCall(MasterResearchID));
                            break;
                        case "DerWatPairTrade":
                            if (AppSettings.AppConfigValues.DerWatPairTrade) DisplayNotificationInAdv(this, objResNiftyPairTrading.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResNiftyPairTrading.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResNiftyPairTrading.RetrieveResearchCall(MasterResearchID));
                            break;
                        case "DerWatDerIdeaLinear":
                            // DerWatDerIdeaLinear uses objResDerivativeIdea through GetCall and
                            // the plain pop-up, unlike DerWatDerIdea above, which uses the
                            // advanced path.
                            if (AppSettings.AppConfigValues.DerWatDerIdeaLinear) DisplayNotification(this, objResDerivativeIdea.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResDerivativeIdea.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResDerivativeIdea.GetCall(MasterResearchID));
                            break;
                        case "CommDTC":
                            if (AppSettings.AppConfigValues.CommDTC) DisplayNotification(this, objResCommDTC.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResCommDTC.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResCommDTC.GetCall(MasterResearchID));
                            break;
                        case "CallAlphaDelivery":
                            if (AppSettings.AppConfigValues.CallAlphaDelivery) DisplayNotification(this, objResAlphaDelivery.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objResAlphaDelivery.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objResAlphaDelivery.GetCall(MasterResearchID));
                            break;
                        // CurrPositional, CurrDirectional, CurrSpecialResearch and CurrOptions are
                        // dispatched without checking instrument, each with a single else-if
                        // chain.
                        case "CurrPositional":
                            if (AppSettings.AppConfigValues.CurrPositional) DisplayNotification(this, objCurrPositional.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objCurrPositional.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objCurrPositional.GetCall(MasterResearchID));
                            break;
                        case "CurrDirectional":
                            if (AppSettings.AppConfigValues.CurrDirectional) DisplayNotification(this, objDirectional.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objDirectional.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objDirectional.GetCall(MasterResearchID));
                            break;
                        case "CurrSpecialResearch":
                            if (AppSettings.AppConfigValues.CurrSpecialResearch) DisplayNotification(this, objSpecialResearch.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objSpecialResearch.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objSpecialResearch.GetCall(MasterResearchID));
                            break;
                        case "CurrCrossCurrency":
                            if (AppSettings.AppConfigValues.CurrCrossCurrency) DisplayNotificationInAdv(this, objCrossCurrency.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objCrossCurrency.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objCrossCurrency.RetrieveResearchCall(MasterResearchID));
                            break;
                        case "CurrOptions":
                            if (AppSettings.AppConfigValues.CurrOptions) DisplayNotification(this, objOptions.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objOptions.GetCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objOptions.GetCall(MasterResearchID));
                            break;
                        case "CurrOptionsStrategy":
                            if (AppSettings.AppConfigValues.CurrOptionsStrategy) DisplayNotificationInAdv(this, objOptionStrategy.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.MWScrip) DisplayNotificationInMarketWatchScrip(objOptionStrategy.RetrieveResearchCall(MasterResearchID));
                            else if (AppSettings.AppConfigValues.ReportScrip) DisplayNotificationInReportScrip(objOptionStrategy.RetrieveResearchCall(MasterResearchID));
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                // Logs with this as the source and with the message and stack trace joined into
                // one string. The exception is not rethrown, so callers cannot tell a failed
                // notification from one that was skipped.
                SysEvents.LogError(GeneralEvents.Reference, this, string.Concat(" MESSAGE:", err.Message, " STACKTRACE:", err.StackTrace));
            }
        }

        /// <summary>
        /// shows that researchNotification only in Scrip Block
        /// </summary>
        private void ShowResearchNotificationOnlyInScrip(SimpleResearchCall objSimpleResCall, AdvancedResearchCall objAdvancedResCall, bool isSimple)
        {
            // Builds a pop-up item from whichever call isSimple selects and hands it to cp with
            // the similar-calls flag false and empty scrip names. The other call argument is never
            // read, so it may be null.
            try
            {
                ResearchPopUpItem researchPopUpItem;
                // isSimple alone chooses which argument is used. If the flag names the null
                // argument, the method returns without showing anything, even when the other
                // argument holds a call.
                if (isSimple)
                {
                    if (objSimpleResCall == null)
                        return;

                    // getResearchPopUpItem is called with the simple type here and with the
                    // advanced type below; a null result from either is treated as nothing to
                    // show.
                    researchPopUpItem = getResearchPopUpItem(objSimpleResCall);
                }
                else
                {
                    if (objAdvancedResCall == null)
                        return;

                    researchPopUpItem = getResearchPopUpItem(objAdvancedResCall);
                }

                // Reached when the call itself was non-null but no item could be built from it;
                // nothing is passed to cp in that case.
                if (researchPopUpItem == null)
                    return;

                // When cp is null the built item is dropped with no log entry.
                if (cp != null)
                    cp(researchPopUpItem, false, string.Empty);
            }
            catch (Exception err)
            {
                // Unlike DisplayResearchNotification, this logs with a null source object.
                SysEvents.LogError(GeneralEvents.Reference, null, string.Concat(" MESSAGE:", err.Message, " STACKTRACE:", err.StackTrace));
            }
        }

        /// <summary>
        /// shows that researchNotification only in Scrip Block
        /// </summary>
        private void ShowResearchNotificationOnlyInScrip(SimpleResearchCall objSimpleResCall, AdvancedResearchCall objAdvancedResCall,
            bool isSimple, bool isShowSimilarCalls, string scripNames)
        {
            // Same flow as the overload above, except that isShowSimilarCalls and scripNames are
            // passed through to cp unchanged instead of false and an empty string.
            try
            {
                ResearchPopUpItem researchPopUpItem;
                if (isSimple)
                {
                    if (objSimpleResCall == null)
                        return;

                    researchPopUpItem = getResearchPopUpItem(objSimpleResCall);
                }
                else
                {
                    if (objAdvancedResCall == null)
                        return;

                    researchPopUpItem = getResearchPopUpItem(objAdvancedResCall);
                }

                if (researchPopUpItem == null)
                    return;

                // scripNames is forwarded exactly as given, including null; no check is made here.
                if (cp != null)
                    cp(researchPopUpItem, isShowSimilarCalls, scripNames);
            }
            catch (Exception err)
            {
                SysEvents.LogError(GeneralEvents.Reference, null, string.Concat(" MESSAGE:", err.Message, " STACKTRACE:", err.StackTrace));
            }
        }

        /// <summary>
        /// Entry for a simple call already in hand: it skips the module lookup and settings checks
        /// of the ID-based overload and goes straight to the scrip-block path with isSimple true. A
        /// null call returns without output.
        /// </summary>
        public void DisplayResearchNotification(SimpleResearchCall objSimpleResCall, bool isShowSimilarCalls, string scripNames)
        {
            ShowResearchNotificationOnlyInScrip(objSimpleResCall, null, true, isShowSimilarCalls, scripNames);
        }

        /// <summary>
        /// Counterpart for an advanced call, passing isSimple false so that the advanced argument
        /// is the one used; a null call returns without output.
        /// </summary>
        public void DisplayResearchNotification(AdvancedResearchCall objAdvancedResCall, bool isShowSimilarCalls, string scripNames)
        {
            ShowResearchNotificationOnlyInScrip(null, objAdvancedResCall, false, isShowSimilarCalls, scripNames);
        }
    }
}
