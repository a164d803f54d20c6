/*
 * Defines the contract for a drawing tool on a WPF chart. A tool holds two endpoints (X1/Y1,
 * X2/Y2) with matching prices, dates and times, plus WPF shapes: a main line, left and right
 * extension lines and three rectangles. It also has selection flags, lifecycle methods such as
 * CreateNew, AddToCanvas and RemoveFromCanvas, and click events raised through the Raise methods.
 * The two enums list the tool kinds and the bar price a point refers to.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using static Pelralix.TradeTiger.Global.WPFChartConstants;


using System;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
   /// <summary>
   /// Because ITools extends ICloneable, every implementer must also provide Clone, which returns
   /// an untyped object that callers cast back.
   /// </summary>
   public interface ITools:ICloneable
    {

        event ClassForDelegate.MouseClickEventHandler MouseClickEvent;
        event ClassForDelegate.MouseDoubleClickEventHandler MouseDoubleClickEvent;
        bool IsSelected { get; set; }
        bool IsStarted { get; set; }
        bool IsLineMouseDown { get; set; }
        bool IsSelectedRect1 { get; set; }
        bool IsSelectedRectMiddle { get; set; }
        bool IsSelectedRect3 { get; set; }
        bool SnaptoPrice { get; set; }
        bool Show { get; set; }

        int StartIndex { get; set; }
        int EndIndex { get; set; }
        string indicatorKey { get; set; }
        string Name { get; set; }
        string ShortName { get; set; }
        string Notes { get; set; }
        string sDate { get; set; }
        string eDate { get; set; }
        string EndTime { get; set; }
        string StartTime { get; set; }
        /// <summary>
        /// These endpoint coordinates correspond to the x1, y1, x2, y2 parameters that Draw
        /// accepts.
        /// </summary>
        double X1 { get; set; }
        double Y1 { get; set; }
        double X2 { get; set; }
        double Y2 { get; set; }
        double StrokeThickness { get; set; }
        double StartPrice { get; set; }
        double EndPrice { get; set; }
        double StartPriceOn { get; set; }
        double EndPriceOn { get; set; }

        IToolStyles oIToolStyles { get; set; }

       ToolTypes toolType { get;}
        

        Brush Stroke { get; set; }
        Canvas cnvs { get; set; }
        Line line { get; set; }
        Line lnLeftExtend { get; set; }
        Line lnRightExtend { get; set; }
        Rectangle rectangle1 { get; set; }
        Rectangle rectangleMiddle { get; set; }
        Rectangle rectangle3 { get; set; }
        priceData StartPriceAt { get; set; }
        priceData EndPriceAt { get; set; }

        /// <summary>
        /// BrushColor is a System.Drawing.Color while Stroke is a WPF Brush, so code moving a color
        /// between them must convert across the two color types.
        /// </summary>
        System.Drawing.Color BrushColor { get; set; }
        DateTime EndDate { get; set; }
        DateTime StartDate { get; set; }

        void CreateNew();
        void ShowRectangles();
        void HideRectangles();
        void AddToCanvas();
        void RemoveFromCanvas();
        void DrawLine();
        void Draw(Brush br, double x1, double y1, double x2, double y2);
        void LoadDefault();

        /// <summary>
        /// The tool to report is passed in explicitly, so handlers receive whatever ITools the
        /// caller supplies.
        /// </summary>
        void RaiseOnMouseDoubleClick(ITools oITools);
        void RaiseOnMouseClick(ITools oITools);

        
        /// <summary>
        /// Both arguments are untyped, so implementers must cast them and decide what an unexpected
        /// type means.
        /// </summary>
        bool ApplyChanges(object obj, object objStyle);
    }

    /// <summary>
    /// Explicit values keep each kind's number fixed if it is stored or compared as an int.
    /// </summary>
    public enum ToolType
    {
        TrendLine = 0,
        FreeLine = 1,
        FibonacciExtension = 2,
        RetracementLine = 3,
        VerticalLine = 4,
        HorizontalLine = 5,
        None = 6
    }
  /// <summary>
  /// The type of StartPriceAt and EndPriceAt, choosing one of a bar's open, high, low or close
  /// values.
  /// </summary>
  public enum priceData
    {
       Open = 0,
       High = 1,
       Low = 2,
       Close=3
    }
}
