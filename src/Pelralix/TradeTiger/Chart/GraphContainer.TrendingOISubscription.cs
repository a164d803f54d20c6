/*
 * Builds and sends open-interest subscribe and unsubscribe request messages for the chart's
 * instrument, merges incoming total-OI rows into a per-instrument cache, pushes OI
 * support/resistance tick updates into matching indicators, and builds pens for the trending OI
 * lines. The four request builders share one pattern: derive a scrip name from
 * FillZeroTillNSECode, map BSE and MCX to their OI-feed exchange names and upper-case the name,
 * then join header and payload fields with the Constants separators and pass the string to bej or
 * bek. CreateTOISubscriptionRequest stores TOIRequestID and records the instrument key in awt.
 * OnTrendingOIDataAdded later keys its plot data by that ID, and TOIUnsubscibe sends the ID back
 * and removes the awt entry, so the subscribe call is expected before the other two use the ID.
 * CreateOISubscriptionRequest stores OIRequestID in the same way. Every method catches and logs
 * its own exceptions instead of throwing.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Merges a batch of total-OI rows into the aws cache for the chart's instrument and
        /// replots each TrendingOI graph instance. Work happens only when graphInstContainer has an
        /// entry. If there is no TrendingOI instance, the batch is dropped without being cached.
        /// </summary>
        public void OnTrendingOIDataAdded(List<TotalOIData> lstTOI)
        {
            try
            {
                string scripName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);

                // When GraphName is empty, it is filled from FillZeroTillNSECode as a side effect,
                // so later calls and the request builders take the else branch. In both branches
                // only the text before the first space is kept as the scrip name.
                if (string.IsNullOrEmpty(this.GraphName))
                {
                    this.GraphName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);
                    scripName = this.GraphName.Split(' ')[0];
                }
                else
                {
                    scripName = scripName.Split(' ')[0];
                }

                if (this.GraphKey.Exchange == Constants.Instance().Exchange_BSE)
                    scripName = scripName.ToUpper();
                else if (this.GraphKey.Exchange == Constants.Instance().Exchange_MCX)
                    scripName = scripName.ToUpper();

                if (this.graphInstContainer.Keys.Count(n => n != null) > 0)
                {
                    foreach (GraphDesigner aGraphInst in this.graphInstContainer.Values)
                    {
                        // Each TrendingOI instance runs the whole merge and replot. With two such
                        // instances, the second pass finds every d_Time already present, rewrites
                        // TotalOI with the same values, and AddPlot is called twice.
                        if (aGraphInst.GetGraphType() == WinFormChartConstant.GraphType.TrendingOI)
                        {
                            var oi = aGraphInst.Indicator as Pelralix.TradeTiger.Indicators.TrendingOI;
                            if (oi != null)
                            {
                                // Every TrendingOI instance gets the batch's first row. An empty
                                // lstTOI throws here, and the catch below logs it, so nothing is
                                // cached for that call.
                                oi.TOI = lstTOI[0];
                                var isOISSubscription = oi.IsOiSkSubscription;
                                if (this.aws.ContainsKey(this.GraphKey.Exchange + this.GraphKey.ScripCode))
                                {
                                    foreach (TotalOIData toi in lstTOI)
                                    {
                                        // Duplicate detection looks in the entry keyed by
                                        // GraphKey.Exchange + GraphKey.ScripCode, while the add and update
                                        // go to the entry keyed by GraphKey. The two keys must
                                        // name the same instrument for this merge to work. An item
                                        // whose d_Time is already present overwrites TotalOI on
                                        // the stored item with that time.
                                        if (this.aws[this.GraphKey.Exchange + this.GraphKey.ScripCode].Count(n => n.d_Time == toi.d_Time) == 0)
                                            this.aws[this.GraphKey.Exchange + this.GraphKey.ScripCode].Add(toi);
                                        else
                                            this.aws[this.GraphKey.Exchange + this.GraphKey.ScripCode].FindAll(n => n.d_Time == toi.d_Time).ForEach(n => n.TotalOI = toi.TotalOI);
                                    }
                                }
                                else
                                    this.aws.Add(this.GraphKey.Exchange + this.GraphKey.ScripCode, lstTOI.ToList());

                                // The plot data is a one-entry dictionary. Its key is the
                                // TOIRequestID set by CreateTOISubscriptionRequest, and its value
                                // is the cached list itself, not a copy. A null TOIRequestID makes
                                // Add throw, and the error is logged.
                                Dictionary<string, List<TotalOIData>> d = new Dictionary<string, List<TotalOIData>>();
                                d.Add(this.TOIRequestID, this.aws[this.GraphKey.Exchange + this.GraphKey.ScripCode]);

                                this.AddPlot(this.GraphKey.Exchange + this.GraphKey.ScripCode, Constants.GraphDataType.OidTOI, Constants.StudyType.TrendingOI, d);
                                // GoReDraw(true) followed by Invalidate asks the control to
                                // repaint with the new plot.
                                this.GoReDraw(true);
                                this.Invalidate();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. Rows merged into aws before the failure
                // stay in the cache.
                GeneralEvents.Reference.OnLogging(this, "OnTrendingOIDataAdded:" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Applies a batch of ticks to the shared lstOISRStudyData entries and refreshes every
        /// OISupportResistance indicator after each applied tick.
        /// </summary>
        public void UpdateOISRTicks(List<Pelralix.TradeTiger.DataModel.Tick> lstTicks)
        {
            try
            {
                if (this.graphInstContainer.Keys.Count(n => n != null) > 0)
                {
                    // Quick exit: the method continues only if at least one study's ScripCode
                    // matches at least one tick's ScripCode.
                    if (lstOISRStudyData.Count(n => lstTicks.Any(t => t.ScripCode == n.ScripCode)) > 0)
                    {
                        foreach (Pelralix.TradeTiger.DataModel.Tick tick in lstTicks)
                        {
                            // Only the first study with the tick's ScripCode is updated. Further
                            // studies with the same code keep their old values.
                            var study = lstOISRStudyData.FirstOrDefault(n => n.ScripCode == tick.ScripCode);
                            if (study == null)
                            {
                                // A tick with no matching study is skipped. Ticks after it in the
                                // list are still applied.
                                continue;
                            }
                            if (study != null)
                            {
                                // A spot price of zero leaves the stored Spotprice unchanged. LTP
                                // is always written to Future, converted to decimal.
                                if (tick.dSpotPrice != 0)
                                    study.Spotprice = tick.dSpotPrice;
                            }
                            study.Future = Convert.ToDecimal(tick.dLTP);
                            // The refresh runs inside the tick loop. For example, three matching
                            // ticks and one OISupportResistance instance give three Redraw calls
                            // and three bag clears in one batch.
                            foreach (GraphDesigner aGraphInst in this.graphInstContainer.Values)
                            {
                                if (aGraphInst.GetGraphType() == WinFormChartConstant.GraphType.OISupportResistance)
                                {
                                    var oisr = aGraphInst.Indicator as Pelralix.TradeTiger.Indicators.OISupportResistance;
                                    if (oisr != null)
                                    {
                                        // The indicator receives the whole shared study list, not
                                        // only the study just updated. It also gets fresh chart
                                        // data from CreateChartData(false) on every pass.
                                        oisr.studyData = lstOISRStudyData;
                                        oisr.TickData = CreateChartData(false);
                                        oisr.Redraw();
                                        oisr.UpdateOiRsCallPutDELTominLTP();
                                        this.bag.Clear();

                                        this.Invalidate();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. Studies already updated by earlier ticks in
                // the batch keep their new values.
                GeneralEvents.Reference.OnLogging(this, "OnTrendingOIDataAdded:" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Sends an OI ticks subscription for the chart's instrument through bej. It uses request
        /// number 3083, no expiry, the Intraday_OI list and the OI_TICKS_FROM to OI_TICKS_TO range.
        /// </summary>
        private void CreateOITicksSubscriptionRequest()
        {
            try
            {
                GeneralEvents.Reference.OnInfoLogging(null, "CreateOITicksSubscriptionRequest started");
                string expiry = "";
                string scripList = Constants.Instance().Intraday_OI;
                string fromValue = Constants.OI_TICKS_FROM;
                string toValue = Constants.OI_TICKS_TO;
                string exchange = this.GraphKey.Exchange;
                string scripName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);

                // Uses the same GraphName fallback as OnTrendingOIDataAdded: an empty GraphName is
                // filled, and only the text before the first space is sent as the scrip name.
                if (string.IsNullOrEmpty(this.GraphName))
                {
                    this.GraphName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);
                    scripName = this.GraphName.Split(' ')[0];
                }
                else
                {
                    scripName = scripName.Split(' ')[0];
                }

                // For BSE and MCX, the exchange sent in the message is replaced by its OI-feed
                // name. The key still carries GraphKey.Exchange.
                if (this.GraphKey.Exchange == Constants.Instance().Exchange_BSE)
                {
                    exchange = Constants.Instance().OI_Exchange_BSE;
                    scripName = scripName.ToUpper();
                }
                else if (this.GraphKey.Exchange == Constants.Instance().Exchange_MCX)
                {
                    exchange = Constants.Instance().OI_Exchange_MCX;
                    scripName = scripName.ToUpper();
                }

                // The request number is sent as the third header field and is also passed to
                // GetRequestKey together with the mapped exchange.
                string number = "3083";
                StringBuilder msgtoSend = new StringBuilder();
                msgtoSend.Append(Constants.PA).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.SessionID).Append(Constants.C_COMMA);
                msgtoSend.Append(number).Append(Constants.C_COMMA);
                // The key field is the request key, then GraphKey.Exchange, then GraphKey.ScripCode, joined
                // by C_KEY_SEPARATOR. Fields inside the payload are joined by C_FIELD_SEPARATOR,
                // and top-level parts by C_COMMA. The message ends with C_NEXT.
                msgtoSend.Append(Utilities.GetRequestKey(number, exchange)).Append(Constants.C_KEY_SEPARATOR).Append(this.GraphKey.Exchange).Append(Constants.C_KEY_SEPARATOR).Append(this.GraphKey.ScripCode).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.INSTRUMENT_TYPE).Append(Constants.C_COMMA);
                // The payload field order is lower-cased exchange, UserId, scrip name, empty
                // expiry, scrip list, from and to. The empty expiry still gets its separator, so
                // two C_FIELD_SEPARATORs appear side by side.
                msgtoSend.Append(exchange.ToLower()).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(Constants.UserId).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(scripName).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(expiry).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(scripList).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(fromValue).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(toValue).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.C_NEXT);
                // With no bej handler, nothing is sent and the completed log line is not written.
                // No other state changes in that case.
                if (bej != null)
                {
                    bej(msgtoSend.ToString());
                    GeneralEvents.Reference.OnInfoLogging(null, "CreateOITicksSubscriptionRequest completed");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown.
                GeneralEvents.Reference.OnLogging(null, "OnPACallback:" + ex);
            }
        }

        /// <summary>
        /// Builds four new pens in fixed order: total call, total put, difference and vWap line.
        /// Each takes its line's colour, width and dash style. The method does not dispose them, so
        /// the caller owns the returned pens.
        /// </summary>
        public List<Pen> GetAllTrendingOIPen(Pelralix.TradeTiger.Indicators.TrendingOI TOIObj)
        {
            List<Pen> pens = new List<Pen>();
            try
            {
                Pen penTotalCall = new Pen(TOIObj.TotalCallLine.LineColor);
                // LineWidth passes through Convert.ToInt32 before the cast to Single, so the pen
                // width is always a whole number.
                penTotalCall.Width = (Single)Convert.ToInt32(TOIObj.TotalCallLine.LineWidth);
                penTotalCall.DashStyle = Utilities.GetDashStyle(TOIObj.TotalCallLine.LineStyle);

                pens.Add(penTotalCall);

                Pen penTotalPut = new Pen(TOIObj.TotalPutLine.LineColor);
                penTotalPut.Width = (Single)Convert.ToInt32(TOIObj.TotalPutLine.LineWidth);
                penTotalPut.DashStyle = Utilities.GetDashStyle(TOIObj.TotalPutLine.LineStyle);
                pens.Add(penTotalPut);

                Pen penDiff = new Pen(TOIObj.DiffLine.LineColor);
                penDiff.Width = (Single)Convert.ToInt32(TOIObj.DiffLine.LineWidth);
                penDiff.DashStyle = Utilities.GetDashStyle(TOIObj.DiffLine.LineStyle);
                pens.Add(penDiff);

                Pen penpWap = new Pen(TOIObj.vWapLine.LineColor);
                penpWap.Width = (Single)Convert.ToInt32(TOIObj.vWapLine.LineWidth);
                penpWap.DashStyle = Utilities.GetDashStyle(TOIObj.vWapLine.LineStyle);
                pens.Add(penpWap);

            }
            catch (Exception ex)
            {
                // On failure, the pens created before the exception are still returned, so the
                // list can hold fewer than four entries.
                GeneralEvents.Reference.OnLogging(this, "GetAllTrendingOIPen : " + ex.Message + " StackTrace : " + ex.StackTrace);
            }
            return pens;
        }

        /// <summary>
        /// Returns the pen for one line chosen by result, compared case-sensitively: "Line1" is
        /// total call, "Line2" total put, "Line3" difference and "Line4" vWap. Any other text
        /// yields an empty list. A null result throws, is logged, and also gives an empty list.
        /// </summary>
        public List<Pen> GetSpecificTrendingOIPen(Pelralix.TradeTiger.Indicators.TrendingOI TOIObj, string result)
        {
            List<Pen> pens = new List<Pen>();
            try
            {
                if (result.Equals("Line1"))
                {
                    Pen penTotalCall = new Pen(TOIObj.TotalCallLine.LineColor);
                    penTotalCall.Width = (Single)Convert.ToInt32(TOIObj.TotalCallLine.LineWidth);
                    penTotalCall.DashStyle = Utilities.GetDashStyle(TOIObj.TotalCallLine.LineStyle);

                    // The same Pen object is added twice, so the list holds two entries that are
                    // one instance, and disposing one disposes both. Each of the four branches
                    // does this.
                    pens.Add(penTotalCall);
                    pens.Add(penTotalCall);
                }
                else if (result.Equals("Line2"))
                {
                    Pen penTotalPut = new Pen(TOIObj.TotalPutLine.LineColor);
                    penTotalPut.Width = (Single)Convert.ToInt32(TOIObj.TotalPutLine.LineWidth);
                    penTotalPut.DashStyle = Utilities.GetDashStyle(TOIObj.TotalPutLine.LineStyle);
                    pens.Add(penTotalPut);
                    pens.Add(penTotalPut);
                }
                else if (result.Equals("Line3"))
                {
                    Pen penDiff = new Pen(TOIObj.DiffLine.LineColor);
                    penDiff.Width = (Single)Convert.ToInt32(TOIObj.DiffLine.LineWidth);
                    penDiff.DashStyle = Utilities.GetDashStyle(TOIObj.DiffLine.LineStyle);
                    pens.Add(penDiff);
                    pens.Add(penDiff);
                }
                else if (result.Equals("Line4"))
                {
                    Pen penpWap = new Pen(TOIObj.vWapLine.LineColor);
                    penpWap.Width = (Single)Convert.ToInt32(TOIObj.vWapLine.LineWidth);
                    penpWap.DashStyle = Utilities.GetDashStyle(TOIObj.vWapLine.LineStyle);
                    pens.Add(penpWap);
                    pens.Add(penpWap);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogging(this, "GetAllTrendingOIPen : " + ex.Message + " StackTrace : " + ex.StackTrace);
            }
            return pens;
        }

        /// <summary>
        /// Builds an OI subscription with request number 3082 for the chart's instrument. Expiry,
        /// scrip list and range come from the caller, and the message is sent through bek.
        /// </summary>
        private void CreateOISubscriptionRequest(string expiry, string scripList, string fromValue, string toValue, bool isOIChange)
        {
            try
            {
                int requestNumber = 3082;
                // The request number is kept as text for both the header field and GetRequestKey.
                string number = requestNumber.ToString();
                string exchange = this.GraphKey.Exchange;
                string scripName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);

                // Uses the same GraphName fallback as the other builders, so this call can fill
                // GraphName.
                if (string.IsNullOrEmpty(this.GraphName))
                {
                    this.GraphName = FillZeroTillNSECode(this.GraphKey.Exchange, this.GraphKey.ScripCode);
                    scripName = this.GraphName.Split(' ')[0];
                }
                else
                {
                    scripName = scripName.Split(' ')[0];
                }

                if (this.GraphKey.Exchange == Constants.Instance().Exchange_BSE)
                {
                    exchange = Constants.Instance().OI_Exchange_BSE;
                    scripName = scripName.ToUpper();
                }
                else if (this.GraphKey.Exchange == Constants.Instance().Exchange_MCX)
                {
                    exchange = Constants.Instance().OI_Exchange_MCX;
                    scripName = scripName.ToUpper();
                }

                string requestKey = Utilities.GetRequestKey(number, exchange);
                // isOIChange selects OIChange_OI. Otherwise Intraday_OI is used.
                string OItype = isOIChange ? Constants.Instance().OIChange_OI : Constants.Instance().Intraday_OI;
                // OIRequestID is the request key, session ID and user ID joined with no separator.
                // It is stored before sending, so it changes even when bek is null and nothing
                // goes out.
                this.OIRequestID = string.Concat(requestKey, Constants.SessionID.ToString(), Constants.UserId);

                StringBuilder msgtoSend = new StringBuilder();
                msgtoSend.Append(Constants.PA).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.SessionID).Append(Constants.C_COMMA);
                msgtoSend.Append(number).Append(Constants.C_COMMA);
                // As in the ticks request, the key field carries GraphKey.Exchange and ScripCode
                // after the request key built from the mapped exchange.
                msgtoSend.Append(requestKey).Append(Constants.C_KEY_SEPARATOR).Append(this.GraphKey.Exchange).Append(Constants.C_KEY_SEPARATOR).Append(this.GraphKey.ScripCode).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.INSTRUMENT_TYPE).Append(Constants.C_COMMA);
                msgtoSend.Append(exchange.ToLower()).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(this.OIRequestID).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(OItype).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(scripName).Append(Constants.C_FIELD_SEPARATOR);
                // Caller values are appended as given. A null string adds nothing, but its
                // separator still follows.
                msgtoSend.Append(expiry);
                msgtoSend.Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(scripList);
                msgtoSend.Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(fromValue);
                msgtoSend.Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(toValue);
                msgtoSend.Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.C_NEXT);

                if (bek != null)
                {
                    bek(msgtoSend.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogging(null, "OnPACallback:" + ex);
            }
        }

        /// <summary>
        /// Sends a total-OI subscription with request number 3080 for the exchange and ScripCode
        /// passed in, not for GraphKey. It stores TOIRequestID for the plot data and the later
        /// unsubscribe. GraphName is neither read nor filled here.
        /// </summary>
        public void CreateTOISubscriptionRequest(string exchange, string ScripCode, string expiry, string scripList, bool isOIChange)
        {
            try
            {
                int requestNumber = 3080;
                string number = requestNumber.ToString();
                string requestKey = Utilities.GetRequestKey(number, exchange);
                // TOIRequestID is stored before sending, so it is replaced even when bek is null.
                this.TOIRequestID = string.Concat(requestKey, Constants.SessionID.ToString(), Constants.UserId);

                string OItype = !isOIChange ? Constants.Instance().Intraday_OI : Constants.Instance().OIChange_OI;
                string scripName = FillZeroTillNSECode(exchange, ScripCode);
                // The text before the first space of the padded code becomes the scrip name.
                scripName = scripName.Split(' ')[0];

                if (exchange == Constants.Instance().Exchange_BSE)
                {
                    exchange = Constants.Instance().OI_Exchange_BSE;
                    scripName = scripName.ToUpper();
                }
                else if (exchange == Constants.Instance().Exchange_MCX)
                {
                    exchange = Constants.Instance().OI_Exchange_MCX;
                    scripName = scripName.ToUpper();
                }

                StringBuilder msgtoSend = new StringBuilder();
                msgtoSend.Append(Constants.PA).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.SessionID).Append(Constants.C_COMMA);
                msgtoSend.Append(number).Append(Constants.C_COMMA);
                // Unlike the other two builders, the key field here carries the mapped exchange
                // name and the ScripCode parameter.
                msgtoSend.Append(requestKey).Append(Constants.C_KEY_SEPARATOR).Append(exchange).Append(Constants.C_KEY_SEPARATOR).Append(ScripCode).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.INSTRUMENT_TYPE).Append(Constants.C_COMMA);
                msgtoSend.Append(exchange.ToLower()).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(this.TOIRequestID).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(OItype).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(scripName).Append(Constants.C_FIELD_SEPARATOR);
                msgtoSend.Append(expiry).Append(Constants.C_FIELD_SEPARATOR);
                // The payload ends with the scrip list and has no from or to fields. That gives
                // six fields, against eight in the 3082 request.
                msgtoSend.Append(scripList).Append(Constants.C_COMMA);
                msgtoSend.Append(Constants.C_NEXT);

                if (bek != null)
                {
                    bek(msgtoSend.ToString());
                }

                // The instrument key added here is _graphKey's, not the exchange and ScripCode
                // parameters. Contains keeps the entry from being added twice.
                if (!this.awt.Contains(this.GraphKey.Exchange + this.GraphKey.ScripCode))
                {
                    this.awt.Add(this.GraphKey.Exchange + this.GraphKey.ScripCode);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogging(null, "OnPACallback:" + ex);
            }
        }

        /// <summary>
        /// Sends a total-OI unsubscribe with request number 3081 carrying the TOIRequestID from the
        /// last subscribe, then removes the instrument key from awt.
        /// </summary>
        public void TOIUnsubscibe(string exchange, string ScripCode, string expiry, string scripList, bool isOIChange)
        {
            try
            {
                string scripName = FillZeroTillNSECode(exchange, ScripCode);
                string OItype = !isOIChange ? Constants.Instance().Intraday_OI : Constants.Instance().OIChange_OI;

                // An empty GraphName is filled here from the exchange and ScripCode parameters,
                // not from GraphKey.
                if (string.IsNullOrEmpty(this.GraphName))
                {
                    this.GraphName = FillZeroTillNSECode(exchange, ScripCode);
                    scripName = this.GraphName.Split(' ')[0];
                }
                else
                {
                    scripName = scripName.Split(' ')[0];
                }

                if (exchange == Constants.Instance().Exchange_BSE)
                {
                    exchange = Constants.Instance().OI_Exchange_BSE;
                    scripName = scripName.ToUpper();
                }
                else if (exchange == Constants.Instance().Exchange_MCX)
                {
                    exchange = Constants.Instance().OI_Exchange_MCX;
                    scripName = scripName.ToUpper();
                }

                int requestNumber = 3081;
                string requestKey = Utilities.GetRequestKey(requestNumber.ToString(), exchange);

                StringBuilder msgtoBroadcast = new StringBuilder();
                msgtoBroadcast.Append(Constants.PA);
                msgtoBroadcast.Append(Constants.C_COMMA).Append(Constants.SessionID).Append(Constants.C_COMMA);
                // Appending the int 3081 gives the same text as requestNumber.
                msgtoBroadcast.Append(3081).Append(Constants.C_COMMA);
                // The key field is the request key alone, with no exchange or scrip parts. The
                // header uses INSTRUMENT_TYPE_TOI_UNSUBSCRIBE.
                msgtoBroadcast.Append(requestKey).Append(Constants.C_COMMA);
                msgtoBroadcast.Append(Constants.INSTRUMENT_TYPE_TOI_UNSUBSCRIBE).Append(Constants.C_COMMA);
                // The exchange is sent as it stands after the mapping, without the lower-casing
                // the subscribe messages apply.
                msgtoBroadcast.Append(exchange).Append(Constants.C_FIELD_SEPARATOR);
                // If no subscribe has set TOIRequestID, the null ID appends nothing and this field
                // is empty.
                msgtoBroadcast.Append(this.TOIRequestID).Append(Constants.C_FIELD_SEPARATOR);
                msgtoBroadcast.Append(OItype).Append(Constants.C_FIELD_SEPARATOR);
                msgtoBroadcast.Append(scripName).Append(Constants.C_FIELD_SEPARATOR);
                msgtoBroadcast.Append(expiry).Append(Constants.C_FIELD_SEPARATOR);
                msgtoBroadcast.Append(scripList).Append(Constants.C_COMMA);
                msgtoBroadcast.Append(Constants.C_NEXT);

                if (bek != null)
                {
                    bek(msgtoBroadcast.ToString());
                }

                // Removes the _graphKey instrument key that subscribe added. It is removed even when no
                // bek handler sent the message.
                if (this.awt.Contains(this.GraphKey.Exchange + this.GraphKey.ScripCode))
                {
                    this.awt.Remove(this.GraphKey.Exchange + this.GraphKey.ScripCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. If the failure happens before the awt
                // removal, the key stays in awt.
                GeneralEvents.Reference.OnLogging(null, "OnPACallback:" + ex);
            }
        }
    }
}
