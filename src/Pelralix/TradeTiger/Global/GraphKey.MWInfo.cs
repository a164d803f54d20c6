namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// What the main window's MF Chart item (MainWindow.MFChart_Click) opens the chart of: the kind of chart
        /// (Constants.StringMutualFund), the focused scheme's scrip code and its exchange. Not saved with the key.
        /// </summary>
        [field: System.NonSerialized]
        public string ChartWithCompare { get; set; }
        [field: System.NonSerialized]
        public string ChartScrip { get; set; }
        [field: System.NonSerialized]
        public string ChartScripExchange { get; set; }
    }
}
