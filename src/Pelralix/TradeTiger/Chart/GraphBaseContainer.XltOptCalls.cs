/*
 * Builds a trading call from the chart's drawn tools and zones, validates it, queues it for
 * sending, and loads an existing call back onto the chart for editing. SendXltCall first checks
 * that trading is enabled for the chart's portfolio. It then either creates a new call or changes
 * the loaded call held in xltoptUpdateCall, copying tool values and dates into it. LoadXltZones
 * and SetLocalZoneDetail turn zone rectangles into zone details, and ValidateZones rejects
 * overlapping zones of different kinds. GenerateXltOptCallMenus, _update_Click and LoadCallingCard
 * fill xltoptUpdateCall, which a later SendXltCall with isbuy false relies on.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.CustomMessageBox;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The base class for the graph container which contains the main class which contains the graph and other related control.
    /// </summary>
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        #region XltOption Methods

        /// <summary>
        /// Sends the Call to the XltOption for which the Call has been Generated
        /// </summary>
        /// <param name="graphContainer"> The graph container from which the call has to be sent</param>
        /// <param name="isbuy"> Is the call a new call (true) or an update of the loaded call (false) </param>
        private void SendXltCall(GraphContainer graphContainer, bool isbuy)
        {
            // Any exception in the steps below, including Last() on a chart with no data items, is
            // caught and only logged, so nothing is sent.
            try
            {
                Pelralix.TradeTiger.Global.GraphKey graphKey = graphContainer.GraphKey;
                // The scrip code's text doubles as the portfolio name; each case below reads the
                // matching trading controller's status.
                string portfolioCode = graphKey.ScripCode.ToString();

                if (!string.IsNullOrEmpty(portfolioCode))
                {
                    bool tradeDisabled = false;
                    // A code that matches no case leaves tradeDisabled false, so the call is not
                    // blocked here.
                    switch (portfolioCode)
                    {
                        case "TRADE":
                            tradeDisabled = Links.gbTradingControllerTrade.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        case "INTRADAY":
                            tradeDisabled = Links.gbTradingControllerIntraday.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;
                        case "COURIER":
                            tradeDisabled = Links.gbTradingControllerCourier.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        case "NON TRADE":
                            tradeDisabled = Links.gbTradingControllerNonTrade.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        case "DEMO TRADE":
                            tradeDisabled = Links.gbTradingControllerTradeDemo.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        case "DEMO NON TRADE":
                            tradeDisabled = Links.gbTradingControllerDemoNonTrade.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        case "MUTUAL FUND":
                            tradeDisabled = Links.gbTradingControllerMutualFund.TradeStatus == Constants.TradeStatus.DISABLED;
                            break;

                        default:
                            break;

                    }

                    // Stops before any call object is built or changed, so a disabled portfolio
                    // leaves xltoptUpdateCall untouched.
                    if (tradeDisabled)
                    {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(SCString.TradeDisabledForPortFolio + portfolioCode);
                        return;
                    }
                }

                Pelralix.TradeTiger.XltOption.XltOptCall xltOptCall = null;
                // Each tool is the first one of its type on the chart, or null when none is drawn;
                // later steps skip the fields of a missing tool.
                Target1New t1New = (Target1New)graphContainer.lstTools.FirstOrDefault(p => p.ToolType == Constants.ToolType.TARGET1NEW);
                Target1New tBuy = (Target1New)graphContainer.lstTools.FirstOrDefault(p => p.ToolType == Pelralix.TradeTiger.Global.Constants.ToolType.BUYTARGET);
                Target1New tSL = (Target1New)graphContainer.lstTools.FirstOrDefault(p => p.ToolType == Pelralix.TradeTiger.Global.Constants.ToolType.STOPLOSS);
                Target1New tOppVal = (Target1New)graphContainer.lstTools.FirstOrDefault(p => p.ToolType == Pelralix.TradeTiger.Global.Constants.ToolType.OPPOSITEVALUECONVERTOR);

                // The rounding mode passed to Symbol.RoundoffDecimal is "y" by default and "e"
                // when the analysis object marks the instrument as currency.
                string tVarName = "y";
                if (anz != null)
                {
                    if (anz.iscurrency)
                    {
                        tVarName = "e";
                    }
                }

                Tuple<string, string> t11 = null;

                if (isbuy)
                {

                    xltOptCall = new Pelralix.TradeTiger.XltOption.XltOptCall(true);
                    xltOptCall.iscallOption = false;
                    // Item1 and Item2 are joined and split on '-': "A" with "-B" gives expirydate
                    // "A" and expiry "B", and text with no '-' becomes the whole expirydate with
                    // expiry "CON". Only the first two parts are used.
                    t11 = this.GetFromToFromCode(graphKey);
                    string dateValue = string.Concat(t11.Item1, t11.Item2);
                    if (!dateValue.Contains("-"))
                    {
                        xltOptCall.expirydate = dateValue.Split('-')[0];
                        xltOptCall.expiry = "CON";
                    }
                    else
                    {
                        xltOptCall.expirydate = dateValue.Split('-')[0];
                        xltOptCall.expiry = dateValue.Split('-')[1];
                    }

                    string thisScripCode = graphKey.ScripCode.ToString();
                    // Only a new call gets its symbol, exchange, priority, times, trade style and
                    // time frame set; an update keeps the values already on the loaded call.
                    xltOptCall.symbol = ChartUtil.GetSymbolFormatted(LoginController.GetInstance(), thisScripCode, XltOptCoreType.ScripCode, true);
                    xltOptCall.exchangeCode = Symbol.ToInt32Ex(graphKey.ExchangeCode);
                    xltOptCall.priority = 1;
                    xltOptCall.InsertedTime = xltOptCall.UpdatedTime = Pelralix.TradeTiger.Global.TRUtil.GetFTTime();
                    xltOptCall.tradeStyle = (byte)ChartUtil.GetGraphType(anz);
                    xltOptCall.TimeFrame = ChartUtil.GetTimeFrame(anz, graphKey);

                    // The direction comes from the target versus the opposite-value tool: target
                    // 120 over opposite 100 gives isBuy 0, and an equal or lower target gives 1.
                    // If either tool is missing, isBuy is not set here.
                    if (t1New != null && tOppVal != null)
                    {
                        if (t1New.Val > tOppVal.Val)
                        {
                            xltOptCall.isBuy = 0;  
                        }
                        else
                        {
                            xltOptCall.isBuy = 1;  
                        }
                    }
                    // Clearing the loaded call before LoadXltZones runs makes every rectangle a
                    // new zone with file number 0.
                    xltoptUpdateCall = null;// for the call which are generated manually
                }
                else //xlt update call
                {
                    // From here on xltOptCall is the loaded call itself, so every field written
                    // below changes xltoptUpdateCall in place, even if a later check returns
                    // early.
                    decimal decTCurrent = 0;

                    decimal pricetargetpull = 0;
                    // A target held as "first-second" keeps only its second part. The current
                    // target tool value takes the first part's place, or 0 when no target tool is
                    // drawn.
                    if (xltoptUpdateCall.tvalue.Contains("-"))
                    {
                        pricetargetpull = decimal.Parse(xltoptUpdateCall.tvalue.Split(new char[] { '-' })[1]);
                        if (t1New != null)
                        {
                            float tempCurrent = t1New.Val;
                            decTCurrent = decimal.Parse(Symbol.RoundoffDecimal(ref tempCurrent, tVarName));
                        }

                        // For isBuy 0 the larger value is put first: "95-110" with a target of 100
                        // swaps to "110-100", while a target of 120 gives "120-110".
                        if (xltoptUpdateCall.isBuy == 0)
                        {
                            if (decTCurrent < pricetargetpull)
                            {
                                var swapValue1 = decTCurrent;
                                decTCurrent = pricetargetpull;
                                pricetargetpull = swapValue1;
                            }
                        }
                        // For isBuy 1 the smaller value is put first: "100-90" with a target of
                        // 105 swaps to give "90-105".
                        if (xltoptUpdateCall.isBuy == 1)
                        {
                            if (decTCurrent > pricetargetpull)
                            {
                                var swapValue = decTCurrent;
                                decTCurrent = pricetargetpull;
                                pricetargetpull = swapValue;
                            }
                        }

                        // When both values are equal the stored target text is left as it was.
                        if (decTCurrent != pricetargetpull)// Call from call watch manual modify
                        {
                            xltoptUpdateCall.tvalue = string.Concat(Symbol.RoundoffDecimal(ref decTCurrent, tVarName), "-", Symbol.RoundoffDecimal(ref pricetargetpull, tVarName));
                        }
                    }
                    else
                    {
                        // A single-value target is replaced outright by the target tool's current
                        // value.
                        float tempValue = t1New.Val;
                        xltoptUpdateCall.tvalue = Symbol.ToFloatEx(ref tempValue);
                    }
                    xltOptCall = xltoptUpdateCall;
                }
                // The creation date is taken from the chart's last data item, not from the clock.
                xltOptCall.creationDate = TRUtil.GetFTDate(graphContainer.GetGraphControl().GetGraphData().GraphDataItems.Last());
                if (isbuy)
                {

                    // On update the tvalue worked out above is kept; only a new call takes the
                    // rounded target, or the empty constant when no target tool exists.
                    if (t1New != null)
                    {
                        float tempVar = t1New.Val;
                        xltOptCall.tvalue = Symbol.RoundoffDecimal(ref tempVar, tVarName);
                    }
                    else
                    {
                        xltOptCall.tvalue = Constants.SC_EMPTY;
                    }
                }
                if (tBuy != null)
                {
                    float tempVar2 = tBuy.Val;
                    xltOptCall.tvalue2 = Symbol.RoundoffDecimal(ref tempVar2, tVarName);
                }
                if (tSL != null)
                {
                    float tempVar3 = tSL.Val;
                    xltOptCall.tvalue3 = Symbol.RoundoffDecimal(ref tempVar3, tVarName);
                }
                // A new call puts the opposite-value tool's rounded value into both tvalue4 and
                // tvalue5.
                if (isbuy)
                {
                    if (tOppVal != null)
                    {
                        float tempVar4 = tOppVal.Val;
                        xltOptCall.tvalue4 = Symbol.RoundoffDecimal(ref tempVar4, tVarName);
                        float tempVar5 = tOppVal.Val;
                        xltOptCall.tvalue5 = Symbol.RoundoffDecimal(ref tempVar5, tVarName);
                    }
                }
                else
                {
                    // On update xltOptCall and xltoptUpdateCall are the same object, so these two
                    // lines keep the stored values.
                    xltOptCall.tvalue4 = xltoptUpdateCall.tvalue4;
                    xltOptCall.tvalue5 = xltoptUpdateCall.tvalue5;
                }
                // Fields tvalue6 to tvalue9 hold each tool's from/to time span as text; a missing
                // tool leaves its field unchanged.
                if (tOppVal != null)
                {
                    xltOptCall.tvalue6 = GetObjectDateToString(tOppVal.GetFromTime(), tOppVal.GetToTime());
                }
                if (tSL != null)
                {
                    xltOptCall.tvalue7 = GetObjectDateToString(tSL.GetFromTime(), tSL.GetToTime());
                }
                if (tBuy != null)
                {
                    xltOptCall.tvalue8 = GetObjectDateToString(tBuy.GetFromTime(), tBuy.GetToTime());
                }
                if (t1New != null)
                {
                    xltOptCall.tvalue9 = GetObjectDateToString(t1New.GetFromTime(), t1New.GetToTime());
                }
                // Zones must be built before GetDSZoneDetails() is cleared below, because
                // LoadXltZones looks up existing zones in the loaded call's list.
                List<Pelralix.TradeTiger.XltOption.XltOptDSZoneDetail> lstZones = this.LoadXltZones(graphContainer);

                // The three checks run in this order: overlapping zones of different kinds, then
                // no zones at all, then trade style 1. Each shows a message and returns without
                // queuing a request.
                if (!ValidateZones(lstZones))
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(SCString.ProcessFail + Constants.C_NEW_LINE + SCString.ZoneObjectIntersect);
                    return;
                }

                if (lstZones.Count == 0)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult2 = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(SCString.ProcessFail + Constants.C_NEW_LINE + SCString.SpeedIndicatorNoIndicater);
                    return;
                }
                if (xltOptCall.tradeStyle == 1)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult3 = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(SCString.CanNotSendIntradayCall);
                    return;
                }
                // Any zone on the loaded call with no matching rectangle drops out here, because
                // the list is replaced by the rebuilt zones.
                xltOptCall.GetDSZoneDetails().Clear();
                xltOptCall.GetDSZoneDetails().AddRange(lstZones);
                // The call is kept on the container as tempXltOptCall; the transaction code tells
                // a new call apart from a change to the loaded one.
                graphContainer.tempXltOptCall = xltOptCall;

                if (isbuy)
                {
                    graphContainer.AddXltSendRequest(xltOptCall, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.SETFUTCALLS);
                }
                else //xlt update call
                {
                    graphContainer.AddXltSendRequest(xltOptCall, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.MODIFYFUTCALLS);
                }


                // After queuing, the full-screen state is switched: off when trading state is
                // disabled and the page has focus, on when it is enabled and the page lacks focus.
                // MyAnalysis mode is left alone in both cases.
                if (!TradeStateControl.TradeStatEnabled)
                {
                    if (graphContainer.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        if (graphContainer.IsPageFocused())
                        {
                            GraphControl.FullScreenToggle(graphContainer, false);
                            return;
                        }
                    }
                }
                if (TradeStateControl.TradeStatEnabled)
                {
                    if (graphContainer.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        if (!graphContainer.IsPageFocused())
                        {
                            GraphControl.FullScreenToggle(graphContainer, true);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // All failures end here with a log entry; the user sees no message for them.
                GeneralEvents.Reference.LogException(this, string.Concat(SCString.ErrorSend, ex.ToString()));
            }
        }
        /// <summary>
        /// Returns false when a zone overlaps another zone whose strZone has a different first
        /// character. Zones sharing that first character may overlap. The check asks whether either
        /// end of a later zone lies inside an earlier zone's range, or the later zone encloses that
        /// range, bounds included. Example: zones
        /// 100–110 and 105–120 with different first characters give false. An empty list gives
        /// true. Any exception, such as an empty strZone, is logged and also gives false.
        /// </summary>
        public bool ValidateZones(List<XltOptDSZoneDetail> lstcallzones)
        {
            try
            {
                // Each unordered pair is tested once, with the later zone j against the earlier
                // zone i's range.
                for (int i = 0; i < lstcallzones.Count; i++)
                {
                    for (int j = i + 1; j < lstcallzones.Count; j++)
                    {
                        // j is always greater than i, so this skip applies only when the same
                        // object appears twice in the list.
                        if ((object)lstcallzones[i] == (object)lstcallzones[j])
                        {
                            //it means its the same zone being compared.. that can be left to be compared
                            continue;
                        }

                        // Zone j starts inside zone i: i 100–110 and j 105–120 with kinds starting
                        // "B" and "S" return false. The same first character lets the pair pass.
                        if (lstcallzones[j].nFromLocation >= lstcallzones[i].nFromLocation && lstcallzones[j].nFromLocation <= lstcallzones[i].nToLocation)//valid Zone check
                            if (lstcallzones[i].strZone.Substring(0, 1) != lstcallzones[j].strZone.Substring(0, 1))
                            {
                                return false;
                            }
                        // Zone j ends inside zone i, for example i 100–110 and j 90–105.
                        if (lstcallzones[j].nToLocation >= lstcallzones[i].nFromLocation && lstcallzones[j].nToLocation <= lstcallzones[i].nToLocation)  //valid Zone check
                            if (lstcallzones[i].strZone.Substring(0, 1) != lstcallzones[j].strZone.Substring(0, 1))
                            {
                                return false;
                            }
                        // Zone j encloses zone i, for example i 105–110 and j 100–120, which
                        // neither test above catches. The three tests together catch every overlap
                        // of inclusive ranges, touching ends included.
                        if (lstcallzones[j].nFromLocation <= lstcallzones[i].nFromLocation && lstcallzones[j].nToLocation >= lstcallzones[i].nToLocation)  //valid Zone check
                            if (lstcallzones[i].strZone.Substring(0, 1) != lstcallzones[j].strZone.Substring(0, 1))
                            {
                                return false;
                            }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, string.Concat("Method Name : validateZones ::: Error in validation of zones. Error:", ex.ToString()));
                return false;
            }
        }
        /// <summary>
        /// Loads the zones into the xlt option object
        /// </summary>
        /// <param name="graphContainer"> The graph container to be updated from </param>
        /// <returns> List of the xlt zones option details </returns>
        private List<XltOptDSZoneDetail> LoadXltZones(GraphContainer graphContainer)
        {
            // Only one try block covers the loop, so an exception on one rectangle ends the loop
            // and returns the zones collected so far.
            List<XltOptDSZoneDetail> lstzones = new List<XltOptDSZoneDetail>();
            try
            {
                // Only zone rectangles marked for forward detection become zones; other tools and
                // unmarked rectangles are ignored.
                IEnumerable<ZoneRectangleNew> zoneRectlist = graphContainer.lstTools.OfType<ZoneRectangleNew>().Where(x => x.isInForwardDetection);
                if (zoneRectlist.Count() > 0)
                {
                    foreach (var zonerect in zoneRectlist)
                    {
                        int tzoneno = 0;
                        long tempfileno = 0;
                        // The file number is the loaded call's ID, or 0 when no call is loaded.
                        tempfileno = xltoptUpdateCall != null ? xltoptUpdateCall.ID : 0;
                        byte tqtytype = 0;
                        // For a code such as "3-1200-1", the parts give zone number 3, file number
                        // 1200 and quantity type 1.
                        string[] strzonecode = zonerect.zoneCode.Split(new char[] { '-' });
                        string x2801 = "y";
                        if (graphContainer != null && anz.iscurrency)
                        {
                            x2801 = "e";
                        }

                        // Rectangles coded "CR-NEW", and every rectangle when no call is loaded,
                        // are new zones with zone number 0. Any other code is read as
                        // "zone-file-qty" and refers to a zone already on the loaded call.
                        if (zonerect.zoneCode == "CR-NEW" || xltoptUpdateCall == null)
                        {
                            tzoneno = 0;
                            SetLocalZoneDetail(lstzones, zonerect, tzoneno, tempfileno, tqtytype);
                        }
                        else
                        {
                            // A code with fewer than three parts makes indexing throw, which is
                            // caught below and ends loading.
                            tzoneno = Symbol.ToInt32Ex(strzonecode[0]);
                            tempfileno = Symbol.ToInt64Ex(strzonecode[1]);
                            tqtytype = Symbol.ToByteEX(strzonecode[2]);
                            // The matching zone on the loaded call is changed in place, so its
                            // values and dates change on xltoptUpdateCall too. Its file number,
                            // zone number and instruction stay as they were.
                            XltOptDSZoneDetail objzone = this.xltoptUpdateCall.GetDSZoneDetails().FirstOrDefault(p => p.ZoneNo == tzoneno);
                            XltOptDSZoneDetail dsplittest = objzone;
                            float tempVar = zonerect.fromValue;
                            // Prices are rounded with the same "y"/"e" mode used for tool values,
                            // then stored in decimal-and-string form.
                            dsplittest.nFromValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempVar, x2801));
                            XltOptDSZoneDetail dsplittest2 = objzone;
                            tempVar = zonerect.toValue;
                            dsplittest2.nToValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempVar, x2801));
                            objzone.dFromDate = GetTimeFrameObj(zonerect.fromTimeFrameObj, zonerect.fromDateTime);
                            objzone.dToDate = GetTimeFrameObj(zonerect.toTimeFrameObj, zonerect.toDateTime);
                            lstzones.Add(objzone);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat(SCString.ErrorLoadXltZone, ex.ToString()));
            }
            return lstzones;
        }
        /// <summary>
        /// Adds one new zone detail for a buy-zone or sell-zone rectangle; the two branches differ
        /// only in the instruction. Rectangles of any other tool type add nothing.
        /// </summary>
        private void SetLocalZoneDetail(List<XltOptDSZoneDetail> lstzones, ZoneRectangleNew zonerect, int tzoneno, long tfileno, byte tqtytype)
        {
            string x2801 = "y";
            if (anz != null)
            {
                if (anz.iscurrency)
                {
                    x2801 = "e";
                }
            }

            string strcode = string.Empty;
            // The zone's bNo joins the rectangle's first and second zone parts, with no separator
            // between them.
            strcode = string.Concat(zonerect.firstZone, zonerect.secondZone);
            try
            {
                float tempValue;
                if (zonerect.toolType == Constants.ToolType.BUYZONE)
                {
                    XltOptDSZoneDetail buyZone = new XltOptDSZoneDetail();
                    buyZone.Fileno = tfileno;
                    buyZone.ZoneNo = tzoneno;
                    buyZone.instruction = TradeConstant.BifurcationsAnalysingMenuBarText.Buy;
                    buyZone.bNo = strcode;
                    tempValue = zonerect.fromValue;
                    buyZone.nFromValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempValue, x2801));
                    tempValue = zonerect.toValue;
                    buyZone.nToValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempValue, x2801));
                    buyZone.dFromDate = GetTimeFrameObj(zonerect.fromTimeFrameObj, zonerect.fromDateTime);
                    buyZone.dToDate = GetTimeFrameObj(zonerect.toTimeFrameObj, zonerect.toDateTime);
                    // The quantity-type byte is stored in toBeDeleted; LoadXltZones always passes
                    // 0 for new zones.
                    buyZone.toBeDeleted = tqtytype;
                    lstzones.Add(buyZone);
                }
                else if (zonerect.toolType == Constants.ToolType.SELLZONE)
                {
                    XltOptDSZoneDetail sellZone = new XltOptDSZoneDetail();
                    sellZone.Fileno = tfileno;
                    sellZone.ZoneNo = tzoneno;
                    sellZone.instruction = TradeConstant.BifurcationsAnalysingMenuBarText.Sell;
                    sellZone.bNo = strcode;
                    tempValue = zonerect.fromValue;
                    sellZone.nFromValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempValue, x2801));
                    tempValue = zonerect.toValue;
                    sellZone.nToValue = Symbol.ToDecimalAndStringEx(Symbol.RoundoffDecimal(ref tempValue, x2801));
                    sellZone.dFromDate = GetTimeFrameObj(zonerect.fromTimeFrameObj, zonerect.fromDateTime);
                    sellZone.dToDate = GetTimeFrameObj(zonerect.toTimeFrameObj, zonerect.toDateTime);
                    sellZone.toBeDeleted = tqtytype;
                    lstzones.Add(sellZone);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat(SCString.ErrorSettingLocal, ex.ToString()));
            }
        }


        #region "XltOptCallMenus"
        public void SetXltOptCallMenusVisiblity()
        {
           
        }

        #endregion


        #region "XltOptCallMenus"
        /// <summary>
        /// create xltoptcall menuitems and display the menu 
        /// </summary>
        /// <param name="call">XltOptCall object to create the menuitems from</param>
        /// <param name="isfromXltOptCallWatch">true - the call of the matching symbol menu item is loaded right away</param>
        public void GenerateXltOptCallMenus(Pelralix.TradeTiger.XltOption.XltOptCall call, bool isfromXltOptCallWatch)
        {
            try
            {
                // Clears the loaded call, the update count and the update label before building
                // menus, so if loading fails no earlier call stays active.
                xltoptUpdateCall = null;
                IgniteUpdateCount = 0;
                tsUpdate.Text = string.Empty;
                // Menus and their sub-menus are both fetched for the menu context taken from the
                // given call; each top-level item is tagged with its menu Id.
                var xltOptionMenuDetails = XltOptionUtil.LoadXltOptionMenus(LoginController.GetInstance(), XltOptionUtil.GetWLMenuContext(call));
                ToolStripMenuItem currentSymbol = null; // the current indicator;
                foreach (var item in xltOptionMenuDetails)
                {

                    var mnu = new ToolStripMenuItem(item.Name);
                    mnu.ToolTipText = item.Name;
                    mnu.Tag = item.Id;

                    var xltOptionSubMenuDetails = XltOptionUtil.LoadXltOptionSubMenus(LoginController.GetInstance(), item.Id, XltOptionUtil.GetWLMenuContext(call));
                    foreach (var subitem in xltOptionSubMenuDetails)
                    {
                        var submnu = new ToolStripMenuItem(subitem.Name);
                        submnu.ToolTipText = subitem.Name;
                        // Each sub-item is tagged with its indicator code, which _update_Click
                        // reads as the scrip code to load.
                        submnu.Tag = subitem.IndicatorCode;
                        int idx = mnu.DropDownItems.Add(submnu);
                        submnu.Click += _update_Click;
                        // The sub-item to load is the one under the menu named after the call's
                        // option expiry whose text equals the call's symbol. If several match, the
                        // last one wins.
                        if (item.Name == call.GetOptionExpire)
                        {
                            if (subitem.Name == call.symbol)
                                currentSymbol = submnu;
                        }
                    }

                }
                // If no sub-item matched, currentSymbol is null and _update_Click returns at once,
                // so nothing is loaded.
                if (isfromXltOptCallWatch)
                {
                    //to throw the click event on the calling control, assign its sender to it,
                    //This is just an attempt to reduce the number of code.
                    _update_Click(currentSymbol, null);
                }
            }
            catch (ArgumentException aex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat("Class Name : GraphContainer :  Function Name : cmsXltCallWatchRecordNew_Opening :  ", aex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat("Class Name : GraphContainer :  Function Name : cmsXltCallWatchRecordNew_Opening :  ", ex.ToString()));
            }

        }

        /// <summary>
        /// Event of submenu of any root menus for loading call with selected symbol
        /// </summary>
        /// <param name="sender">.tag = scripcode </param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void _update_Click(object sender, EventArgs e)
        {
            try
            {
                // A null sender comes from GenerateXltOptCallMenus when no menu item matched the
                // call.
                if (sender == null)
                {
                    return;
                }
                else
                {
                    var item = sender as ToolStripMenuItem;
                    if (item != null)
                    {
                        if (item.Tag != null)
                        {
                            // The tag is read as a 64-bit scrip code. The analysis object gets it
                            // before the call is loaded, so loading works on that code.
                            long tempscode = Symbol.ToInt64Ex(Symbol.ObjectToStringEx(item.Tag));
                            string tempsymbol = Symbol.ObjectToStringEx(sender);

                            if (anz != null)
                            {
                                anz.SetScriptCode(tempscode);
                            }
                            LoadCallingCard(tempsymbol, tempscode);
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat("Class Name : GraphContainer :  Function Name : _update_Click :  ", ex.ToString()));
            }
        }

        /// <summary>
        /// loads the call into calling card panel and sends the intruction to shift to Callwatch mode and refreshes the graph
        /// </summary>
        /// <param name="symbol">symbol as text of the call </param>
        /// <param name="scode">scriptcode of the call</param>
        /// <remarks></remarks>
        private void LoadCallingCard(string symbol, long scode)
        {
            try
            {
                // The call is fetched by scrip code first; the chart mode is switched only after
                // that.
                XltOptCall tempxltoptcall = XltOptionDataManager.GetXLTOption(LoginController.GetInstance(), scode);

                // The parent form must be a GraphContainer; otherwise the cast throws, and the
                // exception is logged below before the mode changes.
                anz = (GraphContainer)ParentForm;
                if (ChartUtil.GetCurrentMode(anz) != WinFormChartConstant.Mode.XLTOption)
                {
                    ChartUtil.SetCurrentMode(anz, WinFormChartConstant.Mode.XLTOption);
                }
                GraphUtil.startUp_Grid(this);
                // Both mode labels show the loaded call's option expiry in brackets.
                tsCurrentMode.Text = aoj.Text = string.Concat("XLTOption   [", tempxltoptcall.GetOptionExpire, "]");
                tsUpdate.Visible = true;
                tsUpdate.Enabled = true;
                SetXltOptCallMenusVisiblity();
                // Storing the call here is what puts SendXltCall and LoadXltZones into update mode
                // for it.
                xltoptUpdateCall = tempxltoptcall;

                GraphUtil.updateGraphAndCallWatch(this, anz, tempxltoptcall, true);

                List<ITool> anlAttachedCallList = GraphUtil.GetAnnotations(anz, tempxltoptcall);
                // Drawing tools stay disabled while a call is loaded, so the chart's tools are
                // limited to those placed for the call.
                tsHorizontalLineMain.Enabled = false;
                tsTrendLineMain.Enabled = false;
                tsFibonacciLineMain.Enabled = false;
                tsFreeLineMain.Enabled = false;
                tsParallelMain.Enabled = false;
                tsParallelMain_tsToolsMain.Enabled = false;
                tsRetracementLineMain.Enabled = false;
                tVerticalLineMain.Enabled = false;
                tsMeasureToolMain.Enabled = false;
                tsFibonacciArcMain.Enabled = false;
                tsFibonacciFanMain.Enabled = false;
                apo.Enabled = false;
                app.Enabled = false;
                CallLockSign();
                // The MyAnalysis check box follows the mode label's text.
                if (tsCurrentMode.Text != "MyAnalysis")
                {
                    tsMyAnalysis.Checked = false;
                }
                else
                {
                    tsMyAnalysis.Checked = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, string.Concat("Class Name : GraphContainer :  Function Name : LoadCallingCard :  ", ex.ToString()));
            }
        }

        #endregion

        #endregion
    }
}
