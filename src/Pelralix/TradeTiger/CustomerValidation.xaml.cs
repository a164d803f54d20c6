using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for CustomerValidation.xaml
    /// </summary>
    public partial class CustomerValidation : Window
    {
        public CustomerValidation()
        {
            InitializeComponent();
        } 
        /// <summary>
        /// Clearing first means only the newest theme applies. Earlier merged dictionaries would
        /// otherwise still supply any keys the new one lacks.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// Setting DialogResult also closes the dialog and makes ShowDialog return this value. It
        /// throws if the window was opened with Show instead.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        /// <summary>
        /// Putting focus in the ID box on load lets the user type straight away. The bool result of
        /// Focus is ignored.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bool focus = txtCustomerId.Focus();
        }
    }
}
