/*
 * Holds one user's application preferences as a single serializable object, with one shared
 * instance that the static accessors hand out. Most reset methods restore one settings section
 * each; General, Market Watch and Layout write both into the matching SettingsService section
 * object and into the shared instance, as separate field-by-field lists. DefaultSettings calls the
 * section resets in a fixed order under one try block. Sound choices round-trip through a private
 * list of Type_Title strings: SaveSoundSettings builds it from the checked entries of lstBeepList,
 * and LoadSoundSettings parses it back or, when it is empty, converts the older on/off sound flags
 * into checked entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows.Media;
using System.Drawing;
using System.Windows;
using Color = System.Drawing.Color;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public partial class UserSettings
    {
        /// <summary>
        /// Filled by the static initializer when the type is first used; Reference, Instance,
        /// GetInstance and GetInstances all return whatever this field holds, and DefaultSettings
        /// returns it too, so every caller of those sees the same object.
        /// </summary>
        static UserSettings reference = new UserSettings();

        /// <summary>
        /// GeneralDefaultSettings resets both this and IsDefaultLay, clearing the layout name and
        /// turning the flag off.
        /// </summary>
        public string DefaultLay = string.Empty;

        public bool IsDefaultLay = false;

        /// <summary>
        /// Has no initializer, so a new object holds 0 here until GeneralDefaultSettings sets it to
        /// 5.
        /// </summary>
        public int HeatMapUpdationInterval;

        public bool IsHeatMapSpecific = false;

        public bool? BeepOnTrade;

        public bool IndicesOnTop = false;

        public bool IsShowDPSRMsg = false;

        /// <summary>
        /// Computed on every read by appending the fixed relative part to Utility.GetBasePath()
        /// with no separator handling, so a base of X gives X/Settings/Settings.Xml and a base that
        /// already ends in a slash gives a doubled slash.
        /// </summary>
        private static string filePath
        {
            get { return Utility.GetBasePath() + "/Settings/Settings.Xml"; }
        }

        public bool? HideRibbon;
        /// <summary>
        /// Starts at 1, and GeneralDefaultSettings puts it back to 1 in both SettingsService and
        /// the shared instance.
        /// </summary>
        public int? ShowWhatsNew = 1;

        /// <summary>
        /// No initializer, so 0 on a new object; GeneralDefaultSettings sets 14400 on both targets.
        /// </summary>
        public int InactiveMinites;
        public bool IsInactiveMinitesDef = false;

        //Admin Settings
        public int? TickQryItm2Disp;

        public int? ActnWtchItm2Dip;

        public int? DOCFItm2Dip;

        public bool IsTradeConfirmWindowActive = false;
        //End of Admin Settings

        public bool? SoundOnTrade;

        /// <summary>
        /// With SoundOnTrade, this is the older on/off sound switch. LoadSoundSettings reads the
        /// pair only when no saved selection exists, turns them into a checked entry in lstBeepList
        /// and then sets both false. SoundOnTrade is nullable and is tested with == true, so null
        /// counts as off.
        /// </summary>
        public bool BeepEnable = false;

        public string SoundTitle = string.Empty;

        /// <summary>
        /// One string per saved sound choice, in the form Type_Title. SaveSoundSettings rebuilds it
        /// and LoadSoundSettings splits it on '_'. An empty list sends LoadSoundSettings down the
        /// legacy-flag path instead.
        /// </summary>
        private List<string> selectedCheckBox = new List<string>();

        /// <summary>
        /// The live sound entries. GeneralDefaultSettings and InitializeSoundBeepList replace the
        /// whole collection rather than editing it, so code still holding the previous collection
        /// object keeps seeing the old entries.
        /// </summary>
        public ObservableCollection<SoundBeepType> lstBeepList = new ObservableCollection<SoundBeepType>();

        /// <summary>
        /// InitializeSoundBeepList creates a new view model on each call, keeps it here and takes
        /// its initial sound list from it.
        /// </summary>
        private BeepTypeVM vm;

        public bool ShowNC = false;
        public bool ShowNF = false;
        public bool ShowBC = false;
        public bool ShowBF = false;
        public bool ShowMCX = false;
        public bool ShowNCDEX = false;
        public bool ShowMF = false;
        /// <summary>
        /// These three have no initializer and so are false on a new object; GeneralDefaultSettings
        /// turns ShowChart, ShowBest5Bid and ShowDisclaimer on.
        /// </summary>
        public bool ShowChart;
        public bool ShowBest5Bid;
        public bool ShowDisclaimer;
        public bool ShowStopWatch = false;
        public bool ShowAllTrades = false;
        public bool ShowMenuInMW = false;

        public bool? ShowFOTurnOverSummary;

        public bool CustID = true;

        public bool? AlertSms = true;
        public bool? AlertEmail = true;
        public bool? AlertShowPopup = true;

        public bool S2kID = false;

        public bool? IsDynCashRptEnablePB;

        /// <summary>
        /// These Color fields hold the stored colour values; the brush fields that follow are
        /// derived from them and are kept out of serialization.
        /// </summary>
        public Color UPColor;
        public Color DownColor;
        public Color BackgroundColor;
        public Color TextColor;
        public Color PivotColor;
        public Color PivotResistance1Color;
        public Color PivotResistance2Color;
        public Color PivotResistance3Color;
        public Color PivotSupport1Color;
        public Color PivotSupport2Color;
        public Color PivotSupport3Color;

        /// <summary>
        /// [NonSerialized] keeps the WPF brushes out of formatter-based serialization. A copy
        /// restored that way therefore has them null until code builds them again from the matching
        /// Color fields with Utility.GetBrush, as the reset methods do for UpColorBrush and
        /// DownColorBrush.
        /// </summary>
        [NonSerialized]
        public SolidColorBrush PivotColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotResistance1ColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotResistance2ColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotResistance3ColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotSupport1ColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotSupport2ColorBrush;
        [NonSerialized]
        public SolidColorBrush PivotSupport3ColorBrush;

        public Color DynamicDownColor;
        public Color DynamicUpColor;
        public Font DynamicTextFont;

        public Color TrackBall;

        public Font TextFont;

        /// <summary>
        /// MktDefaultSettings replaces this list with a new result from DefaultMktColumnVisibility
        /// instead of changing its items.
        /// </summary>
        public BindingList<MktWatchColumn> MktColumnCollection = new BindingList<MktWatchColumn>();

        /// <summary>
        /// Holds one entry per fund category, named after the matching Color field further down,
        /// for example ControlName "Growth". GetControlColorCollection builds it and
        /// LayOutDefaultSettings resets it.
        /// </summary>
        public List<ControlColor> ControlColorCollection = new List<ControlColor>();

        public bool GridHorzLines = false;

        public bool ShowIndicatorInMW = false;

        public bool ShowSeparateReportsWnd = false;

        public bool DoNotShowMsgOrderConfirmation = false;

        public bool IsPrintOnBottomMsgBoard = false;

        /// <summary>
        /// Used to decide whether print on bottom msg board property exist in the value not
        /// </summary>
        public bool? IsPrintOnBottomMsgBoardExistInFile = null;

        public Color ReportMainColor1;
        public Color ReportMainColor2;
        public Color ReportSubColor1;
        public Color ReportSubColor2;

        public bool MenuInMW = false;

        public string OrderKey1, OrderKey2, OrderKey3;
        public int OrderCashQty1, OrderCashQty2, OrderCashQty3;
        public int OrderDerLot1, OrderDerLot2, OrderDerLot3;

        public string DefaultLayoutFile;
        public string DefaultTemplate;

        /// <summary>
        /// The default values appear in two places: the assignments in LayOutDefaultSettings and
        /// the table in GetControlColorCollection. A changed default has to be edited in both, or
        /// after a reset a Color field and its ControlColor brush show different colours.
        /// </summary>
        public Color OpenEnded;
        public Color CloseEnded;
        public Color Growth;
        public Color IncomeDividend;
        public Color Debt;
        public Color Equity;
        public Color EquityDebt;
        public Color Gilt;
        public Color FMP;
        public Color Taxplanning;
        public Color ShortTerm;
        public Color Sector;
        public Color Diversified;
        public Color Index;
        public Color MIP;
        public Color MoneyMarket;
        public Color FundofFunds;

        // For Messages

        public bool ShowTaskBar = false;

        public bool IsAdvanceOrderEnabled = false;
        public bool IsPreOrderEnabled = false;
        public bool IsAdminOrderEnabled = false;
        public bool AutoSignInMessenger;
        public bool MsgrAlwaysOnTop;

        // For Annoncement
        public bool DynamicRep = false;

        //Close Layout
        public bool CashLmt = false;
        public bool CommLmt = false;
        public bool CurrLmt = false;
        public bool CashOps = false;
        public bool FnoOps = false;
        public bool CommOps = false;
        public bool CurrOps = false;
        public bool CashMtm = false;
        public bool FnoMtm = false;
        public bool CommMtm = false;
        public bool CurrMtm = false;
        public bool CashBPl = false;
        public bool FnoBpl = false;
        public bool CommBpl = false;
        public bool CurrBpl = false;

        /// <summary>
        /// Each Visible flag pairs with the Index field just below it. ApplyCloseLayoutDefaults
        /// resets all four pairs to hidden at index 0.
        /// </summary>
        public bool cashVisible = false;
        public int cashIndex;

        public bool FnoVisible = false;
        public int FnoIndex;

        public bool CommVisible = false;
        public int CommIndex;

        public bool CurrVisible = false;
        public int CurrIndex;

        public bool AN_ViewbyTime = false;
        public bool AN_ViewbyPer = false;

        public bool FNA_ViewbyTime = false;
        public bool FNA_ViewbyPer = false;

        public bool AN_Sortorder = false;

        public bool FNA_Sortorder = false;

        public Color ANUPColor;
        public Color ANDownColor;
        public Color ANBackgroundColor;
        public Color ANTextColor;
        public Font ANTextFont;

        //Addedd new for color
        [NonSerialized]
        public System.Windows.Media.Brush ANDownColorBrush;
        [NonSerialized]
        public System.Windows.Media.Brush ANUpColorBrush;
        [NonSerialized]
        public System.Windows.Media.Brush UpColorBrush;
        [NonSerialized]
        public System.Windows.Media.Brush DownColorBrush;

        [NonSerialized]
        public System.Windows.Media.Brush DynamicUpColorBrush;
        [NonSerialized]
        public System.Windows.Media.Brush DynamicDownColorBrush;
        public Color UPDynaColor;
        public Color DownDynaColor;
        public Font TextDynFont;

        public string HotlistAutoRefresh;

        /// <summary>
        /// No initializers, so a fresh object has a duration of 0 and an opacity of 0 until
        /// ResearchDefaultSettings sets 40, 1 and 10.
        /// </summary>
        public int ResAlertDuration;
        public double ResAlertOpacity;
        public int ResHighlightDuration;

        //Call Tab Grid Columns
        public bool CallIntraday = false;
        public bool CallMID = false;
        public bool CallBTST = false;
        public bool CallMomentum = false;
        public bool CallPositional = false;
        public bool CallAlphaDelivery = false;
        public bool CallDerivativeCall = false;
        public bool CallSmartTrade = false;
        public bool CallSmartTrade250 = false;
        public bool CallSmartTrade500 = false;
        public bool CallSmartTradeMega = false;
        public bool CallPremiumTechnicalView = false;

        //Der Watch Grid Columns
        public bool DerWatDerIdea = false;
        public bool DerWatPairTrade = false;
        public bool DerWatDerIdeaLinear = false;

        //commodity Tab Grid Columns
        public bool CommIntraday = false;
        public bool CommMomentum = false;
        public bool CommPositional = false;
        public bool CommInterCommSpread = false;
        public bool CommDTC = false;

        //Currency Tab Grid Columns
        public bool CurrPositional = false;
        public bool CurrDirectional = false;
        public bool CurrSpecialResearch = false;
        public bool CurrCrossCurrency = false;
        public bool CurrOptions = false;
        public bool CurrOptionsStrategy = false;
        public bool CurrSmartChart = false;
        public bool CurrIntraday = false;
        public bool CurrMomentum = false;

        public bool? isRptActive = true;
        public bool MWScrip = false;
        public bool ReportScrip = false;
        public bool DisableAllPopUp = false;

        /// <summary>
        /// This is a decimal. GeneralDefaultSettings resets it to 20 in both SettingsService and
        /// the shared instance, together with the nullable layout flag below.
        /// </summary>
        public decimal optionChainRange;
        public bool? IsNewOptionChainLayout;

        public bool ShowResearchAlert = true;
        public bool EnableResearch = true;
        public bool BeepOnResAlert = true;
        /// <summary>
        /// Null is both the starting value and the value ApplyNewsnEventsDefaults restores, so the
        /// reset never gives this a number.
        /// </summary>
        public int? NwsPopupDuration = null;

        public bool EnableNwsPopup = true;
        public bool BeepOnNwsAlert = true;

        public bool? EnableEventTimer = false;
        public bool? NewsLinkInSingleBrow = true;
        public bool? IsHeckylDataOnLogIn = true;

        [NonSerialized]
        public bool logInData = false; // no need in save

        public int IgAlertDuration;
        public double IgAlertOpacity;
        public bool IsBeepOnIgAlert = true;
        public bool isDisabledAllPopUp = false;
        public bool isDisabledXltPopUp = false;
        public bool isDisabledXltOptionPopUp = false;
        public bool isDisabledTradeHunterPopUp = false;
        public bool isIgniteCall = false;
        public bool isIcIntraday = false;
        public bool isIcInNse = false;
        public bool isIcInBse = false;
        public bool isIcInNsefo = false;
        public bool isIcInMcxfo = false;
        public bool isIcInNcdxfo = false;
        public bool isIcInNseCurr = false;
        public bool isIcInMcxCurr = false;
        public bool isIcSwing = false;
        public bool isIcSwNse = false;
        public bool isIcSwBse = false;
        public bool isIcSwNsefo = false;
        public bool isIcSwMcxfo = false;
        public bool isIcSwNcdxfo = false;
        public bool isIcSwNseCurr = false;
        public bool isIcSwMcxCurr = false;
        public bool isIpPos = false;
        public bool isIpNse = false;
        public bool isIpBse = false;
        public bool isIpNsefo = false;
        public bool isIpMcxfo = false;
        public bool isIpNcdxfo = false;
        public bool isIpNseCurr = false;
        public bool isIpMcxCurr = false;
        public bool isIcMonthly = false;
        public bool isMoNse = false;
        public bool isMoBse = false;
        public bool isMoNsefo = false;
        public bool isMoMcxfo = false;
        public bool isMoNcdxfo = false;
        public bool isMoNseCurr = false;
        public bool isMoMcxCurr = false;

        public bool isIgniteLevel = false;
        public bool isIlIntraday = false;
        public bool isIlInNse = false;
        public bool isIlInBse = false;
        public bool isIlInNsefo = false;
        public bool isIlInMcxfo = false;
        public bool isIlInNcdxfo = false;
        public bool isIlInNseCurr = false;
        public bool isIlInMcxCurr = false;
        public bool isIlSwing = false;
        public bool isIlSwNse = false;
        public bool isIlSwBse = false;
        public bool isIlSwNsefo = false;
        public bool isIlSwMcxfo = false;
        public bool isIlSwNcdxfo = false;
        public bool isIlSwNseCurr = false;
        public bool isIlSwMcxCurr = false;
        public bool isIpPos1 = false;
        public bool isIpNse1 = false;
        public bool isIpBse1 = false;
        public bool isIpNsefo1 = false;
        public bool isIpMcxfo1 = false;
        public bool isIpNcdxfo1 = false;
        public bool isIpNseCurr1 = false;
        public bool isIpMcxCurr1 = false;

        //Migration release (Validating to stop Settings to override on every start up) ---Start---
        public static bool isGeneralSaved = false;

        public static bool isResearchSaved = false;

        public static bool isDynamicRepSaved = false;

        public static bool isAlertSaved = false;

        public static bool isIgniteSaved = false;

        public static bool isShorcutsSaved = false;

        public static bool isMktSaved = false;

        public static bool isLayOutSaved = false;

        public static bool isAdminSaved = false;

        public static bool isNewsNEventsSaved = false;
        //Migration release --End--
        public bool IsShowDerExpiryType;
        public bool IsOptimisedConfirmation;
        /// <summary>
        /// Starts at 1. GeneralDefaultSettings keeps 1 and turns IsOptimisedConfirmation on only
        /// when Constants.MyUser is PowerBroker; otherwise it sets 0 and turns it off.
        /// </summary>
        public short OptimisedConfirmationInSecs = 1;
        public bool IsMsgScrollToEnd;
        public List<ShortCuts> ShortCutsColleciton = new List<ShortCuts>();
        
        public BindingList<DynamicReport> dynamicItems = new BindingList<DynamicReport>();

        public Dictionary<string, bool> dicDisclaimer = new Dictionary<string, bool>();
        public string Version;

        /// <summary>
        /// Leaves every field at its initializer value. Defaults that depend on the user type are
        /// applied by GeneralDefaultSettings, not here.
        /// </summary>
        public UserSettings()
        {

        }

        /// <summary>
        /// Reference, Instance, GetInstance() and GetInstances() are interchangeable; each returns
        /// the object stored in the static field.
        /// </summary>
        static public UserSettings Reference
        {
            get
            {
                return reference;
            }
        }
        public static UserSettings Instance { get { return reference; } }
        public static UserSettings GetInstance() { return reference; }
        public static UserSettings GetInstances() { return reference; }

        /// <summary>
        /// Runs the section resets in this order inside one try block, so an exception in any step
        /// skips every later step. The method still returns normally. The return value is the
        /// shared instance even when the method is called on another object. The General, Market
        /// Watch and Layout resets write to SettingsService and to the shared instance, not to this
        /// object unless it is the shared one.
        /// </summary>
        public UserSettings DefaultSettings()
        {
            try
            {
                this.GeneralDefaultSettings();
                this.ApplySettingsDefaults();
                this.ApplyCloseLayoutDefaults();
                this.DynamicRepDefaultSettings();
                this.AlertToTradeDefaultSettings();
                this.LayOutDefaultSettings();
                this.MktDefaultSettings();
                this.AdminDefaultSettings();
                this.ApplyNewsnEventsDefaults();
                this.ResearchDefaultSettings();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the settings keep whatever the steps
                // before the failure wrote.
                GeneralEvents.Reference.PublishTTLog(this, Utility.GetExceptionMsg(ex));
            }
            return UserSettings.Reference;
        }

        #region Default Settings
        /// <summary>
        /// This method is used for defined the defaul settings in General Dialog Box.
        /// </summary>
        public void GeneralDefaultSettings()
        {
            // This first block writes the General section object in SettingsService, and the block
            // further down writes the shared instance. The two are separate lists, so a new
            // General setting needs a line in each.
            SettingsService.GeneralSettings.DefaultLay = string.Empty;
            SettingsService.GeneralSettings.IsDefaultLay = false;
            SettingsService.GeneralSettings.IndicesOnTop = false;
            SettingsService.GeneralSettings.HideRibbon = true;
            SettingsService.GeneralSettings.ShowWhatsNew = 1;
            SettingsService.GeneralSettings.TickQryItm2Disp = 200;
            SettingsService.GeneralSettings.BeepOnTrade = false;
            SettingsService.GeneralSettings.ShowTaskBar = false;
            SettingsService.GeneralSettings.ShowMenuInMW = false;
            SettingsService.GeneralSettings.IsHeatMapSpecific = false;
            SettingsService.GeneralSettings.HeatMapUpdationInterval = 5;
            SettingsService.GeneralSettings.ShowDisclaimer = true;
            SettingsService.GeneralSettings.InactiveMinites = 14400;
            SettingsService.GeneralSettings.IsInactiveMinitesDef = false;
            SettingsService.GeneralSettings.ShowChart = true;
            SettingsService.GeneralSettings.ShowBest5Bid = true;
            SettingsService.GeneralSettings.GridHorzLines = false;
            SettingsService.GeneralSettings.IsDefaultLay = false;

            SettingsService.GeneralSettings.optionChainRange = 20;
            SettingsService.GeneralSettings.IsNewOptionChainLayout = true;

            SettingsService.GeneralSettings.isRptActive = true;

            // Two different checks pick user-specific defaults here. Constants.MyUser decides the
            // optimised-confirmation pair, and UserInfo.UserType decides IsPrintOnBottomMsgBoard.
            // For example, when MyUser is PowerBroker the pair becomes 1 and true; when it is not,
            // 0 and false.
            if (Constants.MyUser == Constants.User.PowerBroker)
            {
                SettingsService.GeneralSettings.OptimisedConfirmationInSecs = 1;
                SettingsService.GeneralSettings.IsOptimisedConfirmation = true;
            }
            else
            {
                SettingsService.GeneralSettings.OptimisedConfirmationInSecs = 0;
                SettingsService.GeneralSettings.IsOptimisedConfirmation = false;
            }
            SettingsService.GeneralSettings.IsMsgScrollToEnd = false;

            SettingsService.GeneralSettings.DOCFItm2Dip = 5000;
            SettingsService.GeneralSettings.IsTradeConfirmWindowActive = false;
            SettingsService.GeneralSettings.ShowIndicatorInMW = false;
            SettingsService.GeneralSettings.ShowSeparateReportsWnd = false;
            SettingsService.GeneralSettings.SoundOnTrade = false;
            SettingsService.GeneralSettings.SoundTitle = string.Empty;
            SettingsService.GeneralSettings.BeepEnable = false;
            // GetBeepTypeInitialized builds a new collection on each call, so SettingsService here
            // and the shared instance at the end of this method get separate lists, each with both
            // entries unchecked.
            SettingsService.GeneralSettings.lstSoundBeeptype = GetBeepTypeInitialized();
            SettingsService.GeneralSettings.IsShowDerExpiryType = false;
            SettingsService.GeneralSettings.DoNotShowMsgOrderConfirmation = false;

            if (UserInfo.UserType == Constants.UserType.PowerBroker)
                SettingsService.GeneralSettings.IsPrintOnBottomMsgBoard = true;
            else
                SettingsService.GeneralSettings.IsPrintOnBottomMsgBoard = false;

            /*************************************************************************/
            reference.DefaultLay = string.Empty;
            // From here the same General reset is applied to the shared instance, which is the
            // object DefaultSettings returns; this block also sets ActnWtchItm2Dip.
            reference.IsDefaultLay = false;
            reference.IndicesOnTop = false;
            reference.HideRibbon = true;
            reference.ShowWhatsNew = 1;
            reference.ActnWtchItm2Dip = 200;
            reference.DOCFItm2Dip = 5000;
            reference.TickQryItm2Disp = 200;
            reference.BeepOnTrade = false;
            reference.ShowTaskBar = false;
            reference.ShowMenuInMW = false;
            reference.IsHeatMapSpecific = false;
            reference.HeatMapUpdationInterval = 5;
            reference.ShowDisclaimer = true;
            reference.InactiveMinites = 14400;
            reference.IsInactiveMinitesDef = true;
            reference.ShowChart = true;
            reference.ShowBest5Bid = true;
            reference.GridHorzLines = false;
            reference.IsDefaultLay = false;

            reference.optionChainRange = 20;
            reference.IsNewOptionChainLayout = true;

            reference.isRptActive = true;

            reference.SoundOnTrade = false;
            reference.SoundTitle = string.Empty;
            reference.BeepEnable = false;
            reference.IsShowDerExpiryType = false;

            if (Constants.MyUser == Constants.User.PowerBroker)
            {
                reference.OptimisedConfirmationInSecs = 1;
                reference.IsOptimisedConfirmation = true;
            }
            else
            {
                reference.OptimisedConfirmationInSecs = 0;
                reference.IsOptimisedConfirmation = false;
            }

            reference.IsMsgScrollToEnd = false;

            reference.IsTradeConfirmWindowActive = false;
            reference.ShowIndicatorInMW = false;
            reference.ShowSeparateReportsWnd = false;

            reference.DoNotShowMsgOrderConfirmation = false;

            // Replaces the shared sound list with a fresh, unchecked one. LoadSoundSettings later
            // checks entries in it from saved selections or from the legacy flags.
            reference.lstBeepList = GetBeepTypeInitialized();
        }
        /// <summary>
        /// Initializes the sound beep list types
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<SoundBeepType> InitializeSoundBeepList()
        {
            // lstBeepList is set to null before the view model's list is fetched. If
            // GetBeepTypeInitialized throws, the method logs the error and returns null. If the
            // BeepTypeVM constructor throws first, the previous list is kept and returned.
            try
            {
                vm = new BeepTypeVM();
                lstBeepList = null;
                lstBeepList = vm.GetBeepTypeInitialized();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishTTLog(this, Utility.GetExceptionMsg(ex));
            }
            return lstBeepList;
        }
        /// <summary>
        /// Loads sound settings from settings service
        /// </summary>
        /// <param name="soundtitle"></param>
        public void LoadSoundSettings(string soundtitle = null)
        {
            try
            {
                if (selectedCheckBox != null && selectedCheckBox.Count != 0)//for new users subscribe recieve popup as well as new order is beep = default
                {
                    // Each saved string is split on '_'. Part 0 selects an entry by Type, and part
                    // 1, joined with part 2 when there is one, becomes its Title; any further
                    // parts are dropped. For example, "T_a" gives Title "a", while "T_a_b" and
                    // "T_a_b_c" both give "a_b". An entry whose type matches but that has no '_'
                    // throws when part 1 is read; the catch logs it and later strings are not
                    // applied.
                    for (int i = 0; i < selectedCheckBox.Count; i++)
                    {
                        string[] temp = selectedCheckBox[i].Split('_');
                        foreach (var sound in lstBeepList)
                        {
                            // This loop checks entries but never unchecks them, so an entry that
                            // is already checked stays checked even if no saved string names it.
                            if (sound.Type == temp[0])
                            {
                                sound.IsChecked = true;
                                if (temp.Length > 2 && temp[2] != null)
                                {
                                    // The break leaves the inner loop at the first entry with a
                                    // matching Type, so if a Type appears twice in lstBeepList
                                    // only its first entry gets the title.
                                    sound.Title = $"{temp[1]}_{temp[2]}"; break;
                                }
                                else
                                {
                                    sound.Title = temp[1]; break;
                                }
                            }
                        }
                    }
                    // Makes this object's list the shared instance's list; when this object is the
                    // shared instance, the assignment changes nothing.
                    reference.lstBeepList = lstBeepList;
                }
                else
                {
                    if (BeepEnable == true || SoundOnTrade == true) //for old users beep and soune no need to again and again selection
                    {
                        // Takes the first entry, which GetBeepTypeInitialized makes the Placed
                        // one; an empty list gives null and the next line throws into the catch.
                        // The Own title goes only to a Placed entry with BeepEnable set. Otherwise
                        // a non-empty soundtitle becomes "Shr" plus that title, so "x" gives
                        // "Shrx". With neither, the Title is left unchanged.
                        var item = lstBeepList.FirstOrDefault();
                        item.IsChecked = true;
                        if (item.Type == Constants.SoundType.Placed && BeepEnable)
                            item.Title = Constants.SoundBeepTitles.Own;
                        else if (!string.IsNullOrEmpty(soundtitle))
                            item.Title = $"Shr{soundtitle}";
                        // Clearing both flags means this conversion does not run again on later
                        // loads of this object, even if nothing was saved in between.
                        BeepEnable = false;
                        SoundOnTrade = false;
                    }

                    // Runs independently of the block above. With BeepOnResAlert set, the first
                    // Research entry is checked and titled Own, and the flag is cleared. If there
                    // is no Research entry, resLst[0] throws and the catch logs it.
                    if (BeepOnResAlert)
                    {
                        var resLst = lstBeepList.Where(m => m.Type == Constants.SoundType.Research).ToList();
                        resLst[0].IsChecked = true;
                        resLst[0].Title = Constants.SoundBeepTitles.Own;
                        BeepOnResAlert = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishTTLog(this, Utility.GetExceptionMsg(ex));
            }
}
        /// <summary>
        /// Saves sound settings to settingsservice
        /// </summary>
        public void SaveSoundSettings()
        {
            try
            {

                // The list is cleared first so it holds only the current choices. If lstBeepList
                // is null or nothing in it is checked, the list stays empty and SettingsService is
                // not updated, so it keeps its previous selection.
                selectedCheckBox.Clear();
                if (lstBeepList != null)
                {
                    if (lstBeepList.Cast<SoundBeepType>().Any(m => m.IsChecked))
                    {
                        foreach (var soundBeepType in lstBeepList)
                        {
                            if (soundBeepType.IsChecked)
                            {
                                if (!string.IsNullOrEmpty(soundBeepType.Title))
                                {
                                    // Unchecked entries and checked entries with an empty Title
                                    // are left out. A stored string is Type, '_', Title, which
                                    // LoadSoundSettings splits back. A title with one underscore
                                    // survives the round trip, but text after a second underscore
                                    // is lost.
                                    selectedCheckBox.Add($"{soundBeepType.Type}_{soundBeepType.Title}");
                                }
                            }
                        }
                        // This is reached whenever at least one entry is checked. If every checked
                        // entry was skipped for an empty Title, an empty list is assigned.
                        SettingsService.GeneralSettings.selectedCheckBox_General = selectedCheckBox;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishTTLog(this, Utility.GetExceptionMsg(ex));
            }
        }
        /// <summary>
        /// This method is used for defined the defaul settings in Marketwatch Dialog Box.
        /// </summary>
        public void MktDefaultSettings()
        {
            // The Market Watch colours are set before the two brush lines because those lines read
            // channels back from the colour fields. Each System.Drawing colour is turned into a
            // WPF colour channel by channel before Utility.GetBrush is called.
            SettingsService.MarketWatchSettings.UPColor = Constants.DefaultColor.GetUpDefaultColor();
            SettingsService.MarketWatchSettings.DownColor = Constants.DefaultColor.GetDownDefaultColor();
            SettingsService.MarketWatchSettings.BackgroundColor = Constants.DefaultColor.GetBackDefaultColor();
            SettingsService.MarketWatchSettings.TextColor = Color.White;
            SettingsService.MarketWatchSettings.TextFont = Utility.GetFont(Constants.CommonConstants.DefaultFont, 11f, System.Drawing.FontStyle.Regular);
            SettingsService.MarketWatchSettings.UpColorBrush = Utility.GetBrush(System.Windows.Media.Color.FromArgb(SettingsService.MarketWatchSettings.UPColor.A, SettingsService.MarketWatchSettings.UPColor.R, UPColor.G, SettingsService.MarketWatchSettings.UPColor.B));
            SettingsService.MarketWatchSettings.DownColorBrush = Utility.GetBrush(System.Windows.Media.Color.FromArgb(SettingsService.MarketWatchSettings.DownColor.A, DownColor.R, SettingsService.MarketWatchSettings.DownColor.G, SettingsService.MarketWatchSettings.DownColor.B));

            // DefaultMktColumnVisibility is called once for each target rather than assigning one
            // result to both.
            reference.MktColumnCollection = DefaultMktColumnVisibility();
            SettingsService.MarketWatchSettings.MktColumnCollection = DefaultMktColumnVisibility();
        }
        /// <summary>
        /// This method is used for defined the defaul settings in Layout Dialog Box.
        /// </summary>
        public void LayOutDefaultSettings()
        {
            // The fund-category colours are written three ways: into SettingsService's Layout
            // section, into the shared instance's Color fields below, and as ControlColor brushes
            // from GetControlColorCollection. The values must match in all three. Color.FromArgb
            // with three arguments is fully opaque, so Growth is alpha 255, red 192, green 192,
            // blue 255.
            SettingsService.LayoutSettings.ControlColorCollection = GetControlColorCollection();
            SettingsService.LayoutSettings.OpenEnded = Color.LightYellow;
            SettingsService.LayoutSettings.CloseEnded = Color.LightGray;
            SettingsService.LayoutSettings.Growth = Color.FromArgb(192, 192, 255);
            SettingsService.LayoutSettings.IncomeDividend = Color.FromArgb(192, 192, 0);
            SettingsService.LayoutSettings.Debt = Color.FromArgb(255, 128, 0);
            SettingsService.LayoutSettings.Equity = Color.Lime;
            SettingsService.LayoutSettings.EquityDebt = Color.White;
            SettingsService.LayoutSettings.Gilt = Color.FromArgb(128, 128, 255);
            SettingsService.LayoutSettings.FundofFunds = Color.LightCoral;
            SettingsService.LayoutSettings.MoneyMarket = Color.FromArgb(128, 64, 64);
            SettingsService.LayoutSettings.FMP = Color.FromArgb(255, 255, 192);
            SettingsService.LayoutSettings.Taxplanning = Color.FromArgb(0, 192, 0);
            SettingsService.LayoutSettings.ShortTerm = Color.FromArgb(255, 224, 192);
            SettingsService.LayoutSettings.Diversified = Color.DarkOliveGreen;
            SettingsService.LayoutSettings.Sector = Color.FromArgb(255, 192, 128);
            SettingsService.LayoutSettings.MIP = Color.DarkGray;
            SettingsService.LayoutSettings.Index = Color.DarkSalmon;

            // The shared instance also gets its up, down, background and text colours and its font
            // here, with brushes built from its own fields. So this method restores them for the
            // shared instance even when MktDefaultSettings is not called.
            reference.UPColor = Constants.DefaultColor.GetUpDefaultColor();
            reference.ControlColorCollection = GetControlColorCollection();
            // This must follow the UPColor assignment because it reads that field's channels; in
            // the same way, the DownColorBrush line must follow DownColor.
            reference.UpColorBrush = Utility.GetBrush(System.Windows.Media.Color.FromArgb(reference.UPColor.A, reference.UPColor.R, reference.UPColor.G, reference.UPColor.B));
            reference.DownColor = Constants.DefaultColor.GetDownDefaultColor();
            reference.DownColorBrush = Utility.GetBrush(System.Windows.Media.Color.FromArgb(reference.DownColor.A, reference.DownColor.R, reference.DownColor.G, reference.DownColor.B));
            reference.BackgroundColor = Constants.DefaultColor.GetBackDefaultColor();
            reference.TextColor = Color.White;
            reference.TextFont = Utility.GetFont(Constants.CommonConstants.DefaultFont, 11f, System.Drawing.FontStyle.Regular);
            reference.OpenEnded = Color.LightYellow;
            reference.CloseEnded = Color.LightGray;
            reference.Growth = Color.FromArgb(192, 192, 255);
            reference.IncomeDividend = Color.FromArgb(192, 192, 0);
            reference.Debt = Color.FromArgb(255, 128, 0);
            reference.Equity = Color.Lime;
            reference.EquityDebt = Color.White;
            reference.Gilt = Color.FromArgb(128, 128, 255);
            reference.FundofFunds = Color.LightCoral;
            reference.MoneyMarket = Color.FromArgb(128, 64, 64);
            reference.FMP = Color.FromArgb(255, 255, 192);
            reference.Taxplanning = Color.FromArgb(0, 192, 0);
            reference.ShortTerm = Color.FromArgb(255, 224, 192);
            reference.Diversified = Color.DarkOliveGreen;
            reference.Sector = Color.FromArgb(255, 192, 128);
            reference.MIP = Color.DarkGray;
            reference.Index = Color.DarkSalmon;
        }

        /// <summary>
        /// This method is used for defined the defaul settings in Research Dialog Box.
        /// </summary>
        public void ResearchDefaultSettings()
        {
            // Writes only the shared instance, not SettingsService; UserSettings.Reference and
            // reference name the same object. The research alert values reset to duration 40,
            // opacity 1 and highlight 10.
            UserSettings.Reference.ResAlertDuration = 40;
            UserSettings.Reference.ResAlertOpacity = 1;
            UserSettings.Reference.ResHighlightDuration = 10;

            //Call Tab Grid Columns
            UserSettings.Reference.CallBTST = false;
            UserSettings.Reference.CallDerivativeCall = false;
            UserSettings.Reference.CallIntraday = false;
            UserSettings.Reference.CallMID = false;
            UserSettings.Reference.CallMomentum = false;
            UserSettings.Reference.CallPositional = false;
            UserSettings.Reference.CallAlphaDelivery = false;
            UserSettings.Reference.CallPremiumTechnicalView = false;
            UserSettings.Reference.CallSmartTrade = false;
            UserSettings.Reference.CallSmartTrade250 = false;
            UserSettings.Reference.CallSmartTrade500 = false;
            UserSettings.Reference.CallSmartTradeMega = false;

            //Der Watch Grid Columns
            UserSettings.Reference.DerWatDerIdea = false;
            UserSettings.Reference.DerWatPairTrade = false;
            UserSettings.Reference.DerWatDerIdeaLinear = false;

            //commodity Tab Grid Columns
            UserSettings.Reference.CommInterCommSpread = false;
            UserSettings.Reference.CommIntraday = false;
            UserSettings.Reference.CommMomentum = false;
            UserSettings.Reference.CommDTC = false;
            UserSettings.Reference.CommPositional = false;

            UserSettings.Reference.MWScrip = false;
            UserSettings.Reference.ReportScrip = false;
            UserSettings.Reference.DisableAllPopUp = false;
            UserSettings.Reference.ShowResearchAlert = true;
            UserSettings.Reference.EnableResearch = true;
            // Setting BeepOnResAlert back to true means the next LoadSoundSettings that finds no
            // saved selection checks the Research sound again and then clears the flag.
            UserSettings.Reference.BeepOnResAlert = true;

            //Currency Tab Grid Columns
            UserSettings.Reference.CurrPositional = false;
            UserSettings.Reference.CurrDirectional = false;
            UserSettings.Reference.CurrSpecialResearch = false;
            UserSettings.Reference.CurrCrossCurrency = false;
            UserSettings.Reference.CurrOptions = false;
            UserSettings.Reference.CurrOptionsStrategy = false;
            UserSettings.Reference.CurrSmartChart = false;
            UserSettings.Reference.CurrIntraday = false;
            UserSettings.Reference.CurrMomentum = false;

            reference.ResAlertDuration = 40;
            reference.ResAlertOpacity = 1;
            reference.ResHighlightDuration = 10;

            //Call Tab Grid Columns
            reference.CallBTST = false;
            reference.CallDerivativeCall = false;
            reference.CallIntraday = false;
            reference.CallMID = false;
            reference.CallMomentum = false;
            reference.CallPositional = false;
            reference.CallAlphaDelivery = false;
            reference.CallPremiumTechnicalView = false;
            reference.CallSmartTrade = false;
            reference.CallSmartTrade250 = false;
            reference.CallSmartTrade500 = false;
            reference.CallSmartTradeMega = false;

            //Der Watch Grid Columns
            reference.DerWatDerIdea = false;
            reference.DerWatPairTrade = false;
            reference.DerWatDerIdeaLinear = false;

            //commodity Tab Grid Columns
            reference.CommInterCommSpread = false;
            reference.CommIntraday = false;
            reference.CommMomentum = false;
            reference.CommDTC = false;
            reference.CommPositional = false;

            reference.MWScrip = false;
            reference.ReportScrip = false;
            reference.DisableAllPopUp = false;
            reference.ShowResearchAlert = true;
            reference.EnableResearch = true;
            reference.BeepOnResAlert = true;

            //Currency Tab Grid Columns
            reference.CurrPositional = false;
            reference.CurrDirectional = false;
            reference.CurrSpecialResearch = false;
            reference.CurrCrossCurrency = false;
            reference.CurrOptions = false;
            reference.CurrOptionsStrategy = false;
            reference.CurrSmartChart = false;
            reference.CurrIntraday = false;
            reference.CurrMomentum = false;
        }
        /// <summary>
        /// Resets the shortcut and Ignite sections, the two sections with saved flags
        /// (isShorcutsSaved, isIgniteSaved) that no other default call covers.
        /// </summary>
        public void ApplySettingsDefaults()
        {
            this.ShorCutsDefaultSettings();
            this.IgniteDefaultSettings();
        }

        /// <summary>
        /// Resets the Close Layout section (which report parts are shown, and where) to the values
        /// its fields start with; the limit, position, MTM and P&amp;L flags are reset by
        /// DynamicRepDefaultSettings.
        /// </summary>
        public void ApplyCloseLayoutDefaults()
        {
            // Iterating over both this object and the shared instance resets the caller's own
            // object as well. When they are the same object, the second pass just repeats the same
            // assignments. The chained assignments set all four flags false and all four indexes
            // to 0.
            foreach (UserSettings settings in new[] { this, reference })
            {
                settings.cashVisible = settings.FnoVisible = settings.CommVisible = settings.CurrVisible = false;
                settings.cashIndex = settings.FnoIndex = settings.CommIndex = settings.CurrIndex = 0;
            }
        }

        /// <summary>
        /// Resets the News and Events section to the values its fields start with.
        /// </summary>
        public void ApplyNewsnEventsDefaults()
        {
            // Same two-object pass as ApplyCloseLayoutDefaults. Every value here matches the
            // field's own initializer, so a reset object matches a newly constructed one in this
            // section.
            foreach (UserSettings settings in new[] { this, reference })
            {
                settings.NwsPopupDuration = null;
                settings.EnableNwsPopup = true;
                settings.BeepOnNwsAlert = true;
                settings.EnableEventTimer = false;
                settings.NewsLinkInSingleBrow = true;
                settings.IsHeckylDataOnLogIn = true;
            }
        }

        /// <summary>
        /// A fresh sound list: one unselected entry for each sound type (order placed, research
        /// alert), the Placed entry first as LoadSoundSettings expects.
        /// </summary>
        public ObservableCollection<SoundBeepType> GetBeepTypeInitialized()
        {
            // A new collection is built on every call, so no two callers share entries. Title is
            // left unset, and SaveSoundSettings skips a checked entry until it has a non-empty
            // Title.
            return new ObservableCollection<SoundBeepType>
            {
                new SoundBeepType { Type = Constants.SoundType.Placed, IsChecked = false },
                new SoundBeepType { Type = Constants.SoundType.Research, IsChecked = false }
            };
        }

        /// <summary>
        /// The layout's fund-category colours, one ControlColor a category (named by its field),
        /// with the same defaults LayOutDefaultSettings gives the Color fields.
        /// </summary>
        public List<ControlColor> GetControlColorCollection()
        {
            // The keys come from nameof, so each is exactly the field's name, for example
            // "Growth", and follows the field if it is renamed. Adding the same key twice throws
            // ArgumentException when the dictionary is built.
            var defaults = new Dictionary<string, Color>
            {
                { nameof(OpenEnded), Color.LightYellow }, { nameof(CloseEnded), Color.LightGray },
                { nameof(Growth), Color.FromArgb(192, 192, 255) }, { nameof(IncomeDividend), Color.FromArgb(192, 192, 0) },
                { nameof(Debt), Color.FromArgb(255, 128, 0) }, { nameof(Equity), Color.Lime },
                { nameof(EquityDebt), Color.White }, { nameof(Gilt), Color.FromArgb(128, 128, 255) },
                { nameof(FundofFunds), Color.LightCoral }, { nameof(MoneyMarket), Color.FromArgb(128, 64, 64) },
                { nameof(FMP), Color.FromArgb(255, 255, 192) }, { nameof(Taxplanning), Color.FromArgb(0, 192, 0) },
                { nameof(ShortTerm), Color.FromArgb(255, 224, 192) }, { nameof(Diversified), Color.DarkOliveGreen },
                { nameof(Sector), Color.FromArgb(255, 192, 128) }, { nameof(MIP), Color.DarkGray }, { nameof(Index), Color.DarkSalmon }
            };
            // Each colour becomes a WPF brush by copying its four channels. For example, the
            // Growth entry gets ControlName "Growth" and a brush with alpha 255, red 192, green
            // 192 and blue 255. A new list is returned on each call.
            return defaults.Select(d => new ControlColor { ControlName = d.Key, BackColor = Utility.GetBrush(System.Windows.Media.Color.FromArgb(d.Value.A, d.Value.R, d.Value.G, d.Value.B)) }).ToList();
        }
        #endregion
    }
}
