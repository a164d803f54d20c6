using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.Ignite
{
    public class PerviousState
    {
        public PerviousState()
        {

        }
        public string PrevCustomerID { get; set; }
        public int PrevFromDate { get; set; }
        public int PrevToDate { get; set; }
        public string PrevPlan { get; set; }
    }
    /// <summary>
    /// Interaction logic for IgniteCreatePlanMsg.xaml
    /// </summary>
    public partial class IgniteCreatePlanMsg : Window
    {
        /// <summary>
        /// This defaults to Cancel, so closing the window from the title bar reports Cancel.
        /// </summary>
        public PlanWindow canCreatePlan = PlanWindow.Cancel;

        public IgniteCreatePlanMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// To handle the Break button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrk_Click(object sender, RoutedEventArgs e)
        {
            canCreatePlan = PlanWindow.Break;
            // Setting DialogResult closes a window opened with ShowDialog and returns this value
            // to the caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// To handle the Plan button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Modifications("2014-01-06", "Condition Removed", "2.4.0.7")]
        private void btnPlan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving needs both access and edit rights on at least one of FD, TBILL or BOND.
                // Access alone is not enough.
                if ((UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.Ignite_FD) && UserInfo.DicModule.CheckModuleStatusActive(Constants.eAccessModule.Ignite_FD))
                    || (UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.Ignite_TBILL) && UserInfo.DicModule.CheckModuleStatusActive(Constants.eAccessModule.Ignite_TBILL))
                    || (UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.Ignite_BOND) && UserInfo.DicModule.CheckModuleStatusActive(Constants.eAccessModule.Ignite_BOND)))
                {
                    if (CmdIgnite.GetInstance().DicIgniteValues.Count() == 0)
                    {
                        canCreatePlan = PlanWindow.Save;
                        // Save closes the dialog with DialogResult false, the same as Cancel, so
                        // callers must read canCreatePlan to tell Save from Cancel. Only Break
                        // returns true.
                        this.DialogResult = false;
                    }
                    else
                    {
                        canCreatePlan = PlanWindow.Save;
                        this.DialogResult = false;
                    }
                }
                else
                {
                    // When edit rights are missing, the dialog stays open and canCreatePlan keeps
                    // its earlier value.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(A.Program.Decrypt(2028), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged. The window stays open and canCreatePlan is left as it
                // was.
                GeneralEvents.Reference.LogError("btnPlan_Click", ex);
            }
        }

        /// <summary>
        /// Handle the close button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btncancel_Click(object sender, RoutedEventArgs e)
        {
            canCreatePlan = PlanWindow.Cancel;
            this.DialogResult = false;
        }

        /// <summary>
        /// This method is used to close the window on escape pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown on the window catches Escape before the focused button can handle it.
            if (e.Key == Key.Escape)
            {
                canCreatePlan = PlanWindow.Cancel;
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// To Handle the Window loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Initial keyboard focus goes to Break.
            btnBrk.Focus();
        }


    }
}
