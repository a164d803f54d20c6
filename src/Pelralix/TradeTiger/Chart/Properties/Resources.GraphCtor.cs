namespace Pelralix.TradeTiger.Chart.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of the chart's context menu that GraphContainer.InitializeComponent (GraphContainer_Class) sets, looked up
    /// by their names in the chart's resources as the generated members beside them are.
    /// </summary>
    internal partial class Resources
    {
        internal static Bitmap Analytics
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Analytics", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap AnalyticsItem1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("AnalyticsItem1", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap AnalyticsItem2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("AnalyticsItem2", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap AnalyticsItem3
        {
            get
            {
                object obj2 = ResourceManager.GetObject("AnalyticsItem3", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ChartLinking
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ChartLinking", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ChartStyle
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ChartStyle", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ClearSelection
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ClearSelection", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap CrossHair
        {
            get
            {
                object obj2 = ResourceManager.GetObject("CrossHair", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Cursor
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Cursor", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap DemandZone
        {
            get
            {
                object obj2 = ResourceManager.GetObject("DemandZone", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap DepthWindow
        {
            get
            {
                object obj2 = ResourceManager.GetObject("DepthWindow", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap EnhancedCandleStick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("EnhancedCandleStick", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap EntryLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("EntryLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FibArc
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FibArc", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FibFan
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FibFan", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FibTime
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FibTime", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FibonacciExtension
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FibonacciExtension", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FreeHand
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FreeHand", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap GraphItem2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("GraphItem2", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap GraphItem3
        {
            get
            {
                object obj2 = ResourceManager.GetObject("GraphItem3", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap GraphItem6
        {
            get
            {
                object obj2 = ResourceManager.GetObject("GraphItem6", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap GraphItem7
        {
            get
            {
                object obj2 = ResourceManager.GetObject("GraphItem7", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap GraphItem8
        {
            get
            {
                object obj2 = ResourceManager.GetObject("GraphItem8", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap HeikinAshi
        {
            get
            {
                object obj2 = ResourceManager.GetObject("HeikinAshi", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Information
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Information", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap MeasureTool
        {
            get
            {
                object obj2 = ResourceManager.GetObject("MeasureTool", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy1", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy10
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy10", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy11
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy11", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy12
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy12", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy2", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy3
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy3", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy4
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy4", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy5
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy5", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy6
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy6", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionStrategy9
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionStrategy9", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionsItem1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionsItem1", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap OptionsItem2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("OptionsItem2", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Period
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Period", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap PitchFork
        {
            get
            {
                object obj2 = ResourceManager.GetObject("PitchFork", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap PriceAlert
        {
            get
            {
                object obj2 = ResourceManager.GetObject("PriceAlert", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap RectangleBox
        {
            get
            {
                object obj2 = ResourceManager.GetObject("RectangleBox", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Renko
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Renko", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ReplayChart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ReplayChart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap SaveLoadChart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("SaveLoadChart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Settings
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Settings", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap StopLoss
        {
            get
            {
                object obj2 = ResourceManager.GetObject("StopLoss", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap SupplyZone
        {
            get
            {
                object obj2 = ResourceManager.GetObject("SupplyZone", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap TargetLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("TargetLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Tools
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Tools", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap TrackerBall
        {
            get
            {
                object obj2 = ResourceManager.GetObject("TrackerBall", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap VolumePlus
        {
            get
            {
                object obj2 = ResourceManager.GetObject("VolumePlus", resourceCulture);
                return (Bitmap)obj2;
            }
        }
    }
}
