/*
 * Collects source, purpose, description and closure type in a dialog and closes it with a true
 * result only when every field passes validation. Checks run in a fixed order and stop at the
 * first failure, so the user sees one message at a time.
 */
using System.Windows;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for UpdateDPSR.xaml
    /// </summary>
    public partial class UpdateDPSR : Window
    {
        public UpdateDPSR()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateButtonData()) return;

            // Setting DialogResult closes a window shown with ShowDialog and hands true back to
            // the caller.
            DialogResult = true;
        }

        private bool ValidateButtonData()
        {
            // Text equal to "Source" is rejected just like blank text.
            if (string.IsNullOrWhiteSpace(txtBoxSource.Text) || txtBoxSource.Text == "Source")
            {
                CustomMessageBox.CustomMessageBox.Show("Source cannot be empty.", Global.GeneralParameters.ApplicationTitle);
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtBoxPurpose.Text))
            {
                CustomMessageBox.CustomMessageBox.Show("Purpose cannot be empty.", Global.GeneralParameters.ApplicationTitle);
                return false;
            }

            // Text that passed the blank check above must also meet the minimum length.
            if (txtBoxPurpose.Text.Length < 10)
            {
                CustomMessageBox.CustomMessageBox.Show("Purpose should be atleast 10 character long.", Global.GeneralParameters.ApplicationTitle);
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtBoxDescription.Text))
            {
                CustomMessageBox.CustomMessageBox.Show("Description cannot be empty.", Global.GeneralParameters.ApplicationTitle);
                return false;
            }

            // Index 0 is rejected along with -1 (nothing selected), so only entries from the
            // second one onward count as a choice.
            if (cmbBoxClosureType.SelectedIndex < 1 || string.IsNullOrWhiteSpace(cmbBoxClosureType.Text))
            {
                CustomMessageBox.CustomMessageBox.Show("Select the Closure Type", Global.GeneralParameters.ApplicationTitle);
                return false;
            }

            return true;
        }
    }
}
