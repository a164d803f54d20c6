/*
 * Keeps the state behind a scanner calls watch: one row per scanned scrip with its latest buy/sell
 * text for each scan type, plus the market watch items that need live prices. Result lines from
 * the server go to AddResultData, which finds or creates a row and sets one signal column, then
 * raises events so listeners can refresh. Ticks go to UpdateCMP, which finds matching rows under a
 * lock and posts price updates to the WPF dispatcher. Price subscription changes go out through
 * the static OnLtpRequest event, and RohitScanner_OnScanRegisterRequest builds a delimited scan
 * request and passes it to OnServerRequestHandler. All events are static, so every handler
 * receives notifications from any instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;




namespace Pelralix.TradeTiger.IgniteScanner
{
    public class RohitScannerBusinessObjects
    {
        /// <summary>
        /// Backing field for Reference, assigned the first time Reference is read.
        /// </summary>
        private static RohitScannerBusinessObjects _reference;

        #region Properties

        private List<Signal> signaltype;
        private List<Indicator> indicatortype;
        /// <summary>
        /// Rows for the calls watch, added only by AddResultData and keyed in practice by scrip
        /// code; UpdateCMP also locks on this collection.
        /// </summary>
        public ObservableCollection<RohitScanDataModel> LstRSCallDetails = new ObservableCollection<RohitScanDataModel>();
        /// <summary>
        /// Items to request live prices for; ProcessSubUnsubscription locks on this list while
        /// reading it and clears it on unsubscribe.
        /// </summary>
        public List<MarketWatchItem> LstSubscribe = new List<MarketWatchItem>();
        /// <summary>
        /// Items already subscribed elsewhere; when subscribing, any whose token is absent from
        /// LstSubscribe is unsubscribed first.
        /// </summary>
        public List<MarketWatchItem> DashBoardSubscribeExisting = new List<MarketWatchItem>();

        public string RequestID;
       
        #endregion

        #region Singleton Constructor

        /// <summary>
        /// Fills SignalType and IndicatorType, so the getter methods return populated lists as soon
        /// as the object exists.
        /// </summary>
        public RohitScannerBusinessObjects()
        {
            InitializeBasicValues();
        }

        public static RohitScannerBusinessObjects Reference
        {
            // Creates the instance on the first read and returns that same instance on every later
            // read.
            get { return _reference ?? (_reference = new RohitScannerBusinessObjects()); }
        }

        #endregion

        #region Public Properties

        public List<Signal> SignalType
        {
            get { return signaltype; }
            set { signaltype = value; }
        }

        public List<Indicator> IndicatorType
        {
            get { return indicatortype; }
            set { indicatortype = value; }
        }

        #endregion

        #region Events

        public static event OnRSCallWatchCompletedArgs OnCallWatchCompleted;
        public static event OnTradeOrderConfirmation OnTradeOrderConfiramtion;
        public static event OnSendSubscriptionArgs OnSendSubscriptionCompleted;
        public static event OnShowBtnEnabledHandler OnShowBtnEnable;
        #endregion

        #region Scanner Setting Options

        /// <summary>
        /// AsEnumerable returns the same list typed as a sequence, so callers see later changes to
        /// SignalType.
        /// </summary>
        public IEnumerable<Signal> GetRSSignalName()
        {
            return this.SignalType.AsEnumerable();
        }

        public IEnumerable<Indicator> GetRSIndicatorName()
        {
            return this.IndicatorType.AsEnumerable();
        }

        /// <summary>
        /// Builds two signals with ids 1 and 2 and three indicators with ids 1 to 3, taking display
        /// names from resources; if a lookup throws, the error is logged and the lists keep only
        /// the entries added before it.
        /// </summary>
        public void InitializeBasicValues()
        {
            try
            {

                SignalType = new List<Signal>();

                Signal strengthSignal = new Signal();
                strengthSignal.Id = 1;
                strengthSignal.SType = Common.Resource.Reference.GetString("SignalStrengthtxt");
                SignalType.Add(strengthSignal);

                Signal reversalSignal = new Signal();
                reversalSignal.Id = 2;
                reversalSignal.SType = Common.Resource.Reference.GetString("MediumReversaltxt");
                SignalType.Add(reversalSignal);

                IndicatorType = new List<Indicator>();

                Indicator phenomenonIndicator = new Indicator();
                phenomenonIndicator.Id = 1;
                phenomenonIndicator.IndicatorName = Common.Resource.Reference.GetString("riPhenominontxt");
                IndicatorType.Add(phenomenonIndicator);

                Indicator heikenAshiIndicator = new Indicator();
                heikenAshiIndicator.Id = 2;
                heikenAshiIndicator.IndicatorName = Common.Resource.Reference.GetString("HeikenashiCanditxt");
                IndicatorType.Add(heikenAshiIndicator);

                Indicator kaguyaIndicator = new Indicator();
                kaguyaIndicator.Id = 3;
                kaguyaIndicator.IndicatorName = Common.Resource.Reference.GetString("KaguyaTenkantxt");
                IndicatorType.Add(kaguyaIndicator);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("InitializeCallsWatchBasicValue"), ex.ToString()));

            }
        }
        #endregion

        #region RohitScannerCallsWatch
        /// <summary>
        /// Each entry is split on the resource semicolon separator with empty parts dropped: field
        /// 0 is the instrument type, 1 the scrip code, 2 the scan type and 3 a text whose third
        /// space-separated word is the buy/sell value. For example, fields "EQ", "500", "2" and a
        /// text whose third word converts to eBuySell.Sell give the row for 500 the RSSellWatch
        /// text in MediumTermReversal. One try wraps the whole loop, so a malformed entry stops the
        /// remaining entries and skips both events.
        /// </summary>
        public void AddResultData(List<string> resultData)
        {
            try
            {

                foreach (string dataItem in resultData)
                {
                    string[] Arrdata = dataItem.Split(Common.Resource.Reference.GetString("SemiColon").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Rows are matched on scrip code text alone; the instrument type is not
                    // compared, so the same code under another instrument type updates the
                    // existing row.
                    RohitScanDataModel rs = LstRSCallDetails.FirstOrDefault((e) =>
                    {
                        int scripCode = e.ScripCode;

                        return scripCode.ToString() == Arrdata[1].Trim();
                    });

                    if (rs == null)
                    {
                        rs = new RohitScanDataModel();

                        rs.InstrumentType = Arrdata[0];
                        rs.ScripCode = Convert.ToInt32(Arrdata[1]);

                        int scripCode = rs.ScripCode;
                        // UniqID joins instrument type and scrip code, so "EQ" and 500 give
                        // "EQ500".
                        rs.UniqID = string.Concat(rs.InstrumentType, scripCode.ToString());

                        LstRSCallDetails.Add(rs);

                    }

                    // Convert.ToInt32 throws on a non-numeric word and indexing throws when the
                    // text has fewer than three words; both end in the outer catch.
                    var enumSide = (eBuySell)Convert.ToInt32(Arrdata[3].Split(new char[] { ' ' })[2]);
                    string buysellSignal = string.Empty;

                    // Values outside the listed cases leave the text empty, which clears that
                    // signal column when it is assigned below.
                    switch (enumSide)
                    {
                        case eBuySell.None:
                            buysellSignal = "";
                            break;
                        case eBuySell.Buy:
                            buysellSignal = Common.Resource.Reference.GetString("RSBuyWatch");
                            break;
                        case eBuySell.NewBuy:
                            buysellSignal = Common.Resource.Reference.GetString("StrengthBuyCrossoverWatch");
                            break;
                        case eBuySell.Sell:
                            buysellSignal = Common.Resource.Reference.GetString("RSSellWatch");
                            break;
                        case eBuySell.NewSell:
                            buysellSignal = Common.Resource.Reference.GetString("StrengthSellCrossoverWatch");
                            break;
                        default:
                            break;
                    }


                    // Since the switch is the last statement in the loop, continue and break both
                    // move on to the next entry; an unknown scan type changes no column, though a
                    // newly created row stays in the list.
                    switch (Arrdata[2])
                    {
                        case "1":
                            rs.RSStrength = buysellSignal;
                            continue;
                        case "2":
                            rs.MediumTermReversal = buysellSignal;
                            continue;
                        case "3":
                            rs.ShortTermReversal = buysellSignal;
                            continue;
                        case "4":
                            rs.HRStrengthWatch = buysellSignal;
                            continue;
                        default:
                            break;
                    }

                }

                // Raised once after all entries are processed, with the whole collection, even
                // when resultData is empty.
                if (OnCallWatchCompleted != null)
                    OnCallWatchCompleted(LstRSCallDetails);
                if (OnSendSubscriptionCompleted != null)
                    OnSendSubscriptionCompleted();
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchAddResultError"), ex.ToString()));

            }


        }

        /// <summary>
        /// intervalType must contain a comma, with the scan type in the second field; without one,
        /// indexing throws and the error is logged. The code mapping here is not the one
        /// AddResultData uses: here "1" picks the HR strength message, and any other code sends an
        /// empty message.
        /// </summary>
        public void NoDataFound(string intervalType)
        {
            try
            {

                var strMsg = "";
                string INTTYPE = intervalType.Split(new char[] { ',' })[1];

                switch (INTTYPE)
                {
                    case "2":
                        strMsg = Common.Resource.Reference.GetString("StrengthBuySellCrossoverNoData");
                        break;
                    case "3":
                        strMsg = Common.Resource.Reference.GetString("MediumTermReversalNoData");
                        break;
                    case "4":
                        strMsg = Common.Resource.Reference.GetString("RSWatchNoData");
                        break;
                    case "1":
                        strMsg = Common.Resource.Reference.GetString("HRStrengthWatchNoData");
                        break;

                }

                // The message event fires before the button-enable event, and both fire even when
                // strMsg is empty.
                if (OnTradeOrderConfiramtion != null)
                    OnTradeOrderConfiramtion(strMsg);
                if (OnShowBtnEnable != null)
                    OnShowBtnEnable();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchNoDataFound"), ex.ToString()));
            }
        }

        /// <summary>
        /// Returns the first row whose scrip code equals the argument, or null when there is none.
        /// </summary>
        public RohitScanDataModel GetCallbyID(long scripCode)
        {
            try
            {
                return LstRSCallDetails.FirstOrDefault((e) => e.ScripCode == scripCode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchGetCallbyIDError"), ex.ToString()));
                return null;
            }
        }

        public static event OnLtpRequestHandler OnLtpRequest;
        /// <summary>
        /// Subscribe: under a lock on LstSubscribe, dashboard items missing from LstSubscribe are
        /// sent with false, then every item in LstSubscribe is collected and, after the lock is
        /// released, sent with true. Unsubscribe: all of LstSubscribe is sent with false, then both
        /// lists are cleared.
        /// </summary>
        public void ProcessSubUnsubscription(bool isSubscribe)
        {
            try
            {

                if (isSubscribe == true)
                {
                    List<MarketWatchItem> markettoUpdate = new List<MarketWatchItem>();
                    if (LstSubscribe != null)
                    {
                        List<MarketWatchItem> lockObject = LstSubscribe;
                        bool lockTaken = false;
                        try
                        {

                            Monitor.Enter(lockObject, ref lockTaken);

                            List<MarketWatchItem> NewLstsubscribe = new List<MarketWatchItem>();

                            NewLstsubscribe.AddRange(LstSubscribe);

                            if (DashBoardSubscribeExisting.Count > 0)
                            {
                                // With dashboard tokens A and B and subscribed tokens B and C,
                                // except holds only A.
                                List<MarketWatchItem> except = DashBoardSubscribeExisting.Where(e => !LstSubscribe.Any(ele => ele.Token == e.Token)).ToList();

                                foreach (var lst in DashBoardSubscribeExisting)
                                {

                                    int index = NewLstsubscribe.FindIndex(e => e.Token == lst.Token);
                                }

                                foreach (var lst in except)
                                {
                                    markettoUpdate.Add(lst);
                                }

                                if (markettoUpdate.Count > 0)
                                {
                                    if (OnLtpRequest != null)
                                        OnLtpRequest(false, markettoUpdate);
                                    // Emptied so the same list can collect the subscribe set below
                                    // without resending the unsubscribed items.
                                    markettoUpdate.Clear();
                                }
                            }

                            // NewLstsubscribe is a copy of LstSubscribe taken under the lock, so
                            // this tests whether LstSubscribe has any items.
                            if (NewLstsubscribe.Count > 0)
                            {
                                foreach (MarketWatchItem markwatch in LstSubscribe)
                                {
                                    markettoUpdate.Add(markwatch);
                                }
                            }


                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(lockObject);
                            }
                        }


                        // Raised after the lock is released, so handlers do not run while holding
                        // it.
                        if (markettoUpdate.Count > 0)
                        {
                            if (OnLtpRequest != null)
                                OnLtpRequest(true, markettoUpdate);
                        }

                    }
                }
                else
                {
                    // The list handed over is the one cleared next, so a handler that keeps the
                    // reference will later find it empty.
                    if ((OnLtpRequest != null))
                        OnLtpRequest(false, LstSubscribe);

                    LstSubscribe.Clear();
                    DashBoardSubscribeExisting.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchProcessSubUnsubscriptionError"), ex.ToString()));
            }
        }

        /// <summary>
        /// Forwards straight to OnLtpRequest; the lists in this class are not changed.
        /// </summary>
        public void SubscribeUnSubscribe(bool isSubscribe, List<MarketWatchItem> mktitem)
        {

            try
            {
                if (OnLtpRequest != null)
                    OnLtpRequest(isSubscribe, mktitem);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchSubscribeUnSubscribeError"), ex.ToString()));
            }

        }

        /// <summary>
        /// A row matches when its scrip code's decimal text equals tick.Token and its instrument
        /// type equals the tick's. Matches are found under the lock, but the updates are queued
        /// with BeginInvoke, so they run on the UI thread after the lock is released and possibly
        /// after this method returns. Each matching row gets its own clone of the tick.
        /// </summary>
        public void UpdateCMP(Tick tick)
        {
            try
            {
                if (tick == null)
                    return;

                ObservableCollection<RohitScanDataModel> lockObject = LstRSCallDetails;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lockObject, ref lockTaken);

                    List<RohitScanDataModel> lststk = LstRSCallDetails.Where(stk =>
                    {
                        int scripCode = stk.ScripCode;
                        return scripCode.ToString() == tick.Token
                                 && stk.InstrumentType == tick.InstrumentType;
                    }).ToList();


                    // When no row matches, nothing is queued and the tick is ignored.
                    if (lststk.Count() > 0)
                    {

                        DispatcherOperation operation = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                        {

                            foreach (RohitScanDataModel stk in lststk)
                            {
                                stk.LastTradedPrice = tick.LastTradedPrice;
                                stk.TickData = tick.Clone();

                            }

                        }));

                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchUpdateCMPError"), ex.ToString()));
            }

        }

        #region Scanner Server Process
        public static event RohitScannerRequestHandler OnServerRequestHandler;

        /// <summary>
        /// Builds the request text. Header fields separated by FieldSeparator: filler, session id,
        /// numeric transaction code, request id, reserved. Body fields separated by the semicolon
        /// resource: usp code, reserved filler, the literal 11, user id, formatted exchange time,
        /// index code, expression, interval, scan name. After these come an empty field, the
        /// numeric user type and the trailer.
        /// </summary>
        public void RohitScanner_OnScanRegisterRequest(string expr, string scanName, string IndexCode, string ReqId, string intervalType, Constants.ScanUserType UserType)
        {
            StringBuilder RequestDataString = new StringBuilder();

            string uspCode = Common.Resource.Reference.GetString("USP_ScanToken");

            // The request id is ReqId, then the ScannerRequest enum name, then the suffix
            // resource; it is stored in this local, not in the RequestID field.
            string RequestID = string.Concat(ReqId, string.Concat(Constants.RequestTranCode.ScannerRequest.ToString(), Common.Resource.Reference.GetString("RequestIdSuffix")));

            string fieldSeparator = Common.Resource.Reference.GetString("FieldSeparator");
            string dataSeparator = Common.Resource.Reference.GetString("SemiColon");

            try
            {
                var obj = RequestDataString.Append(Common.Resource.Reference.GetString("Fillertxt")).Append(fieldSeparator);
                var sessionID = RequestDataString.Append(Constants.SessionID).Append(fieldSeparator);
                var TranCode = RequestDataString.Append((int)Constants.RequestTranCode.ScannerRequest).Append(fieldSeparator);
                var _RequestID = RequestDataString.Append(RequestID).Append(fieldSeparator);
                var reserved = RequestDataString.Append(Common.Resource.Reference.GetString("Reservedtxt")).Append(fieldSeparator);
                var userCode = RequestDataString.Append(uspCode).Append(dataSeparator);
                var filter = RequestDataString.Append(Constants.Constant_ReservedFiller).Append(dataSeparator);
                var scanCount = RequestDataString.Append(11).Append(dataSeparator);
                var UserId = RequestDataString.Append(Constants.USPUserID).Append(dataSeparator);
                var exchangeTime = RequestDataString.Append(Constants.ExchangeTime.ToString(Common.Resource.Reference.GetString("ExchangeTimeFormat"))).Append(dataSeparator);

                var scnIndexCode = RequestDataString.Append(IndexCode).Append(dataSeparator);
                var scnExpression = RequestDataString.Append(expr).Append(dataSeparator);
                var scanInterval = RequestDataString.Append(intervalType).Append(dataSeparator);
                var ScanName = RequestDataString.Append(scanName).Append(dataSeparator);
                
                // The extra separator leaves an empty field between the scan name and the user
                // type.
                var sUsrType = RequestDataString.Append(dataSeparator).Append((int)UserType).Append(fieldSeparator);
                var filter1 = RequestDataString.Append(Common.Resource.Reference.GetString("Trailertxt"));
               

                // The usp code is passed as the handler's second argument, whose parameter is
                // named exchange.
                if (OnServerRequestHandler != null)
                    OnServerRequestHandler(RequestDataString.ToString(), uspCode, RequestID);

                // Logged only after the handler returns; if building the text or the handler
                // throws, the catch logs the exception instead.
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchRecievedData"), RequestID, Common.Resource.Reference.GetString("CallsWatchTickListCount"), IndexCode));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, string.Concat(Common.Resource.Reference.GetString("CallsWatchSend"), ex.ToString()));
            }


        }

        #endregion

        #endregion

        #region Delegates

        /// <summary>
        /// Receives true to subscribe or false to unsubscribe, with the items concerned; the list
        /// may be one this class later clears or reuses.
        /// </summary>
        public delegate void OnLtpRequestHandler(bool isSubscribe, List<MarketWatchItem> mktItem);
        public delegate void OnRSCallWatchCompletedArgs(ObservableCollection<RohitScanDataModel> data);
        public delegate void OnSendSubscriptionArgs();
        public delegate void OnShowBtnEnabledHandler();
        public delegate void OnTradeOrderConfirmation(string message);
        public delegate void RohitScannerRequestHandler(string datatosend, string exchange, string reqId);

        #endregion

    }
}
