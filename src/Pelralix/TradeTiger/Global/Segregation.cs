/*
 * Selects the product profile once per process. The static constructor runs before the first use
 * of any Segregation member and switches on Constants.AppID. It sets the link and naming values in
 * Constants, then calls one feature method to set the feature flags. Finally it prefixes
 * MessageInfo.Locked and Unlocked with the chosen product name.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class Segregation
    {
        /// <summary>
        /// Static initializers run before the static constructor body, so these false values remain
        /// for every flag a profile method does not overwrite. None of the three profiles sets
        /// IsOptionCalculatorEnabled.
        /// </summary>
        public static bool IsAllResearchEnabled = false;
        public static bool IsOptionChainEnabled = false;
        public static bool IsResearchEquityEnabled = false;
        public static bool IsResearchCommEnabled = false;
        public static bool IsOptionCalculatorEnabled = false;
        public static bool IsAllReportsEnabled = false;
        public static bool IsEquityReportEnabled = false;
        public static bool IsCommodityReportEnabled = false;
        public static bool IsSAMEnabled = false;
        public static bool IsIgniteEnabled = false;
        public static bool IsBracketTslEnabled=false;
        public static bool IsBracketEnabled = false;

        static Segregation()
        {
            try
            {
                switch (Constants.AppID)
                {
                    case Constants.AppIDs.Cash_FO:
                        {
                            Constants.LinkManipulator = "Cash_FO";
                            Constants.PelralixLinkManipulator = "Cash_FO_Pelralix";
                                                        Constants.CompanyName = "Apsoka Pro";
                            Constants.ProductName = "Apsoka Pro EQ & F&O";
                            CashFOFeatures();
                        }
                        break;
                    case Constants.AppIDs.COMM:
                        {
                            Constants.LinkManipulator = "Comm";
                            Constants.PelralixLinkManipulator = "Comm_Pelralix";
                                                        Constants.CompanyName = "Apsoka Comet Pro";
                            Constants.ProductName = "Apsoka Comet Pro";
                            CommFeatures();
                        }
                        break;
                    // AppIDs.None and any unrecognised AppID both take this profile.
                    case Constants.AppIDs.None:
                    default:
                        {
                            Constants.LinkManipulator = "Cash_FO";
                            Constants.PelralixLinkManipulator = "Cash_FO_Pelralix";
                                                        Constants.LinkManipulator = "Cash_FO";
                            Constants.CompanyName = "Apsoka Pro";
                            Constants.ProductName = "Apsoka Pro EQ & F&O";
                            DefaultFeatures();
                        }
                        break;
                }

                // This prepends exactly once, because a static constructor runs once per
                // application domain. The text already held in MessageInfo becomes the suffix.
                MessageInfo.Locked = Constants.ProductName + MessageInfo.Locked;
                MessageInfo.Unlocked = Constants.ProductName + MessageInfo.Unlocked;
            }
            catch (Exception ex)
            {
                // A throw leaves whatever flags were assigned so far and skips the message
                // prefixing. Because the exception is caught here, the type still finishes
                // initialising.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, "SEGREGATION", ex);
            }
        }
        /// <summary>
        /// Cash and F&amp;O profile, which leaves IsAllResearchEnabled, IsResearchCommEnabled and
        /// IsAllReportsEnabled at false.
        /// </summary>
        private static void CashFOFeatures()
        {
            IsOptionChainEnabled = true;
            IsResearchEquityEnabled = true;
            IsCommodityReportEnabled = false;
            IsEquityReportEnabled = true;
            IsSAMEnabled = true;
            IsIgniteEnabled = true;
            IsBracketEnabled = true;
            IsBracketTslEnabled = true;
        }

        /// <summary>
        /// Fallback profile. Unlike CashFOFeatures, it enables all research, commodity research and
        /// all reports, but it turns the equity report off.
        /// </summary>
        private static void DefaultFeatures()
        {
            IsAllResearchEnabled = true;
            IsOptionChainEnabled = true;
            IsResearchEquityEnabled = true;
            IsResearchCommEnabled = true;
            IsCommodityReportEnabled = false;
            IsAllReportsEnabled = true;
            IsEquityReportEnabled = false;
            IsSAMEnabled = true;
            IsIgniteEnabled = true;
            IsBracketEnabled = true;
            IsBracketTslEnabled = true;
        }

        /// <summary>
        /// Commodity profile, which does not assign IsAllResearchEnabled, IsResearchEquityEnabled
        /// or IsAllReportsEnabled, so they stay false.
        /// </summary>
        private static void CommFeatures()
        {
            IsOptionChainEnabled = false;
            IsResearchCommEnabled = true;
            IsCommodityReportEnabled = true;
            IsEquityReportEnabled = false;
            IsSAMEnabled = false;
            IsIgniteEnabled = false;
            IsBracketEnabled = false;
            IsBracketTslEnabled = false;
        }
    }
}
