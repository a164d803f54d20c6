/*
 * Int-backed result codes mixing login, session and feed-packet outcomes. Values are listed out of
 * numeric order, so a member's position in the list says nothing about its value. Five members
 * carry a Description attribute with display text; the others have none.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum ErrorCode
    {
        None = 0,
        Success = 100,
        SessinValidationSucess = 9,
        InvalidTranscode = 102,
        [Description("Account Locked")]
        AccountLock = 107,
        [Description("Password Expired")]
        PasswordExpired = 105,
        [Description("Password Changed")]
        PasswordChanged = 106,
        InvalidOtp = 108,
        AlreadyLoginInSameChannel = 109,
        AlreadyLoginInDiffChannel = 110,
        LoginFailed = 99,
        InvalidTradingPass = 7,
        InvalidBrowsingPass = 5,
        NoRecordFound = 301,
        [Description("Server Exception")]
        ServerException = 304,

        //Feed Data Packet Error Codes
        SocketSucess = 10000,
        VersionExpiredRestricted = 9998,
        HigherVersionThanServer = 305,
        DntUserNotAllowed = 1020,
        TwoFAInvalidOTP = 1023, //Added this 2FA feature
        TwoFAOTPLocked = 1025, //Added this 2FA feature

        /// <summary>
        /// 302 is distinct from NoRecordFound at 301; the two remain separate codes.
        /// </summary>
        [Description("No Data Found")]
        NoDataFound = 302
    }
}
