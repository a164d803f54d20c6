/*
 * Static helpers shared by the chart drawing tools: two set a WPF line's dash pattern or
 * thickness, a minute list is loaded once, a type converter offers that list as a fixed drop-down,
 * and a factory builds a translucent radial brush.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
    public class ToolConstants
    {
        public ToolConstants()
        {

        }
        /// <summary>
        /// The three arguments become the dash and gap sequence, measured in multiples of the
        /// stroke thickness; the same line is changed in place and returned so the call can be
        /// chained with ApplyLineWeight.
        /// </summary>
        public static System.Windows.Shapes.Line ApplyLineStyle(double array0, double array1, double array2, System.Windows.Shapes.Line line)
        {
            double[] array = { array0, array1, array2 };
            line.StrokeDashArray = new DoubleCollection(array);
            return line;
        }

        public static System.Windows.Shapes.Line ApplyLineWeight(double w, System.Windows.Shapes.Line line)
        {
            line.StrokeThickness = w;
            return line;
        }

        /// <summary>
        /// Filled once from WPFChartGlobalOperation.GetMinuteList when the class is first used,
        /// then read by PredefineMinuteConverter each time an editor asks for values.
        /// </summary>
        public static ObservableCollection<string> lstTime = WPFChartGlobalOperation.GetMinuteList();

        public class PredefineMinuteConverter : StringConverter
        {
            public PredefineMinuteConverter()
            {

            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true here, together with support above, makes the editor show a drop-down
            /// that accepts only listed minutes rather than free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(ToolConstants.lstTime);
            }
        }

        /// <summary>
        /// Each call builds a new brush; the stop at offset 0.4 uses alpha 150 while the others use
        /// 25, so only that ring shows strongly.
        /// </summary>
        public static RadialGradientBrush rColor()
        {
            RadialGradientBrush bg = new RadialGradientBrush();
            bg.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(25, 100, 149, 237), 0.1));
            bg.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(150, 124, 205, 124), 0.4));
            bg.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(25, 254, 242, 2), 0.6));
            bg.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(25, 238, 130, 238), 1));
            return bg;
        }
    }
}
