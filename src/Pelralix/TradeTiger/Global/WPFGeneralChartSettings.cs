using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The general settings of the WPF chart (colours, axis styles and the drawing tools' lines),
    /// stored per user with the binary formatter; a new instance holds the defaults.
    /// Colours are colour names or "#AARRGGBB" text; the border colours of the chart container are ARGB values.
    /// </summary>
    [Serializable]
    public class WPFGeneralChartSettings
    {
        public int Right_Space { get; set; } = 10;
        public int Minimum_Chart_Percentage { get; set; } = 10;
        public int Maximum_Chart_Percentage { get; set; } = 90;
        public bool isGridEnabled { get; set; } = true;
        public bool isHorizontalGridEnabled { get; set; } = true;
        public bool isVerticalGridEnabled { get; set; } = true;

        public string Background_Chart_Color { get; set; } = "Black";
        public string Background_Second_Color { get; set; } = "Black";
        public string Axis_Color { get; set; } = "Gray";
        public string Crosshair_Line_Color { get; set; } = "Gray";
        public string Main_Border_Color { get; set; } = "Gray";
        public string Canddle_Up_Color { get; set; } = "Green";
        public string Canddle_Down_Color { get; set; } = "Red";
        public string Canddle_Close_Line_Color { get; set; } = "White";
        public string Grid_Line_Color { get; set; } = "DimGray";
        public string Horizontal_grid_Color { get; set; } = "DimGray";
        public string Vertical_grid_Color { get; set; } = "DimGray";
        public string Time_Axis_Color { get; set; } = "Gray";
        public string Price_Axis_Color { get; set; } = "Gray";
        public WPFChartConstants.lineStyle Price_Axis_Style { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineStyle Time_Axis_Style { get; set; } = WPFChartConstants.lineStyle.Solid;
        public bool Show_Price_Label { get; set; } = true;
        public bool Show_Time_Label { get; set; } = true;

        public int GridSplitterColor { get; set; } = unchecked((int)0xFF808080);
        public int PriceAxisBorderColor { get; set; } = unchecked((int)0xFF808080);
        public int TopLableBorderColor { get; set; } = unchecked((int)0xFF808080);
        public int CrossHairPeriod { get; set; }

        public string HlineColor { get; set; } = "Blue";
        public WPFChartConstants.lineStyle HlineStyle { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineWeight HlineWeight { get; set; } = WPFChartConstants.lineWeight.LineWeightFine;
        public string VlineColor { get; set; } = "Blue";
        public WPFChartConstants.lineStyle VlineStyle { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineWeight VlineWeight { get; set; } = WPFChartConstants.lineWeight.LineWeightFine;
        public string TlineColor { get; set; } = "Blue";
        public WPFChartConstants.lineStyle TlineStyle { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineWeight TlineWeight { get; set; } = WPFChartConstants.lineWeight.LineWeightFine;
        public bool TlineIsrayleft { get; set; }
        public bool TlineIsrayright { get; set; }
        public bool TlineShowPrice { get; set; }
        public string RlineColor { get; set; } = "Blue";
        public WPFChartConstants.lineStyle RlineStyle { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineWeight RlineWeight { get; set; } = WPFChartConstants.lineWeight.LineWeightFine;
        public bool RlineShowPrice { get; set; }
        public bool FlineIsrayleft { get; set; }
        public bool FlineIsrayright { get; set; }
        public string FibonacciLineColor { get; set; } = "Blue";
        public WPFChartConstants.lineStyle FibonacciLineStyle { get; set; } = WPFChartConstants.lineStyle.Solid;
        public WPFChartConstants.lineWeight FibonacciLineWeight { get; set; } = WPFChartConstants.lineWeight.LineWeightFine;
        public bool FibonacciShowPercent { get; set; } = true;
        public List<double> FiboSeries { get; set; } = new List<double> { 0, 23.6, 38.2, 50, 61.8, 100 };
        public string FiboSeriesFileName { get; set; }
        public string SymbolLineColor { get; set; } = "Blue";
        public string TextLineColor { get; set; } = "White";
        public string TextFontFace { get; set; } = "Arial";
        public int TextFontSize { get; set; } = 10;
    }
}
