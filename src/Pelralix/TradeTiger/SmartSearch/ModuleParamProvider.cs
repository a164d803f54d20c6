/*
 * Builds, once per application domain, a table from each SS_Modules value to the ParamHunt
 * returned by that module's factory call, and answers lookups against it. The static constructor
 * fills ModuleParams before any member of the class is first used, so GetModuleParam never sees
 * the table unbuilt. GetModuleParam sends six chart-related modules to the CHART entry and
 * otherwise does a plain key lookup. It returns null for keys that are absent or stored with a
 * null value.
 */
using System;
using System.Collections.Generic;
using A;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal static class ModuleParamProvider
    {
        /// <summary>
        /// Runs before the first access to ModuleParams or GetModuleParam. If an exception escaped
        /// here, the runtime would wrap it in TypeInitializationException and every later use of
        /// the class would fail. The catch below prevents that, at the cost of possibly leaving the
        /// table only partly filled.
        /// </summary>
        static ModuleParamProvider()
        {
            // The dictionary is created outside the try, so ModuleParams is non-null even if a
            // factory call throws. Entries assigned before the throw stay, and every later key is
            // simply absent.
            ModuleParamProvider.ModuleParams = new Dictionary<SS_Modules, ParamHunt>();
            try
            {
                // NONE is stored with a null value, so ContainsKey(NONE) is true, yet
                // GetModuleParam(NONE) still returns null, the same as for an unregistered module.
                ModuleParamProvider.ModuleParams[SS_Modules.NONE] = null;
                // Indexer assignment is used instead of Add, so a repeated key overwrites the
                // earlier value instead of throwing. The calls run in source order: if XNK.A() for
                // CHART threw, REPORTS through PRICEALERT would stay registered while CHART and
                // every key after it would be missing.
                ModuleParamProvider.ModuleParams[SS_Modules.REPORTS] = SOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.DPSR] = ROK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ORDERBOOK] = QOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.NETPOSITION] = POK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.LIMITSTATEMENT] = OOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.FUNDTRANSFER] = NOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.DPDETAILS] = MOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SHARETRANSFER] = LOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TRANSACTIONREPORT] = KOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.CAPITALGAINREPORT] = JOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SHORTCUTFORREPORT] = IOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.PORTFOLIO] = HOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.MARKETWATCH] = GOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.PREDEFINEDMARKETWATCH] = FOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.LOCALMARKETWATCH] = EOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.GLOBALMARKETWATCH] = DOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.INDICES] = COK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.GLOBALINDICES] = BOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.OPTIONCHAIN] = AOK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.MARKETDEPTH] = ZNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.PRICEALERT] = YNK.A();
                // This entry also serves the six chart-related modules that GetModuleParam
                // redirects, so if it is missing all seven lookups return null.
                ModuleParamProvider.ModuleParams[SS_Modules.CHART] = XNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ONECLICKFILTER] = WNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TOPTRADED] = VNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TOPTRADEDEDVOLUME] = UNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TOPTRADEDEDVALUE] = TNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.BEST20] = SNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.WORST20] = RNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.HIGHESTGAINER] = QNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.HIGHESTLOSSER] = PNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules._52WEEKHIGH] = ONK.A();
                ModuleParamProvider.ModuleParams[SS_Modules._52WEEKLOW] = NNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules._52WEEKHIGHLOW] = MNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.OIGAINER] = LNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.OILOSSER] = KNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.HIGHOFTHEDAY] = JNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.LOWOFTHEDAY] = INK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ALLTIMEHIGH] = HNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ALLTIMELOW] = GNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TICKQUERY] = FNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TRENDING] = ENK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.IV] = DNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.DYNAMICONECLICKFILTER] = CNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.OPTIONCALCULATOR] = BNK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SPANCALCULATOR] = ANK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.HEATMAP] = ZMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SCANNER] = YMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.NEWS] = XMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.FNA] = WMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.EARNINGS] = VMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.CORPORATEACTIONS] = UMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.MACROEVENTS] = TMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.RESEARCH] = SMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.INVESTMENT] = RMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TOPPICKS] = QMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.TODAYSCALL] = PMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.RESEARCHREPORTS] = OMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.FAQ] = NMK.A();
                // STOCKIDEA, STOCKIDEANEW and STOCKIDEAALL each store the result of a separate
                // MMK.A() call, as do the four order keys below with EMK.A(). Whether those values
                // are one shared object depends on what the call returns.
                ModuleParamProvider.ModuleParams[SS_Modules.STOCKIDEA] = MMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.STOCKIDEANEW] = MMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.STOCKIDEAALL] = MMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ALPHADELIVERYPICKS] = LMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.DERIVATIVECALLS] = KMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.MOMENTUM] = JMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SMARTCHART] = IMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.MID] = HMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.CTFT] = GMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.INTRADAYCALL] = FMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.NEWORDER] = EMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.BIGTRADEORDER] = EMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.BUYBIGTRADEORDER] = EMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SELLBIGTRADEORDER] = EMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.LAYOUT] = DMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.BUY] = CMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SELL] = BMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.GENERALSETTINGS] = AMK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.ADDSCRIP] = ZLK.A();
                ModuleParamProvider.ModuleParams[SS_Modules.SNAPTOEXCEL] = YLK.A();
            }
            catch (Exception ex)
            {
                // The message text and stack trace are joined into one string and passed to VVJ.A
                // with LogType.Exception. Nothing is rethrown, so class initialisation still
                // completes.
                VVJ.A(string.Concat(new object[]
                {
                    "Exception in GetModuleParam() ",
                    ex.Message,
                    ". StackTrace:",
                    ex.StackTrace
                }), LogType.Exception);
            }
        }
        /// <summary>
        /// Example: GetModuleParam(SS_Modules.CHARTTYPE) returns ModuleParams[SS_Modules.CHART],
        /// while GetModuleParam(SS_Modules.NEWS) returns ModuleParams[SS_Modules.NEWS].
        /// </summary>
        public static ParamHunt GetModuleParam(SS_Modules module)
        {
            // The constructor registers none of these six. Any entry added for them under their
            // own key is ignored, because this branch only consults CHART.
            if (module == SS_Modules.INDICATOR || module == SS_Modules.RECENTINDICATORS || module == SS_Modules.CHARTINTERVAL || module == SS_Modules.CHARTTYPE || module == SS_Modules.CHARTBOOK || module == SS_Modules.RECENTSCHARTS)
            {
                // When CHART is absent, the method falls through to the final return null rather
                // than trying the module's own key.
                if (ModuleParamProvider.ModuleParams.ContainsKey(SS_Modules.CHART))
                {
                    return ModuleParamProvider.ModuleParams[SS_Modules.CHART];
                }
            }
            else if (ModuleParamProvider.ModuleParams.ContainsKey(module))
            {
                return ModuleParamProvider.ModuleParams[module];
            }
            return null;
        }
        /// <summary>
        /// Public and not readonly: other code can add, replace or remove entries, or reassign the
        /// whole dictionary. GetModuleParam reads whatever it holds at call time.
        /// </summary>
        public static Dictionary<SS_Modules, ParamHunt> ModuleParams;
    }
}
