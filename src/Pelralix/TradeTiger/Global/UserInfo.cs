/*
 * Holds the logged-in user's profile and server options for the whole client as static state,
 * mostly in two string dictionaries: dicUserInfo for account fields and dicUserOption for feature
 * switches and limits. UpdateUserInfo splits a login response into both dictionaries and stores
 * defaults for many missing options. It then pushes block times and flags into Constants and
 * BlockAllReverseOrder, sets IsParsed and recomputes full access through PopulateTradeStatus. The
 * typed properties read and write those dictionaries directly, so a getter without a ContainsKey
 * check throws KeyNotFoundException until a parse, a setter or ClearUserInfo has stored its key.
 * Other members keep the client an administrator has selected in AdminClientInfo, save customer
 * and module lists to disk with BinaryFormatter, and derive KYC, DDPI, mentor and access answers
 * from the stored values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Web.Script.Serialization;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.UAT;
namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>
        /// False while UpdateUserInfo is running and after any failure inside it; it turns true
        /// only once every parsing step before PopulateTradeStatus has completed.
        /// </summary>
        public static bool IsParsed { get; set; }

        /// <summary>
        /// Code checked by IsValidOrderVerfication. Null means no code is stored, and that state
        /// returns after ClearUserInfo or after UpdateOrderVerficationCode is called with false.
        /// </summary>
        private static SecureString CancelAllOrderVerification { get; set; }
        public static string Count { get; set; }

        /// <summary>
        /// The text forms here and the second counts below are separate auto-properties, so
        /// assigning one does not update the other.
        /// </summary>
        public static string ExchangeTime { get; set; }
        public static string ExchangeEndTime { get; set; }
        public static string CommodityTime { get; set; }

        public static string CurrencyTime { get; set; }
        public static string CommodityEndTime { get; set; }

        public static string CurrencyEndTime { get; set; }
        public static string EquityEndTime { get; set; }


        public static int ExchangeTimeInSec { get; set; }
        public static int ExchangeEndTimeInSec { get; set; }
        public static int CommodityTimeInSec { get; set; }

        public static int CurrencyTimeInSec { get; set; }
        public static int CommodityEndTimeInSec { get; set; }

        public static int CurrencyEndTimeInSec { get; set; }
        public static int EquityEndTimeInSec { get; set; }
        /// <summary>
        /// Int copy of the BulkOrderLimit option taken during UpdateUserInfo and reset to 0 by
        /// ClearUserInfo; the BulkOrderLimit property itself reads dicUserOption.
        /// </summary>
        public static int SplitOrderLimit { get; set; }

        /// <summary>
        /// Text form of AdminClientInfo with every value followed by Constants.NextLineChar.
        /// CloneAdminClientInfo writes it and SetAdminClientInfo reads it back by position, so both
        /// depend on the same field order.
        /// </summary>
        public static string CAdminClientInfo { get; set; }
        /// <summary>
        /// Customer list that DeserializeCusomerList replaces and that IsValidCustID, IsValidS2KID
        /// and the GetCustomerDetails methods search. ClientListObserver is refilled with the list
        /// last loaded or saved so bound views see the change.
        /// </summary>
        public static List<AdminUserInfo> ClientList = new List<AdminUserInfo>();
        public static ObservableCollectionEx<AdminUserInfo> ClientListObserver = new ObservableCollectionEx<AdminUserInfo>();
        public static List<string> RMList = new List<string>();

        /// <summary>
        /// Account fields by key name. UpdateUserInfo and UpdateLoginInfo assign a new instance, so
        /// a reference held across a login points at stale data. Setters use the indexer, which
        /// adds a missing key instead of throwing.
        /// </summary>
        public static Dictionary<string, string> dicUserInfo = new Dictionary<string, string>();
        /// <summary>
        /// Server options and feature switches. UpdateUserInfo rebuilds it and writes defaults for
        /// many optional keys; UpdateLoginInfo empties it.
        /// </summary>
        public static Dictionary<string, string> dicUserOption = new Dictionary<string, string>();

        /// <summary>
        /// Module rights by module. GetModules refills it with one entry per enum value, all
        /// carrying the same flag, and IsMentor, IsSuperMentor and IsRightsAvailable treat a
        /// missing key as no right.
        /// </summary>
        public static Dictionary<Constants.eAccessModule, bool> DicModule = new Dictionary<Constants.eAccessModule, bool>();

        public static string CashBigTradeEndTime;
        public static string CommBigTradeEndTime;

        /// <summary>
        /// Shares the ClientActivationDate key with ActivationDate. This getter returns an empty
        /// string for a missing key, while ActivationDate throws in that case.
        /// </summary>
        public static string ClientActivationDate
        {
            get
            {
                if (dicUserInfo.ContainsKey("ClientActivationDate"))
                {
                    return dicUserInfo["ClientActivationDate"];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                dicUserInfo["ClientActivationDate"] = value;
            }
        }

        /// <summary>
        /// A missing key reads as an empty string, so IsPreDormantUser and GetNewPostData can read
        /// it before login data has been parsed.
        /// </summary>
        public static string CustomerID
        {
            get
            {
                if (dicUserInfo.ContainsKey("CustomerID"))
                {
                    return dicUserInfo["CustomerID"];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                dicUserInfo["CustomerID"] = value;
            }
        }


        /// <summary>
        /// No ContainsKey guard: reading before the key exists throws KeyNotFoundException. Most
        /// plain string properties below follow the same rule.
        /// </summary>
        public static string S2KCustID
        {
            get { return dicUserInfo["S2KCustID"]; }
            set { dicUserInfo["S2KCustID"] = value; }
        }


        /// <summary>
        /// A missing key reads as an empty string. This value becomes part of the customer-list
        /// file name and its archive password, so it has to be set before those methods run.
        /// </summary>
        public static string LoginID
        {
            get
            {
                if (dicUserInfo.ContainsKey("LoginID"))
                {
                    return dicUserInfo["LoginID"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                dicUserInfo["LoginID"] = value;
            }
        }


        public static string WebUserID
        {
            get { return dicUserInfo["WebUserID"]; }
            set { dicUserInfo["WebUserID"] = value; }
        }

        /// <summary>
        /// Stored as the enum's integer text, so a member whose value is 3 is kept as "3". A
        /// missing key reads as Unknown, but stored text that is not an integer makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public static Constants.User UserId
        {
            get
            {
                if (dicUserInfo.ContainsKey("UserId"))
                {
                    return (Constants.User)Convert.ToInt32(dicUserInfo["UserId"]);
                }
                else
                {
                    return Constants.User.Unknown;
                }
            }
            set
            {
                dicUserInfo["UserId"] = Convert.ToString((int)value);
            }
        }

        /// <summary>
        /// Same integer-text storage as UserId. PopulateTradeStatus and IsShowMWNotification branch
        /// on this value, not on Constants.MyUser, so a wrong stored value changes the full-access
        /// and notification results.
        /// </summary>
        public static Constants.UserType UserType
        {
            get
            {
                if (dicUserInfo.ContainsKey("UserType"))
                {
                    return (Constants.UserType)Convert.ToInt32(dicUserInfo["UserType"]);
                }
                else
                {
                    return Constants.UserType.Unknown;
                }
            }
            set
            {
                dicUserInfo["UserType"] = Convert.ToString((int)value);
            }

        }


        public static string UserStatus
        {
            get { return dicUserInfo["UserStatus"]; }
            set { dicUserInfo["UserStatus"] = value; }
        }

        public static string IVRLogin
        {
            get { return dicUserInfo["IVRLogin"]; }
            set { dicUserInfo["IVRLogin"] = value; }
        }


        public static string BranchID
        {
            get { return dicUserInfo["BranchID"]; }
            set { dicUserInfo["BranchID"] = value; }
        }

        public static string FirstName
        {
            get { return dicUserInfo["FirstName"]; }
            set { dicUserInfo["FirstName"] = value; }
        }

        public static string MiddleName
        {
            get { return dicUserInfo["MiddleName"]; }
            set { dicUserInfo["MiddleName"] = value; }
        }

        public static string LastName
        {
            get { return dicUserInfo["LastName"]; }
            set { dicUserInfo["LastName"] = value; }
        }

        public static string ProductID
        {
            get { return dicUserInfo["ProductID"]; }
            set { dicUserInfo["ProductID"] = value; }
        }

        public static string GroupNo
        {
            get { return dicUserInfo["GroupNo"]; }
            set { dicUserInfo["GroupNo"] = value; }
        }


        public static string EQGroupID
        {
            get { return dicUserInfo["EQGroupID"]; }
            set { dicUserInfo["EQGroupID"] = value; }
        }



        /// <summary>
        /// True only for the exact text Y; y, N, an empty value and a missing key all give false.
        /// There is no setter, so the flag can only come from the parsed dictionary.
        /// </summary>
        public static bool IsNRIFlag
        {
            get
            {
                if (dicUserInfo.ContainsKey("IsNRI"))
                {
                    if (dicUserInfo["IsNRI"].Equals("Y"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return false;
            }
        }


        public static string AccountStatus
        {
            get { return dicUserInfo["AccountStatus"]; }
            set { dicUserInfo["AccountStatus"] = value; }
        }

        public static string LoginStatus
        {
            get { return dicUserInfo["LoginStatus"]; }
            set { dicUserInfo["LoginStatus"] = value; }
        }

        /// <summary>
        /// Stored under IsCollaboratoeFlag rather than the property name, so code that reads the
        /// dictionary directly must use that key.
        /// </summary>
        public static string CollaboratoeFlag
        {
            get { return dicUserInfo["IsCollaboratoeFlag"]; }
            set { dicUserInfo["IsCollaboratoeFlag"] = value; }
        }

        public static string CreationDate
        {
            get { return dicUserInfo["CreationDate"]; }
            set { dicUserInfo["CreationDate"] = value; }
        }

        /// <summary>
        /// Reads and writes the same ClientActivationDate key as ClientActivationDate, so writing
        /// either property changes both.
        /// </summary>
        public static string ActivationDate
        {
            get { return dicUserInfo["ClientActivationDate"]; }
            set { dicUserInfo["ClientActivationDate"] = value; }
        }

        public static string DeActivationDate
        {
            get { return dicUserInfo["DeActivationDate"]; }
            set { dicUserInfo["DeActivationDate"] = value; }
        }

        /// <summary>
        /// The setter recomputes IsValidFullAccess through PopulateTradeStatus right after storing,
        /// so full access always follows the latest value assigned here.
        /// </summary>
        public static string ServiceProductID
        {
            get { return dicUserInfo["ServiceProductID"]; }
            set
            {
                dicUserInfo["ServiceProductID"] = value;
                PopulateTradeStatus();
            }
        }

        public static string ProductServiceID
        {
            get { return dicUserInfo["ProductServiceID"]; }
            set { dicUserInfo["ProductServiceID"] = value; }
        }

        public static string EmailID
        {
            get { return dicUserInfo["EmailID"]; }
            set { dicUserInfo["EmailID"] = value; }
        }

        public static string ContactNo
        {
            get { return dicUserInfo["ContactNo"]; }
            set { dicUserInfo["ContactNo"] = value; }
        }

        /// <summary>
        /// The trade-status properties store the enum as integer text. Their getters have no
        /// ContainsKey guard: a missing key throws, while a null stored value converts to 0.
        /// UpdateUserInfo forces this status to Restricted right after parsing.
        /// </summary>
        public static Constants.TradeStatus AHStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["AHStatus"]); }
            set { dicUserInfo["AHStatus"] = Convert.ToString((int)value); }
        }

        public static string AHRMSCode
        {
            get { return dicUserInfo["AHRMSCode"]; }
            set { dicUserInfo["AHRMSCode"] = value; }
        }


        /// <summary>
        /// UpdateUserInfo sets this to Restricted when the CurrTradeStatus option is 0. That
        /// happens after PopulateExpiryDate has already turned an empty or zero value into 2.
        /// </summary>
        public static Constants.TradeStatus NCStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["NCStatus"]); }
            set { dicUserInfo["NCStatus"] = Convert.ToString((int)value); }
        }
        public static string NCRMSCode
        {
            get { return dicUserInfo["NCRMSCode"]; }
            set { dicUserInfo["NCRMSCode"] = value; }
        }

        public static Constants.TradeStatus NFStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["NFStatus"]); }
            set { dicUserInfo["NFStatus"] = Convert.ToString((int)value); }
        }
        public static string NFRMSCode
        {
            get { return dicUserInfo["NFRMSCode"]; }
            set { dicUserInfo["NFRMSCode"] = value; }
        }


        public static Constants.TradeStatus BCStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["BCStatus"]); }
            set { dicUserInfo["BCStatus"] = Convert.ToString((int)value); }
        }
        public static string BCRMSCode
        {
            get { return dicUserInfo["BCRMSCode"]; }
            set { dicUserInfo["BCRMSCode"] = value; }
        }
        public static Constants.TradeStatus BFStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["BFStatus"]); }
            set { dicUserInfo["BFStatus"] = Convert.ToString((int)value); }
        }
        public static string BFRMSCode
        {
            get { return dicUserInfo["BFRMSCode"]; }
            set { dicUserInfo["BFRMSCode"] = value; }
        }

        public static Constants.TradeStatus MXStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["MXStatus"]); }
            set { dicUserInfo["MXStatus"] = Convert.ToString((int)value); }
        }
        public static string MXRMSCode
        {
            get { return dicUserInfo["MXRMSCode"]; }
            set { dicUserInfo["MXRMSCode"] = value; }
        }


        public static Constants.TradeStatus NXStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["NXStatus"]); }
            set { dicUserInfo["NXStatus"] = Convert.ToString((int)value); }
        }
        public static string NXRMSCode
        {
            get { return dicUserInfo["NXRMSCode"]; }
            set { dicUserInfo["NXRMSCode"] = value; }
        }

        public static Constants.TradeStatus FXStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["FXStatus"]); }
            set { dicUserInfo["FXStatus"] = Convert.ToString((int)value); }
        }
        public static string FXRMSCode
        {
            get { return dicUserInfo["FXRMSCode"]; }
            set { dicUserInfo["FXRMSCode"] = value; }
        }

        /// <summary>
        /// The setter stores 0 when the enum's integer value is 1 and stores any other value
        /// unchanged, so writing the member worth 1 reads back as the value 0.
        /// </summary>
        public static Constants.TradeStatus NCCurrStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["NCCurrStatus"]); }
            set { dicUserInfo["NCCurrStatus"] = Convert.ToString((int)value) != "1" ? Convert.ToString((int)value) : "0"; }
        }
        /// <summary>
        /// Same mapping as NCCurrStatus: an integer value of 1 is stored as 0, and any other value
        /// as it is.
        /// </summary>
        public static Constants.TradeStatus MXCurrStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["MXCurrStatus"]); }
            set { dicUserInfo["MXCurrStatus"] = Convert.ToString((int)value) != "1" ? Convert.ToString((int)value) : "0"; }
        }
        public static string NCCurrRMSCode
        {
            get { return dicUserInfo["NCCurrRMSCode"]; }
            set { dicUserInfo["NCCurrRMSCode"] = value; }
        }
        public static string MXCurrRMSCode
        {
            get { return dicUserInfo["MXCurrRMSCode"]; }
            set { dicUserInfo["MXCurrRMSCode"] = value; }
        }
        public static Constants.TradeStatus IPOStatus
        {
            get { return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["IPOStatus"]); }
            set { dicUserInfo["IPOStatus"] = Convert.ToString((int)value); }
        }

        /// <summary>
        /// Unlike the other trade statuses, a missing key reads as Restricted instead of throwing.
        /// </summary>
        public static Constants.TradeStatus MFStatus
        {
            get
            {
                if (dicUserInfo.ContainsKey("MFStatus"))
                    return (Constants.TradeStatus)Convert.ToInt32(dicUserInfo["MFStatus"]);
                else return Constants.TradeStatus.Restricted;
            }
            set { dicUserInfo["MFStatus"] = Convert.ToString((int)value); }
        }

        /// <summary>
        /// IsShowDDPI scans the five DP client ids in order and takes the POA of the first one that
        /// is neither empty nor the text 0.
        /// </summary>
        public static string DPClientID1
        {
            get { return dicUserInfo["DPClientID1"]; }
            set { dicUserInfo["DPClientID1"] = value; }
        }

        public static string DPClientID2
        {
            get { return dicUserInfo["DPClientID2"]; }
            set { dicUserInfo["DPClientID2"] = value; }
        }

        public static string DPClientID3
        {
            get { return dicUserInfo["DPClientID3"]; }
            set { dicUserInfo["DPClientID3"] = value; }
        }

        public static string DPClientID4
        {
            get { return dicUserInfo["DPClientID4"]; }
            set { dicUserInfo["DPClientID4"] = value; }
        }

        public static string DPClientID5
        {
            get { return dicUserInfo["DPClientID5"]; }
            set { dicUserInfo["DPClientID5"] = value; }
        }

        public static string DPClientID
        {
            get { return dicUserInfo["DPClientID"]; }
            set { dicUserInfo["DPClientID"] = value; }
        }
        public static string DP_ID1
        {
            get { return dicUserInfo["DP_ID1"]; }
            set { dicUserInfo["DP_ID1"] = value; }
        }

        /// <summary>
        /// A missing key reads as empty, which IsDDPISubmited and IsShowDDPI treat as no answer
        /// rather than as a refusal. IsDDPIFlag checks the raw keys instead of these getters.
        /// </summary>
        public static string DP1POA
        {
            get
            {
                if (dicUserInfo.ContainsKey("DP1POA"))
                    return dicUserInfo["DP1POA"];
                else return string.Empty;
            }
            set { dicUserInfo["DP1POA"] = value; }
        }

        public static string DP2POA
        {
            get
            {
                if (dicUserInfo.ContainsKey("DP2POA"))
                    return dicUserInfo["DP2POA"];
                else return string.Empty;
            }
            set { dicUserInfo["DP2POA"] = value; }
        }

        public static string DP3POA
        {
            get
            {
                if (dicUserInfo.ContainsKey("DP3POA"))
                    return dicUserInfo["DP3POA"];
                else return string.Empty;
            }
            set { dicUserInfo["DP3POA"] = value; }
        }

        public static string DP4POA
        {
            get
            {
                if (dicUserInfo.ContainsKey("DP4POA"))
                    return dicUserInfo["DP4POA"];
                else return string.Empty;
            }
            set { dicUserInfo["DP4POA"] = value; }
        }

        public static string DP5POA
        {
            get
            {
                if (dicUserInfo.ContainsKey("DP5POA"))
                    return dicUserInfo["DP5POA"];
                else return string.Empty;
            }
            set { dicUserInfo["DP5POA"] = value; }
        }

        public static string ErrorStatus
        {
            get { return dicUserInfo["ErrorStatus"]; }
            set { dicUserInfo["ErrorStatus"] = value; }
        }

        /// <summary>
        /// Stored under ErrorMessage, not ErrorMsg.
        /// </summary>
        public static string ErrorMsg
        {
            get { return dicUserInfo["ErrorMessage"]; }
            set { dicUserInfo["ErrorMessage"] = value; }
        }

        /// <summary>
        /// Kept in a field rather than in dicUserOption, so UpdateUserInfo, UpdateLoginInfo and
        /// ClearUserInfo leave it as it is.
        /// </summary>
        private static bool isBTPlusServiceEnabled;

        public static bool IsBTPlusServiceEnabled
        {
            get { return isBTPlusServiceEnabled; }
            set { isBTPlusServiceEnabled = value; }
        }

        /// <summary>
        /// Options from here on live in dicUserOption. UpdateUserInfo copies ServerType, FTPIP,
        /// FTPUser, FTPPwd, FilePath and Alert from keys it reads without guards, so a response
        /// lacking any of them ends the parse with KeyNotFoundException.
        /// </summary>
        public static string ServerType
        {
            get { return dicUserOption["ServerType"]; }
            set { dicUserOption["ServerType"] = value; }
        }

        public static string FTPIP
        {
            get { return dicUserOption["FTPIP"]; }
            set { dicUserOption["FTPIP"] = value; }
        }

        public static string FTPUser
        {
            get { return dicUserOption["FTPUser"]; }
            set { dicUserOption["FTPUser"] = value; }
        }

        public static string FTPPwd
        {
            get { return dicUserOption["FTPPwd"]; }
            set { dicUserOption["FTPPwd"] = value; }

        }

        public static string FilePath
        {
            get { return dicUserOption["FilePath"]; }
            set { dicUserOption["FilePath"] = value; }
        }

        public static string Alert
        {
            get { return dicUserOption["Alert"]; }
            set { dicUserOption["Alert"] = value; }
        }

        /// <summary>
        /// Stored under TotalScripcount with a lower-case c. The getter throws on a missing key and
        /// FormatException on non-numeric text; ClearUserInfo stores 500.
        /// </summary>
        public static int TotalScripCount
        {
            get { return Convert.ToInt32(dicUserOption["TotalScripcount"]); }
            set { dicUserOption["TotalScripcount"] = Convert.ToString(value); }
        }

        /// <summary>
        /// The key is TotalGraphRequestCount, spelled differently from the property; ClearUserInfo
        /// stores 5.
        /// </summary>
        public static int TotalGrapRequestCount
        {
            get { return Convert.ToInt32(dicUserOption["TotalGraphRequestCount"]); }
            set { dicUserOption["TotalGraphRequestCount"] = Convert.ToString(value); }
        }

        /// <summary>
        /// UpdateUserInfo requires this key, and ClearUserInfo stores 5.
        /// </summary>
        public static int MaxMarketDepthLimit
        {
            get { return Convert.ToInt32(dicUserOption["MaxMarketDepthLimit"]); }
            set { dicUserOption["MaxMarketDepthLimit"] = Convert.ToString(value); }
        }

        /// <summary>
        /// An integer rather than a flag; a missing key reads as 0, and UpdateUserInfo stores 0
        /// when the response lacks it.
        /// </summary>
        public static int IsWebSerCallTT
        {
            get { if (dicUserOption.ContainsKey("IsWebSerCallTT")) return Convert.ToInt32(dicUserOption["IsWebSerCallTT"]); else return 0; }
            set { dicUserOption["IsWebSerCallTT"] = Convert.ToString(value); }
        }


        public static string ExpiryDate
        {
            get { return dicUserOption["ExpiryDate"]; }
            set { dicUserOption["ExpiryDate"] = value; }
        }

        /// <summary>
        /// Falls back to ExpiryDate only while the BFExpiryDate key is absent. Once ClearUserInfo
        /// has written an empty string here, that empty string is returned instead. The fallback
        /// read also throws if ExpiryDate is missing.
        /// </summary>
        public static string BFExpiryDate
        {
            get
            {
                if (dicUserOption.ContainsKey("BFExpiryDate"))
                    return dicUserOption["BFExpiryDate"];
                else return dicUserOption["ExpiryDate"];
            }
            set { dicUserOption["BFExpiryDate"] = value; }
        }
        /// <summary>
        /// Same fallback rule as BFExpiryDate: ExpiryDate is used only while this key does not
        /// exist at all.
        /// </summary>
        public static string RNExpiryDate
        {
            get
            {
                if (dicUserOption.ContainsKey("RNExpiryDate"))
                    return dicUserOption["RNExpiryDate"];
                else return dicUserOption["ExpiryDate"];
            }
            set { dicUserOption["RNExpiryDate"] = value; }
        }
        /// <summary>
        /// A missing key reads as Utility.GetCurrDateTime rather than ExpiryDate. The empty string
        /// ClearUserInfo writes takes precedence over that fallback.
        /// </summary>
        public static string RMExpiryDate
        {
            get
            {
                if (dicUserOption.ContainsKey("RMExpiryDate"))
                    return dicUserOption["RMExpiryDate"];
                else return Utility.GetCurrDateTime;
            }
            set { dicUserOption["RMExpiryDate"] = value; }
        }
        /// <summary>
        /// Required by UpdateUserInfo and not reset by ClearUserInfo.
        /// </summary>
        public static string ExpiryReset
        {
            get { return dicUserOption["ExpiryReset"]; }
            set { dicUserOption["ExpiryReset"] = value; }
        }

        /// <summary>
        /// Reads pass the stored text through Convert.ToInt32 before Utility.ParseBoolValue, so the
        /// stored text, including the Constants.Yes this setter writes, has to be integer text or
        /// the getter throws FormatException. UpdateUserInfo reads this key without a guard.
        /// </summary>
        public static bool IsLDServer
        {
            get { return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsLDServer"])); }
            set { dicUserOption["IsLDServer"] = value ? Constants.Yes : "0"; }
        }

        public static bool AllowDailyChart
        {
            get { return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["AllowDailyChart"])); }
            set { dicUserOption["AllowDailyChart"] = value ? Constants.Yes : "0"; }
        }

        public static bool AllowXYRangeChart
        {
            get { return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["AllowXYRangeChart"])); }
            set { dicUserOption["AllowXYRangeChart"] = value ? Constants.Yes : "0"; }
        }

        /// <summary>
        /// Unguarded like IsLDServer. ClearUserInfo sets it to false, so the key exists again after
        /// a reset.
        /// </summary>
        public static bool IsNotAllowReconnect
        {
            get { return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsNotAllowReconnect"])); }
            set { dicUserOption["IsNotAllowReconnect"] = value ? Constants.Yes : "0"; }
        }

        /// <summary>
        /// A missing key reads as false. UpdateUserInfo stores Constants.No as a default before
        /// reading the key back through Convert.ToInt32, so that default must also be integer text.
        /// </summary>
        public static bool IsEnableResearch
        {
            get { if (dicUserOption.ContainsKey("IsEnableResearch")) return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableResearch"])); else return false; }
            set { dicUserOption["IsEnableResearch"] = value ? Constants.Yes : "0"; }
        }

        public static bool IsSMSEnabled
        {
            get
            {
                if (dicUserOption.ContainsKey("IsSMSEnabled"))
                    return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsSMSEnabled"]));
                else return false;
            }
            set { dicUserOption["IsSMSEnabled"] = value ? Constants.Yes : "0"; }
        }

        public static bool IsEMailEnabled
        {
            get
            {
                if (dicUserOption.ContainsKey("IsEMailEnabled"))
                    return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEMailEnabled"]));
                else return false;
            }
            set { dicUserOption["IsEMailEnabled"] = value ? Constants.Yes : "0"; }
        }

        /// <summary>
        /// A missing key reads as false, and UpdateUserInfo writes no default, so only the server
        /// response or this setter turns it on.
        /// </summary>
        public static bool IsEnableAPI
        {
            get
            {
                if (!dicUserOption.ContainsKey("IsEnableAPI"))
                    return false;
                return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableAPI"]));
            }
            set { dicUserOption["IsEnableAPI"] = value ? Constants.Yes : "0"; }
        }


        /// <summary>
        /// The getter has no guard, but UpdateUserInfo stores Constants.TTWebName when the response
        /// has no SourceName, so after a successful parse the key is always present.
        /// </summary>
        public static string SourceName
        {
            get
            {
                return dicUserOption["SourceName"];
            }
            set
            {
                dicUserOption["SourceName"] = value;
            }
        }

        /// <summary>
        /// A missing key reads as the text 0, which SplitCallGenRights also treats as no rights.
        /// The setter re-splits the rules, so assigning here replaces the contents of
        /// listCallGenerations.
        /// </summary>
        public static string CallGenRights
        {
            get
            {
                if (dicUserOption.ContainsKey("CallGenRights"))
                {
                    return dicUserOption["CallGenRights"];
                }
                return "0";
            }
            set
            {
                dicUserOption["CallGenRights"] = value.ToString();
                SplitCallGenRights();
            }
        }

        /// <summary>
        /// Parsed with Utility.ParseIntValue, and a missing key reads as 0. UpdateUserInfo stores 0
        /// when the response has no MentorId.
        /// </summary>
        public static int MentorId
        {
            get
            {
                if (dicUserOption.ContainsKey("MentorId"))
                {
                    return Pelralix.TradeTiger.Global.Utility.ParseIntValue(dicUserOption["MentorId"]);
                }
                return 0;
            }
            set
            {
                dicUserOption["MentorId"] = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Parsed call-generation rules. SplitCallGenRights rebuilds the list, and UpdateUserInfo
        /// adds a mentor rule when it is empty. IsMentor, IsSuperMentor and IsAnyMentor all read
        /// it.
        /// </summary>
        private static List<CallGenerationRights> listCallGenerations = new List<CallGenerationRights>();


        /// <summary>
        /// Clears the list only when the CallGenRights key exists, so without the key the previous
        /// rules stay. The value is split on $ and each piece goes to GetCallGenerationRights, so
        /// a$b gives two rules in that order. Empty text or 0 leaves the list empty. If one piece
        /// fails, the rules added before it remain and the error is logged.
        /// </summary>
        public static void SplitCallGenRights()
        {
            try
            {
                if (dicUserOption.ContainsKey("CallGenRights"))
                {
                    listCallGenerations.Clear();
                    if (string.IsNullOrEmpty(dicUserOption["CallGenRights"]) || dicUserOption["CallGenRights"].Equals("0"))
                    {
                        return;
                    }
                    var strCallGenerations = dicUserOption["CallGenRights"].Split('$');
                    foreach (string s in strCallGenerations)
                    {
                        var callGenerationRules = UserInfo.GetCallGenerationRights(s);
                        listCallGenerations.Add(callGenerationRules);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Needs both the module right in DicModule and a rule with that module id whose
        /// IsSuperMentor is set. A rule without the right, or the right without a rule, gives
        /// false.
        /// </summary>
        public static bool IsSuperMentor(Constants.eAccessModule module)
        {
            if (UserInfo.DicModule.ContainsKey(module))
            {
                if (UserInfo.DicModule[module])
                    return listCallGenerations.Any(p => p.ModuleId == (int)module && p.IsSuperMentor);
            }
            return false;

        }

        /// <summary>
        /// Any rule carrying the module's id counts, super mentor or not, but only while DicModule
        /// grants that module.
        /// </summary>
        public static bool IsMentor(Constants.eAccessModule module)
        {
            if (UserInfo.DicModule.ContainsKey(module))
            {
                if (UserInfo.DicModule[module])
                    return listCallGenerations.Any(p => p.ModuleId == (int)module);
            }
            return false;

        }

        /// <summary>
        /// Ignores DicModule: any parsed rule, including the one UpdateUserInfo builds from
        /// MentorId, makes this true.
        /// </summary>
        public static bool IsAnyMentor()
        {
            try
            {
                if (listCallGenerations.Count > 0)
                    return true;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            return false;

        }

        /// <summary>
        /// Setting also copies the value to UserActivityTracking.IsInstantSend, so the stored
        /// option and the tracker change together. The getter has no guard and throws on a missing
        /// key.
        /// </summary>
        public static bool ISUATENABLED
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["ISUATENABLED"]));
            }
            set
            {
                dicUserOption["ISUATENABLED"] = value ? Constants.Yes : "0";
                Pelralix.TradeTiger.Global.UAT.UserActivityTracking.IsInstantSend = value;
            }
        }

        /// <summary>
        /// A missing key reads as false. UpdateUserInfo assigns false when the response lacks the
        /// key, which also creates it.
        /// </summary>
        public static bool IsBTPMsgShow
        {
            get
            {
                if (dicUserOption.ContainsKey("IsBTPMsgShow"))
                {
                    return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsBTPMsgShow"]));
                }
                return false;
            }
            set
            {
                dicUserOption["IsBTPMsgShow"] = value ? Constants.Yes : "0";
            }
        }


        /// <summary>
        /// True for every stored value except the text 1, and also true when the key is missing.
        /// GetEnableRegulatoryCombine ORs this result with IsPANAadharLinked.
        /// </summary>
        public static bool IsNomineeStatus
        {
            get
            {
                if (dicUserInfo.ContainsKey("NomineeStatus"))
                {
                    return dicUserInfo["NomineeStatus"] != "1" ? true : false;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Read from the AdhaarLinkStatus key with the same rule: only the text 1 gives false.
        /// </summary>
        public static bool IsPANAadharLinked
        {
            get
            {
                if (dicUserInfo.ContainsKey("AdhaarLinkStatus"))
                {
                    return dicUserInfo["AdhaarLinkStatus"] != "1" ? true : false;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Compares the raw text with Constants.Yes instead of converting it to a number, so
        /// non-numeric text gives false rather than throwing.
        /// </summary>
        public static bool IsFeedFromDFT
        {
            get
            {
                if (dicUserOption.ContainsKey("ISDFTENABLED"))
                {
                    return dicUserOption["ISDFTENABLED"].Equals(Constants.Yes);
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// An empty AIUFlag gives true. A missing key, or text matching none of
        /// Constants.DateFormats, gives false. Otherwise the flag date moves back 30 days, both it
        /// and Constants.ExchangeTime are formatted with Constants.DateFormat, and the two texts
        /// are compared as integers, which follows calendar order when that format runs from year
        /// to day. A flag 10 days after the exchange date lands 20 days before it and returns true;
        /// one 45 days after lands 15 days after it and returns false.
        /// </summary>
        public static bool GetAIUStatus()
        {

            DateTime date;
            try
            {
                if (dicUserInfo.ContainsKey("AIUFlag"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["AIUFlag"]))
                    {
                        return true;
                    }
                    else if (DateTime.TryParseExact(dicUserInfo["AIUFlag"], Constants.DateFormats,
                                                null,
                                                System.Globalization.DateTimeStyles.None, out date))
                    {
                        var thirtydayback = date.AddDays(-30);
                        if (Convert.ToInt32(thirtydayback.ToString(Constants.DateFormat)) <= Convert.ToInt32(Constants.ExchangeTime.ToString(Constants.DateFormat)))
                        {
                            return true;
                        }
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetAIUStatus" + ex.ToString(), GeneralEvents.Reference);
                return false;
            }
        }


        /// <summary>
        /// Null both for a missing key and for text matching none of Constants.DateFormats. The
        /// null provider argument makes TryParseExact use the current culture.
        /// </summary>
        public static DateTime? IncomeExp
        {
            get
            {
                if (dicUserInfo.ContainsKey("IncomeExp"))
                {
                    DateTime datetime;
                    if (DateTime.TryParseExact(dicUserInfo["IncomeExp"], Constants.DateFormats,
                                                null,
                                                System.Globalization.DateTimeStyles.None, out datetime))
                    {
                        return datetime;

                    }
                    return null;
                }
                return null;
            }
        }
        /// <summary>
        /// A missing key reads as an empty string; UpdateUserInfo stores 1 when the response lacks
        /// the key.
        /// </summary>
        public static string P
        {
            get
            {
                if (dicUserOption.ContainsKey("P"))
                {
                    return dicUserOption["P"];
                }
                return string.Empty;
            }
            set
            {
                dicUserOption["P"] = value;
            }
        }
        /// <summary>
        /// Fixed to true with no stored value behind it, so no option or reset changes it;
        /// IsEnableEMF below is the same.
        /// </summary>
        public static bool IsEnableBTPCash
        {
            get { return true; }
        }

        public static bool IsEnableEMF
        {
            get { return true; }
        }

        /// <summary>
        /// The getter has no guard, and UpdateUserInfo reads this key as required, so a response
        /// without it ends the parse.
        /// </summary>
        public static bool IsEnableNseMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableNseMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Required by UpdateUserInfo in the same way as the NSE switch above.
        /// </summary>
        public static bool IsEnableBseMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBseMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableBseMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Guarded, so a missing key reads as false. UpdateUserInfo copies it only when present and
        /// writes no default.
        /// </summary>
        public static bool IsEnableNseFoMaxTradeOrder
        {
            get
            {
                if (dicUserOption.ContainsKey("IsEnableNseFoMaxTradeOrder"))
                    return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseFoMaxTradeOrder"]));
                else return false;
            }
            set
            {
                dicUserOption["IsEnableNseFoMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Guarded. UpdateUserInfo stores Constants.No when the key is missing.
        /// </summary>
        public static bool IsEnableBseFoMaxTradeOrder
        {
            get
            {
                if (dicUserOption.ContainsKey("IsEnableBseFoMaxTradeOrder"))
                    return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBseFoMaxTradeOrder"]));
                else
                    return false;
            }
            set
            {
                dicUserOption["IsEnableBseFoMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// The getter has no guard, yet UpdateUserInfo copies this key only when present. Without
        /// it in the response, reads throw until ClearUserInfo or the setter stores it; the NCDEX
        /// switch below behaves the same.
        /// </summary>
        public static bool IsEnableMcxMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableMcxMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableMcxMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Guarded; UpdateUserInfo copies it only when present.
        /// </summary>
        public static bool IsMXBKT
        {
            get
            {
                if (dicUserOption.ContainsKey("IsMXBKT"))
                    return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsMXBKT"]));
                else return false;
            }
            set
            {
                dicUserOption["IsMXBKT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcdexMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcdexMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableNcdexMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Copied by UpdateUserInfo only when present. ClearUserInfo sets it to false, so after a
        /// reset the key exists; the MX currency switch below follows the same rule.
        /// </summary>
        public static bool IsEnableNseCurrMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseCurrMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableNseCurrMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableMxCurrMaxTradeOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableMxCurrMaxTradeOrder"]));
            }
            set
            {
                dicUserOption["IsEnableMxCurrMaxTradeOrder"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Read-only, and a missing key reads as false.
        /// </summary>
        public static bool IsNewLogicBulkOrder
        {
            get
            {
                if (!dicUserOption.ContainsKey("IsNewLogicBulkOrder"))
                {
                    return false;
                }
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsNewLogicBulkOrder"]));
            }
        }

        /// <summary>
        /// Backed by the IsDisclaimer key, not a key named after the property; a missing key reads
        /// as false.
        /// </summary>
        public static bool IsRiskDisclouser
        {
            get
            {
                if (!dicUserOption.ContainsKey("IsDisclaimer"))
                {
                    return false;
                }
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsDisclaimer"]));
            }
        }

        public static bool IsTrackMyTicket
        {
            get
            {
                if (!dicUserOption.ContainsKey("IsTrackMyTicket"))
                {
                    return false;
                }
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsTrackMyTicket"]));
            }
        }

        /// <summary>
        /// A missing key reads as Constants.ExceptionCount. UpdateUserInfo copies the server value
        /// through Utility.ParseIntValue only when it is present.
        /// </summary>
        public static int TTExceptionLogCount
        {
            get
            {
                if (dicUserOption.ContainsKey("TTExceptionLogCount"))
                {
                    return Convert.ToInt32(dicUserOption["TTExceptionLogCount"]);
                }
                else
                {
                    return Constants.ExceptionCount;
                }
            }
            set
            {
                dicUserOption["TTExceptionLogCount"] = Convert.ToString(value);
            }
        }

        /// <summary>
        /// UpdateUserInfo stores 500000 when the key is missing. SplitOrderLimit holds a separate
        /// int copy.
        /// </summary>
        public static int BulkOrderLimit
        {
            get
            {
                return Convert.ToInt32(dicUserOption["BulkOrderLimit"]);
            }
            set
            {
                dicUserOption["BulkOrderLimit"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// The bulk switches for COM, Curr, FNO, BseFNO and MCXCurr have no guard. ClearUserInfo
        /// sets each of them to false, which also creates their keys.
        /// </summary>
        public static bool IsEnableBulkCOM
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkCOM"]));
            }
            set
            {
                dicUserOption["IsEnableBulkCOM"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBulkCurr
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkCurr"]));
            }
            set
            {
                dicUserOption["IsEnableBulkCurr"] = value ? Constants.Yes : "0";
            }
        }
        public static bool IsEnableBulkFNO
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkFNO"]));
            }
            set
            {
                dicUserOption["IsEnableBulkFNO"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBulkBseFNO
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkBseFNO"]));
            }
            set
            {
                dicUserOption["IsEnableBulkBseFNO"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Field-backed, unlike the other bulk switches, so it changes only by assignment.
        /// UpdateUserInfo sets it from the IsEnableBulkOrder option, and ClearUserInfo resets it.
        /// </summary>
        private static bool isEnableBulkOrder;
        public static bool IsEnableBulkOrder
        {
            get { return isEnableBulkOrder; }
            set { isEnableBulkOrder = value; }
        }

        public static bool IsEnableBulkMCXCurr
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkMCXCurr"]));
            }
            set
            {
                dicUserOption["IsEnableBulkMCXCurr"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// UpdateUserInfo always leaves this key present, storing Constants.No when the response
        /// lacks it, and ClearUserInfo sets it to false.
        /// </summary>
        public static bool IsEnableAdvancedOrder
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableAdvancedOrder"]));
            }
            set
            {
                dicUserOption["IsEnableAdvancedOrder"] = value ? Constants.Yes : "0";
            }
        }
        /// <summary>
        /// The bracket, trailing, PB and DNT switches for the Nc, Bc and NF prefixes have no guard
        /// and get no default from UpdateUserInfo or ClearUserInfo. Each read throws
        /// KeyNotFoundException until the server response or a setter has stored its key.
        /// </summary>
        public static bool IsEnableNcBkt
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcBkt"]));
            }
            set
            {
                dicUserOption["IsEnableNcBkt"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcBkt
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcBkt"]));
            }
            set
            {
                dicUserOption["IsEnableBcBkt"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcTSL
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcTSL"]));
            }
            set
            {
                dicUserOption["IsEnableNcTSL"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcTSL
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcTSL"]));
            }
            set
            {
                dicUserOption["IsEnableBcTSL"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcBktPB
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcBktPB"]));
            }
            set
            {
                dicUserOption["IsEnableNcBktPB"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcBktPB
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcBktPB"]));
            }
            set
            {
                dicUserOption["IsEnableBcBktPB"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcTSLPB
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcTSLPB"]));
            }
            set
            {
                dicUserOption["IsEnableNcTSLPB"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcTSLPB
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcTSLPB"]));
            }
            set
            {
                dicUserOption["IsEnableBcTSLPB"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcBktDNT
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcBktDNT"]));
            }
            set
            {
                dicUserOption["IsEnableNcBktDNT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcBktDNT
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcBktDNT"]));
            }
            set
            {
                dicUserOption["IsEnableBcBktDNT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNcTSLDNT
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcTSLDNT"]));
            }
            set
            {
                dicUserOption["IsEnableNcTSLDNT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableBcTSLDNT
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBcTSLDNT"]));
            }
            set
            {
                dicUserOption["IsEnableBcTSLDNT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNFBkt
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNFBkt"]));
            }
            set
            {
                dicUserOption["IsEnableNFBkt"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNFBktDNT
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNFBktDNT"]));
            }
            set
            {
                dicUserOption["IsEnableNFBktDNT"] = value ? Constants.Yes : "0";
            }
        }

        public static bool IsEnableNFBktPB
        {
            get
            {
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNFBktPB"]));
            }
            set
            {
                dicUserOption["IsEnableNFBktPB"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// True only for the exact text Y. SetEMFStatus can turn it on, but only for a key that
        /// already exists.
        /// </summary>
        public static bool IsEMFAllowed
        {
            get
            {
                if (!dicUserInfo.ContainsKey("EMFAllowed"))
                {
                    return false;
                }
                if (!dicUserInfo["EMFAllowed"].Equals("Y"))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Guarded, so a missing key reads as false.
        /// </summary>
        public static bool ISEMFActivationBlocked
        {
            get
            {
                if (!dicUserOption.ContainsKey("IsEMFActivationBlocked"))
                {
                    return false;
                }
                return Pelralix.TradeTiger.Global.Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEMFActivationBlocked"]));
            }
        }


        /// <summary>
        /// Acts only for Normal users, judged by Constants.MyUser, and only when the EMFAllowed key
        /// already exists. A missing key is not created, so IsEMFAllowed stays false for such
        /// accounts.
        /// </summary>
        public static void SetEMFStatus()
        {
            if (Constants.MyUser != Constants.User.Normal) return;
            if (dicUserInfo.ContainsKey("EMFAllowed"))
            {
                dicUserInfo["EMFAllowed"] = "Y";
            }
        }


        /// <summary>
        /// Field-backed; UpdateUserInfo sets it from the IsEnableBulkReport option and
        /// ClearUserInfo resets it, and IsEnableDynamicRep below works the same way.
        /// </summary>
        private static bool isEnableBulkReport;
        public static bool IsEnableBulkReport
        {
            get { return isEnableBulkReport; }
            set { isEnableBulkReport = value; }
        }


        private static bool isEnableDynamicRep;
        public static bool IsEnableDynamicRep
        {
            get { return isEnableDynamicRep; }
            set { isEnableDynamicRep = value; }
        }

        /// <summary>
        /// Separate from IsEnableVoiceLogger, which lives in dicUserOption; ClearUserInfo resets
        /// only that one.
        /// </summary>
        private static bool isVoiceLogger;
        public static bool IsVoiceLogger
        {
            get { return isVoiceLogger; }
            set { isVoiceLogger = value; }
        }

        /// <summary>
        /// Unguarded, but UpdateUserInfo always leaves the key present by storing Constants.No when
        /// it is missing.
        /// </summary>
        public static bool IsEnableVoiceLogger
        {
            get
            {
                return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableVoiceLogger"]));
            }
            set
            {
                dicUserOption["IsEnableVoiceLogger"] = value ? Constants.Yes : "0";
            }
        }

        /// <summary>
        /// Guarded; ClearUserInfo sets it to false.
        /// </summary>
        public static bool IsEnableOptionBTP
        {
            get
            {
                if (dicUserOption.ContainsKey("IsEnableOptionBTP"))
                {
                    return Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableOptionBTP"]));
                }
                return false;
            }
            set
            {
                dicUserOption["IsEnableOptionBTP"] = value ? Constants.Yes : "0";
            }
        }

        private static bool isResearch;
        public static bool IsResearch
        {
            get { return isResearch; }
            set { isResearch = value; }
        }

        private static int mktScripCount = 0;

        public static int MktScripCount
        {
            get { return mktScripCount; }
            set { mktScripCount = value; }
        }
        private static int scripMasterSource;

        public static int ScripMasterSource
        {
            get { return scripMasterSource; }
            set { scripMasterSource = value; }
        }

        /// <summary>
        /// Builds CAdminClientInfo by reflection over AdminClientInfo's public static properties,
        /// writing each value followed by Constants.NextLineChar. SetAdminClientInfo reads the
        /// values back by index, so the text works only while reflection returns the properties in
        /// the order SetAdminClientInfo expects. On any error the old CAdminClientInfo is kept and
        /// the error is logged.
        /// </summary>
        public static void CloneAdminClientInfo()
        {
            try
            {
                var propertyInfos = typeof(AdminClientInfo).GetProperties(BindingFlags.Public | BindingFlags.Static);
                string msg = string.Empty;
                foreach (PropertyInfo propertyInfo in propertyInfos)
                {
                    // Name and Address are computed from other properties and are left out so that
                    // only stored fields take a slot; All is excluded by name as well.
                    if (!propertyInfo.Name.Equals("All", StringComparison.CurrentCulture))
                    {
                        if (!propertyInfo.Name.Equals("Name", StringComparison.CurrentCulture) && !propertyInfo.Name.Equals("Address", StringComparison.CurrentCulture))
                        {
                            // Convert.ToString turns a null value into an empty string, so a
                            // cleared field still takes its slot and later positions do not shift.
                            msg = msg + Convert.ToString(propertyInfo.GetValue(null, null)) + Constants.NextLineChar;
                        }
                    }
                }
                // Drops the last three characters of the joined text, where the separator after
                // the final value sits. With no values the Substring call throws, and the catch
                // below logs it.
                UserInfo.CAdminClientInfo = msg.Substring(0, msg.Length - 3);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Splits CAdminClientInfo on Constants.NextLineChar, assigns the fields by fixed positions
        /// 0 to 32, then calls CloneAdminClientInfo to rebuild the text from the fields. Fewer than
        /// 33 parts throws IndexOutOfRangeException after the earlier fields are already set; that
        /// is logged and no rebuild happens.
        /// </summary>
        public static void SetAdminClientInfo()
        {
            try
            {
                if (!string.IsNullOrEmpty(UserInfo.CAdminClientInfo))
                {
                    if (UserInfo.CAdminClientInfo.Length > 0)
                    {
                        string[] data = UserInfo.CAdminClientInfo.Split(new string[] { Constants.NextLineChar }, StringSplitOptions.None);


                        UserInfo.AdminClientInfo.RequestNo = data[0];
                        UserInfo.AdminClientInfo.CustomerID = data[1];
                        UserInfo.AdminClientInfo.ClientType = data[2];
                        UserInfo.AdminClientInfo.BranchID = data[3];
                        UserInfo.AdminClientInfo.DPId = data[4];
                        UserInfo.AdminClientInfo.DPClientID1 = data[5];
                        UserInfo.AdminClientInfo.DPClientID2 = data[6];
                        UserInfo.AdminClientInfo.DPClientID3 = data[7];
                        UserInfo.AdminClientInfo.DPClientID4 = data[8];
                        UserInfo.AdminClientInfo.DPClientID5 = data[9];
                        UserInfo.AdminClientInfo.NSEAHRMSCode = data[10];
                        UserInfo.AdminClientInfo.FirstName = data[11];
                        UserInfo.AdminClientInfo.MiddleName = data[12];
                        UserInfo.AdminClientInfo.SecondName = data[13];
                        UserInfo.AdminClientInfo.LoginID = data[14];
                        UserInfo.AdminClientInfo.S2kID = data[15];
                        UserInfo.AdminClientInfo.Address1 = data[16];
                        UserInfo.AdminClientInfo.Address2 = data[17];
                        UserInfo.AdminClientInfo.City = data[18];
                        UserInfo.AdminClientInfo.EmailId = data[19];
                        UserInfo.AdminClientInfo.ProductID = data[20];
                        UserInfo.AdminClientInfo.DOB = data[21];
                        UserInfo.AdminClientInfo.ErrorStatus = data[22];
                        UserInfo.AdminClientInfo.ErrorMsg = data[23];
                        // Convert.ToBoolean accepts only True or False text here, in any letter
                        // case, and throws on anything else; position 32 below has the same rule.
                        UserInfo.AdminClientInfo.IsEMFAllowed = Convert.ToBoolean(data[24]);
                        UserInfo.AdminClientInfo.EqGroupId = data[25];
                        UserInfo.AdminClientInfo.KYC_INDICATOR = data[26];
                        // Positions 27 to 30 are not taken in field order: 27 is KYC_LINK, 28
                        // KYC_STATUS, 29 the grace date and 30 the due date, so any change here
                        // must keep this mapping.
                        UserInfo.AdminClientInfo.KYC_STATUS = data[28];
                        UserInfo.AdminClientInfo.KYC_LINK = data[27];
                        UserInfo.AdminClientInfo.KYC_RECT_DUE_DATE = data[30];
                        UserInfo.AdminClientInfo.KYC_RECT_GRACE_DATE = data[29];
                        UserInfo.AdminClientInfo.KYC_UNIQUE_ID = data[31];
                        UserInfo.AdminClientInfo.IsShowFatcaMsg = Convert.ToBoolean(data[32]);
                        CloneAdminClientInfo();

                    }
                }
            }

            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// A missing key reads as the name of KYCIndicator.NA. KYC_LINK and KYC_STATUS use the same
        /// fallback, while the date and unique id properties return null.
        /// </summary>
        public static string KYC_INDICATOR
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCIndicator"))
                {
                    return UserInfo.dicUserInfo["KYCIndicator"];
                }
                return Constants.KYCIndicator.NA.ToString();
            }
            set
            {
                UserInfo.dicUserInfo["KYCIndicator"] = value;
            }
        }
        public static string KYC_LINK
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCLink"))
                {
                    return UserInfo.dicUserInfo["KYCLink"];
                }
                return Constants.KYCIndicator.NA.ToString();
            }
            set
            {
                UserInfo.dicUserInfo["KYCLink"] = value;
            }
        }
        public static string KYC_STATUS
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCStatus"))
                {
                    return UserInfo.dicUserInfo["KYCStatus"];
                }
                return Constants.KYCIndicator.NA.ToString();
            }
            set
            {
                UserInfo.dicUserInfo["KYCStatus"] = value;
            }
        }

        /// <summary>
        /// Null when missing. GetKYCSubmittedFlag turns this text into a date with
        /// GetServerDateTime.
        /// </summary>
        public static string KYC_RECT_DUE_DATE
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCDueDate"))
                {
                    return UserInfo.dicUserInfo["KYCDueDate"];
                }
                return null;
            }
            set
            {
                UserInfo.dicUserInfo["KYCDueDate"] = value;
            }
        }

        public static string KYC_RECT_GRACE_DATE
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCGraceDate"))
                {
                    return UserInfo.dicUserInfo["KYCGraceDate"];
                }
                return null;
            }
            set
            {
                UserInfo.dicUserInfo["KYCGraceDate"] = value;
            }
        }

        public static string KYC_UNIQUE_ID
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("KYCUniqueID"))
                {
                    return UserInfo.dicUserInfo["KYCUniqueID"];
                }
                return null;
            }
            set
            {
                UserInfo.dicUserInfo["KYCUniqueID"] = value;
            }
        }


        #region Properties

        /// <summary>
        /// True only when the stored text is 1. GetEnableRegulatoryCombine shows the KYC prompt
        /// only when both this and IsCKYC_FLAG are false.
        /// </summary>
        public static bool IsKRA_FLAG
        {
            get
            {
                if (!dicUserInfo.ContainsKey("KRAFlag"))
                {
                    return false;
                }
                else
                {
                    return (dicUserInfo["KRAFlag"].ToUpper().Equals("1"));
                }
            }
        }

        public static bool IsCKYC_FLAG
        {
            get
            {
                if (!dicUserInfo.ContainsKey("CKYCFlag"))
                {
                    return false;
                }
                else
                {
                    return dicUserInfo["CKYCFlag"].ToUpper().Equals("1");
                }
            }
        }

        /// <summary>
        /// The text 0 gives RegisteredOffMode and 1 gives RegisteredOnMode. Any other stored text,
        /// including an empty one, gives NotRegister, and only a missing key gives None.
        /// </summary>
        public static Constants.TOTPRegistration TOTPStatus
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("TOTPServiceStatus"))
                {
                    switch (UserInfo.dicUserInfo["TOTPServiceStatus"])
                    {
                        case "0":
                            return Constants.TOTPRegistration.RegisteredOffMode;
                        case "1":
                            return Constants.TOTPRegistration.RegisteredOnMode;
                        default:
                            return Constants.TOTPRegistration.NotRegister;
                    }
                }
                return Constants.TOTPRegistration.None;
            }
        }

        /// <summary>
        /// dicUserOption is checked first and wins whenever it has the key; dicUserInfo is
        /// consulted only otherwise. The result is true only for text equal to Constants.Yes, so a
        /// key missing from both reads as false.
        /// </summary>
        public static bool ISOTAUSER
        {
            get
            {
                string status = string.Empty;
                if (UserInfo.dicUserOption.ContainsKey("ISOTAUSER"))
                {
                    status = UserInfo.dicUserOption["ISOTAUSER"];
                }
                else if (UserInfo.dicUserInfo.ContainsKey("ISOTAUSER"))
                {
                    status = UserInfo.dicUserInfo["ISOTAUSER"];
                }
                if (Constants.Yes.Equals(status))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Null when the key is missing or when Int32.TryParse rejects the text, so callers can
        /// tell a stored 0 apart from no value.
        /// </summary>
        public static int? LOCKCOUNTER
        {
            get
            {
                if (UserInfo.dicUserInfo.ContainsKey("LOCKCOUNTER"))
                {
                    int lockCounter;
                    if (Int32.TryParse(UserInfo.dicUserInfo["LOCKCOUNTER"], out lockCounter))
                    {
                        return lockCounter;
                    }
                }
                return null;
            }
        }
        #endregion 

        /// <summary>
        /// True only for a Normal user whose dictionary holds all five POA keys and whose first
        /// usable DP account, scanned 1 to 5 while skipping empty ids and 0, has a POA equal to
        /// Constants.No after upper-casing. Once one account qualifies, later accounts are never
        /// looked at, even if their POA is No. Any exception is logged and gives false.
        /// </summary>
        public static bool IsShowDDPI()
        {
            try
            {
                if (Constants.MyUser != Constants.User.Normal)
                    return false;
                if (!IsDDPIFlag())
                    return false;

                string strDPDDPI = string.Empty;

                if (!string.IsNullOrEmpty(DPClientID1) && DPClientID1 != "0")
                {
                    strDPDDPI = DP1POA;
                }
                else if (!string.IsNullOrEmpty(DPClientID2) && DPClientID2 != "0")
                {
                    strDPDDPI = DP2POA;
                }
                else if (!string.IsNullOrEmpty(DPClientID3) && DPClientID3 != "0")
                {
                    strDPDDPI = DP3POA;
                }
                else if (!string.IsNullOrEmpty(DPClientID4) && DPClientID4 != "0")
                {
                    strDPDDPI = DP4POA;
                }
                else if (!string.IsNullOrEmpty(DPClientID5) && DPClientID5 != "0")
                {
                    strDPDDPI = DP5POA;
                }

                if (!string.IsNullOrEmpty(strDPDDPI))
                {
                    if (strDPDDPI.ToUpper().Equals(Constants.No))
                        return true;
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            return false;
        }

        /// <summary>
        /// Returns false as soon as any of the five POA values upper-cases to Constants.No, and
        /// true otherwise, including when all are empty. Unlike IsShowDDPI it checks every slot
        /// whatever the DP client ids are, and an exception gives true.
        /// </summary>
        public static bool IsDDPISubmited()
        {
            try
            {
                if (!string.IsNullOrEmpty(DP1POA))
                {
                    if (DP1POA.ToUpper().Equals(Constants.No))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(DP2POA))
                {
                    if (DP2POA.ToUpper().Equals(Constants.No))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(DP3POA))
                {
                    if (DP3POA.ToUpper().Equals(Constants.No))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(DP4POA))
                {
                    if (DP4POA.ToUpper().Equals(Constants.No))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(DP5POA))
                {
                    if (DP5POA.ToUpper().Equals(Constants.No))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            return true;
        }

        /// <summary>
        /// True only when all five POA keys exist in dicUserInfo. The values are not inspected, so
        /// empty entries still count.
        /// </summary>
        public static bool IsDDPIFlag()
        {
            try
            {
                if (dicUserInfo.ContainsKey("DP1POA"))
                {
                    if (dicUserInfo.ContainsKey("DP2POA"))
                    {
                        if (dicUserInfo.ContainsKey("DP3POA"))
                        {
                            if (dicUserInfo.ContainsKey("DP4POA"))
                            {
                                if (dicUserInfo.ContainsKey("DP5POA"))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);

            }
            return false;
        }


        /// <summary>
        /// Returns, in this order: isShowKYCFlag (neither the KRA nor the CKYC flag is set),
        /// whether DDPI is still unsubmitted, whether the user is dormant, and isShowNominee
        /// (IsNomineeStatus or IsPANAadharLinked). Dormant is true for a DORMANT indicator;
        /// otherwise it follows IsPreDormantUser given the indicator already fetched, so no second
        /// lookup is made. Any exception gives four false values.
        /// </summary>
        public static Tuple<bool, bool, bool, bool> GetEnableRegulatoryCombine()
        {
            bool isDormant = false;
            bool isShowDP = false;
            bool isShowNominee = false;

            SwitchToFetchUserInfo? tupleAcess = null;
            try
            {
                tupleAcess = UserInfo.GetKYCSubmittedFlag(null, false);
                if (tupleAcess.Value.KYCIndicator != Constants.KYCIndicator.DORMANT)
                {
                    isDormant = UserInfo.IsPreDormantUser(tupleAcess.Value.KYCIndicator);
                }
                else
                {
                    isDormant = true;
                }

                bool isShowKYCFlag = !UserInfo.IsKRA_FLAG && !UserInfo.IsCKYC_FLAG;
                isShowDP = !UserInfo.IsDDPISubmited();
                isShowNominee = UserInfo.IsNomineeStatus || UserInfo.IsPANAadharLinked;

                return Tuple.Create<bool, bool, bool, bool>(isShowKYCFlag, isShowDP, isDormant, isShowNominee);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                return Tuple.Create<bool, bool, bool, bool>(false, false, false, false);
            }
        }

        /// <summary>
        /// False unless Constants.IsNewKYC is set. With the default NA argument, the indicator is
        /// looked up through GetKycIndicatorValue for CustomerID; a caller that passes a known
        /// indicator skips that lookup. Only FortyEight, FortyNine, Fifty and FiftyOne count as
        /// pre-dormant.
        /// </summary>
        public static bool IsPreDormantUser(Constants.KYCIndicator kYCIndicator = Constants.KYCIndicator.NA)
        {
            try
            {
                if (!Constants.IsNewKYC)
                    return false;

                if (kYCIndicator == Constants.KYCIndicator.NA)
                    kYCIndicator = UserInfo.GetKycIndicatorValue(UserInfo.CustomerID);

                return kYCIndicator == Constants.KYCIndicator.FortyEight || kYCIndicator == Constants.KYCIndicator.FortyNine
                    || kYCIndicator == Constants.KYCIndicator.Fifty || kYCIndicator == Constants.KYCIndicator.FiftyOne;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                return false;
            }
        }

        /// <summary>
        /// Resets by writing through the setters, which leaves each key present with an empty or
        /// default value instead of removing it, so unguarded getters keep working after a reset.
        /// Some options get real defaults rather than empty values: 500 scrips, 5 graph requests,
        /// depth 5, and daily and XY charts allowed. The expiry dates are written empty, so
        /// BFExpiryDate, RNExpiryDate and RMExpiryDate return empty text rather than their
        /// fallbacks afterwards.
        /// </summary>
        public static void ClearUserInfo()
        {
            UserId = Constants.User.Unknown;
            UserType = Constants.UserType.Unknown;
            BranchID = string.Empty;
            CustomerID = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            ProductID = string.Empty;
            LoginID = string.Empty;
            IVRLogin = string.Empty;
            Count = string.Empty;
            EmailID = string.Empty;
            ClientActivationDate = string.Empty;
            GroupNo = string.Empty;
            EQGroupID = string.Empty;
            S2KCustID = string.Empty;
            WebUserID = string.Empty;
            UserStatus = string.Empty;
            AccountStatus = string.Empty;
            LoginStatus = string.Empty;
            CreationDate = string.Empty;
            DeActivationDate = string.Empty;
            ContactNo = string.Empty;
            NFStatus = Constants.TradeStatus.Unknown;
            NFRMSCode = string.Empty;
            BCStatus = Constants.TradeStatus.Unknown;
            BCRMSCode = string.Empty;
            BFStatus = Constants.TradeStatus.Unknown;
            BFRMSCode = string.Empty;
            MXStatus = Constants.TradeStatus.Unknown;
            MXRMSCode = string.Empty;
            NXStatus = Constants.TradeStatus.Unknown;
            NXRMSCode = string.Empty;
            FXStatus = Constants.TradeStatus.Unknown;
            FXRMSCode = string.Empty;
            AHStatus = Constants.TradeStatus.Unknown;
            AHRMSCode = string.Empty;
            // Goes through the NCCurrStatus setter, so if Unknown's integer value is 1 the stored
            // text is 0.
            NCCurrStatus = Constants.TradeStatus.Unknown;
            NCCurrRMSCode = string.Empty;
            NCStatus = Constants.TradeStatus.Unknown;
            NCRMSCode = string.Empty;
            IPOStatus = Constants.TradeStatus.Unknown;
            MFStatus = Constants.TradeStatus.Unknown;
            DPClientID1 = string.Empty;
            DPClientID2 = string.Empty;
            DPClientID3 = string.Empty;
            DPClientID4 = string.Empty;
            DPClientID5 = string.Empty;
            DPClientID = string.Empty;
            DP_ID1 = string.Empty;
            CollaboratoeFlag = string.Empty;
            // Removes the stored order verification code, so IsValidOrderVerfication returns false
            // until SaveOrderVerficationCode runs again.
            CancelAllOrderVerification = null;

            ServerType = string.Empty;
            FTPIP = string.Empty;
            FTPUser = string.Empty;
            FTPPwd = string.Empty;
            FilePath = string.Empty;
            Alert = string.Empty;
            BFExpiryDate = string.Empty;
            TotalScripCount = 500;
            TotalGrapRequestCount = 5;
            MaxMarketDepthLimit = 5;
            AllowDailyChart = true;
            AllowXYRangeChart = true;
            IsLDServer = false;
            ExpiryDate = string.Empty;
            RNExpiryDate = string.Empty;
            RMExpiryDate = string.Empty;
            SplitOrderLimit = 0;

            IsEnableBulkOrder = false;
            IsEnableBulkFNO = false;
            IsEnableBulkBseFNO = false;
            IsEnableBulkCOM = false;
            IsEnableBulkCurr = false;
            IsEnableBulkMCXCurr = false;
            IsEnableBulkReport = false;
            IsEnableDynamicRep = false;
            IsEnableNseMaxTradeOrder = false;
            IsEnableBseMaxTradeOrder = false;
            IsEnableNseFoMaxTradeOrder = false;
            IsEnableMcxMaxTradeOrder = false;
            IsEnableNcdexMaxTradeOrder = false;
            IsEnableNseCurrMaxTradeOrder = false;
            IsEnableMxCurrMaxTradeOrder = false;
            IsMXBKT = false;
            IsEnableVoiceLogger = false;
            IsEnableAdvancedOrder = false;
            IsEnableOptionBTP = false;
            IsNotAllowReconnect = false;
        }

        /// <summary>
        /// Empties every stored AdminClientInfo field without touching CAdminClientInfo or the
        /// client lists, and has no try block, so an exception reaches the caller.
        /// </summary>
        public static void ClearSelectedAdminClientInfo()
        {

            UserInfo.AdminClientInfo.BranchID = string.Empty;
            UserInfo.AdminClientInfo.ClientType = string.Empty;
            UserInfo.AdminClientInfo.CustomerID = string.Empty;
            UserInfo.AdminClientInfo.DPClientID1 = string.Empty;
            UserInfo.AdminClientInfo.DPClientID2 = string.Empty;
            UserInfo.AdminClientInfo.DPClientID3 = string.Empty;
            UserInfo.AdminClientInfo.DPClientID4 = string.Empty;
            UserInfo.AdminClientInfo.DPClientID5 = string.Empty;
            UserInfo.AdminClientInfo.DPId = string.Empty;
            UserInfo.AdminClientInfo.IsEMFAllowed = false;
            UserInfo.AdminClientInfo.RequestNo = string.Empty;
            UserInfo.AdminClientInfo.NSEAHRMSCode = string.Empty;
            UserInfo.AdminClientInfo.FirstName = string.Empty;
            UserInfo.AdminClientInfo.MiddleName = string.Empty;
            UserInfo.AdminClientInfo.SecondName = string.Empty;
            UserInfo.AdminClientInfo.LoginID = string.Empty;
            UserInfo.AdminClientInfo.S2kID = string.Empty;
            UserInfo.AdminClientInfo.Address1 = string.Empty;
            UserInfo.AdminClientInfo.Address2 = string.Empty;
            UserInfo.AdminClientInfo.City = string.Empty;
            UserInfo.AdminClientInfo.EmailId = string.Empty;
            UserInfo.AdminClientInfo.ProductID = String.Empty;
            UserInfo.AdminClientInfo.DOB = string.Empty;
            UserInfo.AdminClientInfo.ErrorMsg = string.Empty;
            UserInfo.AdminClientInfo.ErrorStatus = string.Empty;
            UserInfo.AdminClientInfo.EqGroupId = string.Empty;
            UserInfo.AdminClientInfo.KYC_INDICATOR = string.Empty;
            UserInfo.AdminClientInfo.KYC_LINK = string.Empty;
            UserInfo.AdminClientInfo.KYC_STATUS = string.Empty;
            UserInfo.AdminClientInfo.KYC_RECT_GRACE_DATE = string.Empty;
            UserInfo.AdminClientInfo.KYC_RECT_DUE_DATE = string.Empty;
            UserInfo.AdminClientInfo.KYC_UNIQUE_ID = string.Empty;
            UserInfo.AdminClientInfo.IsShowFatcaMsg = false;
        }

        /// <summary>
        /// Performs the same field reset as ClearSelectedAdminClientInfo, but logs any exception
        /// instead of throwing it.
        /// </summary>
        public static void ClearAdminClientInfoSelection()
        {
            try
            {
                #region Clear Selected Client

                UserInfo.AdminClientInfo.BranchID = string.Empty;
                UserInfo.AdminClientInfo.ClientType = string.Empty;
                UserInfo.AdminClientInfo.CustomerID = string.Empty;
                UserInfo.AdminClientInfo.DPClientID1 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID2 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID3 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID4 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID5 = string.Empty;
                UserInfo.AdminClientInfo.DPId = string.Empty;
                UserInfo.AdminClientInfo.IsEMFAllowed = false;
                UserInfo.AdminClientInfo.RequestNo = string.Empty;
                UserInfo.AdminClientInfo.NSEAHRMSCode = string.Empty;
                UserInfo.AdminClientInfo.FirstName = string.Empty;
                UserInfo.AdminClientInfo.MiddleName = string.Empty;
                UserInfo.AdminClientInfo.SecondName = string.Empty;
                UserInfo.AdminClientInfo.LoginID = string.Empty;
                UserInfo.AdminClientInfo.S2kID = string.Empty;
                UserInfo.AdminClientInfo.Address1 = string.Empty;
                UserInfo.AdminClientInfo.Address2 = string.Empty;
                UserInfo.AdminClientInfo.City = string.Empty;
                UserInfo.AdminClientInfo.EmailId = string.Empty;
                UserInfo.AdminClientInfo.ProductID = String.Empty;
                UserInfo.AdminClientInfo.DOB = string.Empty;
                UserInfo.AdminClientInfo.ErrorMsg = string.Empty;
                UserInfo.AdminClientInfo.ErrorStatus = string.Empty;
                UserInfo.AdminClientInfo.EqGroupId = string.Empty;
                UserInfo.AdminClientInfo.KYC_INDICATOR = string.Empty;
                UserInfo.AdminClientInfo.KYC_LINK = string.Empty;
                UserInfo.AdminClientInfo.KYC_STATUS = string.Empty;
                UserInfo.AdminClientInfo.KYC_RECT_GRACE_DATE = string.Empty;
                UserInfo.AdminClientInfo.KYC_RECT_DUE_DATE = string.Empty;
                UserInfo.AdminClientInfo.KYC_UNIQUE_ID = string.Empty;
                UserInfo.AdminClientInfo.IsShowFatcaMsg = false;
                #endregion
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Performs the same field reset, then empties ClientList and its observable copy.
        /// CAdminClientInfo still holds the previous text, so a later SetAdminClientInfo call would
        /// restore the old client's fields.
        /// </summary>
        public static void ClearAdminClientInfo()
        {
            try
            {
                #region Clear Selected Client

                UserInfo.AdminClientInfo.BranchID = string.Empty;
                UserInfo.AdminClientInfo.ClientType = string.Empty;
                UserInfo.AdminClientInfo.CustomerID = string.Empty;
                UserInfo.AdminClientInfo.DPClientID1 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID2 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID3 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID4 = string.Empty;
                UserInfo.AdminClientInfo.DPClientID5 = string.Empty;
                UserInfo.AdminClientInfo.DPId = string.Empty;
                UserInfo.AdminClientInfo.IsEMFAllowed = false;
                UserInfo.AdminClientInfo.RequestNo = string.Empty;
                UserInfo.AdminClientInfo.NSEAHRMSCode = string.Empty;
                UserInfo.AdminClientInfo.FirstName = string.Empty;
                UserInfo.AdminClientInfo.MiddleName = string.Empty;
                UserInfo.AdminClientInfo.SecondName = string.Empty;
                UserInfo.AdminClientInfo.LoginID = string.Empty;
                UserInfo.AdminClientInfo.S2kID = string.Empty;
                UserInfo.AdminClientInfo.Address1 = string.Empty;
                UserInfo.AdminClientInfo.Address2 = string.Empty;
                UserInfo.AdminClientInfo.City = string.Empty;
                UserInfo.AdminClientInfo.EmailId = string.Empty;
                UserInfo.AdminClientInfo.ProductID = String.Empty;
                UserInfo.AdminClientInfo.DOB = string.Empty;
                UserInfo.AdminClientInfo.ErrorMsg = string.Empty;
                UserInfo.AdminClientInfo.ErrorStatus = string.Empty;
                UserInfo.AdminClientInfo.EqGroupId = string.Empty;
                UserInfo.AdminClientInfo.KYC_INDICATOR = string.Empty;
                UserInfo.AdminClientInfo.KYC_LINK = string.Empty;
                UserInfo.AdminClientInfo.KYC_STATUS = string.Empty;
                UserInfo.AdminClientInfo.KYC_RECT_GRACE_DATE = string.Empty;
                UserInfo.AdminClientInfo.KYC_RECT_DUE_DATE = string.Empty;
                UserInfo.AdminClientInfo.KYC_UNIQUE_ID = string.Empty;
                UserInfo.AdminClientInfo.IsShowFatcaMsg = false;
                #endregion
                ClientList.Clear();
                if (ClientListObserver != null)
                {
                    ClientListObserver.Clear();
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }


        /// <summary>
        /// Parses a login response into both dictionaries and the settings derived from them.
        /// DataExtractor.GetIndividualUserInfoFrom713 returns one text: the part before
        /// Constants.UserInfoSplitter holds account fields and the part after it holds options,
        /// each as |-separated key=value pairs. Option keys read without a guard are required, so
        /// any missing one throws KeyNotFoundException, leaves IsParsed false and skips the
        /// remaining defaults and PopulateTradeStatus, even though dicUserInfo has already been
        /// replaced.
        /// </summary>
        public static void UpdateUserInfo(string[] data)
        {
            // Cleared first so callers see false while parsing runs or after it fails.
            IsParsed = false;

            try
            {
                string strInfo = DataExtractor.GetIndividualUserInfoFrom713(Constants.AccessIndicator, data);
                // A response without Constants.UserInfoSplitter yields a single part, so the index
                // 1 on the next line throws IndexOutOfRangeException and the catch below logs it.
                List<string> lstValues = strInfo.Split(Constants.UserInfoSplitter, StringSplitOptions.None)[0].Split(new Char[] { '|' }).ToList();
                List<string> lstOptions = strInfo.Split(Constants.UserInfoSplitter, StringSplitOptions.None)[1].Split(new Char[] { '|' }).ToList();

                // Keeps only pairs containing Constants.ValueSplitter and splits them on '='. A
                // pair a=b=c keeps b as its value. A kept pair without '=' throws on index 1, and
                // two pairs whose keys match after TrimAndUpper make ToDictionary throw
                // ArgumentException; either aborts the parse.
                dicUserInfo = lstValues.Where(p => p.Contains(Constants.ValueSplitter)).ToDictionary(p => p.Split('=')[0].TrimAndUpper(), p => p.Split('=')[1].Trim());
                // Set after the new dictionary is assigned, because the old instance is discarded;
                // every parse therefore starts with AH restricted.
                AHStatus = Constants.TradeStatus.Restricted;

                // Has to run before PopulateTradeStatus and before any status is read, because it
                // rewrites empty or zero status values inside dicUserInfo.
                PopulateExpiryDate();


                // Same filtering, splitting and duplicate-key rules as for the account fields
                // above.
                dicUserOption = lstOptions.Where(p => p.Contains(Constants.ValueSplitter)).ToDictionary(p => p.Split('=')[0].TrimAndUpper(), p => p.Split('=')[1].Trim());

                lstValues.Clear();
                lstOptions.Clear();

                // A value equal to Constants.Yes selects byte feed data; any other value, or no
                // key, selects string feed data.
                if (dicUserOption.ContainsKey("SourceSwitch"))
                {
                    Constants.FeedDataType = dicUserOption["SourceSwitch"].Equals(Constants.Yes) ? Constants.FeedDataTypes.Byte : Constants.FeedDataTypes.String;
                }
                else
                {
                    Constants.FeedDataType = Constants.FeedDataTypes.String;
                }

                // None of these reads has a ContainsKey check, so each one is a required key in
                // the response.
                ServerType = dicUserOption["ServerType"];
                FTPIP = dicUserOption["FTPIP"];
                FTPUser = dicUserOption["FTPUser"];
                FTPPwd = dicUserOption["FTPPwd"];
                FilePath = dicUserOption["FilePath"];
                Alert = dicUserOption["Alert"];

                ExpiryDate = dicUserOption["ExpiryDate"];

                ExpiryReset = dicUserOption["ExpiryReset"];

                TotalScripCount = Convert.ToInt32(dicUserOption["TotalScripcount"]);

                TotalGrapRequestCount = Convert.ToInt32(dicUserOption["TotalGraphRequestCount"]);

                AllowDailyChart = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["AllowDailyChart"]));
                AllowXYRangeChart = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["AllowXYRangeChart"]));

                MaxMarketDepthLimit = Convert.ToInt32(dicUserOption["MaxMarketDepthLimit"]);

                if (dicUserOption.ContainsKey("IsWebSerCallTT"))
                {
                    IsWebSerCallTT = Convert.ToInt32(dicUserOption["IsWebSerCallTT"]);
                }
                else
                {
                    IsWebSerCallTT = 0;
                }

                // Int copy of the same BulkOrderLimit key from which the BulkOrderLimit property
                // is set further down.
                SplitOrderLimit = Convert.ToInt32(dicUserOption["BulkOrderLimit"]);

                IsLDServer = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsLDServer"]));
                IsEnableBulkOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkOrder"]));
                IsEnableBulkFNO = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkFNO"]));
                IsEnableBulkCOM = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkCOM"]));
                IsEnableBulkReport = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkReport"]));
                IsNotAllowReconnect = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsNotAllowReconnect"]));
                IsEnableDynamicRep = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableDynamicRep"]));
                IsEnableNseMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseMaxTradeOrder"]));
                IsEnableBseMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBseMaxTradeOrder"]));

                // When the key is absent, Constants.No is stored first, so the read after the
                // if/else always finds the key. The same store-then-read pattern is used below for
                // research, SMS and e-mail.
                if (dicUserOption.ContainsKey("IsEnableVoiceLogger"))
                {
                    IsEnableVoiceLogger = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableVoiceLogger"]));
                }
                else
                {
                    dicUserOption["IsEnableVoiceLogger"] = Constants.No;
                }
                IsEnableVoiceLogger = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableVoiceLogger"]));

                // When the key is absent only the Constants.No default is stored. The property
                // reads that same key, so no separate assignment is needed; the BSE F&O and bulk
                // BSE FNO blocks below work the same way.
                if (dicUserOption.ContainsKey("IsEnableAdvancedOrder"))
                {
                    IsEnableAdvancedOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableAdvancedOrder"]));
                }
                else
                {
                    dicUserOption["IsEnableAdvancedOrder"] = Constants.No;
                }

                if (dicUserOption.ContainsKey("IsEnableBseFoMaxTradeOrder"))
                {
                    IsEnableBseFoMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBseFoMaxTradeOrder"]));
                }
                else
                {
                    dicUserOption["IsEnableBseFoMaxTradeOrder"] = Constants.No;
                }

                if (dicUserOption.ContainsKey("IsEnableBulkBseFNO"))
                {
                    IsEnableBulkBseFNO = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkBseFNO"]));
                }
                else
                {
                    dicUserOption["IsEnableBulkBseFNO"] = Constants.No;
                }

                if (dicUserOption.ContainsKey("IsEnableResearch"))
                {
                    IsEnableResearch = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableResearch"]));
                }
                else
                {
                    dicUserOption["IsEnableResearch"] = Constants.No;
                }

                IsEnableResearch = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableResearch"]));

                if (dicUserOption.ContainsKey("IsSMSEnabled"))
                {
                    IsSMSEnabled = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsSMSEnabled"]));
                }
                else
                {
                    dicUserOption["IsSMSEnabled"] = Constants.No;
                }
                IsSMSEnabled = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsSMSEnabled"]));

                if (dicUserOption.ContainsKey("IsEMailEnabled"))
                {
                    IsEMailEnabled = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEMailEnabled"]));
                }
                else
                {
                    dicUserOption["IsEMailEnabled"] = Constants.No;
                }
                IsEMailEnabled = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEMailEnabled"]));

                // The default Constants.TTWebName goes into both the dictionary and the property,
                // so the unguarded SourceName getter works after this point.
                if (!dicUserOption.ContainsKey("SourceName"))
                {
                    dicUserOption["SourceName"] = Constants.TTWebName;
                    SourceName = Constants.TTWebName;
                }
                else
                {
                    SourceName = dicUserOption["SourceName"];
                }

                // Present rights are parsed into listCallGenerations. Absent rights leave the list
                // empty and store an empty value, so IsAnyMentor is false unless the MentorId step
                // below adds a rule.
                if (dicUserOption.ContainsKey("CallGenRights"))
                {
                    CallGenRights = dicUserOption["CallGenRights"];
                    SplitCallGenRights();
                }
                else
                {
                    listCallGenerations.Clear();
                    CallGenRights = string.Empty;
                    dicUserOption["CallGenRights"] = string.Empty;
                }

                // When no rules were parsed and MentorId is positive, one rule is built from 17,
                // the mentor id and 0 joined with commas, so mentor 42 gives the text 17,42,0. It
                // is added unless a rule with the same module id already exists. Without the key,
                // 0 is stored.
                if (dicUserOption.ContainsKey("MentorId"))
                {
                    MentorId = Pelralix.TradeTiger.Global.Utility.ParseIntValue(dicUserOption["MentorId"]);

                    if (listCallGenerations.Count <= 0)
                    {
                        if (UserInfo.MentorId > 0)
                        {
                            var ObjCRCallGen = UserInfo.GetCallGenerationRights(string.Concat(17, ',', UserInfo.MentorId, ',', 0));
                            if (!listCallGenerations.Any(p => p.ModuleId == ObjCRCallGen.ModuleId))
                                listCallGenerations.Add(ObjCRCallGen);
                        }
                    }
                }
                else
                {
                    dicUserOption["MentorId"] = "0";
                }

                // Stores the text 1 in both the dictionary and the property when the key is
                // absent.
                if (!dicUserOption.ContainsKey("P"))
                {
                    dicUserOption["P"] = "1";
                    P = "1";
                }
                else
                {
                    P = dicUserOption["P"];
                }

                // Each block time is HH:mm text converted to seconds since midnight as hours times
                // 3600 plus minutes times 60, with any seconds part ignored; the default 15:30
                // gives 15*3600 + 30*60 = 55800. When a key is missing, its default text is stored
                // first and parsed the same way, so BlockAllReverseOrder always gets both the text
                // and the seconds. Text without a colon makes index 1 throw and aborts the parse.
                if (dicUserOption.ContainsKey("CashTradeBlockStartTime"))
                {
                    BlockAllReverseOrder.CashBlockedOrderTime = dicUserOption["CashTradeBlockStartTime"];
                    var timeSplits = dicUserOption["CashTradeBlockStartTime"].Split(':');
                    BlockAllReverseOrder.CashBlockedOrderSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;

                }
                else
                {
                    dicUserOption["CashTradeBlockStartTime"] = "15:30";
                    BlockAllReverseOrder.CashBlockedOrderTime = dicUserOption["CashTradeBlockStartTime"];
                    var timeSplits = dicUserOption["CashTradeBlockStartTime"].Split(':');
                    BlockAllReverseOrder.CashBlockedOrderSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }

                // Default 18:00 gives 18*3600 = 64800 seconds.
                if (dicUserOption.ContainsKey("ClosedCashTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedCashTradeBlcking = dicUserOption["ClosedCashTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCashTradeBlcking"].Split(':');
                    BlockAllReverseOrder.CashClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;

                }
                else
                {
                    dicUserOption["ClosedCashTradeBlcking"] = "18:00";
                    BlockAllReverseOrder.ClosedCashTradeBlcking = dicUserOption["ClosedCashTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCashTradeBlcking"].Split(':');
                    BlockAllReverseOrder.CashClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }

                // Default 23:50 gives 23*3600 + 50*60 = 85800 seconds.
                if (dicUserOption.ContainsKey("ClosedCommodityTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedCommodityTradeBlcking = dicUserOption["ClosedCommodityTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCommodityTradeBlcking"].Split(':');
                    BlockAllReverseOrder.MCXClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;

                }
                else
                {
                    dicUserOption["ClosedCommodityTradeBlcking"] = "23:50";
                    BlockAllReverseOrder.ClosedCommodityTradeBlcking = dicUserOption["ClosedCommodityTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCommodityTradeBlcking"].Split(':');
                    BlockAllReverseOrder.MCXClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }


                // Default 16:00 gives 57600 seconds; the F&O block below uses the same default.
                if (dicUserOption.ContainsKey("ClosedEquityTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedEquityTradeBlcking = dicUserOption["ClosedEquityTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedEquityTradeBlcking"].Split(':');
                    BlockAllReverseOrder.EquClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;

                }
                else
                {
                    dicUserOption["ClosedEquityTradeBlcking"] = "16:00";
                    BlockAllReverseOrder.ClosedEquityTradeBlcking = dicUserOption["ClosedEquityTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedEquityTradeBlcking"].Split(':');
                    BlockAllReverseOrder.EquClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }
                // Default 18:00, which is 64800 seconds, the same as the closed cash block.
                if (dicUserOption.ContainsKey("ClosedCurrencyTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedCurrencyTradeBlcking = dicUserOption["ClosedCurrencyTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCurrencyTradeBlcking"].Split(':');
                    BlockAllReverseOrder.CurrClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;

                }
                else
                {
                    dicUserOption["ClosedCurrencyTradeBlcking"] = "18:00";
                    BlockAllReverseOrder.ClosedCurrencyTradeBlcking = dicUserOption["ClosedCurrencyTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedCurrencyTradeBlcking"].Split(':');
                    BlockAllReverseOrder.CurrClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }

                // Default 16:00, which is 57600 seconds.
                if (dicUserOption.ContainsKey("ClosedFNOTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedFNOTradeBlcking = dicUserOption["ClosedFNOTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedFNOTradeBlcking"].Split(':');
                    BlockAllReverseOrder.FNOClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }
                else
                {
                    dicUserOption["ClosedFNOTradeBlcking"] = "16:00";
                    BlockAllReverseOrder.ClosedFNOTradeBlcking = dicUserOption["ClosedFNOTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedFNOTradeBlcking"].Split(':');
                    BlockAllReverseOrder.FNOClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }

                // Default 15:30, which is 55800 seconds, the same as the cash block start time.
                if (dicUserOption.ContainsKey("ClosedBigTradeBlcking"))
                {
                    BlockAllReverseOrder.ClosedBigTradeBlcking = dicUserOption["ClosedBigTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedBigTradeBlcking"].Split(':');
                    BlockAllReverseOrder.BigTradeClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }
                else
                {
                    dicUserOption["ClosedBigTradeBlcking"] = "15:30";
                    BlockAllReverseOrder.ClosedBigTradeBlcking = dicUserOption["ClosedBigTradeBlcking"];
                    var timeSplits = dicUserOption["ClosedBigTradeBlcking"].Split(':');
                    BlockAllReverseOrder.BigTradeClosedBlcokSecondCount = Convert.ToInt32(timeSplits[0]) * 3600 + Convert.ToInt32(timeSplits[1]) * 60;
                }

                // From here on, optional switches are copied only when present. When absent, the
                // property is not written, and because dicUserOption is a new instance, any
                // unguarded getter among them throws until a setter stores its key.
                if (dicUserOption.ContainsKey("IsEnableNseFoMaxTradeOrder"))
                {
                    IsEnableNseFoMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseFoMaxTradeOrder"]));
                }

                if (dicUserOption.ContainsKey("IsEnableMcxMaxTradeOrder"))
                {
                    IsEnableMcxMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableMcxMaxTradeOrder"]));
                }

                if (dicUserOption.ContainsKey("IsEnableNcdexMaxTradeOrder"))
                {
                    IsEnableNcdexMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNcdexMaxTradeOrder"]));
                }

                if (dicUserOption.ContainsKey("IsEnableBulkCurr"))
                {
                    IsEnableBulkCurr = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkCurr"]));
                }

                if (dicUserOption.ContainsKey("IsEnableNseCurrMaxTradeOrder"))
                {
                    IsEnableNseCurrMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableNseCurrMaxTradeOrder"]));
                }

                if (dicUserOption.ContainsKey("IsEnableBulkMCXCurr"))
                {
                    IsEnableBulkMCXCurr = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableBulkMCXCurr"]));
                }

                if (dicUserOption.ContainsKey("IsEnableMxCurrMaxTradeOrder"))
                {
                    IsEnableMxCurrMaxTradeOrder = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsEnableMxCurrMaxTradeOrder"]));
                }

                // A CurrTradeStatus of 0 overrides the parsed NCStatus with Restricted, and any
                // other value leaves NCStatus as parsed. Non-numeric text throws and aborts the
                // parse.
                if (dicUserOption.ContainsKey("CurrTradeStatus") && Convert.ToInt32(dicUserOption["CurrTradeStatus"]) == 0)
                {
                    NCStatus = Constants.TradeStatus.Restricted;
                }

                if (dicUserOption.ContainsKey("IsMXBKT"))
                {
                    IsMXBKT = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsMXBKT"]));
                }

                // Going through the setter also updates UserActivityTracking.IsInstantSend; when
                // the key is absent, neither the option nor the tracker changes.
                if (dicUserOption.ContainsKey("ISUATENABLED"))
                {
                    ISUATENABLED = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["ISUATENABLED"]));
                }

                if (dicUserOption.ContainsKey("IsBTPMsgShow"))
                {
                    IsBTPMsgShow = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsBTPMsgShow"]));
                }
                else
                {
                    IsBTPMsgShow = false;
                }

                if (dicUserOption.ContainsKey("TTExceptionLogCount"))
                {
                    TTExceptionLogCount = Utility.ParseIntValue(dicUserOption["TTExceptionLogCount"]);
                }

                // IsLearnEnabled lives in Constants, not here. A missing key stores Constants.No
                // and sets the constant to false.
                if (dicUserOption.ContainsKey("IsLearnEnabled"))
                {
                    Constants.IsLearnEnabled = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsLearnEnabled"]));
                }
                else
                {
                    dicUserOption["IsLearnEnabled"] = Constants.No;
                    Constants.IsLearnEnabled = false;
                }

                // Delays from 0 to 1000 inclusive are accepted. Anything outside that range, such
                // as 1500 or -1, becomes 200, and so does a missing key.
                if (dicUserOption.ContainsKey("BulkOrderTimeDelay"))
                {
                    var timeDelay = Convert.ToInt32(dicUserOption["BulkOrderTimeDelay"]);
                    if (timeDelay >= 0 && timeDelay <= 1000)
                    {
                        Constants.BulkOrderTimeDelay = timeDelay;
                    }
                    else
                    {
                        Constants.BulkOrderTimeDelay = 200;
                    }
                }
                else
                {
                    dicUserOption["BulkOrderTimeDelay"] = "200";
                    Constants.BulkOrderTimeDelay = 200;
                }
                // A missing key gives 500000 in both the dictionary and the property.
                if (dicUserOption.ContainsKey("BulkOrderLimit"))
                {
                    BulkOrderLimit = Convert.ToInt32(dicUserOption["BulkOrderLimit"]);
                }
                else
                {
                    dicUserOption["BulkOrderLimit"] = "500000";
                    BulkOrderLimit = 500000;
                }

                if (dicUserOption.ContainsKey("IsNewDpToPledge"))
                {
                    Constants.IsNewDpToPledge = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsNewDpToPledge"]));
                }
                else
                {
                    dicUserOption["IsNewDpToPledge"] = Constants.No;
                    Constants.IsNewDpToPledge = false;

                }
                if (dicUserOption.ContainsKey("IsFOMyGTDEnabled"))
                {
                    Constants.IsFOMyGTDEnabledInServer = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsFOMyGTDEnabled"]));
                }
                else
                {
                    dicUserOption["IsFOMyGTDEnabled"] = Constants.No;
                    Constants.IsFOMyGTDEnabledInServer = false;
                }


                // GTDMaxDays is read as a flag, not as a day count: a true flag gives 180 days,
                // while false or a missing key gives 30.
                if (dicUserOption.ContainsKey("GTDMaxDays"))
                {
                    Constants.EQMYGTDMaxDays = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["GTDMaxDays"])) ? 180 : 30;
                }
                else
                {
                    dicUserOption["GTDMaxDays"] = Constants.No;
                    Constants.EQMYGTDMaxDays = 30;
                }

                if (dicUserOption.ContainsKey("IsShowSellCreditMsg"))
                {
                    Constants.IsShowSellCreditMsg = Utility.ParseBoolValue(Convert.ToInt32(dicUserOption["IsShowSellCreditMsg"]));
                }
                else
                {
                    dicUserOption["IsShowSellCreditMsg"] = Constants.No;
                    Constants.IsShowSellCreditMsg = false;
                }

                // A missing key gives a multiplier of 100. Present text goes through
                // Convert.ToInt32 without any range check.
                if (dicUserOption.ContainsKey("CurrStrikePriceMultiplier"))
                {
                    Constants.CurrStrikePriceMultiplier = Convert.ToInt32(dicUserOption["CurrStrikePriceMultiplier"]);
                }
                else
                {
                    Constants.CurrStrikePriceMultiplier = 100;
                }

                // PrevLoginID is updated only to a login id longer than three characters; a
                // shorter or empty id leaves the previous value in place.
                if (UserInfo.LoginID != null)
                {
                    if (UserInfo.LoginID.Length > 3)
                    {
                        PrevLoginID = UserInfo.LoginID;
                    }
                }
                // Set before PopulateTradeStatus, which catches and logs its own errors, so a
                // failure there does not clear IsParsed.
                IsParsed = true;

                PopulateTradeStatus();

            }
            catch (KeyNotFoundException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                IsParsed = false;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                IsParsed = false;
            }
            finally
            {
                // Runs on success and on failure alike.
                Constants.IsLoginResponse = false;
            }
        }



        /// <summary>
        /// Written only by UpdateUserInfo, and only with ids longer than three characters.
        /// </summary>
        public static string PrevLoginID = null;

        /// <summary>
        /// Empties dicUserOption, then replaces dicUserInfo from the given key=value strings with
        /// the same filtering and splitting as UpdateUserInfo. It does not touch IsParsed, the
        /// status rewrites or any derived setting. A duplicate key, or a kept entry without '=', is
        /// logged and leaves dicUserInfo as it was, although dicUserOption is already empty.
        /// </summary>
        public static void UpdateLoginInfo(string[] data)
        {
            try
            {
                dicUserOption.Clear();
                dicUserInfo = data.Where(p => p.Contains(Constants.ValueSplitter)).ToDictionary(p => p.Split('=')[0].TrimAndUpper(), p => p.Split('=')[1].Trim());
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Rewrites the trade status values. For MX, NCCurr, MXCurr, NF, BF, NC, BC and MF, an
        /// empty value or one that Utility.ParseIntValue reads as 0 is copied to a matching
        /// Is...Pending key and replaced by 2, so NFStatus 0 becomes IsNFPending 0 and NFStatus 2.
        /// Missing keys are skipped, and AH is not part of this list.
        /// </summary>
        private static void PopulateExpiryDate()
        {
            try
            {
                if (dicUserInfo.ContainsKey("MXStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["MXStatus"]) || Utility.ParseIntValue(dicUserInfo["MXStatus"]) == 0)
                    {
                        dicUserInfo["IsMXPending"] = dicUserInfo["MXStatus"];
                        dicUserInfo["MXStatus"] = Convert.ToString(2);
                    }
                }
                if (dicUserInfo.ContainsKey("NCCurrStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["NCCurrStatus"]) || Utility.ParseIntValue(dicUserInfo["NCCurrStatus"]) == 0)
                    {
                        dicUserInfo["IsNCPending"] = dicUserInfo["NCCurrStatus"];
                        dicUserInfo["NCCurrStatus"] = Convert.ToString(2);
                    }
                }
                if (dicUserInfo.ContainsKey("MXCurrStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["MXCurrStatus"]) || Utility.ParseIntValue(dicUserInfo["MXCurrStatus"]) == 0)
                    {
                        dicUserInfo["IsMXCurrPending"] = dicUserInfo["MXCurrStatus"];
                        dicUserInfo["MXCurrStatus"] = Convert.ToString(2);
                    }
                }

                if (dicUserInfo.ContainsKey("NFStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["NFStatus"]) || Utility.ParseIntValue(dicUserInfo["NFStatus"]) == 0)
                    {
                        dicUserInfo["IsNFPending"] = dicUserInfo["NFStatus"];
                        dicUserInfo["NFStatus"] = Convert.ToString(2);
                    }
                }

                if (dicUserInfo.ContainsKey("BFStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["BFStatus"]) || Utility.ParseIntValue(dicUserInfo["BFStatus"]) == 0)
                    {
                        dicUserInfo["IsBFPending"] = dicUserInfo["BFStatus"];
                        dicUserInfo["BFStatus"] = Convert.ToString(2);
                    }
                }

                if (dicUserInfo.ContainsKey("NCStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["NCStatus"]) || Utility.ParseIntValue(dicUserInfo["NCStatus"]) == 0)
                    {
                        // NCStatus saves its old value under IsNCEqPending, while IsNCPending
                        // belongs to NCCurrStatus above, so the two keys must stay distinct.
                        dicUserInfo["IsNCEqPending"] = dicUserInfo["NCStatus"];
                        dicUserInfo["NCStatus"] = Convert.ToString(2);
                    }
                }

                if (dicUserInfo.ContainsKey("BCStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["BCStatus"]) || Utility.ParseIntValue(dicUserInfo["BCStatus"]) == 0)
                    {
                        dicUserInfo["IsBCPending"] = dicUserInfo["BCStatus"];
                        dicUserInfo["BCStatus"] = Convert.ToString(2);
                    }
                }

                if (dicUserInfo.ContainsKey("MFStatus"))
                {
                    if (string.IsNullOrEmpty(dicUserInfo["MFStatus"]) || Utility.ParseIntValue(dicUserInfo["MFStatus"]) == 0)
                    {
                        dicUserInfo["IsMFPending"] = dicUserInfo["MFStatus"];
                        dicUserInfo["MFStatus"] = Convert.ToString(2);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Sets the TT full access status based on the subscribed service products
        /// </summary>
        private static void PopulateTradeStatus()
        {
            try
            {
                // Any user type other than Normal gets full access without the product list being
                // checked.
                if (UserType != Constants.UserType.Normal)
                {
                    IsValidFullAccess = true;
                    return;
                }

                // Reset before the unguarded read below, so a missing ServiceProductID key, which
                // throws there, leaves full access off.
                IsValidFullAccess = false;
                // Entries are split on Constants.Next with empty ones dropped, and each entry is
                // split on the characters of Constants.ValueSplitter. Full access is granted when
                // the second part equals Constants.FullAccessID; one matching entry is enough, and
                // entries without a second part are ignored.
                var sw = dicUserInfo["ServiceProductID"].Split(new[] { Constants.Next }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in sw)
                {
                    var services = s.Split(Constants.ValueSplitter.ToCharArray());
                    if (services.Length > 1)
                    {
                        if (services[1].Equals(Constants.FullAccessID))
                        {
                            IsValidFullAccess = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }




        /// <summary>
        /// Sorts the given list by CustomerID, numbers DisplayIndex from 0 in that order, shows the
        /// list through ClientListObserver and saves it for the current login id and exchange date.
        /// Every file whose name before @ equals the login id is deleted first, which removes saves
        /// from earlier days. The list is written with BinaryFormatter to a .dat file, packed into
        /// a password-protected .No archive, and the .dat is deleted. ClientList itself is not
        /// assigned here.
        /// </summary>
        public static void SerializeCustomerList(List<AdminUserInfo> customerList)
        {

            try
            {
                if (customerList != null)
                {
                    // Sorts the caller's list in place. Utility.CheckNull is applied to both ids
                    // before string.Compare, so null ids do not reach the comparison directly.
                    customerList.Sort((x, y) => string.Compare(Utility.CheckNull(x.CustomerID), Utility.CheckNull(y.CustomerID)));
                    for (int i = 0; i < customerList.Count; i++)
                    {
                        customerList[i].DisplayIndex = i;
                    }
                }

                try
                {
                    if (ClientListObserver != null)
                    {
                        ClientListObserver.Clear();
                        ClientListObserver.AddRange(customerList);
                    }
                }
                catch (Exception ex_)
                {
                    GlobalLogger.LogMessage(@"ClearObserver:" + ex_.ToString(), GeneralEvents.Reference);
                }
                // The Settings\My Customers folder under the executable path is created when it is
                // missing.
                var filePath = new DirectoryInfo(Utility.ExecutablePath() + @"Settings\My Customers\");
                if (!filePath.Exists)
                {
                    filePath.Create();
                }

                var fileName = Utility.ExecutablePath() + @"Settings\My Customers\" + UserInfo.LoginID + "@" + Constants.ExchangeTime.ToString(Constants.DateFormat) + ".dat";
                var files = filePath.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].Name.Split('@')[0].Equals(UserInfo.LoginID))
                    {
                        // This also deletes the same day's .No archive, which the new save
                        // replaces.
                        File.Delete(files[i].FullName);
                    }
                }

                using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {

                    // BinaryFormatter requires every AdminUserInfo in the list to be serializable,
                    // or Serialize throws and the catch below logs it.
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, customerList);
                    stream.Close();
                }

                if (File.Exists(fileName))
                {
                    // The archive uses WinZip AES with a password joined from Constants.MyUser,
                    // LoginID, UserType and Constants.ExchangeVersion. DeserializeCusomerList must
                    // build the identical string, so changing any part on only one side makes
                    // saved lists unreadable.
                    ObjMangedImplEncription.ZipFileWithPassword(fileName.Replace(".dat", ".No"), fileName, string.Empty, false, string.Concat(Constants.MyUser.ToString(), UserInfo.LoginID, UserInfo.UserType.ToString(), Constants.ExchangeVersion), Xceed.Zip.EncryptionMethod.WinZipAes);
                    File.Delete(fileName);
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Writes two objects in sequence to Settings\Modules\SubModule.No under
        /// Utility.ForgeTTDirectoryName(): first the module list, then GetCrucialControlsList.
        /// DeserializeModuleList reads them back in that order, so the order and the types must
        /// match. FileMode.Create overwrites any earlier file, and errors are only logged.
        /// </summary>
        public static void SerializeModuleList(List<Pelralix.TradeTiger.Global.Subcription.Module> moduleList)
        {
            try
            {
                GlobalLogger.LogMessage(@"Serializing Module List...", GeneralEvents.Reference);
                var filePath = new DirectoryInfo(Utility.ForgeTTDirectoryName() + @"Settings\Modules");
                if (!filePath.Exists)
                {
                    filePath.Create();
                }

                var fileName = Utility.ForgeTTDirectoryName() + @"Settings\Modules\SubModule.No";

                GlobalLogger.LogMessage(@"Persisting Module List...", GeneralEvents.Reference);

                using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, moduleList);
                    formatter.Serialize(stream, GetCrucialControlsList);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Same two-object layout as SerializeModuleList, written to ModuleParam.No: the parameter
        /// list first, then GetSortOrderList, which DeserializeModuleParamList reads back as a
        /// string.
        /// </summary>
        public static void SerializeModuleParamList(List<ModuleParam> moduleParamList)
        {
            try
            {
                GlobalLogger.LogMessage(@"Serializing ModuleParam List...", GeneralEvents.Reference);
                var filePath = new DirectoryInfo(Utility.ForgeTTDirectoryName() + @"Settings\Modules");
                if (!filePath.Exists)
                {
                    filePath.Create();
                }

                var fileName = Utility.ForgeTTDirectoryName() + @"Settings\Modules\ModuleParam.No";

                GlobalLogger.LogMessage(@"Persisting ModuleParam List...", GeneralEvents.Reference);

                using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, moduleParamList);
                    formatter.Serialize(stream, GetSortOrderList);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Returns an empty list when the file is missing or reading fails; on success it also
        /// restores GetCrucialControlsList from the second object. If the first object reads but
        /// the second fails, the error path returns an empty list and GetCrucialControlsList keeps
        /// its old value.
        /// </summary>
        public static List<Pelralix.TradeTiger.Global.Subcription.Module> DeserializeModuleList()
        {
            try
            {
                List<Pelralix.TradeTiger.Global.Subcription.Module> modules;

                var fileName = Utility.ForgeTTDirectoryName() + @"Settings\Modules\SubModule.No";
                if (File.Exists(fileName))
                {
                    using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var formatter = new BinaryFormatter();
                        modules = (List<Pelralix.TradeTiger.Global.Subcription.Module>)formatter.Deserialize(stream);
                        GetCrucialControlsList = (string)formatter.Deserialize(stream);

                        stream.Close();
                        return modules;
                    }
                }
                return new List<Pelralix.TradeTiger.Global.Subcription.Module>();
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                return new List<Pelralix.TradeTiger.Global.Subcription.Module>();
            }
        }

        /// <summary>
        /// Same reading order and failure rules as DeserializeModuleList, restoring
        /// GetSortOrderList from the second object.
        /// </summary>
        public static List<ModuleParam> DeserializeModuleParamList()
        {
            try
            {
                List<ModuleParam> moduleParams;

                var fileName = Utility.ForgeTTDirectoryName() + @"Settings\Modules\ModuleParam.No";
                if (File.Exists(fileName))
                {
                    using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var formatter = new BinaryFormatter();
                        moduleParams = (List<ModuleParam>)formatter.Deserialize(stream);
                        GetSortOrderList = (string)formatter.Deserialize(stream);

                        stream.Close();
                        return moduleParams;
                    }
                }
                return new List<ModuleParam>();
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                return new List<ModuleParam>();
            }
        }

        /// <summary>
        /// Looks for today's .No archive for the current login id and returns an empty list when
        /// there is none. The archive is extracted into its own folder with the password
        /// SerializeCustomerList used, then the .dat is read into ClientList, deleted, and copied
        /// into ClientListObserver. If extraction produces no .dat, an empty list is returned and
        /// ClientList keeps its old contents.
        /// </summary>
        public static List<AdminUserInfo> DeserializeCusomerList()
        {
            try
            {
                var myCSfile = Utility.ExecutablePath() + @"Settings\My Customers\" + UserInfo.LoginID + "@" + Constants.ExchangeTime.ToString(Constants.DateFormat) + ".dat";


                if (!File.Exists(myCSfile.Replace(".dat", ".No")))
                {
                    return new List<AdminUserInfo>();
                }

                // Extraction writes the .dat into the same folder, and that file is what the next
                // check looks for.
                bool extracted = ObjMangedImplEncription.Extract(Path.GetFileNameWithoutExtension(myCSfile) + ".No", Path.GetDirectoryName(myCSfile), string.Empty, string.Concat(Constants.MyUser.ToString(), UserInfo.LoginID, UserInfo.UserType.ToString(), Constants.ExchangeVersion));
                if (File.Exists(myCSfile))
                {
                    using (Stream stream = new FileStream(myCSfile, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        ClientList = (List<AdminUserInfo>)formatter.Deserialize(stream);
                        stream.Close();

                        // The plain .dat is deleted right after reading, so only the archive stays
                        // on disk.
                        File.Delete(myCSfile);

                        try
                        {
                            if (ClientListObserver != null)
                            {
                                ClientListObserver.Clear();
                                ClientListObserver.AddRange(ClientList);
                            }
                        }
                        catch (Exception ex_)
                        {
                            GlobalLogger.LogMessage(@"ClearObserver:" + ex_.ToString(), GeneralEvents.Reference);
                        }

                        return ClientList;
                    }

                }
                return new List<AdminUserInfo>();

            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
                return new List<AdminUserInfo>();
            }
        }

        /// <summary>
        /// Linear scan of ClientList by exact, case-sensitive CustomerID; one or more matches give
        /// true.
        /// </summary>
        public static bool IsValidCustID(string custID)
        {
            try
            {
                if (ClientList.Where(p => p.CustomerID == custID).Count() >= 1)
                    return true;
            }
            catch (ArgumentNullException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (OverflowException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsValidCustID, on S2KID.
        /// </summary>
        public static bool IsValidS2KID(string S2KID)
        {
            try
            {
                if (ClientList.Where(p => p.S2KID == S2KID).Count() >= 1)
                    return true;
            }
            catch (ArgumentNullException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (OverflowException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }

            return false;
        }

        /// <summary>
        /// Returns the first match in ClientList order, or null when nothing matches or the search
        /// throws.
        /// </summary>
        public static Pelralix.TradeTiger.Global.AdminUserInfo GetCustomerDetails(string custID)
        {
            try
            {
                return ClientList.Where(p => p.CustomerID == custID).FirstOrDefault();
            }
            catch (ArgumentNullException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }

            return null;
        }

        /// <summary>
        /// Same as GetCustomerDetails, matching on S2KID.
        /// </summary>
        public static Pelralix.TradeTiger.Global.AdminUserInfo GetCustomerDetailsS2kid(string S2kid)
        {
            try
            {
                return ClientList.Where(p => p.S2KID == S2kid).FirstOrDefault();
            }
            catch (ArgumentNullException ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }

            return null;
        }

        /// <summary>
        /// Rebuilds DicModule with one entry per Constants.eAccessModule value, all set to isExist,
        /// so it grants or denies every module at once.
        /// </summary>
        public static void GetModules(bool isExist)
        {
            try
            {
                DicModule.Clear();
                foreach (var o in Enum.GetValues(typeof(Constants.eAccessModule)))
                {
                    DicModule.Add((Constants.eAccessModule)o, isExist);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(ex.ToString(), GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Replaces any stored code with the SecureString returned by Utility.LoadSecureValue.
        /// </summary>
        public static void SaveOrderVerficationCode(string verficationCode)
        {
            CancelAllOrderVerification = Pelralix.TradeTiger.Global.Utility.LoadSecureValue(verficationCode);
        }

        /// <summary>
        /// Clears the stored code only when isValidPwd is false; true keeps the code.
        /// </summary>
        public static void UpdateOrderVerficationCode(bool isValidPwd)
        {
            if (!isValidPwd)
            {
                CancelAllOrderVerification = null;
            }
        }

        /// <summary>
        /// Compares the given text, case-sensitively, with the stored code turned back into a
        /// string; with no stored code the result is false. A null argument throws
        /// NullReferenceException while a code is stored.
        /// </summary>
        public static bool IsValidOrderVerfication(string verficationCode)
        {
            if (CancelAllOrderVerification != null)
            {
                if (verficationCode.Equals(ObjMangedImplEncription.ConvertSecureToString(CancelAllOrderVerification)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False only when IsPOA is present and its trimmed, upper-cased text equals Constants.No.
        /// A missing or empty value reads as true.
        /// </summary>
        public static bool IsPOASubmitted
        {
            get
            {
                if (!dicUserInfo.ContainsKey("IsPOA"))
                {
                    return true;
                }
                if (string.IsNullOrEmpty(dicUserInfo["IsPOA"]) || !dicUserInfo["IsPOA"].Trim().ToUpper().Equals(Constants.No))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Fetches the KYC values for the current user or customer through GetKYCSubmittedFlag and
        /// evaluates them with the overload below. Exceptions give (false, true).
        /// </summary>
        public static Tuple<bool, bool> IsKYCSubmitted(string customerId = null, bool isAdmin = false, TTModules? module = null)
        {
            SwitchToFetchUserInfo? tupleAcess = null;

            try
            {
                tupleAcess = UserInfo.GetKYCSubmittedFlag(customerId, false);
                if (tupleAcess.HasValue)
                {
                    return IsKYCSubmitted(tupleAcess.Value.KYCIndicator, tupleAcess.Value.KYCStatus, tupleAcess.Value.DueDate, module);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"KYCSubmitted" + ex.ToString(), GeneralEvents.Reference);
            }
            return Tuple.Create<bool, bool>(false, true);
        }

        /// <summary>
        /// Maps an indicator and status to a pair of flags. The result is (false, true) for
        /// KYC_COMPLETED, for unlisted indicators and on errors. DORMANT gives (true, false) for
        /// ACCOUNT_ESIGN_PENDING, NRI_MANUAL_UPDATION and KYC_RECORD_NOT_FOUND, and DORMANT_REVOKE
        /// gives (false, false) for SUCCESSFULLY_REVOKED and REVOKE_INPROCESS. For KYC_REFRESH and
        /// TRIGGER_EVENT, the Order and Bulk_Order modules get a false second item where other
        /// modules get true.
        /// </summary>
        public static Tuple<bool, bool> IsKYCSubmitted(Constants.KYCIndicator KYCIndicator, string KYCStatus, DateTime? KYC_RECT_DUE_DATE, TTModules? module = null)
        {
            try
            {
                switch (KYCIndicator)
                {
                    case Constants.KYCIndicator.DORMANT:
                        Constants.KYCDormantStatus dormantStatus = Utility.ParseEnumValue<Constants.KYCDormantStatus>(KYCStatus, true);
                        switch (dormantStatus)
                        {
                            case Constants.KYCDormantStatus.ACCOUNT_ESIGN_PENDING:
                                return Tuple.Create<bool, bool>(true, false);
                            case Constants.KYCDormantStatus.NRI_MANUAL_UPDATION:
                                return Tuple.Create<bool, bool>(true, false);
                            case Constants.KYCDormantStatus.KYC_RECORD_NOT_FOUND:
                                return Tuple.Create<bool, bool>(true, false);
                            default:
                                return Tuple.Create<bool, bool>(false, true);
                        }
                    // Without a due date the result is (false, true). A due date already passed
                    // gives (true, false) for order modules and (true, true) otherwise. Before the
                    // due date, ACCOUNTOPENED gives true first only when fewer than 30 days
                    // remain, so 12 days gives (true, true) and 45 gives (false, true); LOCKED
                    // gives (true, false), and any other status falls through to (false, true).
                    case Constants.KYCIndicator.KYC_REFRESH:
                        if (KYC_RECT_DUE_DATE.HasValue)
                        {
                            DateTime currentDate = Utility.GetCurrDateTimeOnly;
                            if (KYC_RECT_DUE_DATE.HasValue && currentDate > KYC_RECT_DUE_DATE.Value)
                            {
                                if (module.HasValue)
                                {
                                    if (module.Value == TTModules.Order || module.Value == TTModules.Bulk_Order)
                                        return Tuple.Create<bool, bool>(true, false);
                                }
                                return Tuple.Create<bool, bool>(true, true);
                            }
                            else
                            {
                                switch (Utility.ParseEnumValue<Constants.KYCRefreshStatus>(KYCStatus, true))
                                {
                                    case Constants.KYCRefreshStatus.ACCOUNTOPENED:
                                        TimeSpan timeSpan = KYC_RECT_DUE_DATE.Value - Utility.GetCurrDateTimeOnly;
                                        return Tuple.Create<bool, bool>((timeSpan.TotalDays < 30) ? true : false, true);
                                    case Constants.KYCRefreshStatus.LOCKED:
                                        return Tuple.Create<bool, bool>(true, false);
                                }
                            }
                        }
                        return Tuple.Create<bool, bool>(false, true);
                    case Constants.KYCIndicator.DORMANT_REVOKE:
                        Constants.KYCDormantRevoke revoke = Utility.ParseEnumValue<Constants.KYCDormantRevoke>(KYCStatus, true);
                        switch (revoke)
                        {
                            case Constants.KYCDormantRevoke.SUCCESSFULLY_REVOKED:
                            case Constants.KYCDormantRevoke.REVOKE_INPROCESS:
                                return Tuple.Create<bool, bool>(false, false);
                            default:
                                return Tuple.Create<bool, bool>(false, true);
                        }
                    case Constants.KYCIndicator.KYC_COMPLETED:
                        return Tuple.Create<bool, bool>(false, true);
                    case Constants.KYCIndicator.TRIGGER_EVENT:
                        // The TRIGGER_EVENT status text is matched by enum description through
                        // GetEnumValueFromDescription, while the other branches parse member names
                        // with ParseEnumValue.
                        switch (Utility.GetEnumValueFromDescription<Constants.KYCTriggerEventStatus>(KYCStatus))
                        {
                            case Constants.KYCTriggerEventStatus.NOTIFYTRIGGEREVENT:
                                if (module.HasValue)
                                {
                                    if (module.Value == TTModules.Order || module.Value == TTModules.Bulk_Order)
                                        return Tuple.Create<bool, bool>(true, false);
                                    return Tuple.Create<bool, bool>(true, true);
                                }
                                return Tuple.Create<bool, bool>(true, true);
                            default:
                                return Tuple.Create<bool, bool>(false, true);
                        }
                    default:
                        return Tuple.Create<bool, bool>(false, true);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"KYCSubmitted" + ex.ToString(), GeneralEvents.Reference);
                return Tuple.Create<bool, bool>(false, true);
            }
        }

        /// <summary>
        /// Starts from NA, empty strings and no due date, then fills the values from one of three
        /// sources: the S2K customer record for advisor clients, AdminClientInfo for other
        /// PowerBroker and DNTExecutive users, and the user's own KYC properties for everyone else.
        /// An advisor client is either isAdmin together with a PowerBroker, or a PowerBroker with
        /// Constants.IsBeforePartner_IG3_1_2_24 set and advanced orders enabled. An unknown
        /// customer returns the defaults, and an exception returns whatever had been filled before
        /// it.
        /// </summary>
        private static SwitchToFetchUserInfo GetKYCSubmittedFlag(string customerId = null, bool isAdmin = false)
        {
            SwitchToFetchUserInfo IncomeExpObj;
            IncomeExpObj = default(SwitchToFetchUserInfo);
            IncomeExpObj.KYCIndicator = Constants.KYCIndicator.NA;
            IncomeExpObj.KYCLink = string.Empty;
            IncomeExpObj.KYCStatus = string.Empty;
            IncomeExpObj.DueDate = default(DateTime?);
            IncomeExpObj.KYCUniqueId = string.Empty;
            try
            {
                bool isAdvisorClient = (isAdmin && Constants.MyUser == Constants.User.PowerBroker)
                    || (Constants.MyUser == Constants.User.PowerBroker && Constants.IsBeforePartner_IG3_1_2_24 && UserInfo.AdvancedOrder.IsAdvanceOrderEnabled);

                if (isAdvisorClient)
                {
                    AdminUserInfo s2KCustDetail = UserInfo.GetS2KCustDetail(customerId);
                    if (s2KCustDetail != null)
                    {
                        IncomeExpObj.KYCIndicator = GetKycIndicator(s2KCustDetail.KYC_INDICATOR);
                        IncomeExpObj.KYCLink = s2KCustDetail.KYC_LINK;
                        IncomeExpObj.KYCStatus = s2KCustDetail.KYC_STATUS;
                        IncomeExpObj.DueDate = s2KCustDetail.KYC_RECT_DUE_DATE.GetServerDateTime();
                        IncomeExpObj.KYCUniqueId = s2KCustDetail.KYC_UNIQUE_ID;
                    }
                }
                else if (Constants.MyUser == Constants.User.PowerBroker || Constants.MyUser == Constants.User.DNTExecutive)
                {
                    IncomeExpObj.KYCIndicator = GetKycIndicator(UserInfo.AdminClientInfo.KYC_INDICATOR);
                    IncomeExpObj.KYCLink = UserInfo.AdminClientInfo.KYC_LINK;
                    IncomeExpObj.KYCStatus = UserInfo.AdminClientInfo.KYC_STATUS;
                    IncomeExpObj.DueDate = UserInfo.AdminClientInfo.KYC_RECT_DUE_DATE.GetServerDateTime();
                    IncomeExpObj.KYCUniqueId = UserInfo.AdminClientInfo.KYC_UNIQUE_ID;
                }
                else
                {
                    IncomeExpObj.KYCIndicator = GetKycIndicator(UserInfo.KYC_INDICATOR);
                    IncomeExpObj.KYCLink = UserInfo.KYC_LINK;
                    IncomeExpObj.KYCStatus = UserInfo.KYC_STATUS;
                    IncomeExpObj.DueDate = UserInfo.KYC_RECT_DUE_DATE.GetServerDateTime();
                    IncomeExpObj.KYCUniqueId = UserInfo.KYC_UNIQUE_ID;
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"KYCSubmitted" + ex.ToString(), GeneralEvents.Reference);
            }
            return IncomeExpObj;
        }

        /// <summary>
        /// KYC_REFRESH and TRIGGER_EVENT pick PowerBrokerDormantMsg for PowerBroker and
        /// DNTExecutive users and NormalUserDormancyMsg for everyone else. Every other indicator
        /// gives DntExecutiveKYCMsg for DNTExecutive users and PowerBrokerKYCMsg for all remaining
        /// users, Normal ones included.
        /// </summary>
        public static string GetKYCMsg(string customerId)
        {
            SwitchToFetchUserInfo? tupleAcess = UserInfo.GetKYCSubmittedFlag(customerId, false);
            string msg = string.Empty;

            if (tupleAcess == null || !tupleAcess.HasValue)
                return string.Empty;

            try
            {
                if (Constants.MyUser == Constants.User.PowerBroker)
                {
                    switch (tupleAcess.Value.KYCIndicator)
                    {
                        case Constants.KYCIndicator.KYC_REFRESH:
                        case Constants.KYCIndicator.TRIGGER_EVENT:
                            msg = Constants.PowerBrokerDormantMsg;
                            break;
                        default:
                            msg = Constants.PowerBrokerKYCMsg;
                            break;
                    }
                }
                else if (Constants.MyUser == Constants.User.DNTExecutive)
                {
                    switch (tupleAcess.Value.KYCIndicator)
                    {
                        case Constants.KYCIndicator.KYC_REFRESH:
                        case Constants.KYCIndicator.TRIGGER_EVENT:
                            msg = Constants.PowerBrokerDormantMsg;
                            break;
                        default:
                            msg = Constants.DntExecutiveKYCMsg;
                            break;
                    }
                }
                else
                {
                    switch (tupleAcess.Value.KYCIndicator)
                    {
                        case Constants.KYCIndicator.KYC_REFRESH:
                        case Constants.KYCIndicator.TRIGGER_EVENT:
                            msg = Constants.NormalUserDormancyMsg;
                            break;
                        default:
                            msg = Constants.PowerBrokerKYCMsg;
                            break;
                    }


                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetKYCMsg" + ex.ToString(), GeneralEvents.Reference);
            }

            return msg;
        }
        /// <summary>
        /// Builds the JSON body for the KYC switch. A handshake text is encrypted with
        /// DataProcessor.Encrypt and hex-encoded into Data, the KYC unique id goes into body, and
        /// producttype and messageNumber are fixed. Normal users send LOGIN_ID:userId:customerId
        /// and others send CUSTOMERID:userId:, and both the text and the key name first pass
        /// through ApplyDynamicAntiDump with Constants.HandShakeUrl. An empty serialization or an
        /// exception is logged and returns an empty string.
        /// </summary>
        private static string ProceedSwitch(string userId, string customerId, string kycStatus, string kycUniqueId)
        {
            try
            {
                string handShake_KEY = @"HANDSHAK_KEY";
                var javaScriptSerializer = new JavaScriptSerializer();
                string initresponse = string.Empty;

                if (Constants.MyUser == Constants.User.Normal)
                {
                    initresponse = HexEncode(Pelralix.TradeTiger.Global.DFT.DataProcessor.Encrypt(UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, string.Concat(@"LOGIN_ID:", userId, @":", customerId)), UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, handShake_KEY), null));
                }
                else
                {
                    initresponse = HexEncode(Pelralix.TradeTiger.Global.DFT.DataProcessor.Encrypt(UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, @"CUSTOMERID:" + userId + @":"), UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, handShake_KEY), null));
                }

                var kycInfo = new KYCInfo();
                kycInfo.Data = initresponse;
                kycInfo.body = kycUniqueId;
                kycInfo.producttype = @"ARQEQU";
                kycInfo.messageNumber = @"6";
                string postData = javaScriptSerializer.Serialize(kycInfo);
                if (!string.IsNullOrEmpty(postData))
                {
                    return postData;
                }
                GlobalLogger.LogMessage(@"ProceedSwitch post data is empty", GeneralEvents.Reference);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetKYCPostData" + ex.ToString(), GeneralEvents.Reference);
            }
            return string.Empty;
        }
        /// <summary>
        /// With Constants.IsNewKYC set, Normal and PowerBroker users get the URL from
        /// GetNewPostData and other users get an empty string. Otherwise a PowerBroker uses the S2K
        /// customer record when advanced orders apply under IsBeforePartner_IG3_1_2_24, or
        /// AdminClientInfo when they do not, and a Normal user uses their own details, each through
        /// ProceedSwitch. The result can be a URL, JSON text, null from GetNewPostData, or an empty
        /// string.
        /// </summary>
        public static string GetKYCPostData(string customerId = null, string accessURL = null, string kycURL = null)
        {
            string data = string.Empty;
            try
            {
                if (Constants.IsNewKYC)
                {
                    if (Constants.MyUser == Constants.User.Normal || Constants.MyUser == Constants.User.PowerBroker)
                    {
                        data = GetNewPostData(accessURL, kycURL);
                    }
                }
                else if (Constants.MyUser == Constants.User.PowerBroker)
                {
                    if (Constants.IsBeforePartner_IG3_1_2_24 && UserInfo.AdvancedOrder.IsAdvanceOrderEnabled)
                    {
                        var adminClientInfo = UserInfo.GetS2KCustDetail(customerId);
                        if (adminClientInfo != null)
                        {
                            data = ProceedSwitch(adminClientInfo.LoginID, adminClientInfo.CustomerID, adminClientInfo.KYC_STATUS, adminClientInfo.KYC_UNIQUE_ID);
                        }
                        else
                        {
                            GlobalLogger.LogMessage(@"GetKYCPostData adminClientInfo is null", GeneralEvents.Reference);
                        }
                    }
                    else
                    {
                        data = ProceedSwitch(UserInfo.AdminClientInfo.LoginID, UserInfo.AdminClientInfo.CustomerID, UserInfo.AdminClientInfo.KYC_STATUS, UserInfo.AdminClientInfo.KYC_UNIQUE_ID);
                    }
                }
                else if (Constants.MyUser == Constants.User.Normal)
                {
                    data = ProceedSwitch(UserInfo.LoginID, UserInfo.CustomerID, UserInfo.KYC_STATUS, UserInfo.KYC_UNIQUE_ID);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetKYCPostData" + ex.ToString(), GeneralEvents.Reference);
            }
            return data;
        }

        /// <summary>
        /// Makes two calls. The first is a token request to accessURL whose body is the text
        /// TOKEN_REQUEST for Normal users or ADVISOR_TOKEN_REQUEST for others. The second is a JSON
        /// post to kycURL with the access token sent as a Bearer value in the ARCACCESSTOKEN
        /// header. Normal users send CustomerID encrypted with DataProcessor.RSAEncrypt and
        /// hex-encoded; other users send LoginID as customerId.
        /// </summary>
        private static string GetNewPostData(string accessURL, string kycURL)
        {
            try
            {
                string strReqData = string.Empty;
                const string publickey = "PUBLICKEY";
                const string handshakekey = "HANDSHAKE_KEY";

                string tokenRequest;
                string req;
                var jsonSerializer = new JavaScriptSerializer();
                if (Constants.MyUser == Constants.User.Normal)
                {
                    tokenRequest = @"TOKEN_REQUEST";
                    strReqData = HexEncode(Pelralix.TradeTiger.Global.DFT.DataProcessor.RSAEncrypt(UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, UserInfo.CustomerID), UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, publickey), UserInfo.ApplyDynamicAntiDump(Constants.HandShakeUrl, handshakekey)));
                    var kycRequest = new DormancyReq();
                    kycRequest.encryptedKey = strReqData;
                    req = jsonSerializer.Serialize(kycRequest);
                }
                else
                {
                    tokenRequest = @"ADVISOR_TOKEN_REQUEST";
                    var kycRequest = new DormancyAdminReq();
                    kycRequest.customerId = UserInfo.LoginID;
                    req = jsonSerializer.Serialize(kycRequest);
                }
                var authResponse = APIProcess.GetPostDataResponce<GenerateAccessToken>(accessURL, tokenRequest, null, null);
                // No token response ends the method with null before the second call is made.
                if (authResponse == null)
                    return null;

                var headers = new Dictionary<string, string>();
                headers.Add("ARCACCESSTOKEN", string.Format("Bearer {0}", authResponse.access_token));

                var dormancyResponse = APIProcess.GetPostDataResponce<DormancyResponse>(kycURL, req, @"application/json", headers);
                if (dormancyResponse != null)
                {
                    // Only a success value reading TRUE after TrimAndUpper returns the
                    // AuthorizeResponse URL. Any other value, or a missing data part, returns
                    // null, and a null success value throws and returns an empty string through
                    // the catch.
                    if (dormancyResponse.success.TrimAndUpper().Equals("TRUE"))
                    {
                        if (dormancyResponse.data != null && dormancyResponse.data.AuthorizeResponse != null)
                        {
                            return dormancyResponse.data.AuthorizeResponse.Url;
                        }


                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetNewPostData" + ex.ToString(), GeneralEvents.Reference);
            }
            return string.Empty;
        }





        /// <summary>
        /// Maps the indicator text constants to enum members by exact match; null and any unmatched
        /// text give NA.
        /// </summary>
        public static Constants.KYCIndicator GetKycIndicator(string kycIndicator)
        {
            Constants.KYCIndicator kYCIndiator = Constants.KYCIndicator.NA;

            if (kycIndicator != null)
            {
                switch (kycIndicator)
                {
                    case Constants.KYCIndicatorText.DORMANT:
                        kYCIndiator = Constants.KYCIndicator.DORMANT;
                        break;
                    case Constants.KYCIndicatorText.KYC_COMPLETED:
                        kYCIndiator = Constants.KYCIndicator.KYC_COMPLETED;
                        break;
                    case Constants.KYCIndicatorText.KYC_REFRESH:
                        kYCIndiator = Constants.KYCIndicator.KYC_REFRESH;
                        break;
                    case Constants.KYCIndicatorText.DORMANT_REVOKE:
                        kYCIndiator = Constants.KYCIndicator.DORMANT_REVOKE;
                        break;
                    case Constants.KYCIndicatorText.TRIGGER_EVENT:
                        kYCIndiator = Constants.KYCIndicator.TRIGGER_EVENT;
                        break;
                    case Constants.KYCIndicatorText.KYC_48:
                        kYCIndiator = Constants.KYCIndicator.FortyEight;
                        break;
                    case Constants.KYCIndicatorText.KYC_49:
                        kYCIndiator = Constants.KYCIndicator.FortyNine;
                        break;
                    case Constants.KYCIndicatorText.KYC_50:
                        kYCIndiator = Constants.KYCIndicator.Fifty;
                        break;
                    case Constants.KYCIndicatorText.KYC_51:
                        kYCIndiator = Constants.KYCIndicator.FiftyOne;
                        break;
                }

            }
            return kYCIndiator;
        }

        /// <summary>
        /// True only for KYC_REFRESH with a due date strictly before Utility.GetCurrDateTimeOnly,
        /// so the due day itself is not yet over. Other indicators, no due date or an error give
        /// false.
        /// </summary>
        public static bool IsDueDateOver(string customerId = null, bool isAdmin = false, TTModules? module = null)
        {
            SwitchToFetchUserInfo? tupleAcess = null;
            try
            {
                tupleAcess = UserInfo.GetKYCSubmittedFlag(customerId, false);
                if (tupleAcess != null)
                {
                    if (tupleAcess.Value.KYCIndicator == Constants.KYCIndicator.KYC_REFRESH)
                    {
                        DateTime? dueDate = tupleAcess.Value.DueDate;
                        if (dueDate.HasValue)
                        {
                            var currDate = Utility.GetCurrDateTimeOnly;
                            if (dueDate.HasValue && currDate > dueDate.Value)
                            {
                                return true;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"IsDueDateOver" + ex.ToString(), GeneralEvents.Reference);
            }
            return false;
        }



        /// <summary>
        /// Applies the same test as GetAIUStatus to IncomeExp: true when the date 30 days before
        /// IncomeExp is on or before the exchange date, with both compared as integers of
        /// Constants.DateFormat text. No date gives false. An IncomeExp 20 days ahead lands 10 days
        /// back and returns true.
        /// </summary>
        public static bool GetIncomeExpStatus()
        {
            try
            {
                if (UserInfo.IncomeExp.HasValue)
                {

                    DateTime lastmonthday = UserInfo.IncomeExp.Value.AddDays(-30);

                    if (Convert.ToInt32(lastmonthday.ToString(Constants.DateFormat)) <= Convert.ToInt32(Constants.ExchangeTime.ToString(Constants.DateFormat)))
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetIncomeExpStatus" + ex.ToString(), GeneralEvents.Reference);
                return false;
            }
        }

        /// <summary>
        /// A PowerBroker with advanced orders reads the flag from the S2K customer record, or gets
        /// false when that record is not found. Other PowerBroker and DNTExecutive users read
        /// AdminClientInfo.IsShowFatcaMsg, and everyone else gets false.
        /// </summary>
        public static bool IsShowFATCAMsg(string customerId)
        {
            try
            {
                if (Constants.MyUser == Constants.User.PowerBroker)
                {
                    if (UserInfo.AdvancedOrder.IsAdvanceOrderEnabled)
                    {
                        AdminUserInfo s2KCustDetail = UserInfo.GetS2KCustDetail(customerId);
                        if (s2KCustDetail == null)
                        {
                            return false;
                        }
                        return s2KCustDetail.IsShowFatcaMsg;
                    }
                }
                if (Constants.MyUser == Constants.User.PowerBroker || Constants.MyUser == Constants.User.DNTExecutive)
                {
                    return UserInfo.AdminClientInfo.IsShowFatcaMsg;
                }
                return false;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"IsShowFATCAMsg" + ex.ToString(), GeneralEvents.Reference);
                return false;
            }
        }

        /// <summary>
        /// Normal users map their own KYC_INDICATOR. PowerBroker and DNTExecutive users go through
        /// GetKYCSubmittedFlag, so their source depends on the advisor-client test there, and
        /// customerId matters only on that path. Unknown and any other user kind give NA.
        /// </summary>
        public static Constants.KYCIndicator GetKycIndicatorValue(string customerId = null)
        {
            SwitchToFetchUserInfo? tupleAcess = null;

            try
            {
                switch (Constants.MyUser)
                {
                    case Constants.User.Unknown:
                        break;
                    case Constants.User.Normal:
                        return GetKycIndicator(UserInfo.KYC_INDICATOR);
                    case Constants.User.PowerBroker:
                    case Constants.User.DNTExecutive:
                        tupleAcess = UserInfo.GetKYCSubmittedFlag(customerId, false);
                        if (tupleAcess != null && tupleAcess.HasValue)
                        {
                            return tupleAcess.Value.KYCIndicator;
                        }
                        else
                            return Constants.KYCIndicator.NA;

                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogMessage(@"GetKycIndicatorValue" + ex.ToString(), GeneralEvents.Reference);
            }
            return Constants.KYCIndicator.NA;

        }

        /// <summary>
        /// For menus, only SearchModule.TrinityInvestSearch decides. Otherwise the
        /// AdvRiskPosAnalyze right, Constants.IsControlledTradesRights or TrinityInvestSearch each
        /// enable the feature on their own.
        /// </summary>
        public static bool IsPositionPlannerOrderEnabled(bool isMenu = false)
        {
            if (isMenu)
            {
                if (SearchModule.TrinityInvestSearch)
                {
                    return true;
                }
                return false;
            }

            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvRiskPosAnalyze) && UserInfo.DicModule[Constants.eAccessModule.AdvRiskPosAnalyze])
            {
                return true;
            }
            if (Constants.IsControlledTradesRights || SearchModule.TrinityInvestSearch)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as the non-menu branch of IsPositionPlannerOrderEnabled, but without the
        /// TrinityInvestSearch check.
        /// </summary>
        public static bool IsPositionPlannerUserEnabled()
        {

            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvRiskPosAnalyze))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.AdvRiskPosAnalyze])
                {
                    return true;
                }
            }

            if (Constants.IsControlledTradesRights)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// False both when the module is absent from DicModule and when it is denied.
        /// </summary>
        public static bool IsRightsAvailable(Constants.eAccessModule modulename)
        {
            if (UserInfo.DicModule.ContainsKey(modulename))
            {
                if (UserInfo.DicModule[modulename])
                    return true;
                else return false;
            }
            return false;
        }

        /// <summary>
        /// Uses the UserType stored in the dictionary, not Constants.MyUser. An unparsable stored
        /// value is logged and gives false.
        /// </summary>
        public static bool IsShowMWNotification()
        {
            try
            {
                return UserInfo.UserType == Constants.UserType.PowerBroker;
            }
            catch (Exception ex)
            {
                GlobalLogger.LogExeption(ex);
            }
            return false;
        }

        /// <summary>
        /// True when any one of five entitlements is granted through TTEntitlements.IsEntitledTo.
        /// </summary>
        public static bool IsTradeHunterUser()
        {
            return Global.Subcription.TTEntitlements.IsEntitledTo(Constants.eAccessModule.LevelHunter)
                    || Global.Subcription.TTEntitlements.IsEntitledTo(Constants.eAccessModule.TradingIdeas)
                    || Global.Subcription.TTEntitlements.IsEntitledTo(Constants.eAccessModule.DATRScanner)
                    || Global.Subcription.TTEntitlements.IsEntitledTo(Constants.eAccessModule.CaveatScanner)
                    || Global.Subcription.TTEntitlements.IsEntitledTo(Constants.eAccessModule.TradeHunter);
        }

        /// <summary>
        /// Static fields for the client an administrator has selected. SetAdminClientInfo fills
        /// them by position from CAdminClientInfo, the Clear methods empty them, and
        /// GetKYCSubmittedFlag, GetKYCPostData and IsShowFATCAMsg read them for PowerBroker and
        /// DNTExecutive users. Adding a stored property changes what CloneAdminClientInfo writes,
        /// so the indexes in SetAdminClientInfo have to be updated to match.
        /// </summary>
        public static class AdminClientInfo
        {
            public static string RequestNo { get; set; }
            public static string CustomerID { get; set; }
            public static string ClientType { get; set; }
            public static string BranchID { get; set; }
            public static string DPId { get; set; }
            public static string DPClientID1 { get; set; }
            public static string DPClientID2 { get; set; }
            public static string DPClientID3 { get; set; }
            public static string DPClientID4 { get; set; }
            public static string DPClientID5 { get; set; }
            public static string NSEAHRMSCode { get; set; }

            /// <summary>
            /// Joins first, middle and second names with single spaces, so an empty middle name
            /// leaves two spaces in a row; CloneAdminClientInfo skips it because it is computed.
            /// </summary>
            public static string Name
            {
                get { return string.Concat(new string[] { FirstName, " ", MiddleName, " ", SecondName }); }
            }

            public static string FirstName { get; set; }
            public static string MiddleName { get; set; }
            public static string SecondName { get; set; }
            public static string LoginID { get; set; }
            public static string S2kID { get; set; }

            /// <summary>
            /// Address1 and Address2 are joined with no separator; CloneAdminClientInfo also skips
            /// this computed property.
            /// </summary>
            public static string Address
            {
                get { return Address1 + Address2; }
            }

            public static string Address1 { get; set; }
            public static string Address2 { get; set; }
            public static string City { get; set; }
            public static string EmailId { get; set; }
            public static string ProductID { get; set; }
            public static string DOB { get; set; }
            public static string ErrorStatus { get; set; }
            public static string ErrorMsg { get; set; }
            public static bool IsEMFAllowed { get; set; }
            public static string EqGroupId { get; set; }
            public static string KYC_INDICATOR { get; set; }
            public static string KYC_LINK { get; set; }
            public static string KYC_STATUS { get; set; }
            /// <summary>
            /// The KYC dates are kept as text here; GetKYCSubmittedFlag converts the due date with
            /// GetServerDateTime when it needs a DateTime.
            /// </summary>
            public static string KYC_RECT_GRACE_DATE { get; set; }
            public static string KYC_RECT_DUE_DATE { get; set; }
            public static string KYC_UNIQUE_ID { get; set; }
            public static bool IsShowFatcaMsg { get; set; }
        }
    }
}
