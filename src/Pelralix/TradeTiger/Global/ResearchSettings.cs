/*
 * Holds research alert preferences on one shared instance from Reference. These cover whether
 * alerts are enabled, shown and beep, how long they last, their opacity and highlight time, and
 * one on/off field for each call category across cash, derivatives, commodity and currency.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ResearchSettings
    {
        public ResearchSettings()
        {

        }
        private static ResearchSettings researchRef = new ResearchSettings();
        public static ResearchSettings Reference
        {
            get
            {
                return researchRef;
            }
        }

        #region Member Variables
        /// <summary>
        /// Only the three flags ShowResearchAlert, EnableResearch and BeepOnResAlert start true.
        /// Every other field here has no initializer, so it starts at false or zero.
        /// </summary>
        public bool ShowResearchAlert = true;
        public int ResAlertDuration;
        public double ResAlertOpacity;
        public int ResHighlightDuration;
        public bool EnableResearch = true;
        public bool BeepOnResAlert = true;

        /// <summary>
        /// Every category flag starts false, so a new instance has all categories off until they
        /// are set.
        /// </summary>
        public bool CallIntraday;
        public bool CallMID;
        public bool CallBTST;
        public bool CallMomentum;
        public bool CallPositional;
        public bool CallAlphaDelivery;
        public bool CallDerivativeCall;
        public bool CallSmartTrade;
        public bool CallSmartTrade250;
        public bool CallSmartTrade500;
        public bool CallSmartTradeMega;
        public bool CallPremiumTechnicalView;
        public bool DerWatDerIdea;
        public bool DerWatPairTrade;
        public bool DerWatDerIdeaLinear;
        public bool CommIntraday;
        public bool CommMomentum;
        public bool CommPositional;
        public bool CommInterCommSpread;
        public bool CommDTC;
        public bool CurrPositional;
        public bool CurrDirectional;
        public bool CurrSpecialResearch;
        public bool CurrCrossCurrency;
        public bool CurrOptions;
        public bool CurrOptionsStrategy;
        public bool CurrSmartChart;
        public bool CurrIntraday;
        public bool CurrMomentum;

        public bool MWScrip;
        public bool ReportScrip;
        public bool DisableAllPopUp;

        #endregion
    }
}
