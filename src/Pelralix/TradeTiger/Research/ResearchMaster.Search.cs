using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.OrderServices;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        private string placeTheOrder = ControlMessages.PlaceTheOrder;
        string readyToEntry = ControlMessages.ReadyToEntry;

        #region Search
        /// <summary>
        /// Dispatches to the list of calls for the given research type. Types not handled by the
        /// switch return an empty list, and any exception inside is logged and also gives an empty
        /// or partial list.
        /// </summary>
        public List<ResearchSmartSearch> FillSmartSearchData(ResearchType researchType, bool isModuleSearch, params object[] parameter)
        {
            List<ResearchSmartSearch> searchList = new List<ResearchSmartSearch>();
            try
            {

                switch (researchType)
                {
                    case ResearchType.StockIdeaGeneral:
                        searchList = FillSmartSerachForStockIdea(isModuleSearch, parameter, StockIdeaProcessor.StockIdeaAllCalls);
                        break;
                    case ResearchType.StockIdeaBooked:
                        searchList = FillSmartSerachForStockIdea(isModuleSearch, parameter, StockIdeaProcessor.StockIdeaBooked);
                        break;
                    case ResearchType.StockIdeaUpdates:
                        searchList = FillSmartSerachForStockIdea(isModuleSearch, parameter, StockIdeaProcessor.StockIdeaUpdates);
                        break;
                    case ResearchType.Alpha:
                        // These holders are created in AssignParameters; if that failed part-way,
                        // a later holder can be null here and the resulting exception is caught
                        // below.
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResAlphaDelivery.PublishingResearchCalls);
                        break;
                    case ResearchType.NiftyDerivatives:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResNiftyDerivatives.PublishingResearchCalls);
                        break;
                    case ResearchType.Momentum:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResMomentum.PublishingResearchCalls);
                        break;
                    case ResearchType.Positional:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResPositional.PublishingResearchCalls);
                        break;
                    case ResearchType.MonthlyIntradayDerivatives:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResMID.PublishingResearchCalls);
                        break;
                    case ResearchType.BTST:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResBTST.PublishingResearchCalls);
                        break;
                    case ResearchType.Intraday:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResIntraday.PublishingResearchCalls);
                        break;
                    case ResearchType.PremiumTechnicalView:
                        searchList = FillSmartSerachForResearch(isModuleSearch, parameter, objResPremiumTechnicalView.PublishingResearchCalls);
                        break;
                }

            }
            catch (Exception exp)
            {
                WriteLogFile.LogWrite(GeneralEvents.Reference, "FillSmartSearchData", exp.StackTrace + " : " + exp.Message);
            }
            return searchList;
        }

        /// <summary>
        /// To populate the search list in case of equity research
        /// </summary>
        private List<ResearchSmartSearch> FillSmartSerachForResearch(bool isModuleSearch, object[] parameter, BindingList<SimpleResearchCall> activeSimpleResearchCalls)
        {
            List<ResearchSmartSearch> searchList = new List<ResearchSmartSearch>();
            try
            {
                // parameter[0] is read before the isModuleSearch branch, so even a non-module
                // search needs at least one element; an empty array throws and is caught below,
                // giving an empty list.
                string moduleName = StringExtensions.ToLowerCase(parameter[0].ToStringEx());
                if (!isModuleSearch)
                {
                    // Non-module searches list only OPEN calls, newest contract first by
                    // descending Contract order.
                    CollectionExtensions.AddRange(searchList,
                                                      from callParameter in activeSimpleResearchCalls
                                                      where callParameter.PublishingStatus.ToStringEx() == ADGlobal.OPEN
                                                      orderby callParameter.Contract descending
                                                      select callParameter.ToResearchSmartSearch());
                }
                else
                {
                    // Module searches take every call regardless of PublishingStatus, so closed
                    // calls are included; only the non-module path restricts to OPEN.
                    CollectionExtensions.AddRange(searchList,
                                                  from callParameter in activeSimpleResearchCalls
                                                  orderby callParameter.Contract descending
                                                  select callParameter.ToResearchSmartSearch());
                    // parameter[1] is read only on the module path, so module searches need at
                    // least two parameters; with fewer, the catch returns whatever searchList held
                    // at that point.
                    string productName = parameter[1].ToStringEx();

                    if (!BaseExtensions.IsNull(moduleName))
                    {
                        // The module name was lowered on line 168, so this match is exact against
                        // ModuleName. It only finds items whose ModuleName is stored in lower
                        // case.
                        searchList = searchList.Where(searchItem => searchItem.ModuleName == moduleName).ToList();
                    }

                    if (!BaseExtensions.IsNull(productName))
                    {
                        // The product filter is applied after the module filter and is
                        // case-sensitive, since productName is not lowered.
                        searchList = searchList.Where(searchItem => searchItem.ProductName == productName).ToList();
                    }
                }
            }
            catch (Exception exp)
            {
                WriteLogFile.LogWrite(GeneralEvents.Reference, "FillSmartSerach ERROR : ", exp.StackTrace + " : " + exp.Message);
            }
            return searchList;
        }

        /// <summary>
        /// To pupulate the search list in case of stock ideas
        /// </summary>
        private List<ResearchSmartSearch> FillSmartSerachForStockIdea(bool isModuleSearch, object[] parameter, ObservableCollectionEx<ResearchStockIdea> activeResearchStockIdeaCalls)
        {
            List<ResearchSmartSearch> searchList = new List<ResearchSmartSearch>();
            try
            {
                // The same parameter rules apply here as in FillSmartSerachForResearch:
                // parameter[0] is always read, and parameter[1] only for module searches.
                string moduleName = StringExtensions.ToLowerCase(parameter[0].ToStringEx());
                if (!isModuleSearch)
                {
                    // Stock ideas compare PublishingStatus directly, without ToStringEx, and are
                    // ordered by CreatedAt instead of Contract.
                    CollectionExtensions.AddRange(searchList,
                                                  from callParameter in activeResearchStockIdeaCalls
                                                  where callParameter.PublishingStatus == ADGlobal.OPEN
                                                  orderby callParameter.CreatedAt descending
                                                  select callParameter.ToResearchSmartSearch());
                }
                else
                {
                    CollectionExtensions.AddRange(searchList,
                                                  from callParameter in activeResearchStockIdeaCalls
                                                  orderby callParameter.CreatedAt descending
                                                  select callParameter.ToResearchSmartSearch());
                    string productName = parameter[1].ToStringEx();

                    if (!BaseExtensions.IsNull(moduleName))
                    {
                        searchList = searchList.Where(searchItem => searchItem.ModuleName == moduleName).ToList();
                    }

                    if (!BaseExtensions.IsNull(productName))
                    {
                        searchList = searchList.Where(searchItem => searchItem.ProductName == productName).ToList();
                    }
                }
            }
            catch (Exception exp)
            {
                WriteLogFile.LogWrite(GeneralEvents.Reference, "FillSmartSerach ERROR : ", exp.StackTrace + " : " + exp.Message);
            }

            return searchList;
        }
        #endregion
    }
}
