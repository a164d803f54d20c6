/*
 * A WPF control that scrolls ticker strings across a canvas. The constructor binds the control to
 * itself and fills DisplayDatas from Constants.MWTickerDatas. When the control loads,
 * AnimateTicker builds a storyboard that moves the items control's Canvas.Right and repeats it
 * forever. Mouse enter and leave pause and resume that storyboard, and CleanUp stops it. Errors
 * inside the try blocks go to GeneralEvents.Reference.SendErrorLog rather than being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// Interaction logic for UCScroller.xaml
    /// </summary>
    public partial class UCScroller
    {
        #region member variable and property
        //Animation for ticker
        private Storyboard mScrollAnimation;

        /// <summary>
        /// Only the constructor assigns this collection, so bindings see one instance for the
        /// control's lifetime.
        /// </summary>
        private ObservableCollection<string> mdisplayDatas;

        /// <summary>
        /// Gets the display data.
        /// </summary>
        /// <value>The display data.</value>
        public ObservableCollection<string> DisplayDatas
        {
            get { return mdisplayDatas; }
            private set { mdisplayDatas = value; }
        }

        private int tickerSpeedInSeconds;

        /// <summary>
        /// Length in seconds of one full pass. It is read only when AnimateTicker runs, so a later
        /// change does not alter a running scroll.
        /// </summary>
        public int TickerSpeedInSeconds
        {
            get { return tickerSpeedInSeconds; }
            set { tickerSpeedInSeconds = value; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UCScroller"/> class.
        /// </summary>
        public UCScroller()
        {
            InitializeComponent();
            try
            {
                // Lets bindings resolve against this control's own properties, such as
                // DisplayDatas.
                DataContext = this;
                mScrollAnimation = new Storyboard();
                DisplayDatas = new ObservableCollection<string>();
                
                foreach (var mwTickerData in Constants.MWTickerDatas)
                {
                    // Blank or whitespace-only entries are dropped, and each kept entry gets a
                    // separator, so "ABC" becomes "ABC      |".
                    if (!string.IsNullOrWhiteSpace(mwTickerData))
                        DisplayDatas.Add(mwTickerData + "      |");
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.SendErrorLog("Canvas_OnLoaded", err);
            }
        }

        #endregion


        private void canvasDisplayData_MouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            try
            {
                // The paused check keeps repeated enter events from pausing an already paused
                // storyboard.
                if (mScrollAnimation == null || mScrollAnimation.GetIsPaused()) return;
                mScrollAnimation.Pause();
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.SendErrorLog("canvasDisplayData_MouseEnter", err);
            }
        }

        private void canvasDisplayData_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (mScrollAnimation == null || !mScrollAnimation.GetIsPaused()) return;
                mScrollAnimation.Resume();
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.SendErrorLog("canvasDisplayData_MouseLeave", err);
            }
        }

        private void AnimateTicker()
        {
            try
            {
                // Clearing first keeps a repeated call from stacking a second animation on the
                // same property.
                mScrollAnimation.Children.Clear();
                // With a ticker 800 wide and a canvas 500 wide, Right runs from -800, fully off
                // the right edge, to 500, fully off the left. ActualWidth is only valid after
                // layout, hence the call from Loaded.
                var animation = new DoubleAnimation
                {
                    From = -itemsControlTicker.ActualWidth,
                    To = canvasDisplayData.ActualWidth,
                    RepeatBehavior = RepeatBehavior.Forever,
                    Duration = new Duration(TimeSpan.FromSeconds(TickerSpeedInSeconds))
                };
                Storyboard.SetTarget(animation, itemsControlTicker);
                Storyboard.SetTargetProperty(animation, new PropertyPath(Canvas.RightProperty));
                mScrollAnimation.Children.Add(animation);
                mScrollAnimation.Begin();
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.SendErrorLog("AnimateTicker", err);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            AnimateTicker();
        }

        public void CleanUp()
        {
            try
            {
                if (mScrollAnimation == null) return;
                mScrollAnimation.Children.Clear();
                mScrollAnimation.Stop();
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.SendErrorLog("Stockwatch_OnWindowClosed", err);
            }
        }
    }
}
