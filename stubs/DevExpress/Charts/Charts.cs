// Part of a plain stand-in for DevExpress WPF 18.1: the chart control, its diagrams, series and points; it holds them and draws nothing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);

    public class DrawOptions
    {
        public Color Color { get; set; }
    }

    public class CustomDrawSeriesPointEventArgs : RoutedEventArgs
    {
        public CustomDrawSeriesPointEventArgs(SeriesPoint seriesPoint) { SeriesPoint = seriesPoint; }
        public SeriesPoint SeriesPoint { get; }
        public DrawOptions DrawOptions { get; } = new DrawOptions();
        public DrawOptions SeriesPointDrawOptions => DrawOptions;
        public string LabelText { get; set; }
    }

    public class SeriesPoint : DependencyObject
    {
        public object Argument { get; set; }
        public double Value { get; set; }
        public object Tag { get; set; }
    }

    public class ChartHitInfo
    {
        public SeriesPoint SeriesPoint { get; internal set; }
    }

    public class SeriesLabel : DependencyObject { }

    public class AxisLabel : DependencyObject
    {
        public DataTemplate ElementTemplate { get; set; }
    }

    public class AxisX2D : DependencyObject
    {
        public AxisLabel Label { get; set; }
    }

    public abstract class Series : DependencyObject
    {
        public ObservableCollection<SeriesPoint> Points { get; } = new ObservableCollection<SeriesPoint>();
        public SeriesLabel Label { get; set; }
    }

    public class BarSideBySideSeries2D : Series { }
    public class LineStackedSeries2D : Series { }
    public class PieSeries2D : Series { }

    public abstract class Diagram : DependencyObject { }

    [ContentProperty("Series")]
    public class SimpleDiagram2D : Diagram
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
    }

    [ContentProperty("Series")]
    public class XYDiagram2D : Diagram
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
        public AxisX2D AxisX { get; set; }
        public bool Rotated { get; set; }
    }

    public class Title : ContentControl { }

    [ContentProperty("Diagram")]
    public class ChartControl : Control
    {
        public Diagram Diagram { get; set; }
        public ObservableCollection<Title> Titles { get; } = new ObservableCollection<Title>();

        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;

        public ChartHitInfo CalcHitInfo(Point point) => new ChartHitInfo();
    }
}
