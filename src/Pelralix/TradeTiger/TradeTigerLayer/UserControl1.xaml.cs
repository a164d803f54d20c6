/*
 * Backs the settings panel for the API tracker. On construction it copies the shared APISettings
 * values into the radio buttons, check boxes and line-limit box. Change handlers then compare the
 * controls with those stored values to enable or disable the save button. Saving trims the
 * tracker's two logs against the entered limit, writes the control values back into APISettings
 * and calls SaveTData, while Clear empties both logs. Several handlers open help addresses or a
 * history folder through Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Linq.Expressions;
using System.IO.Packaging;
using System.Windows.Threading;
using System.Threading;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class APISettingsControl : UserControl
    {
        /// <summary>
        /// Holds APISettings.Reference as it was at construction; settings reads and writes use
        /// this field, though some checks read APISettings.Reference directly.
        /// </summary>
        private APISettings lRMSSettings;

        /// <summary>
        /// The static initializer builds one instance, and each constructor call replaces Reference
        /// with itself, so it points at the most recently constructed control.
        /// </summary>
        public static APISettingsControl Reference = new APISettingsControl();

        #region init

        public APISettingsControl()
        {
            
            InitializeComponent();
            // Any exception while loading settings goes to the global exception event instead of
            // leaving the constructor.
            try
            {
                Reference = this;

                this.lRMSSettings = APISettings.Reference;
                AssignDeserializeData();
            }
            catch (Exception e)
            {
                Global.GeneralEvents.Reference.RaiseOnException(this, e);
            }
        }

        #endregion


        private void hylnkAPIDOC_Click(object sender, RoutedEventArgs e)
        {
            CreateWebBrowserwindow("https://api.broker.example/APISignupNew.aspx?utm_source=Website&utm_medium=Website&utm_campaign=API&C_ID=250");
        }

        private void hylnkSampleCode_Click(object sender, RoutedEventArgs e)
        {
            CreateWebBrowserwindow(Pelralix.TradeTiger.Links.WebLinks.APIintegrationLink);
        }

        private void rbngrpAPIHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            CreateWebBrowserwindow(Pelralix.TradeTiger.Links.WebLinks.APIAlgoAPILink);
        }

        

        /// <summary>
        /// Passes the path to Process.Start so the system's registered handler opens it; an empty
        /// path does nothing.
        /// </summary>
        public void CreateWebBrowserwindow(string path)
        {            
            if (path!= "")
            {
              System.Diagnostics.Process.Start (path);
            }
            
        }

        public void APILog_LiveUpdates(object sender, RoutedEventArgs e)
        {

        }

        public void APILog_BrowHistry(object sender, RoutedEventArgs e)
        {
            // Opens the history folder only when it exists on disk.
            if (System.IO.Directory.Exists(APISettings.Reference.APIBrowHistoryPath))
                System.Diagnostics.Process.Start(APISettings.Reference.APIBrowHistoryPath);

        }

        public void CheckControlsVisibility(object sender, RoutedEventArgs e)
        {
            // Despite the name, this only sets the save button, enabling it when any control
            // differs from its stored setting. Because && binds tighter than ||, each null check
            // guards only its own comparison. Controls can still be null while InitializeComponent
            // is creating them and raising their events.
            if (rbtnsimple != null && rbtnsimple.IsChecked != this.lRMSSettings.IsSimple || rbtndetails != null &&

                rbtndetails.IsChecked != this.lRMSSettings.IsDetail || chkorder != null &&
                chkorder.IsChecked != this.lRMSSettings.IsOrder || chkreports != null &&
                chkreports.IsChecked != this.lRMSSettings.IsReport || chkfeed != null &&
                chkfeed.IsChecked != this.lRMSSettings.IsFeed || chkgeneral != null &&
                chkgeneral.IsChecked != this.lRMSSettings.IsGeneral)
            {
                if (btnsave != null) btnsave.IsEnabled = true;
            }
            else
            {
                if (btnsave != null) btnsave.IsEnabled = false;
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {

            // Trimming runs only once the tracker has been created.
            if (APITracker.Reference != null)
            {
                // Parsed outside the try, so non-numeric text throws out of the handler before
                // anything is saved.
                int MaxValue = Convert.ToInt32(rtxtboxMaxLns.Text);
                try
                {
                    if (Reference.Dispatcher.CheckAccess() == false)
                    {
                        var o = Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                                   new System.Threading.ThreadStart(delegate

                                   {
                                       while (APITracker.Reference.rtxtboxSent.Document.Blocks.Count - 1 >= MaxValue)
                                       {
                                           APITracker.Reference.rtxtboxSent.Document.Blocks.Remove(APITracker.Reference.rtxtboxSent.Document.Blocks.ElementAt<Block>(MaxValue - 1));
                                       }

                                       while (APITracker.Reference.rtxtboxReceived.Document.Blocks.Count - 1 > APISettings.Reference.MaxValue)
                                       {
                                           APITracker.Reference.rtxtboxReceived.Document.Blocks.Remove(APITracker.Reference.rtxtboxReceived.Document.Blocks.ElementAt<Block>(MaxValue - 1));
                                       }
                                   }));

                    }
                    else
                    {
                        // Removes the block at index MaxValue - 1 while more than MaxValue + 1
                        // blocks remain; with MaxValue 5 and 8 blocks, two removals leave 6.
                        while (APITracker.Reference.rtxtboxSent.Document.Blocks.Count - 1 > MaxValue)
                        {
                            APITracker.Reference.rtxtboxSent.Document.Blocks.Remove(APITracker.Reference.rtxtboxSent.Document.Blocks.ElementAt<Block>(MaxValue - 1));
                        }

                        while (APITracker.Reference.rtxtboxReceived.Document.Blocks.Count - 1 > APISettings.Reference.MaxValue)
                        {
                            APITracker.Reference.rtxtboxReceived.Document.Blocks.Remove(APITracker.Reference.rtxtboxReceived.Document.Blocks.ElementAt<Block>(MaxValue - 1));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.GeneralEvents.Reference.RaiseOnLogger(this, ex.Message);
                }
            }
            // GetValueOrDefault stores an unset check state as false.
            this.lRMSSettings.IsSimple = rbtnsimple.IsChecked.GetValueOrDefault();
            this.lRMSSettings.IsDetail = rbtndetails.IsChecked.GetValueOrDefault();
            this.lRMSSettings.IsOrder = chkorder.IsChecked.GetValueOrDefault();
            this.lRMSSettings.IsReport = chkreports.IsChecked.GetValueOrDefault();

            this.lRMSSettings.IsFeed = chkfeed.IsChecked.GetValueOrDefault();
            this.lRMSSettings.IsGeneral = chkgeneral.IsChecked.GetValueOrDefault();
           
            this.lRMSSettings.MaxValue = Convert.ToInt32(rtxtboxMaxLns.Text);

            APISettings.SaveTData();
            // The controls now match the stored values, so saving is disabled until something
            // changes again.
            this.btnsave.IsEnabled = false;
        }

        /// <summary>
        /// Pushes the stored settings into the controls; assigning IsChecked can raise the
        /// controls' Checked or Unchecked handlers.
        /// </summary>
        public void AssignDeserializeData()
        {
            this.rbtnsimple.IsChecked = this.lRMSSettings.IsSimple;
            this.rbtndetails.IsChecked = this.lRMSSettings.IsDetail;
            this.chkorder.IsChecked = this.lRMSSettings.IsOrder;
            this.chkreports.IsChecked = this.lRMSSettings.IsReport;

            this.chkfeed.IsChecked = this.lRMSSettings.IsFeed;
            this.chkgeneral.IsChecked = this.lRMSSettings.IsGeneral;
            this.rtxtboxMaxLns.Text = Convert.ToString(this.lRMSSettings.MaxValue);

        }

        private void rtxtboxMaxLns_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A number below 5 is replaced with 50000. Empty or non-numeric text reaches
                // Convert.ToInt64 first and throws, and the catch below handles it by restoring
                // the stored limit.
                if (Convert.ToInt64(rtxtboxMaxLns.Text) < 5 || String.IsNullOrEmpty(rtxtboxMaxLns.Text))
                {
                    rtxtboxMaxLns.Text = "50000";
                }

                // For example, entering 3 is rewritten to 50000, and save is then enabled unless
                // the stored limit is already 50000.
                if (!String.IsNullOrEmpty(rtxtboxMaxLns.Text) && Convert.ToInt64(rtxtboxMaxLns.Text) != APISettings.Reference.MaxValue)
                {
                    btnsave.IsEnabled = true;
                }
                else
                {
                    btnsave.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // Assigning Text raises TextChanged, which re-evaluates the save button for the
                // restored value; focus then returns to the box and the error is logged.
                rtxtboxMaxLns.Text = "";
                rtxtboxMaxLns.Text = Convert.ToString(APISettings.Reference.MaxValue);
                rtxtboxMaxLns.Focus();
                Global.GeneralEvents.Reference.RaiseOnLogger(this, "ERROR IN LOST FOCUS OF NUMBER OF LINES RICH TEXT BOX" + ex);
            }
        }

        private void rtxtboxMaxLns_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Enables save only for a non-empty number of at least 5 that differs from the
                // stored limit; empty text short-circuits to the disabled branch without parsing.
                if (!String.IsNullOrEmpty(rtxtboxMaxLns.Text) && Convert.ToInt64(rtxtboxMaxLns.Text) != APISettings.Reference.MaxValue && Convert.ToInt64(rtxtboxMaxLns.Text) >= 5)
                {
                    btnsave.IsEnabled = true;
                }
                else
                {
                    btnsave.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // Non-numeric text is replaced with the stored limit, which raises this handler
                // again with valid text.
                rtxtboxMaxLns.Text = "";
                rtxtboxMaxLns.Text = Convert.ToString(APISettings.Reference.MaxValue);
                rtxtboxMaxLns.Focus();
                Global.GeneralEvents.Reference.RaiseOnLogger(this, "ERROR IN LOST FOCUS OF NUMBER OF LINES RICH TEXT BOX" + ex);
            }
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
 
             try
            {
                // Empties both tracker logs, going through this control's Dispatcher when called
                // off its thread. If the tracker has never been created, the resulting exception
                // is caught and logged.
                if (Reference.Dispatcher.CheckAccess() == false)
                {
                    var o = Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                               new System.Threading.ThreadStart(delegate

                               {
                                        APITracker.Reference.rtxtboxReceived.Document.Blocks.Clear();
                                        APITracker.Reference.rtxtboxSent.Document.Blocks.Clear();
                                   }));

                }
                else
                 {
                     APITracker.Reference.rtxtboxReceived.Document.Blocks.Clear();
                     APITracker.Reference.rtxtboxSent.Document.Blocks.Clear();
                 }
            }
            catch (Exception ex)
            {
               Global.GeneralEvents.Reference.RaiseOnLogger(this, "ERROR IN CLEAR BUTTON OF API TRACKER SETTINGS!" + ex);
            }
        }

        private void rmnuitmAPIHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            CreateWebBrowserwindow(Pelralix.TradeTiger.Links.WebLinks.APIintegrationLink);
        }

        private void rmnuitmAPIHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            CreateWebBrowserwindow("http://203.0.113.10/RMS/");
        }

        
    }
}
