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
        #region Global Variables
        private string placeTheOrder = ControlMessages.PlaceTheOrder;
        /// <summary>
        /// The single instance is created eagerly in the static initialiser, so the private
        /// constructor runs once, before first use of the class.
        /// </summary>
        private static ResearchMaster OBJHolder = new ResearchMaster();
        public Dictionary<string, List<MarketWatchItem>> DicScripItems = new Dictionary<string, List<MarketWatchItem>>();
        string readyToEntry = ControlMessages.ReadyToEntry;
        public string MaxUpdateDate = string.Empty;
        public string MaxCreateDate = string.Empty;
        List<MarketWatchItem> OneClickCache = new List<MarketWatchItem>();

        /// <summary>
        /// Static, unlike the per-instance holders, so square-off data is shared by the whole
        /// process and reached through the static AddSqrOffData.
        /// </summary>
        private static Dictionary<string, List<ResSqOffData>> DicSqOffData = new Dictionary<string, List<ResSqOffData>>();
        public bool IsSyncRequestSend = false;
        private bool isParametersAssigned;

        public static ResearchMaster OBJResearchMasterHolder
        {
            get { return OBJHolder; }
        }
        #endregion

        #region Data Declaration
        public ResearchCallHolder objResIntraday;
        public ResearchCallHolder objResMID;
        public ResearchCallHolder objResIntradayComm;
        public ResearchCallHolder objResBTST;
        public ResearchCallHolder objResPositional;
        public ResearchCallHolder objResPositionalComm;
        public ResearchCallHolder objResMomentum;
        public ResearchCallHolder objResMomentumComm;
        public ResearchCallHolder objResHotChocolates;
        public ResearchCallHolder objResSmartTradeIdeas;
        public ResearchCallHolder objResSmartTrade250;
        public ResearchCallHolder objResSmartTrade500;
        public ResearchCallHolder objResSmartTradeMega;
        public ResearchCallHolder objResStockIdeas;
        public AdvResearchCallHolder objResDeliverySeries;
        public ResearchCallHolder objResNiftyDerivatives;
        public AdvResearchCallHolder objResNiftyDerivStrategy;
        public AdvResearchCallHolder objResInterCommSpread;
        public AdvResearchCallHolder objResNiftyPairTrading;
        public ResearchCallHolder objResDerivativeIdea;
        public ResearchCallHolder objResCommDTC;
        public ResearchCallHolder objCurrIntraday;
        public ResearchCallHolder objCurrMomentum;
        public ResearchCallHolder objCurrSmartChart;
        public ResearchCallHolder objResPremiumTechnicalView;
        public ResearchCallHolder objCurrPositional;
        public ResearchCallHolder objDirectional;
        public ResearchCallHolder objSpecialResearch;
        public ResearchCallHolder objOptions;
        public AdvResearchCallHolder objCrossCurrency;
        public AdvResearchCallHolder objOptionStrategy;
        public ResearchCallHolder objResAlphaDelivery;
        #endregion

        #region Delegates
        public event OnScripReqHandler OnScripReq;

        public event OnPopulateAlertHandler OnPopulateAlert;

        public event OnAddAlertHandler OnAddAlert;

        public event OnMasterLoadCompletedHandler OnMasterLoadCompletd;

        public event OnOrderHandler OnOrder;

        public event OnBulkOrderHandler OnBulkOrder;

        public event OnHighlightCallHandler OnHighlightCall;

        public event OnOrderHandlerNew OnOrderNew;

        public event OnScripinMWHandler OnScripinMW;

        public event OnScripinMWAdvCallHandler OnScripinMWAdvCall;

        #endregion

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

        #region Constructor
        private ResearchMaster()
        {
            // Every holder must exist before the search methods dereference them, so they are all
            // built here when the singleton is constructed.
            AssignParameters(); //assign master parameters
        }
        #endregion

        #region Assign Objects
        private void AssignParameters()
        {
            try
            {
                objResIntraday = new ResearchCallHolder(Research_Constants.INTRADAY);
                objResIntradayComm = new ResearchCallHolder(Research_Constants.INTRADAY_COMM);

                objResBTST = new ResearchCallHolder(Research_Constants.BTST);
                objResMID = new ResearchCallHolder(Research_Constants.MID);
                objResPositional = new ResearchCallHolder(Research_Constants.POSITIONAL);
                objResPositionalComm = new ResearchCallHolder(Research_Constants.POSITIONAL_COMM);
                objResMomentum = new ResearchCallHolder(Research_Constants.MOMENTUM);
                objResMomentumComm = new ResearchCallHolder(Research_Constants.MOMENTUM_COMM);
                objResHotChocolates = new ResearchCallHolder(Research_Constants.HOT_CHOCO);
                objResSmartTradeIdeas = new ResearchCallHolder(Research_Constants.STI);
                objResSmartTrade250 = new ResearchCallHolder(Research_Constants.STI250);
                objResSmartTrade500 = new ResearchCallHolder(Research_Constants.STI500);
                objResSmartTradeMega = new ResearchCallHolder(Research_Constants.STIMEGA);
                objResStockIdeas = new ResearchCallHolder(Research_Constants.STOCKIDEA);
                // Delivery series, Nifty derivative strategy, commodity spread, pair trading,
                // cross currency and option strategy use AdvResearchCallHolder; the other types
                // use ResearchCallHolder. The field types must stay matched to these constructors.
                objResDeliverySeries = new AdvResearchCallHolder(Research_Constants.DELIVERY_SERIES);
                objResNiftyDerivatives = new ResearchCallHolder(Research_Constants.NIFTYDERIV);
                objResNiftyDerivStrategy = new AdvResearchCallHolder(Research_Constants.NIFTY_DERIVE_STRATEGY);
                objResInterCommSpread = new AdvResearchCallHolder(Research_Constants.COMMSPREAD);
                objResNiftyPairTrading = new AdvResearchCallHolder(Research_Constants.PAIRTRADING);
                objResDerivativeIdea = new ResearchCallHolder(Research_Constants.DRIVEIDEA);
                objResCommDTC = new ResearchCallHolder(Research_Constants.COMMDTC);
                objResAlphaDelivery = new ResearchCallHolder(Research_Constants.ALPHA_DELIVERY);
                objResPremiumTechnicalView = new ResearchCallHolder(Research_Constants.PREMIUM_TECH_VIEW);

                objCurrPositional = new ResearchCallHolder(Research_Constants.CURR_POSITIONAL);
                objDirectional = new ResearchCallHolder(Research_Constants.DIRECTIONAL);
                objSpecialResearch = new ResearchCallHolder(Research_Constants.SPECIAL);

                objCrossCurrency = new AdvResearchCallHolder(Research_Constants.CROSSCURRENCY);
                objOptions = new ResearchCallHolder(Research_Constants.OPTIONS);
                objOptionStrategy = new AdvResearchCallHolder(Research_Constants.OPTION_STRATEGY);
                objCurrIntraday = new ResearchCallHolder(Research_Constants.CURR_INTRADAY);
                objCurrMomentum = new ResearchCallHolder(Research_Constants.CURR_MOMENTUM);
                objCurrSmartChart = new ResearchCallHolder(Research_Constants.CURR_SMARTCHART);
                // This is set only after every holder has been built, so false means construction
                // stopped part-way and some holders remain null.
                isParametersAssigned = true;
            }
            catch (Exception e)
            {
                // The exception is logged but not rethrown, so the singleton still exists with
                // whatever holders were assigned before the failure.
                WriteLogFile.LogWrite(GeneralEvents.Reference, this, ".Assigning objects ERROR: " + e.StackTrace + ", " + e.Message);
            }
        }
        #endregion

        #region Set Sq Off Data for various modules
        /// <summary>
        /// Stores square-off data per research master ID. Any exception is logged and swallowed, so
        /// callers get no signal that the add failed.
        /// </summary>
        public static void AddSqrOffData(string researchMasterID, List<ResSqOffData> value)
        {
            try
            {
                // All access to DicSqOffData goes through this lock because the dictionary is
                // static and shared by every caller; a plain Dictionary is not safe for concurrent
                // writers.
                lock (DicSqOffData)
                {
                    // Keys are normalised with ToStringEx before lookup and insert, so the check
                    // and the write always use the same key form.
                    if (DicSqOffData.ContainsKey(researchMasterID.ToStringEx()))
                    {
                        // A repeat ID appends to the existing list instead of replacing it, so
                        // square-off rows from several calls for one research item accumulate, and
                        // duplicates are kept.
                        DicSqOffData[researchMasterID.ToStringEx()].AddRange(value);
                    }
                    else
                    {
                        // The first list for an ID is stored by reference, not copied, so a later
                        // append for the same ID also grows the caller's original list.
                        DicSqOffData.Add(researchMasterID.ToStringEx(), value);
                    }
                }
            }
            catch (Exception e)
            {
                WriteLogFile.LogWrite(GeneralEvents.Reference, null, ".AddSqrOffData ERROR: " + e.StackTrace + " : " + e.Message);
            }
        }
        #endregion
    }
}
