/*
 * Holds a serializable map from string keys to templates, each bundling a graph template, its XY
 * chart data info and a graph key.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;

namespace Pelralix
{
    [Serializable]
    public class GraphLayout
    {
        /// <summary>
        /// Keys are unique: Add with an existing key throws, while the indexer replaces the stored
        /// template.
        /// </summary>
        public Dictionary<string, XGraphTemplate> graphLayout = new Dictionary<string, XGraphTemplate>();
    }

    [Serializable]
    public partial class XGraphTemplate
    {
        public GraphTemplate GraphTemplate { get; set; }

        public XYChartDataInfo XYChartDataInfo { get; set; }

        public GraphKey GraphKey { get; set; }
    }
}
