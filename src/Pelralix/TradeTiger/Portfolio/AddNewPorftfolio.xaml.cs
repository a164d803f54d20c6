/*
 * A dialog window that takes a portfolio name and turns it into either an add request or a rename
 * request. On button click the name is checked, a request string is built with
 * TradeTools.GetModifyRequest and raised through OnAddNewportfolioRequest, and then the window
 * closes. IsEdit picks the rename path. In edit mode PortfolioBindData must be set before the
 * click, because its Portfolio_Name supplies the current name. Set IsEdit before the window loads
 * if the button caption should switch to the save text.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Portfolio
{
    // <summary>
    // Interaction logic for AddNewPorftfolio.xaml
    // </summary>
    public partial class AddNewPorftfolio : Window
    {
        /// <summary>
        /// Raised with the request string. The window sends nothing itself, so with no subscriber a
        /// click only closes it.
        /// </summary>
        public event Action<String> OnAddNewportfolioRequest;


        private ReportServices.Portfolio m_PortfolioBindData;

        private bool m_IsEdit;

        /// <summary>
        /// Read twice: at load to choose the button caption, and at click to choose between the add
        /// path and the rename path.
        /// </summary>
        public bool IsEdit
        {
            get { return m_IsEdit; }
            set { m_IsEdit = value; }
        }

        // <summary>
        // Portfolio Bind Data. Send it as Parameter.
        // </summary>
        public ReportServices.Portfolio PortfolioBindData
        {
            get { return m_PortfolioBindData; }
            // Assigning DataContext here lets the XAML bindings show the given portfolio.
            set
            {
                m_PortfolioBindData = value;
                DataContext = value;

            }
        }



        // <summary>
        // Constructor for the Portfolio
        // </summary>
        public AddNewPorftfolio()
        {
            InitializeComponent();

        }


        private void btnAddPortfolio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String PortfolioName = txtPortfolioName.Text;

                // On a rejected name the alert is shown and the method returns before Close, so
                // the user can correct the text.
                if (TradeTools.ContainsSpecialCharAndSpaces(PortfolioName))
                {
                    CustomMessageBox.CustomMessageBox.Show(Constants.PORTFOLIO_NAME_ERROR, Constants.ALERT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                // User is trying to Add new Portfolio
                if (!IsEdit)
                {
                    if (OnAddNewportfolioRequest != null)
                    {
                        this.OnAddNewportfolioRequest(TradeTools.GetModifyRequest(TradeRequestTranCode.AddPortfolio, PortfolioName, txtPortfolioName.Text));
                    }

                    this.Close();

                    return;
                }

                //User is editing an existing Portfolio
                if (OnAddNewportfolioRequest != null)
                {
                    // A null PortfolioBindData throws here. The catch below then only logs, so no
                    // request is raised and the window stays open.
                    this.OnAddNewportfolioRequest(TradeTools.GetModifyRequest(TradeRequestTranCode.EditPortfolioName, PortfolioName, PortfolioBindData.Portfolio_Name, txtPortfolioName.Text));
                }

                this.Close();

            }
            catch (Exception ex)
            {
                // Failures are logged only. The user sees no message and the window is not closed.
                LogTools.LogException(GeneralEvents.Reference, null, ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsEdit)
            {
                btnAddPortfolio.Content = Constants.SAVE;
            }
        }
    }
}
