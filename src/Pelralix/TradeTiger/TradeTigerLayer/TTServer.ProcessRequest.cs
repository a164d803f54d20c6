/*
 * Handles the login, login-reply and log-off exchanges of a TTServer connection, and every reply
 * goes to the first entry in ServerListener.ConnList. ProcessRequest parses a login packet and
 * checks it against Global.UserInfo. It then either sends back a warning or fills an UnLockRequest
 * and passes its string form to the host through OnDataRequest with Server.UnLocking. GetResponse
 * builds a LoginResponse from the tenth field of the split data, adds a dealer's clients on
 * success, sends it and returns its bytes. ProcessLogOff replies with a confirmation whether or
 * not the LoginId matches. All three log through APILogger and also report to APITracker when it
 * exists and the settings have IsGeneral set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        #region Methods

        #region Processing

        /// <summary>
        /// Handles a login packet: rejects it with a warning when the user or access rights do not
        /// match, otherwise builds an unlock request and raises it to the host through OnDataRequest.
        /// </summary>
        private void ProcessRequest(byte[] readBuffer)
        {
            try
            {
                // The header is fetched before the access check but is only filled and used on the
                // success path below.
                OrderReportHeader orderReport = TTHelper.GetReportHeader();

                Login login = Common.SerializeLogin(readBuffer);

                // Passes only when the login name matches the signed-in user (case-insensitive via
                // ToUpper) and either the product is the service product or the user holds both
                // the product-module and module right for PelraLixTrader.
                if (!(Utility.GenericUtilities.Compare(Global.UserInfo.LoginId.ToUpper(), login.LoginId.ToUpper()) &&
                    (Utility.GenericUtilities.Compare(TTHelper.GetProductID(), APIConstants.ProductServiceID) ||
                    (Data.Authorization.HasProductModuleAccess(Global.UserInfo.DicModule, Constants.eAccessModule.PelraLixTrader) && Data.Authorization.HasModuleAccess(Global.UserInfo.DicModule, Constants.eAccessModule.PelraLixTrader)))))
                {
                    // A rejected login gets a Warning-type SendReport message, and no unlock
                    // request is raised.
                    GeneralMessage generalMessage = TTHelper.GetGeneralMessage();

                    generalMessage.MessageCode = (int) GeneralRequest.MessageCode.SendReport;
                    generalMessage.Type = (int) GeneralRequest.Type.Warning;

                    // The name mismatch is checked first, so a wrong user gets that message even
                    // when the access rights are also missing.
                    if (!Utility.GenericUtilities.Compare(Global.UserInfo.LoginId.ToUpper(), login.LoginId.ToUpper()))
                    {
                        generalMessage.Message = Strings.Get(24111);
                        APILogger.Instance.Error(Strings.Get(24315));
                    }

                    else if (!Utility.GenericUtilities.Compare(TTHelper.GetProductID(), APIConstants.ProductServiceID) ||
                        ((!Data.Authorization.HasProductModuleAccess(Global.UserInfo.DicModule, Constants.eAccessModule.PelraLixTrader)) ||
                            (Data.Authorization.HasProductModuleAccess(Global.UserInfo.DicModule, Constants.eAccessModule.PelraLixTrader) &&
                                !Data.Authorization.HasModuleAccess(Global.UserInfo.DicModule, Constants.eAccessModule.PelraLixTrader))))
                    {
                        generalMessage.Message = Strings.Get(24410) + login.LoginId;

                        APILogger.Instance.Error(Strings.Get(24410) + login.LoginId);
                    }

                    // FirstOrDefault on an empty ConnList gives a default pair whose Key is 0, and
                    // that key is still passed to SendDataToID.
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, GetBytes(generalMessage));
                    APILogger.Instance.Info(Strings.Get(19276) + generalMessage.MessageCode);

                    // Tracker output needs both a tracker instance and IsGeneral set in the
                    // settings; either one missing skips it silently.
                    if (null != APITracker.Reference)
                    {
                        if (APISettings.Reference != null && APISettings.Reference.IsGeneral)
                            APITracker.Reference.SentData(Strings.Get(20992) + generalMessage.MessageCode);
                    }

                    // kd is cleared before the early return, so OnDataRequest is never reached for
                    // this packet.
                    kd = false;
                    return;
                }

                orderReport.SessionID = Global.Constants.SessionID.ToString();

                orderReport.Description = Strings.Get(24507);

                // This appends to whatever Remarks GetReportHeader already supplied rather than
                // replacing it.
                orderReport.Remarks = orderReport.Remarks + Strings.Get(24516);

                orderReport.ErrorMessage = Strings.Get(24521);

                orderReport.ErrorCode = Strings.Get(19092);

                orderReport.Status = Strings.Get(19092);

                orderReport.Field1 = string.Empty;

                orderReport.Field2 = Strings.Get(24516);

                // The account details come from GetAccountInfo, and the fields below overwrite or
                // add the values taken from this login packet.
                UnLockRequest orderReq = API.Backend.Utility.GetAccountInfo();

                orderReq.OrderReport = orderReport;

                orderReq.NewPassword = string.Empty;

                orderReq.PageLocation = Strings.Get(24524);
                orderReq.UserID = login.LoginId;
                orderReq.DealerID = login.DealerID;
                orderReq.ClientID = login.ClientID;
                orderReq.ClientName = Strings.Get(19092);
                // Only the first DNS address of the local host is used. If the list is empty, the
                // index throws, the catch below logs it, and OnDataRequest is never called.
                orderReq.LocalIP = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
                orderReq.ClientPassword = string.Empty;

                orderReq.IP = Constants.ServerIP;
                orderReq.MACAddress = Constants.MacAddress();

                orderReq.Exchange = TTHelper.GetExchange();
                orderReq.ProductId = Constants.ProductId;
                orderReq.SegmentId = string.Empty;
                APILogger.Instance.Info(Strings.Get(24529) + login.LoginId);

                if (null != APITracker.Reference)
                {
                    if (APISettings.Reference != null && APISettings.Reference.IsGeneral)
                        APITracker.Reference.ReceivedData(Strings.Get(24529) + login.LoginId);
                }

                // The event is raised and logged before OnDataRequest is called, so listeners see it even if
                // the unlock handling then fails.
                GeneralEvents.Reference.EventInvoke(this, Strings.Get(24602));

                APILogger.Instance.Info(Strings.Get(24602));

                // The host receives the request as the string from orderReq.ToString(), tagged
                // with Server.UnLocking.
                OnDataRequest(this, Global.Constants.Server.UnLocking, orderReq.ToString());
            }

            catch (Exception ex)
            {
                // Any failure in parsing, the checks or the send is logged and swallowed, and
                // nothing is returned to the client from here.
                APILogger.Instance.LogException(Strings.Get(24647), ex);
            }
        }

        /// <summary>
        /// readData must hold at least ten fields, because index 9 is read. With fewer, the catch
        /// logs the error and the method returns null.
        /// </summary>
        private byte[] GetResponse(string[] readData)
        {
            // The value stays null unless GetBytes is reached, so callers must allow for a null
            // result.
            byte[] returnBytes = null;
            try
            {
                LoginResponse loginResponse = GetLoginResponse();

                loginResponse.MessageCode = (int)GeneralRequest.MessageCode.LoginReply;

                // The tenth field is upper-cased before the comparison, so letter case in the
                // incoming value does not affect success.
                if (Utility.GenericUtilities.Compare(readData[9].ToUpper(), Strings.Get(24688)))
                {
                    kd = true;

                    loginResponse.Result = (int)GeneralRequest.LoginMessageCode.Success;

                    // The tenth field is echoed back as Password in both the success and the
                    // failure branch.
                    loginResponse.Password = readData[9];

                    var loginUser = TTHelper.GetLoginUser();

                    if (Global.UserInfo.UserType == Global.Constants.UserType.Dealer)
                    {
                        // The array is sized to ClientList.Count, and AddClient fills it through
                        // the shared ref index; any slot it leaves unfilled stays null.
                        string[] clients = new string[Global.UserInfo.ClientList.Count];
                        int clientIndex = 0;
                        Global.UserInfo.ClientList.ForEach(client => AddClient(client, loginUser, clients, ref clientIndex));
                        loginResponse.ClientList = clients;
                    }
                }
                
                else
                {
                    loginResponse.Result = (int) GeneralRequest.LoginMessageCode.Fail;

                    loginResponse.Password = readData[9];

                    kd = false;
                }
                returnBytes = GetBytes(loginResponse);

                // The sent bytes are parsed back into a LoginResponse only so that its Message can
                // be logged and tracked.
                LoginResponse sentResponse = Common.SerializeLoginResponse(returnBytes);

                // This local name hides the property, but both refer to the same listener object.
                SocketListener ServerListener = this.ServerListener;
                KeyValuePair<int, StateObject> firstConnection = this.ServerListener.ConnList.FirstOrDefault();
                ServerListener.SendDataToID(firstConnection.Key, returnBytes);

                APILogger.Instance.Info(Strings.Get(24703) + sentResponse.Message);

                if (null != APITracker.Reference)
                {
                    if (APISettings.Reference != null && APISettings.Reference.IsGeneral)
                        APITracker.Reference.SentData(Strings.Get(20992) + sentResponse.Message);
                }

                return returnBytes;
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(Strings.Get(20992), ex);
            }
            // If an exception is thrown after GetBytes, for example during the send, the built
            // bytes are still returned here. An earlier exception leaves the value null.
            return returnBytes;
        }

        /// <summary>
        /// Handles a log-off packet: logs off locally only when the LoginId matches the signed-in
        /// user, and always answers with a confirmation message.
        /// </summary>
        private void ProcessLogOff(byte[] readBuffer)
        {
            OrderReportHeader orderReport = TTHelper.GetReportHeader();
            // ProcessLogOff has no try/catch, so a bad buffer or a failed send propagates to its
            // caller.
            LogOff logOff = Common.SerializeLogOff(readBuffer);

            APILogger.Instance.Info(Strings.Get(24756) + logOff.LoginId);

            if (null != APITracker.Reference)
            {
                if (APISettings.Reference != null && APISettings.Reference.IsGeneral)
                    APITracker.Reference.ReceivedData(Strings.Get(24756) + logOff.LoginId);
            }

            GeneralMessage generalMsg = TTHelper.GetGeneralMessage();

            if (Utility.GenericUtilities.Compare(Global.UserInfo.LoginId.ToUpper(), logOff.LoginId.ToUpper()))
            {
                // The local log-off runs before the confirmation is sent, so the session is
                // already ended when the client receives the reply.
                Logoff(Strings.Get(21122), null);

                generalMsg.MessageCode = (int)GeneralRequest.MessageCode.SendReport;
                generalMsg.Type = (int)GeneralRequest.Type.Confirmation;
                generalMsg.Message = Strings.Get(24831);
                KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();

                ServerListener.SendDataToID(connection.Key, GetBytes(generalMsg));

                APILogger.Instance.Info(Strings.Get(24858));
            }

            else
            {
                // A mismatched LoginId still receives a Confirmation-type reply, with a different
                // message, and no local log-off takes place.
                generalMsg.MessageCode = (int)GeneralRequest.MessageCode.SendReport;
                generalMsg.Type = (int)GeneralRequest.Type.Confirmation;
                generalMsg.Message = Strings.Get(24887);

                KeyValuePair<int, StateObject> connection = ServerListener.ConnList.FirstOrDefault();

                ServerListener.SendDataToID(connection.Key, GetBytes(generalMsg));

                APILogger.Instance.Info(Strings.Get(25095));
            }

            // The sent message is tracked once after either branch, and only its MessageCode is
            // included.
            if (null != APITracker.Reference)
            {
                if (APISettings.Reference != null && APISettings.Reference.IsGeneral)
                    APITracker.Reference.SentData(Strings.Get(25192) + generalMsg.MessageCode);
            }
        }
        #endregion

        #endregion
    }
}
