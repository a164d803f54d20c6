/*
 * Decides whether the current user may navigate to data for a given userId or loginId, and writes
 * a log line showing how the current login maps to its clients. IsNavigationAllowed checks userId
 * first against the caller's UserInfo.UserType, the SubBrkClients mapping and UserInfo.ClientList,
 * and only then compares loginId with the current login. LogClientMapping reads the same
 * SubBrkClients and ClientList state and logs any exception instead of letting it reach the
 * caller.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        #region Operational Methods

        private bool IsNavigationAllowed(string userId, string loginId)
        {
            // Returns false here only when userId is blank and loginId is null; a blank but
            // non-null loginId falls through to the final check, which then also returns false.
            if (userId == null || (userId != null && userId.Trim().Length <= 0))
                if (loginId == null || (loginId != null && loginId.Trim().Length < 0))
                    return false;

            if (userId != null && userId.Trim().Length > 0)
            {
                if (SubBrkClients == null)
                    return false;

                // Management passes only for its own user ID. Admin passes if any SubBrkClients entry lists
                // userId, or if a client in UserInfo.ClientList has userId as its RMCode.
                if ((UserInfo.UserType == Constants.UserType.Management &&
                     userId.Equals(UserInfo.LoginID))
                    ||
                    (UserInfo.UserType == Constants.UserType.Admin &&
                     (SubBrkClients.Where((pair) => (pair.Value != null && pair.Value.Contains(userId))).Count() > 0
                      || UserInfo.ClientList.FirstOrDefault((a) => a.RMCode.Equals(userId)) != null)))
                {
                    // A non-blank loginId does not return here, so it must still match the current
                    // login at the final check.
                    if (loginId == null || loginId.Trim().Length <= 0)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Reached with a non-blank loginId, either after userId passed the role check or with
            // a blank userId; both IDs pass through TT.XIFC.Wrapper_sndata_ViewValue before they
            // are compared.
            if (loginId == null || (loginId != null && loginId.Trim().Length > 0 &&
                (TT.XIFC.Wrapper_sndata_ViewValue(loginId) ==
                 TT.XIFC.Wrapper_sndata_ViewValue(UserInfo.LoginID))))

            {
                return true;
            }
            return false;
        }

        private void LogClientMapping(string rmCode)
        {
            try
            {
                // The log line is a marker, then either "-" when no mapping exists or each client
                // ID of the current login followed by ";", then the Type of the client matching
                // rmCode.
                StringBuilder logText = new StringBuilder();
                logText.Append("a");
                if (SubBrkClients == null)
                {
                    logText.Append("-");
                }
                if (SubBrkClients != null)
                {
                    // The indexer throws when the current login has no entry in SubBrkClients; the catch
                    // below logs that case.
                    foreach (string clientId in SubBrkClients[TT.XIFC.Wrapper_sndata_ViewValue(UserInfo.LoginID)])
                    {
                        logText.Append(clientId);
                        logText.Append(";");
                    }
                }

                var adminInfo =
                    UserInfo.ClientList.FirstOrDefault(
                        (a) => a.RMCode.Equals(rmCode));
                // Fixed fallback markers are used when no client has this rmCode or its Type is
                // null, so the line always ends with a value.
                logText.Append(" " + Convert.ToString(adminInfo != null ? (adminInfo.Type != null ? adminInfo.Type : "abc") : "def"));
                GeneralEvents.Reference.WriteToLog(this, Convert.ToString(logText));

            }
            catch (Exception e1)
            {
                // Errors from building or writing the line stay here and are never rethrown.
                GeneralEvents.Reference.WriteToLog(this, "adasdad" + Convert.ToString(e1));
            }
        }
        #endregion
    }

}
