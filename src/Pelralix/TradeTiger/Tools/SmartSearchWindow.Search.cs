/*
 * Turns the text typed into the smart search box into a SmartSearchInput holding modules,
 * commands, scrips and parameters. A background thread counts down in 100 ms steps and, once the
 * countdown reaches zero while input is pending, runs SmartSearch, which parses the query through
 * keyCmd and then hands display to the UI thread with Dispatcher.BeginInvoke. Parsing runs in a
 * fixed order: initStructure splits the query into words, and SearchMapping then builds multi-word
 * combinations in compileString and matches at most one module keyword. SearchMapping then asks
 * FillModules and GetModule subscribers for candidates, falls back to MARKETDEPTH, and finally
 * collects module-specific parameters. The word lists and ModuleList are shared fields that are
 * cleared and rebuilt on every parse, and all of this runs on the background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Threading.Tasks;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for SmartSearchWindow.xaml
    /// </summary>
    public partial class SmartSearchWindow : Window
    {
        #region variables

        /// <summary>
        /// Runs smartSearchInputTimer_Elapsed for the life of the window; it is never stopped here.
        /// </summary>
        Thread smartSearchInputProcThread;

        private SmartSearchViewModel searchViewModel;

        /// <summary>
        /// Countdown in milliseconds, lowered by 100 on each 100 ms tick; the search runs only once
        /// it reaches zero or below, so the starting 300 gives about three ticks of delay.
        /// </summary>
        private int smartSearchInputKey = 300;

        /// <summary>
        /// Monitor object the input thread waits on while no input is pending.
        /// </summary>
        private object smartSearchInputLock = new object();

        /// <summary>
        /// Null means nothing is pending; it starts non-null, so the first countdown to zero
        /// triggers one search.
        /// </summary>
        private string smartSearchInput = string.Empty;

        /// <summary>
        /// Result of the latest parse; set to null when the query is blank and left unchanged when
        /// keyCmd fails.
        /// </summary>
        private SmartSearchInput ssi = new SmartSearchInput();

        /// <summary>
        /// The query's words in typed order, rebuilt by initStructure; compileString also checks
        /// combined text against it.
        /// </summary>
        private List<SearchWord> lstInputWords = new List<SearchWord>();



        /// <summary>
        /// Keyword table that KeyWordSearch matches case-insensitively to find a module name.
        /// </summary>
        private List<SearchKeyWord> lstSearchKeyWords = new List<SearchKeyWord>();


        /// <summary>
        /// Raised by executeSSInputCommand with the parsed OnEnterCmd when the input is a command.
        /// </summary>
        public Action<object, ActionCommand> OnSmartSearchAction;


        ListView lstModules;

        ListView smartSearchActions;
        ListView ActionsAssist;
        ListView smartSearchMarkets;
        ListView MarketAssist;

        private int selectedIndex;



        #endregion variables

        #region Constructors
        public SmartSearchWindow()
        {
            this.InitializeComponent();
            this.searchViewModel = new SmartSearchViewModel();
            this.DataContext = searchViewModel;
            // The load runs on a pool task that is not awaited, so the constructor returns before
            // it finishes.
            Task taskLoadExel = Task.Factory.StartNew(() => LoadFromExcel());

            smartSearchInputProcThread = new Thread(() => smartSearchInputTimer_Elapsed());
            smartSearchInputProcThread.Name = "SmartSearchInputThread";
            // As a background thread, it does not keep the process alive after the window's
            // foreground threads end.
            smartSearchInputProcThread.IsBackground = true;
            smartSearchInputProcThread.Start();

        }
        #endregion Constructors


        #region Events

        /// <summary>
        /// Subscribers return candidate modules keyed by SS_Modules; SearchMapping only uses the
        /// keys, taking the first as the module when none was typed.
        /// </summary>
        public delegate Dictionary<SSConstants.SS_Modules, object> OnGetModuleHandler(object sender, List<SearchWord> searchWords, SSConstants.SS_Modules module);
        public event OnGetModuleHandler GetModule;

        #endregion

        #region public methods

        /// <summary>
        /// Infinite loop; any exception is reported through GeneralEvents and the loop carries on
        /// with the next tick.
        /// </summary>
        private void smartSearchInputTimer_Elapsed()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(100);
                    this.smartSearchInputKey -= 100;

                    // Once at or below zero the counter is not reset here, so every later tick
                    // reaches this branch.
                    if (this.smartSearchInputKey <= 0)
                    {
                        if (this.smartSearchInput == null)
                        {
                            lock (this.smartSearchInputLock)
                            {
                                // The && short-circuits, so the thread blocks only if input is
                                // still null under the lock; it stays blocked until another thread
                                // pulses smartSearchInputLock.
                                bool signaled = this.smartSearchInput == null && Monitor.Wait(this.smartSearchInputLock);
                            }
                            continue;
                        }

                        // Cleared before searching so the same input is not processed again on the
                        // next tick.
                        this.smartSearchInput = null;

                        this.SmartSearch();
                        Thread.Sleep(this.smartSearchInputKey);
                    }
                }
                catch (Exception ex)
                {
                    (GeneralEvents.Reference).EventHandle(this, "" + ex);
                }
            }
        }
        /// <summary>
        /// Runs on the input thread; the UI work is deferred to the dispatcher at the end.
        /// </summary>
        private void SmartSearch(bool google = false)
        {
            if (ssi != null)
            {
                this.ssi.isCommand = false;
            }
            // A blank or all-space query clears ssi and shows nothing new.
            if (string.IsNullOrEmpty(this.searchViewModel.SearchQuery.Trim()))
            {
                this.ssi = null;
                return;
            }
            else
            {
                this.ssi = this.keyCmd(this.searchViewModel.SearchQuery);
                // keyCmd returns null only after an exception it has already logged.
                if (this.ssi == null)
                {
                    return;
                }
                for (var v = 0; v < this.ssi.Scrips.Count; v++)
                    ssi.Scrips[v].tscrip.ToString();
            }

            // BeginInvoke queues DisplayData on the UI thread without waiting for it to run.
            var op = this.Dispatcher.BeginInvoke(new Action(this.DisplayData), new object[] { });
        }

        private void executeSSInputCommand()
        {
            // Requires ssi to be non-null, which is not true after a blank query.
            if (ssi.isCommand)
            {
                if(OnSmartSearchAction != null)
                {
                    OnSmartSearchAction(this, ssi.OnEnterCmd);
                }
            }
        }
        /// <summary>
        /// Isolates and processes the input.
        /// </summary>
        private SmartSearchInput keyCmd(string strtoken)
        {
            try
            {
                // Every list starts empty so later steps can Add without null checks, and RawText
                // keeps the unsplit query.
                var iSP = new SmartSearchInput
                {
                    Module = new List<SSConstants.SS_Modules>(),
                    Command = new List<SSConstants.SS_Command>(),
                    UnrecognizedWords = new List<string>(),
                    Scrips = new List<ScripDetail>(),
                    Params = new List<object>(),
                    RawText = strtoken
                };

                // Must run before SearchMapping, because compileString compares against
                // lstInputWords.
                this.initStructure(strtoken);

                this.SearchMapping(this.lstInputWords, ref iSP);

                // A matched module keyword with no explicit command is treated as a request to
                // open that module.
                if (iSP.Command.Count == 0)
                {
                    var csSerachFound =
                        this.lstSearchWords.FirstOrDefault(o => o.IsProcessed && o.SearchType == SSConstants.KeyWordType.ModuleName);
                    if (csSerachFound != null)
                    {
                        iSP.Command.Add(SSConstants.SS_Command.Open);
                    }
                }

                this.CheckValidOnEnterCommand(ref iSP, lstSearchWords);
                return iSP;
            }
            catch (Exception ex)
            {
                (GeneralEvents.Reference).EventHandle(this, "" + ex);
                return null;
            }
        }
        /// <summary>
        /// filling the input word list with order of words entered in Search Box
        /// </summary>
        private void initStructure(string strtoken)
        {
            try
            {
                // Splitting on single spaces and dropping empties turns "  nifty   fut " into
                // ["nifty", "fut"], which become words with Index 0 and 1 and Indexes {0} and {1}.
                var values = strtoken.Split(' ').Where(p => !string.IsNullOrEmpty(p)).ToList();
                this.lstInputWords.Clear();
                var intSearchID = -1;
                for (var iStrCnt = 0; iStrCnt < values.Count; iStrCnt++)
                {
                    intSearchID = intSearchID + 1;
                    this.lstInputWords.Add(new SearchWord()
                    {
                        Index = intSearchID,
                        IsProcessed = false,
                        Indexes = new List<int> { intSearchID },
                        SearchType = SSConstants.KeyWordType.None,
                        Text = values[iStrCnt]
                    });
                }
            }
            catch (Exception ex)
            {
                (GeneralEvents.Reference).EventHandle(this, "" + ex);
            }
        }

        /// <summary>
        /// Mapping words with various customized words (commands, modules, MW search)
        /// </summary>
        private void SearchMapping(List<SearchWord> lstSearchWords, ref SmartSearchInput iSP)
        {
            try
            {
                // Both collections are rebuilt per query, so results from a previous search never
                // leak in.
                this.lstSearchWords.Clear();
                this.ModuleList.Clear();

                var Lst = this.compileString(lstSearchWords);
                // Lst is the lstSearchWords field itself; this ordered copy holds the same
                // SearchWord objects, so flag changes show up in both.
                var LstSWD = Lst.OrderByDescending(sw => sw.Count).ToList();
                foreach (var csearchP in LstSWD)
                {
                    var csSerachFound = this.lstSearchWords.FirstOrDefault(w => w.Index == csearchP.Index);
                    if (csSerachFound == null)
                        continue;
                    if (csSerachFound.Indexes.Count > 1 && this.IsChildProcessed(csSerachFound)) continue;

                    // With a null ssi, KeyWordSearch only consults lstSearchKeyWords and reports a
                    // match as a ModuleName split.
                    var SplitSearch = this.KeyWordSearch(csearchP.Text.ToUpper(), null);
                    if (SplitSearch.IsValid != true) continue;
                    this.SearchFilling(iSP, SplitSearch);
                    csSerachFound.IsProcessed = true;

                    csSerachFound.SearchType = SSConstants.KeyWordType.ModuleName;

                    // Only the first valid keyword in this order is recorded; for a multi-word
                    // match, its single-word parts are also marked processed so they are not
                    // reused.
                    if (csSerachFound.Indexes.Count <= 1) break;
                    this.SetProcessedtoChild(csSerachFound.Indexes);
                    break;
                }

                // Only words that no keyword claimed are passed on to FillModules.
                var lstcsearch =
                    LstSWD.Where(x => x.IsProcessed == false && x.SearchType == SSConstants.KeyWordType.None).ToList();
                var oFillMsList = new FillModules(this, lstcsearch);
                oFillMsList.filldata(ref iSP);
                if (this.GetModule != null)
                {
                    if (iSP.Module.Count == 0)
                    {
                        // Scrips whose instrument name is INDICES (any case) suppress the module
                        // lookup, leaving ModuleList empty.
                        if (iSP.Scrips.Count > 0 &&
                            iSP.Scrips.Any(s => s.tscrip.Instrument_Name.ToUpper() == "INDICES"))
                            this.ModuleList.Clear();
                        else this.ModuleList = this.GetModule(this, LstSWD, SSConstants.SS_Modules.NONE);

                    }
                    else if (iSP.Module.Count > 0)
                    {
                        // With a typed module, GetModule is consulted only for the four
                        // market-watch kinds.
                        if (iSP.Module.First() == SSConstants.SS_Modules.PREDEFINEDMARKETWATCH ||
                        iSP.Module.First() == SSConstants.SS_Modules.MARKETWATCH ||
                            iSP.Module.First() == SSConstants.SS_Modules.LOCALMARKETWATCH ||
                            iSP.Module.First() == SSConstants.SS_Modules.GLOBALMARKETWATCH)
                            this.ModuleList = this.GetModule(this, LstSWD, iSP.Module.First());
                    }
                }


                var ss = SSConstants.SS_Modules.NONE;

                if (iSP.Module.Count == 0)
                {
                    if (this.ModuleList.Count == 0)
                    {
                        // Fallback: with no module typed and no candidates, any non-index scrip
                        // selects MARKETDEPTH; e.g. a query naming only a stock resolves to market
                        // depth.
                        if (iSP.Scrips.Count > 0 &&
                            iSP.Scrips.Any(s => s.tscrip.Instrument_Name.ToUpper() != "INDICES"))
                            iSP.Module.Add(SSConstants.SS_Modules.MARKETDEPTH);
                    }
                    else if (this.ModuleList.Count == 1)
                        iSP.Module.Add(this.ModuleList.Keys.First());
                    else if (this.ModuleList.Count > 1)
                        iSP.Module.Add(this.ModuleList.Keys.First());
                }

                if (iSP.Module.Count > 0)
                    ss = iSP.Module.First();

                // These five modules take no extra parameters; every other module is asked for its
                // own parameter tokens.
                switch (ss)
                {
                    case SSConstants.SS_Modules.MARKETWATCH:
                    case SSConstants.SS_Modules.MARKETDEPTH:
                    case SSConstants.SS_Modules.NONE:
                    case SSConstants.SS_Modules.PRICEALERT:
                    case SSConstants.SS_Modules.OPTIONCHAIN:
                        break;

                    default:
                        // Indexing UIModulesL throws if ss has no entry; the catch below logs it
                        // and iSP keeps what was filled so far.
                        var op = UIModulesList.UIModulesL[ss].SmartSearchGetCmdParams(this, this.lstSearchWords, ref iSP);
                        if (op != null)
                            iSP.Params = op.getTokenList();

                        break;
                }
            }
            catch (Exception ex)
            {
                (GeneralEvents.Reference).EventHandle(this, "" + ex);
            }
        }


        /// <summary>
        /// creating list of words with possible combinations
        /// </summary>
        /// <param name="sWords"></param>
        /// <returns>List of words with possible combinations</returns>
        List<SearchWord> compileString(List<SearchWord> sWords)
        {
            // Each pass concatenates words i..liq-1 with no separator, and when i reaches the end,
            // the end shrinks by one and i restarts at zero. For A B C this yields ABC, BC, C, AB,
            // B and A, and the single words are dropped because they match lstInputWords. The
            // originals are then appended, giving ABC[0,1,2], BC[1,2], AB[0,1], A, B and C.
            // Combined entries get Index -1 and list their parts in Indexes.
            var liq = sWords.Count;
            var lij = liq;
            var str = new System.Text.StringBuilder();

            var list = new List<string>();
            var vp = new List<int>();
            for (var i = 0; i < lij; i++)
            {
                for (var j = i; j < liq; j++)
                {
                    str.Append(sWords[j].Text);
                    vp.Add(sWords[j].Index);
                }
                if (liq == 0)
                    break;
                if (str.ToString().Length == 0)
                    break;
                // Text equal to an existing input word is not added again as a combination.
                var sl = this.lstInputWords.FirstOrDefault(sw => sw.Text == str.ToString());
                if (sl == null)
                {
                    var sw = new SearchWord
                    {
                        Index = -1,
                        Indexes = vp.ToList(),
                        IsProcessed = false,
                        SearchType = SSConstants.KeyWordType.None,
                        Text = str.ToString().TrimEnd()
                    };
                    this.lstSearchWords.Add(sw);
                }
                if (i + 1 >= liq)
                {
                    // Setting i to -1 makes the loop's increment restart at 0; the loop ends
                    // through the liq == 0 break, not through i < lij.
                    i = -1;
                    liq--;
                }

                str = new System.Text.StringBuilder();
                vp.Clear();
            }
            // The original word objects are appended as they are, so marking them processed also
            // changes lstInputWords.
            for (var i = 0; i < sWords.Count; i++)
            {
                this.lstSearchWords.Add(sWords[i]);
            }
            return this.lstSearchWords;
        }

        /// <summary>
        /// Returns true as soon as one of sw.Indexes has no entry in lstSearchWords with that
        /// Index, and false when all are present; the entries' IsProcessed flags are not read.
        /// </summary>
        public bool IsChildProcessed(SearchWord sw)
        {

            var val = false;
            SearchWord csSerach;
            for (var childCnt = 0; childCnt < sw.Indexes.Count; childCnt++)
            {
                csSerach = this.lstSearchWords.FirstOrDefault(w => w.Index == sw.Indexes[childCnt]);
                if (csSerach == null)
                {
                    return true;
                }
            }
            return val;
        }
        /// <summary>
        /// Checking submitted text to Module names (only for Module word)
        /// </summary>
        private SearchSplit KeyWordSearch(string key, SmartSearchInput ssi = null)
        {
            if (key == null)
                return null;
            key = key.ToUpper();
            var ret = new SearchSplit();
            // Without ssi, the match is an exact, case-insensitive comparison against
            // lstSearchKeyWords, and a miss returns an invalid split rather than null.
            if (ssi == null)
            {
                var kwd = this.lstSearchKeyWords.FirstOrDefault(s => s.Keyword.ToUpper() == key);
                if (kwd != null)
                {
                    ret.UValue = kwd.ModuleName.ToString();
                    ret.KeyWordType = SSConstants.KeyWordType.ModuleName;
                    ret.IsValid = true;
                    return ret;
                }
                ret.KeyWordType = SSConstants.KeyWordType.None;
                ret.IsValid = false;
                return ret;
            }


            var ssm = SSConstants.SS_Modules.NONE;
            // With ssi, the uppercased key must equal an SS_Modules name exactly; the module is
            // added to ssi here, so the result must not also go through SearchFilling or it would
            // be added twice.
            var bMfound = Enum.GetNames(typeof(SSConstants.SS_Modules)).Contains(key);
            if (bMfound)
            {
                ssm = (SSConstants.SS_Modules)Enum.Parse(typeof(SSConstants.SS_Modules), key);
                ssi.Module.Add(ssm);
                ret.UValue = ssm.ToString();
                ret.KeyWordType = SSConstants.KeyWordType.ModuleName;
                ret.IsValid = true;
                return ret;
            }
            return null;
        }

        private void CheckValidOnEnterCommand(ref SmartSearchInput ssi, List<SearchWord> lstSearchWords)
        {
            if (ssi.OnEnterCmd == null)
                return;
            var key = ssi.OnEnterCmd.Module;
            var csSerachFound =
                 this.lstSearchKeyWords.FirstOrDefault(s => s.ModuleName == key);
        }


        /// <summary>
        /// Filling SmartSearchInput object fields
        /// </summary>
        public void SearchFilling(SmartSearchInput ssi, SearchSplit spl)
        {
            try
            {
                {
                    // UValue must be an exact enum name, or Enum.Parse throws and the error is
                    // logged with nothing added; other keyword types are ignored.
                    switch (spl.KeyWordType)
                    {
                        case SSConstants.KeyWordType.ModuleName:
                            ssi.Module.Add((SSConstants.SS_Modules)Enum.Parse(typeof(SSConstants.SS_Modules), spl.UValue));
                            break;

                        case SSConstants.KeyWordType.Action:
                            ssi.Command.Add((SSConstants.SS_Command)Enum.Parse(typeof(SSConstants.SS_Command), spl.UValue));
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                (GeneralEvents.Reference).EventHandle(null, "" + ex);
            }
        }
        /// <summary>
        /// Setting Childtoprocessed if matched in compileString.
        /// </summary>
        public void SetProcessedtoChild(List<int> list)
        {
            // Each index must have an entry in lstSearchWords, or the null result throws; the
            // appended original words make this hold when called from SearchMapping.
            for (var i = 0; i < list.Count; i++)
            {
                var csSerach = this.lstSearchWords.FirstOrDefault(w => w.Index == list[i]);
                csSerach.IsProcessed = true;
            }
        }

        #endregion //public methods
    }
}
