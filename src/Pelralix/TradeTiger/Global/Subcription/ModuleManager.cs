/*
 * ModuleManager keeps two shared lists on its single Reference instance: a catalogue of Module
 * records keyed by ModuleID, and ModuleParam records keyed by module and instrument type.
 * LoadModules fills the catalogue from a fixed set of entries whose names come from
 * VariableLibraryForCsharp lookups, while AddModule rebuilds it from a supplied list with one
 * record per ID. Parameter records enter through AddModuleParam, which replaces any record for the
 * same module and instrument type, or through UpdateParams. GetParam reads a value for the
 * instrument group currently held by SubscriptionManager.Reference. Both lists are public fields,
 * so every caller reads and changes the same state.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global.Subcription
{
    /// <summary>
    /// Singleton: the constructor is private, so Reference is the only instance, and every manager
    /// method below works on its two lists.
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// Parameter records. Lookups match on ModuleID together with instrumentType, and
        /// AddModuleParam keeps at most one record per such pair when it is the only way records
        /// are added.
        /// </summary>
        public List<ModuleParam> moduleParams;
        /// <summary>
        /// Module catalogue, searched in list order. When several entries share an ID, GetModule
        /// returns whichever comes first.
        /// </summary>
        public List<Module> lstModule;
        /// <summary>
        /// Both lists are created here, so they start empty rather than null and the Count checks
        /// below never meet a null list.
        /// </summary>
        private ModuleManager()
        {
            // Starts with no parameter records, so GetParam returns null for every key until
            // AddModuleParam or UpdateParams has run.
            moduleParams = new List<ModuleParam>();
            // Starts empty, so GetModule returns null for every ID until LoadModules or AddModule
            // has run.
            lstModule = new List<Module>();
        }
        /// <summary>
        /// Created by the static initializer the first time ModuleManager is used, before any
        /// caller can reach Reference.
        /// </summary>
        public static ModuleManager Reference = new ModuleManager();
        /// <summary>
        /// Appends the built-in catalogue to lstModule and reports a status message on success.
        /// Entries already in the list stay, so an ID that was present before keeps its earlier
        /// record as the one GetModule finds.
        /// </summary>
        public void LoadModules()
        {
            // Any exception is caught below, so callers of LoadModules never see one and learn of
            // a failure only through the error event.
            try
            {
                // The whole array is built before AddRange runs. If any GetValue call throws while
                // the entries are being built, none of them are added and the status message below
                // is skipped.
                lstModule.AddRange(new Module[]
                {
                   new Module()
                   {
                       // Every entry sets NoOfColumns, and all four T…Width values are 0 except on
                       // RelativeStrength (50, 60, 70, 80), ChartSaveDatatoFile (50, 60, 70, 80)
                       // and ChartDays (60, 70, 80, 100). This class only sets these values and
                       // never reads them.
                       ModuleID=ModuleID.ActionWatch,Name=VariableLibraryForCsharp.GetValue(752),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AdvMarketSummary,Name=VariableLibraryForCsharp.GetValue(753),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AddScrip,Name=VariableLibraryForCsharp.GetValue(754),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AdminReport,Name=VariableLibraryForCsharp.GetValue(755),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AWL,Name=VariableLibraryForCsharp.GetValue(756),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.BulkOrder,Name=VariableLibraryForCsharp.GetValue(10914),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Chart,Name=VariableLibraryForCsharp.GetValue(10924),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ExchangeIndices,Name=VariableLibraryForCsharp.GetValue(757),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.HotList,Name=VariableLibraryForCsharp.GetValue(11489),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Indices,Name=VariableLibraryForCsharp.GetValue(758),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Login,Name=VariableLibraryForCsharp.GetValue(761),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MarketDepth,Name=VariableLibraryForCsharp.GetValue(762),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MarketSummary,Name=VariableLibraryForCsharp.GetValue(763),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MarketWatch,Name=VariableLibraryForCsharp.GetValue(10923),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.StrategyMarketWatch,Name=VariableLibraryForCsharp.GetValue(764),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MenuContainer,Name=VariableLibraryForCsharp.GetValue(765),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MFAddScrip,Name=VariableLibraryForCsharp.GetValue(767),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MFMarketWatch,Name=VariableLibraryForCsharp.GetValue(768),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MFOrder,Name=VariableLibraryForCsharp.GetValue(769),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.MFOrderReport,Name=VariableLibraryForCsharp.GetValue(773),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OptionCalculator,Name=VariableLibraryForCsharp.GetValue(783),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OptionStationAnalysis,Name=VariableLibraryForCsharp.GetValue(786),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Order,Name=VariableLibraryForCsharp.GetValue(788),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OrderReport,Name=VariableLibraryForCsharp.GetValue(789),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.PriceAlert,Name=VariableLibraryForCsharp.GetValue(790),NoOfColumns=2,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.PingUtility,Name=VariableLibraryForCsharp.GetValue(811),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ResearchMessage,Name=VariableLibraryForCsharp.GetValue(812),NoOfColumns=2,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Scanner,Name=VariableLibraryForCsharp.GetValue(793),NoOfColumns=8,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ScripMasterDownloader,Name=VariableLibraryForCsharp.GetValue(814),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.SpanCalculator,Name=VariableLibraryForCsharp.GetValue(11036),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Graph,Name=VariableLibraryForCsharp.GetValue(791),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.GraphStudies,Name=VariableLibraryForCsharp.GetValue(11083),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Ticker,Name=VariableLibraryForCsharp.GetValue(11105),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.TickQuery,Name=VariableLibraryForCsharp.GetValue(11119),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ReportCash,Name=VariableLibraryForCsharp.GetValue(11136),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ReportCommodity,Name=VariableLibraryForCsharp.GetValue(11157),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ReportFNO,Name=VariableLibraryForCsharp.GetValue(11176),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ReportMF,Name=VariableLibraryForCsharp.GetValue(11195),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.UserSettings,Name=VariableLibraryForCsharp.GetValue(813),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.VersionDownloader,Name=VariableLibraryForCsharp.GetValue(11212),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Research,Name=VariableLibraryForCsharp.GetValue(766),NoOfColumns=2,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.General,Name=VariableLibraryForCsharp.GetValue(10965),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Messenger,Name=VariableLibraryForCsharp.GetValue(11251),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.TTAPI,Name=VariableLibraryForCsharp.GetValue(11247),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OptionChain,Name=VariableLibraryForCsharp.GetValue(11277),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.RelativeStrength,Name=VariableLibraryForCsharp.GetValue(11296),NoOfColumns=4,TMinWidth=50,TStarWidth=60,TPercentWidth=70,TMaxWidth=80,
                   },new Module()
                   {
                       ModuleID=ModuleID.TradeCalculator,Name=VariableLibraryForCsharp.GetValue(773),NoOfColumns=3,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.PortFolioGreeksWatch,Name=VariableLibraryForCsharp.GetValue(11330),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AdvanceOptionChain,Name=VariableLibraryForCsharp.GetValue(11371),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Ignite,Name=VariableLibraryForCsharp.GetValue(771),NoOfColumns=8,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Strategy,Name=VariableLibraryForCsharp.GetValue(11421),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.Snap2Excel,Name=VariableLibraryForCsharp.GetValue(816),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OneClickAdv,Name=VariableLibraryForCsharp.GetValue(11438),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OneClickBasic,Name=VariableLibraryForCsharp.GetValue(11465),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.OTA,Name=VariableLibraryForCsharp.GetValue(787),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.StatergyWatch,Name=VariableLibraryForCsharp.GetValue(766),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.TradePlan,Name=VariableLibraryForCsharp.GetValue(11492),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AlerttoTrade,Name=VariableLibraryForCsharp.GetValue(11513),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.XLTOptions,Name=VariableLibraryForCsharp.GetValue(11542),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.SupplyDemandIndicator,Name=VariableLibraryForCsharp.GetValue(11565),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AdvancedIndicators,Name=VariableLibraryForCsharp.GetValue(11612),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ATC,Name=VariableLibraryForCsharp.GetValue(11649),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.SnapToExcelWithOrder,Name=VariableLibraryForCsharp.GetValue(11656),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.AdvanceWatchList,Name=VariableLibraryForCsharp.GetValue(11697),NoOfColumns=4,TMinWidth=0,TStarWidth=0,TPercentWidth=0,TMaxWidth=0,
                   },new Module()
                   {
                       ModuleID=ModuleID.ChartSaveDatatoFile,Name=VariableLibraryForCsharp.GetValue(11734),NoOfColumns=4,TMinWidth=50,TStarWidth=60,TPercentWidth=70,TMaxWidth=80,
                   },new Module()
                   {
                       ModuleID=ModuleID.ChartDays,Name=VariableLibraryForCsharp.GetValue(11773),NoOfColumns=4,TMinWidth=60,TStarWidth=70,TPercentWidth=80,TMaxWidth=100,
                   },
                });
                // Reached only after AddRange succeeds. The message text is itself a lookup, and
                // this instance is passed as the sender.
                GeneralEvents.Reference.DoStatus(this, VariableLibraryForCsharp.GetValue(11792));

            }
            catch (Exception ex)
            {
                // Passes a null sender rather than this, unlike the status call above.
                GeneralEvents.Reference.UpdateErrorMessage(null, ex);
            }
        }

        /// <summary>
        /// Adds one ModuleParam per element of parameters and appends it without removing earlier
        /// records. For any module and instrument type, GetParam therefore keeps returning the
        /// first matching record already in the list.
        /// </summary>
        public void UpdateParams(string[] parameters)
        {
            // An empty array adds nothing. A null array throws on parameters.Length, because this
            // method has no try block.
            for (int i = 0; i < parameters.Length; i++)
            {
                string[] keyValue = parameters[i].Split('=');
                ModuleParam mdl = new ModuleParam(parameters);
                moduleParams.Add(mdl);
            }            
        }

        /// <summary>
        /// Looks up paramKey in the parameter record for moudleID whose instrumentType equals the
        /// integer value of the current SubscriptionManager instrument group. Returns null both
        /// when no such record exists and when the record lacks the key, so callers cannot tell the
        /// two cases apart.
        /// </summary>
        public string GetParam(ModuleID moudleID, string paramKey)
        {
            // Takes the first record in list order that matches both the module and the current
            // instrument group. If the group changes, the same call can return a value from a
            // different record, or null.
            ModuleParam module = moduleParams.Where(temp=>temp.ModuleID == moudleID && temp.instrumentType == (int)SubscriptionManager.Reference.InstrumentGroup).FirstOrDefault();
            // A missing record is not an error: the method falls through to return null.
            if (module != null)
            {                
                // The language requires TryGetValue to assign its out argument, so this initial
                // value never reaches the caller.
                string value = string.Empty;
                // The key match follows whatever comparer the parameters collection was built
                // with. A key found with a null stored value also returns null.
                if (module.parameters.TryGetValue(paramKey,out value))
                {
                    return value;
                }
                // The record exists but has no entry for paramKey.
                return null;
            }
            // No record for this module and the current instrument group.
            return null;          
        }

        /// <summary>
        /// Always returns null, whatever moudleID is.
        /// </summary>
        public Dictionary<string, string> GetParams(ModuleID moudleID)
        {
            return null;
        }

        /// <summary>
        /// Returns the first catalogue entry whose ModuleID equals moduleID, or null if none
        /// matches. For example, after LoadModules, GetModule(ModuleID.Scanner) returns the entry
        /// with NoOfColumns 8.
        /// </summary>
        public Module GetModule(ModuleID moduleID)
        {
            // With an empty catalogue the search is skipped and the result is null.
            if (lstModule.Count > 0)
            {
                // FirstOrDefault returns null when nothing matches, which the check below turns
                // into the same null result.
                Module module = lstModule.Where(tempMod => tempMod.ModuleID == moduleID).FirstOrDefault();
                if (module!=null)
                {
                    return module;
                }
            }
            // Covers both an empty catalogue and an ID with no entry.
            return null;
        }

        /// <summary>
        /// Replaces the first entry that has mod's ModuleID, or adds mod if there is none. The new
        /// record always goes at the end, so a replaced module moves from its old position to the
        /// last slot.
        /// </summary>
        private void AddOrUpdateModule(Module mod)
        {
            // On an empty list there is nothing to replace, so mod is simply appended.
            if (lstModule.Count > 0)
            {
                // Only the first entry with this ID is found and removed. If the list already held
                // two, one of them stays.
                Module module = lstModule.Where(tempMod => tempMod.ModuleID == mod.ModuleID).FirstOrDefault();
                if (module != null)
                {
                    // Removal happens before the add, so at most one entry for this ID remains
                    // whenever the list had at most one before.
                    lstModule.Remove(module);
                }
            }
            // Runs in both cases, so mod is always in the list afterwards.
            lstModule.Add(mod);
        }


        /// <summary>
        /// Rebuilds the catalogue from lstMod and drops all earlier entries, including those from
        /// LoadModules. If lstMod repeats an ID, the last copy wins and sits at the end: input [A1,
        /// B, A2] gives [B, A2].
        /// </summary>
        public  void AddModule(List<Module> lstMod)
        {
            // Clearing first is what makes this a full rebuild rather than a merge into the
            // current catalogue.
            lstModule.Clear();
            // A null list throws on lstMod.Count, and an empty list leaves the catalogue empty.
            for (int i = 0; i < lstMod.Count; i++)
            {
                // Goes through the replace-or-add step, so duplicate IDs inside lstMod collapse to
                // one entry.
                AddOrUpdateModule(lstMod[i]);
            }
        }

        /// <summary>
        /// After this call GetParam returns null for every key until records are added again.
        /// </summary>
        public void ClearModuleParams()
        {
            moduleParams.Clear();
        }

        /// <summary>
        /// Stores mdl and removes any earlier record with the same ModuleID and instrumentType, so
        /// the newest record for that pair is the one GetParam finds. The stored record is appended
        /// at the end of the list.
        /// </summary>
        public void AddModuleParam(ModuleParam mdl)
        {
            // Both branches end by adding mdl. The only difference is that an empty list needs no
            // search.
            if (moduleParams.Count > 0)
            {
                // Matches on the pair, so records for the same module with different instrument
                // types sit side by side.
                ModuleParam module = moduleParams.Where(temp=>temp.ModuleID == mdl.ModuleID && temp.instrumentType == mdl.instrumentType).FirstOrDefault();
                if (module!=null)
                {
                    // Removes only the first match. If UpdateParams has added more records for the
                    // same pair, later ones stay.
                    this.moduleParams.Remove(module);        
                }
                // The new record goes last whether or not an old one was removed.
                moduleParams.Add(mdl);
            }
            else
            {
                // Empty list: nothing to replace.
                moduleParams.Add(mdl);
            }
        }

        /// <summary>
        /// Parameter key strings. Each value comes from a numbered lookup that runs once, when this
        /// nested class is first used, and the value stays fixed after that.
        /// </summary>
        public static class MarketWatch
        {
            /// <summary>
            /// Because the fields are static readonly, a lookup result that changes later is not
            /// picked up here.
            /// </summary>
            public static readonly string WindowCount = VariableLibraryForCsharp.GetValue(11808);
            public static readonly string ScripCount = VariableLibraryForCsharp.GetValue(11829);
            public static readonly string S2XLCount = VariableLibraryForCsharp.GetValue(11850);
            public static readonly string S2XLLiveUpdateSpan = VariableLibraryForCsharp.GetValue(11871);
            public static readonly string S2XLScripCount = VariableLibraryForCsharp.GetValue(11908);
        }

        /// <summary>
        /// A nested class of key strings. It is separate from the Chart member of ModuleID, even
        /// though they share a name.
        /// </summary>
        public static class Chart
        {
            /// <summary>
            /// Resolved together with the other three fields the first time this nested class is
            /// used.
            /// </summary>
            public static readonly string ChartCount = VariableLibraryForCsharp.GetValue(11937);
            public static readonly string ChartDays = VariableLibraryForCsharp.GetValue(11956);
            public static readonly string SaveDatatoFile = VariableLibraryForCsharp.GetValue(11975);
            public static readonly string Studies = VariableLibraryForCsharp.GetValue(12004);
        }
    }

}
