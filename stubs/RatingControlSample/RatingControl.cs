// Stand-in for RatingControlSample's RatingControl (not served by NuGet): a row of five stars; clicking a star sets Value to its number.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace RatingControlSample
{
    public class RatingControl : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(RatingControl), new FrameworkPropertyMetadata(0d, (d, e) => ((RatingControl)d).ShowValue()));

        private readonly StackPanel stars = new StackPanel { Orientation = Orientation.Horizontal };

        public RatingControl()
        {
            for (int i = 1; i <= 5; i++)
            {
                var star = new ToggleButton { Content = "\u2605", Tag = (double)i, Background = Brushes.Transparent, BorderThickness = new Thickness(0), FontSize = 18 };
                star.Click += (s, e) => Value = (double)((FrameworkElement)s).Tag;
                stars.Children.Add(star);
            }
            Content = stars;
            ShowValue();
        }

        /// <summary>The stars chosen, 0 while none is.</summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private void ShowValue()
        {
            foreach (ToggleButton star in stars.Children)
            {
                star.IsChecked = (double)star.Tag <= Value;
                star.Foreground = star.IsChecked == true ? Brushes.Goldenrod : Brushes.Gray;
            }
        }
    }
}
