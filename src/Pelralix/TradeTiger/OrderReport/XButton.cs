/*
 * A button whose text reads "Expand" or "Collapse" according to the IsTogglePressed dependency
 * property, where Visible means "Collapse". Each click flips the property. The change callback
 * keeps the text in step when a binding or other code sets the property.
 */
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    public class XButton : System.Windows.Controls.Button
    {
        public XButton()
        {
            this.Content = "Expand";
        }

        /// <summary>
        /// The property is registered under the name IsTogglePressed with a default of Collapsed,
        /// which matches the "Expand" text set in the constructor. The callback runs only when the
        /// value actually changes.
        /// </summary>
        public static readonly DependencyProperty ToggleOnProperty = System.Windows.DependencyProperty.Register("IsTogglePressed", typeof(System.Windows.Visibility), typeof(XButton), new PropertyMetadata(System.Windows.Visibility.Collapsed, TogglePropertyChanged));
        public System.Windows.Visibility IsTogglePressed
        {
            get { return (System.Windows.Visibility)GetValue(ToggleOnProperty); }
            set { SetValue(ToggleOnProperty, value); }
        }

        public static void TogglePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if ((System.Windows.Visibility)e.NewValue == System.Windows.Visibility.Visible)
                ((XButton)sender).Content = "Collapse";
            else
                ((XButton)sender).Content = "Expand";
        }

        protected override void OnClick()
        {
            base.OnClick();

            if (this.IsTogglePressed == System.Windows.Visibility.Visible)
            {
                this.Content = "Expand";
                this.IsTogglePressed = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.Content = "Collapse";
                this.IsTogglePressed = System.Windows.Visibility.Visible;
            }
        }
    }
}
