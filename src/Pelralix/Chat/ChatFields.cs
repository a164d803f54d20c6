using System;
using System.Collections;
using System.Collections.Generic;

namespace Pelralix.Chat
{
    /// <summary>
    /// Column names of the messenger's sent and received call tables, valued by
    /// their names; ct_BuySell is the buy/sell call category.
    /// </summary>
    public static class CStkReconCall
    {
        public const int ct_BuySell = 1;
        public const string cnCreationDateTime = "CreationDateTime";
        public const string cnFrom = "From";
        public const string cnSender = "Sender";
        public const string cnScriptCode = "ScriptCode";
        public const string cnScriptName = "ScriptName";
        public const string cnOrderType = "OrderType";
        public const string cnEnterPrice = "EnterPrice";
        public const string cnEnterPriceTo = "EnterPriceTo";
        public const string cnTarget = "Target";
        public const string cnStopLoss = "StopLoss";
        public const string cnSquareOffDate = "SquareOffDate";
        public const string cnCategory = "Category";
        public const string cnContactid = "Contactid";
        public const string cnUserID = "UserID";
    }

    /// <summary>Column names of the square-off tables: the call columns and the exit price and date.</summary>
    public static class CStkReconSqOffCall
    {
        public const string cnCreationDateTime = CStkReconCall.cnCreationDateTime;
        public const string cnFrom = CStkReconCall.cnFrom;
        public const string cnSender = CStkReconCall.cnSender;
        public const string cnScriptCode = CStkReconCall.cnScriptCode;
        public const string cnScriptName = CStkReconCall.cnScriptName;
        public const string cnOrderType = CStkReconCall.cnOrderType;
        public const string cnEnterPrice = CStkReconCall.cnEnterPrice;
        public const string cnEnterPriceTo = CStkReconCall.cnEnterPriceTo;
        public const string cnTarget = CStkReconCall.cnTarget;
        public const string cnStopLoss = CStkReconCall.cnStopLoss;
        public const string cnSquareOffDate = CStkReconCall.cnSquareOffDate;
        public const string cnCategory = CStkReconCall.cnCategory;
        public const string cnAverageExitPrice = "AverageExitPrice";
        public const string cnDateOfExit = "DateOfExit";
        public const string cnContactid = CStkReconCall.cnContactid;
        public const string cnUserID = CStkReconCall.cnUserID;
    }

    /// <summary>
    /// The messenger's run-time settings: the messenger types it loads, the
    /// services that failed to log in or that the saved options hide, and its refresh timing.
    /// </summary>
    public static class ChatRealTimeFields
    {
        public static List<Type> Messngers = new List<Type>();
        public static ArrayList Login_Failed_IM = new ArrayList();
        public static ArrayList Options_SaveSetting = new ArrayList();
        public static string IMtyp = "Messenger";
        public static int ChatAccessUpdateInterval = 30;
        public static int IrecordLimit = 100;
        public static string AlertMessage = "AlertMessage";
    }

    /// <summary>
    /// A status of the status list; its codes are the status menu's tags
    /// (Available 1, Busy 2, Invisible 3, Idle 5), offline being the invisible code.
    /// </summary>
    public class CStatus
    {
        public const string cnOnline = "1";
        public const string cnBusy = "2";
        public const string cnOffline = "3";
        public const string cnIdle = "5";

        public string Name { get; set; }
    }
}
