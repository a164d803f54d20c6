/*
 * Saves and refreshes the Trending OI sub-graph of a chart container and frees its drawing
 * resources. SaveTrendingOIData filters the raw open-interest data and writes it with
 * BinaryFormatter to a file for each scrip. For non-Day charts it then appends that file to a zip
 * archive and deletes the loose file. SetTOIExpiryStrikePriceOnScripChange finds the TrendingOI
 * graph in graphInstContainer, maps the selected expiry and reloads its data from DataRepository
 * before redrawing, or clears the graph when no expiry symbol exists. Exceptions raised inside the
 * try blocks of these two methods are logged through GeneralEvents and not rethrown.
 */
#region

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Xceed.Zip;
using Constants = Pelralix.TradeTiger.Global.Constants;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using Convert = System.Convert;
using DateTime = System.DateTime;
using String = System.String;
using TabPage = System.Windows.Forms.TabPage;
using Timer = System.Windows.Forms.Timer;
#endregion

namespace Pelralix.TradeTiger.Chart
{
    #region Graph Container Definition

    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Writes the filtered open-interest data for one scrip to a binary file. For non-Day
        /// charts the file is then moved into an archive. Every failure is logged through
        /// GeneralEvents and never rethrown to the caller.
        /// </summary>
        public void SaveTrendingOIData(string exchangeScrip, Constants.GraphDataType chartType, Constants.StudyType type, Dictionary<string, List<TotalOIData>> dicGraphDataRaw)
        {
            var dicData = TrendingOI.GetFilteredDict(dicGraphDataRaw);
            var exchangeTime = Constants.ExchangeTime;
            // The current exchange time is turned into an integer date key with TOIFormat, and
            // GetLastTradingDay then replaces exchangeTime. Later lookups use the last trading
            // day's key, not today's.
            var exchangeDate = Convert.ToInt32(exchangeTime.ToString(Constants.TOIFormat));
            exchangeTime = GraphHelper.GetLastTradingDay(exchangeScrip, exchangeDate);

            // IsFullDayCached is called only when the filtered dictionary has an entry for the
            // last trading day, and its return value is discarded here.
            if (dicData != null && dicData.ContainsKey(exchangeTime.ToString(Constants.TOIFormat)))
            {
                TrendingOI.IsFullDayCached(dicData, exchangeTime.ToString(Constants.TOIFormat));
            }

            // This check runs after the lookup above. A null or empty result writes nothing, so
            // any existing file on disk stays as it was.
            if (dicData == null || dicData.Count == 0) return;
            var bf = new BinaryFormatter();
            try
            {
                // The file path is built from the folder for this chart and study type, the
                // TotalOI prefix, the scrip and the TotalOI file suffix.
                var path = GraphHelper.TOIFile(chartType, type) + TTFM.TotalOIPrefix + exchangeScrip + TTFM.TotalOIFile;

                lock (path)
                {
                    // FileMode.Create truncates any previous file, so each save replaces the whole
                    // stored dictionary rather than adding to it.
                    using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Write))
                    {
                        bf.Serialize(stream, dicData);
                        stream.Close();
                    }
                    // For Day charts the loose file stays on disk. For every other chart type it
                    // is archived and then removed.
                    if (chartType != Constants.GraphDataType.Day && File.Exists(path))
                    {
                        try
                        {
                            // The archive name is the file path with TTFM.TotalOIFile replaced by
                            // TTFM.TotalOIExt, and WinZip AES encryption is requested.
                            ZipHelper.AppendFiles(path.Replace(TTFM.TotalOIFile, TTFM.TotalOIExt), path, string.Empty, false, exchangeScrip + chartType, EncryptionMethod.WinZipAes);
                        }
                        catch (Exception ex)
                        {
                            // A zip failure is only logged, so File.Delete below still runs and
                            // the loose file is removed even when archiving failed.
                            GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData - Zip) Exception : " + ex.Message);
                        }
                        File.Delete(path);
                    }
                }
            }
            catch (SerializationException ex)
            {
                // The specific catch blocks differ only in the prefix of the logged message.
                GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData) SerializationException : " + ex.Message);
            }
            catch (SecurityException ex)
            {
                GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData) SecurityException : " + ex.Message);
            }
            catch (IOException ex)
            {
                GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData) IOException : " + ex.Message);
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData) ArgumentNullException : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnGeneralEvent(this, "(SaveTrendingOIData) Exception : " + ex.Message);
            }
        }

        #region Set TOI Scrip on Scrip Change

		/// <summary>
		/// Reloads the TrendingOI graph after the active scrip changes. It does nothing when the
		/// container has no TrendingOI sub-graph.
		/// </summary>
		public void SetTOIExpiryStrikePriceOnScripChange()
        {
            try
            {
                // Only the first graph whose SubGraphProperty matches the TrendingOI type name is
                // refreshed.
                var graphDesigner = graphInstContainer.Values.FirstOrDefault(g => g.SubGraphProperty == Constants.SubGraphType.TrendingOI.ToString());
                if (graphDesigner != null)
                {
                    var trendingOI = graphDesigner.Graph as TrendingOI;
                    if (trendingOI != null)
                    {
                        var exchangeScrip = CommonFunctions.ParseUnderlyingSymbol(GetActiveScrip(GraphKey));
                        var selectedExpiry = GraphKey.GraphProperty;
                        // NEXTWEEK is mapped to NEARWEEK and NEARMONTH to FARMONTH. Any other
                        // expiry value is passed on unchanged.
                        if (selectedExpiry == Constants.NEXTWEEK)
                        {
                            selectedExpiry = Constants.NEARWEEK;
                        }
                        else if (selectedExpiry == Constants.NEARMONTH)
                        {
                            selectedExpiry = Constants.FARMONTH;
                        }
                        // Only the text before the first space of the parsed underlying symbol is
                        // used as the lookup key.
                        exchangeScrip = exchangeScrip.Split(' ')[0];
                        var expUnderlying = DataRepository.ListExiprySymbols(selectedExpiry, exchangeScrip);
                        if (expUnderlying != null && expUnderlying.Count > 0)
                        {
                            // When several expiry symbols are returned, only the first is
                            // selected.
                            trendingOI.UnderlyingScripSelectionChange(expUnderlying[0]);
                            // The period is validated and the state flags are reset before
                            // SetOIData and the redraw, so both run with the new scrip's settings.
                            trendingOI.RtPeriod = GraphHelper.ValidateRtPeriod(trendingOI.RtPeriod, Constants.TOIFormat);
                            trendingOI.IsUserSelectedIntraPeriod = false;
                            trendingOI.IsDataPushedAfterStartUp = true;
                            trendingOI.LineKeepHistoricalData = false;
                            trendingOI.IsHistoricalDataLoaded = false;
                            trendingOI.IsScripChanged = true;
                            var interval = TOIInterval;
                            // The interval from TOIInterval is passed as a string along with the
                            // expiry, scrip, period and OIDatePeriod.
                            trendingOI.SetOIData(DataRepository.GetTrendingOIData(selectedExpiry, exchangeScrip, trendingOI.RtPeriod, interval.ToString(), trendingOI.OIDatePeriod));
                            trendingOI.DrawAllStaticStuff();
                            // The graph, its graph properties and its indicator properties are
                            // each passed as Latin-1 byte arrays.
                            DrawBitmapBuffer(trendingOI.ToLatin1ByteArray(), trendingOI.GraphPropertyToLatin1ByteArray(), trendingOI.IndicatorProperty.ToLatin1ByteArray());
                        }
                        else
                        {
                            // With no expiry symbol, the cached data, data points and calculated
                            // signals are cleared, and the title shows the not-applicable text.
                            trendingOI.FreeSpace();
                            trendingOI.lstTotalPutCallOI.Clear();
                            trendingOI.DataPoints.Clear();
                            EventManager.CleanCalculatedSignalDetails(trendingOI.IndicatorProperty);
                            trendingOI.TitleText(ConstantsGlobal.NOTAPPLICABLE);
                        }
                        // The control is updated in both branches, whether the graph was reloaded
                        // or cleared.
                        UpdateControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnGeneralEvent(this, "(SetTOIExpiryStrikePriceOnScripChange) " + ex.Message);
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// The pens, fonts and brushes are only released when disposing is true and components is
        /// not null. The base Dispose is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    // Each field is null-checked on its own. Pens go through
                    // ConstantMessages.DisposeSafely, and fonts and brushes go through
                    // ExceptionLogger.SafeDispose.
                    if (DownPR != null)
                    {
                        ConstantMessages.DisposeSafely(DownPR);
                    }
                    if (currentFont != null)
                    {
                        ExceptionLogger.SafeDispose(currentFont);
                    }
                    if (HeadFont != null)
                    {
                        ExceptionLogger.SafeDispose(HeadFont);
                    }
                    if (UpPR != null)
                    {
                        ConstantMessages.DisposeSafely(UpPR);
                    }
                    if (gcPen != null)
                    {
                        ConstantMessages.DisposeSafely(gcPen);
                    }
                    if (gcFont != null)
                    {
                        ExceptionLogger.SafeDispose(gcFont);
                    }
                    if (currentBrush != null)
                    {
                        ExceptionLogger.SafeDispose(currentBrush);
                    }
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }


    #endregion
}
