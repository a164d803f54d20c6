/*
 * Builds a static table that maps each SSConstants.SS_Modules value to a ParamHunt object and
 * answers lookups by module. NTRB.A supplies the dictionary, and each NQRB.A call in the static
 * constructor registers one module with the object returned by its own factory's A(). GetParamHunt
 * hands the lookup to STQB.A on the same dictionary. The runtime runs the static constructor once,
 * before the first use of Hunts or GetParamHunt, so every entry is registered before any lookup
 * can happen.
 */
namespace A
{
    using Pelralix.TradeTiger.Tools;
    using System.Collections.Generic;
    using System.Windows;

    internal static class ParamHuntRegistry
    {
        /// <summary>
        /// Public, static and not readonly, so any caller can change entries or replace the whole
        /// dictionary. GetParamHunt reads whatever Hunts holds at the time of the call.
        /// </summary>
        public static Dictionary<SSConstants.SS_Modules, ParamHunt> Hunts;

        /// <summary>
        /// Each factory's A() is called exactly once, here, in the order listed. If any factory
        /// throws, type initialization fails, and any later use of this class throws
        /// TypeInitializationException instead of returning a hunt.
        /// </summary>
        static ParamHuntRegistry()
        {
            // Hunts has to be assigned first, because every registration call below passes it as
            // its first argument.
            Hunts = NTRB.A();
            // NONE is the only module registered with null rather than with a factory result.
            NQRB.A(Hunts, SSConstants.SS_Modules.NONE, null);
            // Every later line follows this pattern of one module and one distinct factory. To add
            // a module, add another line of this kind before the constructor ends.
            NQRB.A(Hunts, SSConstants.SS_Modules.REPORT, MTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.DPSR, LTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.ORDERBOOK, KTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.NETPOSITION, JTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.LIMITSTATEMENT, ITRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.FUNDTRANSFER, HTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.DPDETAIL, GTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.SHARETRANSFER, FTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TRANSACTIONREPORT, ETRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CAPITALGAINREPORT, DTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.REPORTSETTING, CTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.SHORTCUTFORREPORT, BTRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.PORTFOLIO, ATRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.MARKETWATCH, ZSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.MARKETWATCHSETTING, YSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.PREDEFINEDMARKETWATCH, XSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.LOCALMARKETWATCH, WSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.GLOBALMARKETWATCH, VSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.INDICES, USRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.GLOBALINDICES, TSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.OPTIONCHAIN, SSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.MARKETDEPTH, RSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.PRICEALERT, QSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHART, PSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTSETTING, OSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.INDICATOR, NSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.RSI, MSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTINGTOOLS, LSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTINTERVAL, KSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTTYPE, JSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTLINKING, ISRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTBOOK, HSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CHARTTEMPLATE, GSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HIDESTUDY, FSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.REMOVETOOLS, ESRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.REMOVEALLTOOLS, DSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HIDETOOL, CSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TRACKERBALL, BSRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CROSSHAIR, ASRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.ALERTTOTRADE, ZRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.ONECLICKFILTER, YRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TOPTRADED, XRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TOPTRADEDEDVOLUME, WRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TOPTRADEDEDVALUE, VRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.BEST20, URRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.WORST20, TRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HIGHESTGAINER, SRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HIGHESTLOSSER, RRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules._52WEEKHIGH, QRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules._52WEEKLOW, PRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules._52WEEKHIGHLOW, ORRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.OIGAINER, NRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.OILOSSER, MRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HIGHOFTHEDAY, LRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.LOWOFTHEDAY, KRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.ALLTIMEHIGH, JRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.ALLTIMELOW, IRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TICKQUERY, HRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TRENDING, GRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.IV, FRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.DYNAMICONECLICKFILTER, ERRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.OPTIONCALCULATOR, DRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.SPANCALCULATOR, CRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.HEATMAP, BRRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.SCANNER, ARRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.NEWS, ZQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.FNA, YQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.EARNINGS, XQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.CORPORATEACTIONS, WQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.IPO, VQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.EVENTS, UQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.RESEARCH, TQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.INVESTMENT, SQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TOPPICKS, RQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.TODAYSCALL, QQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.RESEARCHREPORTS, PQRB.A());
            NQRB.A(Hunts, SSConstants.SS_Modules.FAQ, OQRB.A());
        }

        /// <summary>
        /// Does no lookup itself. It passes the shared Hunts dictionary and the requested module to
        /// STQB.A and returns that result unchanged.
        /// </summary>
        public static ParamHunt GetParamHunt(SSConstants.SS_Modules module)
        {
            return STQB.A(Hunts, module);
        }
 
    }
}
