/*
 * Copies the values of a loaded UserSettings object into the application's shared singleton
 * settings holders, so that code reading those Instance properties afterwards sees the loaded
 * values. Most fields are copied one to one. A few are normalised on the way: nullable flags get
 * fixed fallbacks, a zero or small number is replaced, and a confirmation setting is forced under
 * one condition. After the general settings are assigned, the method makes a single
 * FileAccessHelper.SaveGeneralSettings call, and only then fills the market-watch, colour, alert,
 * order, ignite, report and account singletons. Some report limit groups are copied only when the
 * matching Segregation flags allow it.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// Writes the values of local into global singletons and returns nothing. Its first
        /// statement reads a member of local, so a null argument throws NullReferenceException
        /// before any value is assigned.
        /// </summary>
        private void SetSettings(UserSettings local)
        {
            GeneralSettings.Instance.DefaultLay = local.DefaultLay;
            GeneralSettings.Instance.IsDefaultLay = local.IsDefaultLay;

            GeneralSettings.Instance.IndicesOnTop = local.IndicesOnTop;
            
            // HideRibbon is nullable here. Both null and false give false, and only true gives
            // true. The short-circuiting && makes sure the cast runs only once null has been ruled
            // out.
            GeneralSettings.Instance.HideRibbon = (local.HideRibbon != null) && (bool)local.HideRibbon;

            GeneralSettings.Instance.ShowWhatsNew = local.ShowWhatsNew;


            GeneralSettings.Instance.ActnWtchItm2Dip = local.ActnWtchItm2Dip;
            // The value is copied first and then replaced below when it is exactly zero. For
            // example, 0 becomes 5000 and 2000 stays 2000. A negative value passes through
            // unchanged, because the check tests only for zero.
            GeneralSettings.Instance.DOCFItm2Dip = local.DOCFItm2Dip;
            if (local.DOCFItm2Dip == 0)
            {
                GeneralSettings.Instance.DOCFItm2Dip = 5000;
            }
            GeneralSettings.Instance.TickQryItm2Disp = local.TickQryItm2Disp;
            // Same handling as HideRibbon: null and false both give false, and the ternary yields
            // the same bool as its condition.
            GeneralSettings.Instance.BeepOnTrade = (local.BeepOnTrade != null) && (bool)local.BeepOnTrade ? true : false;
            GeneralSettings.Instance.ShowTaskBar = local.ShowTaskBar;
            GeneralSettings.Instance.ShowMenuInMW = local.ShowMenuInMW;
            GeneralSettings.Instance.IsHeatMapSpecific = local.IsHeatMapSpecific;
            GeneralSettings.Instance.HeatMapUpdationInterval = local.HeatMapUpdationInterval;
            GeneralSettings.Instance.ShowDisclaimer = local.ShowDisclaimer;

            // The flag is copied first, but the check below reads local's own values, not the
            // singleton. Traced: 300 with the flag false gives 14400; 300 with the flag true keeps
            // 300; 900 with the flag false keeps 900, because it is above the 600 limit.
            GeneralSettings.Instance.IsInactiveMinitesDef = local.IsInactiveMinitesDef;
            if (local.InactiveMinites <= 600 && !local.IsInactiveMinitesDef)
                GeneralSettings.Instance.InactiveMinites = 14400;
            else
                GeneralSettings.Instance.InactiveMinites = local.InactiveMinites;

            GeneralSettings.Instance.ShowChart = local.ShowChart;
            GeneralSettings.Instance.ShowBest5Bid = local.ShowBest5Bid;
            GeneralSettings.Instance.GridHorzLines = local.GridHorzLines;

            GeneralSettings.Instance.IsDefaultLay = local.IsDefaultLay;
            //Added on 28-10-2015 by CM ID MA001
            GeneralSettings.Instance.optionChainRange = local.optionChainRange;
            GeneralSettings.Instance.IsNewOptionChainLayout = local.IsNewOptionChainLayout;
            GeneralSettings.Instance.isRptActive = local.isRptActive;
            //Added on 28/10/2015 by CM ID -MA002
            
            NestMktWatchOptions.Instance.MktColumnCollection = local.MktColumnCollection;
            //CHANGE by CM ID -PB001
            //CM ID - SG002 
            if (Version.LessThan(local.Version) && GeneralSettings.Instance.GetConfigType() == Constants.User.PowerBroker && !local.IsOptimisedConfirmation)
            {
                // This branch runs only when all three hold: Version.LessThan(local.Version)
                // returns true, GetConfigType() equals Constants.User.PowerBroker, and local has
                // IsOptimisedConfirmation false. In that case local's own seconds value is ignored
                // and replaced with 1.
                GeneralSettings.Instance.OptimisedConfirmationInSecs = 1;
                GeneralSettings.Instance.IsOptimisedConfirmation = true;
            }
            else
            {
                // In every other case both values come from local unchanged. For example, a
                // PowerBroker config whose local already has IsOptimisedConfirmation true keeps
                // its own OptimisedConfirmationInSecs, whatever it is.
                GeneralSettings.Instance.OptimisedConfirmationInSecs = local.OptimisedConfirmationInSecs;
                GeneralSettings.Instance.IsOptimisedConfirmation = local.IsOptimisedConfirmation;
            }
            GeneralSettings.Instance.IsMsgScrollToEnd = local.IsMsgScrollToEnd;
            GeneralSettings.Instance.IsTradeConfirmWindowActive = local.IsTradeConfirmWindowActive;
            GeneralSettings.Instance.ShowIndicatorInMW = local.ShowIndicatorInMW;
            GeneralSettings.Instance.ShowSeparateReportsWnd = local.ShowSeparateReportsWnd;
            // Null falls back to true here, unlike HideRibbon and BeepOnTrade where null gives
            // false. GetValueOrDefault is reached only when a value is present, so it returns that
            // value.
            GeneralSettings.Instance.SoundOnTrade = local.SoundOnTrade == null ? true : local.SoundOnTrade.GetValueOrDefault();
            GeneralSettings.Instance.SoundTitle = local.SoundTitle;
            GeneralSettings.Instance.BeepEnable = local.BeepEnable;
            GeneralSettings.Instance.DoNotShowMsgOrderConfirmation = local.DoNotShowMsgOrderConfirmation;
            GeneralSettings.Instance.IsPrintOnBottomMsgBoard = local.IsPrintOnBottomMsgBoard;
            GeneralSettings.Instance.IsPrintOnBottomMsgBoardExistInFile = local.IsPrintOnBottomMsgBoardExistInFile;
            // The stored list is whatever the helper returns when given the whole local object,
            // not a field copied from local. The call happens at this point in the sequence, after
            // the GeneralSettings fields above have been assigned.
            GeneralSettings.Instance.lstSoundBeeptype = FileAccessHelper.CreateSoundBeepSettingFile(local);
            //Added on 14/03/2017 by CM ID -EX001
            GeneralSettings.Instance.IsShowDerExpiryType = local.IsShowDerExpiryType;
            // The source and target names differ: local.selectedCheckBox feeds
            // selectedCheckBox_General.
            GeneralSettings.Instance.selectedCheckBox_General = local.selectedCheckBox;

            // The save call receives this rather than local, with null as its second argument. It
            // runs after every GeneralSettings assignment above and before any singleton below is
            // filled. Values assigned after this line are therefore not yet in place while it
            // runs, and moving an assignment across it changes the state the call sees.
            FileAccessHelper.SaveGeneralSettings(this, null);

            // Each colour and its brush are separate properties, each copied from local on its
            // own. Nothing here derives a brush from its colour, so the two can disagree if local
            // holds mismatched values.
            NestMktWatchOptions.Instance.UPColor = local.UPColor;
            // The whole collection reference is replaced rather than merged with what
            // ControlColors held before.
            ControlColors.Instance.ControlColorCollection = local.ControlColorCollection;
            NestMktWatchOptions.Instance.UpColorBrush = local.UpColorBrush;
            NestMktWatchOptions.Instance.DownColor = local.DownColor;
            NestMktWatchOptions.Instance.DownColorBrush = local.DownColorBrush;
            NestMktWatchOptions.Instance.BackgroundColor = local.BackgroundColor;
            NestMktWatchOptions.Instance.TextColor = local.TextColor;
            NestMktWatchOptions.Instance.TextFont = local.TextFont;
            //Added on 19-04-2016 by CM ID N0007
            ControlColors.Instance.OpenEnded = local.OpenEnded;
            // These ControlColors category entries are copied one to one with no defaults. A value
            // missing in local arrives as whatever local holds.
            ControlColors.Instance.CloseEnded = local.CloseEnded;
            ControlColors.Instance.Growth = local.Growth;
            ControlColors.Instance.IncomeDividend = local.IncomeDividend;
            ControlColors.Instance.Debt = local.Debt;
            ControlColors.Instance.Equity = local.Equity;
            ControlColors.Instance.EquityDebt = local.EquityDebt;
            ControlColors.Instance.Gilt = local.Gilt;
            ControlColors.Instance.FundofFunds = local.FundofFunds;
            ControlColors.Instance.MoneyMarket = local.MoneyMarket;
            ControlColors.Instance.FMP = local.FMP;
            ControlColors.Instance.Taxplanning = local.Taxplanning;
            ControlColors.Instance.ShortTerm = local.ShortTerm;
            ControlColors.Instance.Diversified = local.Diversified;
            ControlColors.Instance.Sector = local.Sector;
            ControlColors.Instance.MIP = local.MIP;
            ControlColors.Instance.Index = local.Index;
            //Added on 06/06/2016 by CM ID -BUN005
            AlertsSettings.Instance.ResAlertDuration = local.ResAlertDuration;
            // Duration, opacity and highlight values go through without range checks, so zero or
            // any other value in local reaches AlertsSettings as is.
            AlertsSettings.Instance.ResAlertOpacity = local.ResAlertOpacity;
            AlertsSettings.Instance.ResHighlightDuration = local.ResHighlightDuration;
            //Added on 07/06/2016 by CM ID -BUN005
            AlertsSettings.Instance.CallBTST = local.CallBTST;
            // Each AlertsSettings category flag is copied independently. None of them is checked
            // against DisableAllPopUp or EnableResearch here, so those combinations are left for
            // the readers of these settings.
            AlertsSettings.Instance.CallDerivativeCall = local.CallDerivativeCall;
            AlertsSettings.Instance.CallIntraday = local.CallIntraday;
            AlertsSettings.Instance.CallMID = local.CallMID;
            AlertsSettings.Instance.CallMomentum = local.CallMomentum;
            AlertsSettings.Instance.CallPositional = local.CallPositional;
            AlertsSettings.Instance.CallAlphaDelivery = local.CallAlphaDelivery;
            AlertsSettings.Instance.CallPremiumTechnicalView = local.CallPremiumTechnicalView;
            AlertsSettings.Instance.CallSmartTrade = local.CallSmartTrade;
            AlertsSettings.Instance.CallSmartTrade250 = local.CallSmartTrade250;
            AlertsSettings.Instance.CallSmartTrade500 = local.CallSmartTrade500;
            AlertsSettings.Instance.CallSmartTradeMega = local.CallSmartTradeMega;
            AlertsSettings.Instance.DerWatDerIdea = local.DerWatDerIdea;
            AlertsSettings.Instance.DerWatPairTrade = local.DerWatPairTrade;
            AlertsSettings.Instance.DerWatDerIdeaLinear = local.DerWatDerIdeaLinear;
            AlertsSettings.Instance.CommInterCommSpread = local.CommInterCommSpread;
            AlertsSettings.Instance.CommIntraday = local.CommIntraday;
            AlertsSettings.Instance.CommMomentum = local.CommMomentum;
            AlertsSettings.Instance.CommDTC = local.CommDTC;
            AlertsSettings.Instance.CommPositional = local.CommPositional;
            AlertsSettings.Instance.MWScrip = local.MWScrip;
            AlertsSettings.Instance.ReportScrip = local.ReportScrip;
            AlertsSettings.Instance.DisableAllPopUp = local.DisableAllPopUp;
            AlertsSettings.Instance.ShowResearchAlert = local.ShowResearchAlert;
            AlertsSettings.Instance.EnableResearch = local.EnableResearch;

            AlertsSettings.Instance.BeepOnResAlert = local.BeepOnResAlert;
            AlertsSettings.Instance.CurrPositional = local.CurrPositional;
            AlertsSettings.Instance.CurrDirectional = local.CurrDirectional;
            AlertsSettings.Instance.CurrSpecialResearch = local.CurrSpecialResearch;
            AlertsSettings.Instance.CurrCrossCurrency = local.CurrCrossCurrency;
            AlertsSettings.Instance.CurrOptions = local.CurrOptions;
            AlertsSettings.Instance.CurrOptionsStrategy = local.CurrOptionsStrategy;
            AlertsSettings.Instance.CurrSmartChart = local.CurrSmartChart;
            AlertsSettings.Instance.CurrIntraday = local.CurrIntraday;
            AlertsSettings.Instance.CurrMomentum = local.CurrMomentum;
            // The three key, cash-quantity and derivative-lot slots are copied by position, so
            // slot 1 of local lands in slot 1 of OrderSettings. ShortCutsColleciton is assigned as
            // a reference.
            OrderSettings.Instance.OrderKey1 = local.OrderKey1;
            OrderSettings.Instance.OrderKey2 = local.OrderKey2;
            OrderSettings.Instance.OrderKey3 = local.OrderKey3;
            OrderSettings.Instance.OrderCashQty1 = local.OrderCashQty1;
            OrderSettings.Instance.OrderCashQty2 = local.OrderCashQty2;
            OrderSettings.Instance.OrderCashQty3 = local.OrderCashQty3;
            OrderSettings.Instance.OrderDerLot1 = local.OrderDerLot1;
            OrderSettings.Instance.OrderDerLot2 = local.OrderDerLot2;
            OrderSettings.Instance.OrderDerLot3 = local.OrderDerLot3;
            OrderSettings.Instance.ShortCutsColleciton = local.ShortCutsColleciton;
            //Added on 10/04/2017 by CM ID -IG001
            IgniteSettings.Instance.IgAlertDuration = local.IgAlertDuration;
            // The IgniteSettings flags are copied one to one with no cross-checks. For example, a
            // per-exchange flag such as isIcInNse can end up true while isIgniteCall is false, and
            // nothing in this method reconciles them.
            IgniteSettings.Instance.IgAlertOpacity = local.IgAlertOpacity;
            IgniteSettings.Instance.IsBeepOnIgAlert = local.IsBeepOnIgAlert;
            IgniteSettings.Instance.isDisabledAllPopUp = local.isDisabledAllPopUp;
            IgniteSettings.Instance.isDisabledXltPopUp = local.isDisabledXltPopUp;
            IgniteSettings.Instance.isDisabledXltOptionPopUp = local.isDisabledXltOptionPopUp;
            IgniteSettings.Instance.isDisabledTradeHunterPopUp = local.isDisabledTradeHunterPopUp;
            IgniteSettings.Instance.isIgniteCall = local.isIgniteCall;
            IgniteSettings.Instance.isIcIntraday = local.isIcIntraday;
            IgniteSettings.Instance.isIcInNse = local.isIcInNse;
            IgniteSettings.Instance.isIcInNsefo = local.isIcInNsefo;
            IgniteSettings.Instance.isIcInBse = local.isIcInBse;
            IgniteSettings.Instance.isIcInNcdxfo = local.isIcInNcdxfo;
            IgniteSettings.Instance.isIcInMcxfo = local.isIcInMcxfo;
            IgniteSettings.Instance.isIcInNseCurr = local.isIcInNseCurr;
            IgniteSettings.Instance.isIcInMcxCurr = local.isIcInMcxCurr;
            IgniteSettings.Instance.isIcSwing = local.isIcSwing;
            IgniteSettings.Instance.isIcSwNse = local.isIcSwNse;
            IgniteSettings.Instance.isIcSwNsefo = local.isIcSwNsefo;
            IgniteSettings.Instance.isIcSwBse = local.isIcSwBse;
            IgniteSettings.Instance.isIcSwNcdxfo = local.isIcSwNcdxfo;
            IgniteSettings.Instance.isIcSwMcxfo = local.isIcSwMcxfo;
            IgniteSettings.Instance.isIcSwNseCurr = local.isIcSwNseCurr;
            IgniteSettings.Instance.isIcSwMcxCurr = local.isIcSwMcxCurr;
            IgniteSettings.Instance.isIpPos = local.isIpPos;
            IgniteSettings.Instance.isIpNse = local.isIpNse;
            IgniteSettings.Instance.isIpNsefo = local.isIpNsefo;
            IgniteSettings.Instance.isIpBse = local.isIpBse;
            IgniteSettings.Instance.isIpNcdxfo = local.isIpNcdxfo;
            IgniteSettings.Instance.isIpMcxfo = local.isIpMcxfo;
            IgniteSettings.Instance.isIpNseCurr = local.isIpNseCurr;
            IgniteSettings.Instance.isIpMcxCurr = local.isIpMcxCurr;
            IgniteSettings.Instance.isIcMonthly = local.isIcMonthly;
            IgniteSettings.Instance.isMoNse = local.isMoNse;
            IgniteSettings.Instance.isMoBse = local.isMoBse;
            IgniteSettings.Instance.isMoNsefo = local.isMoNsefo;
            IgniteSettings.Instance.isMoNcdxfo = local.isMoNcdxfo;
            IgniteSettings.Instance.isMoMcxfo = local.isMoMcxfo;
            IgniteSettings.Instance.isMoNseCurr = local.isMoNseCurr;
            IgniteSettings.Instance.isMoMcxCurr = local.isMoMcxCurr;
            //Added on 10/06/2016 by CM ID -IL001
            IgniteSettings.Instance.isIgniteLevel = local.isIgniteLevel;
            // This second group mirrors the one above. The isIp*1 names are separate properties
            // from the isIp* ones set earlier, so the two groups do not overwrite each other.
            IgniteSettings.Instance.isIlIntraday = local.isIlIntraday;
            IgniteSettings.Instance.isIlInNse = local.isIlInNse;
            IgniteSettings.Instance.isIlInNsefo = local.isIlInNsefo;
            IgniteSettings.Instance.isIlInBse = local.isIlInBse;
            IgniteSettings.Instance.isIlInNcdxfo = local.isIlInNcdxfo;
            IgniteSettings.Instance.isIlInMcxfo = local.isIlInMcxfo;
            IgniteSettings.Instance.isIlInNseCurr = local.isIlInNseCurr;
            IgniteSettings.Instance.isIlInMcxCurr = local.isIlInMcxCurr;
            IgniteSettings.Instance.isIlSwing = local.isIlSwing;
            IgniteSettings.Instance.isIlSwNse = local.isIlSwNse;
            IgniteSettings.Instance.isIlSwBse = local.isIlSwBse;
            IgniteSettings.Instance.isIlSwNcdxfo = local.isIlSwNcdxfo;
            IgniteSettings.Instance.isIlSwMcxfo = local.isIlSwMcxfo;
            IgniteSettings.Instance.isIlSwNseCurr = local.isIlSwNseCurr;
            IgniteSettings.Instance.isIlSwMcxCurr = local.isIlSwMcxCurr;
            IgniteSettings.Instance.isIpPos1 = local.isIpPos1;
            IgniteSettings.Instance.isIpNse1 = local.isIpNse1;
            IgniteSettings.Instance.isIpNsefo1 = local.isIpNsefo1;
            IgniteSettings.Instance.isIpBse1 = local.isIpBse1;
            IgniteSettings.Instance.isIpNcdxfo1 = local.isIpNcdxfo1;
            IgniteSettings.Instance.isIpMcxfo1 = local.isIpMcxfo1;
            IgniteSettings.Instance.isIpNseCurr1 = local.isIpNseCurr1;
            IgniteSettings.Instance.isIpMcxCurr1 = local.isIpMcxCurr1;
            //Added on 17/07/2017 by CM ID  -CU001
            AlertsSettings.Instance.AlertEmail = local.AlertEmail;
            // The delivery-channel flags are copied as they stand; nothing requires at least one
            // of them to be true.
            AlertsSettings.Instance.AlertShowPopup = local.AlertShowPopup;
            AlertsSettings.Instance.AlertSms = local.AlertSms;
            //Added on 15/07/2017 by CM ID  -ARPT
            ReportOptions.Instance.DynamicUpColor = local.DynamicUpColor;
            // As with the market-watch colours, the dynamic report colours and their brushes are
            // assigned separately from local.
            ReportOptions.Instance.DynamicUpColorBrush = local.DynamicUpColorBrush;
            ReportOptions.Instance.DynamicDownColor = local.DynamicDownColor;
            ReportOptions.Instance.DynamicDownColorBrush = local.DynamicDownColorBrush;
            ReportOptions.Instance.DynamicTextFont = local.DynamicTextFont;
            ReportOptions.Instance.ReportMainColor1 = local.ReportMainColor1;
            ReportOptions.Instance.ReportMainColor2 = local.ReportMainColor2;
            ReportOptions.Instance.ReportSubColor1 = local.ReportSubColor1;
            ReportOptions.Instance.ReportSubColor2 = local.ReportSubColor2;
            // dynamicItems and DynamicRep are assigned as references taken from local.
            ReportOptions.Instance.dynamicItems = local.dynamicItems;
            ReportOptions.Instance.DynamicRep = local.DynamicRep;
            //Added on 07/04/2016 by CM ID -SG007
            //Added on 12/04/2016 by CM ID -SG007
            if (Segregation.IsAllReportsEnabled || Segregation.IsEquityReportEnabled)
            {
                // This block runs only when IsAllReportsEnabled or IsEquityReportEnabled is true.
                // Otherwise these ReportOptions keep whatever they held before the call. For
                // example, with only the commodity flag set, the cash, F&O and currency values
                // stay unchanged.
                ReportOptions.Instance.CashLmt = local.CashLmt;
                ReportOptions.Instance.CurrLmt = local.CurrLmt;
                ReportOptions.Instance.CashOps = local.CashOps;
                ReportOptions.Instance.FnoOps = local.FnoOps;
                ReportOptions.Instance.CurrOps = local.CurrOps;
                ReportOptions.Instance.CashMtm = local.CashMtm;
                ReportOptions.Instance.FnoMtm = local.FnoMtm;
                ReportOptions.Instance.CurrMtm = local.CurrMtm;
                ReportOptions.Instance.CashBPl = local.CashBPl;
                ReportOptions.Instance.FnoBpl = local.FnoBpl;
                ReportOptions.Instance.CurrBpl = local.CurrBpl;
            }

            if (Segregation.IsAllReportsEnabled || Segregation.IsCommodityReportEnabled)
            {
                // This block is checked independently of the equity one. With IsAllReportsEnabled
                // true both blocks run, and with none of the flags set neither does.
                ReportOptions.Instance.CommLmt = local.CommLmt;
                ReportOptions.Instance.CommOps = local.CommOps;
                ReportOptions.Instance.CommMtm = local.CommMtm;
                ReportOptions.Instance.CommBpl = local.CommBpl;
            }
            //Changed on 15/03/2016 by CM ID -TRND
            ReportOptions.Instance.UPDynaColor = local.UPDynaColor;
            // These dynamic colour and font settings are copied whatever the Segregation flags
            // are.
            ReportOptions.Instance.DownDynaColor = local.DownDynaColor;
            ReportOptions.Instance.TextDynFont = local.TextDynFont;
            //Added on 04/01/2016 by CM ID -SG001
            OrderEntryManager.Instance.IsAdvanceOrderEnabled = local.IsAdvanceOrderEnabled;
            OrderEntryManager.Instance.IsPreOrderEnabled = local.IsPreOrderEnabled;
            OrderEntryManager.Instance.IsAdminOrderEnabled = local.IsAdminOrderEnabled;
            OrderEntryManager.Instance.ShowAllTrades = local.ShowAllTrades;
            //Added on 17/07/2017 by CM ID  -CU001
            OrderEntryManager.Instance.CustID = local.CustID;
            // The customer identifiers are copied as they are, with no check for empty values.
            OrderEntryManager.Instance.S2kID = local.S2kID;
            // Null falls back to true, and a non-null value is copied, so an explicit false stays
            // false. The next line applies the same rule to IsDynCashRptEnablePB.
            OrderEntryManager.Instance.ShowFOTurnOverSummary = local.ShowFOTurnOverSummary == null ? true : local.ShowFOTurnOverSummary;
            OrderEntryManager.Instance.IsDynCashRptEnablePB = local.IsDynCashRptEnablePB == null ? true : local.IsDynCashRptEnablePB;
            //Changed on 30/03/2016 by CM ID -SG008
            AccInfoOptions.Instance.AN_ViewbyTime = local.AN_ViewbyTime;
            // The view and sort options for the AN_ and FNA_ groups are copied field by field, so
            // the two groups stay independent.
            AccInfoOptions.Instance.AN_ViewbyPer = local.AN_ViewbyPer;
            AccInfoOptions.Instance.AN_Sortorder = local.AN_Sortorder;
            AccInfoOptions.Instance.FNA_ViewbyTime = local.FNA_ViewbyTime;
            AccInfoOptions.Instance.FNA_ViewbyPer = local.FNA_ViewbyPer;
            AccInfoOptions.Instance.FNA_Sortorder = local.FNA_Sortorder;
            //Added on 15/03/2016 by CM ID -TRND
            AccInfoOptions.Instance.ANTextColor = local.ANTextColor;
            AccInfoOptions.Instance.ANUPColor = local.ANUPColor;
            AccInfoOptions.Instance.ANDownColor = local.ANDownColor;
            AccInfoOptions.Instance.ANBackgroundColor = local.ANBackgroundColor;
            AccInfoOptions.Instance.ANTextFont = local.ANTextFont;
            AccInfoOptions.Instance.ANUpColorBrush = local.ANUpColorBrush;
            AccInfoOptions.Instance.ANDownColorBrush = local.ANDownColorBrush;
            // This is the last assignment. The only save call in the method ran earlier, before
            // this and the other singletons below it were filled.
            AccInfoOptions.Instance.IsShowDPSRMsg = local.IsShowDPSRMsg;
        }
    }
}
