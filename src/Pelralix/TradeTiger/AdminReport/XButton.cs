/*
 * A button whose Name flips between XAuthButton and XFreezeButton, tracked by the IsTogglePressed
 * dependency property. Clicking toggles the property, and the change callback also renames, so
 * setting the property from code or a binding keeps the name in step.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdminReport
{
    public class XButton : Button
    {
        public XButton()
        {
            this.Name = "XAuthButton";
        }

        /// <summary>
        /// Registered as "IsTogglePressed" with a default of Collapsed, which matches the name the
        /// constructor assigns.
        /// </summary>
        public static readonly DependencyProperty ToggleOnProperty = DependencyProperty.Register("IsTogglePressed", typeof(Visibility), typeof(XButton), new PropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(XButton.TogglePropertyChanged)));

        public Visibility IsTogglePressed
        {
            get { return (Visibility)base.GetValue(ToggleOnProperty); }
            set { base.SetValue(ToggleOnProperty, value); }
        }

        public static void TogglePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Any value other than Visible, including Hidden, gives XAuthButton.
            if ((Visibility)e.NewValue != Visibility.Visible)
                ((XButton)sender).Name = "XAuthButton";
            else
                ((XButton)sender).Name = "XFreezeButton";
        }

        protected override void OnClick()
        {
            // The base call raises Click before the flip, so Click handlers still see the old
            // state.
            base.OnClick();

            if (this.IsTogglePressed == Visibility.Visible)
            {
                this.Name = "XAuthButton";
                this.IsTogglePressed = Visibility.Collapsed;
            }
            else
            {
                this.Name = "XFreezeButton";
                this.IsTogglePressed = Visibility.Visible;
            }
        }
    }
}
