/*
 * Shows a terms-and-conditions dialog whose title and rich-text body depend on the product type
 * given to the public constructor. FUTOPT builds one text and termininfo another; any other value
 * leaves the body empty and the title unchanged. The text is built once, at construction, as a
 * single Paragraph of runs and a hyperlink, and is then appended to rtxtBigTrade_TnC. Submit
 * closes the dialog with true only when chkIAccept is checked, invoking AcceptAction first if it
 * is set. Otherwise Submit raises OnShowMsg and the window stays open, while Decline closes it
 * with false.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for BTPlusTnC.xaml
    /// </summary>
    public partial class BTPlusTnC : Window
    {
        #region Private Variables
        /// <summary>
        /// 1. Holds Product Type
        /// </summary>
        ProductType prodType;
        /// <summary>
        /// 2. NewLine charcter
        /// </summary>
        string nL = Environment.NewLine;
        #endregion

        #region Public Events
        /// <summary>
        /// 1. Show Built in Msg Box
        /// </summary>
        public event Action OnShowMsg;
        #endregion

        #region Constructors
        /// <summary>
        /// 1. Default Constructor
        /// </summary>
        private BTPlusTnC()
        {
            // The parameterless constructor is private, so callers must supply a ProductType; that
            // constructor chains here so the XAML controls exist before text is loaded into them.
            InitializeComponent();
        }

        /// <summary>
        /// 2. Constructor With Parameter
        /// </summary>
        /// <param name="prodType"></param>
        public BTPlusTnC(ProductType prodType)
            : this()
        {
            // Any exception here is logged instead of thrown, so construction still succeeds and
            // the window can open with an empty body.
            try
            {
                this.ProdType = prodType;

                // Only these two values produce content; for any other value, Submit and Decline
                // still work over an empty document.
                if (this.ProdType == ProductType.FUTOPT)
                {
                    this.Title = "Big Trade Plus - Terms & Conditions";
                    LoadFO_TnC();
                }

                else if (this.ProdType == ProductType.termininfo)
                {
                    this.Title = "ETF Plus Extra Margin For Non-Fno Stocks";
                    Loadterm_TnC();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "BTPlusTnC_Load - Control Loading", ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// 1. Get//Set Product Type
        /// </summary>
        public ProductType ProdType
        {
            get
            {
                return prodType;
            }
            private set
            {
                prodType = value;
            }
        }
        #endregion Properties


        #region Private Method
        
        /// <summary>
        /// Builds the FUTOPT text as one Paragraph: underlined headings are separate Runs, each
        /// followed by a plain Run whose leading nL + nL pair starts a new block, then a hyperlink
        /// and a closing remark. The paragraph is attached to the box only at the end, so an
        /// exception midway leaves the box empty rather than half filled.
        /// </summary>
        void LoadFO_TnC()
        {
            try
            {
                Paragraph paraHeader = new Paragraph();
                Run objRun = new Run("Big Trade Plus Trial Offer");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run(nL + nL + "On executing a trade either on BSE or NSE, You will be debited with a total charge which includes below Points \n" +
                                 " 1. Stamp Duty for sellers and Statutory Transaction Charges with STT are either clubbed with High Brokerage Charges or \n" +
                                 " 2. Stamp Duty and Statutory Transaction Charges either with STT  i.e. Securities Transaction Tax OR Commodity Transaction Tax levied as per Government rules.\n" +
                                 " 3. Applicable Taxes on Transaction, Brokerage Charges and Turnover of Trading." + nL + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("Trial Offer Conditions are as below");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run(nL + nL + "As per the time duration of the Trial Period you will receive a notification sent from Pelralix Ltd. via email to be able to proceed along the Big Trade Plus Activation Process.\n" +
                                 " 1. Future & Options : \n" +
                                 "Brokerage Rates for Futures is Rs.50 per executed order or 0.03% of traded value whichever is lower." + nL + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("Brokerage Rates for Options is Rs.50 per executed order.*\nThe (*) mark States Extra Brokerage may be levied as per exchange rules. After Trial period  - Your Brokerage charges will change to  ' Pelralix Flat ' Rates i.e . " + nL + nL);
                paraHeader.Inlines.Add(objRun);

                Hyperlink objHlink = new Hyperlink(new Run(" Reference to Brokerage Charges."));
                // new Uri throws if the link string is null or not an absolute URI; the catch
                // below then logs it, and nothing is shown because the paragraph was never
                // attached.
                objHlink.NavigateUri = new Uri(WebLinks.BigTradePlusTnC);
                // The handler is wired by hand so that clicking opens the address outside this
                // dialog.
                objHlink.RequestNavigate += new RequestNavigateEventHandler(hyperlink_RequestNavigate);
                paraHeader.Inlines.Add(objHlink);

                // No separator precedes this Run, so the remark follows the link text directly on
                // the same line.
                objRun = new Run("Remark - User has read all the terms and conditions. All contents mentioned here are legally binding. User is fully aware of these thing.");
                paraHeader.Inlines.Add(objRun);

                rtxtBigTrade_TnC.Document.Blocks.Add(paraHeader);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "BTPlusTnC - LoadFO_TnC", ex.Message + " : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Builds the termininfo text with the same pattern as LoadFO_TnC. Here some underlined
        /// headings have no leading nL, so they continue the previous line. For example, the note
        /// added at 150 follows the text from 147 directly, and "Conditions" follows the text from
        /// 161, whereas "Brokerage" starts a fresh line because the run before it ends with nL +
        /// nL.
        /// </summary>
        void Loadterm_TnC()
        {
            try
            {
                Paragraph paraHeader = new Paragraph();
                Run objRun = new Run("ETF Plus Extra Margin for non-fno stocks");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run(nL + nL + "Terms & Conditions of Offering ETF Plus Transaction Charges :");
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("(For Selected Terminal-linked users on Future Trades)");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("1) Max Capping for Transaction Charge on total of Brokerage, STT, Transaction Charges & GST if any inclusive on one order only - Rs.20 per executed order (per lot)" + nL + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("Brokerage");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run(nL + "2) Brokerage can be further reduced after Dec 2016 onwards based on value of trade as per below Mentioned (Brokerage can be reviewed every quarter of the Year)");
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("Conditions");
                objRun.TextDecorations.Add(TextDecorations.Underline);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run(nL + nL + "3) Qualification criteria strictly reviewed if the contract does not meet the volume of  / ETF Plus" + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("4) % increase / decrease in % Brokerage charges can be revised at Pelralix’s discretion basis the future Business Volume, any new strategy the company may follow at any point of time" + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("5) In ETFPlus user will get an benefit of a free backup leased/ W2W line termed. In case of any dispute regarding the dedicated line access /usage , Pelralix’s decision will be final." + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("Extra Brokerage may be levied as per exchange rules." + nL);
                paraHeader.Inlines.Add(objRun);

                objRun = new Run("For details refer to the link below." + nL + nL);
                paraHeader.Inlines.Add(objRun);

                Hyperlink objHlink = new Hyperlink(new Run(" Reference to Brokerage Charges."));
                objHlink.NavigateUri = new Uri(WebLinks.LnkEMFTNC);
                objHlink.RequestNavigate += new RequestNavigateEventHandler(hyperlink_RequestNavigate);
                paraHeader.Inlines.Add(objHlink);

                objRun = new Run("Remark - User has read all the terms and conditions. All contents mentioned here are legally binding. User is fully aware of these thing.");
                paraHeader.Inlines.Add(objRun);

                rtxtBigTrade_TnC.Document.Blocks.Add(paraHeader);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "BTPlusTnC - LoadFO_TnC", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Hands the absolute URI to Process.Start, so the page opens in the system's handler for
        /// that address rather than inside the dialog.
        /// </summary>
        private void hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
        }
       
        #endregion Private Method

        #region Events
        /// <summary>
        /// 1. Submit Button Click - Get Dialog True/False Value and Closes the Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and GetValueOrDefault treats null (indeterminate) as not
            // accepted, so only an explicit true passes.
            bool? blnIsAccepted = chkIAccept.IsChecked;

            if (blnIsAccepted.GetValueOrDefault())
            {
                // AcceptAction runs before DialogResult is set, so it executes while the dialog is
                // still open.
                if (AcceptAction != null)
                    AcceptAction();
                // Setting DialogResult on a window shown with ShowDialog closes it and returns
                // true to the caller; the return skips the message path.
                this.DialogResult = true;
                return;
            }
            // Reached only when the box is not checked; if nothing is subscribed, pressing Submit
            // has no visible effect.
            if (OnShowMsg != null)
                OnShowMsg();
        }
        /// <summary>
        /// 2. Decline Button Click - Get Dialog True/False Value and Closes the Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDecline_Click(object sender, RoutedEventArgs e)
        {            
            // Closes with false whatever the checkbox state is.
            this.DialogResult = false;            
        }
        #endregion Events

    }
}
