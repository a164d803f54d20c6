/*
 * Writes the values of one chart study as coloured text rows at the right edge of the chart, for
 * the bar at a given index. DrawDataWindow first converts the study's result dictionary. It then
 * walks each series key, picks a label, and decides whether the index lies inside that series'
 * stored range. From that it picks a value (at index, at index + 1, or the entry keyed Count - 1),
 * a colour and a row, and draws one line of text. Colours come from a three-slot pen list or from
 * the study's own line settings. Rows stack downward by font height, driven by two counters that
 * advance per series and by a field brush that most cases recolour before drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Helper class uses for Chart Management
    /// </summary>
    [Serializable]
    public partial class GraphDesigner : IDisposable
    {
        #region DataWindow

        /// <summary>
        /// Draw a study values that needs to shown in the study header region or in the data window region.
        /// </summary>
        /// <param name="dc">Graphics object</param>
        /// <param name="gr">Graph object</param>
        /// <param name="index">Index to pull the values.</param>
        /// <param name="IsATCCall">true if the ATC call.</param>
        public void DrawDataWindow(Graphics dc, GraphDesigner gr, int index, bool IsATCCall = false)
        {
            // The outer try logs a FormatException, ArgumentNullException or ArgumentException
            // raised outside the per-series loop, such as in the data conversion or the TrendingOI
            // pen call, and then ends the method. Any other exception type raised there reaches
            // the caller. Failures inside a single series are caught further in and do not stop
            // the loop.
            try
            {
                // Set to true only when the in-range branch has drawn a Phase1Signal secondary
                // value. The out-of-range Phase1Signal case reads it and draws nothing while it is
                // true.
                bool bPhase1Java = false;
                // Colour slots for the rows: slot 0 is the up pen, slot 1 the down pen and slot 2
                // the neutral pen. Some cases pick a fixed slot, others the slot at the current
                // series position. A TrendingOI study replaces the whole list with the pens
                // returned by SetParentForDataWindow.
                List<Pen> penList = new List<Pen>();
                penList.Add(ChartVolumeUp);
                penList.Add(ChartVolumeDown);
                penList.Add(ChartVolumeNeutral);
                // Zero-based position of the current series among the keys that have used a slot
                // so far. It indexes penList. It grows after every series that reaches the end of
                // the loop body, and also for TrendingOI lines that are switched off, but not for
                // keys left early by a continue elsewhere.
                int iVideoPos = 0;
                // Running vertical offset in pixels, added to the row base for every draw that
                // uses the running row. It grows by one font height per counted series. With a
                // 13-pixel font the first row sits at +0, the second at +13 and the third at +26.
                int iNoOfLabelsToDraw = 0;
                // The brush is a field created on the first call and reused on later calls. The
                // cases set its Color before drawing, so its colour from a previous call does not
                // carry into a row.
                if (tempDataWndSolidBrush == null)
                {
                    tempDataWndSolidBrush = new SolidBrush(GraphColorInitilizer.LabelForeground);
                }
                // Only a curve that implements IStudy has series data here. For any other curve
                // type the method draws nothing.
                if (gr.CurveType is IStudy)
                {
                    // The study object supplies the series data, the name checks and the Study
                    // type that selects the in-range case.
                    IStudy StudyObj = gr.CurveType as IStudy;

                    if (StudyObj == null)
                        return;

                    // Declared outside the key loop, so a value read for one series stays in _temp
                    // until a later case assigns it again.
                    ResultData _temp = new ResultData();

                    // A study without data draws nothing. The check also comes before the lock,
                    // which needs a non-null object.
                    if (StudyObj.data == null)
                        return;

                    // Maps each series key to that series' points, keyed by an integer that is
                    // compared with the bar index. Each point carries the Result that is printed,
                    // an Index used for range checks and, for Phase1Signal, a SecondaryValue.
                    Dictionary<string, Dictionary<int, ResultData>> _data;
                    // StudyObj.data is locked only while DecimalDataConvertor runs. The loop below
                    // then reads the returned dictionary without holding that lock.
                    lock (StudyObj.data)
                    {
                        _data = GraphDesigner.DecimalDataConvertor(StudyObj.data);
                    }

                    // For a TrendingOI study, the colour slots are replaced before any row is
                    // drawn. Slot numbers below then refer to the pens from
                    // SetParentForDataWindow, not to the chart volume pens.
                    if (!string.IsNullOrEmpty(StudyObj.StudyName))
                    {
                        if (StudyObj.StudyName.StartsWith(Constants.StudyName.TrendingOI))
                        {
                            var oiStudy = StudyObj as TrendingOI;
                            if (oiStudy != null)
                                penList = GraphDesigner.SetParentForDataWindow(parent, oiStudy);
                        }
                    }

                    // Each key is one series of the study. Each key runs in its own try, so a
                    // failed read or bad slot index in one series is logged and the next key is
                    // still processed.
                    foreach (string key in _data.Keys)
                    {
                        try
                        {
                            // The series' own dictionary is locked while its entries are read and
                            // drawn.
                            lock (_data[key])
                            {
                                if (!string.IsNullOrEmpty(StudyObj.StudyName))
                                {
                                    if (StudyObj.StudyName.StartsWith(Constants.StudyName.TrendingOI))
                                    {
                                        // The TrendingOI pens are fetched again for every key, so
                                        // the slots used for this key are the ones
                                        // SetParentForDataWindow returns at that moment.
                                        var oiStudy = StudyObj as TrendingOI;
                                        if (oiStudy != null)
                                            penList = GraphDesigner.SetParentForDataWindow(parent, oiStudy);
                                        // Each of the three TrendingOI index series can be
                                        // switched off. A switched-off line uses up a colour slot
                                        // but takes no row, so the next line keeps the colour of
                                        // its own position. For example, with the call line off
                                        // and the keys in index order, the put line is drawn on
                                        // the first row using slot 1.
                                        if (key == Constants.Index)
                                        {
                                            // IsFeatureEnabled decides from the line's setting
                                            // whether the total-call line is listed.
                                            if (!GraphDesigner.IsFeatureEnabled(oiStudy.TotalCallLine))
                                            {
                                                iVideoPos++;
                                                continue;
                                            }
                                        }

                                        if (key == Constants.Index1)
                                        {
                                            if (!GraphDesigner.IsFeatureEnabled(oiStudy.TotalPutLine))
                                            {
                                                iVideoPos++;
                                                continue;
                                            }
                                        }

                                        if (key == Constants.Index2)
                                        {
                                            if (!GraphDesigner.IsFeatureEnabled(oiStudy.DiffLine))
                                            {
                                                iVideoPos++;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                // A series with no dictionary is skipped without using a row or a
                                // colour slot.
                                if (_data[key] == null)
                                    continue;

                                // Empty series are skipped in the same way. This guard also keeps
                                // the First() and Last() calls below from throwing
                                // InvalidOperationException.
                                if (_data[key].Count > 0)
                                {
                                    // The PE ratio series are never listed. They are skipped
                                    // before a label, row or slot is assigned.
                                    if (key == Constants.PeRatio || key == Constants.AvgPeRatio || key == Constants.FORWARDPE || key == Constants.TRAILINGPE || key == Constants.TailingandForward)
                                        continue;

                                    // The visible span of a series comes from the Index stored in
                                    // its first and last entries, in the dictionary's enumeration
                                    // order. Several label cases below replace the end with the
                                    // entry count.
                                    int iVisibleGraphEndIndex = _data[key].Last().Value.Index;
                                    int iVisibleGraphStartIndex = _data[key].First().Value.Index;

                                    // The text printed before the separator and the value. Most
                                    // keys map to a fixed label constant; keys without a case
                                    // print the key text itself, and the PE band cases later
                                    // rewrite that text.
                                    string sDataWindowLabel = string.Empty;

                                    // Label choice only; the value and colour are chosen later by
                                    // the study type and the key.
                                    switch (key)
                                    {
                                        case Constants.OpenInterest:
                                            sDataWindowLabel = Constants.OpenInterestLabel;
                                            break;
                                        case Constants.DeliveryQuantity:
                                            // For delivery quantity, cumulative OI and the volume
                                            // series, the span end becomes the number of entries
                                            // instead of the last stored Index. For example, 250
                                            // entries starting at Index 0 give an end of 250, so
                                            // index 249 still counts as in range.
                                            iVisibleGraphEndIndex = _data[key].Count;
                                            sDataWindowLabel = Constants.DeliveryQuantityLabel;
                                            break;
                                        case Constants.TotalVolume:
                                            sDataWindowLabel = Constants.TotalVolumeLabel;
                                            break;
                                        case Constants.Turnover:
                                            sDataWindowLabel = Constants.TurnoverLabel;
                                            break;
                                        case Constants.CumulativeOI:
                                            iVisibleGraphEndIndex = _data[key].Count;
                                            sDataWindowLabel = key;
                                            break;
                                        case Constants.Volume:
                                        case Constants.BuyVolume:
                                        case Constants.SellVolume:
                                        case Constants.DeliveryVolume:
                                            iVisibleGraphEndIndex = _data[key].Count;
                                            // All four volume kinds share the plain Volume label,
                                            // so on screen they differ only by colour and row.
                                            sDataWindowLabel = Constants.Volume;
                                            break;
                                        case Constants.Close:
                                            sDataWindowLabel = Constants.CloseLabel;
                                            break;
                                        case Constants.MACD:
                                            sDataWindowLabel = Constants.MACDLabel;
                                            break;
                                        case Constants.RSI:
                                            sDataWindowLabel = Constants.RSILabel;
                                            break;
                                        case Constants.MACDSignal:
                                            sDataWindowLabel = Constants.MACDSignalLabel;
                                            break;
                                        case Constants.RSISignal:
                                            sDataWindowLabel = Constants.RSISignalLabel;
                                            break;
                                        case Constants.MACDHistogram:
                                            sDataWindowLabel = Constants.MACDHistogramLabel;
                                            break;
                                        case Constants.RSIAverage:
                                            sDataWindowLabel = Constants.RSIAverageLabel;
                                            break;
                                        case Constants.StochasticD:
                                            sDataWindowLabel = Constants.StochasticDLabel;
                                            break;
                                        case Constants.StochasticSlow:
                                            sDataWindowLabel = Constants.StochasticSlowLabel;
                                            break;
                                        // Pivot and plain resistance and support keys share the
                                        // R1, R2, S1 and S2 labels.
                                        case Constants.PivotResistance1:
                                        case Constants.Resistance1:
                                            sDataWindowLabel = Constants.R1Label;
                                            break;
                                        case Constants.PivotResistance2:
                                        case Constants.Resistance2:
                                            sDataWindowLabel = Constants.R2Label;
                                            break;
                                        case Constants.PivotSupport1:
                                        case Constants.Support1:
                                            sDataWindowLabel = Constants.S1Label;
                                            break;
                                        case Constants.PivotSupport2:
                                        case Constants.Support2:
                                            sDataWindowLabel = Constants.S2Label;
                                            break;
                                        case Constants.ChikoSpan:
                                            sDataWindowLabel = Constants.ChikoSpanLabel;
                                            break;
                                        // Every key not listed, including the Ichimoku and PE band
                                        // keys, uses its own text as the label.
                                        default:
                                            sDataWindowLabel = key;
                                            break;
                                    }

                                    // Vertical base of the row, passed as the y argument of
                                    // DrawString. When FontSize is 0 on an indicator panel
                                    // (IsIndPanel == 1), the base is two font heights; otherwise
                                    // it is FontSize. For example, FontSize 0 on a panel with a
                                    // 12-pixel font gives 24, while FontSize 10 gives 10 on any
                                    // panel.
                                    float x = 0;
                                    if (FontSize == 0)
                                    {
                                        if (IsIndPanel == 1)
                                            x = FontSize + (fontLabel.Height * 2);
                                        else
                                            x = FontSize;
                                    }
                                    else
                                        x = FontSize;

                                    // This string is passed as the numeric format for every value
                                    // below: two decimals, or four on a currency chart.
                                    string sFaceValue = "0.00";
                                    // Currency charts print four decimals and others two; for
                                    // example, 1.23456 prints as 1.2346 on a currency chart and as
                                    // 1.23 elsewhere.
                                    if (parent.iscurrency)
                                    {
                                        sFaceValue = "0.0000";
                                    }
                                    else
                                    {
                                        sFaceValue = "0.00";
                                    }

                                    // Chooses between the in-range and out-of-range branches. A
                                    // bar counts as in range when index is at or before the series
                                    // end and index + 1 is at or after its start. For example, a
                                    // series spanning Index 5 to 100 treats index 4 to 100 as in
                                    // range (4 + 1 >= 5), and index 3 or 101 as out of range.
                                    if (iVisibleGraphEndIndex >= index && index + 1 >= iVisibleGraphStartIndex)
                                    {
                                        // In range, Donchian and the listed overlay types have
                                        // their own handling. Every other study type is handled by
                                        // series key in the nested switch.
                                        switch (StudyObj.Study)
                                        {
                                            // A Donchian row takes its colour from whichever of
                                            // the upper, centre or lower line names matches the
                                            // key. A key matching none of them keeps Color.Empty,
                                            // whose alpha is 0, so its text cannot be seen
                                            // although the row is still used.
                                            case Constants.StudyType.DC:
                                            {
                                                var obj = StudyObj as DonchianChannel;
                                                Color objColor = Color.Empty;

                                                if (obj != null)
                                                {
                                                    if (key == DonchianChannel.GetName(obj))
                                                    {
                                                        objColor = obj.UpperlineProp.GetColor();
                                                    }
                                                    else if (key == DonchianChannel.GetCenterName(obj))
                                                    {
                                                        objColor = obj.CenterlineProp.GetColor();
                                                    }
                                                    else if (key == DonchianChannel.GetLowerName(obj))
                                                    {
                                                        objColor = obj.LowerlineProp.GetColor();
                                                    }
                                                }

                                                // The value is read at index + 1. When the series
                                                // ends before that position, the key is skipped with
                                                // no row. A position inside the series that has no
                                                // key makes the indexer throw KeyNotFoundException,
                                                // which the per-series catch logs.
                                                if (_data[key].Last().Key < index + 1)
                                                    continue;

                                                _temp = _data[key][index + 1];

                                                if (_temp == null)
                                                    continue;

                                                // Each draw puts the text at the right edge of the
                                                // chart: x is parent.Width - parent.GraphXOffset,
                                                // and y is the row base plus the rows already drawn
                                                // plus GetDataWindowOffset.
                                                tempDataWndSolidBrush.Color = objColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // For these overlay types the value is clamped. Once
                                            // index + 1 passes the last key, the last entry is
                                            // shown instead of skipping the series.
                                            case Constants.StudyType.LinkMA_VWAP:
                                            case Constants.StudyType.MaRibbon:
                                            case Constants.StudyType.MA:
                                            case Constants.StudyType.Envelopes:
                                            case Constants.StudyType.BollingerBands:
                                            case Constants.StudyType.Bandwidth:
                                            case Constants.StudyType.ParabolicSAR:
                                            case Constants.StudyType.FibosRetracements:
                                            case Constants.StudyType.PieLine:
                                            case Constants.StudyType.ArcLine:
                                            case Constants.StudyType.ArrowLine:
                                            case Constants.StudyType.RangedPLine:
                                            case Constants.StudyType.LinearPolynomial:
                                            case Constants.StudyType.LinearRegression:
                                            case Constants.StudyType.PriceChannel:
                                            {
                                                if (_data[key].Last().Key < index + 1)
                                                {
                                                    _temp = _data[key].Last().Value;
                                                }
                                                else
                                                {
                                                    _temp = _data[key][index + 1];
                                                }
                                                if (_temp == null)
                                                    continue;

                                                // When the study has more series than colour slots
                                                // (more than three with the chart pens), the row is
                                                // left blank. The break only leaves the switch, so
                                                // the row offset and slot position still advance.
                                                if (iVideoPos >= penList.Count)
                                                    break;

                                                tempDataWndSolidBrush.Color = penList[iVideoPos].Color;

                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // All other study types use this switch on the series
                                            // key. Most cases read at index + 1 and skip without a
                                            // row when that is past the last key. The
                                            // moving-average, volume, oscillator, pivot-level and
                                            // PE cases read at index.
                                            default:
                                                switch (key)
                                                {
                                                    // The futures, spot, premium, cost-of-carry and OI
                                                    // series read at index + 1 and skip without a row
                                                    // once that passes the stored Index of the last
                                                    // entry.
                                                    case Constants.FuturesClose:
                                                    case Constants.FuturesPremium:
                                                    case Constants.SpotClose:
                                                    case Constants.CostOfCarry:
                                                    case Constants.OpenInterest:
                                                    case Constants.ChangeInOI:
                                                    {
                                                        if (_data[key].Values.Last().Index < index + 1)
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        // _data.Count counts the series of the whole study,
                                                        // not the points of this one. A study with four such
                                                        // series (futures close, spot close, premium and
                                                        // cost of carry) draws none of them, yet each still
                                                        // takes a blank row. An ATC call also leaves the
                                                        // HistoricVolatility label blank.
                                                        if (_data.Count > 3 || _data[key].Values.Last().Index < index || sDataWindowLabel == Constants.HistoricVolatility && IsATCCall)
                                                            break;

                                                        // This is the same vertical base as x, written out
                                                        // again: two font heights when FontSize is 0 on an
                                                        // indicator panel, otherwise FontSize.
                                                        if (FontSize == 0f)
                                                        {
                                                            if (IsIndPanel == 1)
                                                            {
                                                                tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + (fontLabel.Height * 2) + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                                break;
                                                            }
                                                        }
                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The moving-average key reads at index itself, not
                                                    // index + 1. It leaves a blank row when index lies
                                                    // before the series start.
                                                    case Constants.MovingAverage:
                                                    {
                                                        if (index < iVisibleGraphStartIndex)
                                                            break;

                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Lagging spans are guarded by ContainsKey, so a gap
                                                    // in the keys skips the series without a row instead
                                                    // of throwing.
                                                    case Constants.LagSpan:
                                                    case Constants.ChikoSpan:
                                                    case Constants.LaggingLine:
                                                    {
                                                        if (!_data[key].ContainsKey(index + 1))
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        // The value is rounded to two places with Math.Round
                                                        // and printed with the default format. Neither
                                                        // sFaceValue nor the four-decimal currency rule
                                                        // applies to these rows.
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + Math.Round(_temp.Result, 2).ToString(),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Directional rows use slot 0 when the series sits
                                                    // at position 2 and slot 1 at every other position.
                                                    // With keys ordered +DI, -DI, ADX, the colours come
                                                    // out as slots 1, 1, 0.
                                                    case Constants.PlusDI:
                                                    case Constants.MinusDI:
                                                    case Constants.ADX:
                                                    {
                                                        if (_data[key].Last().Key < index + 1)
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = (iVideoPos == 2) ? penList[0].Color : penList[1].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Band rows take the slot at their own position, so
                                                    // the upper, middle and lower colours follow the
                                                    // order of the keys.
                                                    case Constants.UpperBand:
                                                    case Constants.LowerBand:
                                                    case Constants.MiddleBand:
                                                    {
                                                        if (_data[key].Last().Key < index + 1)
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Net change is coloured by sign. Formatted text
                                                    // that begins with Constants.NegativeSign selects
                                                    // slot 1, other text selects slot 0. The sign is
                                                    // read from the formatted string, so the colour
                                                    // matches what is printed.
                                                    case Constants.NetChange:
                                                    {
                                                        if (_data[key].Last().Key < index + 1)
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        // For the NetChange study itself, rows appear only
                                                        // when its IsColorCodingEnabled plotting property is
                                                        // true; when it is false the series is skipped with
                                                        // no row. The property is unboxed to bool, so a
                                                        // missing or non-bool value throws and the
                                                        // per-series catch logs it.
                                                        if (StudyObj.StudyName == Constants.StudyName.NetChange)
                                                        {
                                                            if (!(bool)StudyObj.PlottingProperties[Constants.IsColorCodingEnabled])
                                                                continue;

                                                            // The formatted value is kept so the same string is
                                                            // both tested for its sign and printed.
                                                            string sValue = _temp.Result.ToString(sFaceValue);
                                                            if (sValue.StartsWith(Constants.NegativeSign))
                                                            {
                                                                tempDataWndSolidBrush.Color = penList[1].Color;
                                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + sValue, fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                                break;
                                                            }
                                                            tempDataWndSolidBrush.Color = penList[0].Color;
                                                            dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + sValue, fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                            break;
                                                        }

                                                        // Net-change series of other studies use the same
                                                        // sign rule, without the colour-coding check.
                                                        string sChange = _temp.Result.ToString(sFaceValue);
                                                        if (sChange.StartsWith(Constants.NegativeSign))
                                                        {
                                                            tempDataWndSolidBrush.Color = penList[1].Color;
                                                            dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + sChange, fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                            break;
                                                        }
                                                        tempDataWndSolidBrush.Color = penList[0].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + sChange, fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Volume values are read at index and cast to long
                                                    // before printing, which drops any fraction: 1520.75
                                                    // prints as 1520. Their range end was set to the
                                                    // entry count by the label switch.
                                                    case Constants.Volume:
                                                    case Constants.TotalVolume:
                                                    case Constants.BuyVolume:
                                                    case Constants.SellVolume:
                                                    case Constants.DeliveryVolume:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + ((long)_temp.Result).ToString(),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Cumulative OI, delivery quantity and turnover read
                                                    // at index and print with the chart's decimal
                                                    // format.
                                                    case Constants.CumulativeOI:
                                                    case Constants.DeliveryQuantity:
                                                    case Constants.Turnover:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Stochastic rows read at index but are drawn only
                                                    // from index 4 on. For index 0 to 3 the break leaves
                                                    // a blank row. The read comes before that test, so
                                                    // an absent key still throws for early bars.
                                                    case Constants.StochasticK:
                                                    case Constants.StochasticD:
                                                    case Constants.StochasticSlow:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        if (index <= 3)
                                                            break;

                                                        // The first series position uses slot 0; every later
                                                        // stochastic line uses slot 1.
                                                        tempDataWndSolidBrush.Color = (iVideoPos == 0) ? penList[0].Color : penList[1].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The main oscillator lines always use slot 0,
                                                    // whatever their position. Their signal lines use
                                                    // slot 1, and the MACD histogram or RSI average uses
                                                    // slot 2.
                                                    case Constants.MACD:
                                                    case Constants.RSI:
                                                    case Constants.Momentum:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[0].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    case Constants.MACDSignal:
                                                    case Constants.RSISignal:
                                                    case Constants.MomentumSignal:
                                                    case Constants.Signal:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[1].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    case Constants.MACDHistogram:
                                                    case Constants.RSIAverage:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[2].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Fibonacci levels read at index + 1 and skip
                                                    // without a row past the last key.
                                                    case Constants.FibLevel1:
                                                    case Constants.FibLevel2:
                                                    case Constants.FibLevel3:
                                                    case Constants.FibLevel4:
                                                    case Constants.FibLevel5:
                                                    case Constants.FibLevel6:
                                                    case Constants.FibLevel7:
                                                    {
                                                        if (_data[key].Last().Key < index + 1)
                                                            continue;

                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        // Only the first series position uses slot 0; every
                                                        // other level uses the neutral slot 2.
                                                        tempDataWndSolidBrush.Color = (iVideoPos == 0) ? penList[0].Color : penList[2].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Resistance and support read at index + 1 with no
                                                    // check against the last key. An absent position
                                                    // throws KeyNotFoundException, which is logged. All
                                                    // four rows use slot 2.
                                                    case Constants.Resistance1:
                                                    case Constants.Resistance2:
                                                    case Constants.Support1:
                                                    case Constants.Support2:
                                                    {
                                                        _temp = _data[key][index + 1];
                                                        if (_temp == null)
                                                            continue;

                                                        tempDataWndSolidBrush.Color = penList[2].Color;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The pivot point and pivot line are never listed,
                                                    // and they take no row or slot.
                                                    case Constants.PivotPoint:
                                                    case Constants.PivotLine:
                                                        continue;
                                                    // Pivot levels read at index.
                                                    case Constants.PivotResistance1:
                                                    case Constants.PivotResistance2:
                                                    case Constants.PivotSupport1:
                                                    case Constants.PivotSupport2:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp == null)
                                                            return;

                                                        Color pivotColor;
                                                        // Colour depends on the series position: position 2
                                                        // uses slot 1, position 1 uses slot 0, and positions
                                                        // 0 and 3 or more use slot 2.
                                                        switch (iVideoPos)
                                                        {
                                                            case 2:
                                                                pivotColor = penList[1].Color;
                                                                break;
                                                            case 1:
                                                                pivotColor = penList[0].Color;
                                                                break;
                                                            default:
                                                                pivotColor = penList[2].Color;
                                                                break;
                                                        }
                                                        tempDataWndSolidBrush.Color = pivotColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Ichimoku lines are left as a blank row on
                                                    // currency-segment charts.
                                                    case Constants.TenkanSen:
                                                    case Constants.KijunSen:
                                                    case Constants.SenkouSpanA:
                                                    case Constants.SenkouSpanB:
                                                    case Constants.Chikospan:
                                                    {
                                                        if (parent.ScripInfo.Segment == Constants.CurrencySegment)
                                                            break;

                                                        // The study returned by GetCustomStudy supplies the
                                                        // line settings. If it is not an Ichimoku, no value
                                                        // is read and the colour stays Color.Empty.
                                                        Ichimoku obj = GetCustomStudy() as Ichimoku;
                                                        Color objColor = Color.Empty;
                                                        if (obj != null)
                                                        {
                                                            // The entry at index + 1 is taken only when the
                                                            // series' stored Index span starts at or before
                                                            // index and ends at or after index + 1. Otherwise
                                                            // _temp keeps the value it already held.
                                                            if (_data[key].First().Value.Index <= index)
                                                            {
                                                                if (_data[key].Last().Value.Index >= index + 1)
                                                                {
                                                                    _temp = _data[key][index + 1];
                                                                }
                                                            }

                                                            // When no value is held, Tenkan, Kijun and the
                                                            // lagging span fall back to the entry at index. The
                                                            // two Senkou spans are then skipped without a row.
                                                            if (_temp == null)
                                                            {
                                                                if (!(key == Constants.TenkanSen || key == Constants.KijunSen || key == Constants.Chikospan))
                                                                    continue;

                                                                _temp = _data[key][index];
                                                                if (_temp == null)
                                                                    continue;
                                                            }

                                                            // A line that is switched off is still drawn, in its
                                                            // own colour with alpha 0. Its text is invisible,
                                                            // but the lines below keep their rows.
                                                            if (key == Constants.TenkanSen)
                                                            {
                                                                if (GraphDesigner.IsFeatureEnabled(obj.Tenk))
                                                                {
                                                                    objColor = GraphDesigner.ToColor(obj.Tenk);
                                                                }
                                                                else
                                                                {
                                                                    // Color.FromArgb(0, c) keeps the red, green and blue
                                                                    // of c and sets alpha to 0.
                                                                    objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Tenk));
                                                                }
                                                            }
                                                            if (key == Constants.KijunSen)
                                                            {
                                                                if (GraphDesigner.IsFeatureEnabled(obj.Kijun))
                                                                {
                                                                    objColor = GraphDesigner.ToColor(obj.Kijun);
                                                                }
                                                                else
                                                                {
                                                                    objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Kijun));
                                                                }
                                                            }
                                                            if (key == Constants.SenkouSpanA)
                                                            {
                                                                if (GraphDesigner.IsFeatureEnabled(obj.SpanA))
                                                                {
                                                                    objColor = GraphDesigner.ToColor(obj.SpanA);
                                                                }
                                                                else
                                                                {
                                                                    objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.SpanA));
                                                                }
                                                            }
                                                            if (key == Constants.SenkouSpanB)
                                                            {
                                                                if (GraphDesigner.IsFeatureEnabled(obj.SpanB))
                                                                {
                                                                    objColor = GraphDesigner.ToColor(obj.SpanB);
                                                                }
                                                                else
                                                                {
                                                                    objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.SpanB));
                                                                }
                                                            }
                                                            if (key == Constants.Chikospan)
                                                            {
                                                                if (GraphDesigner.IsFeatureEnabled(obj.Chiko))
                                                                {
                                                                    objColor = GraphDesigner.ToColor(obj.Chiko);
                                                                }
                                                                else
                                                                {
                                                                    objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Chiko));
                                                                }
                                                            }
                                                        }
                                                        tempDataWndSolidBrush.Color = objColor;

                                                        // Without a value nothing is drawn, but the row and
                                                        // slot are still used.
                                                        if (_temp == null)
                                                            break;

                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // PE band rows appear only on intraday charts from
                                                    // NSE or BSE. Because && binds tighter than ||, the
                                                    // test breaks when the data is not intraday, or when
                                                    // the exchange is neither NSE nor BSE. Intraday BSE
                                                    // data passes, while daily NSE data leaves a blank
                                                    // row.
                                                    case Constants.AvgPE:
                                                    {
                                                        if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                            break;

                                                        // The PE band study supplies the line settings and
                                                        // colours; any other study leaves a blank row.
                                                        PEBand peBand = GetCustomStudy() as PEBand;
                                                        if (peBand == null)
                                                            break;

                                                        if (!GraphDesigner.IsFeatureEnabled(peBand.AvgPELine))
                                                            _temp = _data[key][_data[key].Count - 1];

                                                        // When index equals the series end, the entry keyed
                                                        // Count - 1 is shown; otherwise the entry at index
                                                        // is read. For example, 60 entries ending at Index
                                                        // 59 show key 59 at index 59.
                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index];

                                                        if (_temp == null)
                                                            continue;

                                                        // The key text becomes the shown label: the PE key
                                                        // prefix is swapped for the label prefix, and the
                                                        // key's minus marker for Constants.NegativeSign.
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        // The row colour is the AvgPE line's colour, and the
                                                        // PE suffix is added to the label after the
                                                        // replacements.
                                                        Color lineColor = GraphDesigner.ToColor(peBand.AvgPELine);
                                                        sDataWindowLabel = sDataWindowLabel + Constants.PELabelSuffix;
                                                        tempDataWndSolidBrush.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The +1 SD row has its own try. A failure here is
                                                    // logged with a tag for this line, and the break
                                                    // still lets the row and slot advance.
                                                    case Constants.SDPlusOne:
                                                    {
                                                        try
                                                        {
                                                            // Same intraday and exchange test as for AvgPE.
                                                            if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                                break;

                                                            PEBand peBand = GetCustomStudy() as PEBand;
                                                            if (peBand != null)
                                                            {
                                                                if (!GraphDesigner.IsFeatureEnabled(peBand.SDPlusOne))
                                                                    _temp = _data[key][_data[key].Count - 1];

                                                                if (index >= iVisibleGraphEndIndex)
                                                                    _temp = _data[key][_data[key].Count - 1];
                                                                else
                                                                    _temp = _data[key][index];

                                                                if (_temp == null)
                                                                    continue;

                                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                                Color lineColor = GraphDesigner.ToColor(peBand.SDPlusOne);
                                                                // This row is painted with sbDataWndBackColor, whose
                                                                // colour is set here, instead of the data-window
                                                                // brush. The label gets no PE suffix.
                                                                sbDataWndBackColor.Color = lineColor;
                                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                                    fontLabel, sbDataWndBackColor, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                            }
                                                            break;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // The log entry names the study display name and key
                                                            // along with the exception message and stack trace.
                                                            Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow->SD(+1)->" + StudyObj.DisplayName + "--" + key + "--" + ex.Message + "--" + ex.StackTrace);
                                                            break;
                                                        }
                                                    }
                                                    // The -1 SD row repeats the AvgPE steps with its own
                                                    // line colour and no PE suffix.
                                                    case Constants.SDMinusOne:
                                                    {
                                                        if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                            break;

                                                        PEBand peBand = GetCustomStudy() as PEBand;
                                                        if (peBand == null)
                                                            break;

                                                        if (!GraphDesigner.IsFeatureEnabled(peBand.SDMinusOne))
                                                            _temp = _data[key][_data[key].Count - 1];

                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index];

                                                        if (_temp == null)
                                                            continue;

                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        Color lineColor = GraphDesigner.ToColor(peBand.SDMinusOne);
                                                        tempDataWndSolidBrush.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The -2 SD row follows the same steps, coloured by
                                                    // its own line.
                                                    case Constants.SDMinusTwo:
                                                    {
                                                        if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                            break;

                                                        PEBand peBand = GetCustomStudy() as PEBand;
                                                        if (peBand == null)
                                                            break;

                                                        if (!GraphDesigner.IsFeatureEnabled(peBand.SDMinusTwo))
                                                            _temp = _data[key][_data[key].Count - 1];

                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index];

                                                        if (_temp == null)
                                                            continue;

                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        Color lineColor = GraphDesigner.ToColor(peBand.SDMinusTwo);
                                                        tempDataWndSolidBrush.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The +2 SD row follows the same steps, coloured by
                                                    // its own line.
                                                    case Constants.SDPlusTwo:
                                                    {
                                                        if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                            break;

                                                        PEBand peBand = GetCustomStudy() as PEBand;
                                                        if (peBand == null)
                                                            break;

                                                        if (!GraphDesigner.IsFeatureEnabled(peBand.SDPlusTwo))
                                                            _temp = _data[key][_data[key].Count - 1];

                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index];

                                                        if (_temp == null)
                                                            continue;

                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        Color lineColor = GraphDesigner.ToColor(peBand.SDPlusTwo);
                                                        tempDataWndSolidBrush.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // The forward PE row has no switched-off check. It
                                                    // reads at index + 1 inside the span, or the entry
                                                    // keyed Count - 1 when index equals the series end.
                                                    // It takes the FWPE line colour and the PE suffix.
                                                    case Constants.FWPEBand:
                                                    {
                                                        if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                            break;

                                                        PEBand peBand = GetCustomStudy() as PEBand;
                                                        if (peBand == null)
                                                            break;

                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index + 1];

                                                        if (_temp == null)
                                                            continue;

                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        sDataWindowLabel = sDataWindowLabel + Constants.PELabelSuffix;
                                                        Color lineColor = GraphDesigner.ToColor(peBand.FWPELine);
                                                        tempDataWndSolidBrush.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Phase1Signal prints SecondaryValue, not Result,
                                                    // and only when that value is non-zero; a zero
                                                    // leaves a blank row.
                                                    case Constants.Phase1Signal:
                                                    {
                                                        _temp = _data[key][index];
                                                        if (_temp.SecondaryValue == 0f)
                                                            break;

                                                        // Records that a Phase1 value was drawn in this
                                                        // call, which the out-of-range Phase1Signal case
                                                        // checks.
                                                        bPhase1Java = true;
                                                        string sText = sDataWindowLabel + Constants.DataWindowSeparator + _temp.SecondaryValue.ToString(sFaceValue);
                                                        // The height is measured with DataWindowFont while
                                                        // the text is drawn with fontLabel. The row sits at
                                                        // FontSize plus two of those heights plus the
                                                        // offset, not at the running row offset.
                                                        SizeF textSize = dc.MeasureString(sText, DataWindowFont);
                                                        // This draw uses a new brush in dataWindowPen's
                                                        // colour instead of the shared data-window brush.
                                                        dc.DrawString(sText, fontLabel, new SolidBrush(dataWindowPen.Color), parent.Width - parent.GraphXOffset, FontSize + textSize.Height * 2f + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                    // Keys without a case read at index + 1 and are
                                                    // skipped without a row when that lies past the last
                                                    // key.
                                                    default:
                                                    {
                                                        // Cleared first so that a value read for an earlier
                                                        // series is not printed for this one.
                                                        _temp = null;
                                                        if (_data[key].Last().Key >= index + 1)
                                                        {
                                                            _temp = _data[key][index + 1];
                                                        }
                                                        if (_temp == null)
                                                            continue;

                                                        // Studies with at most three series draw each such
                                                        // row here.
                                                        if (_data.Count <= 3)
                                                        {
                                                            if (_data[key].Last().Key >= index)
                                                            {
                                                                // On an ATC call, the HistoricVolatility row is left
                                                                // blank.
                                                                if (sDataWindowLabel == Constants.HistoricVolatility)
                                                                {
                                                                    if (IsATCCall)
                                                                        break;
                                                                }
                                                                // SpotPrice uses slot 1 and Basis slot 2; any other
                                                                // label uses the slot at its position.
                                                                if (sDataWindowLabel == Constants.SpotPrice)
                                                                {
                                                                    tempDataWndSolidBrush.Color = penList[1].Color;
                                                                }
                                                                else if (sDataWindowLabel == Constants.Basis)
                                                                {
                                                                    tempDataWndSolidBrush.Color = penList[2].Color;
                                                                }
                                                                else
                                                                {
                                                                    tempDataWndSolidBrush.Color = penList[iVideoPos].Color;
                                                                }
                                                                // Same vertical base as x: two font heights when
                                                                // FontSize is 0 on an indicator panel, otherwise
                                                                // FontSize.
                                                                if (FontSize == 0f)
                                                                {
                                                                    if (IsIndPanel == 1)
                                                                    {
                                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + (fontLabel.Height * 2) + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                                        break;
                                                                    }
                                                                }
                                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                                break;
                                                            }
                                                        }

                                                        // With more than three series, only studies whose
                                                        // display name starts with the Comparison study name
                                                        // go on. Other studies leave a blank row.
                                                        if (!StudyObj.DisplayName.StartsWith(Constants.StudyName.Comparison))
                                                            break;

                                                        if (_data[key].Last().Key < index)
                                                            break;

                                                        // This recolours the Pen object held in slot 1
                                                        // itself. Pen is a reference type, so every
                                                        // reference to that object sees the new colour.
                                                        penList[1].Color = GraphHelperTools.ResetNoColor();

                                                        // ATC calls stop here and leave a blank row.
                                                        if (IsATCCall)
                                                            break;

                                                        // Comparison rows also need the custom study's
                                                        // IsColorPlottingEnabled property to be true.
                                                        bool isColorPlottingEnabled = Utility.ToBool(((IStudy)GetCustomStudy()).PlottingProperties[Constants.IsColorPlottingEnabled]);

                                                        // The single & evaluates both sides. A position with
                                                        // no colour slot, or colour plotting switched off,
                                                        // leaves a blank row.
                                                        if (!(iVideoPos < penList.Count & isColorPlottingEnabled))
                                                            break;

                                                        tempDataWndSolidBrush.Color = penList[iVideoPos].Color;

                                                        // The PE label row takes its colour from
                                                        // CGraphParams.paintcolor() instead of a slot.
                                                        if (sDataWindowLabel == Constants.PELabel)
                                                        {
                                                            tempDataWndSolidBrush.Color = CGraphParams.paintcolor();
                                                        }

                                                        if (FontSize == 0f)
                                                        {
                                                            if (IsIndPanel == 1)
                                                            {
                                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + (fontLabel.Height * 2) + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                                break;
                                                            }
                                                        }

                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue), fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, FontSize + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                        break;
                                                    }
                                                }
                                                // Leaves the study-type switch after the key switch,
                                                // so the row offset and slot position advance.
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Out of range, only the Tenkan, Kijun and lagging span
                                        // rows, the PE band rows and Phase1Signal can draw. Every
                                        // other key falls through the switch and still uses a row
                                        // and a colour slot.
                                        if (!_data.ContainsKey(key))
                                            continue;

                                        switch (key)
                                        {
                                            case Constants.TenkanSen:
                                            case Constants.KijunSen:
                                            case Constants.Chikospan:
                                            {
                                                // Same currency-segment rule as in range: a blank
                                                // row.
                                                if (parent.ScripInfo.Segment == Constants.CurrencySegment)
                                                    break;

                                                Ichimoku obj = GetCustomStudy() as Ichimoku;
                                                Color objColor = Color.Empty;
                                                // A study that is not an Ichimoku leaves a blank row
                                                // before any value is read.
                                                if (obj == null)
                                                    break;

                                                // At or beyond the series end, the entry keyed Count
                                                // - 1 is shown. For example, 121 entries and index
                                                // 130 show key 120. Before the start, index + 1 is
                                                // read only if it lies within the stored Index span;
                                                // otherwise _temp keeps its earlier value.
                                                if (index >= iVisibleGraphEndIndex)
                                                {
                                                    _temp = _data[key][_data[key].Count - 1];
                                                }
                                                else
                                                {
                                                    if (_data[key].First().Value.Index <= index)
                                                    {
                                                        if (_data[key].Last().Value.Index >= index + 1)
                                                        {
                                                            _temp = _data[key][index + 1];
                                                        }
                                                    }
                                                }

                                                // With no value, the key takes no row and no slot.
                                                if (_temp == null)
                                                    continue;

                                                // The same colour rule as in range: a switched-off
                                                // line is drawn with alpha 0 so the rows keep their
                                                // places.
                                                if (key == Constants.TenkanSen)
                                                {
                                                    if (GraphDesigner.IsFeatureEnabled(obj.Tenk))
                                                    {
                                                        objColor = GraphDesigner.ToColor(obj.Tenk);
                                                    }
                                                    else
                                                    {
                                                        objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Tenk));
                                                    }
                                                }
                                                if (key == Constants.KijunSen)
                                                {
                                                    if (GraphDesigner.IsFeatureEnabled(obj.Kijun))
                                                    {
                                                        objColor = GraphDesigner.ToColor(obj.Kijun);
                                                    }
                                                    else
                                                    {
                                                        objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Kijun));
                                                    }
                                                }
                                                if (key == Constants.Chikospan)
                                                {
                                                    if (GraphDesigner.IsFeatureEnabled(obj.Chiko))
                                                    {
                                                        objColor = GraphDesigner.ToColor(obj.Chiko);
                                                    }
                                                    else
                                                    {
                                                        objColor = Color.FromArgb(0, GraphDesigner.ToColor(obj.Chiko));
                                                    }
                                                }
                                                // The Senkou spans are not among these cases, so out
                                                // of range they fall to the end of the switch and
                                                // take a blank row.
                                                tempDataWndSolidBrush.Color = objColor;

                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // PE band rows out of range use the same intraday NSE
                                            // or BSE test as in range.
                                            case Constants.AvgPE:
                                            {
                                                if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                    break;

                                                PEBand peBand = GetCustomStudy() as PEBand;
                                                if (peBand == null)
                                                    break;

                                                // Unlike the in-range branch, a switched-off AvgPE
                                                // line is skipped here with no row and no slot.
                                                if (!GraphDesigner.IsFeatureEnabled(peBand.AvgPELine))
                                                    continue;

                                                // Past the series end the entry keyed Count - 1 is
                                                // shown. Before the start, the entry at index is
                                                // read, and an absent key throws
                                                // KeyNotFoundException, which the per-series catch
                                                // logs.
                                                if (index >= iVisibleGraphEndIndex)
                                                    _temp = _data[key][_data[key].Count - 1];
                                                else
                                                    _temp = _data[key][index];

                                                if (_temp == null)
                                                    continue;

                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                Color lineColor = GraphDesigner.ToColor(peBand.AvgPELine);
                                                tempDataWndSolidBrush.Color = lineColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // The out-of-range +1 SD row also has its own try,
                                            // with a log tag that marks it as outside the range.
                                            case Constants.SDPlusOne:
                                            {
                                                try
                                                {
                                                    if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                        break;

                                                    PEBand peBand = GetCustomStudy() as PEBand;
                                                    if (peBand != null)
                                                    {
                                                        // A switched-off +1 SD line is skipped with no row
                                                        // or slot.
                                                        if (!GraphDesigner.IsFeatureEnabled(peBand.SDPlusOne))
                                                            continue;

                                                        if (index >= iVisibleGraphEndIndex)
                                                            _temp = _data[key][_data[key].Count - 1];
                                                        else
                                                            _temp = _data[key][index];

                                                        if (_temp == null)
                                                            continue;

                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                        sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                        Color lineColor = GraphDesigner.ToColor(peBand.SDPlusOne);
                                                        // This row is also painted with sbDataWndBackColor,
                                                        // recoloured to the +1 SD line.
                                                        sbDataWndBackColor.Color = lineColor;
                                                        dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                            fontLabel, sbDataWndBackColor, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow->SD(+1) outside range->" + StudyObj.DisplayName + "--" + key + "--" + ex.Message + "--" + ex.StackTrace);
                                                    break;
                                                }
                                            }
                                            // The -1 SD row follows the out-of-range AvgPE steps
                                            // with its own feature flag and colour.
                                            case Constants.SDMinusOne:
                                            {
                                                if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                    break;

                                                PEBand peBand = GetCustomStudy() as PEBand;
                                                if (peBand == null)
                                                    break;

                                                if (!GraphDesigner.IsFeatureEnabled(peBand.SDMinusOne))
                                                    continue;

                                                if (index >= iVisibleGraphEndIndex)
                                                    _temp = _data[key][_data[key].Count - 1];
                                                else
                                                    _temp = _data[key][index];

                                                if (_temp == null)
                                                    continue;

                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                Color lineColor = GraphDesigner.ToColor(peBand.SDMinusOne);
                                                tempDataWndSolidBrush.Color = lineColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // The -2 SD row follows the same steps with its own
                                            // feature flag and colour.
                                            case Constants.SDMinusTwo:
                                            {
                                                if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                    break;

                                                PEBand peBand = GetCustomStudy() as PEBand;
                                                if (peBand == null)
                                                    break;

                                                if (!GraphDesigner.IsFeatureEnabled(peBand.SDMinusTwo))
                                                    continue;

                                                if (index >= iVisibleGraphEndIndex)
                                                    _temp = _data[key][_data[key].Count - 1];
                                                else
                                                    _temp = _data[key][index];

                                                if (_temp == null)
                                                    continue;

                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                Color lineColor = GraphDesigner.ToColor(peBand.SDMinusTwo);
                                                tempDataWndSolidBrush.Color = lineColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // The +2 SD row follows the same steps with its own
                                            // feature flag and colour.
                                            case Constants.SDPlusTwo:
                                            {
                                                if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                    break;

                                                PEBand peBand = GetCustomStudy() as PEBand;
                                                if (peBand == null)
                                                    break;

                                                if (!GraphDesigner.IsFeatureEnabled(peBand.SDPlusTwo))
                                                    continue;

                                                if (index >= iVisibleGraphEndIndex)
                                                    _temp = _data[key][_data[key].Count - 1];
                                                else
                                                    _temp = _data[key][index];

                                                if (_temp == null)
                                                    continue;

                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                Color lineColor = GraphDesigner.ToColor(peBand.SDPlusTwo);
                                                tempDataWndSolidBrush.Color = lineColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            // The forward PE row checks ContainsKey before each
                                            // read, so an absent key leaves _temp as it was
                                            // instead of throwing.
                                            case Constants.FWPEBand:
                                            {
                                                if (parent.ScripInfo.DataType != Constants.GraphDataType.Intraday || parent.ScripInfo.Exchange != Constants.ExchangeNSE && parent.ScripInfo.Exchange != Constants.ExchangeBSE)
                                                    break;

                                                PEBand peBand = GetCustomStudy() as PEBand;
                                                if (peBand == null)
                                                    break;

                                                // Past the series end it uses the entry keyed Count
                                                // - 1, if that key exists; otherwise it uses the
                                                // entry at index, if present.
                                                if (index >= iVisibleGraphEndIndex && _data[key].ContainsKey(_data[key].Count - 1))
                                                {
                                                    _temp = _data[key][_data[key].Count - 1];
                                                }
                                                else if (_data[key].ContainsKey(index))
                                                {
                                                    _temp = _data[key][index];
                                                }

                                                if (_temp == null)
                                                    continue;

                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyPrefix, Constants.PELabelPrefix);
                                                sDataWindowLabel = sDataWindowLabel.Replace(Constants.PEKeyMinus, Constants.NegativeSign);
                                                Color lineColor = GraphDesigner.ToColor(peBand.FWPELine);
                                                tempDataWndSolidBrush.Color = lineColor;
                                                dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.Result.ToString(sFaceValue),
                                                    fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                break;
                                            }
                                            case Constants.Phase1Signal:
                                            {
                                                // The secondary value is drawn only when the
                                                // in-range branch has not drawn one during this
                                                // call. Unlike in range, it sits at the running row
                                                // and uses whatever colour the shared brush was last
                                                // given.
                                                if (!bPhase1Java)
                                                {
                                                    if (_data[key].ContainsKey(index))
                                                    {
                                                        _temp = _data[key][index];
                                                    }
                                                    if (_temp == null)
                                                        continue;

                                                    dc.DrawString(sDataWindowLabel + Constants.DataWindowSeparator + _temp.SecondaryValue.ToString(sFaceValue),
                                                        fontLabel, tempDataWndSolidBrush, parent.Width - parent.GraphXOffset, x + iNoOfLabelsToDraw + GetDataWindowOffset(this));
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    // Reached after every case that ends in break, whether or not
                                    // text was drawn. Keys left by continue skip it, so they take
                                    // neither a row nor a colour slot.
                                    iVideoPos++;
                                    // The next counted series is placed one font height lower.
                                    iNoOfLabelsToDraw += fontLabel.Height;
                                }
                            }
                        }
                        catch (InvalidOperationException ex)
                        {
                            // Both catches log the study display name, the key, the message and
                            // the stack trace, then move to the next key. The failed key does not
                            // advance the row or the slot.
                            Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow->for loop->" + StudyObj.DisplayName + "--" + key + "--" + ex.Message + "--" + ex.StackTrace);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow->for loop->" + StudyObj.DisplayName + "--" + key + "--" + ex.Message + "--" + ex.StackTrace);
                        }
                    }
                }
            }
            catch (FormatException e)
            {
                // Logged with the message and stack trace; nothing more is drawn in this call.
                Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow--" + "Description:" + e.Message + "--" + e.StackTrace);
            }
            catch (ArgumentNullException e)
            {
                // ArgumentNullException derives from ArgumentException, so it must be caught
                // first; C# rejects a catch for a derived type placed after its base.
                Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow--" + "Description:" + e.Message + "--" + e.StackTrace);
            }
            catch (ArgumentException e)
            {
                // Any other ArgumentException raised outside the per-series loop is logged the
                // same way.
                Log.WriteError(GeneralEvents.Reference, this, "Exception in DrawDataWindow--" + "Description:" + e.Message + "--" + e.StackTrace);
            }
        }

        #endregion
    }
}
