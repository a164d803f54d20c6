namespace Pelralix.TradeTiger.Chart.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of the chart window's tool strip that GraphBaseContainer.InitializeComponent sets, looked up by their
    /// names in the chart's resources as the generated members beside them are (an image the resources do not hold is null).
    /// </summary>
    internal partial class Resources
    {
        internal static Bitmap Analysis
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Analysis", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Bar_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Bar_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Calculator_26
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Calculator_26", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Candle_STICK_52x80
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Candle_STICK_52x80", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Candle_Stick_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Candle_Stick_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Chart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Chart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ECS_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ECS_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Entry
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Entry", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Favorites
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Favorites", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Fib_Extension_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Fib_Extension_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Fibonacci_Arc
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Fibonacci_Arc", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Fibonacci_Extension1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Fibonacci_Extension1", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Fibonacci_Fan
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Fibonacci_Fan", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FreeLine_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FreeLine_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Hide_Unhide_Study
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Hide_Unhide_Study", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap HiekinAshi_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("HiekinAshi_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap HorizontalLine_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("HorizontalLine_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap IGTools
        {
            get
            {
                object obj2 = ResourceManager.GetObject("IGTools", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Indi_26x26
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Indi_26x26", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Indicator_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Indicator_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Indicator_Remove
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Indicator_Remove", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Line_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Line_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap MTM
        {
            get
            {
                object obj2 = ResourceManager.GetObject("MTM", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Measure
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Measure", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap NewInterval
        {
            get
            {
                object obj2 = ResourceManager.GetObject("NewInterval", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap ParallelLines_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ParallelLines_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap PauseNew
        {
            get
            {
                object obj2 = ResourceManager.GetObject("PauseNew", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Place_OrderPick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Place_OrderPick", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap PlayNew
        {
            get
            {
                object obj2 = ResourceManager.GetObject("PlayNew", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Point
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Point", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Remove_Line_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Remove_Line_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Remove_Tools
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Remove_Tools", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Renko_Chart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Renko_Chart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Report1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Report1", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Retracement_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Retracement_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Search
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Search", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Study_Property
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Study_Property", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Symbol
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Symbol", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Target
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Target", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Text_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Text_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Trend_36
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Trend_36", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Update
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Update", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap V_Line
        {
            get
            {
                object obj2 = ResourceManager.GetObject("V_Line", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_Plus
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_Plus", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_Reset_100x100
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_Reset_100x100", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_Subtract
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_Subtract", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_Window_100x100
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_Window_100x100", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap link
        {
            get
            {
                object obj2 = ResourceManager.GetObject("link", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap pitchfork_30
        {
            get
            {
                object obj2 = ResourceManager.GetObject("pitchfork_30", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap volume
        {
            get
            {
                object obj2 = ResourceManager.GetObject("volume", resourceCulture);
                return (Bitmap)obj2;
            }
        }
    }
}
