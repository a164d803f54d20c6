/*
 * Declares the state of a WPF settings window for chart drawings: delegate types for callbacks
 * about alerts, object appearance, saved settings and pivot lines, one private field per delegate
 * type to hold a handler, and public temp fields that stage line colour, dash style, thickness,
 * Fibonacci, retracement, trend and free-line options. Pivot level data, installed fonts,
 * market-session switches and a LineSetting instance are kept alongside them. The class is
 * partial, so these fields are shared with the window's other part. The using aliases pin
 * DashStyle and FontFamily to System.Drawing, since System.Windows.Media also defines both names.
 */
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using FontFamily = System.Drawing.FontFamily;
using WinForms = System.Windows.Forms;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Chart settings configuration window
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        public delegate void DeleteAlertHandler(object sender, string objEntity);

        public delegate void GraphObjectAppearenceHandler(object sender, GraphContainer graphContainer);

        public delegate void GraphSettingsSavedHandler();

        /// <summary>
        /// System.Drawing.Point is written out because System.Windows also defines a Point. The
        /// StringBuilder and the bool are passed by ref, so a handler can append to or replace the
        /// builder and set the flag, and the caller sees those changes once the call returns.
        /// </summary>
        public delegate void HLineModifyAlert(System.Drawing.Point e, ref StringBuilder sb, int itIme, float value, ref bool flagHor, HorizontalLineNew oHorizontalLine, HorizontalLineNew oldHor, GraphContainer graphContainer);

        public delegate void OnAlertToTradeHandler(object sender, string[] data, string reqId, string transCode);

        public delegate void PivotLineHandler(GraphContainer graphContainer);

        /// <summary>
        /// The bool return lets a handler report whether the save went through; if several handlers
        /// are combined into one multicast delegate, only the last handler's result reaches the
        /// caller.
        /// </summary>
        public delegate bool SaveAlertHandler(object sender, List<AlertList> liAlerts, object senderobj, object graphKey, GraphContainer gc);

        private bool userModified;

        public GraphContainer graphcontainer;
        /// <summary>
        /// Null until a handler is assigned; invoking a null delegate throws
        /// NullReferenceException, so calls through this field or the other handler fields need a
        /// null check or ?.Invoke.
        /// </summary>
        private GraphObjectAppearenceHandler graphObjectAppearenceHandler = null;
        private GraphSettingsSavedHandler graphSettingsSavedHandler = null;
        private PivotLineHandler pivotLineHandler = null;
        private HLineModifyAlert hLineModifyAlert = null;
        /// <summary>
        /// ObservableCollection raises CollectionChanged when items are added, removed or replaced,
        /// so bound WPF lists follow those changes, but it does not report edits to an existing
        /// item's own properties.
        /// </summary>
        private ObservableCollection<PFLevelData> pivotLevels; // store Pivot Levels data

        public String chartBookExchange;
        public String chartBookSubSelection;
        public String chartBookMainSelection;
        /// <summary>
        /// Read as a WPF dash array, the entries are multiples of the stroke thickness: with a
        /// thickness of 2 this draws a 2-unit dash followed by a 4-unit gap.
        /// </summary>
        private DoubleCollection dashPattern = new DoubleCollection() { 1, 2 };

        /// <summary>
        /// Fully qualified because System.Windows.Media, which is also imported, defines its own
        /// Color.
        /// </summary>
        public System.Drawing.Color tempColor;
        /// <summary>
        /// DashStyle here is the System.Drawing.Drawing2D enum, so new DashStyle() yields 0, which
        /// is DashStyle.Solid; every DashStyle field in this class therefore starts out solid.
        /// </summary>
        public DashStyle tempDashStyle = new DashStyle();
        public float tempThickness;
        public DashStyle tmpPFLevel1DashStyle = new DashStyle();
        public DashStyle tmpPFLevel2DashStyle = new DashStyle();
        public DashStyle tmpPFLevel3DashStyle = new DashStyle();
        public DashStyle tmpPFLevel4DashStyle = new DashStyle();
        public DashStyle tmpPFLevel5DashStyle = new DashStyle();
        public DashStyle tmpPFLevel6DashStyle = new DashStyle();
        public DashStyle tmpPFLevel7DashStyle = new DashStyle();
        public DashStyle tmpPFLevel8DashStyle = new DashStyle();
        public DashStyle tmpPFLevel9DashStyle = new DashStyle();
        public DashStyle tmpMedianStyle = new DashStyle();

        /// <summary>
        /// Starts empty; any Fibonacci levels have to be added before drawing code can find any.
        /// </summary>
        public List<float> tempFiboSeries = new List<float>();

        public bool tempFibSnapToPrice;
        public bool tempFibShowPrice;
        public bool tempFibShowPercent;
        public bool tempFibShowLabel;

        public List<float> tempFibArcSeries = new List<float>();
        public bool tempFibArcSnapToPrice;
        public bool tempFibArcShowPrice;
        public bool tempFibArcShowPercent;
        public bool tempFibArcShowLabel;

        public List<float> tempFibFanSeries = new List<float>();
        public bool tempFibFanSnapToPrice;
        public bool tempFibFanShowPrice;
        public bool tempFibFanShowPercent;
        public bool tempFibFanShowLabel;

        /// <summary>
        /// Holds ints, while the other Fibonacci and retracement series hold floats, so a
        /// fractional value such as 0.5 cannot be stored here.
        /// </summary>
        public List<int> tempFibTimeSeries = new List<int>();
        public bool tempFibTimeShowPercent;
        public bool tempFibTimeShowLabel;

        public List<float> tempRetSeries = new List<float>();
        public bool tempRetSnapToPrice;
        public bool tempRetShowPrice;
        public bool tempRetShowPercent;
        public bool tempRetShowLabel;
        public bool tempMeasureToolSnapToPrice;
        public bool tempTrendSnapToPrice;
        public bool tempTLeftExt;
        public bool tempTRightExt;
        /// <summary>
        /// FontFamily resolves to System.Drawing.FontFamily through the alias, not the WPF type,
        /// and the list starts empty.
        /// </summary>
        private List<FontFamily> installedFonts = new List<FontFamily>(); // List of all Installed font's

        private Object stateObject1;
        private Object stateObject2;

        public bool showPreOpenData;
        public bool showPostCloseData;
        public bool adjustMktHours;
        public bool preOpenMerge;
        public bool postCloseMerge;

        public bool tempFreeLineRightExt;
        public bool tempFreeLineLeftExt;
        public bool tempFreeLineSnapToPrice;
        public bool dividerLine;
        public LineSetting lineSetting = new LineSetting();

        private bool stateFlag;


        public object GraphKeys;
        /// <summary>
        /// Starts at 0 until a price is assigned, so anything computed from it before then works
        /// from zero.
        /// </summary>
        public float LTP = 0;
        public ITradeAlertNew hor;

        /// <summary>
        /// Each float key maps to one label. Add throws ArgumentException on a key that is already
        /// present, while the indexer overwrites it; float keys only match when the values are
        /// exactly equal, so 0.618f and a computed 0.61800003f are different keys.
        /// </summary>
        public Dictionary<float, string> RetracementPercLines = new Dictionary<float, string>();
        private SaveAlertHandler saveAlertHandler = null;
        private DeleteAlertHandler deleteAlertHandler = null;
        private OnAlertToTradeHandler onAlertToTradeHandler = null;
        /// <summary>
        /// dashStyle1 through dashStyle22 are numbered from 1 to 22 and all start as Solid.
        /// </summary>
        private DashStyle dashStyle1 = new DashStyle();
        private DashStyle dashStyle2 = new DashStyle();
        private DashStyle dashStyle3 = new DashStyle();
        private DashStyle dashStyle4 = new DashStyle();

        private DashStyle dashStyle5 = new DashStyle();

        private DashStyle dashStyle6 = new DashStyle();

        private DashStyle dashStyle7 = new DashStyle();

        private DashStyle dashStyle8 = new DashStyle();

        private DashStyle dashStyle9 = new DashStyle();

        private DashStyle dashStyle10 = new DashStyle();

        private DashStyle dashStyle11 = new DashStyle();

        private DashStyle dashStyle12 = new DashStyle();

        private DashStyle dashStyle13 = new DashStyle();

        private DashStyle dashStyle14 = new DashStyle();

        private DashStyle dashStyle15 = new DashStyle();

        private DashStyle dashStyle16 = new DashStyle();

        private DashStyle dashStyle17 = new DashStyle();

        private DashStyle dashStyle18 = new DashStyle();

        private DashStyle dashStyle19 = new DashStyle();

        private DashStyle dashStyle20 = new DashStyle();

        private DashStyle dashStyle21 = new DashStyle();

        private DashStyle dashStyle22 = new DashStyle();

        /// <summary>
        /// Read with the colour picker's isApply before a picked colour is applied; no code sets it.
        /// </summary>
        private bool C;

        /// <summary>
        /// optionFlag1 through optionFlag36 are all set to false explicitly, which is the same as
        /// the default value for a bool field.
        /// </summary>
        private bool optionFlag1 = false;

        private bool optionFlag2 = false;

        private bool optionFlag3 = false;

        private bool optionFlag4 = false;

        private bool optionFlag5 = false;

        private bool optionFlag6 = false;

        private bool optionFlag7 = false;

        private bool optionFlag8 = false;

        private bool optionFlag9 = false;

        private bool optionFlag10 = false;

        private bool optionFlag11 = false;

        private bool optionFlag12 = false;

        private bool optionFlag13 = false;

        private bool optionFlag14 = false;

        private bool optionFlag15 = false;

        private bool optionFlag16 = false;

        private bool optionFlag17 = false;

        private bool optionFlag18 = false;

        private bool optionFlag19 = false;

        private bool optionFlag20 = false;

        private bool optionFlag21 = false;

        private bool optionFlag22 = false;

        private bool optionFlag23 = false;

        private bool optionFlag24 = false;

        private bool optionFlag25 = false;

        private bool optionFlag26 = false;

        private bool optionFlag27 = false;

        private bool optionFlag28 = false;

        private bool optionFlag29 = false;

        private bool optionFlag30 = false;

        private bool optionFlag31 = false;

        private bool optionFlag32 = false;

        private bool optionFlag33 = false;

        private bool optionFlag34 = false;

        private bool optionFlag35 = false;

        private bool optionFlag36 = false;
    }
}
