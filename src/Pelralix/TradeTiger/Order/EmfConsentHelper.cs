/*
 * Checks whether the user has given consent for one product and, if not, asks for it before
 * letting the caller continue. When consent is missing, the stop flag either blocks the user with
 * a notice or a terms dialog is shown. Acceptance in that dialog leads to SubmitEmfConsent, which
 * posts the consent to a web service; only a confirming reply records the consent locally. Both
 * entry points pass ShowDeclinedMessage to the dialog as its decline action. AcceptBTPlusTnC shows
 * the same dialog for another product type without sending anything. Every path logs exceptions
 * and turns them into false.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.UAT;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Order
{
    internal class EmfConsentHelper
    {
        #region Methods

        /// <summary>
        /// Returns true when consent was already recorded, or was just given and confirmed by the
        /// server. Returns false when the stop flag blocks the user, the user declines, submission
        /// fails or anything throws. A null dialog result skips both inner branches and reaches
        /// return true.
        /// </summary>
        public static bool CheckEmfConsent()
        {
            try
            {
                if (!Utility.IsEMFConsentGiven)
                {
                    // The stop flag is checked before the dialog, so a blocked user never sees the
                    // terms. The module open is tracked with an empty layout name.
                    if (Utility.IsStopEMFActivate)
                    {
                        MsgBox.Show(MessageInfo.StopEMFActivateMsg, MessageInfo.StopEMFActivateTitle, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.OK);
                        UATModuleOpenTracker tracker = new UATModuleOpenTracker(TTUserTracking.StopEMFActivate);
                        tracker.LayoutName = "";
                        UATManager.TrackModuleOpen(tracker);
                        return false;
                    }
                    BTPlusTnC termsWindow = new BTPlusTnC(ProductType.EMF);
                    termsWindow.Owner = Utility.WPFParent;
                    // The decline action is set before ShowDialog so the dialog can show the
                    // prompt when the user declines.
                    termsWindow.DeclineAction = new Action(ShowDeclinedMessage);
                    bool? result = termsWindow.ShowDialog();
                    if (result.HasValue)
                    {
                        if (result.Value)
                        {
                            if (SubmitEmfConsent())
                            {
                                // The local flag is set only after the server reply carries status
                                // 1, so a failed submission records nothing.
                                Utility.SetEMFConsentGiven();
                                MsgBox.Show("Your consent has been registered.", "Consent", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.OK);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog("EmfConsentHelper : CheckEmfConsent", ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
                return false;
            }
        }

        private static void ShowDeclinedMessage()
        {
            MsgBox.Show("Please accept the terms and conditions to continue.", "Terms and Conditions", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information, MsgBox.SetButtonFocus.OK);
        }

        /// <summary>
        /// Builds the request in layers: the consent struct becomes bytes, then Base64 text inside
        /// an AppRequest. That JSON is AES-encrypted and wrapped in DFTRequest/DFTRequestParent
        /// JSON. The reply is unwrapped in the reverse order.
        /// </summary>
        private static bool SubmitEmfConsent()
        {
            try
            {
                int transCode = Constants.EMFConstentTransCode;
                string transCodeText = transCode.ToString();
                string requestData = Convert.ToBase64String(BSConverter.ConvertToBytes(new DFTEMFConsentRequest(Utility.ClientCode), true, true, true));
                // Joins the user id, session id and current epoch time with underscores; user
                // "U1", session "S9" and time 123 give "U1_S9_123".
                string requestId = Utility.UserId + "_" + Utility.SessionId + "_" + Utility.GetEpochTime(DateTime.Now).ToString();

                AppRequest appRequest = new AppRequest();
                appRequest.transCode = transCodeText;
                appRequest.apiKey = "";
                appRequest.reqData = requestData;
                appRequest.reqID = requestId;
                string appRequestJson = JsonParser.ConvertToJson(appRequest);
                string encryptedRequest = WebServiceRequest.DftAES.Encrypt(appRequestJson);

                DFTRequestParent requestParent = new DFTRequestParent();
                DFTRequest request = new DFTRequest();
                request.skReq = encryptedRequest;
                requestParent.DFTRequest = request;
                string requestJson = JsonParser.ConvertToJson(requestParent);

                string responseJson = WebServiceRequest.GetInstance().SendRequest(Constants.EMFConstentUrl, HttpMethod.POST, "<REQUEST_TYPE>", requestJson);
                // Each null at any layer of the reply means no confirmation, so it returns false
                // at once.
                if (responseJson == null)
                {
                    return false;
                }
                DFTResponse response = JsonParser.ConverToObject<DFTResponse>(responseJson);
                if (response.SkRes == null)
                {
                    return false;
                }
                DFTWebResponse webResponse = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.DftAES.Decrypt(response.SkRes));
                if (webResponse.ResData == null)
                {
                    return false;
                }
                int offset = 0;
                // Only the first element's Status is read, and 1 means accepted. An empty array
                // throws on [0], which the catch turns into false.
                return BSConverter.ConvertToStruct<DFTEMFConsentResponse[]>(webResponse.ResData, ref offset, null, false, 4, 2, true, true)[0].Status == 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog("EmfConsentHelper : SubmitEmfConsent", ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns the dialog's result directly. A null result makes result.Value throw
        /// InvalidOperationException, which is logged and returned as false.
        /// </summary>
        public static bool AcceptBTPlusTnC()
        {
            try
            {
                BTPlusTnC termsWindow = new BTPlusTnC(ProductType.BTPlus);
                termsWindow.Owner = Utility.WPFParent;
                termsWindow.DeclineAction = new Action(ShowDeclinedMessage);
                bool? result = termsWindow.ShowDialog();
                return result.Value;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog("EmfConsentHelper : AcceptBTPlusTnC", ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
                return false;
            }
        }

        #endregion
    }
}
