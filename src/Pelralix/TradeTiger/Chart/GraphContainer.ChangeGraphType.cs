/*
 * Switches the chart to a new chart type, which is given by name. For studies held in
 * graphInstContainer (keyed by study ID), it rebuilds their data through GraphDataBuilder and sets
 * the matching menu check marks. Which branch runs depends on the type: candlestick and bar
 * refresh the delivery studies, the overlay type refreshes the volatility and put/call studies,
 * Market resets the interval fields, and fair value currency rebuilds the currency studies. After
 * any branch, the fair value study is replaced if its kind no longer fits
 * GraphDataInfo.GraphDataType. All exceptions end in the outer catch, which shows them in a
 * message box.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The type is compared with Enum.GetName of ChartType using string.Equals, so it must
        /// spell a member name exactly, with the same case. A null type throws at the first
        /// comparison and goes to the outer catch. The candlestick, bar and overlay branches pass
        /// callPlotGraph to GraphDataBuilder; the fair value currency branch always passes false.
        /// </summary>
        private void ChangeGraphType(string type, Boolean callPlotGraph = false)
        {
            try
            {
                // This check is separate from the branch chain below. It only ever sets iscurrency
                // to true, so any other type leaves the flag as it was.
                if (type.Equals(Enum.GetName(typeof(ChartType), ChartType.FairValueCurrency))
                    || type.Equals(Enum.GetName(typeof(ChartType), ChartType.FairValueCurrencyHollow)))
                {
                    iscurrency = true;
                }
                if (type.Equals(Enum.GetName(typeof(ChartType), ChartType.CandleStick))
                    || type.Equals(Enum.GetName(typeof(ChartType), ChartType.BarChart)))
                {
                    // The CDP study is switched off only on a DAILY interval, and only when it is
                    // in the container.
                    if (this.GraphIntervalType == WinFormChartConstant.GraphIntervalType.DAILY)
                    {
                        if (graphInstContainer.ContainsKey(Constants.STUDY_ID_CDP))
                        {
                            this.EnableCDPStudy(null, false);
                        }
                    }
                    // This chain rebuilds at most one delivery study. When both are present, only
                    // the percentage study is rebuilt, the same as when percentage is present
                    // alone. The quantity study is rebuilt only when percentage is absent.
                    if (((graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_PERCENTAGE)) && (graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_QUANTITY))))
                    {
                        GraphDataBuilder((graphInstContainer[Constants.STUDY_ID_DELIVERY_PERCENTAGE].StudyObject) as IStudy, callPlotGraph);
                    }
                    else if ((graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_PERCENTAGE)))
                    {
                        GraphDataBuilder((graphInstContainer[Constants.STUDY_ID_DELIVERY_PERCENTAGE].StudyObject) as IStudy, callPlotGraph);
                    }
                    else if ((graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_QUANTITY)))
                    {
                        GraphDataBuilder((graphInstContainer[Constants.STUDY_ID_DELIVERY_QUANTITY].StudyObject) as IStudy, callPlotGraph);
                    }
                    // Each delivery menu's check mark follows whether its study ID is a key in the
                    // container.
                    if (graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_PERCENTAGE))
                    {
                        mnuGraph_DeliveryPercentage.Checked = true;
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                        });
                    }
                    else
                    {
                        mnuGraph_DeliveryPercentage.Checked = false;
                    }
                    if (graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_QUANTITY))
                    {
                        mnuGraph_DeliveryQuantity.Checked = true;
                        // The as cast gives null when StudyObject is not an IStudy; the next test
                        // then skips the work.
                        IStudy studyObj = (graphInstContainer[Constants.STUDY_ID_DELIVERY_QUANTITY].StudyObject) as IStudy;
                        if (studyObj != null && ((studyObj.DataItem != null)))
                        {
                            // Both conditions must hold: ViewExtensionType must have at least one
                            // entry and lstdpGraphMaster must be non-null.
                            if (this.parentViewArgs.ViewExtensionType.ToList().Count > 0 && lstdpGraphMaster != null)
                            {
                                ThreadPool.QueueUserWorkItem(delegate
                                {
                                });
                            }
                        }
                    }
                    else
                    {
                        mnuGraph_DeliveryQuantity.Checked = false;
                    }
                    // Volatility and put/call menu items are unchecked only when their study is
                    // present. If the study is absent, its check mark is left untouched.
                    foreach (KeyValuePair<string, GraphDesigner> item in graphInstContainer)
                    {
                        if (item.Key.Equals(Constants.STUDY_ID_VOLATILITY))
                        {
                            mnuGraph_Volatility.Checked = false;
                        }
                        else if (item.Key.Equals(Constants.STUDY_ID_PCR))
                        {
                            mnuGraph_PutCallRatio.Checked = false;
                        }
                    }
                }
                else if (type.Equals(Enum.GetName(typeof(ChartType), ChartType.OverlayTechnicalIndicators)))
                {
                    // When ViewExtensionType is empty, the whole overlay branch does nothing, and
                    // the menu check marks stay as they were.
                    if (this.parentViewArgs.ViewExtensionType.ToList().Count > 0)
                    {
                        foreach (KeyValuePair<string, GraphDesigner> item in graphInstContainer)
                        {
                            if (item.Key.Equals(Constants.STUDY_ID_VOLATILITY))
                            {
                                IStudy studyObjVolatility = (graphInstContainer[item.Key].StudyObject) as IStudy;
                                if (studyObjVolatility != null)
                                {
                                    // GraphDataBuilder runs as soon as the cast succeeds, before
                                    // DataItem is checked, so a study without data is still passed
                                    // to it.
                                    GraphDataBuilder(studyObjVolatility, callPlotGraph);

                                    if (studyObjVolatility.DataItem != null)
                                    {
                                        // ViewLink gets a fresh list built from ViewExtensionType.
                                        // CompleteDataItem then receives a list copy of DataItem
                                        // along with the output of GetResultData over another copy
                                        // of it.
                                        studyObjVolatility.ViewLink = this.parentViewArgs.ViewExtensionType.ToList();
                                        int count = 0;
                                        studyObjVolatility.CompleteDataItem(studyObjVolatility.DataItem.ToList(), this.GetResultData(studyObjVolatility.DataItem.ToList().Select(x => x).ToList()));
                                        // Saved advanced options are keyed by text. ValidateData
                                        // turns each trimmed key into a result index, and a
                                        // negative index means no match. The index must also be
                                        // below ResultDataItem.Count. For example, with 10 results
                                        // an index of 9 gets the options and an index of 10 is
                                        // skipped.
                                        if (dicAdvOptions != null)
                                        {
                                            if (dicAdvOptions.IsNotNull(Constants.STUDY_ID_VOLATILITY))
                                            {
                                                if (studyObjVolatility.ResultDataItem.Count > 0)
                                                {
                                                    foreach (string value in dicAdvOptions[Constants.STUDY_ID_VOLATILITY].Keys)
                                                    {
                                                        // Each option key has its own try, so a failing
                                                        // entry shows a message and the loop goes on to the
                                                        // next key.
                                                        try
                                                        {
                                                            int startIndex = this.ValidateData(value.Trim(), string.Empty);
                                                            if (startIndex >= 0)
                                                            {
                                                                if (studyObjVolatility.ResultDataItem.Count > startIndex)
                                                                {
                                                                    studyObjVolatility.ResultDataItem[startIndex].StudyOptions = new HashOptions(dicAdvOptions[Constants.STUDY_ID_VOLATILITY][value]);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // The options are wrapped in a new HashOptions built
                                                            // from the stored entry and attached to that one
                                                            // result row.
                                                            PelralixMessageBox.Show(GeneralEvents.Reference, this, ex.Print());
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (item.Key.Equals(Constants.STUDY_ID_PCR))
                            {
                                IStudy studyObjPCR = (graphInstContainer[item.Key].StudyObject) as IStudy;
                                // Unlike the volatility path, GraphDataBuilder here is called
                                // before the null check, so it may receive a null study.
                                GraphDataBuilder(studyObjPCR, callPlotGraph);
                                if (studyObjPCR != null && ((studyObjPCR.DataItem != null)))
                                {
                                    studyObjPCR.ViewLink = this.parentViewArgs.ViewExtensionType.ToList();
                                    int count = 0;
                                    studyObjPCR.CompleteDataItem(studyObjPCR.DataItem.ToList(), this.GetResultData(studyObjPCR.DataItem.ToList().Select(x => x).ToList()));
                                    // The put/call path also requires ResultDataItem, the option
                                    // set, each result row and each stored option value to be
                                    // non-null before it assigns.
                                    if (studyObjPCR.ResultDataItem != null)
                                    {
                                        if (dicAdvOptions.IsNotNull(Constants.STUDY_ID_PCR))
                                        {
                                            if (studyObjPCR.ResultDataItem.Count > 0)
                                            {
                                                if (dicAdvOptions[Constants.STUDY_ID_PCR] != null)
                                                {
                                                    foreach (string value in dicAdvOptions[Constants.STUDY_ID_PCR].Keys)
                                                    {
                                                        try
                                                        {
                                                            // Key-to-index mapping and the range test are the
                                                            // same as in the volatility loop.
                                                            int startIndex = this.ValidateData(value.Trim(), string.Empty);
                                                            if (startIndex >= 0)
                                                            {
                                                                if (studyObjPCR.ResultDataItem.Count > startIndex)
                                                                {
                                                                    if (studyObjPCR.ResultDataItem[startIndex] != null)
                                                                    {
                                                                        if (dicAdvOptions[Constants.STUDY_ID_PCR][value] != null)
                                                                        {
                                                                            studyObjPCR.ResultDataItem[startIndex].StudyOptions = new HashOptions(dicAdvOptions[Constants.STUDY_ID_PCR][value]);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            PelralixMessageBox.Show(GeneralEvents.Reference, this, ex.Print());
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // These check marks are set after the loop and follow only whether each
                        // key is present, not whether its rebuild succeeded.
                        if (graphInstContainer.ContainsKey(Constants.STUDY_ID_VOLATILITY))
                        {
                            mnuGraph_Volatility.Checked = true;
                        }
                        else
                        {
                            mnuGraph_Volatility.Checked = false;
                        }
                        if (graphInstContainer.ContainsKey(Constants.STUDY_ID_PCR))
                        {
                            mnuGraph_PutCallRatio.Checked = true;
                        }
                        else
                        {
                            mnuGraph_PutCallRatio.Checked = false;
                        }
                        // Delivery menu items are unchecked only when their study is present;
                        // otherwise their check mark is left alone.
                        if (graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_PERCENTAGE))
                        {
                            mnuGraph_DeliveryPercentage.Checked = false;
                        }

                        if (graphInstContainer.ContainsKey(Constants.STUDY_ID_DELIVERY_QUANTITY))
                        {
                            mnuGraph_DeliveryQuantity.Checked = false;
                        }
                    }
                }
                else if (type.Equals(Enum.GetName(typeof(ChartType), ChartType.Market)))
                {
                    // The Market branch rebuilds no study. It sets the data type to MARKET and
                    // copies GraphIntervalType into GraphInterval. It also zeroes the interval
                    // mark, time interval and interval count, so any earlier interval settings are
                    // dropped.
                    this.GraphDataInfo.GraphDataType = Constants.GraphDataType.MARKET;
                    this.GraphDataInfo.GraphInterval = this.GraphDataInfo.GraphIntervalType;
                    this.GraphDataInfo.GraphIntervalMark = 0;
                    this.GraphDataInfo.GraphTimeInterval = 0;
                    this.GraphDataInfo.GraphIntervalCount = 0;
                }
                else if (type.Equals(Enum.GetName(typeof(ChartType), ChartType.FairValueCurrency))
                    || type.Equals(Enum.GetName(typeof(ChartType), ChartType.FairValueCurrencyHollow)))
                {
                    // The key is the first study other than price. When the container holds only
                    // the price study, or nothing, key is null and no study is rebuilt.
                    string key = graphInstContainer.Keys.FirstOrDefault(x => x != Constants.STUDY_ID_PRICE);
                    if (key != null)
                    {
                        if (graphInstContainer.ContainsKey(key))
                        {
                            // Each key containing the fair value currency ID as a substring is
                            // rebuilt, so several numbered or suffixed variants can be rebuilt in
                            // one pass.
                            foreach (string item in graphInstContainer.Keys)
                            {
                                if (item.Contains(Constants.STUDY_ID_FAIR_VALUE_CURRENCY))
                                {
                                    this.GraphDataBuilder((graphInstContainer[item].StudyObject) as IStudy, false);
                                }
                            }
                        }
                    }
                }

                // This step runs after every branch above, whatever the type, because the data
                // type may have changed. The Market branch, for example, has just set it.
                if (graphInstContainer.ContainsKey(Constants.STUDY_ID_FAIR_VALUE))
                {
                    IStudy studyFV = (graphInstContainer[Constants.STUDY_ID_FAIR_VALUE].StudyObject) as IStudy;
                    string FVType = null;
                    // The required fair value kind follows the data type. DAILY maps to the daily
                    // valuation ID. INTRADAY maps to the NSEFO intraday ID when the
                    // combined-protocol flag is set, and to the plain intraday ID otherwise. Any
                    // other data type maps to the fair value currency study type name.
                    switch (this.GraphDataInfo.GraphDataType)
                    {
                        case Constants.GraphDataType.DAILY:
                            {
                                FVType = Constants.LOGID_VALUATION_DAILY;
                                break;
                            }
                        case Constants.GraphDataType.INTRADAY:
                            {
                                if (ApplicationHelper.Instance.IsBSECMBL_CE_PE_COMBINEDPROTOCOL)
                                {
                                    FVType = Constants.LOGID_VALUATION_INTRADAY_NSEFO;
                                }
                                else
                                {
                                    FVType = Constants.LOGID_VALUATION_INTRADAY;
                                }
                                break;
                            }
                        default:
                            FVType = Constants.StudyType.FairValueCurrency.ToString();
                            break;
                    }
                    // The study is replaced when the required type differs from the current study's
                    // type, and the new object is written back into the container so later lookups
                    // see it.
                    if (studyFV != null && !FVType.CustEqu(studyFV.Study))
                    {
                        // The new study is made from the chosen kind, with the fair value currency
                        // study type as its second argument.
                        studyFV = StudyFactory.CreateStudy(FVType, Constants.StudyType.FairValueCurrency.ToString());
                        graphInstContainer[Constants.STUDY_ID_FAIR_VALUE].StudyObject = studyFV;
                    }
                    if (studyFV != null)
                    {
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // The message starts with a string from StringHandler, looked up by numeric ID,
                // followed by the exception's printed text.
                PelralixMessageBox.Show(GeneralEvents.Reference, this, StringHandler.Instance.GetSString(851576) + ex.Print());
            }
        }
    }
}
