using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of DynamicRpt that DynamicView.UpdateReport and UpdateVisibility set: the four summary
    /// shortcuts' visibility and caption, the strip border's visibility and the neutral colour taken
    /// from the up and down colours. They are dependency properties, as DynamicRpt's own are.
    /// </summary>
    public partial class DynamicRpt
    {
        // Like the segment panels, the summary shortcuts and the border start visible.
        public static readonly DependencyProperty CashVisibleProperty =
            DependencyProperty.Register("CashVisible", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FnoVisibleProperty =
            DependencyProperty.Register("FnoVisible", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CommVisibleProperty =
            DependencyProperty.Register("CommVisible", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CurrVisibleProperty =
            DependencyProperty.Register("CurrVisible", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CashTextProperty =
            DependencyProperty.Register("CashText", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty FnoTextProperty =
            DependencyProperty.Register("FnoText", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty CommTextProperty =
            DependencyProperty.Register("CommText", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty CurrTextProperty =
            DependencyProperty.Register("CurrText", typeof(string), typeof(DynamicRpt), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty BorderVibilityProperty =
            DependencyProperty.Register("BorderVibility", typeof(Visibility), typeof(DynamicRpt), new UIPropertyMetadata(Visibility.Visible));

        // Transparent, like the up and down brushes, until UpdateNeutralColorBrush sets it.
        public static readonly DependencyProperty DynamicNeutralColorBrushProperty =
            DependencyProperty.Register("DynamicNeutralColorBrush", typeof(Brush), typeof(DynamicRpt), new UIPropertyMetadata(Brushes.Transparent));

        public Visibility CashVisible
        {
            get { return (Visibility)GetValue(CashVisibleProperty); }
            set { SetValue(CashVisibleProperty, value); }
        }

        public Visibility FnoVisible
        {
            get { return (Visibility)GetValue(FnoVisibleProperty); }
            set { SetValue(FnoVisibleProperty, value); }
        }

        public Visibility CommVisible
        {
            get { return (Visibility)GetValue(CommVisibleProperty); }
            set { SetValue(CommVisibleProperty, value); }
        }

        public Visibility CurrVisible
        {
            get { return (Visibility)GetValue(CurrVisibleProperty); }
            set { SetValue(CurrVisibleProperty, value); }
        }

        public string CashText
        {
            get { return (string)GetValue(CashTextProperty); }
            set { SetValue(CashTextProperty, value); }
        }

        public string FnoText
        {
            get { return (string)GetValue(FnoTextProperty); }
            set { SetValue(FnoTextProperty, value); }
        }

        public string CommText
        {
            get { return (string)GetValue(CommTextProperty); }
            set { SetValue(CommTextProperty, value); }
        }

        public string CurrText
        {
            get { return (string)GetValue(CurrTextProperty); }
            set { SetValue(CurrTextProperty, value); }
        }

        public Visibility BorderVibility
        {
            get { return (Visibility)GetValue(BorderVibilityProperty); }
            set { SetValue(BorderVibilityProperty, value); }
        }

        public Brush DynamicNeutralColorBrush
        {
            get { return (Brush)GetValue(DynamicNeutralColorBrushProperty); }
            set { SetValue(DynamicNeutralColorBrushProperty, value); }
        }

        /// <summary>
        /// Derives the neutral colour from the up and down colours just set (UpdateVisibility sets
        /// those first): the colour halfway between them, channel by channel. Brushes that are not
        /// solid colours leave the neutral brush as it was.
        /// </summary>
        public void UpdateNeutralColorBrush()
        {
            SolidColorBrush up = DynamicUpColorBrush as SolidColorBrush;
            SolidColorBrush down = DynamicDownColorBrush as SolidColorBrush;
            if (up == null || down == null)
                return;
            Color neutral = Color.FromArgb(
                (byte)((up.Color.A + down.Color.A) / 2),
                (byte)((up.Color.R + down.Color.R) / 2),
                (byte)((up.Color.G + down.Color.G) / 2),
                (byte)((up.Color.B + down.Color.B) / 2));
            DynamicNeutralColorBrush = new SolidColorBrush(neutral);
        }
    }
}
