/*
 * Attached property that gives any UIElement keyboard focus when IsFocused changes to true,
 * typically from a binding. A change to false does nothing, and the stored value does not follow
 * actual focus.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.SmartSearch
{
    public static class FocusExtension
    {
        public static readonly DependencyProperty IsFocusedProperty =
         DependencyProperty.RegisterAttached("IsFocused", typeof(bool),
         typeof(FocusExtension), new PropertyMetadata(false, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            // Targets must be UIElements, because this direct cast throws for any other
            // DependencyObject.
            var uie = (UIElement)d;
            if ((bool)e.NewValue)
            {
                bool x = uie.Focus();
            }
        }
    }
}
