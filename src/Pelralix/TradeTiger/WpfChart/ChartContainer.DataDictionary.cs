using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;

namespace Pelralix.TradeTiger.WpfChart
{
    // GraphKey (the chart's key, over the graphKey field); BuildDataDictionary, which reads a study's StudyName and
    // ResultData: it lays out the rows of a price/study readout dictionary, which the crosshair window and the data
    // window (DataWindow.UpdateDataPoints, dicDataWindow) show.
    public partial class ChartContainer
    {
        public GraphKey GraphKey
        {
            get { return this.graphKey; }
            set { this.graphKey = value; }
        }

        /// <summary>
        /// Function to work showing data on Cross Hair Window
        /// </summary>
        /// <param name="dic"></param>
        public void BuildDataDictionary(Dictionary<string, CrossHairData> dic)
        {
            try
            {
                dic.Clear();

                switch (this.GraphKey.GraphDataType)
                {
                    case GraphDataType.DATA_EOD:
                        dic.Add("Date", new CrossHairData { Field = "Date", Value = "" });
                        break;
                    case GraphDataType.DATA_TICK:
                        dic.Add("Time", new CrossHairData { Field = "Time", Value = "" });
                        break;
                    case GraphDataType.DATA_INTRADAY:
                        dic.Add("Time", new CrossHairData { Field = "Time", Value = "" });
                        dic.Add("Date", new CrossHairData { Field = "Date", Value = "" });
                        break;
                    case GraphDataType.EVENT_BAR:
                        break;
                    case GraphDataType.EVENT_VOLUME:
                        break;
                    default:
                        break;
                }

                dic.Add("Open", new CrossHairData { Field = "Open", Value = "" });
                dic.Add("High", new CrossHairData { Field = "High", Value = "" });
                dic.Add("Low", new CrossHairData { Field = "Low", Value = "" });

                dic.Add("Close", new CrossHairData { Field = "Close", Value = "" });
                dic.Add("Volume", new CrossHairData { Field = "Volume", Value = "" });

                foreach (KeyValuePair<string, IStudy> kvp in this.DicStudies)
                {
                    // The last character of the study key is used as a suffix to tell instances
                    // apart, so the key must be non-empty. Example: a study key ending in "2" with
                    // a result named "Signal" gives the key "Signal2", shown as "Signal 2".
                    string suffix = kvp.Key.Substring(kvp.Key.Length - 1, 1);

                    // OHLC and BAR studies are skipped because their values are already covered by
                    // the Open, High, Low and Close rows.
                    if (!kvp.Value.StudyName.Equals("OHLC", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!kvp.Value.StudyName.Equals("BAR", StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (string key in kvp.Value.ResultData.Keys)
                            {
                                if (key.Equals("Line", StringComparison.OrdinalIgnoreCase) || key.Equals("Up", StringComparison.OrdinalIgnoreCase)
                                    || key.Equals("Down", StringComparison.OrdinalIgnoreCase) || key.Equals("Left", StringComparison.OrdinalIgnoreCase)
                                    || key.Equals("Right", StringComparison.OrdinalIgnoreCase) || key.Equals("Forecast", StringComparison.OrdinalIgnoreCase))
                                {
                                    // All studies share a single "Line :" row, and only the first
                                    // study that has a Line result sets its head.
                                    if (key.Equals("Line", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!dic.ContainsKey("Line :"))
                                        {
                                            dic.Add("Line :", new CrossHairData { Field = "Line :", Value = "", ActualKey = key + suffix });
                                        }
                                    }
                                    else if (!dic.ContainsKey(key))
                                    {
                                        dic.Add(key, new CrossHairData { Field = key, Value = "", ActualKey = key + suffix });
                                    }
                                }
                                else
                                {
                                    // This check keeps Dictionary.Add from throwing when two
                                    // studies produce the same key and suffix.
                                    if (!dic.ContainsKey(key + suffix))
                                    {
                                        dic.Add(key + suffix, new CrossHairData { Field = key + " " + suffix, Value = "", ActualKey = key + suffix });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseSendExceptionMessage(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Module.Name, ex);
            }
        }
    }
}
