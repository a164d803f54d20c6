using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.Links
{
    /// <summary>The pages that OpenLinks opens, each with its address in the settings under its name.</summary>
    public enum LinksPages { MY_STOCK_PORTFOLIO }

    /// <summary>
    /// The program's web links and texts: each is the appSettings value of its name (empty while none is set); the
    /// mutual fund links are the settings named "MF." and their title. The Open methods hand an address to the browser.
    /// </summary>
    public static partial class WebLinks
    {
        public const string OpenNewWindow = "NewWindow";
        public const string OpenSecure = "Secure";
        public const string PostHttp = "POST";

        public static readonly Dictionary<string, string> MFLinks = ConfigurationManager.AppSettings.AllKeys
            .Where(key => key.StartsWith("MF.")).ToDictionary(key => key.Substring(3), key => ConfigurationManager.AppSettings[key]);

        private static string Link([CallerMemberName] string name = null) => ConfigurationManager.AppSettings[name] ?? string.Empty;

        public static string AnnualIncomDocUploadLink => Link();
        public static string CTUpdateProcedure => Link();
        public static string DftCustomerInfo => Link();
        public static string DPPledge => Link();
        public static string ExhaustionCandle => Link();
        public static string GeckoAddon32Bit => Link();
        public static string GeckoAddon64Bit => Link();
        public static string Home => Link();
        public static string IsAdvTradingToolRights => Link();
        public static string IVIndicator => Link();
        public static string LevelHunter => Link();
        public static string Link5DaySqrOff => Link();
        public static string LinkActionWatchDemo => Link();
        public static string LinkAdvanceOptionChainHelp => Link();
        public static string LinkAdviseLine => Link();
        public static string LinkAlrtToTradeDemo => Link();
        public static string LinkAMIBridgeHTAddStgyDemo => Link();
        public static string LinkAMIBridgeHTLinkABDemo => Link();
        public static string LinkAMIBridgeInfo => Link();
        public static string LinkAMIBridgeVDemo => Link();
        public static string LinkAmibrokerBridgeHelp => Link();
        public static string LinkAOCHowtoNGreeksDemo => Link();
        public static string LinkAOCHowtoViewPFGreeksDemo => Link();
        public static string LinkAOCInfo => Link();
        public static string LinkAOCViewDemo => Link();
        public static string LinkAOCWhatisPODemo => Link();
        public static string LinkAPIdemo => Link();
        public static string LinkAPIForumInfo => Link();
        public static string LinkATC => Link();
        public static string LinkAuctionSettlementCycle => Link();
        public static string LinkBktOrdrStpLossDemo => Link();
        public static string LinkBse => Link();
        public static string LinkBSEBhavCopy => Link();
        public static string LinkBseVAR => Link();
        public static string LinkBuyOrderLearn => Link();
        public static string LinkChangeinProfile => Link();
        public static string LinkChangeInProfileComm => Link();
        public static string LinkChartLearn => Link();
        public static string LinkChatwithB4longComm => Link();
        public static string LinkChatWithUsB4Login => Link();
        public static string LinkChrtBookDemo => Link();
        public static string LinkChrtngTolsDemo => Link();
        public static string LinkCircularOnPeriodicCallAuction => Link();
        public static string LinkCmtyCurUpdate => Link();
        public static string LinkCompanyInfo => Link();
        public static string LinkCorporate => Link();
        public static string LinkDailnTrade => Link();
        public static string LinkDailnTradeComm => Link();
        public static string LinkDaringDerivative => Link();
        public static string LinkDaringInfoKit => Link();
        public static string LinkDemo => Link();
        public static string LinkDerivativeDigest => Link();
        public static string LinkDOCFDemo => Link();
        public static string LinkDOCFLearn => Link();
        public static string LinkedCDSL => Link();
        public static string LinkedRBI => Link();
        public static string LinkEMFDashBoard => Link();
        public static string LinkFacebook => Link();
        public static string LinkGrphStngs => Link();
        public static string LinkGTDOrderDemo => Link();
        public static string LinkHeatMapDemo => Link();
        public static string LinkHeatMapLearn => Link();
        public static string LinkIgniteLessonfromPros => Link();
        public static string LinkIntroductiontoSFramework => Link();
        public static string LinkIPOForthcoming => Link();
        public static string LinkLayScripListDemo => Link();
        public static string LinkLstOfTradableScrips => Link();
        public static string LinkMandateDigiContractNotes => Link();
        public static string LinkMandateDigiContractNotesComm => Link();
        public static string LinkMarketOutlook => Link();
        public static string LinkMarketUpdate => Link();
        public static string LinkMcx => Link();
        public static string LinkMcxSx => Link();
        public static string LinkMergerPayInOut => Link();
        public static string LinkModifyCancelDemo => Link();
        public static string LinkMutualFund => Link();
        public static string LinkMutualFundAdmin => Link();
        public static string LinkMutualFundAdminText => Link();
        public static string LinkMutualFundResearch => Link();
        public static string LinkNcdex => Link();
        public static string LinkNCDEXBhavCopy => Link();
        public static string LinkNewBrokerage => Link();
        public static string LinkNewIndicatorsDemo => Link();
        public static string LinkNewsFNA => Link();
        public static string LinkNsdl => Link();
        public static string LinkNse => Link();
        public static string LinkNSEBhavCopy => Link();
        public static string LinkNseVAR => Link();
        public static string LinkOCFLearn => Link();
        public static string LinkOptionCalLearn => Link();
        public static string LinkOptonCalcDemo => Link();
        public static string LinkOrderBookPstnDemo => Link();
        public static string LinkOrderPlacementDNTPB => Link();
        public static string LinkOrderPlacementDNTPBPro => Link();
        public static string LinkOrderPlacementDNTPBText => Link();
        public static string LinkOrderPlacementNormal => Link();
        public static string LinkOTAMicrosite => Link();
        public static string LinkPenaltyInsuffMargin => Link();
        public static string LinkPreDefOrdrQtyDemo => Link();
        public static string LinkPreMark => Link();
        public static string LinkPreOpenSession => Link();
        public static string LinkPriceAlertLearn => Link();
        public static string LinkrbNewseventsDemo => Link();
        public static string LinkResearchRptCommodity => Link();
        public static string LinkResearchRptCurrency => Link();
        public static string LinkResearchRptFundamental => Link();
        public static string LinkResearchRptIPO => Link();
        public static string LinkResearchRptMutualFunds => Link();
        public static string LinkResearchRptTechnical => Link();
        public static string LinkResearchRptTopPicks => Link();
        public static string LinkRestricMargin => Link();
        public static string LinksAmiBrokerLiveTraining => Link();
        public static string LinksATCLiveTraining => Link();
        public static string LinkScannerForumInfo => Link();
        public static string LinkScores => Link();
        public static string LinkScripMargin => Link();
        public static string LinkSebi => Link();
        public static string LinkSebiMandatePOAChanges => Link();
        public static string LinkSebiPOAChangesComm => Link();
        public static string LinkShortcutDemo => Link();
        public static string LinkSnap2Exceldemo => Link();
        public static string LinkSnap2ExcelInfo => Link();
        public static string LinkSpanCalcDemo => Link();
        public static string LinkSpanCalLearn => Link();
        public static string LinkSpVideo => Link();
        public static string LinkStockInvestorEducation => Link();
        public static string LinkStockscannerLearn => Link();
        public static string LinkSubimpDocs => Link();
        public static string LinkSubimpDocsComm => Link();
        public static string LinkTermsAndCondition => Link();
        public static string LinkTermsAndConditionComm => Link();
        public static string LinkTermsAndConditionSimulator => Link();
        public static string LinkTickerDemo => Link();
        public static string LinkTickQryDEmo => Link();
        public static string LinkTradeExecutionscenarios => Link();
        public static string LinkTrdFrmMSExDemo => Link();
        public static string LinkTrdngFrmChrtsDemo => Link();
        public static string LinkTypsOfRprtDemo => Link();
        public static string LinkUsrStngsDemo => Link();
        public static string LnkContactUs => Link();
        public static string LnkIgniteATTLiveSession => Link();
        public static string LnkIgniteOTARefMaterial => Link();
        public static string LnkIgniteOTAStragReview => Link();
        public static string LnkIgniteViewRecordedClassRoom => Link();
        public static string LnkVersion => Link();
        public static string LogoffLink => Link();
        public static string MENUROLIXPORTFOLIOVAR => Link();
        public static string OnlineDisputelink => Link();
        public static string OTADownloadFileInfoLink => Link();
        public static string OtaDownloadWarningMessage => Link();
        public static string PAIindicator => Link();
        public static string PlatformImmersion => Link();
        public static string PortfolioGreek => Link();
        public static string PositionPlanner => Link();
        public static string ResearchDisclaimer => Link();
        public static string RiskDisclosusrePDF => Link();
        public static string ScripContractSuffix => Link();
        public static string TermsConditionsPDF => Link();
        public static string TrackAction => Link();
        public static string TrackMyTicket => Link();
        public static string TradeHunter => Link();
        public static string TTUpdateProcedure => Link();
        public static string TZItool => Link();
        public static string VCpp32Link => Link();
        public static string VCpp64Link => Link();
        public static string VideoScanner => Link();
        public static string WebView2RuntimeInstaller32Bit => Link();
        public static string WebView2RuntimeInstaller64Bit => Link();
        public static string WhatsNewLink => Link();

        public static string LinkMCXBhavCopy() => Link();
        public static string LinkFundTransferWithoutLogin() => Link();
        public static Uri LinkFundTransferWindow(string query) => new Uri(Link() + query);
        public static string LinkScripContract(string ticker) => Link() + ticker;
        public static string LinkScripContract_2(string path) => Link() + path;
        public static string LinkScripContract_3(string ticker) => Link() + ticker;

        /// <summary>The activation page named, its address template filled with the user type, client code and partner key.</summary>
        public static string GetTTPActivationLink(string page, string userType, string clientCode, string partnerKey) =>
            string.Format(Link(page), userType, clientCode, partnerKey);

        /// <summary>The text before, a link of linkText, and the text after, for a message's lines.</summary>
        public static Span AddHyperLink(string before, string linkText, string after)
        {
            var link = new Hyperlink(new Run(linkText));
            var span = new Span();
            span.Inlines.Add(new Run(before));
            span.Inlines.Add(link);
            span.Inlines.Add(new Run(after));
            return span;
        }

        /// <summary>Opens address in the browser; an empty address (a link not set) opens nothing.</summary>
        public static void OpenBrowserWindow(Window owner, string address, string title, string option)
        {
            if (!string.IsNullOrEmpty(address)) Process.Start(address);
        }

        public static void OpenLinkInNewWindow(Window owner, string address, string title, string option) => OpenBrowserWindow(owner, address, title, option);

        public static void OpenLinkInNewWindow(Window owner, string address, string title, string caption, string option, bool isSecure) => OpenBrowserWindow(owner, address, title, option);

        public static void OpenPageInTTDweller(Window owner, string address, string title, string option) => OpenBrowserWindow(owner, address, title, option);

        public static void OpenWebLink(Window owner, string address, string title, string option) => OpenBrowserWindow(owner, address, title, option);

        public static void OpenLink(Window owner, string title, string address) => OpenBrowserWindow(owner, address, title, OpenNewWindow);

        /// <summary>Opens the page, its address template filled with values.</summary>
        public static void OpenLinks(Window owner, string[] values, LinksPages page, string option) =>
            OpenBrowserWindow(owner, string.Format(Link(page.ToString()), values), page.ToString(), option);
    }
}
