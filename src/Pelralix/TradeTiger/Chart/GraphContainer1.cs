/*
 * Loads stored history for delivery, put-call-ratio and indicator studies of the chart's
 * instrument, and queues a fetch for any range the stored data lacks. DownloadHistoryIndicators
 * branches on the study name. Each branch reads cached rows through DataProvider and publishes
 * them into lstdpGraphMaster or dicAdvOptions. It then compares the last stored key with a cutoff,
 * usually the previous day but the current time for intraday PCR, and calls
 * DataProvider.AddRequest from that key onward. Instance dictionaries keyed by exchange plus token
 * record pending requests so repeat calls skip them, and errors are logged asynchronously rather
 * than rethrown.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class GraphContainer
    {
        /// <summary>
        /// The isRefresh flag is forwarded to DataProvider reads and, in the put-call branch,
        /// forces a reload even when a request for the same key is already recorded; every
        /// exception is caught here or in the inner put-call handler.
        /// </summary>
        private void DownloadHistoryIndicators(IStudy studyIn, bool isRefresh = false)
        {
            try
            {
                // Logged before any work, so an attempt is recorded even when a later step throws.
                ChartLogs.LogIndicatorDownload(studyIn);

                var studyName = studyIn.StudyName;
                if (studyName == StudyNames.Delivery
                    || studyName == StudyNames.DeliveryPercentage)
                {
                    // Cleared up front so a null download leaves the list empty rather than
                    // holding rows from an earlier load.
                    this.lstdpGraphMaster.Clear();
                    var tempdpGraphMaster = new List<DeliveryPercentageGraphMaster>();
                    tempdpGraphMaster = DataProvider.DownloadHistoryDeliveryPercentageDetails(
                        this.GraphKey.Exchange + this.GraphKey.Token,
                        Constants.GraphDataType.CandleData,
                        Constants.StudyType.DeliveryPercentage,
                        isRefresh);
                    if (tempdpGraphMaster != null)
                    {
                        this.lstdpGraphMaster.AddRange(tempdpGraphMaster);
                        // The cutoff is the trading day resolved for today's exchange date, minus
                        // one calendar day; if that trading day is the 10th, the cutoff is the
                        // 9th.
                        var onemore = TradingCalendar.GetTradingDay(
                            this.GraphKey.Exchange,
                            Constants.ExchangeTime.ToString(ChartConstants.DateFormat).ToDate());
                        onemore = onemore.AddDays(-1);
                        var date = onemore.ToString(ChartConstants.DateFormat);
                        // Both values go through Convert.ToInt32, so MaxDateTime and DateFormat
                        // output must be digit strings whose numeric order matches date order; an
                        // empty but non-null list makes ElementAt throw, which the outer catch
                        // logs.
                        if (Convert.ToInt32(tempdpGraphMaster.ElementAt(tempdpGraphMaster.Count - 1).MaxDateTime)
                            < Convert.ToInt32(date))
                        {
                            // Requests from the last stored MaxDateTime up to today's exchange
                            // date; the three empty strings leave option token, expiry and name
                            // unset.
                            DataProvider.AddRequest(
                                Constants.StudyType.DeliveryPercentage,
                                this.GraphKey.Exchange,
                                this.GraphKey.Token,
                                tempdpGraphMaster.ElementAt(tempdpGraphMaster.Count - 1).MaxDateTime,
                                Constants.ExchangeTime.ToString(ChartConstants.DateFormat),
                                string.Empty, string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        // Nothing cached, so the full range from DefaultStartDate is requested,
                        // ending at the local clock's date rather than ExchangeTime.
                        DataProvider.AddRequest(
                            Constants.StudyType.DeliveryPercentage,
                            this.GraphKey.Exchange,
                            this.GraphKey.Token,
                            ChartConstants.DefaultStartDate,
                            DateTime.Now.ToString(ChartConstants.DateFormat),
                            string.Empty, string.Empty, string.Empty);
                    }
                }
                else if (studyName == StudyNames.PutCallRatio
                    || studyName == StudyNames.PutCallRatioOi
                    || studyName == StudyNames.PutCallRatioVolume)
                {
                    try
                    {
                        // The pending key is GUID, exchange and token concatenated; with an entry
                        // present and no refresh, the whole branch does nothing.
                        if (!this.awo.ContainsKey(studyIn.GUID + this.GraphKey.Exchange + this.GraphKey.Token) || isRefresh)
                        {
                            // Clear removes every pending entry, not only this study's key.
                            this.awo.Clear();
                            if (studyIn.StudyName == StudyNames.PutCallRatio)
                            {
                                // Cleared and refilled, so this map holds at most the one current
                                // PutCallRatio entry.
                                this.awp.Clear();
                                this.awp.Add(studyIn.GUID + this.GraphKey.Exchange + this.GraphKey.Token, studyIn.StudyName);
                            }

                            // Emptied before reloading so old values do not survive a load that
                            // returns nothing.
                            if (this.dicAdvOptions.ContainsKey(studyIn.GUID))
                            {
                                this.dicAdvOptions[studyIn.GUID].Clear();
                            }

                            // The GUID must spell a StudyType member; otherwise Enum.Parse throws
                            // and the inner catch logs it with the GUID.
                            var studyType = (Constants.StudyType)Enum.Parse(typeof(Constants.StudyType), studyIn.GUID);

                            // The key gains AdvOptionsKeySuffix when the login uses suffixed
                            // options; the PCR read below builds the same key.
                            var dic = DataProvider.GetAdvOptions(
                                this.GraphKey.Exchange + this.GraphKey.Token
                                + (LoginData.Instance.UseSuffixedOptions ? ChartConstants.AdvOptionsKeySuffix : string.Empty),
                                this.GraphKey.GraphDataType, studyType, isRefresh);
                            string token = string.Empty;
                            var expiry = string.Empty;
                            var scripName = string.Empty;
                            DerScripMaster ucls = null;
                            var exchange = this.GraphKey.Exchange;
                            // Only the two options exchanges go on; others return with the pending
                            // map already cleared and nothing published.
                            if (exchange != ChartConstants.OptionsExchange
                                && exchange != ChartConstants.OptionsExchangeAlternate)
                            {
                                return;
                            }

                            // The cast throws if the scrip is not a DerScripMaster, which lands in
                            // the inner catch.
                            ucls = (DerScripMaster)ScripMasterHelper.GetScripByToken(this.GraphKey.Exchange, this.GraphKey.Token);
                            // Without scrip details no request can be built, so cached data is
                            // published as is and no freshness check is made.
                            if (ucls == null && dic != null)
                            {
                                this.dicAdvOptions.AddOrUpdate(
                                        studyIn.GUID, dic.ToConcurrentDictionary());
                                return;
                            }

                            // If the scrip is null and dic is also null, token, expiry and name
                            // stay empty for the requests below.
                            if (ucls != null)
                            {
                                var scripToken = ucls.Token;
                                token = scripToken.ToString();
                                expiry = ucls.ExpiryDate;
                                scripName = ucls.Name;
                            }

                            // PCR_OI and PCR_VOLUME also need the plain PCR series, always read as
                            // IndicatorData without refresh.
                            Dictionary<string, string> dicPCR = null;
                            if (studyType == Constants.StudyType.PCR_OI
                                || studyType == Constants.StudyType.PCR_VOLUME)
                            {
                                dicPCR = DataProvider.GetAdvOptions(
                                    this.GraphKey.Exchange + this.GraphKey.Token
                                    + (LoginData.Instance.UseSuffixedOptions ? ChartConstants.AdvOptionsKeySuffix : string.Empty),
                                    Constants.GraphDataType.IndicatorData, Constants.StudyType.PCR, false);
                            }

                            if (dic != null && dic.Count > 0)
                            {
                                // Cutoff is the resolved trading day minus one calendar day, as in
                                // the delivery branch.
                                var maxDay = TradingCalendar.GetTradingDay(
                                    this.GraphKey.Exchange,
                                    Constants.ExchangeTime.ToString(ChartConstants.DateFormat).ToDate());
                                maxDay = maxDay.AddDays(-1);
                                var maxDate = maxDay.ToString(ChartConstants.DateFormat);

                                string date;
                                // For OI and volume the date is the last key's text before the
                                // first '-'.
                                if (studyType == Constants.StudyType.PCR_OI
                                    || studyType == Constants.StudyType.PCR_VOLUME)
                                {
                                    date = dic.Keys.ElementAt(dic.Count - 1).Split('-')[0];
                                }
                                else if (studyType == Constants.StudyType.PCR)
                                {
                                    // For PCR the second '-' field with colons removed is used, so
                                    // a last key "A-09:15" yields "0915", a time of day rather
                                    // than a date.
                                    date = dic.Keys.ElementAt(dic.Count - 1).Split('-')[1].Replace(":", string.Empty);
                                }
                                else
                                {
                                    // Other study types use the whole last key as the date.
                                    date = dic.Keys.ElementAt(dic.Count - 1);
                                }

                                if (studyType == Constants.StudyType.PCR_OI
                                    || studyType == Constants.StudyType.PCR_VOLUME)
                                {
                                    // The merge runs after the date is taken, so the freshness
                                    // check sees only this study's own keys while the published
                                    // dictionary holds both series.
                                    if (dicPCR != null)
                                    {
                                        foreach (var items in dicPCR)
                                        {
                                            dic.Add(items.Key, items.Value);
                                        }
                                    }
                                }

                                // AddOrUpdate replaces any dictionary already stored for this
                                // GUID.
                                this.dicAdvOptions.AddOrUpdate(
                                studyIn.GUID, dic.ToConcurrentDictionary());

                                // Daily series: when the last date is before the cutoff, the key
                                // is marked pending and a request runs from that date to today,
                                // carrying the scrip's token, formatted expiry and name.
                                if (studyType != Constants.StudyType.PCR)
                                {
                                    if (Convert.ToInt32(date) < Convert.ToInt32(maxDate))
                                    {
                                        this.awo.Add(studyIn.GUID + this.GraphKey.Exchange + this.GraphKey.Token, studyIn.StudyName);

                                        DataProvider.AddRequest(
                                            studyType,
                                            this.GraphKey.Exchange,
                                            this.GraphKey.Token,
                                            date,
                                            Constants.ExchangeTime.ToString(ChartConstants.DateFormat),
                                            token,
                                            DateHelper.FormatDate(expiry, ChartConstants.DateFormat),
                                            scripName);
                                    }
                                }
                                else if (Convert.ToInt32(date) < Convert.ToInt32(Constants.ExchangeTime.ToString(ChartConstants.TimeFormat)))
                                {
                                    // Reached only when the last PCR time is earlier than now; a
                                    // request is queued only if it is also before the session
                                    // start, so 900 against a start of 915 fetches, while a time
                                    // inside the session fetches nothing.
                                    var marketStart = MarketTimings.GetTimings(this.GraphKey.Exchange).StartTime;
                                    var startTime = Convert.ToInt32(marketStart.ToString(ChartConstants.TimeSpanFormat));
                                    if (Convert.ToInt32(date) < startTime)
                                    {
                                        // Marked pending before the request, so a repeat call
                                        // without refresh returns early at the check above.
                                        this.awo.Add(studyIn.GUID + this.GraphKey.Exchange + this.GraphKey.Token, studyIn.StudyName);

                                        DataProvider.AddRequest(
                                            studyType,
                                            this.GraphKey.Exchange,
                                            this.GraphKey.Token,
                                            date,
                                            Constants.ExchangeTime.ToString(ChartConstants.TimeFormat),
                                            token,
                                            DateHelper.FormatDate(expiry, ChartConstants.DateFormat),
                                            scripName);
                                    }
                                }
                            }
                            else
                            {
                                // No cached data: the key is marked pending and a full history is
                                // requested, whose start depends on the study type.
                                this.awo.Add(studyIn.GUID + this.GraphKey.Exchange + this.GraphKey.Token, studyIn.StudyName);

                                if (studyType == Constants.StudyType.PCR_OI
                                    || studyType == Constants.StudyType.PCR_VOLUME)
                                {
                                    // OI and volume start from the chart key's expiry date instead
                                    // of the default start date.
                                    DataProvider.AddRequest(
                                        studyType,
                                        this.GraphKey.Exchange,
                                        this.GraphKey.Token,
                                        this.GraphKey.ExpiryDate.ToString(ChartConstants.DateFormat),
                                        Constants.ExchangeTime.ToString(ChartConstants.DateFormat),
                                        token,
                                        DateHelper.FormatDate(expiry, ChartConstants.DateFormat),
                                        scripName);
                                }
                                else if (studyType == Constants.StudyType.PCR)
                                {
                                    // PCR is intraday, so its end value is the current exchange
                                    // time in TimeFormat rather than a date.
                                    DataProvider.AddRequest(
                                        studyType,
                                        this.GraphKey.Exchange,
                                        this.GraphKey.Token,
                                        ChartConstants.DefaultStartDate,
                                        Constants.ExchangeTime.ToString(ChartConstants.TimeFormat),
                                        token,
                                        DateHelper.FormatDate(expiry, ChartConstants.DateFormat),
                                        scripName);
                                }
                                else
                                {
                                    // Any other study type requests from DefaultStartDate to
                                    // today's exchange date.
                                    DataProvider.AddRequest(
                                        studyType,
                                        this.GraphKey.Exchange,
                                        this.GraphKey.Token,
                                        ChartConstants.DefaultStartDate,
                                        Constants.ExchangeTime.ToString(ChartConstants.DateFormat),
                                        token,
                                        DateHelper.FormatDate(expiry, ChartConstants.DateFormat),
                                        scripName);
                                }

                                // Only on this no-cache path does the provider's data type switch,
                                // and only for indicator-type charts.
                                if (this.GraphKey.GraphDataType == Constants.GraphDataType.IndicatorData)
                                {
                                    DataProvider.SetGraphDataType(Constants.GraphDataType.IndicatorData);
                                }
                            }

                            // Runs after either path; dicPCR may be null here if the PCR read
                            // returned nothing.
                            if (studyType == Constants.StudyType.PCR_OI
                                || studyType == Constants.StudyType.PCR_VOLUME)
                            {
                                this.DownloadPcrOptions(dicPCR, Constants.StudyType.PCR, token, expiry, scripName);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Logs the GUID and full exception text, then falls through so the method
                        // returns normally.
                        GeneralEvents.Reference.LogAsync(
                            this,
                            "Error In DownloadHistoryIndicators|"
                            + studyIn.GUID
                            + " - "
                            + err.ToString());
                    }
                }
                else if (studyName == StudyNames.Indicator)
                {
                    // This branch keys its options by StudyName, not GUID.
                    if (this.dicAdvOptions.ContainsKey(studyIn.StudyName))
                    {
                        this.dicAdvOptions[studyIn.StudyName].Clear();
                    }

                    // Entered only when the name equals StudyNames.Indicator, so that constant
                    // must also be a StudyType member for Enum.Parse to succeed.
                    var indicatorStudyType =
                    (Constants.StudyType)Enum.Parse(typeof(Constants.StudyType), studyIn.StudyName);
                    Dictionary<string, string> dictionary = null;
                    // A non-empty download is kept per exchange plus token and reused on later
                    // calls without asking DataProvider; empty results are not kept, so they are
                    // fetched again next time.
                    if (this.awr.ContainsKey(this.GraphKey.Exchange + this.GraphKey.Token))
                    {
                        dictionary = this.awr[this.GraphKey.Exchange + this.GraphKey.Token];
                    }
                    else
                    {
                        dictionary = DataProvider.GetAdvOptions(
                            this.GraphKey.Exchange + this.GraphKey.Token,
                            Constants.GraphDataType.CandleData,
                            indicatorStudyType,
                            false);
                        if (dictionary != null && dictionary.Count > 0)
                        {
                            this.awr.Add(this.GraphKey.Exchange + this.GraphKey.Token, dictionary);
                        }
                    }

                    if (dictionary != null && dictionary.Count > 0)
                    {
                        this.dicAdvOptions.AddOrUpdate(
                            studyIn.StudyName, dictionary.ToConcurrentDictionary());
                        var exchange = this.GraphKey.Exchange;
                        // Here one day is subtracted before resolving the trading day, the reverse
                        // of the other branches' order.
                        var previousDay = Constants.ExchangeTime.AddDays(-1);
                        previousDay = TradingCalendar.GetTradingDay(exchange, previousDay.ToString(ChartConstants.DateFormat).ToDate());
                        var maxDate = previousDay.ToString(ChartConstants.DateFormat);

                        // An older last key queues a request from that key to today, an equal key
                        // fires a full band refresh, and a newer key does nothing.
                        if (Convert.ToInt32(dictionary.Keys.ElementAt(dictionary.Count - 1))
                            < Convert.ToInt32(maxDate))
                        {
                            DataProvider.AddRequest(
                            indicatorStudyType,
                            this.GraphKey.Exchange,
                            this.GraphKey.Token,
                            dictionary.Keys.ElementAt(dictionary.Count - 1),
                            Constants.ExchangeTime.ToString(ChartConstants.DateFormat),
                            string.Empty,
                            string.Empty,
                            string.Empty);
                        }
                        else if (Convert.ToInt32(dictionary.Keys.ElementAt(dictionary.Count - 1))
                            == Convert.ToInt32(maxDate))
                        {
                            GraphEvents.FireFullBandRefresh(true, this.GraphKey.Exchange, this.GraphKey.Token);
                        }
                    }
                    else
                    {
                        // The lock makes check-and-set atomic, so concurrent calls queue at most
                        // one request per exchange plus token; the flag is not reset in this
                        // method.
                        lock (awi)
                        {
                            if (!awi.ContainsKey(this.GraphKey.Exchange + this.GraphKey.Token)
                                || !awi[this.GraphKey.Exchange + this.GraphKey.Token])
                            {
                                awi[this.GraphKey.Exchange + this.GraphKey.Token] = true;

                                // All range and scrip arguments are empty, leaving the range to
                                // the provider.
                                DataProvider.AddRequest(
                                indicatorStudyType,
                                this.GraphKey.Exchange,
                                this.GraphKey.Token,
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace; the inner put-call handler logs full exception
                // text instead.
                GeneralEvents.Reference.LogAsync(
                        this,
                        "Error In DownloadHistoryIndicators - "
                        + ex.Message
                        + " - "
                        + ex.StackTrace);
            }
        }
    }
}
