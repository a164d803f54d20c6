using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        // Backing fields of the properties below, under the names their accessors read; no piece declares them.
        private string avn; // TimeInSec
        private bool avy; // isCandleStickPatternStudy
        private string avz; // StudyFromSmartSearch
        private float avp; // MoveFactor
        private float avq; // NoteMoveFactor
        private float avr; // NewsMoveFactor
        private int avs; // Currentdate
        private WinFormChartConstant.Mode awl; // PrevChartMode
        private WinFormChartConstant.Mode awm; // ChartMode
        private int awn; // IgType


        /// <summary>
        /// Returns the data items of the matching Ichimoku study with the smallest MaxWarmUpLength.
        /// It returns an empty list when no key passes IsDateTimeIchimokuKey.
        /// </summary>
        public List<GraphDataItem> GetDateTimeForIchimoku()
        {
            List<GraphDataItem> list = new List<GraphDataItem>();
            IList<string> list2 = this.graphInstContainer.Keys.Where<string>(IsDateTimeIchimokuKey).ToList<string>();
            if (list2.Count <= 0)
            {
                return list;
            }
            Ichimoku primaryStudy = this.graphInstContainer[list2[0]].PrimaryStudy as Ichimoku;
            string str = "";
            if (primaryStudy != null)
            {
                int maxWarmUpLength = primaryStudy.MaxWarmUpLength;
                str = list2[0];
                // Only the first key is guaranteed to be Ichimoku. Later keys whose study is not
                // Ichimoku are skipped.
                int num2 = 1;
                while (num2 < list2.Count)
                {
                    Ichimoku ichimoku2 = this.graphInstContainer[list2[num2]].PrimaryStudy as Ichimoku;
                    // Strict < means that on a tie the earliest key wins. For example, warm-ups
                    // 52, 26 and 26 select the second key.
                    if ((ichimoku2 != null) && (ichimoku2.MaxWarmUpLength < maxWarmUpLength))
                    {
                        maxWarmUpLength = ichimoku2.MaxWarmUpLength;
                        str = list2[num2];
                    }
                    num2++;
                }
            }
            Ichimoku ichimoku = this.graphInstContainer[str].PrimaryStudy as Ichimoku;
            if (ichimoku != null)
            {
                // ToList returns a new list, so callers can change it without touching the study's
                // items.
                return ichimoku.DataItems.ToList<GraphDataItem>();
            }
            return list;
        }

        /// <summary>
        /// Mirror of GetDateTimeForIchimoku that picks the largest MaxWarmUpLength among keys
        /// passing IsMaxListIchimokuKey.
        /// </summary>
        public List<GraphDataItem> MaxList
        {
            get
            {
                List<GraphDataItem> list = new List<GraphDataItem>();
                IList<string> list2 = this.graphInstContainer.Keys.Where<string>(IsMaxListIchimokuKey).ToList<string>();
                // This reduces to "at least one key and Period is not "5"". On the "5" period the
                // property always returns an empty list.
                if (((list2.Count <= 0) || !(this.GraphKey.Period == "5")) && (list2.Count > 0))
                {
                    Ichimoku primaryStudy = this.graphInstContainer[list2[0]].PrimaryStudy as Ichimoku;
                    string str = "";
                    if (primaryStudy != null)
                    {
                        int maxWarmUpLength = primaryStudy.MaxWarmUpLength;
                        str = list2[0];
                        int num2 = 1;
                        while (num2 < list2.Count)
                        {
                            Ichimoku ichimoku2 = this.graphInstContainer[list2[num2]].PrimaryStudy as Ichimoku;
                            // Strict > keeps the earliest key on a tie. For example, warm-ups 26,
                            // 52 and 52 select the second key.
                            if ((ichimoku2 != null) && (ichimoku2.MaxWarmUpLength > maxWarmUpLength))
                            {
                                maxWarmUpLength = ichimoku2.MaxWarmUpLength;
                                str = list2[num2];
                            }
                            num2++;
                        }
                    }
                    Ichimoku ichimoku = this.graphInstContainer[str].PrimaryStudy as Ichimoku;
                    if (ichimoku != null)
                    {
                        return ichimoku.DataItems.ToList<GraphDataItem>();
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Records each positive value at most once. Zero, negatives and duplicates are ignored.
        /// </summary>
        public void AddIchimukoDummyCount(int val)
        {
            Object configuration;
            bool lockTaken;

            configuration = this.aub;
            lockTaken = false;
            try
            {
                // lockTaken lets the finally block release the lock only when Enter actually
                // acquired it.
                Monitor.Enter(configuration, ref lockTaken);
                if (!this.aub.Contains(val) && (val > 0))
                {
                    this.aub.Add(val);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(configuration);
                }
            }
        }

        /// <summary>
        /// Keeps the shared most-recently-viewed list, newest first and capped at 10 entries.
        /// </summary>
        public void AddToLastViewed10Charts(GraphKey value)
        {
            try
            {
                // The list and the graph settings must be touched on the UI thread. BeginInvoke
                // queues the call and returns at once, so the list has not changed yet when this
                // method returns.
                if (this.InvokeRequired)
                {
                    base.BeginInvoke(new MethodInvoker(() => this.AddToLastViewed10Charts(value)));
                }
                else if (!this.IsLoadChartContainer)
                {
                    if (BaseClass.Reference.lstLastViewd10Charts == null)
                    {
                        BaseClass.Reference.lstLastViewd10Charts = new List<ChartPage>();
                    }
                    ChartPage page = BaseClass.Reference.lstLastViewd10Charts.FirstOrDefault<ChartPage>(p => this.IsSameChartPage(p, value));
                    // A chart already in the list only gets its settings refreshed. It keeps its
                    // position and is not moved to the front.
                    if (page != null)
                    {
                        page.GraphSettings = this.GetGraphSettings(page.GraphKey);
                    }
                    if (page == null)
                    {
                        ChartPage item = GlobalObjs.GraphObj.CreateNewGraph(value.ToString().Trim(), this.GetGraphSettings(value), false, 0L);
                        // The new chart is inserted at index 0, so the oldest entry is at the end.
                        if (BaseClass.Reference.lstLastViewd10Charts.Count < 10)
                        {
                            BaseClass.Reference.lstLastViewd10Charts.Insert(0, item);
                        }
                        else
                        {
                            // At 10 or more entries the last one is dropped first, so a full list
                            // stays at its size instead of growing.
                            BaseClass.Reference.lstLastViewd10Charts.RemoveAt(BaseClass.Reference.lstLastViewd10Charts.Count - 1);
                            BaseClass.Reference.lstLastViewd10Charts.Insert(0, item);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so a caller or queued UI call never sees the
                // exception.
                Pelralix.TradeTiger.Global.Messages.LogMessage(GeneralEvents.Reference, this, "SymbolLoad: " + exception.ToString());
            }
        }

        public string TimeInSec
        {
            get
            {
                return this.avn;
            }
            set
            {
                this.avn = value;
            }
        }

        /// <summary>
        /// Static, so the value is shared by every GraphContainer instance.
        /// </summary>
        public static string ScripInputPR
        {
            get
            {
                return GraphContainer.awc;
            }
            set
            {
                GraphContainer.awc = value;
            }
        }

        /// <summary>
        /// The events below forward to private delegate fields. Handlers are added and removed with
        /// plain += and -= and no locking.
        /// </summary>
        public event OnXltOptGenerateCallHandler OnXltOptGenerateCall
        {
            add { this.onXltOptGenerateCall += value; }
            remove { this.onXltOptGenerateCall -= value; }
        }

        public event OnOpenAddScripHandler OnOpenAddScrip
        {
            add { this.onOpenAddScrip += value; }
            remove { this.onOpenAddScrip -= value; }
        }

        public event OnSingleScripDragedHanlder OnSingleScripDragged
        {
            add { this.onSingleScripDraged += value; }
            remove { this.onSingleScripDraged -= value; }
        }

        public event OnOpenGraphSettingsHandler OnOpenGraphSettings
        {
            add { this.onOpenGraphSettings += value; }
            remove { this.onOpenGraphSettings -= value; }
        }

        public event OnRefreshGraphHandler OnRefreshGraph
        {
            add { this.onRefreshGraph += value; }
            remove { this.onRefreshGraph -= value; }
        }

        public event OnInvokeMarketDepthHandler OnMarketDepth
        {
            add { this.onInvokeMarketDepth += value; }
            remove { this.onInvokeMarketDepth -= value; }
        }

        public event OnGraphLinkPeriodChangedHandler OnGraphLinkPeriodChanged
        {
            add { this.onGraphLinkPeriodChanged += value; }
            remove { this.onGraphLinkPeriodChanged -= value; }
        }

        public event OnGraphSettingsClickHandler OnGraphSettingsClick
        {
            add { this.onGraphSettingsClick += value; }
            remove { this.onGraphSettingsClick -= value; }
        }

        public event OnMultiGraphToolsDrawHandler OnMultiGraphToolsDraw
        {
            add { this.onMultiGraphToolsDraw += value; }
            remove { this.onMultiGraphToolsDraw -= value; }
        }

        public event OnBuySellHanlder OnBuySell
        {
            add { this.onBuySell += value; }
            remove { this.onBuySell -= value; }
        }

        public event OnBuySellHanlderNew OnBuySellNew
        {
            add { this.onBuySellNew += value; }
            remove { this.onBuySellNew -= value; }
        }

        public event OnIntervalChangeHandler OnIntervalChange
        {
            add { this.onIntervalChange += value; }
            remove { this.onIntervalChange -= value; }
        }

        public event OnEntryLineHandler OnEntryLine
        {
            add { this.onEntryLine += value; }
            remove { this.onEntryLine -= value; }
        }

        public event OnAlert2GraphReqHandler OnAlert2GraphReq
        {
            add { this.onAlert2GraphReq += value; }
            remove { this.onAlert2GraphReq -= value; }
        }

        public event OnDeleteAllAlertListHandler OnDeleteAllAlertList
        {
            add { this.onDeleteAllAlertList += value; }
            remove { this.onDeleteAllAlertList -= value; }
        }

        public event OnDeleteAlertHandler OnDeleteAlert
        {
            add { this.onDeleteAlert += value; }
            remove { this.onDeleteAlert -= value; }
        }

        public event OnModifyAlertHandler OnModifyAlert
        {
            add { this.onModifyAlert += value; }
            remove { this.onModifyAlert -= value; }
        }

        public event OnModifyAlertCompletedHandler OnModifyAlertCompleted
        {
            add { this.onModifyAlertCompleted += value; }
            remove { this.onModifyAlertCompleted -= value; }
        }

        public bool isCandleStickPatternStudy
        {
            get
            {
                return this.avy;
            }
            set
            {
                this.avy = value;
            }
        }

        public string StudyFromSmartSearch
        {
            get
            {
                return this.avz;
            }
            set
            {
                this.avz = value;
            }
        }

        /// <summary>
        /// Static and shared by all instances, like ScripInputPR.
        /// </summary>
        public static string ComparativeInputPR
        {
            get
            {
                return GraphContainer.awd;
            }
            set
            {
                GraphContainer.awd = value;
            }
        }

        /// <summary>
        /// Returns the shared static list itself. Changes made by a caller affect every instance.
        /// </summary>
        public static List<string> RecentlyOpenedGraph
        {
            get
            {
                return GraphContainer.awk;
            }
        }

        public float MoveFactor
        {
            get
            {
                return this.avp;
            }
            set
            {
                this.avp = value;
            }
        }

        public float NoteMoveFactor
        {
            get
            {
                return this.avq;
            }
            set
            {
                this.avq = value;
            }
        }

        public float NewsMoveFactor
        {
            get
            {
                return this.avr;
            }
            set
            {
                this.avr = value;
            }
        }

        public int Currentdate
        {
            get
            {
                return this.avs;
            }
            set
            {
                this.avs = value;
            }
        }

        /// <summary>
        /// Normally maintained by the ChartMode setter. Setting it directly overrides that history.
        /// </summary>
        public WinFormChartConstant.Mode PrevChartMode
        {
            get
            {
                return this.awl;
            }
            set
            {
                this.awl = value;
            }
        }

        /// <summary>
        /// Each assignment first moves the current mode into PrevChartMode. Assigning the same mode
        /// makes both properties equal.
        /// </summary>
        public WinFormChartConstant.Mode ChartMode
        {
            get
            {
                return this.awm;
            }
            set
            {
                this.awl = this.awm;
                this.awm = value;
            }
        }

        public int IgType
        {
            get
            {
                return this.awn;
            }
            set
            {
                this.awn = value;
            }
        }
    }
}
