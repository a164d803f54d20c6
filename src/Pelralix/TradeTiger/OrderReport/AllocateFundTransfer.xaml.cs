/*
 * Dialog that moves funds between the equity segment and either the currency or the commodity
 * segment for one customer. The constructor fills the balance labels from the shared client-limit
 * table and sets the titles by transfer type. Each of the two buttons checks that the matching
 * market is open and that the amount is not zero, then calls Fund_Transfer. Fund_Transfer builds a
 * header and a FundTransfer request and queues its string form on a pool thread. The customerId
 * and fundTransferType set at construction drive every later choice.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for AllocateFundTransfer.xaml
    /// </summary>
    public partial class AllocateFundTransfer : Window
    {
        private string customerId = string.Empty;
        /// <summary>
        /// Selects the market-status check, message type, unique reference and label text; only
        /// Curr and Comm are tested, and the market check treats any type other than Curr like
        /// Comm.
        /// </summary>
        private FundTransferType fundTransferType;

        public AllocateFundTransfer(string customerId, FundTransferType fundTransferType)
        {
            InitializeComponent();
            this.customerId = customerId;
            this.fundTransferType = fundTransferType;

            // Reads every row of the shared client available-limit report. The loop writes the
            // labels for each row, so with several rows the last row's values remain, and with no
            // rows the labels keep their XAML text.
            List<DataRow> ClientAvailableLimitList = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oClientavailLimit.dtClientavalLmtReport.Select().ToList();
            foreach (DataRow drClientAvailableLimit in ClientAvailableLimitList)
            {
                lblFundNseToCurrBalAmt.Text = drClientAvailableLimit["BalanceAvailable"].ToString();
                // The second label shows CurrentBalance for currency transfers and
                // BalanceAvailable otherwise, so for commodity both labels show the same column.
                if (fundTransferType == FundTransferType.Curr)
                {
                    lblFundCurrToNseBalAmt.Text = drClientAvailableLimit["CurrentBalance"].ToString();
                }
                else
                {
                    lblFundCurrToNseBalAmt.Text = drClientAvailableLimit["BalanceAvailable"].ToString();
                }
            }
            // Only Curr and Comm set the titles; any other type keeps the defaults from the XAML.
            if (fundTransferType == FundTransferType.Curr)
            {
                lblCurrNseTitle.Text = "CURRENCY TO EQUITY";
                lblCurr.Text = "Currency";
                lblNseCurrBalLbl.Text = "(from Currency to Equity)";
            }
            else if (fundTransferType == FundTransferType.Comm)
            {
                lblCurrNseTitle.Text = "COMMODITY TO EQUITY";
                lblCurr.Text = "Commodity";
                lblNseCurrBalLbl.Text = "(from Commodity to Equity)";
            }
        }

        #region Funds to be transferred to currency while click on below button

        private void TxtNseToCurr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Passes the current text and caret position to the shared money-box handler,
                // which decides whether the key is allowed; failures are only logged.
                Utilities.MoneyTextBoxPreviewKeyDownHandler(txtNseToCurr.Text, txtNseToCurr.CaretIndex, e);
            }
            catch (Exception ex)
            {
                General.WriteToFile(GeneralEvents.Reference, this, "TxtNseToCurr_PreviewKeyDown  " + ex.Message + ex.StackTrace);
            }
        }

        private void BtnNseToCurr_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isMarketOpen = false;
                // Currency transfers depend on the CDS trade status; every other type uses the MCX
                // status.
                if (fundTransferType == FundTransferType.Curr)
                {
                    isMarketOpen = (Client.GetCDSTradeStatus == Constants.TradeStatus.Open) ? true : false;
                }
                else
                {
                    isMarketOpen = (Client.GetMCXTradeStatus == Constants.TradeStatus.Open) ? true : false;
                }

                if (!isMarketOpen)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("FUND TRANSFER  :  Market is not active. " + ((fundTransferType == FundTransferType.Curr) ? "Currency" : "Commodity") + " services are down currently.", "CONFIRMATION", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    // Clears the entry and returns before any request is built, leaving the dialog
                    // open.
                    txtNseToCurr.Clear();
                    return;
                }

                // An amount that converts to zero sends nothing and leaves the dialog open with
                // the text as typed.
                if (Utility.ConvertToDouble(txtNseToCurr.Text) == 0)
                {
                    return;
                }

                // Fund_Transfer catches and logs its own exceptions, so DialogResult is still set
                // if building or queuing failed; setting it closes a window opened with
                // ShowDialog.
                Fund_Transfer(txtNseToCurr.Text, Constants.CASH);
                //Only for Funds transfer
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                General.WriteToFile(GeneralEvents.Reference, this, "BtnNseToCurr_Click  " + ex.Message + ex.StackTrace);
            }
        }

        private void Fund_Transfer(string amount, string segment)
        {
            try
            {
                OrderReportHeader Header = AssignHeaderInfo.CreateHeader();
                Header.SessionID = Constants.SessionID.ToString();
                // Message type and UniqueRef both depend on whether this is a commodity transfer;
                // the numeric codes are used as given.
                Header.MessageType = (fundTransferType == FundTransferType.Comm) ? 1428.ToString() : 1271.ToString();
                // Appends the organization code to the ProductId that CreateHeader returned rather
                // than replacing it.
                Header.ProductId = Header.ProductId + Constants.OrganizationCode;
                Header.Organization = Constants.OrganizationCode;
                Header.ProfileId = Constants.CASH;
                Header.ClientCode = Constants.CASH;
                Header.Channel = string.Empty;
                Header.UniqueRef = (fundTransferType == FundTransferType.Comm) ? Constants.OrganizationCode : Constants.FT_UNIQUEREST_NSE_COM;

                FundTransfer fundTransfer = new FundTransfer();
                fundTransfer.Header = Header;
                fundTransfer.CustomerId = this.customerId;
                // Sends the amount as a whole number of hundredths: "12.34" becomes 1234.
                // Convert.ToInt64 rounds any remaining fraction to the nearest integer, ties to
                // even, so "12.345" gives 1234. Text that is not a decimal throws here and is
                // logged by the catch below.
                fundTransfer.Amount = Convert.ToInt64(Convert.ToDecimal(amount) * 100);
                fundTransfer.ToSegment = segment;
                // FromSegment carries the login ID, while ToSegment is the segment the caller
                // passed.
                fundTransfer.FromSegment = Constants.LoginID;
                // The request travels as its ToString text and is sent from a pool thread, so this
                // method returns before any reply.
                ThreadPool.ExecuteOnPoolThread(SendRequestHelper.GetSendRequestTask(), fundTransfer.ToString());
            }
            catch (Exception ex)
            {
                General.WriteToFile(GeneralEvents.Reference, this, "Fund_Transfer  " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region Funds to be transferred to NSE while click on below button

        private void TxtCurrToNse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Applies the same money-box key filtering as the other amount field, this time to
                // this box.
                Utilities.MoneyTextBoxPreviewKeyDownHandler(txtCurrToNse.Text, txtCurrToNse.CaretIndex, e);
            }
            catch (Exception ex)
            {
                General.WriteToFile(GeneralEvents.Reference, this, "TxtCurrToNse_PreviewKeyDown  " + ex.Message + ex.StackTrace);
            }
        }

        private void BtnCurrToNse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool isMarketOpen = false;
                // Same market gating as the other button: CDS status for Curr, MCX status for
                // every other type.
                if (fundTransferType == FundTransferType.Curr)
                {
                    isMarketOpen = (Client.GetCDSTradeStatus == Constants.TradeStatus.Open) ? true : false;
                }
                else
                {
                    isMarketOpen = (Client.GetMCXTradeStatus == Constants.TradeStatus.Open) ? true : false;
                }

                if (!isMarketOpen)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("FUND TRANSFER  :  Market is not active. " + ((fundTransferType == FundTransferType.Curr) ? "Currency" : "Commodity") + " services are down currently.", "CONFIRMATION", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    txtCurrToNse.Clear();
                    return;
                }

                if (Utility.ConvertToDouble(txtCurrToNse.Text) == 0)
                {
                    return;
                }

                // Sends with target segment "CASH"; as with the other button, DialogResult is set
                // once Fund_Transfer returns.
                Fund_Transfer(txtCurrToNse.Text, "CASH");
                //Only for Funds transfer
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                General.WriteToFile(GeneralEvents.Reference, this, "BtnCurrToNse_Click  " + ex.Message + ex.StackTrace);
            }
        }
        #endregion
    }
}
