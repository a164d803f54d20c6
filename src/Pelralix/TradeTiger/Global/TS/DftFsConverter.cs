/*
 * Turns decoded chart and feed response records into flat string arrays split on the field
 * separator, or, for pivot data, into PivotLevelDFT objects. ConvertDftToFsArray first maps the
 * original request to a feed header and reads the feed server's delimiter list. It then switches
 * on the transaction code and sub-code. Each branch appends to one StringBuilder: a header block
 * of request fields, record counts and a record marker, followed by each matching record's own
 * parsed text. The whole buffer is then split on the field separator. ConvertDftToFsObject handles
 * only pivot data. Both methods log any exception and return null, and neither keeps state between
 * calls.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global.DFT;

#endregion

namespace Pelralix.TradeTiger.Global.TS
{
    /// <summary>
    /// Holds no fields. Each call works only from its arguments, the shared Constants and the
    /// logging reference.
    /// </summary>
    public static class DftFsConverter
    {
        #region Dft to Fs Converter        
        /// <summary>
        /// Builds the field array for one response. Records in dftRptStructure are filtered by type
        /// with 'as', so null elements and elements of any other type are skipped rather than
        /// rejected. Returns null for a null tparams, for a Feed request whose sub-code is not
        /// PRE_OHLC, for a transaction code other than Feed or ChartData, and whenever an exception
        /// is thrown. A ChartData sub-code without a branch, or a PRE_OHLC call with no matching
        /// record, returns a one-element array holding an empty string, because splitting an empty
        /// string yields one empty piece.
        /// </summary>
        public static string[] ConvertDftToFsArray<T>(TrackerParams tparams, params T[] dftRptStructure)
        {
            try
            {
                // Checked before the body touches tparams.OriginalRequest. dftRptStructure is not
                // checked here, and each branch treats a null or empty array in its own way.
                if (tparams == null) return null;
                // The header carries the request's token, index, expiry, series, exchange and
                // delimiter list, which the chart branches echo at the start of the response.
                OrderReportHeader header = tparams.OriginalRequest.MapReqHeader(Constants.Server.Feed);
                // All branches append to this one buffer and end with a single split, so every
                // field must be followed by Constants.FieldSeperator. Two separators in a row
                // produce an empty element at that position.
                var strResp = new StringBuilder();
                // Get Feed Delimiter from FEED server
                string[] feeddelimiter = header.DELIMITERS.Split(Constants.DelimiterSeperator.ToCharArray());
                // Feed and ChartData are the only handled codes; any other code leaves the switch
                // and reaches the null return at the end. Of feeddelimiter, only index 1 is used:
                // branches take feeddelimiter[1] when the list has at least two pieces and fall
                // back to Constants.FeedDelimiter otherwise.
                switch (tparams.TCode)
                {
                    case TransCode.Feed:
                        // Only previous-day OHLC is produced for the Feed code. Any other sub-code
                        // breaks out and the method returns null.
                        if (tparams.SubCode == SubTransCode.PRE_OHLC)
                        {
                            // Each matching record gets its own header block followed by its data
                            // block, so the header is repeated once per record rather than written
                            // once per response.
                            foreach (var dftData in dftRptStructure)
                            {
                                var prevOhlcDftRespStruct = dftData as PrevOhlcDFTRespStruct;
                                if (prevOhlcDftRespStruct != null)
                                {
                                    short exchangeCode = prevOhlcDftRespStruct.E;
                                    // The numeric exchange code is turned into a name through its
                                    // string form. The same name decides the price divisor below.
                                    string exchange = exchangeCode.ToString().GetExchangeName();
                                    // The literal 7256 fills two header slots. The slot between
                                    // the first 7256 and the series is left empty by the
                                    // back-to-back separators.
                                    strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN + Constants.FieldSeperator +
                                                   7256 + Constants.FieldSeperator + Constants.FieldSeperator +
                                                   Constants.PrevOhlcSeries + Constants.FieldSeperator +
                                                   exchange + Constants.FieldSeperator +
                                                   Constants.ExchangeTime.GetExchTime(ExchDateTimeKey.LAST_TRADE_TIME) + Constants.FieldSeperator +
                                                   7256 + Constants.FieldSeperator);
                                    // NSE prices are divided by 10000 and all others by 100. A raw
                                    // 1234500 on NSE and a raw 12345 elsewhere therefore both
                                    // print as 123.45. The divisor is a decimal, so the division
                                    // is not truncated to whole numbers.
                                    decimal divisor = exchange.IsNSE() ? 10000 : 100;
                                    // Next come the token and the four scaled prices, then the
                                    // unscaled quantity, the time behind its prefix, and the
                                    // unscaled open-interest value, each closed by a separator.
                                    strResp.Append(prevOhlcDftRespStruct.Tk + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.O / divisor + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.H / divisor + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.L / divisor + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.C / divisor + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.Q + Constants.FieldSeperator +
                                                   Constants.PrevOhlcTimePrefix + prevOhlcDftRespStruct.T + Constants.FieldSeperator +
                                                   prevOhlcDftRespStruct.Oi + Constants.FieldSeperator);
                                }
                            }

                            // Splits on every character of the separator string. Because each
                            // field ends in a separator, the last element is always empty: a
                            // buffer of A, separator, B, separator gives three elements.
                            return strResp.ToString().Split(Constants.FieldSeperator.ToCharArray());
                        }
                        break;
                    case TransCode.ChartData:
                        {
                            // Turns a null or empty input into 0. Only the intraday and
                            // corporate-action branches rely on this value. The other branches
                            // read dftRptStructure.Length or dftRptStructure[0] directly, so a
                            // null or empty array there throws and ends in the logged null return.
                            var dftResultLen = dftRptStructure == null || dftRptStructure.Length == 0 ? 0 : dftRptStructure.Length;
                            switch (tparams.SubCode)
                            {
                                case SubTransCode.INTRADAY_CHART:
                                    {
                                        // Same scaling rule as the other branches, but chosen from
                                        // the header's exchange name. The value is passed to each
                                        // record's own parser rather than applied here.
                                        decimal tickSize = header.EXCHANGE.IsNSE() ? 10000 : 100;

                                        // Header layout: code, token, index, expiry, series,
                                        // exchange, an empty time slot, index again, the record
                                        // count twice, the record marker, then the feed delimiter.
                                        // The count is the input length, so it includes any
                                        // elements the loop below skips for being of another type.
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                       header.EXPIRY + Constants.FieldSeperator +
                                                       header.SERIES + Constants.FieldSeperator +
                                                       header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator +
                                                       dftResultLen + Constants.FieldSeperator +
                                                       dftResultLen + Constants.FieldSeperator +
                                                       Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                       (feeddelimiter.Length > 1
                                                            ? feeddelimiter[1]
                                                            : Constants.FeedDelimiter) +
                                                       Constants.FieldSeperator);
                                        // Keeps foreach off a null array. With zero records, the
                                        // result is the header fields alone.
                                        if (dftResultLen > 0)
                                        {
                                            foreach (var dftData in dftRptStructure)
                                            {
                                                var intraDayChartDataDftRespStruct =
                                                    dftData as IntradayChartDataDFTRespStruct;
                                                // Each record renders its own fields, separators
                                                // included, from the tick size and sub-code.
                                                if (intraDayChartDataDftRespStruct != null)
                                                    strResp.Append(intraDayChartDataDftRespStruct.ParseIntradayChartDataDftRespStruct(tickSize, tparams.SubCode));
                                            }
                                        }
                                    }
                                    break;
                                // The four daily and history variants share one layout. They
                                // differ only in whether the subscribed-symbol field is added and
                                // in what the record parser does with the sub-code.
                                case SubTransCode.DAILY_CHART:
                                case SubTransCode.HISTORY_CHART:
                                case SubTransCode.DAILY_FUT_CONTRACT_CHART:
                                case SubTransCode.HISTORY_FUT_CONTRACT_CHART:
                                    {
                                        decimal divisor = header.EXCHANGE.IsNSE() ? 10000 : 100;
                                        // Unlike the intraday header, the time slot here carries
                                        // the exchange's last trade time, and both counts come
                                        // straight from dftRptStructure.Length.
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                       header.EXPIRY + Constants.FieldSeperator +
                                                       header.SERIES + Constants.FieldSeperator +
                                                       header.EXCHANGE + Constants.FieldSeperator +
                                                       Constants.ExchangeTime.GetExchTime(ExchDateTimeKey.LAST_TRADE_TIME) + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator +
                                                       dftRptStructure.Length +
                                                       Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                       Constants.ChartRecordMarker + Constants.FieldSeperator);

                                        // The chart delimiter is the second entry of the feed
                                        // server's list, cut at the first value separator if it
                                        // contains one. An entry made of X, value separator, Y
                                        // becomes X. The intraday and OI branches use the entry
                                        // uncut.
                                        string chartDelimiter = feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter;
                                        if (chartDelimiter.Contains(Constants.ValueSeperator))
                                        {
                                            chartDelimiter = chartDelimiter.Split(Constants.ValueSeperator.ToCharArray())[0];
                                        }
                                        strResp.Append(chartDelimiter + Constants.FieldSeperator);

                                        // Every sub-code in this group except HISTORY_CHART adds
                                        // the subscribed-symbol constant. It gets no separator of
                                        // its own, so it runs straight into the first record's
                                        // text.
                                        if (tparams.SubCode != SubTransCode.HISTORY_CHART)
                                        {
                                            strResp.Append(Constants.SubscribedSymbol);
                                        }

                                        // Trace markers: 200 on entry to the loop, 201 for a
                                        // record whose parser returned nothing, 202 with the
                                        // parsed text, and 212 after the loop.
                                        GeneralEvents.Reference.LogInfo(null, "--- [200]");

                                        foreach (var dftData in dftRptStructure)
                                        {
                                            var chartDataDftRespStruct = dftData as ChartDataDFTRespStruct;
                                            if (chartDataDftRespStruct != null)
                                            {
                                                string dftParsedResp = chartDataDftRespStruct.ParseChartDataDftRespStruct(divisor, tparams.SubCode);
                                                // An empty parse result is logged and dropped, so
                                                // the count in the header can exceed the number of
                                                // records actually written.
                                                if (string.IsNullOrEmpty(dftParsedResp))
                                                {
                                                    GeneralEvents.Reference.LogInfo(null, "--- [201]");
                                                }
                                                else
                                                {
                                                    GeneralEvents.Reference.LogInfo(null, "--- [202] Result" + dftParsedResp);
                                                    strResp.Append(dftParsedResp);
                                                }
                                            }
                                        }
                                        GeneralEvents.Reference.LogInfo(null, "--- [212]");
                                    }
                                    break;
                                // Both OI sub-codes share the header. OI_DATA reads
                                // OIChartDataDFTRespStruct records and CUSTOM_OI_DATA reads
                                // OIHistoryChartDataDFTRespStruct records.
                                case SubTransCode.OI_DATA:
                                case SubTransCode.CUSTOM_OI_DATA:
                                    {
                                        // This header stops after the second index field. The
                                        // counts, marker and delimiter slot are added below,
                                        // depending on the type of the first record.
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator +
                                                        header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator);
                                        if (tparams.SubCode == SubTransCode.OI_DATA)
                                        {
                                            // When the first element is an OI record, the count is
                                            // the length of its R array and its N value fills the
                                            // slot that otherwise holds the feed delimiter. The
                                            // count then describes the points inside that first
                                            // record, not the number of records. Otherwise, the
                                            // element count and the feed delimiter are written.
                                            var oiChartDataDftRespStruct = dftRptStructure[0] as OIChartDataDFTRespStruct;
                                            if (oiChartDataDftRespStruct != null)
                                            {
                                                strResp.Append(oiChartDataDftRespStruct.R.Length +
                                                               Constants.FieldSeperator + oiChartDataDftRespStruct.R.Length + Constants.FieldSeperator +
                                                               Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                               oiChartDataDftRespStruct.N + Constants.FieldSeperator);
                                            }
                                            else
                                            {
                                                strResp.Append(dftRptStructure.Length +
                                                              Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                              Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                              (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                            }

                                            // Every element of the OI type is parsed and appended,
                                            // including the first one already read for the header.
                                            foreach (var dftData in dftRptStructure)
                                            {
                                                var chartDataDftRespStruct = dftData as OIChartDataDFTRespStruct;
                                                if (chartDataDftRespStruct != null)
                                                    strResp.Append(chartDataDftRespStruct.ParseOiChartDataDftRespStruct());
                                            }
                                        }
                                        else
                                        {
                                            // Same pattern for custom OI data: the first record's
                                            // Oi array length is the count, and its O value takes
                                            // the delimiter slot.
                                            var oiCHDFTRespStruct = dftRptStructure[0] as OIHistoryChartDataDFTRespStruct;
                                            if (oiCHDFTRespStruct != null)
                                            {
                                                strResp.Append(oiCHDFTRespStruct.Oi.Length +
                                                               Constants.FieldSeperator + oiCHDFTRespStruct.Oi.Length + Constants.FieldSeperator +
                                                               Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                               oiCHDFTRespStruct.O + Constants.FieldSeperator);
                                            }
                                            else
                                            {
                                                strResp.Append(dftRptStructure.Length +
                                                              Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                              Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                              (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                            }

                                            foreach (var dftData in dftRptStructure)
                                            {
                                                var chartDataDftRespStruct = dftData as OIHistoryChartDataDFTRespStruct;
                                                if (chartDataDftRespStruct != null)
                                                    strResp.Append(chartDataDftRespStruct.ParseOiChartDataDftRespStruct());
                                            }
                                        }
                                    }
                                    break;
                                case SubTransCode.VOLATILITY:
                                    {
                                        // Same short header as the OI branches, ending after the
                                        // second index field.
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator +
                                                        header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator);

                                        var voloatilityChartDataDFTRespStruct = dftRptStructure[0] as VolatilityChartDataDFTRespStruct;
                                        if (voloatilityChartDataDFTRespStruct != null)
                                        {
                                            strResp.Append(voloatilityChartDataDFTRespStruct.Iv.Length +
                                                           Constants.FieldSeperator + voloatilityChartDataDFTRespStruct.Iv.Length + Constants.FieldSeperator +
                                                           Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                           voloatilityChartDataDFTRespStruct.I + Constants.FieldSeperator);
                                        }
                                        else
                                        {
                                            strResp.Append(dftRptStructure.Length +
                                                          Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                          Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                          (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                        }

                                        // Appends every volatility record, the first included.
                                        foreach (var dftData in dftRptStructure)
                                        {
                                            var chartDataDftRespStruct = dftData as VolatilityChartDataDFTRespStruct;
                                            if (chartDataDftRespStruct != null)
                                                strResp.Append(chartDataDftRespStruct.ParseVolatilityChartDataDftRespStruct());
                                        }
                                    }
                                    break;
                                case SubTransCode.PUTCALL_RATIO:
                                    {
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator +
                                                        header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator);

                                        // The put/call ratio follows the same pattern, with the Io
                                        // array length as the count and H in the delimiter slot.
                                        var pcrDataDFTRespStruct = dftRptStructure[0] as PCRDataDFTRespStruct;
                                        if (pcrDataDFTRespStruct != null)
                                        {
                                            strResp.Append(pcrDataDFTRespStruct.Io.Length +
                                                           Constants.FieldSeperator + pcrDataDFTRespStruct.Io.Length + Constants.FieldSeperator +
                                                           Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                           pcrDataDFTRespStruct.H + Constants.FieldSeperator);
                                        }
                                        else
                                        {
                                            strResp.Append(dftRptStructure.Length +
                                                          Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                          Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                          (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                        }

                                        // Appends every put/call ratio record, the first included.
                                        foreach (var dftData in dftRptStructure)
                                        {
                                            var chartDataDftRespStruct = dftData as PCRDataDFTRespStruct;
                                            if (chartDataDftRespStruct != null)
                                                strResp.Append(chartDataDftRespStruct.ParsePCRDataDftRespStruct());
                                        }
                                    }
                                    break;
                                case SubTransCode.DELIVERY_QTY_PER:
                                    {
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator +
                                                        header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator);

                                        // Delivery quantity data uses the Q array length as the
                                        // count and the P value in the delimiter slot.
                                        var historicalDeliveryPerNQtyDataDFTRespStruct = dftRptStructure[0] as HistoricalDeliveryPerNQtyDataDFTRespStruct;
                                        if (historicalDeliveryPerNQtyDataDFTRespStruct != null)
                                        {
                                            strResp.Append(historicalDeliveryPerNQtyDataDFTRespStruct.Q.Length +
                                                           Constants.FieldSeperator + historicalDeliveryPerNQtyDataDFTRespStruct.Q.Length + Constants.FieldSeperator +
                                                           Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                           historicalDeliveryPerNQtyDataDFTRespStruct.P + Constants.FieldSeperator);
                                        }
                                        else
                                        {
                                            strResp.Append(dftRptStructure.Length +
                                                          Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                          Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                          (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                        }

                                        // Appends every delivery record, the first included.
                                        foreach (var dftData in dftRptStructure)
                                        {
                                            var chartDataDftRespStruct = dftData as HistoricalDeliveryPerNQtyDataDFTRespStruct;
                                            if (chartDataDftRespStruct != null)
                                                strResp.Append(chartDataDftRespStruct.ParseHistoricalDeliveryPerNQtyDataDFTRespStruct());
                                        }
                                    }
                                    break;
                                case SubTransCode.IV_DATA:
                                    {
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator +
                                                        header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                       header.INDEX + Constants.FieldSeperator);

                                        // IV data uses the Cavg array length as the count and the
                                        // C value in the delimiter slot.
                                        var iVChartDataDFTRespStruct = dftRptStructure[0] as IVChartDataDFTRespStruct;
                                        if (iVChartDataDFTRespStruct != null)
                                        {
                                            strResp.Append(iVChartDataDFTRespStruct.Cavg.Length +
                                                           Constants.FieldSeperator + iVChartDataDFTRespStruct.Cavg.Length + Constants.FieldSeperator +
                                                           Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                           iVChartDataDFTRespStruct.C + Constants.FieldSeperator);
                                        }
                                        else
                                        {
                                            strResp.Append(dftRptStructure.Length +
                                                          Constants.FieldSeperator + dftRptStructure.Length + Constants.FieldSeperator +
                                                          Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                          (feeddelimiter.Length > 1 ? feeddelimiter[1] : Constants.FeedDelimiter) + Constants.FieldSeperator);
                                        }

                                        // Appends every IV record, the first included.
                                        foreach (var dftData in dftRptStructure)
                                        {
                                            var chartDataDftRespStruct = dftData as IVChartDataDFTRespStruct;
                                            if (chartDataDftRespStruct != null)
                                                strResp.Append(chartDataDftRespStruct.ParseIVChartDataDftRespStruct());
                                        }
                                    }
                                    break;
                                // The corporate-action header stops after the series. The exchange
                                // is written below, because it may come from the record instead of
                                // the request.
                                case SubTransCode.CORPORATEACTION_DATA:
                                case SubTransCode.CORPORATEACTION_VERSION_DATA:
                                    {
                                        strResp.Append(Constants.Tcode + Constants.FieldSeperator + header.TOKEN +
                                                       Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        header.EXPIRY + Constants.FieldSeperator + header.SERIES + Constants.FieldSeperator);

                                        // The null check covers a null array only. On an empty
                                        // array the index throws, and the method returns null
                                        // through the catch.
                                        var coachDataDFTRespStruct = dftRptStructure == null ? null : dftRptStructure[0] as CAChartDataDFTRespStruct;
                                        if (coachDataDFTRespStruct != null)
                                        {
                                            // dftResultLen is replaced by the number of entries in
                                            // the first record's R, or 0 when R is null. The
                                            // header count and the loop guard below then describe
                                            // entries inside that record.
                                            dftResultLen = coachDataDFTRespStruct.R == null ? 0 : coachDataDFTRespStruct.R.Length;
                                            // The record's E value is reduced to a short and cast
                                            // to ExchangeCode. String concatenation then writes
                                            // the enum member's name, or the plain number when no
                                            // member has that value.
                                            var exchange = (ExchangeCode)coachDataDFTRespStruct.E.ExtractShort();
                                            strResp.Append(exchange + Constants.FieldSeperator + Constants.FieldSeperator + header.INDEX + Constants.FieldSeperator +
                                                        dftResultLen + Constants.FieldSeperator + dftResultLen + Constants.FieldSeperator +
                                                           Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                           coachDataDFTRespStruct.N + Constants.FieldSeperator);
                                        }
                                        else
                                        {
                                            // Without a corporate-action first record, the
                                            // request's exchange and the constant feed delimiter
                                            // are written. The feed server's delimiter list is not
                                            // consulted in this branch.
                                            strResp.Append(header.EXCHANGE + Constants.FieldSeperator + Constants.FieldSeperator +
                                                        header.INDEX + Constants.FieldSeperator +
                                                        dftResultLen + Constants.FieldSeperator + dftResultLen + Constants.FieldSeperator +
                                                        Constants.ChartRecordMarker + Constants.FieldSeperator +
                                                        Constants.FeedDelimiter + Constants.FieldSeperator);
                                        }

                                        // When the count is 0, the header is the whole result.
                                        // Otherwise every corporate-action record with a non-null
                                        // R is parsed, so a later record is written even if its
                                        // own R is empty.
                                        if (dftResultLen > 0)
                                        {
                                            foreach (var dftData in dftRptStructure)
                                            {
                                                var chartDataDftRespStruct = dftData as CAChartDataDFTRespStruct;
                                                if (chartDataDftRespStruct != null && chartDataDftRespStruct.R != null)
                                                {
                                                    strResp.Append(chartDataDftRespStruct.ParseCAChartDataDftRespStruct());
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Unlisted chart sub-codes leave the buffer empty, so the split
                                // below returns a single empty string rather than null.
                                default:
                                    break;
                            }

                            // Same split as the feed branch: each separator character ends a
                            // field, and the final element is empty.
                            return strResp.ToString().Split(Constants.FieldSeperator.ToCharArray());
                        }
                }
            }
            catch (Exception e)
            {
                // Any exception from mapping the header, reading the arrays or parsing records is
                // logged with the method name and swallowed. Callers see only the null return.
                GeneralEvents.Reference.LogError("ConvertDftToFsArray Error : ", e);
            }
            return null;
        }

        /// <summary>
        /// Returns objects only for ChartData with PIVOT_DATA. Any other code or sub-code, a null
        /// tparams, or a null or empty record array returns null. Each non-null pivot record
        /// becomes one PivotLevelDFT, so the result can be shorter than the input but never longer.
        /// </summary>
        public static object[] ConvertDftToFsObject(TrackerParams tparams, params object[] dftRptStructure)
        {
            try
            {
                if (dftRptStructure == null || dftRptStructure.Length == 0 || tparams == null) return null;

                TransCode tcode = tparams.TCode;
                SubTransCode subTcode = tparams.SubCode;
                if (tcode == TransCode.ChartData && subTcode == SubTransCode.PIVOT_DATA)
                {
                    List<PivotLevelDFT> lstPivotLevelDft = new List<PivotLevelDFT>();

                    // The typed foreach casts each element. A null element passes the cast and is
                    // skipped below, while an element of any other type throws
                    // InvalidCastException, and the catch turns the whole call into null.
                    foreach (PivotDataDFTRespStruct pivotDataDFTRespStruct in dftRptStructure)
                    {
                        if (pivotDataDFTRespStruct != null)
                        {
                            // Values are copied field for field, with none of the NSE or
                            // other-exchange divisor that the array converter applies.
                            lstPivotLevelDft.Add(
                                new PivotLevelDFT
                                {
                                    high = pivotDataDFTRespStruct.H,
                                    low = pivotDataDFTRespStruct.L,
                                    open = pivotDataDFTRespStruct.O,
                                    close = pivotDataDFTRespStruct.C,
                                    qty = pivotDataDFTRespStruct.Q,
                                    LTP = pivotDataDFTRespStruct.LTP,
                                    tradedValue = pivotDataDFTRespStruct.V,
                                    TradeDateTime = pivotDataDFTRespStruct.T,
                                    ChartType = pivotDataDFTRespStruct.P
                                }
                                );
                        }
                    }

                    // If every element was null, the list is empty and an empty array is returned,
                    // not null.
                    return lstPivotLevelDft.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the array converter's errors, after which the method
                // returns null.
                GeneralEvents.Reference.LogError("ConvertDftToFsObject", ex);
            }

            return null;
        }
        #endregion
    }
}
