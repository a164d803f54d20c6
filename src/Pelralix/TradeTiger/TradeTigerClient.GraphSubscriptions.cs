using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Sends a feed subscription for one scrip on one exchange. The message goes out as built,
        /// with no reply awaited here.
        /// </summary>
        private void SubscribeScrip(string scripName, string exchange)
        {
            StringBuilder request = new StringBuilder();
            request.Append("<Subscription>");
            request.Append("<SessionId>").Append(Constants.SessionID).Append("</SessionId>");
            request.Append("<RequestType>").Append(3045).Append("</RequestType>");
            int requestType = 3045;
            // The serial number is the request type followed by the scrip name, for example "3045"
            // plus the scrip, so it is fixed for each scrip.
            request.Append("<SerialNo>").Append(requestType.ToString() + scripName).Append("</SerialNo>");
            request.Append("<OrderType>").Append("Subscription").Append("</OrderType>");
            request.Append("<Scripname>").Append(scripName).Append("</Scripname>");
            request.Append("<Exchange>").Append(exchange).Append("</Exchange>");
            request.Append("</Subscription>");
            this.FeedConnection.Send(request.ToString(), false);
        }

        /// <summary>
        /// Mirrors SubscribeScrip with the unsubscription request type and order type. All other
        /// fields are identical.
        /// </summary>
        private void UnsubscribeScrip(string scripName, string exchange)
        {
            StringBuilder request = new StringBuilder();
            request.Append("<Subscription>");
            request.Append("<SessionId>").Append(Constants.SessionID).Append("</SessionId>");
            request.Append("<RequestType>").Append(3046).Append("</RequestType>");
            int requestType = 3046;
            // Uses the unsubscription type 3046, giving serials distinct from the 3045 subscribe
            // serial for the same scrip.
            request.Append("<SerialNo>").Append(requestType.ToString() + scripName).Append("</SerialNo>");
            request.Append("<OrderType>").Append("UnSubscription").Append("</OrderType>");
            request.Append("<Scripname>").Append(scripName).Append("</Scripname>");
            request.Append("<Exchange>").Append(exchange).Append("</Exchange>");
            request.Append("</Subscription>");
            this.FeedConnection.Send(request.ToString(), false);
        }

        /// <summary>
        /// Pushes freshly received delivery or study data to every open graph the filters match.
        /// The key, study type, values and data are held in one closure object so the predicates
        /// and the per-graph action can read them. Exceptions are logged and swallowed.
        /// </summary>
        private void RefreshDeliveryGraphs(GraphKey graphKey, Constants.StudyType studyType, Dictionary<string, string> values, List<DeliveryPercentageGraphMaster> deliveryData)
        {
            TradeTigerClient.MPT graphFilter = new TradeTigerClient.MPT();
            graphFilter.bau = graphKey;
            graphFilter.bav = studyType;
            graphFilter.baw = deliveryData;
            graphFilter.bax = values;
            try
            {
                List<GraphContainer> list = null;
                // PastTicks graphs are matched with their own filter. Every other study type
                // starts with the second filter.
                if (graphFilter.bav == Constants.StudyType.PastTicks)
                {
                    list = this.FeedServerExchanges.DicGraphCollection.Values.Where(new Func<GraphContainer, bool>(graphFilter.A)).ToList<GraphContainer>();
                }
                else
                {
                    list = this.FeedServerExchanges.DicGraphCollection.Values.Where(new Func<GraphContainer, bool>(graphFilter.B)).ToList<GraphContainer>();
                    // The third filter is only a fallback for delivery-percentage graphs, tried
                    // when the second filter finds no graph. Other study types stop at the second
                    // filter's result.
                    if (graphFilter.bav == Constants.StudyType.DeliveryPercentage && (list == null || list.Count == 0))
                    {
                        list = this.FeedServerExchanges.DicGraphCollection.Values.Where(new Func<GraphContainer, bool>(graphFilter.C)).ToList<GraphContainer>();
                    }
                }
                // No matching graph means nothing is updated and no error is raised.
                if (list != null && list.Count > 0)
                {
                    list.ForEach(new Action<GraphContainer>(graphFilter.oxd));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex);
            }
        }

        /// <summary>
        /// Builds one chart data request for the given study type, records it as pending by
        /// exchange and sends it on the feed. Any failure is logged and never rethrown to the
        /// caller.
        /// </summary>
        private void SendGraphDataRequest(object sender, Constants.StudyType studyType, string scripCode, string period, string timePeriod, string days, string interval, string toDate, string fromDate)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                string serialNo = string.Empty;
                string orderType = string.Empty;
                GraphKey graphKey = new GraphKey();
                graphKey.Period = period;
                graphKey.ScripCode = scripCode;
                // ExchangeCode is derived from the key after Period and ScripCode are set. This
                // key is not used further in this method.
                graphKey.ExchangeCode = graphKey.GetExchangeCode();
                // Every handled case assigns requestType before use. Unhandled study types leave
                // it unassigned and never read it.
                int requestType;
                switch (studyType)
                {
                    case Constants.StudyType.Ticks:
                    {
                        requestType = 3023;
                        orderType = requestType.ToString();
                        // The serial number is the request type followed by the scrip code, for
                        // example 3023 and "ABC" give "3023ABC". The same scrip and study
                        // therefore always produce the same serial.
                        serialNo = orderType + scripCode;
                        stringBuilder.Append("<Subscription>");
                        stringBuilder.Append("<SessionId>").Append(Constants.SessionID.ToString()).Append("</SessionId>");
                        stringBuilder.Append("<OrderType>").Append(orderType).Append("</OrderType>");
                        stringBuilder.Append("<serialno>").Append(serialNo).Append("</serialno>");
                        stringBuilder.Append("<Scripname>");
                        stringBuilder.Append(scripCode);
                        stringBuilder.Append("</Scripname>");
                        stringBuilder.Append("<period>");
                        stringBuilder.Append(period);
                        stringBuilder.Append("</period>");
                        stringBuilder.Append("<timeperiod>");
                        stringBuilder.Append(timePeriod);
                        stringBuilder.Append("</timeperiod>");
                        stringBuilder.Append("<days>");
                        stringBuilder.Append(days);
                        stringBuilder.Append("</days>");
                        stringBuilder.Append("</Subscription>");
                        break;
                    }
                    case Constants.StudyType.History:
                    case Constants.StudyType.OpenInterest:
                    case Constants.StudyType.OpenInterestChange:
                    case Constants.StudyType.DeliveryPercentage:
                    {
                        // History, OpenInterest, OpenInterestChange and DeliveryPercentage share
                        // one message layout and differ only in request type. History falls to the
                        // default of 3025.
                        switch (studyType)
                        {
                            case Constants.StudyType.OpenInterest:
                            {
                                requestType = 3069;
                                orderType = requestType.ToString();
                                break;
                            }
                            case Constants.StudyType.OpenInterestChange:
                            {
                                requestType = 3074;
                                orderType = requestType.ToString();
                                break;
                            }
                            case Constants.StudyType.DeliveryPercentage:
                            {
                                requestType = 3021;
                                orderType = requestType.ToString();
                                break;
                            }
                            default:
                            {
                                requestType = 3025;
                                orderType = requestType.ToString();
                                break;
                            }
                        }
                        serialNo = orderType + scripCode;
                        stringBuilder.Append("<Subscription>");
                        stringBuilder.Append("<SessionId>").Append(Constants.SessionID.ToString()).Append("</SessionId>");
                        stringBuilder.Append("<OrderType>").Append(orderType).Append("</OrderType>");
                        stringBuilder.Append("<serialno>").Append(serialNo).Append("</serialno>");
                        stringBuilder.Append("<Scripname>");
                        stringBuilder.Append(scripCode);
                        stringBuilder.Append("</Scripname>");
                        stringBuilder.Append("<period>");
                        stringBuilder.Append(period);
                        stringBuilder.Append("</period>");
                        stringBuilder.Append("<timeperiod>");
                        stringBuilder.Append(timePeriod);
                        stringBuilder.Append("</timeperiod>");
                        stringBuilder.Append("<days>");
                        stringBuilder.Append(days);
                        stringBuilder.Append("</days>");
                        // For History outside the Excel build, a second timeperiod element with
                        // value 0 follows the one carrying timePeriod.
                        if (!ConfigManager.Instance.IsExcelBuild && studyType == Constants.StudyType.History)
                        {
                            stringBuilder.Append("<timeperiod>").Append("0").Append("</timeperiod>");
                        }
                        stringBuilder.Append("</Subscription>");
                        break;
                    }
                    case Constants.StudyType.PastTicks:
                    {
                        requestType = 3024;
                        orderType = requestType.ToString();
                        serialNo = orderType + scripCode;
                        stringBuilder.Append("<Subscription>");
                        stringBuilder.Append("<SessionId>").Append(Constants.SessionID.ToString()).Append("</SessionId>");
                        stringBuilder.Append("<OrderType>").Append(orderType).Append("</OrderType>");
                        stringBuilder.Append("<serialno>").Append(serialNo).Append("</serialno>");
                        stringBuilder.Append("<Scripname>");
                        stringBuilder.Append(scripCode);
                        stringBuilder.Append("</Scripname>");
                        // Only PastTicks sends fromDate and toDate. Its period element carries
                        // interval, not period.
                        stringBuilder.Append("<fromdate>").Append(fromDate).Append("</fromdate>");
                        stringBuilder.Append("<period>").Append(interval).Append("</period>");
                        stringBuilder.Append("<todate>").Append(toDate).Append("</todate>");
                        stringBuilder.Append("<timeperiod>");
                        stringBuilder.Append(timePeriod).Append("</timeperiod>");
                        stringBuilder.Append("<days>");
                        stringBuilder.Append(days).Append("</days>");
                        // Outside the Excel build, PastTicks also carries a second timeperiod of
                        // 0, whatever timePeriod holds.
                        if (!ConfigManager.Instance.IsExcelBuild)
                        {
                            stringBuilder.Append("<timeperiod>").Append("0").Append("</timeperiod>");
                        }
                        stringBuilder.Append("</Subscription>");
                        break;
                    }
                    case Constants.StudyType.DaysHistory:
                    {
                        requestType = 3022;
                        orderType = requestType.ToString();
                        serialNo = orderType + scripCode;
                        stringBuilder.Append("<Subscription>");
                        stringBuilder.Append("<SessionId>").Append(Constants.SessionID.ToString()).Append("</SessionId>");
                        stringBuilder.Append("<OrderType>").Append(orderType).Append("</OrderType>");
                        stringBuilder.Append("<serialno>").Append(serialNo).Append("</serialno>");
                        stringBuilder.Append("<Scripname>");
                        stringBuilder.Append(scripCode);
                        stringBuilder.Append("</Scripname>");
                        stringBuilder.Append("<period>");
                        stringBuilder.Append(period);
                        stringBuilder.Append("</period>");
                        stringBuilder.Append("<timeperiod>");
                        stringBuilder.Append(timePeriod);
                        stringBuilder.Append("</timeperiod>");
                        stringBuilder.Append("<days>");
                        stringBuilder.Append(days);
                        stringBuilder.Append("</days>");
                        stringBuilder.Append("</Subscription>");
                        break;
                    }
                    case Constants.StudyType.SpecialRequest:
                    {
                        requestType = 3044;
                        orderType = requestType.ToString();
                        serialNo = orderType + scripCode;
                        stringBuilder.Append("<Subscription>");
                        stringBuilder.Append("<SessionId>").Append(Constants.SessionID.ToString()).Append("</SessionId>");
                        stringBuilder.Append("<OrderType>").Append(orderType).Append("</OrderType>");
                        stringBuilder.Append("<serialno>").Append(serialNo).Append("</serialno>");
                        stringBuilder.Append("<Scripname>");
                        stringBuilder.Append(scripCode);
                        stringBuilder.Append("</Scripname>");
                        stringBuilder.Append("<period>");
                        stringBuilder.Append(period);
                        stringBuilder.Append("</period>");
                        stringBuilder.Append("<timeperiod>");
                        stringBuilder.Append(timePeriod);
                        stringBuilder.Append("</timeperiod>");
                        stringBuilder.Append("<days>");
                        stringBuilder.Append(days);
                        stringBuilder.Append("</days>");
                        stringBuilder.Append("</Subscription>");
                        break;
                    }
                }
                // Records when this request went out, under its serial number, in the holder of
                // the exchange paired with the scrip code. Scrip codes matching none of these
                // constants get no record but are still sent.
                if (scripCode != null)
                {
                    if (scripCode == Constants.BMFuture)
                    {
                        this.FeedServerExchanges.NCExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.BNFuture)
                    {
                        this.FeedServerExchanges.NFExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.CNFuture)
                    {
                        this.FeedServerExchanges.RNExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.RNFuture)
                    {
                        this.FeedServerExchanges.BCExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.CMFuture)
                    {
                        this.FeedServerExchanges.BFExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.RMFuture)
                    {
                        this.FeedServerExchanges.MXExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.CVFuture)
                    {
                        this.FeedServerExchanges.NXExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                    else if (scripCode == Constants.NMFuture)
                    {
                        this.FeedServerExchanges.RMExchange.GraphDataHolder.TryAdd(serialNo, DateTime.Now);
                    }
                }
                // serialNo stays empty when studyType matches none of the cases above. In that
                // case nothing is sent and no special-request event is raised, although the
                // pending-request record above has already run with the empty serial.
                if (serialNo.Length > 0)
                {
                    if (studyType == Constants.StudyType.SpecialRequest)
                    {
                        // The event is raised before the request is sent, so listeners see it even
                        // if Send then throws. That exception is caught and only logged below.
                        GeneralEvents.Reference.RaiseSpecialRequestSent(this, new SpecialRequestSentEventArgs(Constants.SL, scripCode, Constants.DS, period));
                    }
                    this.FeedConnection.Send(stringBuilder.ToString(), false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex);
            }
        }

        /// <summary>
        /// Walks every open graph and rebuilds the qualifying derivative tick charts. For each one
        /// it clears the data, resubscribes on the feed, re-requests history and reloads the chart
        /// buffer. A single RefreshAll follows once the loop finishes, and any exception ends the
        /// whole pass and is only logged.
        /// </summary>
        private void ReloadDerivativeTickGraphs()
        {
            List<string> removedSubscriptions = null;
            try
            {
                List<string> reloadedKeys = new List<string>();
                foreach (KeyValuePair<string, GraphContainer> entry in this.FeedServerExchanges.DicGraphCollection)
                {
                    TradeTigerClient.NPT entryScope = new TradeTigerClient.NPT();
                    entryScope.bay = entry;
                    TradeTigerClient.OPT dispatchScope = new TradeTigerClient.OPT();
                    dispatchScope.bba = entryScope;
                    dispatchScope.baz = null;
                    // Queues the closure on this thread's dispatcher without waiting. It runs only
                    // after this loop iteration continues, so nothing below may depend on its
                    // effect having happened.
                    Dispatcher.FromThread(Thread.CurrentThread).BeginInvoke(DispatcherPriority.Normal, new ThreadStart(dispatchScope.A));
                    GraphContainer container = dispatchScope.bba.bay.Value;
                    GraphKey graphKey = container.GraphKey;
                    string exchange = graphKey.Exchange;
                    // Only ETInt and FHTTT data types count as tick data for the reload decision.
                    bool isTickData = graphKey.DataType == Constants.GraphDataType.ETInt || graphKey.DataType == Constants.GraphDataType.FHTTT;
                    bool reload = false;
                    if (exchange == Constants.BNFuture || exchange == Constants.CNFuture || exchange == Constants.NMFuture || exchange == Constants.CMFuture)
                    {
                        DerScripMaster scripMaster = (DerScripMaster)ScripMasterStore.GetScrip(exchange, graphKey.ScripCode);
                        // GetContractDetail is called twice, and the second call's InstrumentFlag
                        // is read only after the first returned non-null. A contract detail that
                        // is missing means no reload from this branch.
                        reload = ScripMasterStore.GetContractDetail(scripMaster) != null && ScripMasterStore.GetContractDetail(scripMaster).InstrumentFlag == "N" && isTickData;
                    }
                    // A graph goes on only when reload is true, or when its exchange is RMFuture
                    // or CVFuture and it shows tick data. Every other graph is skipped untouched.
                    if (!reload && (!(exchange == Constants.RMFuture || exchange == Constants.CVFuture) || !isTickData))
                    {
                        continue;
                    }
                    // Containers and subscription keys are both selected with the same per-entry
                    // predicate, so they refer to the same graph as this entry.
                    List<GraphContainer> containers = this.FeedServerExchanges.DicGraphCollection.Values.Where(new Func<GraphContainer, bool>(dispatchScope.bba.A)).ToList<GraphContainer>();
                    List<GraphKey> graphKeys = this.GraphSubscriptions.Keys.Where(new Func<GraphKey, bool>(dispatchScope.bba.A)).ToList<GraphKey>();
                    if (graphKeys.Count > 0)
                    {
                        foreach (GraphKey subscribedKey in graphKeys)
                        {
                            // Every subscription entry whose key matches this graph is dropped
                            // before resubscribing. The removed value is written to
                            // removedSubscriptions and not used afterwards.
                            TradeTigerClient.Reference.GraphSubscriptions.TryRemove(subscribedKey, out removedSubscriptions);
                        }
                    }
                    // When more than one container shows the same key, all of them are passed to
                    // ClearGraphData together. A single container is cleared with a null list.
                    if (containers.Count > 1)
                    {
                        List<object> containerObjects = containers.Cast<object>().ToList<object>();
                        // reloadedKeys holds keys by their string form. The first container of a
                        // key does the full clear, resubscribe and request. Later containers
                        // sharing that key only request data and fetch their buffer, so the feed
                        // is not unsubscribed and resubscribed once per container.
                        if (!reloadedKeys.Contains(graphKey.ToString()))
                        {
                            reloadedKeys.Add(graphKey.ToString());
                            ChartDataManager.Instance.ClearGraphData(container, graphKey, true, containerObjects);
                            FeedSubscriptionManager.Instance.Unsubscribe(graphKey);
                            FeedSubscriptionManager.Instance.Subscribe(graphKey, false);
                            this.RequestGraphData(graphKey);
                            ChartDataManager.Instance.GetChartBuffer(container, graphKey);
                        }
                        else
                        {
                            this.RequestGraphData(graphKey);
                            ChartDataManager.Instance.GetChartBuffer(container, graphKey);
                        }
                    }
                    else
                    {
                        ChartDataManager.Instance.ClearGraphData(container, graphKey, true, null);
                        FeedSubscriptionManager.Instance.Unsubscribe(graphKey);
                        FeedSubscriptionManager.Instance.Subscribe(graphKey, false);
                        this.RequestGraphData(graphKey);
                        ChartDataManager.Instance.GetChartBuffer(container, graphKey);
                    }
                }
                // Runs once after all reloads rather than per graph. It is not reached if an
                // exception stops the loop.
                GraphEvents.RefreshAll();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex);
            }
        }

        private void SendSubscriptionRequest(object sender, string request)
        {
            // The request is sent before, and outside, the logging try block. A send failure
            // propagates to the caller, while a logging failure never prevents or undoes the send.
            this.FeedConnection.Send(request, false);
            try
            {
                string text = request;
                text = text.Replace("<sessionid>", "</SessionId>");
                text = text.Replace("<Exchange>", "</Exchange>");
                string sessionId = Constants.SessionID.ToString();
                if (text != null && !string.IsNullOrEmpty(sessionId))
                {
                    // The session id is masked before the request text reaches either log. An
                    // empty session id leaves the text unmasked.
                    text = text.Replace(sessionId, "****");
                }
                // The same masked text is written to both the general log and the data log.
                Logger.Logger.Instance.WriteLog((object)("Subscribe Request Sent:" + text));
                LogWriter.WriteLog((object)("Data Request Sent: " + text));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteError("Error converting data for log " + ex.ToString());
            }
        }
    }
}
