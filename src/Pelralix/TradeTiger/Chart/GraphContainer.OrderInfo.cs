/*
 * Builds chart-driven orders and saves or loads chart state. FetchOrderInfoNew creates an order
 * through OrderFactory. When target/stop levels are enabled, it fills trigger and bracket prices
 * from the first TARGET_1, TARGET_2 and STOPLOSS drawing tools, then lets the buy/sell stop-loss
 * flags override them, with SetBracketPrice doing every bracket write. SaveGraphTemplate and
 * SerializeGDataChrtFormat write XML snapshots of the container and its graphs with XmlSerializer,
 * overwriting the target file. LoadGraphDataFromFile resets the graph through GraphManager, then
 * parses a comma-separated file into GraphDataItems, updating ChartProperties from each row. Each
 * public method catches and logs its own exceptions, and the two that return values return null on
 * failure.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using Global = Pelralix.TradeTiger.Global;
using DataModel = Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Xceed.Zip;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Contains a GraphDesigner control.
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns the order, or null if anything throws, for example when there are no data points
        /// or a target tool is not a Target1New. The factory is always asked for a CNC order and
        /// ProductType is then replaced with productType, so the factory's choice depends only on
        /// segment and advOrderType. Without IsTargetStopLevelEnabled, the order comes back with
        /// only ProductType and IsSAM set here, and OrderType is not assigned.
        /// </summary>
        public IOrder FetchOrderInfoNew(BuySellType orderType, AdvOrderType advOrderType, ProductType productType, bool isSAM = false)
        {
            try
            {
                var currency = "";
                if (iscurrency == true)
                {
                    currency = "_CUR";
                }
                IOrder order = null;
                order = OrderFactory.Create(this.ChartProperties.Exchange.Segment, advOrderType, null, ProductType.CNC);
                order.ProductType = productType;
                order.IsSAM = isSAM;
                if (this.IsTargetStopLevelEnabled)
                {
                    Target1New t1 = null;
                    Target1New t2 = null;
                    Target1New tsl = null;
                    order.GraphTargetId = this.ContainerId;
                    order.OrderType = orderType;
                    TickDetail tdOld = new TickDetail();
                    // Last() throws on an empty series, which lands in the catch and yields null.
                    tdOld.CurrPrice = Convert.ToDecimal(this.graphDesigner.ChartData.DataPoints.Last().Price.ToString());

                    tdOld.T1 = Convert.ToDecimal(this.High.ToString());
                    tdOld.T2 = Convert.ToDecimal(this.Low.ToString());

                    // Only the first tool of each type counts, and the hard cast throws if that
                    // tool is not a Target1New.
                    if (this.lstTools.Count(c => c.ToolDrawingType == DrawingTools.TARGET_1) > 0)
                        t1 = (Target1New)this.lstTools.FirstOrDefault(c => c.ToolDrawingType == DrawingTools.TARGET_1);
                    if (this.lstTools.Count(c => c.ToolDrawingType == DrawingTools.TARGET_2) > 0)
                        t2 = (Target1New)this.lstTools.FirstOrDefault(c => c.ToolDrawingType == DrawingTools.TARGET_2);
                    if (this.lstTools.Count(c => c.ToolDrawingType == DrawingTools.STOPLOSS) > 0)
                        tsl = (Target1New)this.lstTools.FirstOrDefault(c => c.ToolDrawingType == DrawingTools.STOPLOSS);

                    // order1 is null when the factory did not build a BracketOrder.
                    // SetBracketPrice then does nothing, so only TriggerPrice changes.
                    var order1 = order as BracketOrder;

                    // Whenever t2 exists, its Y becomes the trigger price, and t1 and tsl decide
                    // the bracket fields. Example: a Buy TargetStoploss with t1 at 105, t2 at 100
                    // and no stop-loss tool gives trigger 100, target 0, stoploss 105 and trailing
                    // 0.
                    if (t2 != null)
                    {
                        if (t1 == null && tsl == null)
                        {
                            order.TriggerPrice = Convert.ToDecimal(t2.Y.ToString());

                            SetBracketPrice(order1, 0, 0, 0);
                        }
                        else if (t1 != null && tsl == null)
                        {
                            // With t1 but no tsl, only TargetStoploss orders get bracket values,
                            // and other advanced types keep whatever the factory set. Buy puts t1
                            // into the stoploss and Sell into the target. The two-argument call
                            // also clears the trailing stoploss.
                            if (orderType == BuySellType.Buy && advOrderType == AdvOrderType.TargetStoploss)
                            {
                                SetBracketPrice(order1, 0, Convert.ToDecimal(t1.Y.ToString()));
                            }
                            else if (orderType == BuySellType.Sell && advOrderType == AdvOrderType.TargetStoploss)
                            {
                                SetBracketPrice(order1, Convert.ToDecimal(t1.Y.ToString()), 0);

                            }
                            order.TriggerPrice = Convert.ToDecimal(t2.Y.ToString());
                        }
                        else if (tsl != null && t1 == null)
                        {
                            order.TriggerPrice = Convert.ToDecimal(t2.Y.ToString());

                            // tsl alone goes to the trailing stoploss, with target and stoploss
                            // zeroed.
                            SetBracketPrice(order1, 0, 0, Convert.ToDecimal(tsl.Y.ToString()));
                        }
                        else if (t1 != null && t2 != null && tsl != null)
                        {
                            // With all three tools, t1 fills the stoploss for Buy and the target
                            // for Sell, as in the t1-only branch, and tsl fills the trailing
                            // stoploss.
                            if (orderType == BuySellType.Buy)
                            {
                                SetBracketPrice(order1, 0, Convert.ToDecimal(t1.Y.ToString()), Convert.ToDecimal(tsl.Y.ToString()));
                                order.TriggerPrice = Convert.ToDecimal(t2.Y.ToString());
                            }
                            else
                            {
                                SetBracketPrice(order1, Convert.ToDecimal(t1.Y.ToString()), 0, Convert.ToDecimal(tsl.Y.ToString()));
                                order.TriggerPrice = Convert.ToDecimal(t2.Y.ToString());
                            }
                        }
                    }

                    // Runs only when no target tool exists at all. If t2 is missing but t1 or tsl
                    // is drawn, neither block assigns prices and the factory values stay.
                    if (t2 == null && t1 == null && tsl == null)
                    {
                        order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                        SetBracketPrice(order1, 0, 0, 0);
                    }

                    // Both switches below can override the tool-derived prices with
                    // tdOld.TriggerPrice, and for MIS they also zero the bracket. For CNC, the
                    // flag of the order's own side triggers the reset when true. For MIS, the
                    // opposite side's flag triggers it when false.
                    switch (order.ProductType)
                    {
                        case ProductType.CNC:
                            {
                                bool isValid = false;
                                if (orderType == BuySellType.Buy)
                                    isValid = buyStopLossFlag;
                                else
                                    isValid = sellStopLossFlag;

                                if (isValid)
                                {
                                    order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                }
                            }
                            break;
                        case ProductType.MIS:
                            {
                                bool isValid = false;
                                if (orderType == BuySellType.Buy)
                                    isValid = sellStopLossFlag;
                                else
                                    isValid = buyStopLossFlag;

                                if (!isValid)
                                {
                                    order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                    SetBracketPrice(order1, 0, 0, 0);
                                }

                            }
                            break;
                    }

                    // Repeats the same checks keyed on order side, so CNC and MIS get the same
                    // outcome twice. Its else branches also apply the own-side flag to every
                    // product type other than MIS, which the first switch does not cover. Example:
                    // a Buy MIS with sellStopLossFlag false ends with tdOld's trigger and with
                    // target, stoploss and trailing all 0, even when t2 was drawn.
                    switch (orderType)
                    {
                        case BuySellType.Buy:
                            {
                                if (productType == ProductType.MIS)
                                {
                                    bool isValid = false;
                                    isValid = sellStopLossFlag;

                                    if (!isValid)
                                    {
                                        order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                        // The two-argument call also zeroes the trailing stoploss
                                        // through the default parameter.
                                        SetBracketPrice(order1, 0, 0);
                                    }
                                }
                                else
                                {
                                    if (buyStopLossFlag)
                                    {
                                        order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                    }
                                }
                            }
                            break;

                        case BuySellType.Sell:
                            {
                                if (productType == ProductType.MIS)
                                {
                                    if (!buyStopLossFlag)
                                    {
                                        order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                        SetBracketPrice(order1, 0, 0);
                                    }
                                }
                                else
                                {
                                    if (sellStopLossFlag)
                                    {
                                        order.TriggerPrice = Convert.ToDecimal(tdOld.TriggerPrice.ToString());
                                    }
                                }
                            }
                            break;
                    }
                }
                return order;
            }
            catch (Exception ex)
            {
                // Failures are logged under the FetchTradeData prefix.
                LogError(GeneralEvents.Reference, this, "FetchTradeData: " + Helpers.ToString(ex));
                return null;
            }
        }

        /// <summary>
        /// The null guard lets callers pass the result of an as-cast directly. All three fields are
        /// overwritten on each call, so callers that omit the third argument clear the trailing
        /// stoploss.
        /// </summary>
        private static void SetBracketPrice(IBracketOrder order1, decimal targetPrice, decimal stoplossPrice, decimal trailingStoplossPrice = 0)
        {
            if (order1 == null)
                return;
            order1.TargetPrice = targetPrice;
            order1.StoplossPrice = stoplossPrice;
            order1.TrailingStoplossPrice = trailingStoplossPrice;
        }

        /// <summary>
        /// An empty name skips saving silently. A null name throws inside the outer try and is
        /// logged with no source object.
        /// </summary>
        public void SaveGraphTemplate(string fileName)
        {
            try
            {
                if (fileName.Length > 0)
                {
                    try
                    {
                        // The day count passed is GetNoOfDays over the data range plus one. The
                        // version text and the last three flags are fixed values.
                        GraphTemplate oGraphTemplate = new GraphTemplate(this.ChartProperties.GraphForeColor, this.GraphIntervalType, this.ChartProperties.BackgroundColor, this.GraphInstance, this.azc, this.atf, this.atg, ChartHelper.GetNoOfDays(this.ChartDataInfo.FromDate, this.ChartDataInfo.ToDate, this.ChartProperties.Exchange) + 1, this.IsLoadChartContainer, ChartSettings.Current.Decimalpoints,
                             this.ChartTimeCorrectionMins, this.ChartWeekStartDate, this.IsTradeLevelEnabled, this.bdo.Checked, "1.2.9.1", true, true, true)
                        {
                            EnableContinousData = this.ContinousData
                        };
                        // Set from bdo.Checked, the same checkbox value already given to the
                        // constructor.
                        oGraphTemplate.IsTargetStopLevelEnabled = bdo.Checked;
                        // Adds one GraphObject per designer in graphInstContainer, in the
                        // collection's enumeration order. Pen colors, widths and alpha are stored
                        // as separate values.
                        foreach (GraphDesigner oGraphDesigner in this.graphInstContainer.Values)
                        {
                            // The stored symbol is the key from GetSymbolKey, not the raw
                            // SecurityCode.
                            string Symbol1 = this.GetSymbolKey(oGraphDesigner.SecurityCode);
                            GraphObject oGraphObject = new GraphObject(oGraphDesigner.ExchangeName, oGraphDesigner.ExchangeInstrumentKey, oGraphDesigner.isGraphVisible, oGraphDesigner.isVisibleInTemplate, oGraphDesigner.GraphType,
                                                                Symbol1, oGraphDesigner.ExchangeToken, oGraphDesigner.TradeVolume, oGraphDesigner.Product,
                                                                oGraphDesigner.UpPen.Color, oGraphDesigner.DownPen.Color, oGraphDesigner.isVisible,
                                                                oGraphDesigner.UpPen.Width, oGraphDesigner.DownPen.Width, oGraphDesigner.UpPen.Color.A, oGraphDesigner.DownPen.Color.A, null, 0, 0, oGraphDesigner.changeInHeight);
                            oGraphTemplate.arr_New.Add(oGraphObject);
                        }

                        // FileMode.Create truncates an existing file before writing, so an
                        // exception during serialization can leave a partial file. The inner catch
                        // logs it with this container as the source.
                        using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(GraphTemplate));
                            xmlSerializer.Serialize(stream, oGraphTemplate);
                            stream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(GeneralEvents.Reference, this, ex.Message + ": StackTrace =>" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(GeneralEvents.Reference, null, "SaveGraphTemplate: " + ex.Message + ": StackTrace =>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The snapshot comes from GetGdataChrtInfo applied to the passed container, which need not
        /// be this one. The file is created or truncated first. Errors are logged and swallowed, so
        /// callers get no failure signal.
        /// </summary>
        public void SerializeGDataChrtFormat(GraphContainer oGraphContainer, string GDFileName)
        {
            try
            {
                GDataChrtFormat oGDataChrtFormat = this.GetGdataChrtInfo(oGraphContainer);
                using (Stream stream = File.Open(GDFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(GDataChrtFormat));
                    xmlSerializer.Serialize(stream, oGDataChrtFormat);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                LogError(GeneralEvents.Reference, this, "SerializeGDataChrtFormat: " + ex.Message + ": StackTrace =>" + ex.StackTrace);
            }
        }

        /// <summary>
        /// RebootGraph runs before the file is read, so the chart is reset even if the file is
        /// missing or malformed. Any error returns null and discards rows already parsed. An empty
        /// or header-only file gives an empty list and leaves ChartProperties untouched.
        /// </summary>
        public List<Global::GraphDataItem> LoadGraphDataFromFile(string filePath)
        {
            try
            {
                List<Global::GraphDataItem> lstGraphDataItem = new List<Global::GraphDataItem>();
                GraphManager.Instance.RebootGraph(this, this.ChartProperties, false, null);
                string[] graphDataFromCsv = File.ReadAllLines(filePath);
                string[] data = null;
                // Row 0 is treated as a header and skipped, and column 0 of each row is never
                // read.
                for (int i = 0; i < graphDataFromCsv.Length; i++)
                {
                    if (i > 0)
                    {
                        // A plain comma split with no quoting. Each row needs at least ten fields
                        // or indexing throws and the whole load fails, and a blank line fails the
                        // same way. Numeric conversions use the current culture.
                        data = graphDataFromCsv[i].Split(new char[] { ',' });
                        GraphDataItem item = new GraphDataItem();
                        // A substring test over the whole row picks the format. Rows containing
                        // "OI" are read as intraday, with Open kept as text and open interest in
                        // column 3, and set load serial 1. Other rows are read as daily with
                        // serial 0.
                        if (graphDataFromCsv[i].Contains("OI"))
                        {
                            item.Price = Convert.ToSingle(data[1]);
                            item.Open = data[2];
                            item.OI = Convert.ToSingle(data[3]);
                            item.Volume = Convert.ToDecimal(data[4]);
                            item.Price_High = Convert.ToDouble(data[5]);
                            item.Price_Low = Convert.ToDouble(data[6]);
                            item.Price_Open = Convert.ToDouble(data[7]);
                            item.Price_Close = Convert.ToDouble(data[8]);
                            // These ChartProperties fields are overwritten on every row. The last
                            // row therefore decides tick type, interval and load serial, and a
                            // file mixing both formats ends with the last row's settings.
                            this.ChartProperties.OldLastValOpen = data[9];
                            lstGraphDataItem.Add(item);
                            this.ChartProperties.LastReceivedTickNo = Global.Constants.GraphDataType.FINO2;
                            this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                            this.ChartProperties.GraphDataLoadSerial = 1;
                        }
                        else
                        {
                            item.Price = Convert.ToSingle(data[1]);
                            item.Price = Convert.ToSingle(data[2]);
                            item.Price = Convert.ToSingle(data[3]);
                            item.Volume = Convert.ToDecimal(data[4]);
                            item.Price_High = Convert.ToDouble(data[5]);
                            item.Price_Low = Convert.ToDouble(data[6]);
                            item.Price_Open = Convert.ToDouble(data[7]);
                            item.Price_Close = Convert.ToDouble(data[8]);
                            this.ChartProperties.OldLastValOpen = data[9];
                            lstGraphDataItem.Add(item);
                            this.ChartProperties.LastReceivedTickNo = Global.Constants.GraphDataType.FIN1;
                            this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
                            this.ChartProperties.GraphDataLoadSerial = 0;

                        }
                        // OldTime copies OldLastValOpenTime, which this loop does not assign.
                        this.ChartProperties.OldTime = this.ChartProperties.OldLastValOpenTime;
                    }
                }
                return lstGraphDataItem;
            }
            catch (Exception ex)
            {
                LogError(GeneralEvents.Reference, null, "LoadGraphDataFromFile: " + ex.Message + ": StackTrace =>" + ex.StackTrace);
                return null;
            }
        }
    }
}
