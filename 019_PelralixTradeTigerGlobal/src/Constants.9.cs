using System.ComponentModel;
using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Shared numbered lists used across the trading screens; members with no explicit value count
    /// on from the one before, so reordering or inserting shifts every later number.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// Starts at 1, so a default (zero) value matches no member.
        /// </summary>
        public enum eCRUD
        {
            Add = 1,
            Update = 2,
            Delete = 3
        }

        /// <summary>
        /// Members carry implicit values from 0 in declaration order; new actions belong at the end
        /// so stored or compared numbers keep their meaning.
        /// </summary>
        public enum eUserAction
        {
            GetLatest,
            CancelAll,
            OrderDetail,
            TradeDetail,
            TrailDetail,
            Refresh,
            RightGetLatest,
            RightCancelAll,
            RightOrderDetail,
            RightTradeDetail,
            RightTrailDetail,
            VLogger,
            DptoMargin,
            MargintoDP,
            BigtoInvest,
            ExchangeTransfer,
            SaveLayout,
            RemoveLayout,
            SaveReport,
            DptoMargin_EMF,
            SendThistoBulkOrder,
            SendAlltoBulkOrder
        }

        /// <summary>
        /// Licensed module identifiers; explicit numbers run 1 to 35 and the unnumbered members
        /// continue from there.
        /// </summary>
        public enum eAccessModule
        {
            API = 1,
            RelativeStrength = 2,
            OptionChain = 3,
            OneClickAdv = 4,
            OneClickBasic = 5,
            AdvanceWatchList = 6,
            ActionWatch = 7,
            TickQuery = 8,
            OptionCalc = 9,
            SpanCalc = 10,
            PriceAlert = 11,
            Scanner = 12,
            HotList = 13,
            OTA = 14,
            StatergyWatch = 15,
            TradePlan = 16,
            Ignite = 17,
            AlertToTrade = 18,
            Chart = 19,
            XLTIVAnalysis = 20,
            DemandSupplyStudy = 21,
            ThreeLevelZZSemafor = 22,
            AdvancedOptionChain = 23,
            ATCStrategy = 24,
            SnapToExcelWithOrder=25,
            HeatMap = 26,
            XLTZoneAnalysis = 27,
            AmiBrokerBridge = 28,
            StockInvestor = 29,
            PEBand = 30,
            StockView = 31,
            SmartSearch=32,
            UserAPI=33,
            XLT=34,
            XLTOptions=35,
            /// <summary>
            /// Implicit value 36, one past XLTOptions; each later member adds one, ending with
            /// TrendingOI at 52. Inserting above here renumbers all of them.
            /// </summary>
            TZICandle,
            TradeHunter,
            LevelHunter,
            TradingIdeas,
            TrendIndicator,
            BasingCandle,
            DemandSupplyZone,
            IgniteScanner,
            AdvNinetyDayIntraDayChart,
            AdvRiskPosAnalyze,
            AdvDATR,
            AdvTradingPlan,
            EzyOption,
            CaveatScanner,
            DATRScanner,
            OISupportResistance,
            TrendingOI
        }
        
        /// <summary>
        /// Object type
        /// Order =1
        /// Trade =2 
        /// SpreadOrder =3
        /// RMSConf =4
        /// </summary>
        public enum objecttype : uint
        {
            Order = 1,
            Trade = 2,
            SpreadOrder = 3,
            RMSConf = 4
        }



        /// <summary>
        /// Members count from 0 in declaration order; any index based on this order depends on it
        /// staying fixed.
        /// </summary>
        public enum eIgniteCall
        {
            IgcCallID,
            IgcIgaAssetID,
            IgcIgtTradeID,
            IgcIgsStatusID,
            IgcCallStatusID,
            IgcExchange,
            IgcScripCode,
            IgcScripname,
            IgcReco,
            IgcCMP,
            IgcRecoPrice,
            IgcTargetOne,
            IgcTargetTwo,
            IgcStopLoss,
            IgcChartType,
            IgcTimeFrame,
            IgcInitDateTime,
            IgcUpdDateTime,
            IgcInitDate,
            IgcUpdDate,
            IgcExitPrice,
            IgcInitBy,
            IgcUpdBy,
            IgcMsg,
            IgcEntryType,
            IgcUserName,
            IgcFOScripName,
            IgcOddEnhancer,
            IgcEntryDateTime,
            IgcTOneDateTime,
            IgcTTwoDateTime,
            IgcSLDateTime,
            IgcUpdateFlag,
            IgcModuleID
        }

        /// <summary>
        /// Counts from 0, so IgcCallID is 0; the order defines each member's number.
        /// </summary>
        public enum eIgniteCallAlert
        {
            IgcCallID,
            LoginId,
            IsTT,
            IsSMS,
            IsEntry,
            IsTargetOne,
            IsTargetTwo,
            IsStopLoss,
            IsExitPrice,
            IsNewLog,
            IgcCallStatusID,
            UpdateDateTime
        }

        /// <summary>
        /// A separate list from eIgniteCall; IgcExitPrice is 18 here but 20 there, so the two are
        /// not interchangeable.
        /// </summary>
        public enum eIgniteCallPerformance
        {
            IgcCallID,
            IgcIgaAssetID,
            IgcIgtTradeID,
            IgcIgsStatusID,
            IgcCallStatusID,
            IgcExchange,
            IgcScripCode,
            IgcScripname,
            IgcReco,
            IgcCMP,
            IgcRecoPrice,
            IgcTargetOne,
            IgcTargetTwo,
            IgcStopLoss,
            IgcChartType,
            IgcTimeFrame,
            IgcInitDateTime,
            IgcUpdDateTime,
            IgcExitPrice,
            IgcEntryType,
            IgcInitBy,
            IgcUsername,
            IgcLogCount
        }
        /// <summary>
        /// Counts from 0; inserting a member moves the number of every member after it.
        /// </summary>
        public enum eIgniteDSZone
        {
            IgzDetailID,
            IgzIgcCallID,
            IgzZoneName,
            IgzTrdType,
            IgzPriceOne,
            IgzPriceTwo,
            IgzStartDate,
            IgzEndDate,
            IgzUpdateDateTime 
        }

        /// <summary>
        /// Counts from 0 in declaration order.
        /// </summary>
        public enum eIgniteHitList
        {
            IghHitListID,
            IghIgtTradeID,
            IghIgaAssetID,
            IghStatusID,
            IghExchange,
            IghScripCode,
            IghScripname,
            IghCMP,
            IghChartType,
            IghUserName,
            IghMsg,
            IghRemarks,
            IghInitDateTime,
            IghUpdDateTime,
            IghInitDate,
            IghUpdDate,
            IghInitBy,
            IghUpdBy,
            IghUpdateFlag
        }

        /// <summary>
        /// Counts from 0; IghHitListID is 0 and UpdateDateTime is 9.
        /// </summary>
        public enum eIgniteHitListAlert
        {
            IghHitListID,
            LoginId,
            IsTT,
            IsSMS,
            IsDzOne,
            IsDzTwo,
            IsSzOne,
            IsSzTwo,
            IghStatusID,
            UpdateDateTime
        }
        /// <summary>
        /// Explicit 0 and 1, so a default value of this type is IgniteCall.
        /// </summary>
        public enum eIgniteProductType
        {
            IgniteCall=0,
            IgniteHitList=1
        }
        /// <summary>
        /// Counts from 0 in declaration order.
        /// </summary>
        public enum eIgniteTradeLog
        {
            IgtlLogID,
            IgtlIgcCallID,
            IgtlLogDate,
            IgtlLogDateTime,
            IgtlLogDetail
        }
        /// <summary>
        /// Counts from 0; IghdUpdateFlag is 11.
        /// </summary>
        public enum eIgnitehitListDetail
        {
            IghdDetailID,
            IghdIghHitListID,
            IghdZoneName,
            IghdTrdType,
            IghdPriceOne,
            IghdPriceTwo,
            IghdColor,
            IghdToolTip,
            IghdStartDate,
            IghdEndDate,
            IghdUpdateDateTime,
            IghdUpdateFlag
        }
        /// <summary>
        /// Counts from 0, so IsCompareClick is the default value.
        /// </summary>
        public enum eRSUserAction
        {
            IsCompareClick,
            IsRightClick ,
            IsExporttoCsv ,
            IsOptionChanged 

        }
        /// <summary>
        /// Messanger is 0 and Researchcall 1, Ignite 2; nothing takes 3 because ATC is set to 4
        /// explicitly.
        /// </summary>
        public enum eRecommendedSource
        {
            Messanger,
            Researchcall,
            Ignite,
            ATC=4,
            StockView = 5
            
        }
        /// <summary>
        /// Counts from 0; the trailing comma after Mapping adds no member.
        /// </summary>
        public enum eCenMsg
        { 
            CmsgId,
            CmsgName,
            FeatureId,
            ActivityId,
            Objective,
            MainUrl,
            HtmlPlaceholder,
            PixelSize,
            ToolBarText,
            ServerID,
            StartDate,
            EndDate,
            Interval,
            IntervalDays,
            Frequency,
            MaxFrequency,
            FrequencyReloader,
            StartTime,
            EndTime,
            IsExcludeVolatileTimings,
            CreatedDateTime,
            UpdatedDateTime ,
            IsActive,
            Mapping, 
        }

        /// <summary>
        /// Counts from 0; member names keep their mixed casing, which shows wherever names are
        /// turned into text.
        /// </summary>
        public enum WorldIndices
        {
            IndexCode,
            Indexname,
            IdxDate,
            IdxTime,
            LTP,
            high,
            Low,
            Open,
            change
        }

        /// <summary>
        /// SaveLayout and RemoveLayout continue implicitly as 3 and 4 after IsTemplateCreated.
        /// </summary>
        public enum eBulOrderUserAction
        {
            IsLoadFile = 0,
            IsGenerateFile = 1,
            IsTemplateCreated = 2,
            SaveLayout,
            RemoveLayout
        }

        /// <summary>
        /// Same values and descriptions as ZAlertType; both start at 1, so zero matches no member.
        /// </summary>
        public enum ZAlertTypeWithouTouch
        {
            [Description("Alert 1")]
            Alert1 = 1,

            [Description("Alert 2")]
            Alert2 = 2,

            [Description("Alert 3")]
            Alert3 = 3,

            [Description("Breakout")]
            Breakout = 4
        }
        
        public enum ZAlertType
        {
            [Description("Alert 1")]
            Alert1 = 1,
            
            [Description("Alert 2")]
            Alert2 = 2,
            
            [Description("Alert 3")]
            Alert3 = 3,
            
            [Description("Breakout")]
            Breakout = 4

        }

        /// <summary>
        /// Its only member is 10, kept clear of the alert values 1 to 4.
        /// </summary>
        public enum ZBreakOut
        {
            [Description("Price Cross Distal Line")]
            PriceCrossDistalLine = 10
        }

        public enum eStrategyCore
        {
            AssetExchangeDetail=1,
            StrategyGroup=2,
            Product=3,
            CallStatus=4
        }


        public enum ZoneToolKey
        {
            LineType,
            GraphName,
            LineName,
            StartDateTime,
            StartTime,
            StartPrice,
            EndDateTime,
            EndTime,
            EndPrice,
            RightExtn,
            LeftExtn,
            Time,
            EntryVal,
            StopLossVal,
            TargetVal,
            Mode,
            CallId,
            MapLineType
        }


        public enum eTrigger
        {
            None,
            EntryPrice,
            TargetOne,
            TargetTwo,
            StopLoss,
            NewLog,
            ExitPrice,
            DemandOne,
            DemandTwo,
            SupplyOne,
            SupplyTwo
        }

        /// <summary>
        /// Counts from 0; CallVersion sits between UpdDateTime and ExitPrice, so ExitPrice is 33.
        /// </summary>
        public enum eXltOptCall
	    {
		    CallId,
		    ExchangeID,
		    ScripCode,
		    ScripName,
		    StrategyID,
		    DetailStatusID,
		    OutlookID,
		    ShortTermTrendID,
		    LongTermTrendID,
		    CallStatusID,
		    CallName,
		    VolZone,
		    LTPrice,
		    CallEntryDate,
		    RecoPrice,
		    Target1,
		    Target2,
		    UpperStopLoss,
		    LowerStopLoss,
		    Quantity,
		    EntryType,
		    ExitType,
		    ProfitLoss,
		    EntryDate,
		    RemarkId,
		    Description,
		    InitiatedBy,
		    UpdatedBy,
		    InitDate,
		    UpdateDate,
		    InitDateTime,
		    UpdDateTime,
            CallVersion,
		    ExitPrice,
		    ChartType,
		    TimeFrame,
		    LogText,
		    ModuleID
	    }

	    /// <summary>
	    /// Counts from 0; shares names with eXltOptCall but not their numbers.
	    /// </summary>
	    public enum eXltOptCallPerformance
	    {
		    CallId,
		    ExchangeID,
            ScripCode,
		    ScripName,
		    StrategyID,
		    DetailStatusID,
		    OutlookID,
		    CallStatusID,
            VolZone,
		    RecoPrice,
		    UpperStopLoss,
            LowerStopLoss,
		    ProfitLoss,
		    InitiatedBy,
		    InitDateTime,
		    UpdDateTime,
		    ExitPrice,
		    ModuleID
	    }

        

    }
}
