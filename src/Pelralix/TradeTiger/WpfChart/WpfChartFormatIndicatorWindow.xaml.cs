/*
 * Provides the dialog for modifying an indicator on a chart container. The constructor applies the
 * theme dictionary and builds a set of position radio buttons. The buttons are not placed in the
 * window here and are exposed through the public list. Escape closes the dialog, and Return calls
 * the chart's study-modify OK handler.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Pelralix.TradeTiger.Global;
        

    /// <summary>
    /// Interaction logic for WpfChartFormatIndicatorWindow.xaml
    /// </summary>
    public partial class WpfChartFormatIndicatorWindow : Window
    {
        /// <summary>
        /// Because all buttons share one GroupName, checking one clears the others, so at most one
        /// position is chosen.
        /// </summary>
        public List<RadioButton> lstPositionBtns = new List<RadioButton>();
        private ChartContainer Chart;
        public WpfChartFormatIndicatorWindow(ChartContainer Chart)
        {
            InitializeComponent();
            this.Chart = Chart;
            // The parameterless SetControlsStyle merges the current theme; the theme
            // dictionary is merged again at the end of the constructor.
            this.SetControlsStyle();
            // The loop runs from 0 through 10 inclusive, giving 11 buttons.
            for (int i = 0; i <= 10; i++)
            {
                lstPositionBtns.Add(new RadioButton()
                  {
                      Content = new TextBlock() { TextWrapping = TextWrapping.Wrap },
                      VerticalAlignment = VerticalAlignment.Top,
                      Margin = new Thickness(5),
                      GroupName = Constants.xINDICATOR_MODIFY_WINDOW_POS
                  });
            }
            SetControlsStyle(Themes.ResourceDictionary);
        }

        private void SetControlsStyle() { SetControlsStyle(Themes.ResourceDictionary); }

        private void SetControlsStyle(ResourceDictionary ControlsColor)
        {
            // Clearing first means each call replaces the merged dictionary instead of adding
            // another copy.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(ControlsColor);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
            // This check runs separately from the Escape check. The OK handler gets null event
            // arguments, so it must not read them, and this handler does not close the window
            // itself.
            if (e.Key == Key.Return)
            {
                Chart.btnModifyStudyOK_Click(sender, null);
            }
        }
    }
}
