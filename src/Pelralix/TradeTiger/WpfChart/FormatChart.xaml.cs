/*
 * A dialog that edits chart settings through three property grids, one each for general, color and
 * style options. The Default button reloads the container's defaults and copies them into those
 * objects. OK reads the grids' selected objects back, writes every field into container.Settings,
 * then applies colors, styles and general settings and redraws before closing. Escape or Cancel
 * close without writing anything back, and Return runs the OK path.
 */
using System.Windows;
using System.Windows.Input;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for FormatChart.xaml
    /// </summary>
    public partial class FormatChart : Window
    {
        /// <summary>
        /// Assigned only in the constructor; every button handler dereferences it.
        /// </summary>
        ChartContainer container;
        /// <summary>
        /// OK replaces these three with whatever objects the grids hold at that moment.
        /// </summary>
        public ChartStyles objChartStyles = new ChartStyles();
        public ChartColors objChartColors = new ChartColors();
        public ChartGeneral objChartGeneral = new ChartGeneral();

        public FormatChart ( ChartContainer chartContainer )
        {
            InitializeComponent();
            // Theming runs after InitializeComponent so the XAML elements already exist.
            ThemeHelper.ApplyTheme(this);
            LoadResources(ThemeHelper.GetThemeResources());
            container = chartContainer;
        }
        private void LoadResources(ResourceDictionary resources)
        {
            // Clearing first leaves only one theme dictionary merged, so repeated loads don't
            // stack up.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resources);
        }

        private void Window_PreviewKeyDown ( object sender,KeyEventArgs e )
        {
            // Escape closes without touching container.Settings.
            if (Key.Escape == e.Key)
            {
                this.Close();
            }

            if (Key.Return == e.Key)
            {

                // Passes null event args, which the OK handler never reads, so pressing Return
                // behaves like clicking OK.
                btnFormatChartOk_Click(sender, null);
            }
        }

        private void btnFormatChartDefault_Click ( object sender,RoutedEventArgs e )
        {
            // Must run before the copies below, because they read container.Settings. Nothing in
            // this handler reapplies or redraws the chart; only the grids show the reloaded
            // values.
            container.LoadDefaultSettings(); //load defaults
            
            objChartGeneral.HighLowPanel = container.Settings.HighLowPanel;
            objChartGeneral.IsHighLowPanel = container.Settings.IsHighLowPanel;
            objChartGeneral.PreOpenDataPanel = container.Settings.PreOpenDataPanel;

            objChartGeneral.Ohlc = container.Settings.Ohlc;
            objChartGeneral.Volume = container.Settings.Volume;
            objChartGeneral.TimeScale = container.Settings.TimeScale;


            objChartColors.Background = container.Settings.BackgroundColor;
            objChartColors.CandleDown = container.Settings.CandleDownColor;
            objChartColors.CandleNeutral = container.Settings.CandleNeutralColor;
            objChartColors.CandleUp = container.Settings.CandleUpColor;
            objChartColors.CrossHair = container.Settings.CrossHairColor;
            objChartColors.Grid = container.Settings.GridColor;
            objChartColors.HorizontalAxis = container.Settings.HorizontalAxisColor;
            objChartColors.TimeScale = container.Settings.TimeScaleColor;
            objChartColors.TimeScaleText = container.Settings.TimeScaleTextColor;
            objChartColors.VolumeDown = container.Settings.VolumeDownColor;
            objChartColors.VolumeNeutral = container.Settings.VolumeNeutralColor;
            objChartColors.VolumeUp = container.Settings.VolumeUpColor;
            objChartColors.VerticalAxis = container.Settings.VerticalAxisColor;
            objChartColors.OhlcText = container.Settings.OhlcTextColor;

            objChartStyles.Price = container.Settings.PriceStyle;
            objChartStyles.Time_Scale = container.Settings.TimeScaleStyle;

            // Reassigning SelectedObject and then calling Refresh makes each grid show the new
            // values.
            pgGeneral.SelectedObject = objChartGeneral;
            pgColors.SelectedObject = objChartColors;
            pgStyles.SelectedObject = objChartStyles;

            pgColors.Refresh();
            pgGeneral.Refresh();
            pgStyles.Refresh();
        }
        public void btnFormatChartOk_Click ( object sender,RoutedEventArgs e )
        {
            // The casts pick up the objects currently in the grids, so edits made there are what
            // get written.
            objChartGeneral = (ChartGeneral)pgGeneral.SelectedObject;
            objChartStyles = (ChartStyles)pgStyles.SelectedObject;
            objChartColors = (ChartColors)pgColors.SelectedObject;

            //General Chart Intialized
            container.Settings.HighLowPanel = objChartGeneral.HighLowPanel;
            container.Settings.IsHighLowPanel = objChartGeneral.IsHighLowPanel;
            container.Settings.PreOpenDataPanel = objChartGeneral.PreOpenDataPanel;
            container.Settings.Ohlc = objChartGeneral.Ohlc;
            container.Settings.Volume = objChartGeneral.Volume;
            container.Settings.TimeScale = objChartGeneral.TimeScale;

            //Colors Intialized
            container.Settings.BackgroundColor = objChartColors.Background;
            container.Settings.CandleDownColor = objChartColors.CandleDown;
            container.Settings.CandleNeutralColor = objChartColors.CandleNeutral;
            container.Settings.CandleUpColor = objChartColors.CandleUp;
            container.Settings.CrossHairColor = objChartColors.CrossHair;
            container.Settings.GridColor = objChartColors.Grid;
            container.Settings.HorizontalAxisColor = objChartColors.HorizontalAxis;
            container.Settings.TimeScaleColor = objChartColors.TimeScale;
            container.Settings.TimeScaleTextColor = objChartColors.TimeScaleText;
            container.Settings.VolumeDownColor = objChartColors.VolumeDown;
            container.Settings.VolumeNeutralColor = objChartColors.VolumeNeutral;
            container.Settings.VolumeUpColor = objChartColors.VolumeUp;
            container.Settings.VerticalAxisColor = objChartColors.VerticalAxis;
            container.Settings.OhlcTextColor = objChartColors.OhlcText;
       
            //Style Setting
            container.Settings.PriceStyle = objChartStyles.Price;
            container.Settings.TimeScaleStyle = objChartStyles.Time_Scale;

            // The apply calls come after all Settings writes, so each one sees the final values
            // before RedrawChart repaints.
            container.ApplyChartColors();
            container.ApplyChartStyles();
            container.ApplyGeneralSettings();
            container.RedrawChart(true, false);

            this.Close();
        }
        private void btnFormatChartCancel_Click ( object sender,RoutedEventArgs e )
        {
            // Writes nothing back, but a Default click made earlier has already run
            // LoadDefaultSettings on the container.
            this.Close();
        }
    }
}
