/*
 * Builds a graph data request string for one scrip and sends it over the graph connection, in two
 * overloads: one with no date range and one that carries a from/to range. Each overload first
 * looks up the sub-request strings GraphRequestManager holds for the scrip's token and returns
 * early if this request is already there. It then picks a request code from the graph type,
 * exchange, instrument type and the workspace's continuous-chart settings, and joins that code
 * with the exchange name to form the key strEncoderEncoded. A new GraphData is stored under that
 * key in the exchange's GraphDataHolder before the message is sent. After sending, the key is
 * registered with GraphRequestManager only while connected, the network is available and the user
 * has not stayed logged off.
 */
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Sends a request with no date range; a duplicate is detected by grk.ToString() alone, and
        /// on a duplicate the tracker status is set to pending instead of sending again.
        /// </summary>
        private void BuildAndSendGraphRequest(object e, Constants.GraphDataType GraphDataType, string ExchangeName, string Token)
        {
            try
            {
                GraphKey grk = new GraphKey();
                StringBuilder StrGraphDataParam = new StringBuilder();
                string strEncoderEncoded = string.Empty;
                string strTicksD = string.Empty;
                grk.MarketWatchToken = Token;
                grk.Exchange = ExchangeName;
                grk.GraphDataType = GraphDataType;
                // All of grk's fields are filled here, before grk.ToString() is used as the
                // duplicate key below.
                grk.RequestTime = grk.GetRequestTime();

                // The match is on token alone, not on exchange, and only the first matching key's
                // sub-request list is consulted.
                List<GraphKey> lstGkey = GraphRequestManager.RequestKeyList.Where(i => i.MarketWatchToken == grk.MarketWatchToken).ToList();
                List<string> lstSubRequestTime;
                // With no earlier key an empty list is used, so the duplicate check passes and
                // this same list is later handed to AddRequestKey.
                if (lstGkey.Count > 0)
                    lstSubRequestTime = GraphRequestManager.GetSubRequestTimeToken(lstGkey.First());
                else
                    lstSubRequestTime = new List<string>();

                // On a duplicate the method returns before the holder reset and the send, so the
                // existing GraphData for this key is left in place.
                if (lstSubRequestTime.Contains(grk.ToString()))
                {
                    LoggerUtility.Instance.Debug(grk.Exchange + grk.MarketWatchToken + " (PlotType: " + grk.GraphDataType.ToString() + " ) MarketWatchToken is already in the Request List");
                    GraphRequestTracker.Instance.UpdateRequestStatus(grk, Constants.GraphRequestPending);
                    return;
                }

                LoggerUtility.Instance.Debug(" Sending Graph Historical Intraday Request for MarketWatchToken: " + Token.ToString() + " (PlotType: " + GraphDataType.ToString());

                // A GraphDataType outside these four cases leaves strTicksD and strEncoderEncoded
                // empty, and the empty key later stops the send.
                switch (GraphDataType)
                {
                    case Constants.GraphDataType.INTRADAY:
                        // For these four exchanges the scrip is cast to DerScripMaster; code 3062
                        // is chosen only when the scrip is a future (trimmed InstrumentType equal
                        // to FutureInstrumentType) or the token is one of the listed values, and
                        // continuous intraday charts are on. Example: a future on NF with the
                        // setting off leaves strTicksD empty, so it falls through to 3013.
                        if (grk.Exchange == Constants.NFText || grk.Exchange == Constants.RNText || grk.Exchange == Constants.RMText || grk.Exchange == Constants.BFText)
                        {
                            DerScripMaster derScrip = (DerScripMaster)GlobalDataHandler.GetScripObject(ExchangeName, Token);
                            // The listed tokens qualify even when no scrip object is found,
                            // because they are tested outside the null check.
                            if ((derScrip != null && (derScrip.InstrumentType != null && derScrip.InstrumentType.Trim() == Constants.FutureInstrumentType)) || Token == "13689" || Token == "13665" || Token == "13676" || Token == "3109" || Token == "19916")
                            {
                                if (AppsWorkspace.Instance.IsContinuousIntradayChart)
                                    strTicksD = 3062.ToString();
                            }
                        }
                        // MX and NX scrips get 3062 from the setting alone, with no
                        // instrument-type test; the empty check keeps any code chosen above.
                        if (string.IsNullOrEmpty(strTicksD) && (grk.Exchange == Constants.MXText || grk.Exchange == Constants.NXText))
                        {
                            if (AppsWorkspace.Instance.IsContinuousIntradayChart)
                                strTicksD = 3062.ToString();
                        }
                        // Plain intraday request (IntradayGraph, 3013) is the fallback whenever no
                        // continuous code was chosen.
                        if (string.IsNullOrEmpty(strTicksD))
                            strTicksD = 3013.ToString();
                        // The key is the code text followed by the exchange name, so an intraday
                        // request on an exchange named X gives "3013X"; the same key is used in
                        // the message and in GraphDataHolder.
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.TICK:
                        // Tick requests always use 3064, whatever the exchange or settings.
                        strTicksD = 3064.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.DAILY:
                        // The same listed tokens as for intraday qualify here, but the
                        // historical-chart setting is tested instead of the intraday one, inside
                        // the same condition.
                        bool isContinuous = false;
                        // Daily follows the same rule as intraday, using the historical-chart
                        // setting: 3063 for continuous, 3012 (DailyGraph) otherwise.
                        if (grk.Exchange == Constants.NFText || grk.Exchange == Constants.RNText || grk.Exchange == Constants.RMText || grk.Exchange == Constants.BFText)
                        {
                            DerScripMaster derScrip = (DerScripMaster)GlobalDataHandler.GetScripObject(ExchangeName, Token);
                            if (((derScrip != null && (derScrip.InstrumentType != null && derScrip.InstrumentType.Trim() == Constants.FutureInstrumentType)) || Token == "13689" || Token == "13665" || Token == "13676" || Token == "3109" || Token == "19916")
                                && AppsWorkspace.Instance.IsContinuousHistoricalChart)
                                isContinuous = true;
                        }
                        // As for intraday, MX and NX qualify on the setting alone, with no
                        // instrument-type test.
                        if (!isContinuous && (grk.Exchange == Constants.NXText || grk.Exchange == Constants.MXText) && AppsWorkspace.Instance.IsContinuousHistoricalChart)
                            isContinuous = true;
                        if (isContinuous)
                            strTicksD = 3063.ToString();
                        else
                            strTicksD = 3012.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.WEEKLY:
                        // Weekly requests always use 3065, with no continuous variant.
                        strTicksD = 3065.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                }

                // The message is built as sections split by FieldSeparator: header, session id,
                // code, key, request flag, then exchange and token joined by SubFieldSeparator;
                // any continuous suffix is added to that last section before the terminator.
                StrGraphDataParam.Append(Constants.GraphRequestHeader).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(Constants.SessionID.ToString()).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(strTicksD).Append(Constants.FieldSeparator).Append(strEncoderEncoded);
                StrGraphDataParam.Append(Constants.FieldSeparator).Append(Constants.GraphRequestFlag).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(ExchangeName).Append(Constants.SubFieldSeparator).Append(Token);

                // The scrip is looked up twice and cast to ScripMaster; a missing scrip gives an
                // empty description.
                string strScripDescription = GlobalDataHandler.GetScripObject(grk.Exchange, grk.MarketWatchToken) != null
                    ? ((ScripMaster)GlobalDataHandler.GetScripObject(grk.Exchange, grk.MarketWatchToken)).ScripDescription
                    : string.Empty;
                // Only RN token 13689 gets the default description when its own description is
                // empty; every other scrip keeps the empty string.
                if (strScripDescription == "")
                {
                    if (ExchangeName == Constants.RNText && Token == "13689")
                        strScripDescription = Constants.DefaultScripDescription;
                }

                // For 3062 the suffix is: separator, 0, 0, first word of the description, second
                // word if present, 0, FutureInstrumentType. Example: a description "A B" appends
                // sep 0 sep 0 sep A sep B sep 0 sep followed by FutureInstrumentType.
                if (strTicksD == 3062.ToString())
                {
                    StrGraphDataParam.Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(0).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(0).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[0]).Append(Constants.SubFieldSeparator);
                    // With a one-word description the second-word field is left out entirely, so
                    // the suffix has one field fewer.
                    if (strScripDescription.Split(new char[] { ' ' }).Length > 1)
                    {
                        StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[1]).Append(Constants.SubFieldSeparator);
                    }
                    else if (strScripDescription == Constants.DefaultScripDescription && ExchangeName == Constants.RNText && Token == "13689")
                    {
                        StrGraphDataParam.Append(Constants.SubFieldSeparator);
                    }
                    StrGraphDataParam.Append(0d).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(Constants.FutureInstrumentType);
                }

                // The 3063 suffix starts with a literal comma instead of SubFieldSeparator and has
                // no empty-field branch for a one-word description.
                if (strTicksD == 3063.ToString())
                {
                    StrGraphDataParam.Append(',').Append(0).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(0).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[0]).Append(Constants.SubFieldSeparator);
                    if (strScripDescription.Split(new char[] { ' ' }).Length > 1)
                    {
                        StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[1]).Append(Constants.SubFieldSeparator);
                    }
                    StrGraphDataParam.Append(0d).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(Constants.FutureInstrumentType);
                }

                // The terminator closes the message after any suffix.
                StrGraphDataParam.Append(Constants.FieldSeparator).Append(Constants.GraphRequestTerminator);

                // A new GraphData replaces whatever was stored under this key for the exchange; an
                // exchange name not listed here gets no holder entry, although the request is
                // still sent.
                switch (ExchangeName)
                {
                    case Constants.NCText:
                        ObjTradeTigerModule.NCExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.NFText:
                        ObjTradeTigerModule.NFExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.BCText:
                        ObjTradeTigerModule.BCExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.BFText:
                        ObjTradeTigerModule.BFExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.MXText:
                        ObjTradeTigerModule.MXExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.NXText:
                        ObjTradeTigerModule.NXExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.MFText:
                        ObjTradeTigerModule.MFExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.RNText:
                        ObjTradeTigerModule.RNExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.RMText:
                        ObjTradeTigerModule.RMExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                }

                // The key is empty only when GraphDataType matched none of the cases, and then
                // nothing is sent or recorded.
                if (strEncoderEncoded.Length > 0)
                {
                    LoggerUtility.Instance.Debug(" Graph Historical Intraday Request sent for MarketWatchToken: " + Token.ToString() + " (PlotType: " + GraphDataType.ToString());
                    GraphConnection.SendRequest(StrGraphDataParam.ToString(), false);
                    // The sub-request string is added after sending, whatever the connection
                    // state; the manager is only given the list inside the checks below.
                    lstSubRequestTime.Add(grk.ToString());
                    if (IsGraphConnected && Constants.IsNetworkAvailable)
                    {
                        if (!TradeTigerClient.Reference.IsStayLoggedOff)
                        {
                            GraphRequestManager.AddRequestKey(grk, lstSubRequestTime);
                            // Only NF requests of DAILY or TICK type are added to lstRequestComp.
                            if (grk.GraphDataType == Constants.GraphDataType.DAILY || grk.GraphDataType == Constants.GraphDataType.TICK)
                            {
                                if (grk.Exchange == Constants.NFText)
                                    GraphDataHolder.Instance.lstRequestComp.Add(grk);
                            }
                        }
                    }
                    Pelralix.TradeTiger.Global.MarketWatchItem marketWatchItem = new Pelralix.TradeTiger.Global.MarketWatchItem();
                    marketWatchItem.Exchange = ExchangeName;
                    marketWatchItem.BroadcastReferenceId = Token;
                    // ReqGraph runs for every request sent, outside the connection and logged-off
                    // checks, with a market watch item that carries only exchange and token.
                    bool sendReq = ReqToGraph.ReqGraph(ObjTradeTigerModule, marketWatchItem, true, Constants.TTModules.MARKET_WATCH);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so callers get no failure signal.
                LoggerUtility.Instance.Loggers(ex);
            }
        }

        /// <summary>
        /// Sends a request with a date range; the duplicate key is grk.ToString() with FromDate and
        /// ToDate appended, so the same scrip and type with a different range is sent again, and a
        /// duplicate only logs and returns, with no status update.
        /// </summary>
        private void BuildAndSendGraphRequest(object e, Constants.GraphDataType GraphDataType, string ExchangeName, string Token, string FromDate, string ToDate)
        {
            try
            {
                GraphKey grk = new GraphKey();
                StringBuilder StrGraphDataParam = new StringBuilder();
                string strEncoderEncoded = string.Empty;
                string strTicksD = string.Empty;
                grk.MarketWatchToken = Token;
                grk.Exchange = ExchangeName;
                grk.GraphDataType = GraphDataType;
                grk.RequestTime = grk.GetRequestTime();

                // This starts as an empty list, but it is overwritten by GetSubRequestTimeToken
                // whenever a key for the token exists.
                List<string> lstSubRequestTime = new List<string>();

                List<GraphKey> lstGkey = GraphRequestManager.RequestKeyList.Where(i => i.MarketWatchToken == grk.MarketWatchToken).ToList();
                if (lstGkey.Count > 0)
                    lstSubRequestTime = GraphRequestManager.GetSubRequestTimeToken(lstGkey.First());

                // A null list skips the duplicate check here and the recording step after sending.
                if (lstSubRequestTime != null)
                {
                    if (lstSubRequestTime.Contains(grk.ToString() + FromDate + ToDate))
                    {
                        LoggerUtility.Instance.Debug(" MarketWatchToken is already in the Request List, GraphDataType: " + GraphDataType.ToString());
                        return;
                    }
                }

                switch (GraphDataType)
                {
                    case Constants.GraphDataType.INTRADAY:
                        if (grk.Exchange == Constants.NFText || grk.Exchange == Constants.RNText || grk.Exchange == Constants.RMText || grk.Exchange == Constants.BFText)
                        {
                            DerScripMaster derScrip = (DerScripMaster)GlobalDataHandler.GetScripObject(ExchangeName, Token);
                            // Unlike the first overload, the listed tokens qualify only when a
                            // DerScripMaster is found, because the token test sits inside the null
                            // check.
                            if (derScrip != null)
                            {
                                if ((derScrip.InstrumentType != null && derScrip.InstrumentType.Trim() == Constants.FutureInstrumentType) || Token == "13689" || Token == "13665" || Token == "13676" || Token == "3109" || Token == "19916")
                                {
                                    if (AppsWorkspace.Instance.IsContinuousIntradayChart)
                                        strTicksD = 3062.ToString();
                                }
                            }
                        }
                        // MX and NX get 3062 from the intraday setting alone, as in the first
                        // overload.
                        if (string.IsNullOrEmpty(strTicksD) && (grk.Exchange == Constants.MXText || grk.Exchange == Constants.NXText))
                        {
                            if (AppsWorkspace.Instance.IsContinuousIntradayChart)
                                strTicksD = 3062.ToString();
                        }
                        if (string.IsNullOrEmpty(strTicksD))
                            strTicksD = 3013.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.TICK:
                        strTicksD = 3064.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.DAILY:
                        if (grk.Exchange == Constants.NFText || grk.Exchange == Constants.RNText || grk.Exchange == Constants.RMText || grk.Exchange == Constants.BFText)
                        {
                            DerScripMaster derScrip = (DerScripMaster)GlobalDataHandler.GetScripObject(ExchangeName, Token);
                            // Daily requests in this overload pick 3063 only for futures; the
                            // listed tokens do not qualify here.
                            if (derScrip != null && derScrip.InstrumentType != null && derScrip.InstrumentType.Trim() == Constants.FutureInstrumentType)
                            {
                                if (AppsWorkspace.Instance.IsContinuousHistoricalChart)
                                    strTicksD = 3063.ToString();
                            }
                        }
                        // MX and NX qualify from the historical setting alone; 3012 below is the
                        // fallback.
                        if (string.IsNullOrEmpty(strTicksD) && (grk.Exchange == Constants.MXText || grk.Exchange == Constants.NXText))
                        {
                            if (AppsWorkspace.Instance.IsContinuousHistoricalChart)
                                strTicksD = 3063.ToString();
                        }
                        if (string.IsNullOrEmpty(strTicksD))
                            strTicksD = 3012.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                    case Constants.GraphDataType.WEEKLY:
                        strTicksD = 3065.ToString();
                        strEncoderEncoded = strTicksD + ExchangeName;
                        break;
                }

                StrGraphDataParam.Append(Constants.GraphRequestHeader).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(Constants.SessionID.ToString()).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(strTicksD).Append(Constants.FieldSeparator).Append(strEncoderEncoded);
                StrGraphDataParam.Append(Constants.FieldSeparator).Append(Constants.GraphRequestFlag).Append(Constants.FieldSeparator);
                StrGraphDataParam.Append(ExchangeName).Append(Constants.SubFieldSeparator).Append(Token);

                // Daily requests always carry the range after DateFieldSeparator; other types add
                // it after SubFieldSeparator only when ToDate is non-empty or FromDate differs
                // from EmptyDate. Example: an intraday request with ToDate "" and FromDate equal
                // to EmptyDate adds no range fields.
                if (GraphDataType == Constants.GraphDataType.DAILY)
                {
                    StrGraphDataParam.Append(Constants.DateFieldSeparator).Append(FromDate).Append(Constants.SubFieldSeparator).Append(ToDate);
                }
                else if (ToDate.Length != 0 || FromDate != Constants.EmptyDate)
                {
                    StrGraphDataParam.Append(Constants.SubFieldSeparator).Append(FromDate).Append(Constants.SubFieldSeparator).Append(ToDate);
                }

                // Both continuous codes share one suffix here: separator, first word, second word
                // or an empty field, 0, FutureInstrumentType, with none of the two leading zero
                // fields the first overload writes. An empty description splits into one empty
                // string, so the first-word field is empty and the else branch adds an empty
                // second field.
                if (strTicksD == 3062.ToString() || strTicksD == 3063.ToString())
                {
                    string strScripDescription = GlobalDataHandler.GetScripObject(grk.Exchange, grk.MarketWatchToken) != null
                        ? ((ScripMaster)GlobalDataHandler.GetScripObject(grk.Exchange, grk.MarketWatchToken)).ScripDescription
                        : string.Empty;
                    StrGraphDataParam.Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[0]).Append(Constants.SubFieldSeparator);
                    if (strScripDescription.Split(new char[] { ' ' }).Length > 1)
                        StrGraphDataParam.Append(strScripDescription.Split(new char[] { ' ' })[1]).Append(Constants.SubFieldSeparator);
                    else
                        StrGraphDataParam.Append(string.Empty).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(0d).Append(Constants.SubFieldSeparator);
                    StrGraphDataParam.Append(Constants.FutureInstrumentType);
                }

                // The terminator closes the message after the range and any suffix.
                StrGraphDataParam.Append(Constants.FieldSeparator).Append(Constants.GraphRequestTerminator);

                // This list has no MF case, so an MF request sends without resetting a holder
                // entry.
                switch (ExchangeName)
                {
                    case Constants.NCText:
                        ObjTradeTigerModule.NCExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.NFText:
                        ObjTradeTigerModule.NFExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.RNText:
                        ObjTradeTigerModule.RNExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.BCText:
                        ObjTradeTigerModule.BCExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.BFText:
                        ObjTradeTigerModule.BFExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.MXText:
                        ObjTradeTigerModule.MXExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.NXText:
                        ObjTradeTigerModule.NXExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                    case Constants.RMText:
                        ObjTradeTigerModule.RMExchange.GraphDataHolder[strEncoderEncoded] = new GraphData();
                        break;
                }

                // As in the first overload, an empty key means no case matched and nothing is
                // sent.
                if (strEncoderEncoded.Length > 0)
                {
                    GraphConnection.SendRequest(StrGraphDataParam.ToString(), false);
                    // The recorded string includes the range, matching the duplicate check above.
                    if (lstSubRequestTime != null)
                        lstSubRequestTime.Add(grk.ToString() + FromDate + ToDate);
                    if (IsGraphConnected && Constants.IsNetworkAvailable)
                    {
                        if (!TradeTigerClient.Reference.IsStayLoggedOff)
                        {
                            // The same list, with the new range string added, is handed to the
                            // manager only when connected, on the network and not stayed logged
                            // off.
                            GraphRequestManager.AddRequestKey(grk, lstSubRequestTime);
                            if (grk.GraphDataType == Constants.GraphDataType.DAILY || grk.GraphDataType == Constants.GraphDataType.TICK)
                            {
                                if (grk.Exchange == Constants.NFText)
                                    GraphDataHolder.Instance.lstRequestComp.Add(grk);
                            }
                        }
                    }
                    // This success log is written after recording, whereas the first overload logs
                    // before sending.
                    LoggerUtility.Instance.Debug(GraphDataType.ToString() + " Graph Historical Request sent for " + grk.Exchange + grk.MarketWatchToken + " From: " + FromDate + " To: " + ToDate);
                    Pelralix.TradeTiger.Global.MarketWatchItem marketWatchItem = new Pelralix.TradeTiger.Global.MarketWatchItem();
                    marketWatchItem.Exchange = ExchangeName;
                    marketWatchItem.BroadcastReferenceId = Token;
                    // ReqGraph is called for every request sent, with the same market watch
                    // arguments as the first overload.
                    bool sendReq = ReqToGraph.ReqGraph(ObjTradeTigerModule, marketWatchItem, true, Constants.TTModules.MARKET_WATCH);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here too, so a failure part-way leaves
                // whatever steps already ran in place.
                LoggerUtility.Instance.Loggers(ex);
            }
        }
    }
}
