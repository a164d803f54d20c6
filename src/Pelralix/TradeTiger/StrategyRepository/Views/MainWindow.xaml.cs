/*
 * Code-behind for the main window. It resets the audio notification at start, reads alert data
 * through a static property, and reports whether the app-data folder holds any files. Its popup
 * button creates a PopupDistributor that shows the strategy popup.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region constructor
        public MainWindow()
        {
            InitializeComponent();
            // Runs once after the XAML loads, so the window starts with the Nothing audio
            // notification selected.
            AudioHelper.CurrentAudio = AudioHelper.NotificationEnum.Nothing;
        }
        #endregion

        #region Control events
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        private void btnAlertWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion     

        internal static string AlertData
        {
            get
            {
                return Alert.Data;
            }
        }

        /// <summary>
        /// Returns true only when the directory exists and holds at least one file of any kind. A
        /// missing or empty directory gives false, and so does any I/O error, which also raises an
        /// alert.
        /// </summary>
        public static bool CheckDirectoryExists()
        {
            try
            {
                if (Directory.Exists(Constants.AppData_DirectoryPath))
                {
                    string[] xmlFiles = Directory.GetFiles(Constants.AppData_DirectoryPath);
                    if (xmlFiles.Length > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseSendAlert("CheckDirectoryExists", ex.ToString());
                return false;
            }
        }

        private void btnMyActivity_Click(object sender, RoutedEventArgs e)
        {
            MyActivity activity = new MyActivity(1);
        }

        private void btnPopup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each click builds a new distributor, which subscribes to the static
                // strategy-call event and, given true, tries to show the popup. EnQData then
                // creates the popup if needed and queues it to be shown.
                PopupDistributor popWindow = new PopupDistributor(true);
                popWindow.EnQData(0);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseSendAlert("Error:", ex.ToString());
            }
        }
    }
}
