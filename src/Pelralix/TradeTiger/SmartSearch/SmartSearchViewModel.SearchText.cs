/*
 * Drives the smart search box. Keystrokes feed a background loop that waits until typing pauses,
 * then turns the text into a SmartSearchInput and refreshes every search region on the WPF
 * dispatcher. OnSearchTextChanged copies the text into yq, sets yo to 500 and pulses yp.
 * TimerElapsed counts yo down, clears yq and calls RefreshSmartSearch, which splits and analyses
 * the words, pushes the result to the regions and sends a tracking record. GetCommandData,
 * StandardCommandFormat and IsGreenFormatExists turn a parsed command or module into three text
 * segments that ShowCommandFormatText draws. The remaining handlers toggle regions, forward world
 * index updates and scroll the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Threading;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the command data.
        /// </summary>
        /// <param name="SSInput">The ss input.</param>
        /// <returns>Tuple<System.String, System.String, System.String>.</returns>
        public Tuple<string, string, string> GetCommandData(SmartSearchInput SSInput)
        {
            // Each segment is built on its own. FirstText collects the module and the used or
            // grouped keywords, and MiddleText collects the keywords not yet used. LastText is
            // never appended to in this method, so the third segment and the third tuple item
            // always come back empty.
            StringBuilder FirstText = Helper.GetStringBuilder();
            StringBuilder MiddleText = Helper.GetStringBuilder();
            StringBuilder LastText = Helper.GetStringBuilder();
            try
            {
                List<CommandDetails> lstCommandDetails = null;
                // An explicit command wins over a module. The first command is used unless the
                // list is empty or its first entry is NONE; in that case the first module is tried
                // instead.
                if (SSInput.Command.Count > 0 && SSInput.Command.First() != SS_Command.NONE)
                {
                    SearchCommandWord lstCommandDetail = LstCommands.FirstOrDefault(x => x.Command == SSInput.Command.First());
                    // The details for the matching command word come from DataBaseDictionary, and
                    // StandardCommandFormat then sets IsUsedKeyWord on each one against the words
                    // typed so far.
                    lstCommandDetails = DataBaseDictionary.GetCommandDetails(lstCommandDetail);
                    StandardCommandFormat(SSInput, ref lstCommandDetails, ((SS_Command)(SSInput.Command.First())).ModuleName());

                    // On this branch FirstText opens with the command's module name and the term
                    // splitter, before any keyword is appended.
                    FirstText.Append(lstCommandDetail.ModuleName() + Globals.TTTermSplitter);
                }
                else if (SSInput.Modules.Count > 0)
                {
                    // The first module's enum name serves both as the keyword lookup key and as
                    // the start of FirstText.
                    string rstFirstPart = ((SearchModule)(SSInput.Modules.First())).ToString();

                    SearchKeyWord lstFirstPart = DataBaseDictionary.GetSearchKeyWordsDetails(rstFirstPart);
                    if (lstFirstPart != null)
                    {
                        lstCommandDetails = PopulateCommandDataFromDB.GetCommandDataFromDB(lstFirstPart);
                    }
                    // A module with no keyword row, or with no command data for it, yields three
                    // empty strings and draws nothing.
                    if (lstCommandDetails == null)
                    {
                        return Tuple.Create(string.Empty, string.Empty, string.Empty);
                    }
                    // Modules.Count is already above zero on this branch, so the module name is
                    // passed on, not "All".
                    StandardCommandFormat(SSInput, ref lstCommandDetails, SSInput.Modules.Count > 0 ? ((SearchModule)(SSInput.Modules.First())).ToString() : "All");
                    FirstText.Append(rstFirstPart + Globals.TTTermSplitter);
                }
                else
                {
                    return Tuple.Create(string.Empty, string.Empty, string.Empty);
                }

                // Unused keywords, ordered by IndexBy, are the ones still to be typed. Whether
                // they span more than one group decides if only the next group or the full
                // remaining list is shown.
                List<CommandDetails> lstGreenColorFormat = (lstCommandDetails.Where(x => x.IsUsedKeyWord == false).OrderBy(x => x.IndexBy)).ToList();
                // When unused keywords span more than one GroupId, only the first one is offered.
                // Its whole group goes into FirstText, and only that first unused command goes
                // into MiddleText.
                if (IsGreenFormatExists(lstGreenColorFormat))
                {
                    if (lstGreenColorFormat.Count > 0)
                    {
                        CommandDetails firstGcolor = lstGreenColorFormat.First();
                        // The group is drawn from all details, used or not, so an already used
                        // keyword in the same group is still listed in FirstText.
                        List<CommandDetails> firstGrpcolor = lstCommandDetails.Where(x => x.GroupId == firstGcolor.GroupId).ToList();
                        if (firstGrpcolor.Count > 0)
                        {
                            for (int i = 0; i < firstGrpcolor.Count; i++)
                            {
                                FirstText.Append(firstGrpcolor[i].Command);
                                FirstText.Append(Globals.TTTermSplitter);
                            }
                        }
                        MiddleText.Append(firstGcolor.Command);
                        MiddleText.Append(Globals.SpaceWithNextColon);
                    }

                    // Drops the last four characters, which the code treats as the separator left
                    // after the final append, so the segment does not end in a separator.
                    if (MiddleText.Length > 0)
                    {
                        MiddleText = MiddleText.Remove(MiddleText.Length - 4, 4);
                    }
                    else
                    {
                        FirstText = FirstText.Remove(FirstText.Length - 4, 4);
                    }
                }
                else
                {
                    // Without a second group, every used keyword is listed in FirstText and every
                    // unused one in MiddleText, each followed by SpaceWithNextColon.
                    List<CommandDetails> lstRedColorFormat = (lstCommandDetails.Where(x => x.IsUsedKeyWord == true).OrderBy(x => x.IndexBy)).ToList();
                    if (lstRedColorFormat.Count > 0)
                    {
                        for (int i = 0; i < lstRedColorFormat.Count; i++)
                        {
                            FirstText.Append(lstRedColorFormat[i].Command);
                            FirstText.Append(Globals.SpaceWithNextColon);
                        }
                    }
                    if (lstGreenColorFormat.Count > 0)
                    {
                        for (int i = 0; i < lstGreenColorFormat.Count; i++)
                        {
                            MiddleText.Append(lstGreenColorFormat[i].Command);
                            MiddleText.Append(Globals.SpaceWithNextColon);
                        }
                    }
                    // Only one segment is trimmed. If no keyword is left unused, the trim falls on
                    // FirstText, which then ends with the last used keyword or the module
                    // splitter.
                    if (MiddleText.Length > 0)
                    {
                        MiddleText = MiddleText.Remove(MiddleText.Length - 4, 4);
                    }
                    else
                    {
                        FirstText = FirstText.Remove(FirstText.Length - 4, 4);
                    }
                }

                // The control is redrawn only when a first segment exists, but the tuple is
                // returned either way.
                if (FirstText.Length > 0)
                {
                    ShowCommandFormatText(FirstText.ToString(), MiddleText.ToString(), LastText.ToString(), string.Empty);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, and the segments built up to that point
                // are still returned below.
                SSUtility.Log("GetCommandData" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
            return Tuple.Create(FirstText.ToString(), MiddleText.ToString(), LastText.ToString());
        }

        /// <summary>
        /// Standards the command format.
        /// </summary>
        /// <param name="SSInput">The ss input.</param>
        /// <param name="lstCommandDetails">The LST command details.</param>
        /// <param name="custName">Name of the cust.</param>
        private void StandardCommandFormat(SmartSearchInput SSInput, ref List<CommandDetails> lstCommandDetails, string custName)
        {
            // Sets IsUsedKeyWord on each detail in place. Ordinary details are matched by keyword
            // type against lstSearchWords, and scrip-code details are matched against the module
            // named in custName.
            try
            {
                // A null list leaves nothing to mark. GetCommandData's module branch returns
                // before reaching here with null, but the command branch does not.
                if (lstCommandDetails == null)
                {
                    return;
                }
                int index = 0;
                while (index < lstCommandDetails.Count)
                {
                    if (lstCommandDetails[index].IsScripCode == false)
                    {
                        List<KeyWordType> keyWordTypeList = lstCommandDetails[index].GetKeyWordTypes();
                        // Types are tried in order. The first match sets the flag and stops the
                        // loop, and a non-matching type clears the flag and moves on. So without
                        // any match the flag holds whatever the last examined type left there.
                        foreach (KeyWordType keyWordtype in keyWordTypeList)
                        {
                            KeyWordType keyType = keyWordtype;
                            // EXCHANGE is never compared by name. It counts as used when some
                            // typed word has IsNotParam, or when the first scrip carries an
                            // UnderLyingToken. With no scrips, the flag is left as it was.
                            if (keyType == KeyWordType.EXCHANGE) // If key word is exchange
                            {
                                if (lstSearchWords.FirstOrDefault(x => x.IsNotParam) == null)
                                {
                                    if (SSInput.Scrips.Count > 0)
                                    {
                                        if ((SSInput.Scrips.First().UnderLyingToken) != null) // then it is a local MW
                                        {
                                            lstCommandDetails[index].IsUsedKeyWord = true;
                                            break;
                                        }

                                        lstCommandDetails[index].IsUsedKeyWord = false;
                                        continue;
                                    }
                                    continue;
                                }

                                lstCommandDetails[index].IsUsedKeyWord = true;
                                break;
                            }
                            // Other types count as used only when a typed word equals the enum
                            // name exactly. String equality here is case-sensitive, so a lowercase
                            // word never matches an uppercase enum name.
                            if (lstSearchWords.FirstOrDefault(x => x.Word == ((KeyWordType)keyType).ToString()) != null)
                            {
                                lstCommandDetails[index].IsUsedKeyWord = true;
                                break;
                            }
                            lstCommandDetails[index].IsUsedKeyWord = false;
                        }
                    }
                    else
                    {
                        // Scrip-code details compare their Command with the module string of the
                        // first word split from custName. Enum.Parse throws for a word that is not
                        // an SS_Modules name, which ends the whole pass through the catch and
                        // leaves later details unchanged.
                        List<SearchSplit> splitted = SplitWordBySeparators(custName);
                        if (splitted.Count > 0)
                        {
                            if (splitted[0].HasWord)
                            {
                                if (splitted[0].HasWord)
                                {
                                    SS_Modules modulr = (SS_Modules)Enum.Parse(typeof(SS_Modules), splitted[0].KeyWord);
                                    lstCommandDetails[index].IsUsedKeyWord = (lstCommandDetails[index].Command == modulr.GetModuleString());
                                }
                            }
                        }
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("StandardCommandFormat" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Determines whether [is green format exists] [the specified LST command details].
        /// </summary>
        /// <param name="LstCommandDetails">The LST command details.</param>
        /// <returns><c>true</c> if [is green format exists] [the specified LST command details]; otherwise, <c>false</c>.</returns>
        private bool IsGreenFormatExists(List<CommandDetails> LstCommandDetails)
        {
            try
            {
                // True once any entry has a GroupId above the first entry's. With GroupIds 2, 2, 3
                // it returns true at the third entry; with 3, 1 it returns false, since a lower id
                // does not count. An empty list gives false.
                if (LstCommandDetails.Count > 0)
                {
                    int FirstGroupId = LstCommandDetails.First().GroupId;
                    int index = 0; while (index < LstCommandDetails.Count)
                    {
                        if (LstCommandDetails[index].GroupId > FirstGroupId)
                        {
                            return true;
                        }
                        index++;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                SSUtility.Log("IsGreenFormatExists" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Shows the command format text on control.
        /// </summary>
        /// <param name="FirstText">The first text.</param>
        /// <param name="MiddleText">The middle text.</param>
        /// <param name="LastText">The last text.</param>
        /// <param name="Description">The description.</param>
        public void ShowCommandFormatText(string FirstText, string MiddleText, string LastText, string Description)
        {
            try
            {
                // Invoke runs the update on yr's dispatcher and blocks until it finishes, so this
                // can be called from a non-UI thread. Clearing the inlines first makes repeated
                // calls replace the three runs rather than append to them.
                yr.Dispatcher.Invoke(new Action(delegate
                {
                    yr.Inlines.Clear();
                    // The segments are drawn as separate runs in first, middle, last order, all on
                    // the same background, each with its own foreground brush.
                    yr.Inlines.Add(new Run(FirstText) { Background = CUSResources.Brush_000000, Foreground = CUSResources.Brush_00FFFF });
                    yr.Inlines.Add(new Run(MiddleText) { Background = CUSResources.Brush_000000, Foreground = CUSResources.Brush_039600 });
                    yr.Inlines.Add(new Run(LastText) { Background = CUSResources.Brush_000000, Foreground = CUSResources.Brush_FF0000 });
                }));
            }
            catch (Exception ex)
            {
                SSUtility.Log("ShowCommandFormatText" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        #region Functions

        /// <summary>
        /// Splits the core text for application login.
        /// </summary>
        /// <param name="SearchString">The search string.</param>
        /// <returns>SmartSearchInput.</returns>
        private SmartSearchInput SplitCoreTextForAppLogin(string SearchString)
        {
            try
            {
                // All lists are created empty, so the Count checks below and in RefreshSmartSearch
                // work even when analysis adds nothing.
                SmartSearchInput SSInput = new SmartSearchInput { Modules = new List<SearchModule>(), Command = new List<SS_Command>(), UnrecognizedWords = new List<SearchWord>(), Scrips = new List<ScripDetail>(), Params = new List<ParamHunt>() };
                SSInput.RawText = SearchString;

                // The order matters: SplitWords refills ys, and AnalyzeWords reads ys into
                // SSInput. Only after that are the OPEN default and the processed words applied.
                SplitWords(SearchString);

                AnalyzeWords(ys, ref SSInput);

                // When no command was recognized, a typed word equal to the OPEN command string
                // still makes the input an OPEN command.
                if (SSInput.Command.Count == 0)
                {
                    if (lstSearchWords.FirstOrDefault(x => x.Word == SS_Command.OPEN.GetCommandString(CommandKeyWords.Command)) != null)
                    {
                        SSInput.Command.Add(SS_Command.OPEN);
                    }
                }
                GetProcessedTrimWords(ref SSInput, lstSearchWords);
                // lstSearchWords is published to SSUtility only after processing, so readers there
                // see the words of this parse.
                SSUtility.SearchWordsList = lstSearchWords;
                return SSInput;
            }
            catch (Exception ex)
            {
                SSUtility.Log("SplitCoreTextForAppLogin" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
                // A null return makes RefreshSmartSearch stop without touching any region.
                return null;
            }

        }

        /// <summary>
        /// Splits the words.
        /// </summary>
        /// <param name="SearchText">The search text.</param>
        private void SplitWords(string SearchText)
        {
            try
            {
                // Splits on the space character only and drops empty pieces, so runs of spaces
                // collapse. "open  chart x" gives three words numbered 0, 1 and 2, each with a
                // WordCount list holding its own number. Tabs stay inside words.
                string[] SplitsWords = SearchText.Split(new char[] { ' ' });
                List<String> strList = SplitsWords.Where(x => x != "").ToList(); //remove multiple space
                // ys is cleared first, so it holds only the words of the current text.
                ys.Clear();
                int sequence = (-1);
                for (int rowIndex = 0; rowIndex < strList.Count; rowIndex++)
                {
                    sequence = sequence + 1;
                    SearchWord word = new SearchWord() { WordNumber = sequence, IsNotParam = false, WordCount = new List<int>() { sequence }, KeyWordType = KeyWordType.NONE, Word = strList[rowIndex], };

                    ys.Add(word);
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SplitWords" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Fills the on enter command.
        /// </summary>
        /// <param name="SSIn">The ss in.</param>
        /// <param name="lstSearchWords">The LST search words.</param>
        private void GetProcessedTrimWords(ref SmartSearchInput SSIn, List<SearchWord> lstSearchWords)
        {
            try
            {
                // Only an input carrying an on-enter command goes on to the database lookup by
                // that command's module.
                if (SSIn.OnEnterCmd == null)
                {
                    return;
                }
                SearchKeyWord getSmartFirstLevelCommandData = DataBase.SearchSmartCommand(SSIn.OnEnterCmd.Module);
            }
            catch (Exception ex)
            {
                SSUtility.Log("GetProcessedTrimWords" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Refreshes the smart search.
        /// </summary>
        /// <param name="isCommand">if set to <c>true</c> [is command].</param>
        private void RefreshSmartSearch(bool isCommand = false)
        {
            try
            {
                // The previous input's isCommand flag is cleared before anything else, whatever
                // the new text is.
                if (SearchInput != null)
                {
                    SearchInput.isCommand = false;
                }
                // Blank text resets the regions, hands the blank text to the basic exchange region
                // and reopens the popup when SSAppTradeOnlineCheckbox is set. It then drops
                // SearchInput. The reset must run first, because ResetSmartSearchControls does
                // nothing once SearchInput is null.
                if (String.IsNullOrWhiteSpace(SearchText))
                {
                    ResetSmartSearchControls();
                    lstSmartSearchRegion.OfType<BasicExchangeSmartSearch>().FirstOrDefault().RefreshSearch(SearchText);
                    if (SSAppTradeOnlineCheckbox)
                    {
                        IsPopupOpen = true;
                    }
                    popUpClosedText = string.Empty;
                    SearchInput = null;
                    return;
                }
                // A single character is not parsed, but it is recorded as the raw text. After
                // "ab", "a", "ab", the stored raw text is "a", so the final "ab" is parsed again
                // even though the controls were reset in between.
                if (SearchText.Length < 2)
                {
                    if (SearchInput != null)
                    {
                        SearchInput.RawText = SearchText;
                    }
                    ResetSmartSearchControls();
                    return;
                }
                // Text equal to the last parsed text after trimming, such as the same words with a
                // trailing space added, is not parsed again.
                if (SearchInput != null)
                {
                    if (SearchInput.RawText.Trim() == SearchText.Trim())
                    {
                        return;
                    }
                }

                SearchInput = SplitCoreTextForAppLogin(SearchText);

                if (SearchInput == null)
                {
                    return;
                }

                // Non-exchange parameters are prepared on this thread and applied with a blocking
                // Invoke on the main window's dispatcher. They are in place before the region
                // refresh is queued.
                var nonExchControls = PrepareNonExchCtlsForRefreshParams(SearchInput);
                object RefreshParamsSync = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    RefreshParamsForNonExch(nonExchControls);
                });

                CommandCanceled = false;
                masterDataSearchStart = true;

                // RefreshSearch is only queued with BeginInvoke. CommandCanceled is set back to
                // true and the tracking record is sent without waiting, so the regions may still
                // be refreshing when this method returns.
                DispatcherOperation RefreshSearchASync = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    RefreshSearch();    // Calling Raw text UIElement's
                });

                CommandCanceled = true;
                LastTextBoxStringUpdated = "CMDRefresh";

                // A tracking record is sent over TCP only when the raw text differs from ym, which
                // is then set to it, so the same text is not sent twice in a row. CommandName is
                // the first command, or empty when there is none.
                if (!String.Equals(ym, SearchInput.RawText))
                {
                    ym = SearchInput.RawText;
                    UATSmartSearch objUatSmartSearch = new UATSmartSearch();

                    objUatSmartSearch.ModuleName = TTUserTracking.SmartSearchDetail;
                    objUatSmartSearch.RequestID = ((int)TTUserTracking.SmartSearchDetail).ToString() + SSConstants._S;
                    objUatSmartSearch.SearchText = ym;
                    objUatSmartSearch.IsCommanded = false;
                    if (SearchInput.Command.Count > 0)
                    {
                        objUatSmartSearch.CommandName = SearchInput.Command.First().ToString();
                    }
                    else
                    {
                        objUatSmartSearch.CommandName = string.Empty;
                    }
                    objUatSmartSearch.SendDataUsingTcp();
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("RefreshSmartSearch" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Resets the smart search controls.
        /// </summary>
        private void ResetSmartSearchControls()
        {
            try
            {
                // Nothing is reset when there is no parsed input or when AppReady is
                // readymarketwatchdetails. Otherwise the regions are reset synchronously on the
                // main window's dispatcher before LastTextBoxStringUpdated is set.
                if (SearchInput != null)
                {
                    if (AppReady != ApplicationStatus.readymarketwatchdetails)
                    {
                        object smartsearchAsync = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal,
                        (ThreadStart)delegate
                        {
                            ResetControlsWithDefaltValue();
                        });
                        LastTextBoxStringUpdated = "CMDRefresh";
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("ResetSmartSearchControls" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Times the elapsed.
        /// </summary>
        private void TimerElapsed()
        {
            // Loops forever. Each pass sleeps 200 ms but subtracts only 100 from yo. After
            // OnSearchTextChanged sets yo to 500, it reaches 0 on the fifth pass, about one second
            // later, and every new keystroke restarts that count.
            while (true)
            {
                try
                {
                    Thread.Sleep(200);
                    yo -= 100;
                    if (yo <= 0)
                    {
                        // With yq null, the loop blocks on yp until OnSearchTextChanged pulses it.
                        // yq is checked again under the lock, so text set just before the lock was
                        // taken does not leave the thread waiting.
                        if (yq == null)
                        {
                            lock (yp)
                            {
                                bool dd = yq == null && Monitor.Wait(yp);
                            }
                            continue;
                        }
                        // While AppReady is readymarketwatchdetails, yq is kept and retried on
                        // every later pass.
                        if (AppReady != ApplicationStatus.readymarketwatchdetails)
                        {
                            // yq is cleared before the refresh, so a keystroke that arrives during
                            // RefreshSmartSearch sets it again and is handled on a later pass.
                            yq = null; //clear the string
                            RefreshSmartSearch();

                            // If a keystroke reset yo during the refresh, the thread sleeps that
                            // many milliseconds before the next pass; a yo of 0 only yields.
                            if (yo >= 0)
                            {
                                Thread.Sleep(yo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The loop keeps running after an exception; the log also records the current
                    // yo value.
                    SSUtility.Log("Smartsearch_timerelaspsed,Message" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
                    SSUtility.Log("Smartsearch_timerelaspsed,TimeToLive=" + yo, LogType.Exception);
                }
            }
        }

        /// <summary>
        /// Called when [search text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs" /> instance containing the event data.</param>
        public void OnSearchTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                // Setting yo back to 500 on every change restarts the countdown in TimerElapsed,
                // so a refresh happens only once typing pauses.
                yo = 500;
                yq = SearchText;

                // Monitor.Pulse must be called while yp is held. It wakes TimerElapsed if that
                // thread is blocked waiting on yp.
                lock (yp)
                {
                    Monitor.Pulse(yp);
                }
                if (!IsPopupOpen)
                {
                    IsPopupOpen = true;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnSearchTextChanged" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Maintains the selected module order.
        /// </summary>
        /// <param name="sSModules">The s s modules.</param>
        private void MaintainSelectedModuleOrder(SS_Modules sSModules)
        {
            try
            {
                if (sSModules != SS_Modules.NONE)
                {
                    // Only modules accepted by IsSelectModuleSpecificWord have their parameter
                    // rebuilt. Params becomes a one-element list, or null rather than an empty
                    // list when GetParamHunt returns null.
                    if (IsSelectModuleSpecificWord(sSModules) == true)
                    {
                        // GetParamHunt gets this local reference by ref. If it replaces the
                        // reference, the new one stays in parent and is not written back to
                        // SearchInput.
                        SmartSearchInput parent = SearchInput;
                        ParamHunt param = ListOfStockParam.GetParamHunt(sSModules.GetModuleString(), this, lstSearchWords, ref parent);

                        SearchInput.Params = (param == null) ? null : new List<ParamHunt> { param };
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("MaintainSelectedModuleOrder" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.StackTrace + _EndOfExceptionConstants._EndOfException + ex.ToString(), LogType.Exception);
            }
        }

        /// <summary>
        /// Determines whether [is select module specific word] [the specified s s modules].
        /// </summary>
        /// <param name="sSModules">The s s modules.</param>
        /// <returns><c>true</c> if [is select module specific word] [the specified s s modules]; otherwise, <c>false</c>.</returns>
        private static bool IsSelectModuleSpecificWord(SS_Modules sSModules)
        {
            // NONE is rejected first. Any other value passes only if it is one of the fixed chart,
            // watch, depth, alert, option chain, excel or order modules listed below.
            if (sSModules == SS_Modules.NONE)
            {
                return false;
            }

            return
                (sSModules == SS_Modules.INDICATOR ||
                 sSModules == SS_Modules.LOCALMARKETWATCH ||
                 sSModules == SS_Modules.GLOBALMARKETWATCH ||
                 sSModules == SS_Modules.MARKETWATCH ||
                 sSModules == SS_Modules.MARKETDEPTH ||
                 sSModules == SS_Modules.PRICEALERT ||
                 sSModules == SS_Modules.OPTIONCHAIN ||
                 sSModules == SS_Modules.CHART ||

                 sSModules == SS_Modules.CHARTBOOK ||
                 sSModules == SS_Modules.CHARTINTERVAL ||
                 sSModules == SS_Modules.CHARTTYPE ||
                 sSModules == SS_Modules.RECENTSCHARTS ||
                 sSModules == SS_Modules.INDICATOR ||
                 sSModules == SS_Modules.RECENTINDICATORS ||
                 sSModules == SS_Modules.SNAPTOEXCEL ||

                 sSModules == SS_Modules.NEWORDER);
        }

        /// <summary>
        /// Called when [module selection from key board].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        public void OnModuleSelectionFromKeyBoard(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Space toggles IsSelected on the first region key, in StackSmartSearchRegion's
                // enumeration order, other than ENABLE_DISABLE_REGION. First throws when no such
                // key exists, and the catch logs it.
                if (e.Key == Key.Space)
                {
                    SS_RegionType regionType = StackSmartSearchRegion.Where(y => y.Key != SS_RegionType.ENABLE_DISABLE_REGION).Select(x => x.Key).First();
                    if (regionType != SS_RegionType.NONE)
                    {
                        StackSmartSearchRegion[regionType].IsSelected = !StackSmartSearchRegion[regionType].IsSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnModuleSelectionFromKeyBoard" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Called when [module selection from mouse].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        public void OnModuleSelectionFromMouse(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                CheckBox checkBox = sender as CheckBox;
                if (checkBox == null)
                {
                    return;
                }
                SS_RegionType regionType = SS_RegionType.NONE;
                // The checkbox's Name must spell an SS_RegionType value. A value other than NONE
                // is only ever checked here, never unchecked.
                bool result = Enum.TryParse(checkBox.Name.ToString(), out regionType);
                if (regionType != SS_RegionType.NONE)
                {
                    if (StackSmartSearchRegion[regionType].IsChecked == false)
                    {
                        StackSmartSearchRegion[regionType].IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnModuleSelectionFromMouse" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Enables the disable controls.
        /// </summary>
        /// <param name="ConnectDisconnect">if set to <c>true</c> [connect disconnect].</param>
        private void EnableDisableControls(bool ConnectDisconnect)
        {
            // Every region except NoSearchResult and Snippets is switched with the same flag.
            foreach (SmartSearchRegion cntrlbase in lstSmartSearchRegion)
            {
                if (cntrlbase is NoSearchResult == false && cntrlbase is Snippets == false)
                {
                    cntrlbase.EnableMyControls(ConnectDisconnect);
                }
            }
        }

        /// <summary>
        /// Returns true for a fixed list of ten modules and false for every other value, NONE
        /// included.
        /// </summary>
        private bool IsSelectedExchange(SS_Modules sSModules)
        {
            try
            {
                switch (sSModules)
                {
                    case SS_Modules.INDICATOR:
                    case SS_Modules.RECENTINDICATORS:
                    case SS_Modules.SCANNER:
                    case SS_Modules.MARKETWATCH:
                    case SS_Modules.MARKETDEPTH:
                    case SS_Modules.OPTIONCHAIN:
                    case SS_Modules.LAYOUT:
                    case SS_Modules.SNAPTOEXCEL:
                    case SS_Modules.DYNAMICONECLICKFILTER:
                    case SS_Modules.CHART:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("IsSelectedExchange" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Updates the world index.
        /// </summary>
        /// <param name="worldIndex">Index of the world.</param>
        public void UpdateWorldIndex(Pelralix.TradeTiger.Global.WorldIndice worldIndex)
        {
            try
            {
                // Updates reach the world market view only while the popup is open. Only the
                // element at index 1 of the first WorldMarketData region's list is updated, and
                // only when it is a WorldMarketOption.
                if (IsPopupOpen)
                {
                    if ((((lstSmartSearchRegion.OfType<WorldMarketData>().FirstOrDefault()).lstRequiredDataUIElement)[1]) is WorldMarketOption)
                    {
                        ((WorldMarketOption)((lstSmartSearchRegion.OfType<WorldMarketData>().FirstOrDefault()).lstRequiredDataUIElement)[1]).UpdateSingleRow(worldIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("UpdateWorldIndex" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Takes the same path as UpdateWorldIndex, but replaces all rows from the collection
        /// instead of updating one row.
        /// </summary>
        public void UpdateWorldIndices(ObservableCollection<Pelralix.TradeTiger.Global.WorldIndice> worldIndice)
        {
            try
            {
                if (IsPopupOpen)
                {
                    if ((((lstSmartSearchRegion.OfType<WorldMarketData>().FirstOrDefault()).lstRequiredDataUIElement)[1]) is WorldMarketOption)
                    {
                        ((WorldMarketOption)((lstSmartSearchRegion.OfType<WorldMarketData>().FirstOrDefault()).lstRequiredDataUIElement)[1]).UpdateEntireRows(worldIndice);
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("UpdateWorldIndex" + TransactionWindowsConstants.ApplicationErrorMessageText._ApplicationError + ex.Message + _EndOfExceptionConstants._EndOfException + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Also clears SSAppTradeOnlineCheckbox, which RefreshSmartSearch reads to decide whether
        /// blank text reopens the popup.
        /// </summary>
        private void ClosePopUp()
        {
            DisposeTimer();
            SSAppTradeOnlineCheckbox = false;
            IsPopupOpen = false;
        }

        /// <summary>
        /// The offset moves against the wheel delta: at offset 300, a delta of 120 scrolls to 180.
        /// Marking the event handled keeps the wheel from also scrolling enclosing elements.
        /// </summary>
        public void OnMouseScroll(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void ArrangeRegionOfUIElements()
        {
            CreateAdorner();
        }

        #endregion
        #region Smartsearch Controls

        /// <summary>
        /// Each region that passes EnableRegion refreshes from the current SearchInput.
        /// RefreshSmartSearch queues this on the dispatcher after parsing.
        /// </summary>
        private void RefreshSearch()
        {
            foreach (SmartSearchRegion cntrlbase in lstSmartSearchRegion)
            {
                if (EnableRegion(cntrlbase))
                {
                    cntrlbase.RefreshSearch(SearchInput);
                }
            }
        }

        /// <summary>
        /// Resets the controls with deflt value.
        /// </summary>
        private void ResetControlsWithDefaltValue()
        {
            // Every region is reset. The basic exchange region gets the raw SearchText, and the
            // no-result region clears yr's text and collapses the KeyHistory at index 0 of its
            // elements. All other regions fall back to RefreshSearchDefault.
            foreach (SmartSearchRegion cntrlbase in lstSmartSearchRegion)
            {
                if (cntrlbase is BasicExchangeSmartSearch)
                {
                    ((BasicExchangeSmartSearch)cntrlbase).RefreshSearch(SearchText);
                }
                else if (cntrlbase is NoSearchResult)
                {
                    yr.Text = string.Empty;
                    ((KeyHistory)cntrlbase.lstRequiredDataUIElement[0]).SetVisibility(Visibility.Collapsed);
                }
                else
                {
                    cntrlbase.RefreshSearchDefault();
                }
            }
        }
        #endregion
    }
}
