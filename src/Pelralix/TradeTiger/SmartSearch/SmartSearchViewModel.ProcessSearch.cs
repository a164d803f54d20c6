/*
 * Expands a list of search words into every contiguous run of them, then tries the runs as module
 * names from largest KeyLength down, starting a module search for each match. After that it picks
 * command words, resolves date, account and option words, and collects each module's parameters
 * into the SmartSearchInput. split and ProcessSearch share the lstSearchWords field: ProcessSearch
 * clears it, split fills it and returns that same list, and IsChildProcessed reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Adds one SearchWord per contiguous run of lstWords, skipping any run whose text equals a
        /// Value in ys, then appends the original words. The right end of a run stays fixed while
        /// its start moves right, then the right end drops by one: for A, B, C the order is ABC,
        /// BC, C, AB, B, A. KeyLength is the sum of the run's KeyCode values.
        /// </summary>
        private List<SearchWord> split(List<SearchWord> lstWords)
        {
            try
            {
                int i = lstWords.Count();
                int j = i;
                StringBuilder strFinalWord = new StringBuilder();
                List<string> lststrWords = new List<string>();
                List<int> lstintKeyLen = new List<int>();
                for (int k = 0; k < j; k++)
                {
                    for (int l = k; l < i; l++)
                    {
                        // Word texts are joined with no separator, and only trailing whitespace of
                        // the joined text is trimmed.
                        strFinalWord.Append(lstWords[l].Word);
                        lstintKeyLen.Add(lstWords[l].KeyCode);
                    }
                    // This break, not the k < j test, ends the loop, since k keeps being reset
                    // before it can reach j.
                    if (i == 0)
                    {
                        break;
                    }
                    if (strFinalWord.ToString().Length == 0)
                    { break; }
                    if (ys.FirstOrDefault(sw => sw.Value == strFinalWord.ToString()) == null)
                    {
                        SearchWord splitWord = new SearchWord
                        {
                            KeyCode = -1,
                            KeyLength = lstintKeyLen.Sum(),
                            isSpWord = false,
                            KeyWordType = KeyWordType.NONE,
                            Word = strFinalWord.ToString().TrimEnd()
                        };
                        lstSearchWords.Add(splitWord);
                    }
                    // Setting k to -1 makes the loop increment restart at 0 with a right end one
                    // word shorter.
                    if ((k + 1) >= i)
                    {
                        k = -1;
                        i = i - 1;
                    }
                    strFinalWord.Clear();
                    lstintKeyLen.Clear();
                }
                // Single-word runs come before these originals, so a lookup by Word text that
                // matches both finds the run entry.
                for (int w = 0; w < lstWords.Count(); w++)
                {
                    lstSearchWords.Add(lstWords[w]);
                }
                // The returned list is lstSearchWords itself, not a copy.
                return lstSearchWords;
            }
            catch (Exception ex)
            {

                SSUtility.Log(SmartSearchConstants.strError + ex.Message + SmartSearchConstants.strSpacing + ex.ToString(), LogType.Exception);
                return lstSearchWords;
            }
        }

        /// <summary>
        /// Order matters here: words are marked as module names before commands are chosen, and
        /// parameter hunting runs last. Any exception is logged and swallowed, leaving e partly
        /// filled.
        /// </summary>
        private void ProcessSearch(List<SearchWord> lstWords, ref SmartSearchInput e)
        {
            try
            {
                // Both fields still hold the previous search's results, so they are emptied before
                // split adds to lstSearchWords.
                lstSearchWords.Clear();
                SearchModuleList.Clear();
                List<SearchWord> lstInitWords = split(lstWords);


                List<SearchWord> lstConsideredWords = lstSearchWords.OrderByDescending(sw => sw.KeyLength).ToList();

                // This snapshot is taken before the loop below, so words marked as module names in
                // that loop are not in it.
                List<SearchWord> lstConsideredWords1 = lstConsideredWords.Where(w => w.isSpWord == true).ToList();

                foreach (var item in lstConsideredWords)
                {
                    // The lookup is by text, so when several entries share a Word, only the first
                    // of them is checked and marked.
                    SearchWord currentWord = lstSearchWords.FirstOrDefault(sw => sw.Word == item.Word);
                    if (currentWord.isSpWord || (GetChildWord(currentWord.KeyLength) > 1 && IsChildProcessed(currentWord)))
                    {

                        continue;

                    }
                    List<SearchSplit> lstChildWords = GetModuleName(item.Word.ToString());

                    // HintModuleSplit is tried only when GetModuleName finds nothing.
                    if (lstChildWords.Count() == 0)
                    {
                        lstChildWords = HintModuleSplit(item.Word.ToString());
                    }

                    for (int i = 0; i < lstChildWords.Count(); i++)
                    {
                        if (lstChildWords[i].hasToProcess)
                        {
                            ProchkandopSearch(e, lstChildWords[i], false);
                            currentWord.isSpWord = true;
                            currentWord.KeyWordType = KeyWordType.MODULENAME;
                        }

                    }
                    if (lstChildWords.Any(l => l.isSpWord))
                    {
                        if (GetChildWord(currentWord.KeyLength) > 1)
                        {
                            UpdateChildOccurance(currentWord.KeyLength);
                        }
                    }

                }


                ChooseParentCommand(lstConsideredWords1, ref e);

                ChooseCommandWord spHunt = new ChooseCommandWord(this, lstConsideredWords1);
                spHunt.ChooseCommand(ref e);

                SearchModule m = new SearchModule();
                m.ModuleName = SS_Modules.NONE;

                SearchModule m1 = m;

                ResolveDateTimeSearchWord(e, lstConsideredWords, spHunt);

                ResolveAccountCommandSWord(e, lstConsideredWords);

                ResolveOptionCommandSWord(e, lstConsideredWords);

                if (e.Modules.Count == 1)
                {
                    m1 = e.Modules.First();
                }

                // Every module except NONE, PRICEALERT and OPTIONCHAIN gets a parameter hunt over
                // the expanded word list rather than over lstWords.
                for (int i = 0; i < e.Modules.Count; i++)
                {
                    m1 = e.Modules[i];

                    if (m1.ModuleName != SS_Modules.NONE)
                    {
                        if (m1.ModuleName != SS_Modules.PRICEALERT)
                        {
                            if (m1.ModuleName != SS_Modules.OPTIONCHAIN)
                            {
                                ParamHunt fHunt = HuntManager.GetParamHunt(m1.ModuleName);
                                if (fHunt != null)
                                {
                                    fHunt = fHunt.SearchParams(this, lstInitWords, ref e);
                                    if (fHunt != null)
                                    {
                                        if (fHunt.Params != null)
                                        {
                                            foreach (var item in fHunt.Params)
                                            {
                                                // When two modules yield the same key, the value
                                                // found first is kept.
                                                if (!e.Params.ContainsKey(item.Key))
                                                {
                                                    e.Params.Add(item.Key, item.Value);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                // A lone NEWORDER module whose parameters include an order status is replaced by
                // ORDERBOOK with no region type.
                if (e.Modules.Count == 1)
                {
                    if (e.Modules[0].ModuleName == SS_Modules.NEWORDER)
                    {
                        if (e.Params.ContainsKey(SS_Params.OrderStatus))
                        {
                            e.Modules[0] = new SearchModule { ModuleName = SS_Modules.ORDERBOOK, RegionType = SS_RegionType.NONE };
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log(SmartSearchConstants.strError + ex.Message + SmartSearchConstants.strSpacing + ex.ToString(), LogType.Exception);
            }
        }

        /// <summary>
        /// Returns true only when GetChildWord gives at least one iteration and the first entry
        /// with the same Word text is marked special. Each iteration repeats the same lookup. An
        /// exception in the lookup is logged and gives false.
        /// </summary>
        public bool IsChildProcessed(SearchWord sw)
        {
            try
            {
                for (int i = 0; i < GetChildWord(sw.KeyLength); i++)
                {
                    if (lstSearchWords.FirstOrDefault(sWord => sWord.Word == sw.Word).isSpWord)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                SSUtility.Log(SmartSearchConstants.strError + ex.Message + SmartSearchConstants.strSpacing + ex.ToString(), LogType.Exception);
                return false;
            }
        }

        #endregion Methods


    }
}
