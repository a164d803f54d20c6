/*
 * Declares the contract for a WPF chart renderer: drawing an IStudy's records between a start and
 * end index, drawing labels into separate left and right canvases, and adding or updating ticks.
 * It also exposes, as read-write properties, the value ranges, scaling and fill flags, label and
 * mark-line collections, colours and chart type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.WpfChart.Factory
{
    public interface ICharts
    {
        void DrawChart(IStudy oIStudy, cCanvasInfo canvasInfo, double tickSpace, int startRecord, int endRecord);
        void DrawLabels(IStudy oIStudy, Canvas cnvsLeft, Canvas cnvsRight, double topHeight, cCanvasInfo canvasInfo, int startRecord, int endRecord);
        /// <summary>
        /// AddTick and UpdateTick take the same arguments as DrawChart, except that they take a
        /// plain Canvas instead of a cCanvasInfo.
        /// </summary>
        void AddTick(IStudy study, Canvas canvas, double tickSpace, int startRecord, int endRecord);
        void UpdateTick(IStudy study, Canvas canvas, double tickSpace, int startRecord, int endRecord);

        double dataMin { get; set; }
        double dataMax { get; set; }

        double areaMin { get; set; }
        double areaMax { get; set; }

        double areaPerPoint { get; set; }
        /// <summary>
        /// tickSpace is both a property and a parameter of DrawChart, AddTick and UpdateTick, so
        /// implementations can receive the value either way.
        /// </summary>
        double tickSpace { get; set; }

        bool Fill { get; set; }
        bool isLogScale { get; set; }

        List<ResultData> lstResultData { get; set; }


        List<TextBlock> lstLeftLabels { get; set; }
        List<TextBlock> lstRightLabels { get; set; }

        List<Line> lstLeftMarkLines { get; set; }
        List<Line> lstRightMarkLines { get; set; }


        List<double> lstDrawLabelHeights { get; set; }
        /// <summary>
        /// Both dictionaries are keyed by string, and DicPlottedLines holds untyped objects, so its
        /// entries must be cast when read.
        /// </summary>
        Dictionary<string, List<Line>> DicLines { get; set; }
        Dictionary<string, List<Object>> DicPlottedLines { get; set; }

        bool LeftMarginVisible { get; set; }
        bool RightMarginVisible { get; set; }


        string startPointContent { get; set; }
        string endPointContent { get; set; }

        Point startPointLocation { get; set; }
        Point endPointLocation { get; set; }

        Canvas canvas { get; set; }
        Ellipse elps { get; set; }

        Brush UpColor { get; set; }
        Brush DownColor { get; set; }
        Brush FillColor { get; set; }

        WPFChartConstants.ChartTypes ChartType { get; set; }
    }
}
