/*
 * Runs a dialog that either names a new market watch or renames an existing one, and sends a
 * market watch's scrip list to a remote service. Window_Loaded picks the new or the rename layout
 * from IsNew and Caption. btnOk_Click either hands a rename to the OnRenameScrip subscriber or
 * switches tabs through Models. SaveScripListForCMW turns marketWatchItems into suffixed scrip
 * codes; CreateCmw builds the request, CreateWebRequestCmw wraps it as encrypted JSON, and
 * Services posts it and unwraps the reply. The caller must set marketWatchItems, Caption and IsNew
 * first, and the outcome comes back through DialogResult, message boxes and the boolean return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.PridaNia.Global.DFT;
using Newtonsoft.Json;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for SaveScripListWindow.xaml
    /// </summary>
    public partial class SaveScripListWindow : Window
    {
        #region public Property

        /// <summary>
        /// Raised by SaveScripListForCMW with the target name before the request is sent, and only
        /// when that name equals Caption.
        /// </summary>
        public delegate void OnSaveScripHandler(object obj, string MktName);
        public event OnSaveScripHandler OnSaveScrip;
        /// <summary>
        /// Chooses the layout in Window_Loaded and whether SaveScripListForCMW sends the Create or
        /// the Update action flag. The default false gives the rename layout and Update.
        /// </summary>
        public bool IsNew { get; set; } = false;
        public string Caption { get; set; }
        /// <summary>
        /// Iterated by SaveScripListForCMW, so it must be set before that call. If it is null, the
        /// foreach throws, the general catch logs the error and the method returns false.
        /// </summary>
        public BindingList<Tick> marketWatchItems { get; set; }
        public bool isUserDefine { get; set; }
        public bool iscloudLimit { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Passed to Models.CheckExistingNameNew. In SaveScripListForCMW it also decides whether a
        /// failed request sets DialogResult to false. It becomes true after an AlreadyExists reply.
        /// </summary>
        public bool isShow { get; set; }
        #region private Member

        #endregion

        #region Constructor

        public SaveScripListWindow()
        {
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// The subscriber returns true when the rename succeeded, false to close the dialog with a
        /// false result, or null to keep it open. btnOk_Click treats a missing subscriber like
        /// null.
        /// </summary>
        public delegate bool? OnRenameScripHandler(string MktName, string oldMktName);
        public event OnRenameScripHandler OnRenameScrip;

        /// <summary>
        /// Raised when the user chooses to view a freshly saved market watch, before the follow-up
        /// request is sent.
        /// </summary>
        public delegate void OnAlreadyOpenHandler(object obj, string MktName);
        public event OnAlreadyOpenHandler OnAlreadyOpen;

        /// <summary>
        /// Accepts a null sender so code can call it directly. In that case it first checks Caption
        /// through Models.CheckExistingNameNew and may switch tabs, then goes on to the text-box
        /// checks. The button's Content text picks the path: "change" switches to the typed name
        /// and "rename" hands off to OnRenameScrip. Any other sender with a non-blank name ends
        /// with DialogResult false.
        /// </summary>
        public void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool? isValid = null;
                Button btn = sender as Button;
                if (sender == null)
                {
                    if (Models.CheckExistingNameNew(this, Caption, isShow, false))
                    {
                        Models.TabChanger(this, Caption);
                    }
                }
                // IsNullOrWhiteSpace also covers the empty case, so a blank name leaves the dialog
                // open and does nothing.
                if (string.IsNullOrEmpty(txtMktWatch.Text) || string.IsNullOrWhiteSpace(txtMktWatch.Text)) return;
                //Update MarketWatch
                if (btn != null && btn.Content.ToString() == "change")
                {
                    if (Models.CheckExistingNameNew(this, txtMktWatch.Text.ToString(), isShow, false))
                    {
                        Models.TabChanger(this, txtMktWatch.Text.ToString());
                    }
                    return;
                }
                else if (btn != null && btn.Content.ToString() == "rename")
                {
                    // The old name comes from the label that Window_Loaded fills with Caption in
                    // rename mode.
                    if (OnRenameScrip != null)
                        isValid = OnRenameScrip(txtMktWatch.Text.ToString(), txtOldMktWatchName.Content.ToString());
                    if (isValid == true)
                    {
                        Models.TabChanger(this, txtMktWatch.Text.ToString());
                        this.DialogResult = true;
                        return;
                    }
                    if (isValid == false)
                    {
                        this.DialogResult = false;
                        return;
                    }
                    if (isValid == null) return;
                    return;
                }
                //Create MarketWatch
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("SaveScripListWindow.btnOk_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // For a Window, GetWindow returns the window itself, so this closes the dialog.
                Window.GetWindow(this).Close();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("SaveScripListWindow.btnCancel_Click", ex);
            }
        }

        #endregion

        public string MktWatchName { get; set; }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The preview event reaches the window before the focused child, so Escape closes the
            // dialog whichever control has focus.
            if (e.Key == Key.Escape)
            {
                Window.GetWindow(this).Close();
            }
        }

        /// <summary>
        /// Runs once the window has loaded, so IsNew and Caption must be set before it is shown.
        /// New mode puts Caption in the editable box and shows only the create button. Rename mode
        /// shows Caption as the read-only current name, along with the rename button and the
        /// validation label.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsNew)
            {
                Title = "New MarketWatch";
                txtMktWatch.Text = Caption;
                button.Visibility = Visibility.Visible;
                button.IsEnabled = true;
                rename.Visibility = Visibility.Collapsed;
                rename.IsEnabled = false;
                lblOldMktWatch.Visibility = Visibility.Hidden;
                txtOldMktWatchName.Visibility = Visibility.Hidden;
                lblMKTWatchValidation.Visibility = Visibility.Collapsed;
                txtMktWatch.Focus();
            }
            else
            {
                txtOldMktWatchName.Content = Caption;
                button.Visibility = Visibility.Collapsed;
                button.IsEnabled = false;
                lblOldMktWatch.Visibility = Visibility.Visible;
                txtOldMktWatchName.Visibility = Visibility.Visible;
                lblMKTWatchValidation.Visibility = Visibility.Visible;
                rename.Visibility = Visibility.Visible;
                rename.IsEnabled = true;
                Title = "Rename MarketWatch";
                lblMktWatch.Content = "Current Name";
            }

        }
        /// <summary>
        /// Returns true in two cases. One is a SaveSuccess reply where the user agrees to view the
        /// list and the follow-up request is sent. The other is a reply that is neither SaveSuccess
        /// nor AlreadyExists, where the optional prompt is not answered Yes. Every other path
        /// returns false, including all exceptions. The data argument goes into the request
        /// unchanged.
        /// </summary>
        public bool SaveScripListForCMW(string mkTWatchName, string data, bool isShowMsgBox = false)
        {
            try
            {
                var CMWScripList = new List<string>();
                string scriptInstrument = string.Empty;
                // Each item adds at most one entry, with a suffix chosen by asset class name. For
                // example, ScripCode ABC becomes ABC:EQ in STOCKS or FUTURES, ABC:IX in INDEX,
                // ABC:US in SNP 500 and ABC:CM in GOLD. CURRENCY keeps the bare code.
                foreach (var marketWatchItem in marketWatchItems)
                {
                    if (marketWatchItem.AssetClassCode > 0)
                    {
                        switch (marketWatchItem.AssetClassName)
                        {
                            case "STOCKS":
                            case "BANKING":
                            case "EQUITY":
                            case "FMCG":
                            case "INFRA":
                            case "IT":
                            case "PHARMA":
                                scriptInstrument = marketWatchItem.ScripCode + ":EQ";
                                CMWScripList.Add(scriptInstrument);
                                break;
                            case "INDICES":
                            case "INDEX":
                                scriptInstrument = marketWatchItem.ScripCode + ":IX";
                                CMWScripList.Add(scriptInstrument);
                                break;
                            case "FUTURES":
                                scriptInstrument = marketWatchItem.ScripCode + ":EQ";
                                CMWScripList.Add(scriptInstrument);
                                break;
                            case "SNP 500":
                                scriptInstrument = marketWatchItem.ScripCode + ":US";
                                CMWScripList.Add(scriptInstrument);
                                break;
                            case "CURRENCY":
                                scriptInstrument = marketWatchItem.ScripCode;
                                CMWScripList.Add(scriptInstrument);
                                break;
                            case "GOLD":
                            case "COMMODITIES":
                            case "SILVER":
                                scriptInstrument = marketWatchItem.ScripCode + ":CM";
                                CMWScripList.Add(scriptInstrument);
                                break;
                            // Class names not listed add no entry, so ScripListCount can be
                            // smaller than the number of items.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // An item whose AssetClassCode is zero or negative still adds an entry,
                        // the bare text ":EQ" with no code.
                        CMWScripList.Add(":EQ");
                    }
                }
                // Entries are joined with no separator, so the entries "A:EQ" and "B:IX" give
                // "A:EQB:IX".
                string CMWscriptCollection = string.Empty;
                foreach (string scriptInput in CMWScripList)
                {
                    CMWscriptCollection = CMWscriptCollection + scriptInput;
                }
                // When the joined text starts with "://", the first two characters are dropped, so
                // "://X" becomes "/X".
                if (CMWscriptCollection.StartsWith("://"))
                {
                    CMWscriptCollection = CMWscriptCollection.Substring(2, (CMWscriptCollection.Length - 2));
                }
                // Listeners hear about the save only when the name was not changed from Caption.
                if (Caption == mkTWatchName)
                {
                    if (OnSaveScrip != null)
                        OnSaveScrip(this, mkTWatchName);
                }
                // IsNew maps to the Create action flag and otherwise to Update. Both are sent as
                // the enum's numeric value.
                short flag = 0;
                if (IsNew == true)
                    flag = (short)ActionFlag.Create;
                else
                    flag = (short)ActionFlag.Update;
                CreateMarketWatch getCMWResponse;
                DFTWebResponse createMWData;
                int result;
                // getCMWResponse receives the payload that was built, so its MktWatchName can be
                // shown in the messages below.
                CreateCmw(mkTWatchName, CMWScripList, CMWscriptCollection, Constants.CreateMarketWatchURL, flag, out getCMWResponse, out createMWData, out result, data);
                // Services returns null on any transport, decoding or empty-data failure and has
                // already shown a message for some of these, so only DialogResult is handled here.
                if (createMWData == null)
                {
                    if (isShow == true)
                        this.DialogResult = false;
                    return false;
                }

                // Only the first element's Message is read below, so an empty array throws and
                // ends in the general catch with false.
                ResMW[] CreateMarketWatchResult = BSConverter.ConvertToStruct<ResMW[]>(createMWData.ResData, ref result);
                if (CreateMarketWatchResult == null)
                {
                    if (isShow == true)
                        this.DialogResult = false;
                    var res = MsgBox.Show(ExceptionMsg.ReceiveMessageErrorMW + " Error Code: " + createMWData.errorCode, "Share Khan", MsgBox.MessageBoxButton.OK);
                    return false;
                }


                // Message is mapped to the ActionFlag member with that value, and the reply is
                // classified by the member's name. A numeric value with no named member turns into
                // its digits and falls into the last branch.
                var ActionRes = ((ActionFlag)Enum.ToObject(typeof(ActionFlag), CreateMarketWatchResult[0].Message)).ToString();
                if (ActionRes == "SaveSuccess")
                {
                    // On Yes, listeners are told to open the list, and a second request with
                    // action flag 5 is sent with the same name, scrips and data before the
                    // confirmation message.
                    var msgresult = MsgBox.Show("Marketwatch (" + getCMWResponse.MktWatchName + ") saved successfully.\n Do you want to view it now?", "Share Khan", MsgBox.MessageBoxButton.YesNo);
                    if (msgresult == MsgBox.MessageBoxResult.Yes)
                    {
                        OnAlreadyOpen?.Invoke(this, getCMWResponse.MktWatchName);
                        flag = 5;
                        CreateCmw(mkTWatchName, CMWScripList, CMWscriptCollection, Constants.CreateMarketWatchURL, flag, out getCMWResponse, out createMWData, out result, data);
                        var messageBoxResult = MsgBox.Show("Marketwatch (" + getCMWResponse.MktWatchName + ") saved successfully.", "Share Khan", MsgBox.MessageBoxButton.OK);
                        // Updates the save button state through Models, then sends a user-activity
                        // record carrying the market watch name to the server.
                        Models.SaveButtonDisableChanges(this, mkTWatchName);
                        UATSaveGlobalMarketWatch uatSave = new UATSaveGlobalMarketWatch();
                        uatSave.Caption = mkTWatchName;
                        UserActivityTracking.SendToServer(uatSave);
                        this.DialogResult = false;
                        return true;
                    }
                    // Answering No returns false without setting DialogResult, so the dialog stays
                    // as it is.
                    return false;
                }

                else if (ActionRes == "AlreadyExists")
                {
                    // The name clash is reported as DialogResult true, the only place this method
                    // sets it to true. Setting isShow makes later failed requests in this window
                    // set DialogResult to false.
                    var nResult = MsgBox.Show("Marketwatch with same name already exists. Please give another name");
                    isShow = true;
                    this.DialogResult = true;
                    return false;
                }
                else
                {
                    // When the prompt is shown, answering Yes returns false before the save-state
                    // update and tracking, while No falls through to them.
                    if (isShowMsgBox)
                    {
                        var result1 = MsgBox.Show("Marketwatch (" + getCMWResponse.MktWatchName + ") saved successfully.\n Do you want to view it now?", "Share Khan", MsgBox.MessageBoxButton.YesNo);
                        if (result1 == MsgBox.MessageBoxResult.Yes && result1 == MsgBox.MessageBoxResult.Yes) return false;
                    }


                    // Same follow-up as the SaveSuccess path: button state through Models, then a
                    // user-activity record for the name.
                    Models.SaveButtonDisableChanges(this, mkTWatchName);
                    UATSaveGlobalMarketWatch uatSave = new UATSaveGlobalMarketWatch();
                    uatSave.Caption = mkTWatchName;
                    UserActivityTracking.SendToServer(uatSave);
                    // DialogResult is set only when the name box has text, so a call with an empty
                    // box returns true without touching it.
                    if (!string.IsNullOrEmpty(txtMktWatch.Text))
                    {
                        this.DialogResult = false;
                    }

                    return true;
                }

            }

            catch (EndpointNotFoundException ex)
            {
                // Each communication failure and timeout is logged with this method's name as a
                // prefix and turned into false. The final catch logs other exceptions without the
                // prefix.
                GeneralEvents.Reference.LogMessage(this, "TradeTiger.MarketWatch.SaveScripListWindow.SaveScripListForCMW - " + ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
            catch (CommunicationObjectAbortedException ex)
            {
                GeneralEvents.Reference.LogMessage(this, "TradeTiger.MarketWatch.SaveScripListWindow.SaveScripListForCMW - " + ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                GeneralEvents.Reference.LogMessage(this, "TradeTiger.MarketWatch.SaveScripListWindow.SaveScripListForCMW - " + ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
            catch (CommunicationException ex)
            {
                GeneralEvents.Reference.LogMessage(this, "TradeTiger.MarketWatch.SaveScripListWindow.SaveScripListForCMW - " + ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
            catch (TimeoutException ex)
            {
                GeneralEvents.Reference.LogMessage(this, "TradeTiger.MarketWatch.SaveScripListWindow.SaveScripListForCMW - " + ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ExceptionUtility.FormatExceptionMessage(ex));
                return false;
            }
        }

        /// <summary>
        /// Builds the payload from the signed-in user's info, the name, the joined scrip text and
        /// the entry count, then posts it. ScripLimitCount and Channelcode are fixed values.
        /// int.Parse throws when ClientCode is not numeric, and the caller's catch handles that.
        /// The out result is always reset to 0 for the later conversion call.
        /// </summary>
        private static void CreateCmw(string mktWatchname, List<string> CMWScripList, string CMWScrip, string Url, short flag, out CreateMarketWatch createMWItem, out DFTWebResponse createMWData, out int result, string data)
        {
            var createMW = new CreateMarketWatch
            {
                CustomerID = int.Parse(Global.UserInfo.ClientCode),
                LoginId = Global.UserInfo.LoginID,
                MktWatchName = mktWatchname,
                ScripList = CMWScrip,
                ScripListCount = (short)CMWScripList.Count,
                ScripLimitCount = 100,
                Channelcode = 1001,
                ActionFlag = flag,
                Data = data
            };
            createMWItem = createMW;
            // Services receives whatever CreateWebRequestCmw returns, including null after a
            // logged failure.
            var request = CreateWebRequestCmw(createMWItem);
            createMWData = Services(Url, request);
            result = 0;
        }

        /// <summary>
        /// Wraps the payload twice. The object is serialized to JSON as the reqData of an
        /// AppRequest, and that request's own JSON is encrypted with the shared DftAES instance
        /// into skReq. The request ID joins five parts with hyphens: two enum names, the login ID,
        /// the numeric value of SCOPE.MdUDPSubscribe and DFTReq.TOD1.TODString(). Any exception is
        /// logged and gives null.
        /// </summary>
        private static DFTRequestParent CreateWebRequestCmw(CreateMarketWatch UserInfo)
        {
            try
            {
                var funCode = "GBMW";
                string[] reqIdArr = { Enum.GetName(typeof(DFTReq), DFTReq.TT), Enum.GetName(typeof(AppName), AppName.MarketWatch), Global.UserInfo.LoginID, Convert.ToInt32(SCOPE.MdUDPSubscribe).ToString(), DFTReq.TOD1.TODString() };
                var reqId = string.Join("-", reqIdArr);
                var reqData = JsonConvert.SerializeObject(UserInfo);
                var appReq = new AppRequest()
                {
                    transCode = funCode,
                    apiKey = "",
                    reqData = reqData,
                    reqID = reqId
                };
                var dftjsonData = JsonConvert.SerializeObject(appReq);
                var encReqData = WebServiceRequest.DftAES.Encrypt(dftjsonData);
                var objDftRequestParent = new DFTRequestParent { DFTRequest = new DFTRequest { skReq = encReqData } };
                return objDftRequestParent;
            }
            catch (System.Net.WebException ex)
            {
                GeneralEvents.Reference.LogMessage(null,
                    "CreateWebRequest" + " - Exception - " + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
        }

        /// <summary>
        /// Posts the JSON as text/json and unwraps the reply in the reverse order of
        /// CreateWebRequestCmw. It parses the outer DFTResponse, decrypts skRes and parses the
        /// inner DFTWebResponse. It returns null on no reply, a missing skRes, missing ResData or
        /// any exception. A message box appears only for no reply and for missing ResData.
        /// </summary>
        private static DFTWebResponse Services(string strUrl, DFTRequestParent requestBody)
        {
            try
            {
                var json = JsonConvert.SerializeObject(requestBody);
                var result = new WebServiceRequest().Send(strUrl, HttpMethod.POST, ContentType.Text_Json, json);
                if (result==null)
                {
                    var res = MsgBox.Show("Incorrect de-serialized data of JSON", "Share Khan", MsgBox.MessageBoxButton.OK);
                    return null;
                }

                var parentRes = JsonParser.ConverToObject<DFTResponse>(result);
                // The null-conditional covers both an unparsable outer reply and a reply without
                // skRes. Both return null with no message.
                if (parentRes?.skRes == null)
                {
                    return null;
                }
                else
                {
                    var dftResponse = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.DftAES.Decrypt(parentRes.skRes));
                    if (dftResponse.ResData == null)
                    {
                        var res = MsgBox.Show(ExceptionMsg.ReceiveMessageErrorMW + " Error Code: " + dftResponse.errorCode, "Share Khan", MsgBox.MessageBoxButton.OK);
                        return null;
                    }
                    return dftResponse;
                }
            }
            catch (EndpointNotFoundException ex)
            {
                // Every communication failure and timeout is logged with the same connection-error
                // text. None of them shows a message box, so the caller only sees the null.
                GeneralEvents.Reference.LogException(null, ExceptionMsg.ReceiveMessageErrorMW + " - Error: Internet Connection error while calling webservice." + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (CommunicationObjectAbortedException ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionMsg.ReceiveMessageErrorMW + " - Error: Internet Connection error while calling webservice." + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionMsg.ReceiveMessageErrorMW + " - Error: Internet Connection error while calling webservice." + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (CommunicationException ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionMsg.ReceiveMessageErrorMW + " - Error: Internet Connection error while calling webservice." + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (TimeoutException ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionMsg.ReceiveMessageErrorMW + " - Error: Internet Connection error while calling webservice." + ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(null, ExceptionUtility.FormatExceptionMessage(ex));
                return null;
            }
        }
    }
}
