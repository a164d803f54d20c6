/*
 * Keeps chart drawing-tool settings as process-wide static state that any code in the program can
 * read or overwrite. The settings are grouped by tool: retracement and Fibonacci variants, trend
 * lines, channels, horizontal lines, grids, long positions, zones, measures, rectangles, freehand
 * lines and PF levels. Nothing here validates, copies or synchronizes a value, so each member
 * holds whatever was last assigned. Members never assigned keep C# defaults: false, zero, null,
 * Color.Empty or the zero enum value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalChartSettings
    {
        #region Variable Declaration
        /// <summary>
        /// This field is public and null until assigned, so writes go to it directly while reads
        /// may also use the read-only ChartSettingValues property below.
        /// </summary>
        public static ChartSettings chartSettingValues;
        public static Color SelectedObjectColor;

        private static decimal selectedObjectOpacity;
        /// <summary>
        /// Plain pass-through with no clamping, so any decimal is kept as given; unlike the float
        /// opacities further down, this one is decimal, so moving values between them needs a
        /// conversion.
        /// </summary>
        public static decimal SelectedObjectOpacity
        {
            get { return selectedObjectOpacity; }
            set { selectedObjectOpacity = value; }
        }
        /// <summary>
        /// Until assigned this holds DashStyle.Solid, because that is the enum's zero value.
        /// </summary>
        public static DashStyle SelectedObjectDashStyle;
        public static float SelectedObjectThickness;
        public static string SelectedObjectToolReplicationType;
        public static bool IsSelectedObjectTROn;

        private static string selectedObjectName;
        public static string SelectedObjectName
        {
            get { return selectedObjectName; }
            set { selectedObjectName = value; }
        }
        public static bool ShowSelectedObjectName;
        /// <summary>
        /// Both interval lists are null until assigned, so callers must assign them before adding
        /// items; the two are independent references.
        /// </summary>
        public static List<string> SelectedObjectLstToolReplicationIntervals;
        public static List<string> SelectedObjectSpecificIntervalLstToolReplicationIntervals;
        public static bool IsSelectedObjectApplyToExistingToolReplicated;
        public static string SelectedObjectDrawnInterval;

        #region Retracement settings
        public static bool SnapToPrice;
        public static bool ShowPercentage;
        public static bool ShowLabel;
        public static bool ShowPrice;

        /// <summary>
        /// Selected and default series are separate references; assigning one to the other makes
        /// both names share a single list, so editing the selected series would then change the
        /// defaults too.
        /// </summary>
        public static List<float> SelectedRetSeries;
        public static List<float> DefaultRetSeries;
        #endregion

        #region Fib Retracement Settings
        public static bool FibSnapToPrice;
        public static bool FibShowPercentage;
        public static bool FibShowLabel;
        public static bool FibShowPrice;

        public static List<float> SelectedFiboSeries;
        public static List<float> DefaultFiboSeries;
        #endregion

        #region Fib Fan Retracement settings
        public static bool FibFanSnapToPrice;
        public static bool FibFanShowPercentage;
        public static bool FibFanShowLabel;
        public static bool FibFanShowPrice;

        public static List<float> SelectedFibFanSeries;
        public static List<float> DefaultFibFanSeries;
        #endregion

        #region Fib Time Retracement settings
        public static bool FibTimeShowPercentage;
        public static bool FibTimeShowLabel;

        /// <summary>
        /// Unlike the other series, the Fib time series holds int values, not float.
        /// </summary>
        public static List<int> SelectedFibTimeSeries;
        public static List<int> DefaultFibTimeSeries;
        #endregion

        #region Fib Arc Retracement settings
        public static bool FibArcSnapToPrice;
        public static bool FibArcShowPercentage;
        public static bool FibArcShowLabel;
        public static bool FibArcShowPrice;

        public static List<float> SelectedFibArcSeries;
        public static List<float> DefaultFibArcSeries;
        #endregion

        #region TrendLines settings
        public static bool IsTLineLeftExtended;
        public static bool IsTLineRightExtended;
        public static bool IsTLineSnapToPrice;
        public static String StrSymbol;
        #endregion

        #region Equidistant channel settings
        public static bool IsFLineLeftExtended;
        public static bool IsFLineRightExtended;
        public static bool IsFLineSnapToPrice;
        #endregion

        #region Horizontal line settings
        /// <summary>
        /// Nothing in this class keeps the lowest value at or below the highest, or the selected
        /// value between them.
        /// </summary>
        public static float SelectedHoriZontalVal;
        public static float LowestHVal;
        public static float HighestHVal;
        public static bool isCurrency;
        #endregion

        #region Grid
        public static float SelectedLineVal;
        public static float LowestGrVal;
        public static float HighestGrVal;
        #endregion

        #region LongPosition
        /// <summary>
        /// Each low/high pair is stored independently, and no ordering between them is enforced
        /// here.
        /// </summary>
        public static float lowEntryBound;
        public static float highEntryBound;
        public static float lowTargetBound;
        public static float highTargetBound;
        public static float lowSLBound;
        public static float highSLBound;
        public static bool isAllThreeLines;
        public static String SelectedEntryTpe;
        #endregion

        #region Demand Zone Settings
        public static bool IsDzRightExtended;
        public static float DzOpacity;
        public static bool DemandZoneSnap2Price;
        #endregion

        #region Measure
        public static float MeasureOpacity;
        public static bool MeasureSnap2Price;
        #endregion

        #region RectangleBox
        public static float SelectedRectangleBoxOpacity;
        public static Color SelectedRectangleBoxBackColor;
        public static bool IsRectangleBackColor;
        #endregion

        #region Zone
        #region Demand Zone
        public static Color DZBorderColor;
        public static bool WithBorder;

        public static bool IsDZLeftExtended;
        public static DashStyle SelectedZoneBorderDashStyle;
        public static float SelectedZoneBorderThickness;
        #endregion

        #region Supply Zone
        public static bool IsSzRightExtended;
        public static float SzOpacity;
        public static bool SupplyZoneSnap2Price;
        public static Color SZBorderColor;
        public static bool SZWithBorder;
        public static bool IsSZLeftExtended;
        #endregion
        #endregion

        #region Text

        #endregion

        #region FreeHand Line

        private static Color graphFreeHandLineBackgroundColor;
        public static Color GraphFreeHandLineBackgroundColor
        {
            get { return graphFreeHandLineBackgroundColor; }
            set { graphFreeHandLineBackgroundColor = value; }

        }
        private static Color graphFreeHandLineForegroundColor;
        public static Color GraphFreeHandLineForegroundColor
        {
            get { return graphFreeHandLineForegroundColor; }
            set { graphFreeHandLineForegroundColor = value; }

        }
        public static float GraphFreeHandBackgroundopacity;
        public static float GraphFreeHandForegroundopacity;
        public static bool IsFreeHandToolBackgroundVisible;
        #endregion

        /// <summary>
        /// The underscore-prefixed ends and the plain LeftEnd/RightEnd are four separate fields;
        /// setting one leaves the others unchanged.
        /// </summary>
        public static String _LeftEnd;
        public static String _RightEnd;
        public static String LeftEnd;
        public static String RightEnd;

        private static float dataWindowWidth;
        public static float DataWindowWidth
        {
            get { return dataWindowWidth; }
            set { dataWindowWidth = value; }
        }

        /// <summary>
        /// Typed as Object, so readers must cast it; nothing here keeps it consistent with
        /// selectedObjectType.
        /// </summary>
        public static Object selectedObject;
        public static String selectedObjectType;

        private static Font dataListingFont;
        /// <summary>
        /// The setter stores the given Font instance itself, so disposing that instance elsewhere
        /// affects every later reader of this property.
        /// </summary>
        public static Font DataListingFont
        {
            get { return dataListingFont; }
            set { dataListingFont = value; }
        }

        public static Font TextFont;
        private static Color borderForegroundBrush;
        public static Color BorderForegroundBrush
        {
            get { return borderForegroundBrush; }
            set { borderForegroundBrush = value; }
        }
        public static bool DrawBorder;


        public static int TextHeight;
        public static int TextWidth;


        public static float PFOpacity;
        public static bool ISPFLineExtended;
        /// <summary>
        /// Only these two lists are created when the type initializes, so callers can add to them
        /// at once; every caller shares the same list instances.
        /// </summary>
        public static List<String> LstDisplayName = new List<string>();
        public static List<PFLevelData> LstPFLevelData = new List<PFLevelData>();
        public static bool IsSelectedPFLevelBackgroundVisible;
        #endregion Variable Declaration

        /// <summary>
        /// Read-only accessor over the public chartSettingValues field; it returns null until that
        /// field is assigned.
        /// </summary>
        public static ChartSettings ChartSettingValues
        {
            get { return chartSettingValues; }
        }
        public static void Raise()
        {

        }
    }
}
