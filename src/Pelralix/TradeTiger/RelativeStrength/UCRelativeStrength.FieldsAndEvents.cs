using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using DevExpress.Xpf.Charts;
using System.Threading;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {
    #region Variables

        #region PRIMITIVE VARIABLES

        decimal stockTick;

        private int DisplayCount;

        bool _chartSelected;

        bool isDataLoaded;

        double barwidthvalue;

        bool isChartInitialized;

        #endregion PRIMITIVE VARIABLES

        #region OBJECT VARIABLES
        private List<RSIDataSelective> _nifty50_FO_RSMain_List;
        private List<RSIDataSelective> _niftyFO_RSMain_List;

        private List<RSIDataSelective> _BankNifty_RSMain_List;

        private static List<RSIDataSelective> _allTimeRSList;

        private List<RSIDataSelective> _F_O_RS_AtPrice_Max_List;

        private List<RSIDataSelective> _F_O_RS_BelowPrice_Max_List;

        private List<RSIDataSelective> _rsDisplayList;

        private List<RSIDataSelective> _rsSortedList;

        private List<ScripDetail> scripDetails;

        private List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();

        private PreviousState prevStateObj = new PreviousState();

        public CStore storeObj;
    
        #endregion OBJECT VARIABLES

        #region STRING VARIABLES

        private string currentRibbon = string.Empty;

        private string selectedIndexCode = "0";

        string sFO_Segment = "FO";

        string currentExchange = string.Empty;

        public RSIAnalyzer objRSIAnalyzer = new RSIAnalyzer();

        private string currentFutureExp = string.Empty;

        private string currentScripCode = string.Empty;

        private string currentScripName = string.Empty;

        private string currentRSType;

        public CQueue<RSIDataEventArg> queue = new CQueue<RSIDataEventArg>("RelativeStrengthModule");
        private string currentSymbol = string.Empty;

        #endregion STRING VARIABLES


        #endregion Variables

        #region Public Events

        /// <summary>        
        /// Invoke Graph Event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="exchangeName">Scrip exchangeName.</param>
        /// <param name="scripCode">Scrip scripCode.</param>
        public delegate void OnInvokeGraphHandler(object sender, string exchangeName, string scripCode);

        /// <summary>
        ///  Trade Calculator.
        /// </summary>
        public delegate void OnTradeCalculatorHandler();

        /// <summary>
        /// On Subscription.
        /// </summary>
        public delegate void OnSubscriptionHandler();

        /// <summary>
        /// Feed Request handler.
        /// </summary>
        /// <param name="sData">Message type.</param>
        public delegate void OnFeedRequestHanlder(string sData);

        /// <summary>
        /// On Add To MW and Save Scrip List
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Market Watch Items</param>
        public delegate void OnAddToMWandSaveScripListHandler(Constants.BullBearNames sender, List<MarketWatchItem> e);

        public event OnInvokeGraphHandler OnInvokeGraph;

        public event OnTradeCalculatorHandler OnTradeCalculator;

        public event OnSubscriptionHandler OnSubscription;

        public event OnFeedRequestHanlder OnFeedRequest;

        public event OnAddToMWandSaveScripListHandler OnAddToMWandSaveScripList;

        #endregion Public Events

        private Thread workerThread;
    }
}
