using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace WPFTaskBar_Library
{
    /// <summary>
    /// The alert popup window the Ignite, TradeHunter and XLT popups derive from: borderless and
    /// topmost at the bottom corner of the work area, it fades in, stays HideAfter ms (and
    /// TimeBeforeFade more), then fades out and hides.
    /// </summary>
    public class WPFTaskBarNotifier : Window, INotifyPropertyChanged
    {
        private readonly DispatcherTimer hideTimer = new DispatcherTimer();
        private double shownOpacity = 1;

        /// <summary>Length of the fade in and of the fade out, in ms.</summary>
        public int AnimationDuration { get; set; } = 1000;
        /// <summary>Time the popup waits at full opacity after HideAfter before fading out, in ms.</summary>
        public int TimeBeforeFade { get; set; }
        /// <summary>Time the popup stays after its fade in, in ms.</summary>
        public int HideAfter { get; set; } = 5000;
        /// <summary>True: the popup stands at the left corner of the work area, else at the right.</summary>
        public bool AnimateFromLeft { get; set; }

        public WPFTaskBarNotifier()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            SizeToContent = SizeToContent.WidthAndHeight;
            hideTimer.Tick += (s, e) => HidePopUp();
        }

        /// <summary>
        /// Shows the popup in its corner and fades it in to the opacity set on it; a popup already
        /// shown starts its time again.
        /// </summary>
        public void ShowPopUp()
        {
            if (Opacity > 0) shownOpacity = Opacity;
            hideTimer.Stop();
            Show();
            UpdateLayout();
            Rect area = SystemParameters.WorkArea;
            Left = AnimateFromLeft ? area.Left : area.Right - ActualWidth;
            Top = area.Bottom - ActualHeight;
            BeginAnimation(OpacityProperty, new DoubleAnimation(0, shownOpacity, TimeSpan.FromMilliseconds(AnimationDuration)));
            hideTimer.Interval = TimeSpan.FromMilliseconds(AnimationDuration + HideAfter + TimeBeforeFade);
            hideTimer.Start();
        }

        /// <summary>Fades the popup out, then hides it.</summary>
        public void HidePopUp()
        {
            hideTimer.Stop();
            if (!IsVisible) return;
            DoubleAnimation fadeOut = new DoubleAnimation(0, TimeSpan.FromMilliseconds(AnimationDuration));
            fadeOut.Completed += (s, e) => { if (!hideTimer.IsEnabled) ForceHidden(); };
            BeginAnimation(OpacityProperty, fadeOut);
        }

        /// <summary>Hides the popup at once, without the fade out.</summary>
        public void ForceHidden()
        {
            hideTimer.Stop();
            BeginAnimation(OpacityProperty, null);
            Opacity = shownOpacity;
            Hide();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the popup's bindings that the named property changed (the Ignite call popup's labels read the current call).</summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
