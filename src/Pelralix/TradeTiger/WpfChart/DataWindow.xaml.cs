/*
 * Shows a chart's data-window values in a grid. The constructor applies the current theme and
 * merges the shared theme dictionary. UpdateDataPoints asks the attached ChartContainer to rebuild
 * its dicDataWindow dictionary, rebinds the grid to that dictionary's values and resizes the
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for DataWindow.xaml
    /// </summary>
    public partial class DataWindow
    {

        #region Variable
        public ObservableCollection<DataWindowFileds> obc;
        public List<TextBlock> lstTextBlocks;
        private ChartContainer _chart;
        public DataWindowFileds DWF = new DataWindowFileds();
        public Dictionary<string, float> DicStudyPoints = new Dictionary<string, float>();            
        public ChartContainer chart 
        {
            get { return _chart; }
            set { _chart = value; }        
        }
        #endregion

        #region Constructor
        public DataWindow(ChartContainer chartContainer)
        {
            InitializeComponent();
            this.GetCurrentTheme();
            this.chart = chartContainer;
            obc = new ObservableCollection<DataWindowFileds>();
            AddResource(Themes.ResourceDictionary);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clears before adding, so each call leaves exactly one merged dictionary: the one passed
        /// in.
        /// </summary>
        private void AddResource(ResourceDictionary resourceDictionary)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDictionary);
        }
        public void UpdateDataPoints()
        {
            try
            {
                // Fills the chart's dicDataWindow, which the grid then binds to, so chart must be
                // set before this method runs.
                chart.BuildDataDictionary(chart.dicDataWindow);                
                gridData.IsEnabled = true;
                // Setting ItemsSource to null first forces a rebind even when Values
                // is the same collection instance.
                gridData.ItemsSource = null;
                gridData.ItemsSource = chart.dicDataWindow.Values;
                gridData.BestFitColumns();
                TableView.BestFitColumns();
            }
            catch (Exception ex)
            {
               // Any error is logged under the translated class name and swallowed rather than
               // rethrown.
               GeneralEvents.Reference.OnDebugExceptionLog(
                  TradeTigerLanguage.GetLanguageTranslation(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName), ex);
            }
        }

        #endregion
    }
}
