/*
 * A modal colour-picking window. Its caller sets the picker's starting colour, calls ShowDialog,
 * and afterwards reads isApply and the picker's SelectedColor. Apply records the choice and closes
 * the window, while Escape closes it without recording anything. When the window loads, keyboard
 * focus moves to the Apply button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using Pelralix.TradeTiger.Indicators;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger;
using DevExpress.Xpf.Editors.Settings;

namespace Pelralix.TradeTiger.GraphicSettings
{
    /// <summary>
    /// Interaction logic for ColorPicker.xaml
    /// </summary>
    public partial class ColorPicker : Window
    {
        #region Private Variables
        /// <summary>
        /// Stays false unless Apply succeeds, so a caller treats every other way of closing, such
        /// as Escape or the window's close button, as a cancel.
        /// </summary>
        public bool isApply = false;
        private Color _customColor;
        #endregion
        public ColorPicker()
        {
            InitializeComponent();
        }
        private void foreVerticalColorPicker_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void btnApply_click(Object sender, RoutedEventArgs e)
        {
            try
            {
                // Tints the window with the chosen colour, using the same round-trip through a hex
                // string that PFLevel uses for its button.
                this.Background = new BrushConverter().ConvertFrom(this.foreVerticalColorPicker.SelectedColor.ToString()) as SolidColorBrush;

                // The flag is set before Close, so it is already true when the caller's ShowDialog
                // returns.
                this.isApply = true;
                this.Close();

            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }
        public Color CustomColor
        {
            get
            {
                return _customColor;
            }
            set
            {
                _customColor = value;
            }
        }
        private void foreVerticalColorPicker_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {          
        }
        /// <summary>
        /// Handling Escape in the preview phase closes the window before any child control can
        /// consume the key; marking the event handled stops it from travelling further.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    this.Close();
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            
        }
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void wndColorPicker_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                bool _focuss = this.btnApply.Focus();
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }
    }
}
