namespace Pelralix.TradeTiger.Chart
{
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.XltOption;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;

    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        public Font XLTZoneFont = new Font("Segoe UI", 8f);
        public List<ZoneDetails> sortedList = new List<ZoneDetails>();
        public ToolTip toolA = new ToolTip();
        public frmStudy ofrmStudy = new frmStudy();
        public Dictionary<string, ZoneRectangleNew> dicSupDem = new Dictionary<string, ZoneRectangleNew>();
        public List<GraphDataItem> rdata = new List<GraphDataItem>();
        public Font HeadFont = new Font("Eras Demi ITC", 10f, FontStyle.Bold);
        public List<ITool> lstTools = new List<ITool>();
        // Fields the chart reads under their obfuscated names.
        /// <summary>Start point of the price-difference drag (avu is the current mouse point).</summary>
        private Point avt;
        private Point avu;
        /// <summary>Font and brush of the price-difference labels (the brush is replaced for each label).</summary>
        private Font avv;
        private Brush avw;
        /// <summary>Font the tool labels are measured with.</summary>
        private Font aui;
        /// <summary>Pens of the drawing tools and of the trigger boxes; their colour is set before each use.</summary>
        private Pen aql = new Pen(Color.Empty);
        private Pen aqx;
        /// <summary>The point of the last click of the data-window selection.</summary>
        private Point ava;
        /// <summary>Delivery-percentage rows received so far (lstdpGraphMaster gets all of them).</summary>
        private List<DeliveryPercentageGraphMaster> avo;
        /// <summary>Total-OI rows by exchange, scrip, expiry and strikes, each list sorted by strike, highest first.</summary>
        private Dictionary<string, List<TotalOIData>> aws;
        /// <summary>Cells of the depth and expiry strips, the cross-hair's price and date panels and the exchange label, in pixels.</summary>
        private Rectangle auk, aul, aum, aun, auo, aup, auq, aur, aus, aut, auu, auv, auw, aux, auy;
        /// <summary>Pens of the arc, fan, pitchfork and retracement tools; their colour, width and style are set before each use.</summary>
        private Pen art = new Pen(Color.Empty), arn = new Pen(Color.Empty), aqw = new Pen(Color.Empty), aqe = new Pen(Color.Empty), aqt = new Pen(Color.Empty), asp = new Pen(Color.Empty);
        /// <summary>Pens made or handed in before each use (a line's pen; the up, down and study pens of an OI study).</summary>
        private Pen asa, beu, bez, bey, bfa;
        /// <summary>Label brushes of the tools; their colour is set before each use.</summary>
        private SolidBrush asq = new SolidBrush(Color.Empty), ast = new SolidBrush(Color.Empty), asz = new SolidBrush(Color.Empty);
        /// <summary>Brush of the depth strip's texts and the fonts of the tool values and trigger signs; nothing assigns them.</summary>
        private Brush bev;
        private Font aqb, asd, aqz;
        private bool auh, ath, avx, bef, bfj, bfi, awg, awh, ate;
        /// <summary>Ticker pair of the OI chart (bab, bac), the last ticker looked up (bad) and the interval text (atm).</summary>
        private string bad, bab, bac, atm;
        /// <summary>Requests sent, by exchange and token or by scrip and expiry.</summary>
        private Dictionary<string, bool> awi = new Dictionary<string, bool>(), awj = new Dictionary<string, bool>();
        /// <summary>Studies subscribed, by key, with their names.</summary>
        private Dictionary<string, string> awo = new Dictionary<string, string>(), awp = new Dictionary<string, string>();
        /// <summary>Scrips (exchange and code) already subscribed.</summary>
        private List<string> awt = new List<string>();
        private List<ScripData> bag;
        /// <summary>The renko study and the moving average of the price-relative chart.</summary>
        private IStudy beg, awb;
        /// <summary>Senders of the OI, pattern and intraday-OI requests.</summary>
        private Action<string> bek, bei, bej;
        /// <summary>Index drawn last, pane position of the price-relative chart, and the study counter.</summary>
        private int ber, awe, avb;
        /// <summary>Mouse point where the last drag step started.</summary>
        private Point auz;
        public ConcurrentDictionary<string, ConcurrentDictionary<string, string>> dicAdvOptions = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();
        public List<DeliveryPercentageGraphMaster> lstdpGraphMaster = new List<DeliveryPercentageGraphMaster>();
        public XYChartDataInfo ChartDataInfo = new XYChartDataInfo();
        public List<OISRStudyData> lstOISRStudyData = new List<OISRStudyData>();
        private Font font = new Font("Segoe UI", 10f);
        public string captionPR = string.Empty;
        /// <summary>
        /// Height of the bid panel in pixels. 0x12 is 18.
        /// </summary>
        public int BidPanelHeight = 0x12;
        public List<ChartPage> lstChartPage = new List<ChartPage>();
        public bool isCrossHair = true;
        public bool _IsEditable = true;
        public int zoomfactor = 1;
        public List<string> Movelst = new List<string>();
        public string aboveGraphName = string.Empty;
        public string belowGraphName = string.Empty;
        public string downLoadPercentage = string.Empty;
        public int noOfTickToDisp = -1;
        public string currentlyAddingStudy = string.Empty;
    }
}
