/*
 * Turns research calls into pop-up alerts, either for every call listed against one scrip or for a
 * single call identified by its ID. The first DisplayResearchNotification takes a locked snapshot
 * of the shared general research collection, filtered by scrip code, and sets the research
 * exchange. It then sends each entry's call ID to the per-segment research object picked by its
 * master research ID, and for the Intraday, Momentum and Positional types also by instrument. The
 * second overload finds the research type from the given ID and routes it through the same table;
 * both log exceptions and never rethrow. The AddAlert overloads wrap single calls or lists of
 * simple or advanced calls and funnel them into one private AddAlert, which converts each call to
 * a ResearchPopUpItem and hands a non-empty batch to cq when it is set.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// This class is Research Master class of Research Call, which will maintain all the segment wise research list
    /// and also the main mehtod to display the alert which will tell that you have research call.
    /// </summary>
    public partial class ResearchMaster
    {
        #region public functions
        /// <summary>
        /// The main function to display the research call notifications by getting into nested loop to get the appropriate record that is requested
        /// and and then will call the AddAlert method to show the alert btn
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="exchangeForOrder"></param>
        /// <param name="isShowSimilarCalls"></param>
        /// <param name="scripNames"></param>
        public void DisplayResearchNotification(string scripCode, string exchangeForOrder, bool isShowSimilarCalls, string scripNames, string instrument)
        {
            // Every lookup and routing step sits inside this one try, so an exception ends
            // processing of all remaining matched entries and is only logged. A null instrument is
            // one example: it throws when it reaches ToUpper in the Intraday, Momentum or
            // Positional cases.
            try
            {
                //loop for getting the scrip code from common list of all segment
                List<GenResearchData> objTemp;
                // The lock is held only while the query runs. ToList copies the matches into a new
                // list, so the loop below works on a snapshot and does not hold the collection
                // lock during the alert calls. This only keeps out writers that lock the same
                // collection object.
                lock (LoginDetails.GeneralResearchDataCollection)
                {
                    // The string == test is exact and case-sensitive. One scrip can have several
                    // entries, so a scrip code listed under two research types yields two items
                    // and two alert calls.
                    objTemp = (from item in LoginDetails.GeneralResearchDataCollection
                               where item.ScripCode == scripCode
                               select item).ToList();
                }
                // The order exchange is converted twice, first by GetPelralixExchange and then by
                // GetResearchExchange. The result is stored even when no entry matches. The second
                // overload never sets it, so there it keeps whatever value the last call of this
                // overload left.
                ResearchUtility.selectedExchange = GetResearchExchange(GetPelralixExchange(exchangeForOrder));

                // objTemp comes from ToList, so an empty match list rather than null is the case
                // that ends here without any alert.
                if(objTemp != null)
                {
                    if (objTemp.Count > 0)
                    {
                        // Entries are handled one after another in collection order, and each one
                        // can raise its own alert.
                        foreach (GenResearchData item in objTemp)
                        {
                            int masterResearchID;
                            // MasterResearchID is held as a string. An entry whose value is empty
                            // or non-numeric is skipped instead of failing; for example "abc" is
                            // skipped, while "12" parses and is matched against the cases below.
                            if (!int.TryParse(item.MasterResearchID, out masterResearchID))
                                continue;
                            //switch case is added to get the appropriate segment research list
                            switch (masterResearchID)
                            {
                                // For Intraday the instrument decides which of three research
                                // objects holds the call. FUTIDX uses objResIntradayComm, FUTSTK
                                // uses objCurrIntraday, and any other instrument uses
                                // objResIntraday.
                                case ((int)Constants.ResearchID.INTRADAY):
                                    // Both sides are upper-cased, so the test ignores case and
                                    // "FutIdx" matches FUTIDX. The enum's ToString gives the
                                    // member name, so the instrument text must be exactly that
                                    // name apart from case.
                                    if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                    {
                                        AddAlert(objResIntradayComm.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                    {
                                        AddAlert(objCurrIntraday.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else
                                    {
                                        // This default branch also takes an empty instrument
                                        // string and any instrument not spelled as FUTIDX or
                                        // FUTSTK.
                                        AddAlert(objResIntraday.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    break;
                                // Cases without an instrument test read one research object each,
                                // whatever the instrument is.
                                case ((int)Constants.ResearchID.BTST):
                                    AddAlert(objResBTST.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.MID):
                                    AddAlert(objResMID.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.MOMENTUM):
                                    // Momentum uses the same three-way instrument split as
                                    // Intraday, each branch with its own Momentum research object.
                                    if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                    {
                                        AddAlert(objResMomentumComm.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                    {
                                        AddAlert(objCurrMomentum.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else
                                    {
                                        AddAlert(objResMomentum.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    break;
                                case ((int)Constants.ResearchID.PREMIMUMTECHNICALVIEW):
                                    AddAlert(objResPremiumTechnicalView.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.FIRSTCALL):
                                    AddAlert(objResCommDTC.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.POSITIONAL):
                                    // Positional uses the same three-way split, but FUTSTK goes to
                                    // objCurrSmartChart rather than to a Positional-named object.
                                    if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                    {
                                        AddAlert(objResPositionalComm.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else if (instrument.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                    {
                                        AddAlert(objCurrSmartChart.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    else
                                    {
                                        AddAlert(objResPositional.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    }
                                    break;
                                case ((int)Constants.ResearchID.HOT): //HOT CHOCOLATES
                                    AddAlert(objResHotChocolates.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SMARTTRADED3): //SMARTTRADE D3
                                    AddAlert(objResSmartTradeIdeas.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SMARTTRADED250): //SMARTTRADE D250
                                    AddAlert(objResSmartTrade250.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SMARTTRADED500): //SMARTTRADE D500
                                    AddAlert(objResSmartTrade500.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SMARTTRADEDMEGA): //SMARTTRADE Mega
                                    AddAlert(objResSmartTradeMega.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SMARTSTOCKIDEAS): //STOCK IDEAS
                                    AddAlert(objResStockIdeas.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.DELIVERYSERIES): //DELIVERY SERIES
                                    // This case, like option strategy, inter-comm spread, pairs
                                    // trade, currency strategy and option commodity strategy,
                                    // fetches with RetrieveResearchCall and goes to
                                    // AddAlertAdvResearch. All the other cases use
                                    // GetResearchCallInfo and AddAlert.
                                    AddAlertAdvResearch(objResDeliverySeries.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.DERIVATIVES): //DERIVATIVES IDEA
                                    AddAlert(objResNiftyDerivatives.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.OPTIONSTRATEGY):
                                    AddAlertAdvResearch(objResNiftyDerivStrategy.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.NIFTYINTERCOMMSTRATEGY):
                                    AddAlertAdvResearch(objResInterCommSpread.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.NIFTYPAIRSTRADE):
                                    AddAlertAdvResearch(objResNiftyPairTrading.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.ARIDE):
                                    AddAlert(objResDerivativeIdea.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.ALPHADELIVERY):
                                    AddAlert(objResAlphaDelivery.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.CURRENCYPOSITIONAL):
                                    AddAlert(objCurrPositional.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.DIRECTIONAL):
                                    AddAlert(objDirectional.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.SPECIALRESEARCH):
                                    AddAlert(objSpecialResearch.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.CURRENCYSTRATEGY):
                                    AddAlertAdvResearch(objCrossCurrency.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.OPTION):
                                    AddAlert(objOptions.GetResearchCallInfo(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    break;
                                case ((int)Constants.ResearchID.OPTIONCOMMODITYSTRATEGY):
                                    AddAlertAdvResearch(objOptionStrategy.RetrieveResearchCall(item.CallResearchID), isShowSimilarCalls, scripNames);
                                    // The switch has no default, so an ID that parses but matches
                                    // no case produces no alert and no log entry.
                                    break;
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // Both the message and the stack trace are logged. Nothing is rethrown, so the
                // caller carries on as if no alert was due.
                GeneralEvents.Reference.writeToLog(this, " Error in ResearchMaster.DisplayResearchNotification " + ex.Message + " at " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The main function to display the research call notifications by getting into nested loop to get the appropriate 
        /// record that is requested and and then will call the AddAlert method to show the alert btn
        /// </summary>
        /// <param name="MasterResearchID"></param>
        /// <param name="isShowSimilarCalls"></param>
        /// <param name="scripNames"></param>
        public void DisplayResearchNotification(string MasterResearchID, bool isShowSimilarCalls, string scripNames, string instru)
        {
            // This overload routes a single call. Its MasterResearchID argument is used the way
            // the first overload uses item.CallResearchID: it is passed to the lookup below and
            // then to GetResearchCallInfo or RetrieveResearchCall.
            try
            {
                // Finds which research type the call belongs to by searching the general research
                // collection. It does not set ResearchUtility.selectedExchange, unlike the first
                // overload.
                string researchID = ResearchUtility.getResearchIDFromGenResearchcollection_ByCallResearchID(LoginDetails.GeneralResearchDataCollection, MasterResearchID);
                int researchNumber;
                // A null or non-numeric research ID ends the method with no alert and no log
                // entry.
                if (researchID != null && int.TryParse(researchID, out researchNumber))
                {                    
                    // This is the same routing table as the first overload. A new research type
                    // must be added to both switches before both entry points can raise its alert.
                    switch (researchNumber)
                        {
                            case ((int)Constants.ResearchID.INTRADAY):
                                // The instrument split is the same as above: FUTIDX picks the Comm
                                // object, FUTSTK picks objCurrIntraday, and anything else picks
                                // objResIntraday. A null instru throws here and is logged.
                                if (instru.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                {
                                    AddAlert(objResIntradayComm.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else if (instru.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                {
                                    AddAlert(objCurrIntraday.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else
                                {
                                    AddAlert(objResIntraday.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                break;
                            case ((int)Constants.ResearchID.BTST):
                                AddAlert(objResBTST.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.MID):
                                AddAlert(objResMID.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.MOMENTUM):
                                if (instru.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                {
                                    AddAlert(objResMomentumComm.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else if (instru.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                {
                                    AddAlert(objCurrMomentum.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else
                                {
                                    AddAlert(objResMomentum.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                break;
                            case ((int)Constants.ResearchID.PREMIMUMTECHNICALVIEW):
                                AddAlert(objResPremiumTechnicalView.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.FIRSTCALL):
                                AddAlert(objResCommDTC.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            // As in the first overload, FUTSTK Positional calls are read from
                            // objCurrSmartChart.
                            case ((int)Constants.ResearchID.POSITIONAL):
                                if (instru.ToUpper().Equals(Constants.InstrumentType.FUTIDX.ToString().ToUpper()))
                                {
                                    AddAlert(objResPositionalComm.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else if (instru.ToUpper().Equals(Constants.InstrumentType.FUTSTK.ToString().ToUpper()))
                                {
                                    AddAlert(objCurrSmartChart.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                else
                                {
                                    AddAlert(objResPositional.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                }
                                break;
                            case ((int)Constants.ResearchID.HOT): //HOT CHOCOLATES
                                AddAlert(objResHotChocolates.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SMARTTRADED3): //SMARTTRADE D3
                                AddAlert(objResSmartTradeIdeas.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SMARTTRADED250): //SMARTTRADE D250
                                AddAlert(objResSmartTrade250.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SMARTTRADED500): //SMARTTRADE D500
                                AddAlert(objResSmartTrade500.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SMARTTRADEDMEGA): //SMARTTRADE Mega
                                AddAlert(objResSmartTradeMega.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SMARTSTOCKIDEAS): //STOCK IDEAS
                                AddAlert(objResStockIdeas.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            // Delivery series and the other strategy-style cases take the
                            // RetrieveResearchCall and AddAlertAdvResearch path, exactly as in the
                            // first overload.
                            case ((int)Constants.ResearchID.DELIVERYSERIES): //DELIVERY SERIES
                                AddAlertAdvResearch(objResDeliverySeries.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.DERIVATIVES): //DERIVATIVES IDEA
                                AddAlert(objResNiftyDerivatives.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.OPTIONSTRATEGY):
                                AddAlertAdvResearch(objResNiftyDerivStrategy.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.NIFTYINTERCOMMSTRATEGY):
                                AddAlertAdvResearch(objResInterCommSpread.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.NIFTYPAIRSTRADE):
                                AddAlertAdvResearch(objResNiftyPairTrading.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.ARIDE):
                                AddAlert(objResDerivativeIdea.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.ALPHADELIVERY):
                                AddAlert(objResAlphaDelivery.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.CURRENCYPOSITIONAL):
                                AddAlert(objCurrPositional.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.DIRECTIONAL):
                                AddAlert(objDirectional.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.SPECIALRESEARCH):
                                AddAlert(objSpecialResearch.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.CURRENCYSTRATEGY):
                                AddAlertAdvResearch(objCrossCurrency.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.OPTION):
                                AddAlert(objOptions.GetResearchCallInfo(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                            case ((int)Constants.ResearchID.OPTIONCOMMODITYSTRATEGY):
                                AddAlertAdvResearch(objOptionStrategy.RetrieveResearchCall(MasterResearchID), isShowSimilarCalls, scripNames);
                                break;
                        }
                    }    
            }
            catch (Exception ex)
            {
                // The log text is the same as the first overload's, so the stack trace is what
                // tells the two apart in the log.
                GeneralEvents.Reference.writeToLog(this, " Error in ResearchMaster.DisplayResearchNotification " + ex.Message + " at " + ex.StackTrace);

            }
        }
        #endregion public functions

        #region addalert
        /// <summary>
        /// Add Alert Method is main method to add notifications if the call found, Basically this will act as a Trigger
        /// to raise an Event
        /// </summary>
        /// <param name="e"></param>
        internal void AddAlert(SimpleResearchCall e)
        {
            // Wraps one call in a one-item list so the shared private AddAlert handles it. A null
            // call is not filtered out here: the list still holds one entry, passes the empty
            // check and reaches the conversion step, whose exceptions are swallowed.
            List<SimpleResearchCall> _listSimpleResearchCall = new List<SimpleResearchCall>();
            _listSimpleResearchCall.Add(e);
            // Passing null for the advanced list and true for isSimple makes the worker read only
            // the simple list.
            AddAlert(_listSimpleResearchCall, null, true);
        }

        /// <summary>
        /// The advanced counterpart of the single-call overload wraps one AdvancedResearchCall in a
        /// new list. It passes false so the worker reads only the advanced list.
        /// </summary>
        internal void AddAlert(AdvancedResearchCall e)
        {
            List<AdvancedResearchCall> list_AdvancedResearchCall = new List<AdvancedResearchCall>();
            list_AdvancedResearchCall.Add(e);
            AddAlert(null, list_AdvancedResearchCall, false);
        }

        /// <summary>
        /// Add Alert Method is main method to add notifications if the call found, Basically this will act as a Trigger
        /// to raise an Event
        /// </summary>
        /// <param name="e"></param>
        internal void AddAlert(List<SimpleResearchCall> e)
        {
            // The caller's own list instance is passed on, so the worker locks and iterates that
            // object rather than a copy.
            AddAlert(e, null, true);
        }

        internal void AddAlert(List<AdvancedResearchCall> e)
        {
            // Advanced lists are passed on in the same way with isSimple set to false, and the
            // simple argument stays null.
            AddAlert(null, e, false);
        }

        /// <summary>
        /// isSimple alone picks which list is read, and the other list argument is ignored even
        /// when it is not null. Every call is converted first and the whole batch goes to cq in a
        /// single invocation. For example, a list of five calls gives one cq call with up to five
        /// items.
        /// </summary>
        private void AddAlert(List<SimpleResearchCall> e, List<AdvancedResearchCall> eadv, bool isSimple)
        {
            try
            {
                // A new list is built on every call, so each cq invocation receives its own list.
                List<ResearchPopUpItem> researchPopUpItemList = new List<ResearchPopUpItem>();
                if (isSimple)
                {
                    // A null or empty simple list returns before anything is converted or passed
                    // to cq.
                    if ((e == null) || e.Count == 0)
                        return;
                    // The caller's list object is locked during iteration. Code that changes the
                    // list only under the same lock therefore cannot alter it in the middle of the
                    // loop.
                    lock (e)
                    {
                        foreach (var item in e)
                        {
                            // Each item has its own try, so a call that fails to convert is
                            // dropped and the rest still go through. Three calls with one failure
                            // yield two pop-up items.
                            try
                            {
                                researchPopUpItemList.Add(ConvertToResearchPopUpItem(item));
                            }
                            catch
                            {
                                //Cannot Log hence Do nothing
                            }
                        }
                    }
                }
                else
                {
                    // A null or empty advanced list returns early in the same way as the simple
                    // branch.
                    if (eadv == null || eadv.Count() == 0)
                    {
                        return;
                    }
                    // The lock and the per-item conversion work as in the simple branch, using the
                    // ConvertToResearchPopUpItem overload that takes an AdvancedResearchCall.
                    lock (eadv)
                    {
                        foreach (var item in eadv)
                        {
                            try
                            {
                                researchPopUpItemList.Add(ConvertToResearchPopUpItem(item));
                            }
                            catch
                            {
                                //Cannot Log hence Do nothing
                            }
                        }
                    }
                }


                // When every conversion failed the list is empty, and cq is not invoked, so it
                // never receives an empty batch.
                if (researchPopUpItemList == null || researchPopUpItemList.Count() == 0)
                    return;

                // cq is called only when it is non-null. When it is null the converted items are
                // discarded without any error.
                if (this.cq != null)
                    cq(researchPopUpItemList);
            }
            catch (Exception ex)
            {
                // Logs the message, and also the target site and inner exception when they are
                // present, plus the stack trace. Exceptions thrown from inside cq also end up
                // here, because cq is invoked within this try.
                GeneralEvents.Reference.writeToLog(this, "Error in ResearchMaster.AddAlert  " + ex.Message + " at " + (ex.TargetSite != null ? ex.TargetSite.ToString() : null) + " " + ex.StackTrace + " " + (ex.InnerException != null ? ex.InnerException.ToString() : null));
            }
        }
        #endregion
    }
}
