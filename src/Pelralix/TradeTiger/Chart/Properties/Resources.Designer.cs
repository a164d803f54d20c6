namespace Pelralix.TradeTiger.Chart.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal partial class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager manager = new ResourceManager("Pelralix.TradeTiger.Chart.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap _1_Change_Scrip
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_1_Change_Scrip", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _10_Remove_study
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_10_Remove_study", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _11_Hideunhide_study
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_11_Hideunhide_study", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _12_Zoom
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_12_Zoom", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _13_Lines
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_13_Lines", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _14_Remove_all_tools
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_14_Remove_all_tools", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _15_symbol
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_15_symbol", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _16_Text
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_16_Text", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _17_Ticklisting
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_17_Ticklisting", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _18_adjust_with_market_hours
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_18_adjust_with_market_hours", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _19_save_data_to_file
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_19_save_data_to_file", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _2_Print_chart___
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_2_Print_chart___", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _20_scrip_summary
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_20_scrip_summary", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _21_intraday_bar_size
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_21_intraday_bar_size", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _22_data_window
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_22_data_window", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _23_Minimize_maximize
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_23_Minimize_maximize", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _24_save_graph_template
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_24_save_graph_template", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _25_load_graph_template
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_25_load_graph_template", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _26_refresh_graph
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_26_refresh_graph", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _3_Save_chart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_3_Save_chart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _4_Load_Chart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_4_Load_Chart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _5_volume
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_5_volume", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _6_Save_Chart_to_Image
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_6_Save_Chart_to_Image", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _7_Add_study
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_7_Add_study", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _8_Weighted_average
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_8_Weighted_average", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap _9_Modify_study
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_9_Modify_study", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap AdvOptions
        {
            get
            {
                object obj2 = ResourceManager.GetObject("AdvOptions", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Candlestick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Candlestick", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Chart_bar
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Chart_bar", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Chart_Line
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Chart_Line", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Charting
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Charting", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap check
        {
            get
            {
                object obj2 = ResourceManager.GetObject("check", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Clock_svg
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Clock_svg", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap column_chart256
        {
            get
            {
                object obj2 = ResourceManager.GetObject("column_chart256", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap eye
        {
            get
            {
                object obj2 = ResourceManager.GetObject("eye", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Fibonacci_Line
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Fibonacci_Line", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap FreeLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FreeLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap graphical_view
        {
            get
            {
                object obj2 = ResourceManager.GetObject("graphical_view", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap HorizantalLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("HorizantalLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Reset_chart
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Reset_chart", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap RetracementLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("RetracementLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap TrendLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("TrendLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap uncheck
        {
            get
            {
                object obj2 = ResourceManager.GetObject("uncheck", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap VerticalLine
        {
            get
            {
                object obj2 = ResourceManager.GetObject("VerticalLine", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_box
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_box", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_In
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_In", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        internal static Bitmap Zoom_out
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Zoom_out", resourceCulture);
                return (Bitmap)obj2;
            }
        }
    }
}
