/*
 * Tracks the range of records a chart shows and the vertical value range of each plotted item
 * inside it. ZoomIn and ZoomOut move only StartRecord and leave EndRecord fixed, then recompute
 * NoOfTickPlotted from the new span. setSingleMinMax (one grid) and setMinMax (every grid) walk
 * the cCanvasInfo children of the container's caption panels. They compute a per-item Min/MaxChart
 * from the visible slice, build a shared grid range for price-like items and pad the others. Both
 * min/max methods read StartRecord and EndRecord, so the range must be set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using System.Windows;
namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartDataHolder 
    {
        #region Private Members

        /// <summary>
        /// Zero-based index of the first visible record; the slicing code passes it straight to
        /// Skip.
        /// </summary>
        private int StartR;
        /// <summary>
        /// Inclusive index of the last visible record; slices take EndRecord - StartRecord + 1
        /// items.
        /// </summary>
        private int EndR;
        /// <summary>
        /// Defaults to 10 and is exposed through ReservedTickSpace; none of the methods here read
        /// it.
        /// </summary>
        private int MinTickToBeReservedInRight = 10;

        /// <summary>
        /// The each-zoom step starts at 10 and is overwritten by every successful zoom; the
        /// first-zoom value acts as the smallest span ZoomIn will still shrink.
        /// </summary>
        private int NoOfTickToBeMovedOnEachZoom = 10, NoOfTickToBeMovedOnFirstZoom = 4;

        /// <summary>
        /// Supplies the on-screen percentage, the data type, the caption panels keyed by grid
        /// position and the study lookup that all methods here depend on.
        /// </summary>
        private ChartContainer Container;
        /// <summary>
        /// Back MinChart and MaxChart; the min/max methods write their ranges to each cCanvasInfo,
        /// not to these fields.
        /// </summary>
        private float maxChart = 0, minChart = 0;
        /// <summary>
        /// Backs StudyCollection; the min/max methods look studies up in Container.DicStudies
        /// instead.
        /// </summary>
        private Dictionary<string, IStudy> DicStudy;

        #endregion
        #region Constructwors
        /// <summary>
        /// Takes the owning container, which must be non-null because its members are read at once.
        /// </summary>
        public ChartDataHolder(ChartContainer parent) {
            Container = parent;
            // StartRecord and EndRecord are both still 0 here, so NoOfTickPlotted always starts at
            // 0 until a zoom or caller sets the range.
            this.NoOfTickPlotted = (this.EndRecord - this.StartRecord) * parent.NoOfTicksOnScreenInPercentage / 100;

            // End-of-day data refuses to zoom below a span of 10 records, other data below a span
            // of 4.
            if (parent.GraphDataType == Constants.GraphDataType.EodData)
                NoOfTickToBeMovedOnFirstZoom = 10;
            else
                NoOfTickToBeMovedOnFirstZoom = 4;
            // Gives every instance its own empty study dictionary so StudyCollection is never null
            // unless a caller assigns null.
            this.StudyCollection = new Dictionary<string, IStudy>();
        }
        #endregion
        #region Public Members
        
        /// <summary>
        /// Studies held for the chart.
        /// </summary>
        public Dictionary<string, IStudy> StudyCollection
        {
            get { return this.DicStudy; }
            set { this.DicStudy = value; }
        }

        /// <summary>
        /// Minimum Y coordinate for current screen.
        /// </summary>
        public float MinChart
        {
            get { return minChart; }
            set { minChart = value; }
        }

        /// <summary>
        /// Maximum Y coordinate for current screen.
        /// </summary>
        public float MaxChart
        {
            get { return maxChart; }
            set { maxChart = value; }
        }

        /// <summary>
        /// Start record for current screen
        /// </summary>
        public int StartRecord
        {
            get { return StartR; }
            set { StartR = value; }
        }
        /// <summary>
        /// End Record for current screen
        /// </summary>
        public int EndRecord
        {
            get { return EndR; }
            set { EndR = value; }
        }

        /// <summary>
        /// Plain read/write access to the right-side reserve, 10 by default.
        /// </summary>
        public int ReservedTickSpace
        {
            get { return MinTickToBeReservedInRight; }
            set { MinTickToBeReservedInRight = value; }
        }

        /// <summary>
        /// Reads or overrides the step last stored by ZoomIn or ZoomOut; ZoomOut always recomputes
        /// it before use.
        /// </summary>
        public int NoOfTickToBeMoved
        {
            get { return NoOfTickToBeMovedOnEachZoom; }
            set { NoOfTickToBeMovedOnEachZoom = value; }
        }
        #endregion
       
        #region Public Methods
        /// <summary>
        /// This method callt to Zoom-In chart
        /// </summary>
        public bool ZoomIn() {
            try
            {
                // Example: for end-of-day data a span of 10 or less is refused, so StartRecord can
                // never pass EndRecord through this method.
                if ((this.EndRecord - this.StartRecord) <= NoOfTickToBeMovedOnFirstZoom) return false;

                // Integer arithmetic truncates: Start 0 and End 100 give a span of 100 and a move
                // of 18, while a span of 20 gives only 3.
                int tickToBeMoved = ((EndRecord - StartRecord) * 18 / 100);

                // Only the left edge moves, so the most recent record at EndRecord stays on screen
                // while zooming.
                StartRecord += tickToBeMoved;
                // The stored step is at least 5 even when the actual move was smaller (a move of 3
                // still stores 5).
                NoOfTickToBeMovedOnEachZoom = tickToBeMoved < 5? 5 : tickToBeMoved;
                // Continuing the example, the span is now 82, and with a screen percentage of 90
                // NoOfTickPlotted becomes 82 * 90 / 100 = 73.
                this.NoOfTickPlotted = (this.EndRecord - this.StartRecord) * this.Container.NoOfTicksOnScreenInPercentage / 100;
                return true;
            }
            catch (Exception generalException)
            {
               // Any failure is reported to the shared exception event and turns into a false
               // return, so callers only see success or failure.
               GeneralEvents.Reference.OnGeneralExceptions(this.GetType().FullName, generalException);
                return false;
            }
        }

        /// <summary>
        /// This method callt to Zoom-Out chart.
        /// </summary>
        public bool ZoomOut()
        {
            // StartRecord can only reach 0 through this method's clamp, so at 0 there is nothing
            // further left to reveal.
            if (this.StartRecord == 0)
                return false;

            // 22 percent of the narrowed span roughly undoes an 18 percent zoom-in: Start 18, End
            // 100 gives 82 * 22 / 100 = 18, which returns Start to 0.
            int tickToBeMoved = ((EndRecord - StartRecord) * 22 / 100);

            this.NoOfTickToBeMovedOnEachZoom = tickToBeMoved < 5 ? 5 : tickToBeMoved;
            // The move uses the clamped step of at least 5, so a small span still moves by 5, and
            // any result below 0 becomes 0.
            this.StartRecord = (this.StartRecord - this.NoOfTickToBeMovedOnEachZoom) < 0 ? 0 : this.StartRecord - this.NoOfTickToBeMovedOnEachZoom;
            this.NoOfTickPlotted = (this.EndRecord - this.StartRecord) * this.Container.NoOfTicksOnScreenInPercentage / 100;
            return true;
        }

        /// <summary>
        /// Flattens every list in the dictionary into one list of ResultValue for records with
        /// startRecord &lt; RecordNumber &lt;= endRecord + 1. For example, 10 and 20 select record
        /// numbers 11 through 21.
        /// </summary>
        public static List<float> GetCombinedResultData(Dictionary<string, List<ResultData>> dic, int startRecord, int endRecord)
        {
            List<float> data = new List<float>();
            foreach (List<ResultData> lst in dic.Values)
            {
                // The window is shifted one record up from the zero-based StartRecord/EndRecord
                // indices, so it matches RecordNumber values that count from one higher. Values
                // keep the dictionary's enumeration order and then list order.
                data.AddRange((from k in lst
                               where (k.RecordNumber > startRecord) &&
                                 (k.RecordNumber <= endRecord + 1)
                               select k.ResultValue));
            }
            return data;
        }
        /// <summary>
        /// Concatenates every list in dictionary enumeration order without filtering; an empty
        /// dictionary gives an empty list.
        /// </summary>
        public static List<ResultData> GetCombinedResultData(Dictionary<string, List<ResultData>> dic)
        {
            List<ResultData> data = new List<ResultData>();
            foreach (List<ResultData> lst in dic.Values)
            {
                data.AddRange(lst);
            }
            return data;
        }
        /// <summary>
        /// This method computes the min and max value of all the visible graph items and recalculates the
        /// minmax parameter for main values and other contents 
        /// </summary>
        public void setSingleMinMax( int gridposition   )
        {

            try
            {
                UIElementCollection l_ChildrenCol;
                // Holds the caption panel dictionary for the whole computation so the panel and
                // its children are read as one consistent set.
                lock (this.Container.DicCaptionStackPanel)
                {
                    StackPanel l_studypanel = (StackPanel)null;

                    if (this.Container.DicCaptionStackPanel.ContainsKey(gridposition))
                    {
                        l_studypanel = this.Container.DicCaptionStackPanel[gridposition];
                    }
                    else
                    {
                        // An unknown grid position is not an error; the method simply leaves every
                        // range untouched.
                        return;
                    }

                    l_ChildrenCol = l_studypanel.Children;



                    List<float> l_lstMinMax = new List<float>();
                    // Only l_lstMinMax receives values in this method, so the later tests depend
                    // on l_lstMinMax alone.
                    List<float> l_lstMinMaxOL = new List<float>();

                    /* This variable will always contain min and max value in a grid reference*/
                    float l_gridmincontent = 0;
                    float l_gridmaxcontent = 0;

                    for (int i = 0; i < l_ChildrenCol.Count; i++)
                    {

                        // Every child must be a StackPanel convertible to cCanvasInfo; anything
                        // else throws and the general handler stops the whole recalculation.
                        cCanvasInfo l_chartcontent = (cCanvasInfo)((StackPanel)l_ChildrenCol[i]);

                        // Hidden items neither update their own range nor contribute to the grid
                        // range in this pass.
                        if (l_chartcontent.ISpnlVisible == true)
                        {
                            // A child whose SCName is missing from DicStudies throws
                            // KeyNotFoundException, which also ends the pass through the catch
                            // below.
                            IStudy l_study = this.Container.DicStudies[l_chartcontent.SCName];

                            if (l_study.Study == Constants.StudyType.candleSticks)
                            {
                                // Takes records StartRecord..EndRecord inclusive; if the view
                                // extends past the data, Take just returns fewer items.
                                List<GraphDataItem> l_gdi = Prism.useful.getPrimaryGraphDataItem(l_study)
                                                            .Skip(this.StartRecord)
                                                            .Take(this.EndRecord - this.StartRecord + 1).ToList<GraphDataItem>();

                                /* We need to compare only with the array of minimum and maximum value */
                                if (l_gdi.Count > 0)
                                {

                                    // The price range spans the lowest Low to the highest High of
                                    // the visible candles, not open or close values.
                                    float l_CSMin = l_gdi.Min<GraphDataItem>(k => k.Low);
                                    float l_CSMax = l_gdi.Max<GraphDataItem>(k => k.High);
                                    // Stores the unpadded candle range on the item itself; only
                                    // the grid range below gets padding.
                                    l_chartcontent.MaxChart = l_CSMax;
                                    l_chartcontent.MinChart = l_CSMin;
                                    l_lstMinMax.Add(l_CSMin);
                                    l_lstMinMax.Add(l_CSMax);

                                    // The grid range is rebuilt from the unpadded list each time.
                                    // The padding that survives is that of the last visible
                                    // contributor reaching one of the two recomputations.
                                    if (l_lstMinMax.Count > 0 || l_lstMinMax.Count > 0)
                                    {
                                        l_gridmincontent = l_lstMinMax.Min();
                                        l_gridmaxcontent = l_lstMinMax.Max();
                                        float l_Diff = l_gridmaxcontent - l_gridmincontent;


                                        // Padding applies only when the top exceeds 1. For
                                        // example, a range of 100 to 200 becomes 200 + 100 *
                                        // movecnt at the top and 100 - 100 * movecntmin at the
                                        // bottom, while a range of 0.2 to 0.8 stays unpadded.
                                        if (l_gridmaxcontent > (float)1)
                                        {
                                            l_gridmaxcontent = (float)(l_gridmaxcontent + (l_Diff * this.movecnt));
                                            l_gridmincontent = (float)(l_gridmincontent - (l_Diff * this.movecntmin));
                                        }
                                    }
                                }

                            }
                            else if (l_study.DefaultPlotType != null)
                            {
                                // Indicator values for the visible window, selected by the plot
                                // type itself from the same start and end indices.
                                List<float> l_data = l_study.DefaultPlotType.getResultData(this.StartRecord, this.EndRecord);

                                if (l_data.Count >= 1)
                                {
                                    /* add min and max values in array list to display correcly at view */
                                    float l_Min = 0;
                                    float l_Max = 0;

                                    if (l_data.Count > 0)
                                    {
                                        l_Max = l_data.Max();
                                        l_Min = l_data.Min();
                                    }

                                    // A flat series would give a zero-height range, so it is
                                    // widened by 0.1 each way; for example, every value at 50
                                    // gives 49.9 to 50.1.
                                    if (l_Min == l_Max)
                                    {
                                        l_Min = l_Min - (float)0.1;
                                        l_Max = l_Max + (float)0.1;
                                    }

                                    l_chartcontent.MinChart = l_Min;
                                    l_chartcontent.MaxChart = l_Max;

                                    /* Compare the indicator result with non- indicator and overlap indicator only */
                                    if (l_study.DisplayType == Constants.DisplayType.overlap)
                                    {
                                        // Among indicators, only overlap items plotted as "VB"
                                        // share the price scale; every other indicator keeps its
                                        // own range.
                                        if (l_chartcontent.GPlotType.Equals("VB"))
                                        {
                                            l_lstMinMax.Add(l_Min);
                                            l_lstMinMax.Add(l_Max);
                                        }
                                    }
                                    // The count test keeps Min() and Max() from throwing on an
                                    // empty list when no candlestick or "VB" overlap has been
                                    // added yet.
                                    if (l_lstMinMax.Count > 0 || l_lstMinMaxOL.Count > 0)
                                    {
                                        l_gridmincontent = l_lstMinMax.Min();
                                        l_gridmaxcontent = l_lstMinMax.Max();
                                        float l_Diff = l_gridmaxcontent - l_gridmincontent;
                                        // Volume gets 20 percent headroom and other indicators 1
                                        // percent: a list range of 100 to 200 becomes 80 to 220
                                        // for volume but 99 to 201 otherwise.
                                        if (l_study.Study == Constants.StudyType.volume)
                                        {
                                            l_gridmaxcontent = (float)(l_gridmaxcontent + l_Diff * 0.2);
                                            l_gridmincontent = (float)(l_gridmincontent - l_Diff * 0.2);
                                        }
                                        else
                                        {
                                            l_gridmaxcontent = (float)(l_gridmaxcontent + l_Diff * 0.01);
                                            l_gridmincontent = (float)(l_gridmincontent - l_Diff * 0.01);
                                        }

                                    }
                                }
                            }
                        }
                    }

                    /* We need to iterate once more now we will have maximun and minimum of our graph area */
                    for (int i = 0; i < l_ChildrenCol.Count; i++)
                    {
                        // This pass visits every child, hidden ones included, so hidden items also
                        // receive the grid range or the extra padding.
                        cCanvasInfo l_canvasinfo = (cCanvasInfo)((StackPanel)l_ChildrenCol[i]);

                        IStudy l_chartEngine = this.Container.DicStudies[l_canvasinfo.SCName];

                        // Only candlesticks and "VB" overlaps take the shared grid range;
                        // everything else falls to the padding branch.
                        if (l_chartEngine.Study == Constants.StudyType.candleSticks ||
                            (l_chartEngine.DisplayType == Constants.DisplayType.overlap &&
                            l_canvasinfo.GPlotType.Equals("VB")))
                        {
                            {
                                // The widening changes the shared variables, so it happens at most
                                // once per call; with no contributors the range becomes -0.1 to
                                // 0.1.
                                if (l_gridmincontent == l_gridmaxcontent)
                                {
                                    l_gridmincontent -= (float)0.1;
                                    l_gridmaxcontent += (float)0.1;
                                }

                                l_canvasinfo.ChartContainerMinChart = l_gridmincontent;
                                l_canvasinfo.ChartContainerMaxChart = l_gridmaxcontent;
                            }
                        }
                        else
                        {
                            // Padding builds on the range stored by earlier calls, so repeated
                            // calls keep widening it. For example, 100 to 200 becomes 99 to 201,
                            // then 97.98 to 202.02.
                            double l_Diff1 = l_canvasinfo.ChartContainerMaxChart - l_canvasinfo.ChartContainerMinChart;

                            if (l_chartEngine.Study == Constants.StudyType.pivot)
                            {
                                // A pivot item with a zero or negative height is given a height of
                                // 1, so it is still padded by 0.01 each side.
                                l_Diff1 = (l_Diff1 > 0 ? l_Diff1 : 1);
                            }
                            float l_min1 = (float)(l_canvasinfo.ChartContainerMinChart - l_Diff1 * 0.01);
                            float l_max1 = (float)(l_canvasinfo.ChartContainerMaxChart + l_Diff1 * 0.01);

                            l_canvasinfo.ChartContainerMinChart = l_min1;
                            l_canvasinfo.ChartContainerMaxChart = l_max1;
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                // Errors are reported to the shared event and the method returns; ranges already
                // written before the failure stay as they are.
                GeneralEvents.Reference.OnGeneralExceptions(this.GetType().FullName, generalException);
            }
        }
        /// <summary>
        /// Recomputes value ranges for every grid in three passes per grid. It sets each visible
        /// item's own range from its visible data, collects the ranges of all items into price and
        /// other lists, and writes either the padded combined grid range or a 1 percent padded own
        /// range to every item.
        /// </summary>
        public void setMinMax()
        {
            try
            {
                {
                    // Enumerates the caption panel dictionary without taking the lock that
                    // setSingleMinMax holds on it.
                    foreach (KeyValuePair<int, StackPanel> l_kvp1 in this.Container.DicCaptionStackPanel)
                    {
                        /* the current stackpanel */
                        /* and the child items in it */
                        StackPanel l_studypanel;
                        l_studypanel = l_kvp1.Value;
                        UIElementCollection l_ChildrenCol;
                        l_ChildrenCol = l_studypanel.Children;

                        for (int i = 0; i < l_ChildrenCol.Count; i++)
                        {

                            // Each child must convert to cCanvasInfo as in setSingleMinMax; a bad
                            // child aborts the whole method through the catch.
                            cCanvasInfo l_chartcontent = (cCanvasInfo)((StackPanel)l_ChildrenCol[i]);

                            // Only visible items get fresh ranges; hidden ones keep whatever
                            // MinChart and MaxChart they had from earlier calls.
                            if (l_chartcontent.ISpnlVisible == true)
                            {
                                IStudy l_chartEngine = this.Container.DicStudies[l_chartcontent.SCName];
                                #region candle Sticks
                                // Uses the item's own candleSticks flag and the study's
                                // Temp_GraphDataItems, and skips the work when that list is empty.
                                if (l_chartcontent.candleSticks && l_chartEngine.Temp_GraphDataItems.Count > 0)
                                {

                                    float low = 0;
                                    float high = 0F;

                                    // Slices records StartRecord..EndRecord inclusive, the same
                                    // window the indicator branches pass to getResultData.
                                    List<GraphDataItem> l_List = l_chartEngine.Temp_GraphDataItems
                                                                .Skip(this.StartRecord)
                                                                .Take(this.EndRecord - this.StartRecord + 1).ToList<GraphDataItem>();

                                    if (l_List.Count > 0)
                                    {
                                        low = l_List.Min(h => h.Low);
                                        high = l_List.Max(h => h.High);
                                    }

                                    // If the slice was empty, or both values are zero or negative,
                                    // the previous range is kept rather than being reset to 0.
                                    if (low > 0 || high > 0)
                                    {
                                        l_chartcontent.MinChart = low;
                                        l_chartcontent.MaxChart = high;
                                    }
                                }
                                #endregion
                                else if (l_chartcontent.Default)
                                {
                                    // An item marked Default whose study has no plot type gets a 0
                                    // to 0 range, which later widening turns into a visible band.
                                    if (l_chartEngine.DefaultPlotType == null)
                                    {

                                        /* no min and max will be found so */
                                        l_chartcontent.MinChart = 0;
                                        l_chartcontent.MaxChart = 0;
                                    }
                                    else
                                    {
                                        // An empty result leaves both bounds at 0, which the
                                        // flat-series check below turns into -0.1 to 0.1.
                                        List<float> gde = l_chartEngine.DefaultPlotType
                                            .getResultData(this.StartRecord, this.EndRecord);

                                        /* add min and max values in array list to display correcly at view */
                                        float l_Min = 0;
                                        float l_Max = 0;

                                        if (gde.Count() > 0)
                                        {
                                            l_Max = gde.Max();
                                            l_Min = gde.Min();
                                        }

                                        if (l_Min == l_Max)
                                        {
                                            l_Min = l_Min - (float)0.1;
                                            l_Max = l_Max + (float)0.1;
                                        }

                                        /* Minimum and maximum  will now be stored in that respective instance 
                                         * So that we dont need to form new minmax value once our window get reform */
                                        l_chartcontent.MinChart = l_Min;
                                        l_chartcontent.MaxChart = l_Max;
                                    }
                                }
                                else
                                {
                                    /* days */
                                    if (l_chartEngine.DefaultPlotType != null && l_chartEngine.DefaultPlotType.ResultData.Count > 0)
                                    {
                                        // Items that are neither candlesticks nor Default are
                                        // refreshed only when their study has a plot type with
                                        // data; otherwise their old range stays.
                                        List<float> gde = l_chartEngine.DefaultPlotType
                                            .getResultData(this.StartRecord, this.EndRecord);

                                        /* add min and max values in array list to display correcly at view */
                                        float l_Min = 0;
                                        float l_Max = 0;

                                        if (gde.Count() > 0)
                                        {
                                            l_Max = gde.Max();
                                            l_Min = gde.Min();
                                        }

                                        if (l_Min == l_Max)
                                        {
                                            l_Min = l_Min - (float)0.1;
                                            l_Max = l_Max + (float)0.1;
                                        }

                                        l_chartcontent.MinChart = l_Min;
                                        l_chartcontent.MaxChart = l_Max;

                                    }
                                }
                            }
                        }

                        /* fields containing minimum and maximum data */
                        List<float> l_lstMinMax = new List<float>();
                        List<float> l_lstMinMaxOL = new List<float>();


                        /* Now recalculating min and max parameter for current graph area or grid reference*/
                        for (int i = 0; i < l_ChildrenCol.Count; i++)
                        {
                            // This collection pass includes hidden items, so their stored ranges
                            // still shape the grid range.
                            cCanvasInfo l_chartcontent = (cCanvasInfo)((StackPanel)l_ChildrenCol[i]);

                            #region New code
                            IStudy l_chartEngine = this.Container.DicStudies[l_chartcontent.SCName];

                            // Candlestick ranges go to the overlap list; both lists are merged
                            // before use, so the split does not change the result.
                            if (l_chartEngine.Study == Constants.StudyType.candleSticks)
                            {
                                l_lstMinMaxOL.Add(l_chartcontent.MinChart);
                                l_lstMinMaxOL.Add(l_chartcontent.MaxChart);
                            }
                            else if (l_chartEngine.DefaultPlotType == null)
                            {
                                // Overlap items without a plot type contribute nothing, but
                                // non-overlap ones still add their range (0 to 0 when set by the
                                // Default branch).
                                if (l_chartEngine.DisplayType != Constants.DisplayType.overlap)
                                {
                                    l_lstMinMax.Add(l_chartcontent.MinChart);
                                    l_lstMinMax.Add(l_chartcontent.MaxChart);
                                }

                            }
                            else
                            {
                                // Overlap indicators with a plot type join the overlap list, and
                                // others join the main list.
                                if (l_chartEngine.DisplayType == Constants.DisplayType.overlap)
                                {
                                    l_lstMinMaxOL.Add(l_chartcontent.MinChart);
                                    l_lstMinMaxOL.Add(l_chartcontent.MaxChart);
                                }
                                else
                                {
                                    l_lstMinMax.Add(l_chartcontent.MinChart);
                                    l_lstMinMax.Add(l_chartcontent.MaxChart);
                                }
                            }
                            #endregion




                        }
                        /* This variable will always contain min and max value in a grid refernce*/
                        float l_gridmincontent = 0;
                        float l_gridmaxcontent = 0;


                        // If no items were collected, the grid range stays at
                        // 0 to 0 and is later widened to -0.1 to 0.1.
                        if (l_lstMinMax.Count > 0 || l_lstMinMaxOL.Count > 0)
                        {
                            // Unlike setSingleMinMax, every collected range is merged here, so
                            // non-overlap indicators also stretch the grid range.
                            l_gridmincontent = l_lstMinMax.Concat(l_lstMinMaxOL).Min();
                            l_gridmaxcontent = l_lstMinMax.Concat(l_lstMinMaxOL).Max();
                            float l_Diff = l_gridmaxcontent - l_gridmincontent;


                            // The same movecnt and movecntmin padding as in setSingleMinMax,
                            // applied only when the top exceeds 1.
                            if (l_gridmaxcontent > (float)1)
                            {

                                l_gridmaxcontent = (float)(l_gridmaxcontent + (l_Diff * this.movecnt));
                                l_gridmincontent = (float)(l_gridmincontent - (l_Diff * this.movecntmin));
                            }


                        }



                        /* We need to iterate once more now we will have maximun and minimum of our graph area */
                        for (int i = 0; i < l_ChildrenCol.Count; i++)
                        {
                            // The assignment pass again covers every child, hidden ones included.
                            cCanvasInfo l_canvasinfo = (cCanvasInfo)((StackPanel)l_ChildrenCol[i]);

                            IStudy l_chartEngine = this.Container.DicStudies[l_canvasinfo.SCName];

                            // Takes the grid range for candlesticks, for items with no plot type
                            // or no result data, and for overlap items whose SCName contains
                            // Constants.vbca_name.
                            if (l_chartEngine.Study == Constants.StudyType.candleSticks || (l_chartEngine.DefaultPlotType == null || l_chartEngine.DefaultPlotType.ResultData.Count == 0) || (l_chartEngine.DisplayType == Constants.DisplayType.overlap && l_canvasinfo.SCName.Contains(Constants.vbca_name)))
                            {
                                {
                                    // Mutates the shared grid bounds, so the widening is applied
                                    // at most once per grid.
                                    if (l_gridmincontent == l_gridmaxcontent)
                                    {
                                        l_gridmincontent -= (float)0.1;
                                        l_gridmaxcontent += (float)0.1;
                                    }

                                    l_canvasinfo.ChartContainerMinChart = l_gridmincontent;
                                    l_canvasinfo.ChartContainerMaxChart = l_gridmaxcontent;
                                }
                            }
                            else
                            {
                                // As in setSingleMinMax, the 1 percent padding builds on the
                                // previously stored container range and grows with each call.
                                double l_Diff1 = l_canvasinfo.ChartContainerMaxChart - l_canvasinfo.ChartContainerMinChart;

                                if (l_chartEngine.Study == Constants.StudyType.pivot)
                                {
                                    l_Diff1 = (l_Diff1 > 0 ? l_Diff1 : 1);
                                }
                                float l_min1 = (float)(l_canvasinfo.ChartContainerMinChart - l_Diff1 * 0.01);
                                float l_max1 = (float)(l_canvasinfo.ChartContainerMaxChart + l_Diff1 * 0.01);

                                l_canvasinfo.ChartContainerMinChart = l_min1;
                                l_canvasinfo.ChartContainerMaxChart = l_max1;
                            }
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                // Any failure stops processing of the remaining grids; grids already handled keep
                // their new ranges.
                GeneralEvents.Reference.OnGeneralExceptions(this.GetType().FullName, generalException);
            }
        }



        #endregion
    }  
} //ChartDataHolder;
