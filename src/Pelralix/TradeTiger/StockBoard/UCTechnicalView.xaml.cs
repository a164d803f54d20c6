/*
 * Hosts a chart container whose overlay starts hidden, and passes the term chosen in a combo box
 * to listeners through a static event. Because the event is static, a listener hears changes from
 * every instance of the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Threading.Timer;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCTechnicalView.xaml
    /// </summary>
    public partial class UCTechnicalView : UserControl
    {
        public UCTechnicalView()
        {
            InitializeComponent();
            ChartContainer.OverLay.Visibility = Visibility.Hidden;
        }

        public static event OnTechTermChangedHandler OnTechTermChanged;
        public delegate void OnTechTermChangedHandler(string Term);
        
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (OnTechTermChanged != null)
                {
                    // When nothing is selected, SelectedValue is null and ToString throws. The
                    // catch then logs the error, and listeners are not called.
                    OnTechTermChanged(((ComboBox)sender).SelectedValue.ToString());
                }
                // Marks the routed SelectionChanged as handled so that parent elements do not
                // react to it as well.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExpErrEntry("ComboBox_SelectionChanged", ex);
            }
        }
    }
}
