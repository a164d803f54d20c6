/*
 * Brings the research call lists in line with a fresh sync result from the research service.
 * GetResearchDataForSync turns the open calls into a dictionary keyed by research category code.
 * Each category's calls go to the one or three list objects that show that category, and the base
 * part of each call's research ID is collected along the way. Client entries whose key has no sync
 * data then have their lists cleared, and the collected IDs are queued as a square-off data
 * request. Any exception stops the rest of the pass and is reported as a notification rather than
 * thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        #region Methods
        /// <summary>
        /// Method to Synchronize the Research Service Costumers Calls
        /// </summary>
        /// <param name="lstOpenCalls"> Open Research Calls From utility service </param>
        public void SyncTTResearchData(List<string> lstOpenCalls)
        {
            try
            {
                // Research IDs found in this pass are appended to the list taken from
                // Constants.ResIDLst, so anything that list already holds also goes into the
                // square-off request at the end.
                var lstResearchId = Constants.ResIDLst;

                // Keys are category codes held as strings, such as "1" or "38". Each value is that
                // category's call list, which is read below for Count and ResearchId.
                var dicServiceCallList = GetResearchDataForSync(lstOpenCalls);
                // With no sync data returned at all, the method returns here, so neither the clearing pass nor
                // the square-off request runs and every list keeps what it showed before.
                if (dicServiceCallList == null) return;

                // The dictionary is walked once, and each entry updates its lists and adds its IDs
                // before the next entry starts.
                foreach (var entry in dicServiceCallList)
                {
                    // A code with no case here, for example "6" or "10", updates no list, but its
                    // calls' IDs are still collected after the switch.
                    switch (entry.Key)
                    {
                        // Codes 1, 4 and 5 each pass the same call list to three list objects in
                        // turn, and the same three objects are cleared together in the clearing
                        // pass.
                        case "1":
                            objResIntradayComm.SyncServiceResponse(entry.Value);
                            objCurrIntraday.SyncServiceResponse(entry.Value);
                            objResIntraday.SyncServiceResponse(entry.Value);
                            break;

                        case "2":
                            objResBTST.SyncServiceResponse(entry.Value);
                            break;

                        case "3":
                            objResMID.SyncServiceResponse(entry.Value);
                            break;

                        case "4":
                            objResMomentumComm.SyncServiceResponse(entry.Value);
                            objCurrMomentum.SyncServiceResponse(entry.Value);
                            objResMomentum.SyncServiceResponse(entry.Value);
                            break;

                        case "5":
                            objResPositionalComm.SyncServiceResponse(entry.Value);
                            objCurrSmartChart.SyncServiceResponse(entry.Value);
                            objResPositional.SyncServiceResponse(entry.Value);
                            break;

                        case "7":
                            objResHotChocolates.SyncServiceResponse(entry.Value);
                            break;

                        case "9":
                            objResSmartTradeIdeas.SyncServiceResponse(entry.Value);
                            break;

                        case "11":
                            objResSmartTrade250.SyncServiceResponse(entry.Value);
                            break;

                        case "12":
                            objResSmartTrade500.SyncServiceResponse(entry.Value);
                            break;

                        case "13":
                            objResSmartTradeMega.SyncServiceResponse(entry.Value);
                            break;

                        case "14":
                            objResStockIdeas.SyncServiceResponse(entry.Value);
                            break;

                        case "19":
                            objResNiftyDerivatives.SyncServiceResponse(entry.Value);
                            break;

                        case "20":
                            // Codes 20, 21, 22, 34, 35 and 38 use SyncResponseToList rather than
                            // SyncServiceResponse, and the clearing pass empties these same
                            // objects with ClearAllCalls instead of ClearServiceResponse.
                            objResNiftyDerivStrategy.SyncResponseToList(entry.Value);
                            break;

                        case "21":
                            objResInterCommSpread.SyncResponseToList(entry.Value);
                            break;

                        case "22":
                            objResNiftyPairTrading.SyncResponseToList(entry.Value);
                            break;

                        case "24":
                            objResDerivativeIdea.SyncServiceResponse(entry.Value);
                            break;

                        case "27":
                            objResCommDTC.SyncServiceResponse(entry.Value);
                            break;

                        case "30":
                            objCurrPositional.SyncServiceResponse(entry.Value);
                            break;

                        case "31":
                            objDirectional.SyncServiceResponse(entry.Value);
                            break;

                        case "32":
                            objSpecialResearch.SyncServiceResponse(entry.Value);
                            break;

                        case "33":
                            objOptions.SyncServiceResponse(entry.Value);
                            break;

                        case "34":
                            objCrossCurrency.SyncResponseToList(entry.Value);
                            break;

                        case "35":
                            objOptionStrategy.SyncResponseToList(entry.Value);
                            break;

                        case "36":
                            objResPremiumTechnicalView.SyncServiceResponse(entry.Value);
                            break;

                        case "38":
                            objResDeliverySeries.SyncResponseToList(entry.Value);
                            break;

                        // Case order has no effect on which branch runs, so code 29 sitting after
                        // 38 changes nothing.
                        case "29":
                            objResAlphaDelivery.SyncServiceResponse(entry.Value);
                            break;
                    }
                    // Only the text before the first hyphen of each ResearchId is kept,
                    // deduplicated within this entry alone. For example, "512-1" and "512-2" add
                    // "512" once, and an ID with no hyphen is added whole. The same base ID coming
                    // from another entry, or already in the list, is added again.
                    if (entry.Value.Count > 0)
                        lstResearchId.AddRange(entry.Value.Select(c => c.ResearchId.Split('-')[0]).Distinct());
                }

                // Client entries are matched by key against the sync dictionary, while their
                // values are what the clearing switch compares with the category codes.
                var clientsId = GetClientsList();
                // Only entries whose key is absent from the sync dictionary are selected. If every
                // client key has sync data, nothing is cleared.
                var lst = from pair in clientsId
                          where !dicServiceCallList.ContainsKey(pair.Key)
                          select pair.Value;

                foreach (var resId in lst)
                {
                    // Only the codes listed here clear anything, and any other value is skipped
                    // without effect.
                    switch (resId)
                    {
                        // Intraday
                        case "1":
                            objResIntradayComm.ClearServiceResponse();
                            objCurrIntraday.ClearServiceResponse();
                            objResIntraday.ClearServiceResponse();
                            break;
                        //  BTST
                        case "2":
                            objResBTST.ClearServiceResponse();
                            break;
                        //  MID
                        case "3":
                            objResMID.ClearServiceResponse();
                            break;

                        case "4":
                            objResMomentumComm.ClearServiceResponse();
                            objCurrMomentum.ClearServiceResponse();
                            objResMomentum.ClearServiceResponse();
                            break;

                        case "5":
                            objResPositionalComm.ClearServiceResponse();
                            objCurrSmartChart.ClearServiceResponse();
                            objResPositional.ClearServiceResponse();
                            break;

                        case "29":
                            objResAlphaDelivery.ClearServiceResponse();
                            break;

                        // 7.HotChocolates
                        case "7":
                            objResHotChocolates.ClearServiceResponse();
                            break;

                        // 9.SmartTradeIdeas
                        case "9":
                            objResSmartTradeIdeas.ClearServiceResponse();
                            break;

                        // 11. smart Trade 250
                        case "11":
                            objResSmartTrade250.ClearServiceResponse();
                            break;

                        // 12.SmartTrade 500
                        case "12":
                            objResSmartTrade500.ClearServiceResponse();
                            break;

                        // 13. Smart Trade Mega
                        case "13":
                            objResSmartTradeMega.ClearServiceResponse();
                            break;
                        // 14.Stock Ideas
                        case "14":
                            objResStockIdeas.ClearServiceResponse();
                            break;

                        case "38":
                            objResDeliverySeries.ClearAllCalls();
                            break;

                        // Nifty derivative instance
                        case "19":
                            objResNiftyDerivatives.ClearServiceResponse();
                            break;
                        // Nifty derivative Strategy Instance
                        case "20":
                            objResNiftyDerivStrategy.ClearAllCalls();
                            break;

                        // Common Inter Commodity instance
                        case "21":
                            objResInterCommSpread.ClearAllCalls();
                            break;

                        //Nifty Pair Trading instance
                        case "22":
                            objResNiftyPairTrading.ClearAllCalls();
                            break;


                        case "24":
                            objResDerivativeIdea.ClearServiceResponse();
                            break;

                        case "27":
                            objResCommDTC.ClearServiceResponse();
                            break;

                        // PP+ Instance
                        case "30":
                            objCurrPositional.ClearServiceResponse();
                            break;

                        // directional
                        case "31":
                            objDirectional.ClearServiceResponse();
                            break;

                        // special research
                        case "32":
                            objSpecialResearch.ClearServiceResponse();
                            break;

                        // options
                        case "33":
                            objOptions.ClearServiceResponse();
                            break;

                        // Cross curr
                        case "34":
                            objCrossCurrency.ClearAllCalls();
                            break;

                        case "35":
                            objOptionStrategy.ClearAllCalls();
                            break;

                        case "36":
                            objResPremiumTechnicalView.ClearServiceResponse();
                            break;
                    }
                }

                // The square-off request is queued only when the list holds at least one ID, so an
                // empty list sends nothing.
                if (lstResearchId.Count > 0)
                {
                    GeneralEvents.Reference.Queue(
                        Constants.TradeRequestTranCode.ResearchCallSqOffData,
                        lstResearchId, true);
                }
            }
            catch (Exception exception)
            {
                // Any failure in the pass lands here, including a null call list in the
                // dictionary, which fails on its Count check at the latest. Lists already updated
                // or cleared keep their new state. If the error comes before the queue call, no
                // square-off request is sent.
                GeneralEvents.Reference.OnNotifyLoginFailure(null, new Notification
                {
                    Description = "Error while synchronizing Research Data",
                    Header = Constants.ConstErrorString,
                    Exception = exception.Message
                });
            }
        }
        #endregion Methods
    }
}
