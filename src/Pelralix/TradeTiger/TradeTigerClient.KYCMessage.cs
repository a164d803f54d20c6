using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void ShowKYCMsg(string customerId = null)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxButton buttons = CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo;
                // Retail and normal clients get the update or incomplete buttons; every other user
                // type keeps plain Yes/No.
                if (UserInfo.UserType == Constants.UserType.RetailClient || UserInfo.UserType == Constants.UserType.NormalClient)
                {
                    // Amber lamping without position, or KYC status X, selects the update buttons.
                    if (Utils.IsAmberNdLampingWithOutPositionNonMargin(customerId) || Utils.CheckKYCStatus(customerId) == Constants.KYCIndicator.KYC_REFRESH)
                    {
                        buttons = CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo;
                    }
                    else
                    {
                        buttons = CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo;
                    }
                }

                // Only a Yes result opens the CKYC/KRA link.
                if (CustomMessageBox.CustomMessageBox.Show(Messages.GetKYCMessage(customerId), Constants.AppTitle, buttons) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    this.CKYCKRAOpenLink();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("ShowKYCMsg" + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Opens the CKYC/KRA link only when the JSON response is valid and carries a non-empty
        /// link. Every other outcome shows the response error, and no exception is caught here.
        /// </summary>
        public void CKYCKRAOpenLink()
        {
            Tuple<bool, string, string> ckycCaller = Utils.GetDataFromJson(APIAction.PanDetailsCkycKRA, WebLinks.CKYCKRALink);
            if (ReKYCPopup.IsValidckycKRAJsonResponce(ckycCaller))
            {
                if (!string.IsNullOrEmpty(ReKYCPopup.ckycKRALink(ckycCaller)))
                {
                    WebLinks.OpenBrowserWindow(MainWindow.Reference, ReKYCPopup.ckycKRALink(ckycCaller), "Pelralix Trade Tiger", WebLinks.OpenNewWindow);
                    return;
                }
            }
            CustomMessageBox.CustomMessageBox.Show(ReKYCPopup.ckycKRALinkResponseError(ckycCaller), Messages.OfflineOperationTitle);
            Logger.Logger.GetLoggerInstance().LogActionButtonResponse(ReKYCPopup.ckycKRALinkResponseError(ckycCaller));
        }
    }
}
