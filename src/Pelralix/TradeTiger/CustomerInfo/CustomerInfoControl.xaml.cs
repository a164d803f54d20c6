/*
 * Shows customer information in a user control and builds the request text for a customer
 * information report. The control starts with an empty CustomerInformation as its data context,
 * and UpdateCustomerInfo later replaces the grid's context on the UI dispatcher. The OK button is
 * passed on to subscribers through OnOkClicked, and ApplyTheme swaps the control's resource
 * dictionaries. Each method logs its failures through GeneralEvents instead of throwing them.
 */
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System;

namespace Pelralix.TradeTiger.CustomerInfo
{
    /// <summary>
    /// Interaction logic for CustomerInfoControl.xaml
    /// </summary>
    public partial class CustomerInfoControl : UserControl
    {

         public delegate void OnOkClickHanldler(object sender);
         /// <summary>
         /// Raised with this control as sender when OK is clicked. Having no subscribers is
         /// allowed.
         /// </summary>
         public event OnOkClickHanldler OnOkClicked;

         /// <summary>
         /// Set by RequestCustomerInfoReport to the function code followed by the customer code
         /// constant. It does not depend on the customer ID, so every call writes the same value.
         /// </summary>
         public string ReportRequestID;

        public CustomerInfoControl()
        {
           try
           {
                InitializeComponent();
                // An empty placeholder, so bindings have a source before any data arrives.
                this.DataContext = new Pelralix.TradeTiger.DataModel.CustomerInformation();
           }
           catch(Exception ex)
           {
               GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, ex.GetDetailsString());
           }
        }

        public void RaiseOkClicked()
        {
            if (OnOkClicked != null)
                OnOkClicked(this);
        }

        public void UpdateCustomerInfo(Pelralix.TradeTiger.DataModel.CustomerInformation customerInfo)
        {
            try
            {
                // BeginInvoke queues the assignment on the grid's dispatcher, so this may be
                // called from a background thread. It returns before the context has changed.
                var task = grdCustomerInfo.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // Setting the grid's own context overrides the placeholder inherited from the
                    // control for everything inside the grid.
                    grdCustomerInfo.DataContext = customerInfo;
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, ex.GetDetailsString());
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseOkClicked();
        }

        public string RequestCustomerInfoReport(string CustID)
        {
            try
            {
                String strAccountFormat = string.Empty;
                strAccountFormat = GeneralConstants.TN_CUSTOMER_CODE_R;
                string functionCode = GeneralConstants.TN_ORREP_CUSINFO;
                // The ID is the two constants joined with no separator, so constants "A" and "B"
                // would give "AB".
                ReportRequestID = string.Format("{0}{1}", functionCode, strAccountFormat);
                OrderReportHeader customerHeader = new OrderReportHeader();
                customerHeader.SessionID = Constants.SessionID.ToString();
                customerHeader.Function = functionCode;
                customerHeader.UniqueID = ReportRequestID;
                customerHeader.ReqType = GeneralConstants.TN_REPORT;
                customerHeader.ReqSubType = GeneralConstants.TN_SUB_O;
                customerHeader.ReqSubType1 = GeneralConstants.TN_SUB_O;
                customerHeader.OrderID = "";
                customerHeader.OrderNumber = strAccountFormat;
                CustomerSelection customerSelection = new CustomerSelection();
                customerSelection.ReqHeader = customerHeader;
                customerSelection.SystemUniqueID = new SystemUniqueID();
                customerSelection.custID = CustID;
                // The customer ID travels only in the selection body, not in the header.
                return customerSelection.GetDetailsString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, ex.GetDetailsString());
            }
            // Reached only after a logged exception, so callers get an empty string instead of a
            // request.
            return string.Empty;
        }

        private void grdCustomerInfo_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// method is used to apply the theme added.
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first keeps only one theme merged, so a new theme replaces the previous
                // one instead of stacking on it.
                this.Resources.MergedDictionaries.Clear();

                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageLog(LogFileTypes.Exception, this, ex.GetDetailsString());
            }
        }
    }
}
