/*
 * Shows level watch zones one at a time in a taskbar-style notification window and lets the user
 * step through them. OnInitiatePopup stores the given list on a LevelWatchPopupDistributer, which
 * becomes DataContext, looks up the zone by id and shows the window. Before ShowPopUp it applies
 * duration and opacity from IgniteSettings with lower limits. The prev and next handlers find the
 * current position with IndexOf on each click, then update CurrentItem, the optional delivery text
 * lines and the button states.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using WPFTaskBar_Library;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Interaction logic for LevelWatchPopup.xaml
    /// </summary>
    public partial class LevelWatchPopup : WPFTaskBarNotifier
    {
        /// <summary>
        /// Holds the zone list and the current item that the navigation buttons move through, and
        /// is bound as DataContext.
        /// </summary>
        private LevelWatchPopupDistributer obj_LevelWatchPopupInstance;

        public LevelWatchPopup()
        {
            InitializeComponent();
            obj_LevelWatchPopupInstance = new LevelWatchPopupDistributer();
        }

        /// <summary>
        /// If no item has the given zoneId, the window is not shown, but the list is still stored
        /// and DataContext is still set.
        /// </summary>
        public void OnInitiatePopup(ObservableCollection<ZoneDataItem> obj, long zoneId)
        {
            try
            {
                obj_LevelWatchPopupInstance.LevelWatchPopup = obj;
                ZoneDataItem current = obj.FirstOrDefault(o => o.ZoneId == zoneId);
                if (current != null)
                {
                    Show();

                    bool isShow = IsVisible;

                    // The notifier timing and opacity are set between Show and ShowPopUp.
                    WpfAlertNotifier();

                    ShowPopUp();

                    obj_LevelWatchPopupInstance.CurrentItem = current;
                    UpdateButtonSection(obj_LevelWatchPopupInstance.CurrentItem);

                    int index = obj_LevelWatchPopupInstance.LevelWatchPopup.IndexOf(obj_LevelWatchPopupInstance.CurrentItem);

                    // With three items and index 0, Prev is disabled and Next is enabled. With a
                    // single item, both are disabled.
                    btnPrev.IsEnabled = !(index == 0);
                    btnNext.IsEnabled = !(index == obj_LevelWatchPopupInstance.LevelWatchPopup.Count - 1);

                    if (IgniteSettings.Reference.IsBeepOnIgAlert) Console.Beep(500, 500);
                }
                DataContext = obj_LevelWatchPopupInstance;
            }
            catch (Exception ex) { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// All four lines are collapsed first so values from the previously shown zone do not
        /// remain. Each line then reappears only when its value is non-empty, formatted as
        /// "title:value".
        /// </summary>
        private void UpdateButtonSection(ZoneDataItem zone)
        {
            txtFirst.Visibility = Visibility.Collapsed;
            txtSecond.Visibility = Visibility.Collapsed;

            txtThird.Visibility = Visibility.Collapsed;
            txtFourth.Visibility = Visibility.Collapsed;
            if (!string.IsNullOrEmpty(zone.S5DayDelivery))
            {
                txtFirst.Visibility = Visibility.Visible;
                txtFirst.Text = string.Format("{0}:{1}", Constants.MaxAvgTitle, zone.S5DayDelivery);
            }

            if (!string.IsNullOrEmpty(zone.S5DayDeliveryChange))
            {
                txtSecond.Visibility = Visibility.Visible;
                txtSecond.Text = string.Format("{0}:{1}", Constants.MaxAvgChangeTitle, zone.S5DayDeliveryChange);
            }

            if (!string.IsNullOrEmpty(zone.S20DayDelivery))
            {
                txtThird.Visibility = Visibility.Visible;
                txtThird.Text = string.Format("{0}:{1}", Constants.Max20Title, zone.S20DayDelivery);
            }

            if (!string.IsNullOrEmpty(zone.S20DayDeliveryChange))
            {
                txtFourth.Visibility = Visibility.Visible;
                txtFourth.Text = string.Format("{0}:{1}", Constants.Max20ChangeTitle, zone.S20DayDeliveryChange);
            }
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The index is looked up again on each click. If CurrentItem were not in the list,
                // IndexOf would return -1, so the decrement gives -2 and nothing changes.
                int currentIndex = obj_LevelWatchPopupInstance.LevelWatchPopup.IndexOf(obj_LevelWatchPopupInstance.CurrentItem);

                currentIndex--;
                if (currentIndex >= 0)
                {
                    obj_LevelWatchPopupInstance.CurrentItem = obj_LevelWatchPopupInstance.LevelWatchPopup[currentIndex];
                    UpdateButtonSection(obj_LevelWatchPopupInstance.CurrentItem);
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;

                    // Reaching the first item disables Prev. Next stays enabled because there is
                    // now an item after the current one.
                    if (currentIndex == 0) btnPrev.IsEnabled = false;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If IndexOf returns -1, the increment gives 0, which moves to the first item.
                int currentIndex = obj_LevelWatchPopupInstance.LevelWatchPopup.IndexOf(obj_LevelWatchPopupInstance.CurrentItem);

                currentIndex++;
                if (currentIndex < obj_LevelWatchPopupInstance.LevelWatchPopup.Count)
                {
                    obj_LevelWatchPopupInstance.CurrentItem = obj_LevelWatchPopupInstance.LevelWatchPopup[currentIndex];
                    UpdateButtonSection(obj_LevelWatchPopupInstance.CurrentItem);
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;

                    if (currentIndex == obj_LevelWatchPopupInstance.LevelWatchPopup.Count - 1) { btnNext.IsEnabled = false; }
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }

        private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ForceHidden();
        }

        private void btnChart_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btnSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            obj_LevelWatchPopupInstance.OpenUserSettings();
        }

        /// <summary>
        /// Both settings are raised to a minimum: opacity to at least 0.5, and duration to at least
        /// 5 seconds. HideAfter is in milliseconds, so a configured duration of 3 becomes 5 and
        /// then 5000. The animation duration is fixed at 2000 whatever the settings are.
        /// </summary>
        private void WpfAlertNotifier()
        {
            try
            {
                int o_dAlertDuration = IgniteSettings.Reference.IgAlertDuration;
                double o_dAlertOpacity = IgniteSettings.Reference.IgAlertOpacity;

                if (o_dAlertOpacity < 0.5)
                {
                    o_dAlertOpacity = 0.5;
                }
                if (o_dAlertDuration < 5)
                {
                    o_dAlertDuration = 5;
                }
                this.AnimationDuration = 2000;

                this.HideAfter = o_dAlertDuration * 1000;
                this.Opacity = o_dAlertOpacity;
            }
            catch (Exception ex)
            { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }
    }
}
