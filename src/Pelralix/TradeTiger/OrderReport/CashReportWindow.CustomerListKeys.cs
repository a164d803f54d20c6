using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Keys = System.Windows.Forms.Keys;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        private void cmbCustomerList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The client list handles its own navigation keys first; Ctrl shortcuts and Return
                // are processed afterwards, even if that handler acted on the key.
                this.cmbCustomerList.PreviewKeyAccessibleBtn(e, false);
                if (GeneralEvents.IsCtrlKeyPressed(e))
                {
                    // A WPF Key name is parsed into a Windows Forms Keys value. A name with no
                    // Keys member throws, and the catch below logs it.
                    Keys keyData = (Keys) Enum.Parse(typeof(Keys), e.Key.ToString());
                    GeneralEvents.Reference.ProcessShortcutKey(this, keyData);
                }
                if (e.Key == Key.Return)
                {
                    // Return starts the cash inquiry for the client currently shown in the list.
                    this.ProcessReportOption(ReportOptions.CashInquiry);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("cmbCustomerList_KeyDown", exception.ToString());
            }
        }
        private void txtTransferAmt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Utility.IntegerCheck(this.txtTransferAmt.Text, this.txtTransferAmt.CaretIndex, e);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("TransferAmount.txtTransferAmt_PreviewKeyDown", exception.ToString());
            }
        }
    }
}
