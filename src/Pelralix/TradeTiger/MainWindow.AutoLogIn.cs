using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Determines the Stay Logged In Facility.
        /// </summary>
        public bool IsStayLoggedIn()
        {
            try
            {
                string stayLoggedInFilePath = FoldersPath.Reference.StayLoginDataFolderPath + ".strtr";

                if (File.Exists(stayLoggedInFilePath))
                {
                    using (var stream = new FileStream(stayLoggedInFilePath, FileMode.Open))
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new StayLoggedInBinder() };
                        // The binder limits what the formatter may build to the saved sign-in
                        // types, so a file naming any other type throws here and the outer catch
                        // logs it and returns false.
                        LoggedInData = (Global.StayLoggedIn)binaryFormatter.Deserialize(stream);
                        stream.Close();
                    }

                    // A file saved by an older build is discarded. With a supported version of
                    // 2.0, a saved 1.9 is rejected and a saved 2.0 or 2.1 is kept.
                    var SupportedVersion = Version.Parse(AutoBackupConstants.StayLoggedInSupportedVersion);
                    // A file with no saved version is treated as too old and reset as well.
                    if (LoggedInData.Version == null || SupportedVersion > LoggedInData.Version)
                    {
                        // The stored sign-in is reset before LoggedInData is cleared, so no stale
                        // credentials remain for BuildStaySignInRequest to pick up.
                        ClearStayLoggedIn(true);

                        LoggedInData = null;
                        return false;
                    }


                    // This flag makes BuildStaySignInRequest use the saved login ID and password
                    // instead of the terminal name and default password.
                    Global.Constants.IsAutoLoggedIn = true;
                    SetTerminalLoggedStatus(true);
                    return true;
                }
                // With no saved file the terminal is marked as not logged in and the normal
                // sign-in path is taken.
                SetTerminalLoggedStatus(false);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.ToString());
            }
            // Reached only after an exception has been logged, so a corrupt or rejected file
            // behaves like a missing one.
            return false;
        }

        /// <summary>
        /// Sends StayLoggedIn Request to the Server to get all the Users Account Data.
        /// </summary>
        public void SendStayLoggedInRequest(bool IsReconnect = false)
        {
            try
            {
                // A first sign-in always sends both the trade auto-login and the feed sign-in.
                if (IsReconnect == false)
                {
                    ConnectClient(Global.Constants.TradeRequest.AutoLogin, BuildStaySignInRequest(false).ToString());
                    ConnectClient(Global.Constants.FeedRequest.Signin, StayLoginHelper.BuildStayFeedSignInRequest());
                }
                else if (TradeTigerClient.Reference.TradingServer.PrimSClient == null || !TradeTigerClient.Reference.TradingServer.PrimSClient.Connected || TradeTigerClient.Reference.FeedServer.PrimClient == null || !TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                {
                    if (TradeTigerClient.Reference.TradingServer.PrimSClient == null || !TradeTigerClient.Reference.TradingServer.PrimSClient.Connected)
                    {
                        ConnectClient(Global.Constants.TradeRequest.AutoLogin, BuildStaySignInRequest(false).ToString());
                    }

                    if (TradeTigerClient.Reference.FeedServer.PrimClient == null || !TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                    {
                        ConnectClient(Global.Constants.FeedRequest.Signin, StayLoginHelper.BuildStayFeedSignInRequest());
                    }
                }
                else
                {
                    // When both links are already connected, a full sign-in request flagged as a
                    // reconnect, with code 1050, is sent on the trade link.
                    var requestObj = BuildStaySignInRequest(IsReconnect);
                    ConnectClient(Global.Constants.TradeRequest.SignIn, requestObj.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.ToString());
            }
        }

        public LoginRequestNew BuildStaySignInRequest(bool IsReconnect)
        {
            LoginRequestNew loginRequest = new LoginRequestNew();
            try
            {
                Global.OrderReportHeader sessionManager = new Global.OrderReportHeader
                {
                    SequenceNumber = Global.Constants.BlankValue,
                    MessageLength = Global.Constants.BlankValue,
                    RequestType = Global.Constants.Constant_StayLoggedInRequest
                };
                // SessionID is taken from the header while only the sequence number, length and
                // request type are set. The fields assigned below are not part of it, so moving
                // them above this line would change the session ID.
                Global.Constants.SessionID = Global.Utf.ConvertTo_UTF8(sessionManager.ToString());
                // Code 1016 is sent for a first stay-logged-in sign-in and 1050 for a reconnect.
                // AutoLogIn sends 1018.
                int messageCode = IsReconnect == false ? 1016 : 1050;
                sessionManager.PasswordChangeFlag = messageCode.ToString();
                sessionManager.LastMessageTime = Global.Constants.Constant_LastMessageTime;
                sessionManager.ReservedFiller = Global.Constants.Constant_ReservedFiller;
                // The header's CompanyID carries the client type with the AT constant appended,
                // while the request's own CompanyID further down is the plain client type.
                sessionManager.CompanyID = sessionManager.ClientType + Global.Constants.Constant_AT;

                // The saved login ID is used only when saved data exists and IsAutoLoggedIn is
                // set. Otherwise the terminal login name is sent.
                loginRequest.UserID = LoggedInData != null && LoggedInData.LoginId != null && Global.Constants.IsAutoLoggedIn
                    ? LoggedInData.LoginId : Global.Constants.LoginID;
                // The chosen user ID is also stored globally, so later requests use the same
                // identity as this sign-in.
                Global.Constants.LoginID = loginRequest.UserID;
                loginRequest.SessionManager = sessionManager;
                loginRequest.TransactionType = Global.Constants.BlankValue;
                loginRequest.BuySell = Global.Constants.Constant_BL;
                loginRequest.MessagePassword = Global.Constants.BlankValue;
                loginRequest.LocalIPAddress = Global.Utility.ClientIP();
                loginRequest.MACAddress = Global.Constants.MacAddress();
                loginRequest.ClientCode = loginRequest.DefaultClientCode;
                loginRequest.AppVersionNo = Convert.ToString(Global.Constants.tradetigerVersion);
                loginRequest.RequestTime = DateTime.Now.ToString();

                // Without saved data or the auto-login flag, the default password constant is sent
                // in place of a real one.
                loginRequest.LoginPassword = LoggedInData != null && LoggedInData.LoginPassword != null && Global.Constants.IsAutoLoggedIn
                    ? LoggedInData.LoginPassword : Global.Constants.Constant_DefaultPassword;

                // The login address is empty whenever there is no saved data, even if
                // IsAutoLoggedIn is set.
                loginRequest.LoginAddress = LoggedInData != null ? LoggedInData.LoginAddress : string.Empty;
                loginRequest.CompanyID = sessionManager.ClientType;
                Global.Constants.ClientIP = Global.Utility.ClientIP();

                // Exchange segments are replaced only when saved data holds them. Otherwise the
                // segments already stored globally are left as they are.
                if (LoggedInData != null && LoggedInData.Segments != null)
                {
                    Global.Constants.ExchangeSegments = Global.SegmentParser.Instance.Parse(LoggedInData.Segments);
                }
            }
            catch (Exception)
            {
                // Only a fixed message is logged, and the request is returned with whatever fields
                // were filled before the failure.
                Logger.Logger.WriteToLogInfo(Keys.STAYSIGNINREQUESTFAILMSG);
            }

            return loginRequest;
        }

        private void AutoLogIn()
        {
            try
            {
                Global.OrderReportHeader sessionManager = new Global.OrderReportHeader
                {
                    SequenceNumber = Global.Constants.BlankValue,
                    MessageLength = Global.Constants.BlankValue,
                    RequestType = Global.Constants.Constant_AutoLoginRequest
                };
                Global.Constants.SessionID = Global.Utf.ConvertTo_UTF8(sessionManager.ToString());
                // 1018 marks this as an auto-login, as against the 1016 and 1050 used by the
                // stay-logged-in request.
                int messageCode = 1018;
                sessionManager.PasswordChangeFlag = messageCode.ToString();
                sessionManager.LastMessageTime = Global.Constants.Constant_LastMessageTime;
                sessionManager.ReservedFiller = Global.Constants.Constant_ReservedFiller;

                AutoLoginRequest.SessionManager = sessionManager;
                AutoLoginRequest.UserID = Global.Constants.LoginID;
                AutoLoginRequest.LoginTime = DateTime.Now.ToString();
                // A user type not listed here leaves UserRole at whatever value AutoLoginRequest
                // already held.
                switch (Global.Constants.CurrentUserType)
                {
                    case Global.Constants.UserType.Client:
                        AutoLoginRequest.UserRole = Global.Constants.BlankValue;
                        break;
                    case Global.Constants.UserType.Dealer:
                        AutoLoginRequest.UserRole = Global.Constants.Constant_AutoLoginRequest;
                        break;
                    case Global.Constants.UserType.Admin:
                        AutoLoginRequest.UserRole = Global.Constants.Constant_AdminRole;
                        break;
                }
                ConnectClient(Global.Constants.TradeRequest.SignIn, AutoLoginRequest.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(Keys.AUTOLOGINREQUESTFAILMSG + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the Existing StayLoggedIn folder Backup Files.
        /// </summary>
        /// <param name="isForceDelete">Specifies Whether to Delete the Existing StayLoggedIn File.</param>
        public void ClearStayLoggedIn(bool isForceDelete = false)
        {
            try
            {
                string stayLoggedInFilePath = FoldersPath.Reference.StayLoginDataFolderPath + ".strtr";
                // A forced clear deletes only the sign-in file and leaves the backups alone.
                if (isForceDelete)
                {
                    if (File.Exists(stayLoggedInFilePath))
                    {
                        File.Delete(stayLoggedInFilePath);
                    }
                    return;
                }

                // If the file is missing or cannot be read, this empty instance is used for the
                // comparison below.
                Global.StayLoggedIn savedData = new Global.StayLoggedIn();

                try
                {
                    if (File.Exists(stayLoggedInFilePath))
                    {
                        using (var stream = new FileStream(stayLoggedInFilePath, FileMode.Open))
                        {
                            savedData = (Global.StayLoggedIn)(new BinaryFormatter { Binder = new StayLoggedInBinder() }).Deserialize(stream);
                            stream.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteToLogInfo(ex.ToString());
                }

                string loginID = string.Empty;

                // If the terminal login name cannot be read, the saved ID is used instead. The two
                // then match, and the file and backups are kept.
                try
                {
                    loginID = Global.Constants.LoginID;
                }
                catch (Exception)
                {
                    loginID = savedData.LoginId;
                }

                // The file and backups are removed only when they belong to a different user than
                // the one logged in now. A match keeps them and only clears the in-memory state.
                if (savedData.LoginId != loginID)
                {
                    if (File.Exists(stayLoggedInFilePath))
                    {
                        File.Delete(stayLoggedInFilePath);
                    }

                    ClearStayLoggedInBackups();
                }

                // The in-memory auto-login state is always cleared, whether or not the file was
                // deleted.
                Global.Constants.IsAutoLoggedIn = false;
                LoggedInData = null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.ToString());
            }
        }

        /// <summary>
        /// Clears the Existing StayLoggedIn folder Backup Files.
        /// </summary>
        private void ClearStayLoggedInBackups()
        {
            try
            {
                string autoBackupFilePath = FoldersPath.Reference.ApplicationDataPath + HookUp.AutoBackupFileName;
                if (File.Exists(autoBackupFilePath))
                {
                    File.Delete(autoBackupFilePath);
                }

                string autoBackupFolderPath = FoldersPath.Reference.ApplicationDataPath + HookUp.AutoBackupFolderName;
                string archiveFolderPath = FoldersPath.Reference.ApplicationDataPath + HookUp.ArchiveFolderName;

                DirectoryInfo parent = new DirectoryInfo(autoBackupFolderPath);

                // The archive folder is only looked at when the auto-backup folder exists.
                if (Directory.Exists(autoBackupFolderPath))
                {
                    // Files are deleted before the folder itself because Directory.Delete without
                    // the recursive flag fails on a folder that is not empty.
                    foreach (System.IO.FileInfo file in parent.GetFiles())
                    {
                        file.Delete();
                    }

                    foreach (DirectoryInfo subDir in parent.GetDirectories())
                    {
                        try
                        {
                            // A subfolder that cannot be deleted is logged and skipped, so the
                            // remaining subfolders are still tried.
                            subDir.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.WriteToLogInfo(ex.ToString());
                        }
                    }

                    if (Directory.Exists(autoBackupFolderPath))
                    {
                        try
                        {
                            Directory.Delete(autoBackupFolderPath);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.WriteToLogInfo(ex.ToString());
                        }
                    }

                    if (Directory.Exists(archiveFolderPath))
                    {
                        try
                        {
                            // This delete is not recursive, so an archive folder that still holds
                            // files stays and the failure is only logged.
                            Directory.Delete(archiveFolderPath);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.WriteToLogInfo(ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(Keys.CLEARSTAYLOGGEDINBACKUPSFAILMSG + ex.ToString());
            }
        }
    

        /// <summary>
        /// Locks / Unlocks the Terminal.
        /// </summary>
        /// <param name="isLock">Specifies to Lock or Unlock the Terminal.</param>
        public void LockTerminal(bool isLock = false)
        {
            // Locking changes only the flag and the status label. It does not close any sessions.
            if (isLock)
            {
                Global.Constants.IsTerminalLocked = true;

                // The label belongs to the UI thread. From another thread the update is queued, so
                // the label may change after this method has returned.
                if (this.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation doStatus = (this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        btnLockUnLock.Label = Keys.TERMINALLOCKED;
                        btnLockUnLock.ToolTip = this.FindResource("MainWindowTerminalLocked");
                    })));
                }
                else
                {
                    btnLockUnLock.Label = Keys.TERMINALLOCKED;
                    btnLockUnLock.ToolTip = this.FindResource("MainWindowTerminalLocked");
                }

                IsUnlockSucces = false;
            }
            else
            {
                // Unlocking also clears the auto-login flag, so later sign-in requests use the
                // terminal name and default password instead of the saved credentials.
                Global.Constants.IsAutoLoggedIn = false;
                Global.Constants.IsTerminalLocked = false;

                if (this.Dispatcher.CheckAccess() == false)
                {

                    DispatcherOperation loginlabel = (this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        MainWindow.Reference.btnLockUnLock.Label = Keys.LOGGEDINNAME;
                        MainWindow.Reference.btnLockUnLock.ToolTip = MainWindow.Reference.FindResource("MainWindowLoggedInName");
                    })));
                }
                else
                {
                    MainWindow.Reference.btnLockUnLock.Label = Keys.LOGGEDINNAME;
                    MainWindow.Reference.btnLockUnLock.ToolTip = MainWindow.Reference.FindResource("MainWindowLoggedInName");
                }
            }
        }
}
}
