/*
 * Builds the text setup command for the main graph and answers coordinate and tab lookups over the
 * graphs held in graphInstContainer. BuildMainGraphSetup resolves a scrip master for MainGraph
 * unless IsLoadChartContainer is set, then sends a setup command through GraphSetupCommand. With
 * no scrip master it tries ApplyKnownSetup, and if that fails it returns BuildDefaultGraphSetup.
 * Otherwise it formats the string by graph data type, exchange and expiry, and may append the tab
 * name. The lookup methods scan graphInstContainer.Values in enumeration order and return the
 * first designer that matches. Exceptions are reported through GeneralEvents.OccuredException, and
 * the method then returns an empty string or a default value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Builds the setup string in the builder from GeneralMethods.GetStringBuilder. When the
        /// scrip master is null but ApplyKnownSetup succeeds, the method goes on with a null scrip
        /// master. Every "is" test below then fails, so only the continuation or normal layouts are
        /// produced.
        /// </summary>
        private string BuildMainGraphSetup()
        {
            var mainGraphSetUp = GeneralMethods.GetStringBuilder();
            try
            {
                var setupInformation = this.GetSetupInformation();
                ScripMaster scripMaster = null;
                // When IsLoadChartContainer is true, no reference data is looked up and
                // scripMaster stays null, so the known-identifier path below decides the setup.
                if (!IsLoadChartContainer)
                {
                    scripMaster = (ScripMaster)DataHandler.ReferenceDataHandler.GetScripMaster(MainGraph.Exchange, MainGraph.InstrumentIdentifier);
                }
                if (scripMaster == null)
                {
                    // An identifier that ApplyKnownSetup does not recognise returns the default
                    // setup at once. That skips the title update and the tab-name suffix further
                    // down.
                    if (!this.ApplyKnownSetup(MainGraph.InstrumentIdentifier))
                    {
                        return this.BuildDefaultGraphSetup();
                    }
                }
                if (scripMaster != null)
                {
                    // Sends the setup command keyed on the scrip master's own identifier before
                    // the string is built.
                    this.GraphSetupCommand(scripMaster.InstrumentIdentifier);
                }
                // Only Intraday, History and Exclusively append anything. For any other data type
                // the builder stays empty, so the result is either empty or only the tab-name
                // suffix.
                var graphDataType = GlobalVariableRepository.GetGraphDataType(MainGraph);
                switch (graphDataType)
                {
                    case Constants.GraphDataType.Intraday:
                        // For Intraday these five exchange values can take the current-month
                        // layout. Every other exchange uses the normal layout.
                        if (MainGraph.Exchange == Constants.O_5204 || MainGraph.Exchange == Constants.O_5214 || MainGraph.Exchange == Constants.O_44091 || MainGraph.Exchange == Constants.O_44096
                                || MainGraph.Exchange == Constants.O_62342)
                        {
                            // A scrip counts as current month when it is a derivative, currency or
                            // commodity scrip master whose ExpiryDate equals Constants.O_62352.
                            if ((scripMaster is DerScripMaster && ((DerScripMaster)scripMaster).ExpiryDate == Constants.O_62352) ||
                                (scripMaster is CurrencyScripMaster && ((CurrencyScripMaster)scripMaster).ExpiryDate == Constants.O_62352) ||
                                (scripMaster is CommScripMaster && ((CommScripMaster)scripMaster).ExpiryDate == Constants.O_62352)  //current month setup
                                )
                            {
                                // Writes symbol, O_45508, exchange segment, O_41806, instrument
                                // identifier, O_45511, O_1008 and the setup information. It then
                                // adds O_1008 and O_45508 so that a script marker and O_45511 can
                                // follow.
                                mainGraphSetUp = mainGraphSetUp.Append(this.GetSymbolName()).Append(Constants.O_45508)
                                    .Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append(Constants.O_41806).Append(MainGraph.InstrumentIdentifier).Append(Constants.O_45511)
                                    .Append(Constants.O_1008).Append(setupInformation).Append(Constants.O_1008).Append(Constants.O_45508);
                                // When a script path is configured, the marker is O_91128; when
                                // none is configured, it is O_91149. Each of the four
                                // current-month branches makes this same choice.
                                if (Utilities.Utility.IsNotstringNull(ConfigurePathDetails.GetScriptPath()))
                                {
                                    mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91128).Append(Constants.O_45511);
                                }
                                else
                                {
                                    mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91149).Append(Constants.O_45511);
                                }
                            }
                            else //continuation setup
                            {
                                // Same prefix as the current-month layout, but it ends after the
                                // setup information, with no trailing script marker.
                                mainGraphSetUp = mainGraphSetUp.Append(this.GetSymbolName()).Append(Constants.O_45508)
                                    .Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append(Constants.O_41806).Append(MainGraph.InstrumentIdentifier).Append(Constants.O_45511)
                                    .Append(Constants.O_1008).Append(setupInformation);
                            }
                        }
                        else  //normal setup
                        {
                            mainGraphSetUp = mainGraphSetUp.Append(this.GetSymbolName()).Append(Constants.O_45508)
                                .Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append(Constants.O_41806).Append(MainGraph.InstrumentIdentifier).Append(Constants.O_45511)
                                .Append(Constants.O_1008).Append(setupInformation);
                        }
                        break;
                    case Constants.GraphDataType.History:
                    case Constants.GraphDataType.Exclusively:
                        // For History and Exclusively only these three exchanges take the
                        // derivative or commodity path. O_44091 and O_44096 have their own
                        // currency branch below.
                        if (MainGraph.Exchange == Constants.O_5204 || MainGraph.Exchange == Constants.O_5214 || MainGraph.Exchange == Constants.O_62342)
                        {
                            // Unlike the Intraday test, currency scrip masters are not checked
                            // here. A currency scrip on these exchanges gets the normal layout.
                            if ((scripMaster is DerScripMaster && ((DerScripMaster)scripMaster).ExpiryDate == Constants.O_62352)
                                || (scripMaster is CommScripMaster && ((CommScripMaster)scripMaster).ExpiryDate == Constants.O_62352))  //current month setup
                            {
                                // Writes segment.symbol, O_1008, interval@scale with the scale
                                // formatted by O_41992, O_1008, period, O_1008, setup information,
                                // O_1008 and O_45508, then the script marker.
                                mainGraphSetUp = mainGraphSetUp.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008).Append(this.GetTimeInterval()).Append('@').Append(this.GetScaleValue().ToString(Constants.O_41992)).Append(Constants.O_1008).Append(this.GetTimePeriod()).Append(Constants.O_1008).Append(setupInformation).Append(Constants.O_1008).Append(Constants.O_45508);
                                if (Utilities.Utility.IsNotstringNull(ConfigurePathDetails.GetScriptPath()))
                                {
                                    mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91128).Append(Constants.O_45511);
                                }
                                else
                                {
                                    mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91149).Append(Constants.O_45511);
                                }
                            }
                            else  //normal setup
                            {
                                mainGraphSetUp = mainGraphSetUp.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008).Append(this.GetTimeInterval()).Append('@').Append(this.GetScaleValue().ToString(Constants.O_41992)).Append(Constants.O_1008).Append(this.GetTimePeriod()).Append(Constants.O_1008).Append(setupInformation);
                            }
                        }
                        else if (MainGraph.Exchange == Constants.O_44091 || MainGraph.Exchange == Constants.O_44096)//CDS Continuation chart
                        {
                            // On these two exchanges the scale is formatted with O_42001 instead
                            // of O_41992. Only a currency scrip master can reach the current-month
                            // layout.
                            if (scripMaster is CurrencyScripMaster)
                            {
                                if (((CurrencyScripMaster)scripMaster).ExpiryDate == Constants.O_62352)
                                {
                                    mainGraphSetUp = mainGraphSetUp.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008).Append(this.GetTimeInterval()).Append('@').Append(this.GetScaleValue().ToString(Constants.O_42001)).Append(Constants.O_1008).Append(this.GetTimePeriod()).Append(Constants.O_1008).Append(setupInformation).Append(Constants.O_1008).Append(Constants.O_45508);
                                    if (Utilities.Utility.IsNotstringNull(ConfigurePathDetails.GetScriptPath()))
                                    {
                                        mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91128).Append(Constants.O_45511);
                                    }
                                    else
                                    {
                                        mainGraphSetUp = mainGraphSetUp.Append(Constants.O_91149).Append(Constants.O_45511);
                                    }
                                    // This break leaves the whole switch, not just the if. Without
                                    // it, the continuation text at the next statement would be
                                    // appended after the current-month text.
                                    break;
                                }
                            }
                            // Reached when the scrip is not a currency scrip master or its expiry
                            // differs from O_62352. The layout matches the current-month one minus
                            // the trailing marker.
                            mainGraphSetUp = mainGraphSetUp.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008).Append(this.GetTimeInterval()).Append('@').Append(this.GetScaleValue().ToString(Constants.O_42001)).Append(Constants.O_1008).Append(this.GetTimePeriod()).Append(Constants.O_1008).Append(setupInformation);
                        }
                        else  //normal setup
                        {
                            mainGraphSetUp = mainGraphSetUp.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008).Append(this.GetTimeInterval()).Append('@').Append(this.GetScaleValue().ToString(Constants.O_41992)).Append(Constants.O_1008).Append(this.GetTimePeriod()).Append(Constants.O_1008).Append(setupInformation);
                        }
                        break;
                }
                // On a non-UI thread the title update is posted to the control's thread and no tab
                // name is appended. On the UI thread the title is not updated here, but the tab
                // name may be appended.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.UpdateGraphSymbolTitle();
                    }));
                }
                else
                {
                    // The graph base container is expected three Parent levels up. A missing
                    // ancestor throws, and the catch below turns that into an empty result.
                    var mdiContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                    if (mdiContainer != null)
                    {
                        // The tab name is added only when the container has a ChartBookControl or
                        // a cbw.
                        if (GeneralMethods.IsNotObjectNull(mdiContainer.ChartBookControl) || GeneralMethods.IsNotObjectNull(mdiContainer.cbw))
                        {
                            var nameOfTab = this.GetTabName();
                            // For example, with a tab name of T the string ends with O_1008
                            // followed by T.
                            mainGraphSetUp = mainGraphSetUp.Append(Constants.O_1008 + nameOfTab);
                        }
                    }
                }
                return mainGraphSetUp.ToString();
            }
            catch (Exception ext)
            {
                // On any failure the partly built string is discarded and the method returns an
                // empty string.
                GeneralEvents.OccuredException(GeneralEvents.Reference, this, $@"Issue on Graph Commands GraphSetupCommand() ""::ext:: unable to Load Graph Information""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps eight specific instrument identifiers to fixed setup commands and returns true once
        /// a command is issued. A null identifier is never matched and returns false.
        /// </summary>
        private bool ApplyKnownSetup(string instrumentIdentifier)
        {
            try
            {
                if (instrumentIdentifier != null)
                {
                    switch (instrumentIdentifier)
                    {
                        case Constants.O_28275:
                            this.GraphSetupCommand(Constants.O_91233);
                            return true;
                        case Constants.O_91181:
                            this.GraphSetupCommand(Constants.O_91246);
                            return true;
                        case Constants.O_91186:
                            this.GraphSetupCommand(Constants.O_91259);
                            return true;
                        case Constants.O_91191:
                            this.GraphSetupCommand(Constants.O_36342);
                            return true;
                        case Constants.O_91202:
                            this.GraphSetupCommand(Constants.O_91272);
                            return true;
                        case Constants.O_91215:
                            this.GraphSetupCommand(Constants.O_62003);
                            return true;
                        case Constants.O_91222:
                            this.GraphSetupCommand(Constants.O_62010);
                            return true;
                        case Constants.O_18818:
                            this.GraphSetupCommand(Constants.O_86170);
                            return true;
                    }
                }

                // Any other identifier returns false, which makes BuildMainGraphSetup fall back to
                // BuildDefaultGraphSetup.
                return false;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, this, $@"Issue on graph commands GraphSetupCommand() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
                // An exception from GraphSetupCommand is logged and reported as no match.
                return false;
            }
        }

        /// <summary>
        /// Builds a minimal setup string when no scrip master or known setup applies. Data types
        /// other than Intraday, History and Exclusively yield an empty string.
        /// </summary>
        private string BuildDefaultGraphSetup()
        {
            try
            {
                var setup = GeneralMethods.GetStringBuilder();
                switch (GlobalVariableRepository.GetGraphDataType(MainGraph))
                {
                    case Constants.GraphDataType.Intraday:
                        // The symbol name fills both the symbol slot and the instrument identifier
                        // slot, because no scrip master supplies an identifier on this path.
                        setup.Append(this.GetSymbolName()).Append(Constants.O_45508).Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append(Constants.O_41806).Append(this.GetSymbolName()).Append(Constants.O_45511);
                        break;
                    case Constants.GraphDataType.History:
                    case Constants.GraphDataType.Exclusively:
                        // History and Exclusively get only segment.symbol followed by O_1008, with
                        // no interval, scale or period.
                        setup.Append(GeneralMethods.GetExchangeSegment(MainGraph.Exchange)).Append('.').Append(this.GetSymbolName()).Append(Constants.O_1008);
                        break;
                }
                return setup.ToString();
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, this, Constants.O_91296 + ext.Message + Constants.O_1008 + ext.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts an average-type label to the enum. Each type has two accepted text keys,
        /// matched by exact case-sensitive string comparison. Null, unknown text and exceptions all
        /// give Exponential.
        /// </summary>
        private static Constants.AverageType GetAverageType(string averageTypeText)
        {
            try
            {
                if (averageTypeText != null)
                {
                    switch (averageTypeText)
                    {
                        case Constants.O_33378:
                        case Constants.O_24225:
                            return Constants.AverageType.Exponential;
                        case Constants.O_35922:
                        case Constants.O_35861:
                            return Constants.AverageType.Simple;
                        case Constants.O_35925:
                        case Constants.O_35884:
                            return Constants.AverageType.Weighted;
                        case Constants.O_35928:
                        case Constants.O_35905:
                            return Constants.AverageType.WilderSmoothing;
                        case Constants.O_35931:
                        case Constants.O_5469:
                            return Constants.AverageType.Time;
                    }
                }

                return Constants.AverageType.Exponential;
            }
            catch (Exception ext)
            {
                // The method is static, so the exception is reported with a null sender instead of
                // this.
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands BeginWrittenContent1() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
                return Constants.AverageType.Exponential;
            }
        }

        /// <summary>
        /// Used to Fetch Graph Id, Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Graph Id as string.</returns>
        private string GetGraphIdAt(int x, int y)
        {
            try
            {
                // A point outside auk returns an empty string before any designer is checked.
                if (!this.auk.Contains(x, y))
                {
                    return string.Empty;
                }
                // Designers are tested in dictionary enumeration order. If two active bounds
                // overlap the point, the first one enumerated wins.
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    // The designer named O_33713 is never returned by this lookup, even when it
                    // covers the point.
                    if (graphDesigner.Name.Equals(Constants.O_33713))
                    {
                        continue;
                    }
                    // Inactive designers are skipped, so a point inside only inactive graphs gives
                    // an empty string.
                    if (!graphDesigner.IsActive())
                    {
                        continue;
                    }
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains(x, y))
                    {
                        continue;
                    }
                    return graphDesigner.Name;
                }
                return string.Empty;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands GraphInfo() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used to Fetch Graph Id, Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Graph Id as string.</returns>
        private string GetGraphIdAtPosition(float x, float y)
        {
            try
            {
                // Casting float to int truncates toward zero, so (10.9, 5.2) is tested as (10, 5)
                // and -0.5 becomes 0. The filtering and order then match GetGraphIdAt.
                if (!this.auk.Contains((int)x, (int)y))
                {
                    return string.Empty;
                }
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    if (graphDesigner.Name.Equals(Constants.O_33713))
                    {
                        continue;
                    }
                    if (!graphDesigner.IsActive())
                    {
                        continue;
                    }
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains((int)x, (int)y))
                    {
                        continue;
                    }
                    return graphDesigner.Name;
                }
                return string.Empty;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands GraphInfo() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used to Fetch Graph Name of Title-Bar, Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Graph Name of Title-Bar as string.</returns>
        private string GetGraphTitleAt(int x, int y)
        {
            try
            {
                // Outside auk this returns null. After a logged exception the method returns an
                // empty string, so callers must handle both values.
                if (!this.auk.Contains(x, y))
                {
                    return null;
                }
                // Unlike GetGraphIdAt, this scan does not skip the designer named O_33713. Only
                // inactive ones are skipped.
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    if (!graphDesigner.IsActive())
                    {
                        continue;
                    }
                    // The title is computed for each active designer before its bounds are tested.
                    var windowText = this.GetGraphTitle(graphDesigner.WindowText);
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains(x, y))
                    {
                        continue;
                    }
                    // When the title is null or empty, the designer's Name is returned in its
                    // place.
                    if (windowText == null || windowText.Length == 0)
                    {
                        return graphDesigner.Name;
                    }
                    else
                    {
                        return windowText;
                    }
                }
                return null;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands GraphInfo() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used to Fetch Instrument, Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Instrument as string.</returns>
        private string GetInstrumentAt(int x, int y)
        {
            try
            {
                // Returns null when the point is outside auk or no main graph covers it, and an
                // empty string after an exception.
                if (!this.auk.Contains(x, y))
                {
                    return null;
                }
                // Checks are bounds first, then main graph. Activity is not checked, so an
                // inactive main graph can still supply the instrument.
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains(x, y))
                    {
                        continue;
                    }
                    if (!graphDesigner.IsMainGraph())
                    {
                        continue;
                    }
                    var name = graphDesigner.Instrument;
                    if (name != null)
                    {
                        // An instrument equal to O_5154 is reported as O_1792. Every other
                        // instrument, including null, is returned as stored.
                        if (name.Equals(Constants.O_5154))
                        {
                            return Constants.O_1792;
                        }
                    }
                    return graphDesigner.Instrument;
                }
                return null;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands Instrument() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used to Fetch Graph name , Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Graph name as string.</returns>
        private string GetActiveGraphNameAt(int x, int y)
        {
            try
            {
                // Same filter as GetInstrumentAt, plus an activity check. The result is the
                // designer's Name rather than its Instrument.
                if (!this.auk.Contains(x, y))
                {
                    return null;
                }
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains(x, y))
                    {
                        continue;
                    }
                    if (!graphDesigner.IsMainGraph())
                    {
                        continue;
                    }
                    if (!graphDesigner.IsActive())
                    {
                        continue;
                    }
                    var name = graphDesigner.Instrument;
                    if (name != null)
                    {
                        // The O_5154 case still returns O_1792 instead of a graph name.
                        if (name.Equals(Constants.O_5154))
                        {
                            return Constants.O_1792;
                        }
                    }
                    return graphDesigner.Name;
                }
                return null;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands InstrumentName() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves a tag to the owning designer's Name. When GetGraphDesignerByTag finds nothing,
        /// the input is returned unchanged. There is no exception handling here.
        /// </summary>
        public string GetBaseHostGraphName(string HostGraphName)
        {
            var returnHostGraphName = HostGraphName;
            var graphDesignerObjByTag = this.GetGraphDesignerByTag(returnHostGraphName);
            if(graphDesignerObjByTag != null)
            {
                returnHostGraphName = graphDesignerObjByTag.Name;
            }

            return returnHostGraphName;
        }

        /// <summary>
        /// Used to Fetch Instrument Identifier, Based on Co-ordinates.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <returns>Returns Instrument Identifier as string.</returns>
        private string GetInstrumentIdAt(int x, int y)
        {
            try
            {
                // The filter matches GetInstrumentAt: inside auk, inside the bounds and a main
                // graph, with no activity check.
                if (!this.auk.Contains(x, y))
                {
                    return null;
                }
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    var controlBounds = graphDesigner.Bounds;
                    if (!controlBounds.Contains(x, y))
                    {
                        continue;
                    }
                    if (!graphDesigner.IsMainGraph())
                    {
                        continue;
                    }
                    var name = graphDesigner.Instrument;
                    if (name != null)
                    {
                        if (name.Equals(Constants.O_5154))
                        {
                            return Constants.O_1792;
                        }
                    }
                    // Returns the designer's Name, so apart from the O_5154 mapping the result
                    // matches the designer name and not the Instrument property.
                    return graphDesigner.Name;
                }
                return null;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands InstrumentId() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used to Fetch Graph Id, Based on TabId.
        /// </summary>
        /// <param name="tabId">TabId.</param>
        /// <returns>Returns Graph Id as string.</returns>
        private string GetGraphNameFromTabId(int tabId)
        {
            try
            {
                // Returns the first designer in enumeration order whose TabId equals tabId.
                foreach (var graphDesigner in this.graphInstContainer.Values)
                {
                    if (graphDesigner.TabId == tabId)
                    {
                        return graphDesigner.Name;
                    }
                }
                // No matching tab gives null. An exception during the scan gives an empty string
                // after it is logged.
                return null;
            }
            catch (Exception ext)
            {
                GeneralEvents.OccuredException(GeneralEvents.Reference, null, $@"Issue on graph commands GetGraphNameFromTabId() ""::ext:: ""::{ext.Message}::""::{ext.StackTrace}");
            }
            return string.Empty;
        }
    }
}
