/*
 * Keeps one shared ResearchMaster, created by a static field initializer, whose private
 * constructor builds one call holder per research category. Each holder is built from its matching
 * Research_Constants value, and six categories use AdvResearchCallHolder instead of
 * ResearchCallHolder. Callers reach the instance only through OBJResearchMasterHolder, so every
 * caller sees the same holders, events and cache fields. If building the holders fails, the
 * failure is logged rather than thrown, and the instance remains usable.
 */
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
        /// <summary>
        /// The CLR runs this initializer once, before the first use of the static field, so
        /// OBJResearchMasterHolder always returns this one object and needs no lock.
        /// </summary>
        private static ResearchMaster OBJHolder = new ResearchMaster();
        /// <summary>
        /// Maps a string key to its list of MarketWatchItem entries and starts empty, so lookups
        /// must handle a missing key.
        /// </summary>
        public Dictionary<string, List<MarketWatchItem>> DicScripItems = new Dictionary<string, List<MarketWatchItem>>();
        public string MaxUpdateDate = string.Empty;
        public string MaxCreateDate = string.Empty;
        List<MarketWatchItem> OneClickCache = new List<MarketWatchItem>();

        public bool IsSyncRequestSend = false;
        /// <summary>
        /// Becomes true only after all 32 holders in AssignParameters are built; it stays false if
        /// any constructor throws.
        /// </summary>
        private bool isParametersAssigned;

        /// <summary>
        /// Returns the instance created at type initialization, never a new one.
        /// </summary>
        public static ResearchMaster OBJResearchMasterHolder
        {
            get { return OBJHolder; }
        }
        #endregion

        #region Data Declaration
        /// <summary>
        /// Each holder field stays null until AssignParameters assigns it, and stays null if an
        /// earlier constructor in that method threw.
        /// </summary>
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
        /// <summary>
        /// Six fields, including this one, hold AdvResearchCallHolder rather than
        /// ResearchCallHolder.
        /// </summary>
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
        /// <summary>
        /// Each event has no handlers until a subscriber attaches one, so raising an event needs a
        /// null check first.
        /// </summary>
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

        #region Constructor
        /// <summary>
        /// Being private, this constructor is called only by the static initializer, so holders are
        /// built exactly once.
        /// </summary>
        private ResearchMaster()
        {
            AssignParameters(); //assign master parameters
        }
        #endregion

        #region Assign Objects
        /// <summary>
        /// Builds the holders one after another in a single try block. If, for example, the
        /// constructor at the BTST line throws, every holder assigned after it stays null. The
        /// exception is logged with its message and stack trace and is not rethrown, so type
        /// initialization still succeeds.
        /// </summary>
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
                // Reached only when every construction above succeeded, which makes this flag a
                // check that no holder is null.
                isParametersAssigned = true;
            }
            catch (Exception e)
            {
                // Passing this as the source ties the log entry to the shared instance; the
                // message puts the stack trace before the exception text.
                GlobalLogger.LogWrite(GeneralEvents.Reference, this, ".Assigning objects ERROR: " + e.StackTrace + ", " + e.Message);
            }
        }
        #endregion

        #region Set Sq Off Data for various modules
        #endregion
    }
}
