/*
 * Shows a window that offers a module subscription or renewal and lets the user pick a period. The
 * constructor asks SubscriptionManager how many days remain for the module and chooses the button
 * text and message from that, then fills the period options with the module's prices from
 * ModuleManager. Clicking the button turns the selected option into a month count and raises
 * OnSubscriptionReq with the module id and that count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global.Subcription
{
    /// <summary>
    /// Interaction logic for SubscriptionPopUp.xaml
    /// </summary>
    public partial class SubscriptionPopUp : Window
    {
        public delegate void OnSubscriptionReqHandler(int moduleId, string period);
        int _moduleId;
        public event OnSubscriptionReqHandler OnSubscriptionReq;
        
        public SubscriptionPopUp(String Message, String Content, int moduleId,bool isnew)
        {
            InitializeComponent();
            this.Owner = global::Pelralix.TradeTiger.Global.Utility.WPFParent;
            btnSubs.IsEnabled = true;
            Module module = ModuleManager.Reference.GetModule((ModuleID)moduleId);
            int? daystoExpire = SubscriptionManager.Reference.DaysToExpire((ModuleID)moduleId);
            // With the constant at 7, for example, 10 days left, no subscription, or -9 (expired
            // over 7 days ago) all show the subscribe text and the caller's message.
            if (daystoExpire == null || daystoExpire > Constants.SubscrpitionDaystoExpire || (daystoExpire + Constants.SubscrpitionDaystoExpire) < 0)
            {
                btnSubs.Content = SubscriptionMessage.SubscribeContent;
                txtMessage.Text = Message;
                
            }
            else
            {
                // Here the value lies between minus the constant and the constant; 0 to the
                // constant gives a days-left or expires-today message, and negative values give
                // the expired message.
                if (daystoExpire >= 0 && daystoExpire <= Constants.SubscrpitionDaystoExpire)
                {
                    btnSubs.Content = SubscriptionMessage.RenewalContent;
                    if (daystoExpire == 0)
                        txtMessage.Text = SubscriptionMessage.TodayExpireMsg;
                    else
                        txtMessage.Text = string.Format(SubscriptionMessage.DaystoExpireMsg, daystoExpire);
                }
                else
                {
                    btnSubs.Content = SubscriptionMessage.RenewalContent;
                    txtMessage.Text = SubscriptionMessage.ExpireMsg; 
                }
            }
            _moduleId = moduleId;
            MonthlyRadio.Content = "1 Month" + "  (₹ " + module.Monthly;
            QuatrlyRadio.Content = "3 Month" + "  (₹ " + module.Quaterly;
            HalfyrRadio.Content = "6 Month" + "  (₹ " + module.HalfYearly;
            AnualRadio.Content = "12 Month" + "  (₹ " + module.Yearly;
        }

        /// <summary>
        /// Escape closes the window without raising a request.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference.Fire(null, ex);
            }
        }

        private void btnSubs_Click(object sender, RoutedEventArgs e)
        {
            string period = string.Empty;
            // If more than one option were checked, later tests overwrite earlier ones, so Monthly
            // takes precedence.
            if (AnualRadio.IsChecked == true)
                period = "12";
            if (HalfyrRadio.IsChecked == true)
                period = "6";
            if (QuatrlyRadio.IsChecked == true)
                period = "3";
            if (MonthlyRadio.IsChecked == true)
                period = "1";
            // With nothing selected the user is told to choose, no event is raised and the button
            // stays enabled.
            if(period == string.Empty)
            {
                MessageBoxResult result = MessageBox.Show("Please Select the Period", "Notification");
                return;
            }
            if (OnSubscriptionReq != null)
                OnSubscriptionReq(_moduleId, period);
            // Disabled after the request is raised so a second click cannot raise it again; only
            // the constructor enables it.
            btnSubs.IsEnabled = false;
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            
            var focusobj = FocusManager.GetFocusedElement(this);
        }
    }
}
