namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Property names the research call rows raise PropertyChanged with (each key holds the name after its prefix).
        /// </summary>
        public static class GeneralBinding
        {
            public const string ResearchCalUpdDate = "UpdDate";
            public const string ResearchCallBPPPrice = "BPPPrice";
            public const string ResearchCallBPPQty = "BPPQty";
            public const string ResearchCallBuySellRange = "BuySellRange";
            public const string ResearchCallBuySellRate1 = "BuySellRate1";
            public const string ResearchCallBuySellRate2 = "BuySellRate2";
            public const string ResearchCallCMP = "CMP";
            public const string ResearchCallCallName = "CallName";
            public const string ResearchCallCallStatus = "CallStatus";
            public const string ResearchCallCloseCallType = "CloseCallType";
            public const string ResearchCallCorpus = "Corpus";
            public const string ResearchCallCreatedDateTime = "CreatedDateTime";
            public const string ResearchCallExchange = "Exchange";
            public const string ResearchCallExitPrice = "ExitPrice";
            public const string ResearchCallHasActed = "HasActed";
            public const string ResearchCallInstrumentType = "InstrumentType";
            public const string ResearchCallIsUpdated = "IsUpdated";
            public const string ResearchCallMasterResearchID = "MasterResearchID";
            public const string ResearchCallMessage = "Message";
            public const string ResearchCallOrderTradeType = "OrderTradeType";
            public const string ResearchCallPrevCMP = "PrevCMP";
            public const string ResearchCallProductType = "ProductType";
            public const string ResearchCallProfitLoss = "ProfitLoss";
            public const string ResearchCallProfitLossAvg = "ProfitLossAvg";
            public const string ResearchCallQuantity = "Quantity";
            public const string ResearchCallRating = "Rating";
            public const string ResearchCallReceiverChannelID = "ReceiverChannelID";
            public const string ResearchCallReceiverType = "ReceiverType";
            public const string ResearchCallRecommendedBy = "RecommendedBy";
            public const string ResearchCallResearchUniqueID = "ResearchUniqueID";
            public const string ResearchCallResistance1 = "Resistance1";
            public const string ResearchCallResistance2 = "Resistance2";
            public const string ResearchCallReturns = "Returns";
            public const string ResearchCallRiskReward = "RiskReward";
            public const string ResearchCallScripCode = "ScripCode";
            public const string ResearchCallScripName = "ScripName";
            public const string ResearchCallSector = "Sector";
            public const string ResearchCallSource = "Source";
            public const string ResearchCallStatus = "Status";
            public const string ResearchCallStopLoss1 = "StopLoss1";
            public const string ResearchCallStopLoss2 = "StopLoss2";
            public const string ResearchCallSupport1 = "Support1";
            public const string ResearchCallSupport2 = "Support2";
            public const string ResearchCallTSLFlag = "TSLFlag";
            public const string ResearchCallTarget1 = "Target1";
            public const string ResearchCallTarget2 = "Target2";
            public const string ResearchCallTimeFrame = "TimeFrame";
            public const string ResearchCallUpdatedBy = "UpdatedBy";
            public const string ResearchCallUpdatedDateTime = "UpdatedDateTime";
            public const string ResearchCallValue = "Value";
            public const string ResearchCallWeights = "Weights";
        }
    }
}
