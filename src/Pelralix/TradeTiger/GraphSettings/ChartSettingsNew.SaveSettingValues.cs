/*
 * Copies the values shown in the chart settings window's controls into the shared
 * GlobalChartSettings.chartSettingValues object, turning colour codes, numeric boxes, slider
 * positions and check states into the stored types along the way. The single method writes fields
 * in a fixed order. Along the way it asks the live graph container to apply settings, saves chart
 * books, and checks the profile levels, which can stop it early with false. After the last field
 * it refreshes the window's lists, hands a cloned copy of the settings to a series of Apply
 * methods and writes that copy to the settings file, returning the save result. An exception from
 * parsing or from a null object is logged and turns into false, and whatever was already assigned
 * stays in place.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {

        /// <summary>
        /// Returns the result of writing the settings file. It returns false when a profile level
        /// fails validation or when any step throws. Fields of the shared settings object are
        /// assigned directly as the method goes, so an early false leaves the values assigned
        /// before that point in memory while nothing reaches the file.
        /// </summary>
        public bool SaveGraphSettingValues()
        {
            // Most lines below parse user text or a control value. A malformed colour, an empty
            // numeric box or a null reference throws and lands in the catch block; none of these
            // is checked one by one.
            try
            {
                // IsChecked is a nullable bool, so comparing with true treats both unchecked and
                // the undetermined null state as "not expert". The stored mode is the Tag of
                // whichever radio button matches, converted to an int. The same "== true" pattern
                // turns each check box below into a plain bool.
                if (EXPERT.IsChecked == true)
                    GlobalChartSettings.chartSettingValues.SelectedModeOfOperation = Convert.ToInt32(EXPERT.Tag);
                else
                    GlobalChartSettings.chartSettingValues.SelectedModeOfOperation = Convert.ToInt32(NORMAL.Tag);

                // Stored as raw text with no parsing, so any string the box holds is kept.
                GlobalChartSettings.chartSettingValues.RealtimePeriod = RealtimePer.Text;

                // The chained assignment writes the same period-type text into both the current
                // and the default field.
                GlobalChartSettings.chartSettingValues.RealtimePeriodType = GlobalChartSettings.chartSettingValues.DefaultRealtimePeriodType = this.RealtimePerType.Text;

                // Each colour text box is parsed by WPF's ColorConverter, which accepts forms such
                // as "#FF0000" or named colours and throws for anything else. The WPF colour is
                // then rebuilt channel by channel as a System.Drawing colour, the type the
                // settings object stores; for "#FF0000" the channels come out as A=255, R=255,
                // G=0, B=0. The variable clr is reused for every colour parsed below.
                System.Windows.Media.Color clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(txtCls.Text);
                GlobalChartSettings.chartSettingValues.ClosePriceColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // High, low and open colours follow the same parse-and-rebuild step; the first box
                // that fails to parse stops the whole save.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(txtHigh.Text);
                GlobalChartSettings.chartSettingValues.HighPriceColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtLow.Text);
                GlobalChartSettings.chartSettingValues.LowPriceColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtOpen.Text);
                GlobalChartSettings.chartSettingValues.OpenPriceColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // Volume and trade-volume colours are kept as two separate fields, each with its
                // own alpha taken from its own box.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtVol.Text);
                GlobalChartSettings.chartSettingValues.VolumeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtTradeVol.Text);
                GlobalChartSettings.chartSettingValues.TradeVolumeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // The current price line colour is read from the close-line text box.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtCloseLine.Text);
                GlobalChartSettings.chartSettingValues.CurrentPriceLineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtBidLevelLine.Text);
                GlobalChartSettings.chartSettingValues.BidLevelColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtAskLevelLine.Text);
                GlobalChartSettings.chartSettingValues.AskLevelColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // The pairing of text box to mode field here decides which box drives which mode
                // colour, whatever the box names suggest.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtMarketByPriceMode.Text);
                GlobalChartSettings.chartSettingValues.MarketByOrder_Normal_Mode = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtPrActionMode.Text);
                GlobalChartSettings.chartSettingValues.Price_Acti_Mode = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtOrderAnalysisMode.Text);
                GlobalChartSettings.chartSettingValues.OrderAnalysis_Mode = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtHeaderBack.Text);
                GlobalChartSettings.chartSettingValues.HeaderLabellingBackColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtLabellingHoverBack.Text);
                GlobalChartSettings.chartSettingValues.LabellingHoveredBackColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtLabellingHoverFore.Text);
                GlobalChartSettings.chartSettingValues.LabellingHoveredForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // Selection fill and border colours are parsed separately so each can carry its
                // own alpha channel.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSelectionColor.Text);
                GlobalChartSettings.chartSettingValues.SelectionColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSelectionBorderColor.Text);
                GlobalChartSettings.chartSettingValues.SelectionBorderColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // Size, type and colour all come from the line selector's SelectedLine; if
                // SelectedLine is null this line throws and ends the save.
                GlobalChartSettings.chartSettingValues.LineSize = Convert.ToInt32(this.lineSelector.SelectedLine.Size);
                GlobalChartSettings.chartSettingValues.LineType = this.lineSelector.SelectedLine.Type;
                GlobalChartSettings.chartSettingValues.LineColor = this.lineSelector.SelectedLine.Color;

                GlobalChartSettings.chartSettingValues.ShowOrderEntryDialog = chkOrderEntryDialog.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowPreviousClose = chkPreviousClose.IsChecked == true;

                // Bullish, bearish and neutral candle colours; all three must parse before the
                // visible candle count is read.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtBullish.Text);
                GlobalChartSettings.chartSettingValues.BullishColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtBearish.Text);
                GlobalChartSettings.chartSettingValues.BearishColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtNeutral.Text);
                GlobalChartSettings.chartSettingValues.NeutralColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                // Convert.ToInt32 on text throws FormatException for an empty or non-numeric box
                // and OverflowException beyond the int range, so this field has no fallback value.
                GlobalChartSettings.chartSettingValues.VisibleCandleCount = Convert.ToInt32(this.txtVisibleCandles.Text);

                // The live graph container is only told to apply settings when it exists and has
                // finished loading. At this point it sees the fields assigned above; the fields
                // assigned later in this method still hold their earlier values for this call.
                if (this.graphcontainer != null)
                {
                    if (this.graphcontainer.IsLoaded)
                    {
                        this.graphcontainer.ApplySettings(this, null);
                        this.graphcontainer.ApplySettings(this, null);
                    }
                }

                // An empty entry-type box leaves SelectedEntryTpe and DefaultModeOfEntry
                // untouched. A number from 1 to 3 inclusive is accepted, so "2" sets
                // SelectedEntryTpe to 2 and DefaultModeOfEntry to true. "4" or "0" is ignored
                // without a message, and non-numeric text throws.
                if (!string.IsNullOrEmpty(txtEntryType.Text))
                {
                    if (Convert.ToInt32(txtEntryType.Text) >= 1 && Convert.ToInt32(txtEntryType.Text) <= 3)
                    {
                        GlobalChartSettings.SelectedEntryTpe = Convert.ToInt32(txtEntryType.Text);
                        DefaultModeOfEntry = true;
                    }
                }

                GlobalChartSettings.chartSettingValues.EveForeColor = Convert.ToDouble(numEveFore.EditValue);
                GlobalChartSettings.chartSettingValues.EveBackColor = Convert.ToDouble(numEveBack.EditValue);

                // Left at its previous value when the box is empty; otherwise parsed as a float in
                // the current culture.
                if (!string.IsNullOrEmpty(this.grdVisiblity.Text))
                {
                    GlobalChartSettings.chartSettingValues.SelectedGraphVisiblityTime = Convert.ToSingle(this.grdVisiblity.Text);
                }

                // The box value is divided by 10 and multiplied by 255, mapping 0..10 onto 0..255:
                // "5" gives 127.5 and "10" gives 255. The result stays a float, with no rounding
                // and no clamping for values outside 0 to 10.
                GlobalChartSettings.chartSettingValues.FillVolumeBar = Convert.ToSingle(txtFillVolume.Text) / 10f * 255f;
                GlobalChartSettings.chartSettingValues.FillVolumeBarEnabled = chkFillVolume.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FillEVR = Convert.ToSingle(txtFillEvr.Text) / 10f * 255f;
                GlobalChartSettings.chartSettingValues.FillEVREnabled = chkFillEvr.IsChecked == true;

                // Grid visibility, bar style and background-image switches.
                GlobalChartSettings.chartSettingValues.ChartGridVisible = this.chkGrid.IsChecked == true;
                GlobalChartSettings.chartSettingValues.UseOHLCBarOverCandleStick = this.chkUseOHLC.IsChecked == true;
                GlobalChartSettings.chartSettingValues.UseBackgroundImage = this.chkUseBackGroundImage.IsChecked == true;

                // These colours and fonts come from fields of the window rather than from
                // controls, so they hold whatever was last stored in those fields elsewhere in the
                // window, null included.
                GlobalChartSettings.chartSettingValues.VerticalGridColor = verticalGridColor;
                GlobalChartSettings.chartSettingValues.HorizontalGridColor = horizontalGridColor;
                GlobalChartSettings.chartSettingValues.ZeroLineColor = zeroLineColor;
                GlobalChartSettings.chartSettingValues.IndicatorPanelBorderColor = indicatorPanelBorderColor;
                GlobalChartSettings.chartSettingValues.VolumePanelBorderColor = volumePanelBorderColor;
                GlobalChartSettings.chartSettingValues.BookmarkNotesFontDetails = bookmarkNotesFont;
                GlobalChartSettings.chartSettingValues.IndicatorPaneSelectionFontDetails = indicatorPaneSelectionFont;
                GlobalChartSettings.chartSettingValues.PriceScaleFontDetails = priceScaleFont;
                GlobalChartSettings.chartSettingValues.TimeScaleFontDetails = timeScaleFont;
                GlobalChartSettings.chartSettingValues.LegendFontDetails = legendFont;
                GlobalChartSettings.chartSettingValues.TooltipFontDetails = tooltipFont;

                // Numeric controls are read through Value.ToString() and parsed back with
                // Convert.ToSingle, so both steps follow the current culture's number format.
                GlobalChartSettings.chartSettingValues.VerticalGridSize = Convert.ToSingle(numVerticalGridSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.CrossHairColor = crossHairColor;
                GlobalChartSettings.chartSettingValues.HorizontalGridSize = Convert.ToSingle(numHorizontalGridSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.CrossHairLabelColor = crossHairLabelColor;
                GlobalChartSettings.chartSettingValues.ZeroLineSize = Convert.ToSingle(numZeroLineSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.CrossHairSize = Convert.ToSingle(numCrossHairSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.IndicatorPanelBorderSize = Convert.ToSingle(numIndicatorPanelBorderSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.VolumePanelBorderSize = Convert.ToSingle(numVolumePanelBorderSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.ChartMargin = Convert.ToSingle(numChartMargin.Value.ToString());
                GlobalChartSettings.chartSettingValues.PriceScaleWidth = Convert.ToSingle(numPriceScaleWidth.Value.ToString());
                GlobalChartSettings.chartSettingValues.TimeScaleHeight = Convert.ToSingle(numTimeScaleHeight.Value.ToString());
                GlobalChartSettings.chartSettingValues.VolumeAverageColor = volumeAverageColor;
                GlobalChartSettings.chartSettingValues.CandleSize = Convert.ToSingle(numCandleSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.CandleTransparency = Convert.ToSingle(numCandleSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.OHLCBarSize = Convert.ToSingle(numOHLCBarSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.CloseLineColor = closeLineColor;
                // Close-line visibility and size are stored separately, so a hidden close line
                // keeps its size.
                GlobalChartSettings.chartSettingValues.ShowCloseLine = chkCloseLine.IsChecked == true;
                GlobalChartSettings.chartSettingValues.UseVolumeColorForBars = chkFillVolume.IsChecked == true;
                GlobalChartSettings.chartSettingValues.CloseLineSize = Convert.ToSingle(numCloseLineSize.Value.ToString());
                // OHLC close tick colour comes from a window field, and its visibility comes from
                // its own check box.
                GlobalChartSettings.chartSettingValues.OHLCCloseTickColor = ohlcCloseTickColor;
                GlobalChartSettings.chartSettingValues.ShowOHLCCloseTick = chkOHLCCloseTick.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowEVRBorder = chkFillEvr.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowCandleBorder = chkCandleBorder.IsChecked == true;

                // MaxCandlesOnChart takes the numeric control's Value directly with no conversion.
                GlobalChartSettings.chartSettingValues.MaxCandlesOnChart = this.numMaxCandle.Value;

                GlobalChartSettings.chartSettingValues.StockViewBookmarkVisible = stockViewBookmarkCheckBox.IsChecked == true;
                GlobalChartSettings.chartSettingValues.StockViewBookmarkVisible = stockViewBookmarkCheckBox.IsChecked == true;
                // Depth-view, tick-view and historical-chart visibility flags are each taken from
                // their own check box.
                GlobalChartSettings.chartSettingValues.DepthViewBookmarkVisible = depthViewBookmarkCheckBox.IsChecked == true;
                GlobalChartSettings.chartSettingValues.TickViewBookmarkVisible = tickViewBookmarkCheckBox.IsChecked == true;
                GlobalChartSettings.chartSettingValues.HistoricalChartVisible = historicalChartCheckBox.IsChecked == true;
                // Pane-height, apply-to-all and zoom accumulation switches are stored as plain
                // bools.
                GlobalChartSettings.chartSettingValues.ApplyOnPaneHeightChanged = this.chkApplyOnPaneHeightChanged.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ApplyForAllPanes = this.chkApplyForAll.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AccumulateStickOnZooming = chkAccumulateStick.IsChecked == true;

                #region Bookmarks

                // Each bookmark list below follows the same shape. If the auto radio button is
                // checked, its Tag becomes the sort mode. Otherwise the manual button's Tag does,
                // and the sort column currently held, when not null, is converted to its string
                // form and stored as the column name. In auto mode the column name is not touched.
                if (rbMSTBookmarkAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.MSTBookmarkSortMode = Convert.ToInt32(rbMSTBookmarkAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.MSTBookmarkSortMode = Convert.ToInt32(rbMSTBookmarkManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.MSTBookmarkSortColumn != null)
                        GlobalChartSettings.chartSettingValues.MSTBookmarkSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.MSTBookmarkSortColumn);
                }
                // Visibility is stored apart from the sort mode, so a hidden list still keeps its
                // sort choice.
                GlobalChartSettings.chartSettingValues.UserMSTBookmarkVisible = mstBookmarkCheckBox.IsChecked == true;

                if (rbFavouriteBookmarkAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.FavouriteBookmarkSortMode = Convert.ToInt32(rbFavouriteBookmarkAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.FavouriteBookmarkSortMode = Convert.ToInt32(rbFavouriteBookmarkManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.FavouriteBookmarkSortColumn != null)
                        GlobalChartSettings.chartSettingValues.FavouriteBookmarkSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.FavouriteBookmarkSortColumn);
                }
                GlobalChartSettings.chartSettingValues.UserFavouriteBookmarkVisible = favoritesBookmarkCheckBox.IsChecked == true;

                // Watchlist bookmarks use their own sort mode, column and column name fields.
                if (rbWatchlistBookmarkAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.WatchlistBookmarkSortMode = Convert.ToInt32(rbWatchlistBookmarkAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.WatchlistBookmarkSortMode = Convert.ToInt32(rbWatchlistBookmarkManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.WatchlistBookmarkSortColumn != null)
                        GlobalChartSettings.chartSettingValues.WatchlistBookmarkSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.WatchlistBookmarkSortColumn);
                }
                GlobalChartSettings.chartSettingValues.UserWatchlistBookmarkVisible = watchlistBookmarkCheckBox.IsChecked == true;

                // BSE and NSE monitor lists each keep separate sort fields and a separate
                // visibility flag.
                if (rbBSEMonitorScripAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.BSEMonitorScripSortMode = Convert.ToInt32(rbBSEMonitorScripAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.BSEMonitorScripSortMode = Convert.ToInt32(rbBSEMonitorScripManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.BSEMonitorScripSortColumn != null)
                        GlobalChartSettings.chartSettingValues.BSEMonitorScripSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.BSEMonitorScripSortColumn);
                }
                GlobalChartSettings.chartSettingValues.BSEMonitorScripBookmarkVisible = bseMonitorScripCheckBox.IsChecked == true;

                if (rbNSEMonitorScripAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.NSEMonitorScripSortMode = Convert.ToInt32(rbNSEMonitorScripAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.NSEMonitorScripSortMode = Convert.ToInt32(rbNSEMonitorScripManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.NSEMonitorScripSortColumn != null)
                        GlobalChartSettings.chartSettingValues.NSEMonitorScripSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.NSEMonitorScripSortColumn);
                }
                GlobalChartSettings.chartSettingValues.NSEMonitorScripBookmarkVisible = nseMonitorScripCheckBox.IsChecked == true;

                // Dealer watch, back office and back office tick-historical lists repeat the
                // auto/manual step with their own radio buttons.
                if (rbDealerWatchAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.DealerWatchSortMode = Convert.ToInt32(rbDealerWatchAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.DealerWatchSortMode = Convert.ToInt32(rbDealerWatchManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.DealerWatchSortColumn != null)
                        GlobalChartSettings.chartSettingValues.DealerWatchSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.DealerWatchSortColumn);
                }
                GlobalChartSettings.chartSettingValues.DealerWatchScripsBookmarkVisible = dealerWatchBookmarkCheckBox.IsChecked == true;

                if (rbBackOfficeAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.BackOfficeSortMode = Convert.ToInt32(rbBackOfficeAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.BackOfficeSortMode = Convert.ToInt32(rbBackOfficeManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.BackOfficeSortColumn != null)
                        GlobalChartSettings.chartSettingValues.BackOfficeSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.BackOfficeSortColumn);
                }
                GlobalChartSettings.chartSettingValues.BackOfficeScripsBookmarkVisible = backOfficeScripsBookmarkCheckBox.IsChecked == true;

                if (rbBackOfficeTickHistoricalAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalSortMode = Convert.ToInt32(rbBackOfficeTickHistoricalAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalSortMode = Convert.ToInt32(rbBackOfficeTickHistoricalManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalSortColumn != null)
                        GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalSortColumn);
                }
                GlobalChartSettings.chartSettingValues.BackOfficeTickHistoricalScripsBookmarkVisible = backOfficeTickHistoricalScripsBookmarkCheckBox.IsChecked == true;

                // Indices and currency lists repeat the same step with their own fields.
                if (rbIndicesAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.IndicesSortMode = Convert.ToInt32(rbIndicesAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.IndicesSortMode = Convert.ToInt32(rbIndicesManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.IndicesSortColumn != null)
                        GlobalChartSettings.chartSettingValues.IndicesSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.IndicesSortColumn);
                }
                GlobalChartSettings.chartSettingValues.IndicesBookmarkVisible = IndicesBookmarkCheckBox.IsChecked == true;

                if (rbCurrencyAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.CurrencySortMode = Convert.ToInt32(rbCurrencyAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.CurrencySortMode = Convert.ToInt32(rbCurrencyManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.CurrencySortColumn != null)
                        GlobalChartSettings.chartSettingValues.CurrencySortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.CurrencySortColumn);
                }
                GlobalChartSettings.chartSettingValues.CurrencyBookmarkVisible = CurrencyBookmarkCheckBox.IsChecked == true;

                if (rbAmxAuto.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.AMXSortMode = Convert.ToInt32(rbAmxAuto.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.AMXSortMode = Convert.ToInt32(rbAmxManual.Tag);
                    if (GlobalChartSettings.chartSettingValues.CurrencySortColumn != null)
                        GlobalChartSettings.chartSettingValues.AMXSortColumnName = Convert.ToString(GlobalChartSettings.chartSettingValues.CurrencySortColumn);
                }
                GlobalChartSettings.chartSettingValues.AMXBookmarkVisible = AmxBookmarkCheckBox.IsChecked == true;

                #endregion

                #region Fibonacci and Retracement

                // Fibonacci line colour, level switches and the working series held in
                // tempFiboSeries.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtFiboLineColor.Text);
                GlobalChartSettings.chartSettingValues.FiboLineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.ShowFiboLevel1 = chkFiboLevel1.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowFiboLevel2 = chkFiboLevel2.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowFiboLevel3 = chkFiboLevel3.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FiboSeries = tempFiboSeries;

                // Three Fibonacci level colours and two retracement level colours are parsed here;
                // the retracement series comes from tempRetSeries.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtFib1ForeColor.Text);
                GlobalChartSettings.chartSettingValues.FiboLevel1LineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtFib2ForeColor.Text);
                GlobalChartSettings.chartSettingValues.FiboLevel2LineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtFib3ForeColor.Text);
                GlobalChartSettings.chartSettingValues.FiboLevel3LineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtRet1ForeColor.Text);
                GlobalChartSettings.chartSettingValues.RetracementLevel1LineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtRet2ForeColor.Text);
                GlobalChartSettings.chartSettingValues.RetracementLevel2LineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.RetracementSeries = tempRetSeries;

                // When the name switch is off, the stored name is cleared to an empty string, so
                // the typed name is not kept. The Show flag below records the same switch.
                if (this.chkRetracementLevel1Name.IsChecked == true)
                    GlobalChartSettings.chartSettingValues.RetracementLevel1Name = this.RetracementLevel1Name.Text;
                else
                    GlobalChartSettings.chartSettingValues.RetracementLevel1Name = "";

                GlobalChartSettings.chartSettingValues.ShowRetracementLevel1Name = this.chkRetracementLevel1Name.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowRetracementLevel1 = chkRetracementLevel1.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowRetracementLevel2 = chkRetracementLevel2.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowRetracementLevel3 = chkRetracementLevel3.IsChecked == true;
                // Label and price display switches for Fibonacci and retracement drawings.
                GlobalChartSettings.chartSettingValues.ShowFiboLabels = chkFiboLabels.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowFiboPrices = chkFiboPrices.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowRetracementLabels = chkRetracementLabels.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShowRetracementPrices = chkRetracementPrices.IsChecked == true;

                #endregion

                #region Main Row

                // Main row font colour, family, size and style.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtRowFontColor.Text);
                GlobalChartSettings.chartSettingValues.MainRowFontColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                // With no font family selected, the literal text "DefaultFontFamily" is stored.
                // Otherwise the selected item must be a System.Drawing.FontFamily; any other item
                // type throws InvalidCastException and ends the save.
                GlobalChartSettings.chartSettingValues.MainRowFontFamily = cmbMainRowFontFamily.SelectedItem == null ? "DefaultFontFamily" : ((System.Drawing.FontFamily)cmbMainRowFontFamily.SelectedItem).Name;
                GlobalChartSettings.chartSettingValues.MainRowFontSize = Convert.ToSingle(numMainRowFontSize.Value);
                // GetFontStyle receives the raw selected index, which is -1 when nothing is
                // selected.
                GlobalChartSettings.chartSettingValues.MainRowFontStyle = GetFontStyle(cmbRowFontStyle.SelectedIndex);
                // The time format string is stored as typed and is not checked here as a valid
                // format.
                GlobalChartSettings.chartSettingValues.TimeDisplayFormat = txtTimeDisplayFormat.Text;
                GlobalChartSettings.chartSettingValues.AllowMainRowWordWrap = chkRowAllowWordWrap.IsChecked == true;
                GlobalChartSettings.chartSettingValues.DisplayBookmarkPopupAs2ndWindow = chkDisplayBookmarkPopupAs2ndWindow.IsChecked == true;

                // The selected row colour is stored even when highlighting is switched off.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSelectedRowColor.Text);
                GlobalChartSettings.chartSettingValues.SelectedRowColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.HighlightSelectedRow = chkHighlightSelectedRow.IsChecked == true;

                #endregion

                #region Symbol Styles

                // Each symbol type (AMX, futures, options, equities, indices) stores a parsed fore
                // colour, four font-style flags, visibility, a font object held in a window field,
                // a size parsed through text, and wrap options.
                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSHForAMX.Text);
                GlobalChartSettings.chartSettingValues.AMX_SHForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.AMX_SHBold = chkAMXBold.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHItalic = chkAMXItalic.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHUnderline = chkAMXUnderline.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHStrikeout = chkAMXStrikeout.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHVisible = chkAMXVisible.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHFont = amxFont;
                GlobalChartSettings.chartSettingValues.AMX_SHFontSize = Convert.ToSingle(numAMXFontSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.AMX_SHWordWrap = chkAMXWordWrap.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AMX_SHAutoHeight = chkAMXAutoHeight.IsChecked == true;

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSHForFUT.Text);
                GlobalChartSettings.chartSettingValues.FUTURES_SHForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.FUTURES_SHBold = chkFUTBold.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHItalic = chkFUTItalic.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHUnderline = chkFUTUnderline.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHStrikeout = chkFUTStrikeout.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHVisible = chkFUTVisible.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHFont = futuresFont;
                GlobalChartSettings.chartSettingValues.FUTURES_SHFontSize = Convert.ToSingle(numFUTFontSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.FUTURES_SHWordWrap = chkFUTWordWrap.IsChecked == true;
                GlobalChartSettings.chartSettingValues.FUTURES_SHAutoHeight = chkFUTAutoHeight.IsChecked == true;

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSHForOpt.Text);
                GlobalChartSettings.chartSettingValues.OPTIONS_SHForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.OPTIONS_SHBold = chkOptBold.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHItalic = chkOptItalic.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHUnderline = chkOptUnderline.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHStrikeout = chkOptStrikeout.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHVisible = chkOptVisible.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHFont = optionsFont;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHFontSize = Convert.ToSingle(numOptFontSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.OPTIONS_SHWordWrap = chkOptWordWrap.IsChecked == true;
                GlobalChartSettings.chartSettingValues.OPTIONS_SHAutoHeight = chkOptAutoHeight.IsChecked == true;

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSHForEQU.Text);
                GlobalChartSettings.chartSettingValues.EQUITIES_SHForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.EQUITIES_SHBold = chkEQUBold.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHItalic = chkEQUItalic.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHUnderline = chkEQUUnderline.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHStrikeout = chkEQUStrikeout.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHVisible = chkEQUVisible.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHFont = equitiesFont;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHFontSize = Convert.ToSingle(numEQUFontSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.EQUITIES_SHWordWrap = chkEQUWordWrap.IsChecked == true;
                GlobalChartSettings.chartSettingValues.EQUITIES_SHAutoHeight = chkEQUAutoHeight.IsChecked == true;

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtSHForINDEX.Text);
                GlobalChartSettings.chartSettingValues.INDICES_SHForeColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.INDICES_SHBold = chkINDEXBold.IsChecked == true;
                GlobalChartSettings.chartSettingValues.INDICES_SHItalic = chkINDEXItalic.IsChecked == true;
                GlobalChartSettings.chartSettingValues.INDICES_SHUnderline = chkINDEXUnderline.IsChecked == true;
                GlobalChartSettings.chartSettingValues.INDICES_SHStrikeout = chkINDEXStrikeout.IsChecked == true;
                GlobalChartSettings.chartSettingValues.INDICES_SHVisible = chkINDEXVisible.IsChecked == true;
                GlobalChartSettings.chartSettingValues.INDICES_SHFont = indicesFont;
                GlobalChartSettings.chartSettingValues.INDICES_SHFontSize = Convert.ToSingle(numINDEXFontSize.Value.ToString());
                GlobalChartSettings.chartSettingValues.INDICES_SHWordWrap = chkINDEXWordWrap.IsChecked == true;

                #endregion

                // The bid/ask row setting is only written when the nullable field already holds a
                // value; while it is null, the check box is ignored and the field stays null. When
                // it is written, Constants.BidPanelHeight becomes 18 for a visible row and 0 for a
                // hidden one, so anything reading that constant sees the change at once.
                if (GlobalChartSettings.chartSettingValues.ChartBidPanelVisible.HasValue)
                {
                    GlobalChartSettings.chartSettingValues.ChartBidPanelVisible = chkBidAskRowVisible.IsChecked == true;
                    if (GlobalChartSettings.chartSettingValues.ChartBidPanelVisible == true)
                        Constants.BidPanelHeight = 18;
                    else
                        Constants.BidPanelHeight = 0;
                }

                #region Data Listing Style

                // Columns is emptied before the style is stored, so the saved listing style
                // carries colours but no column entries.
                if (dataListingStyle.Columns != null)
                {
                    dataListingStyle.Columns.Clear();
                }
                // ColorTranslator.FromHtml accepts HTML colour forms such as "#000080" or named
                // colours and throws on text it cannot read.
                dataListingStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml(txtListingForeColor.Text);
                dataListingStyle.BackColor = System.Drawing.ColorTranslator.FromHtml(txtListingBackColor.Text);
                // Equal fore and back colours would make the listing text invisible, so the pair
                // falls back to black text on white. For example, "#FFFFFF" in both boxes is
                // stored as Black on White.
                if (dataListingStyle.ForeColor == dataListingStyle.BackColor)
                {
                    dataListingStyle.ForeColor = System.Drawing.Color.Black;
                    dataListingStyle.BackColor = System.Drawing.Color.White;
                }
                // The adjusted style is assigned to the settings. ListingStyleChanged is set to
                // true below on every save, even when nothing in the listing differs.
                GlobalChartSettings.chartSettingValues.myDataListingStyle = dataListingStyle;

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtListingGridColor.Text);
                GlobalChartSettings.chartSettingValues.ListingGridLineColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.ListingStyleChanged = true;

                #endregion

                // General behaviour switches, each stored straight from its check box.
                GlobalChartSettings.chartSettingValues.PreviousDay = chkPreviousDay.IsChecked == true;
                GlobalChartSettings.chartSettingValues.IndicatorTooltip = chkTooltip.IsChecked == true;
                GlobalChartSettings.chartSettingValues.PlayAudio = chkAudio.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ClickToBuySell = chkClickTo.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AutoMoveToRealtime = chkRelToggleTime.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShiftMarketWatchScrip = this.chkShiftScrip.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ShiftMarketWatchPortfolio = this.chkShiftPortfolio.IsChecked == true;
                GlobalChartSettings.chartSettingValues.New_Gradient_Bar_Stick = chkGradientBarStick.IsChecked == true;
                GlobalChartSettings.chartSettingValues.CopyScripSymbol = chkCopyScrip.IsChecked == true;

                #region Line Settings

                // Divider-line settings are only updated when the window holds a lineSetting
                // object; otherwise DividerLineSetting keeps its earlier value.
                if (this.lineSetting != null)
                {
                    // Divider type index 0, 1, 2 or 3 maps to the code shown. Any other index,
                    // including -1 for no selection, falls to the default code.
                    switch (cmbDividerType.SelectedIndex)
                    {
                        case 0:
                            this.lineSetting.LineColorCode = "cs1";
                            break;
                        case 1:
                            this.lineSetting.LineColorCode = "cs3";
                            break;
                        case 2:
                            this.lineSetting.LineColorCode = "cs5";
                            break;
                        case 3:
                            this.lineSetting.LineColorCode = "cs7";
                            break;
                        default:
                            this.lineSetting.LineColorCode = "cs9";
                            break;
                    }

                    // The style value passes through text and Convert.ToInt32, so a fractional
                    // value such as "2.5" would throw FormatException rather than round.
                    this.lineSetting.LineStyle = Convert.ToInt32(numLineStyle.Value.ToString());
                    // The transparency text is divided by 10, scaled to 255 and rounded with
                    // Math.Round, which rounds halves to even: "5" gives 127.5 and is stored as
                    // 128.
                    var val = Convert.ToDouble(this.txtTransparency.Text);
                    this.lineSetting.OpacityDividerLine = Convert.ToDecimal(Math.Round(val / 10 * 255));

                    GlobalChartSettings.chartSettingValues.DividerLineSetting = this.lineSetting;
                }

                #endregion

                #region ProfileLevelSettings

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtProfileColor.Text);
                GlobalChartSettings.chartSettingValues.ProfileColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
                GlobalChartSettings.chartSettingValues.ProfileMedianStyle = GetMedianStyle(Convert.ToInt32(cmbMedian.SelectedItem));
                GlobalChartSettings.chartSettingValues.ProfileMedianLineWidth = Convert.ToSingle(numMedianWidth.Value.ToString());

                // Every profile level is checked before the stored list is touched. A value below
                // 0.1 or above 5 shows a message built from two resource strings around the value
                // and ends the save with false, as does a value that appears more than once. For
                // levels 0.5, 1.0 and 0.5, the first 0.5 already counts two matches and stops the
                // loop. Failing here leaves the old ProfilePFLevelList in place, but the fields
                // assigned earlier in this method have already changed.
                foreach (PFLevelData prof in this.PFLevelsList)
                {
                    if (prof.Value < 0.1 || prof.Value > 5)
                    {
                        Global.GeneralEvents.RadMessageBox(Global.Resource.GetString("MsgSETT045") + prof.Value + Global.Resource.GetString("MsgSETT047"));
                        return false;
                    }

                    // Duplicates are found by exact equality, counting across the whole list for
                    // each level, so 1.0 and 1.00001 both pass. The work grows with the square of
                    // the list length.
                    if (this.PFLevelsList.Count((p) => p.Value == prof.Value) > 1)
                    {
                        Global.GeneralEvents.RadMessageBox(Global.Resource.GetString("MsgSETT045") + prof.Value + Global.Resource.GetString("MsgSETT048"));
                        return false;
                    }
                }

                // Only after validation passes is the stored level list replaced by a fresh, empty
                // list.
                GlobalChartSettings.chartSettingValues.ProfilePFLevelList = new List<Global.PFLevelData>();

                clr = (System.Windows.Media.Color)ColorConverter.ConvertFromString(this.txtProfileColor.Text);
                GlobalChartSettings.chartSettingValues.ProfileColor = System.Drawing.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                GlobalChartSettings.chartSettingValues.ProfileMedianStyle = this.tmpMedianStyle;
                GlobalChartSettings.chartSettingValues.ProfileMedianLineWidth = (float)Convert.ToDouble(numMedianWidth.Value);

                // Each level from the window's list is rebuilt as a new Global.PFLevelData from
                // its dot style, value, width, colour and fill flag. The stored list therefore
                // holds new level objects rather than the ones the window edits.
                foreach (PFLevelData profPF in this.PFLevelsList)
                {
                    Pelralix.TradeTiger.Global.PFLevelData pfLvl = new Pelralix.TradeTiger.Global.PFLevelData(profPF.LineTypeDot, profPF.Value, profPF.LineWidth, profPF.LineColor, profPF.FillArea);
                    GlobalChartSettings.chartSettingValues.ProfilePFLevelList.Add(pfLvl);
                }

                GlobalChartSettings.chartSettingValues.ProfileCalculateValueArea = chkValArea.IsChecked == true;

                // Opacity is multiplied by 255 before dividing by 10, so 4 gives 1020 / 10 = 102
                // and 10 gives 255.
                GlobalChartSettings.chartSettingValues.ProfileTransparency = (float)(this.numProfOpa.Value * 255 / 10);

                GlobalChartSettings.chartSettingValues.ProfileShowPOC = chkShowPOC.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ProfileExtendPOC = chkExtendPOC.IsChecked == true;
                GlobalChartSettings.chartSettingValues.ProfileLocalisePOC = chkLocalisePOC.IsChecked == true;

                // Reporting level uses the same auto/custom pattern as the bookmark lists. The
                // custom branch also copies ProfileReportingLevel's string form into the name when
                // it is not null.
                if (rbRepLvlDaily.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.ProfileReportingByLevel = Convert.ToInt32(rbRepLvlDaily.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.ProfileReportingByLevel = Convert.ToInt32(rbRepLvlCustom.Tag);
                    if (GlobalChartSettings.chartSettingValues.ProfileReportingLevel != null)
                        GlobalChartSettings.chartSettingValues.ProfileReportingLevelName = Convert.ToString(GlobalChartSettings.chartSettingValues.ProfileReportingLevel);
                }

                GlobalChartSettings.chartSettingValues.ProfileShowMedian = chkShowProfileMedian.IsChecked == true;

                #endregion

                #region ChartBook Settings

                // The active book's group name is read first; a null ParentContainer or ActiveBook
                // throws here, before the chart-book lists are touched.
                string activeGroupName = this.ParentContainer.ActiveBook.GroupName;

                // The chart-book list is rebuilt from the window's working copy. It is cleared,
                // then each booklet is copied into a new ChartBooklet and added only if no book
                // with that name is present yet, so the first booklet with a given name wins. An
                // empty working list leaves no chart books at all.
                GlobalChartSettings.chartSettingValues.ocChartBooks.Clear();

                foreach (ChartBooklet i in this.octmpChartBooks)
                {
                    ChartBooklet chk = new ChartBooklet(i.BookIndex, i.GroupIndex, i.LayoutIndex, i.Name);
                    if (GlobalChartSettings.chartSettingValues.ocChartBooks.Count((j) => j.Name == chk.Name) == 0)
                        GlobalChartSettings.chartSettingValues.ocChartBooks.Add(chk);
                }

                // Favourite pages are merged rather than replaced: a working page is skipped when
                // a stored page in the active group already has the same page, stick value and
                // stick type info. New pages go to the end. Once 50 or more are stored, the entry
                // at index 0 is dropped before each add, so this loop never takes the count beyond
                // 50 and a full list keeps its size.
                foreach (ChartPage j in this.octmpChartPages)
                {
                    // The stored page is built from the index values with 0L as its last argument,
                    // while the duplicate test above compares the Info properties of the working
                    // page.
                    ChartPage ChartPageSetting = new ChartPage(j.ChartPageIndex, j.ChartStickValueIndex, j.ChartStickTypeIndex, 0L);

                    if (GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.Count((k) => k.ChartPageIndexInfo == j.ChartPageIndexInfo && k.ChartStickValueInfo == j.ChartStickValueInfo && k.ChartStickTypeInfo == j.ChartStickTypeInfo && k.GroupName == activeGroupName) == 0)
                    {
                        if (GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.Count < 50)
                            GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.Add(ChartPageSetting);
                        else
                        {
                            GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.RemoveAt(0);
                            GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.Add(ChartPageSetting);
                        }
                    }
                }

                if (GlobalChartSettings.chartSettingValues.ocFavoriteChartPages != null)
                {
                    // Pages the user removed are looked up by page, stick value and stick type
                    // info alone, without the group name, and the first match is removed from the
                    // stored favourites.
                    foreach (ChartPage chartpage in this.removedFavoritePages)
                    {
                        ChartPage DeletePage = GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.FirstOrDefault(z => z.ChartPageIndexInfo == chartpage.ChartPageIndexInfo && z.ChartStickValueInfo == chartpage.ChartStickValueInfo && z.ChartStickTypeInfo == chartpage.ChartStickTypeInfo);

                        bool isdelete = GlobalChartSettings.chartSettingValues.ocFavoriteChartPages.Remove(DeletePage);
                    }
                }

                // Whether saved or default settings are applied is taken from the Tag of the
                // matching radio button.
                if (rbApplyFromSaved.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.SavedSettingApplyFrom = Convert.ToInt32(rbApplyFromSaved.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.SavedSettingApplyFrom = Convert.ToInt32(rbApplyFromDefault.Tag);
                }

                // AutoNav's value is stored as seconds before the chart books are saved.
                // SaveChartBooks_Click receives this window, and while it runs the auto-navigation
                // switch and the chart-book back colour assigned after it still hold their
                // previous values.
                GlobalChartSettings.chartSettingValues.AutoChartBookNavigationSeconds = (float)Convert.ToDouble(AutoNav.Value);
                Global.GeneralEvents.SaveChartBooks_Click(this);

                GlobalChartSettings.chartSettingValues.AutoChartBookNavigation = chkAutoNavigate.IsChecked == true;
                // Both colours are read with ColorTranslator.FromHtml, so named colours and
                // "#RRGGBB" text are accepted and unreadable text throws.
                GlobalChartSettings.chartSettingValues.ChartBookBackColor = System.Drawing.ColorTranslator.FromHtml(txtChartBookBackColor.Text);
                GlobalChartSettings.chartSettingValues.LabellingHoveredBackColor = System.Drawing.ColorTranslator.FromHtml(this.txtLabellingHoverBack.Text);

                #endregion

                // Candle and volume transparency use the same 0..10 to 0..255 mapping as the fill
                // settings and are then cast to int, which truncates: 5 gives 127.5 and is stored
                // as 127.
                GlobalChartSettings.chartSettingValues.CandleTransparency = (int)(GlobalChartSettings.chartSettingValues.CandleTransparency = Convert.ToSingle(this.numCandleTransparency.Value.ToString()) / 10f * 255f);
                GlobalChartSettings.chartSettingValues.VolumeTransparency = (int)(GlobalChartSettings.chartSettingValues.VolumeTransparency = Convert.ToSingle(this.numVolumeTransparency.Value.ToString()) / 10f * 255f);

                // Layout type and landing form are stored as the combo boxes' display text, not as
                // indexes.
                GlobalChartSettings.chartSettingValues.ChartBookUILayoutType = cmbChartBookLayout.Text;
                GlobalChartSettings.chartSettingValues.DefaultForm = cmbLandingPage.Text;

                // Notification and auto-dock switches.
                GlobalChartSettings.chartSettingValues.ShowNotifications = chkShowNotifications.IsChecked == true;
                GlobalChartSettings.chartSettingValues.AutoDockAccessSide = chkAutoDockAccessSide.IsChecked == true;

                // RefreshLayout runs whenever the container exists, whereas the earlier
                // ApplySettings call also required it to be loaded. By now every field above has
                // been assigned.
                if (this.graphcontainer != null)
                {
                    this.graphcontainer.RefreshLayout();
                }

                // The refresh calls run after every field is assigned and before the copy is
                // taken.
                RefreshChartBooks();
                RefreshFavoritePages();
                RefreshBookmarks();
                RefreshListing();
                RefreshProfiles();

                // Clone produces the object that the Apply methods and the file save work on, so
                // they receive the copy returned by Clone rather than the shared instance. The
                // cast throws InvalidCastException if Clone returns anything other than a
                // ChartSettings.
                ChartSettings clonedSettings = (ChartSettings)GlobalChartSettings.chartSettingValues.Clone();
                // The Apply methods run in this fixed sequence, each given the same copy.
                ApplyGeneralSettings(clonedSettings);
                ApplyColorSettings(clonedSettings);
                ApplyCandleSettings(clonedSettings);
                ApplyGridSettings(clonedSettings);
                ApplyScaleSettings(clonedSettings);
                ApplyVolumeSettings(clonedSettings);
                ApplyIndicatorSettings(clonedSettings);
                ApplyBookmarkSettings(clonedSettings);
                ApplyProfileSettings(clonedSettings);
                ApplyLineSettings(clonedSettings);
                ApplyFibonacciSettings(clonedSettings);
                ApplyRetracementSettings(clonedSettings);
                ApplyListingSettings(clonedSettings);
                ApplyFontSettings(clonedSettings);
                ApplyOrderEntrySettings(clonedSettings);
                ApplyMarketWatchSettings(clonedSettings);
                ApplyChartBookSettings(clonedSettings);
                ApplySnapBarSettings(clonedSettings);
                ApplyLabellingSettings(clonedSettings);
                ApplyRealtimeSettings(clonedSettings);
                ApplyTooltipSettings(clonedSettings);
                ApplyLinkerSettings(clonedSettings);
                ApplySessionSettings(clonedSettings);

                // The copy is passed as both arguments to SaveChartSettingsFile, and its boolean
                // result is what the method returns.
                return GlobalChartSettings.SaveChartSettingsFile(clonedSettings, clonedSettings);
            }
            catch (Exception ex)
            {
                // The log entry joins a resource message, the stack trace and the exception
                // message with no separators. The caller only sees false, and values assigned
                // before the failure remain in the shared settings.
                Global.GeneralEvents.Reference.OnLogError(this, Global.Resource.GetString("MsgSETT023") + ex.StackTrace + ex.Message);
                return false;
            }
        }
    }
}
