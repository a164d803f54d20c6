using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for SqaureMsg.xaml
    /// </summary>
    public partial class SqaureMsg : Window
    {
        /// <summary>
        /// This is SqaureMsg constructor
        /// </summary>
        public SqaureMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method - ApplyTheme
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// Event - Window_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus must be set on the UI thread, so calls from another thread are marshalled
                // through the dispatcher.
                if (Dispatcher.CheckAccess() == false)
                {
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                       (System.Threading.ThreadStart)delegate { btnYes.Focus(); });
                }
                else
                {
                    btnYes.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, ex.ToString());
            }
        }

        /// <summary>
        /// Event - Window_PreviewKeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        // Setting DialogResult before the window has loaded throws, so Escape and
                        // the buttons do nothing until it has.
                        if (this.IsLoaded)
                        {
                            this.DialogResult = false;
                            GeneralEvents.Reference.InvokeClosePopup(this);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, ex.ToString());
            }
        }

        /// <summary>
        /// Event - btnYes_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.IsLoaded)
                {
                    // Setting DialogResult to true closes a modal dialog; the No path also raises
                    // the global close-popup event.
                    this.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, ex.ToString());
            }
        }

        /// <summary>
        /// Event - btnNo_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.IsLoaded)
                {
                    this.DialogResult = false;
                    GeneralEvents.Reference.InvokeClosePopup(this);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, ex.ToString());
            }
        }
    }
}
