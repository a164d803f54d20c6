using System;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AlertToTrade
{
	/// <summary>
	/// Interaction logic for TriggerInfoWindow.xaml
	/// </summary>
	public partial class TriggerInfoWindow : Window
	{
		public TriggerInfoWindow()
		{
			this.InitializeComponent();
        }       
        
        public delegate void ViewAlertHandler();
		public event ViewAlertHandler OnViewAlert;

        /// <summary>
        /// Public field as well as property, so the count can be set either way; only NoOfAlert is
        /// read when the text is built.
        /// </summary>
        public int noOfalert; 
        public int NoOfAlert 
        {
            get { return noOfalert; }
            set { noOfalert = value; }
        }

        public int noOfalertTriggeredToday;
        public int NoOfAlertTriggeredToday
        {
            get { return noOfalertTriggeredToday; }
            set { noOfalertTriggeredToday = value; }
        }
        /// <summary>
        /// Raises OnViewAlert only when a handler is attached; with none, the click does nothing
        /// and the window stays open.
        /// </summary>
        private void btnViewAlerts_Click(object sender, RoutedEventArgs e)
        {
            if (OnViewAlert != null)
            { 
                OnViewAlert();
            }
        }

        /// <summary>
        /// Closing is wrapped so a failure during Close is reported through the shared exception
        /// event instead of escaping the click handler.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e) 
        {

            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.TriggerExceptionOccurred("TriggerInfoWindow btnCancel_Click :", ex);
            }
        }
        
        /// <summary>
        /// Text is built on Loaded, so NoOfAlert must be set before Show; changes made afterwards
        /// are not displayed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbDesc.Text = NoOfAlert.ToString() + " Alert(s) generated";
        }
    }
}
