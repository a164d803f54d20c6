/*
 * Builds a PE band create or update request. The login name is read from UserInfo.LoginID when the
 * object is built, so a later change there does not reach this request.
 */
using System;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public partial class DFTPECreateOrUpdateRequest
    {
        public string LogInName;
        public Int16 ChannelCode = 1001;
        public string ScripSymbol;
        public string InputData;
        public Int16 ActionFlag;

        public DFTPECreateOrUpdateRequest(string ScripSymbol, string InputData, Int16 ActionFlag)
        {
            this.LogInName = UserInfo.LoginID;
            this.ScripSymbol = ScripSymbol;
            this.InputData = InputData;
            this.ActionFlag = ActionFlag;
        }
    }
}
