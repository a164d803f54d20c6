using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The greeks settings screen the main window opens in a tool window (members as its callers use
    /// them): the settings that the greeks read (CCOmmon.customGreeksSetting: volatility based on IV or
    /// fixed at a percentage, holidays counted in the days to expiry or not, interest rate), saved to the file that
    /// CCOmmon.Deserialize reads at start.
    /// </summary>
    public partial class GreeksSettings : UserControl
    {
        public GreeksSettings()
        {
            InitializeComponent();
            cmbVolatility.ItemsSource = new[] { CCOmmon.BasedOnIV, CCOmmon.Fixed };
            cmbDaysToExpire.ItemsSource = new[] { CCOmmon.IncludeHolidays, CCOmmon.DontIncludeHolidays };
            cmbVolatility.SelectedItem = CCOmmon.customGreeksSetting.Volatility;
            cmbDaysToExpire.SelectedItem = CCOmmon.customGreeksSetting.DaysToExpire;
            txtVolInPer.Text = CCOmmon.customGreeksSetting.VolInPer.ToString(CultureInfo.InvariantCulture);
            txtInterestRate.Text = CCOmmon.customGreeksSetting.InterestRate.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The settings shown become the greeks' settings and are saved; a number that does not read is refused.</summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            double volInPer, interestRate;
            if (!double.TryParse(txtVolInPer.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out volInPer)
                || !double.TryParse(txtInterestRate.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out interestRate))
            {
                CustomMessageBox.CustomMessageBox.Show("Enter the volatility and the interest rate as numbers.");
                return;
            }
            CCOmmon.customGreeksSetting = new CCOmmon.CustomGreeksSetting
            {
                Volatility = Convert.ToString(cmbVolatility.SelectedItem ?? CCOmmon.BasedOnIV),
                VolInPer = volInPer,
                DaysToExpire = Convert.ToString(cmbDaysToExpire.SelectedItem ?? CCOmmon.IncludeHolidays),
                InterestRate = interestRate
            };
            CCOmmon.Serialize();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnCloseAction != null)
                OnCloseAction();
        }
    }
}
