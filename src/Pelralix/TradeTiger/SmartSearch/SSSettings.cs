/*
 * Turns search words into one settings-screen value of type SS_Setting. The constructor builds a
 * fixed phrase table once. IsExixtsInModule gives a yes/no answer on whether any word is a known
 * phrase, and SearchParams does the lookup proper: it clears the shared Params dictionary and
 * writes the matched value under SS_Params.UserSetting. SearchParams returns the same instance
 * rather than a separate result object, so callers read the outcome through Params.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Maps typed search phrases to the settings screen they open. It keeps at most one result,
    /// stored under SS_Params.UserSetting in Params.
    /// </summary>
    public class SSSettings : IDisposable, ParamHunt
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so a phrase matches only as typed.
        /// Trailing-dot and hyphen variants are listed as separate keys for the same reason.
        /// </summary>
        private Dictionary<string, SS_Setting> CommandList;
        /// <summary>
        /// Starts as an empty, non-null dictionary, so Params can be read before any search. It is
        /// the only state that SearchParams writes.
        /// </summary>
        private Dictionary<SS_Params, object> Parameters = new Dictionary<SS_Params, object>();

        /// <summary>
        /// All phrases are added inside one try block. Dictionary.Add throws on a duplicate key, so
        /// a repeated phrase logs an exception and silently drops every entry added after it.
        /// </summary>
        public SSSettings()
        {
            try
            {
                // SearchParams lowercases each word before looking it up, so every key is
                // written in lower case.
                this.CommandList = new Dictionary<string, SS_Setting>();
                // Theme and layout phrases lead to GENERAL, and "default theme" and "set a default
                // theme" further down reach the same value. One SS_Setting can have many keys, but
                // each key has exactly one value.
                this.CommandList.Add("theme", SS_Setting.GENERAL);
                this.CommandList.Add("theme.", SS_Setting.GENERAL);
                this.CommandList.Add("themes", SS_Setting.GENERAL);
                // This key contains a space, so it can match only when a single SearchWord's Word
                // holds the whole phrase, spaces included. Neither lookup joins neighbouring
                // words.
                this.CommandList.Add("layout select", SS_Setting.GENERAL);

                // The hyphenated and unhyphenated spellings are separate keys because no lookup
                // strips punctuation. For example, "i-set theme" and "iset theme" both give
                // RESEARCH only because both are listed.
                this.CommandList.Add("i-set theme", SS_Setting.RESEARCH);
                this.CommandList.Add("iset theme", SS_Setting.RESEARCH);

                this.CommandList.Add("showignite", SS_Setting.IGNITE);
                this.CommandList.Add("ig-set theme", SS_Setting.IGNITE);

                this.CommandList.Add("legends", SS_Setting.RESEARCHLEGENDS);
                this.CommandList.Add("colors settings", SS_Setting.LAYOUTCOLORS);
                // "n&e theme" here and "neth" further down both give NEWSANDEVENTS, so either
                // exact phrase selects that screen.
                this.CommandList.Add("n&e theme", SS_Setting.NEWSANDEVENTS);
                this.CommandList.Add("mw settings", SS_Setting.MARKETWATCH);
                this.CommandList.Add("mw-column filter", SS_Setting.MARKETWATCH);

                this.CommandList.Add("admin settings", SS_Setting.ADMINSETTING);
                this.CommandList.Add("chart sh", SS_Setting.SHORTCUT);
                this.CommandList.Add("chart shortcut", SS_Setting.SHORTCUT);
                this.CommandList.Add("chart shortcutkeys", SS_Setting.SHORTCUT);
                this.CommandList.Add("chart shortcut-keys", SS_Setting.SHORTCUT);
                this.CommandList.Add("neth", SS_Setting.NEWSANDEVENTS);

                this.CommandList.Add("default theme", SS_Setting.GENERAL);
                this.CommandList.Add("set a default theme", SS_Setting.GENERAL);

                this.CommandList.Add("i-set a default theme", SS_Setting.RESEARCH);

                this.CommandList.Add("ig-set a default theme", SS_Setting.IGNITE);
                this.CommandList.Add("ig-set a default legends", SS_Setting.RESEARCHLEGENDS);
                this.CommandList.Add("default layout color", SS_Setting.LAYOUTCOLORS);
                this.CommandList.Add("n&e set a default theme", SS_Setting.NEWSANDEVENTS);
                this.CommandList.Add("mw set a default theme", SS_Setting.MARKETWATCH);
                this.CommandList.Add("au-settings", SS_Setting.ADMINSETTING);

                // Each megawatch phrase is paired with a trailing-dot copy. For example, "equity
                // megawatch" and "equity megawatch." both yield EQUITY, and a word ending in two
                // dots would match neither.
                this.CommandList.Add("equity megawatch", SS_Setting.EQUITY);
                this.CommandList.Add("equity megawatch.", SS_Setting.EQUITY);
                this.CommandList.Add("equity futures megawatch", SS_Setting.EQUITYFUTURES);
                this.CommandList.Add("equity futures megawatch.", SS_Setting.EQUITYFUTURES);
                this.CommandList.Add("equity options megawatch", SS_Setting.EQUITYOPTIONS);
                this.CommandList.Add("equity options megawatch.", SS_Setting.EQUITYOPTIONS);
                this.CommandList.Add("currency futures megawatch", SS_Setting.CURRENCYFUTURES);
                this.CommandList.Add("currency futures megawatch.", SS_Setting.CURRENCYFUTURES);
                this.CommandList.Add("currency options megawatch", SS_Setting.CURRENCYOPTIONS);
                this.CommandList.Add("currency options megawatch.", SS_Setting.CURRENCYOPTIONS);
                this.CommandList.Add("cross curr selection", SS_Setting.INCREMENTALVALUE);
                this.CommandList.Add("cross curr selection.", SS_Setting.INCREMENTALVALUE);

                // These default phrases lead to the same values as the megawatch block above.
                // "megawatch default" reaches EQUITY just as "equity megawatch" does, so removing
                // one phrase leaves the screen reachable through the other.
                this.CommandList.Add("megawatch default", SS_Setting.EQUITY);
                this.CommandList.Add("megawatch default.", SS_Setting.EQUITY);
                this.CommandList.Add("equity futures mw default", SS_Setting.EQUITYFUTURES);
                this.CommandList.Add("equity options mw default", SS_Setting.EQUITYOPTIONS);
                this.CommandList.Add("currency futures mw default", SS_Setting.CURRENCYFUTURES);
                this.CommandList.Add("currency options mw default", SS_Setting.CURRENCYOPTIONS);
                this.CommandList.Add("cross curr default", SS_Setting.INCREMENTALVALUE);

                // The chart block is the largest group. Every key starts with "chart " or carries
                // "chart" in a hyphenated form, but a lone word "chart" is not a key and matches
                // nothing.
                this.CommandList.Add("chart settings", SS_Setting.CHART);
                this.CommandList.Add("chart settings.", SS_Setting.CHART);
                this.CommandList.Add("chart dwm values", SS_Setting.CHARTDATA);
                this.CommandList.Add("chart dwm values.", SS_Setting.CHARTDATA);
                this.CommandList.Add("chart toolbar", SS_Setting.CHARTTOOLBAR);
                this.CommandList.Add("chart toolbar.", SS_Setting.CHARTTOOLBAR);
                this.CommandList.Add("chart toolbar values", SS_Setting.CHARTTOOLS);
                this.CommandList.Add("chart toolbar values.", SS_Setting.CHARTTOOLS);
                this.CommandList.Add("chart fibonacci extension", SS_Setting.CHARTFIBONACCIEXTENSION);
                this.CommandList.Add("chart fibonacci extension.", SS_Setting.CHARTFIBONACCIEXTENSION);
                this.CommandList.Add("chart horizontal line", SS_Setting.CHARTHORIZONTALLINE);
                this.CommandList.Add("chart text", SS_Setting.CHARTTEXT);
                this.CommandList.Add("chart trend line", SS_Setting.CHARTTRENDLINE);
                this.CommandList.Add("chart free line", SS_Setting.CHARTFREELINE);
                this.CommandList.Add("chart symbol", SS_Setting.CHARTSYMBOL);
                this.CommandList.Add("chart retracement", SS_Setting.CHARTRETRACEMENT);
                this.CommandList.Add("chart vertical line", SS_Setting.CHARTVERTICALLINE);
                this.CommandList.Add("chart pivot-levels", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pivot-levels.", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pivot levels", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pitchfork pattern", SS_Setting.CHARTPITCHFORK);
                this.CommandList.Add("chart pitchfork pattern.", SS_Setting.CHARTPITCHFORK);
                this.CommandList.Add("chart target line", SS_Setting.CHARTTARGETLINE);
                this.CommandList.Add("chart stoploss", SS_Setting.CHARTSTOPLOSSLINE);
                this.CommandList.Add("chart stoploss.", SS_Setting.CHARTSTOPLOSSLINE);
                this.CommandList.Add("chart pencil", SS_Setting.CHARTPENCIL);
                this.CommandList.Add("chart ignite tool", SS_Setting.CHARTIGNITETOOL);
                this.CommandList.Add("chart demand zone", SS_Setting.CHARTDEMANDZONE);
                this.CommandList.Add("chart supply zone", SS_Setting.CHARTSUPPLYZONE);
                this.CommandList.Add("chart supply zone.", SS_Setting.CHARTSUPPLYZONE);
                // The supply-zone phrase has four spellings, up to "chart supply zone-..".
                // Matching after lowercasing is exact, so each spelling needs its own key.
                this.CommandList.Add("chart supply zone..", SS_Setting.CHARTSUPPLYZONE);
                this.CommandList.Add("chart supply zone-..", SS_Setting.CHARTSUPPLYZONE);

                // Dotted and plain keys here do not always share wording. "chart previous pdc
                // line" and "chart previous open line." both give CHARTPREVIOUSOPENLINE, while
                // "chart previous open line" without the dot has no key.
                this.CommandList.Add("chart previous close line", SS_Setting.CHARTPREVIOUSCLOSELINE);
                this.CommandList.Add("chart previous close line.", SS_Setting.CHARTPREVIOUSCLOSELINE);
                this.CommandList.Add("chart previous pdc line", SS_Setting.CHARTPREVIOUSOPENLINE);
                this.CommandList.Add("chart previous open line.", SS_Setting.CHARTPREVIOUSOPENLINE);
                this.CommandList.Add("chart previous ph line", SS_Setting.CHARTPREVIOUSHIGHLINE);
                this.CommandList.Add("chart previous high line.", SS_Setting.CHARTPREVIOUSHIGHLINE);
                this.CommandList.Add("chart previous pl line", SS_Setting.CHARTPREVIOUSLOWLINE);
                this.CommandList.Add("chart previous low line.", SS_Setting.CHARTPREVIOUSLOWLINE);
                this.CommandList.Add("chart others", SS_Setting.CHARTOTHER);
                this.CommandList.Add("chart data listing", SS_Setting.CHARTDATALISTING);
                this.CommandList.Add("chart data listing.", SS_Setting.CHARTDATALISTING);
                this.CommandList.Add("chart day seperator", SS_Setting.CHARTDAYSEPARATOR);
                this.CommandList.Add("chart mousepointer", SS_Setting.CHARTMOUSEPOINTER);
                this.CommandList.Add("chart mousepointer.", SS_Setting.CHARTMOUSEPOINTER);
                this.CommandList.Add("chart alert to trade", SS_Setting.CHARTALERTTOTRADE);
                this.CommandList.Add("chart book", SS_Setting.CHARTBOOK);

                // These hyphenated aliases reach CHART, as do "chart settings" and "chart
                // settings." above, so five different keys open the same screen.
                this.CommandList.Add("sett-chart", SS_Setting.CHART);
                this.CommandList.Add("chart-sett", SS_Setting.CHART);
                this.CommandList.Add("chart-settings", SS_Setting.CHART);
                this.CommandList.Add("chart-sett.", SS_Setting.CHART);

                // From here on, shorter aliases point to the values already used by the full names
                // above. For example, "chart hline" and "chart horizontal line" both give
                // CHARTHORIZONTALLINE. An alias that repeats an existing key would make Add throw
                // and cut the table short at that point.
                this.CommandList.Add("chart values", SS_Setting.CHARTDATA);
                this.CommandList.Add("chart tool", SS_Setting.CHARTTOOLBAR);
                this.CommandList.Add("chart tools", SS_Setting.CHARTTOOLBAR);
                this.CommandList.Add("chart tool values", SS_Setting.CHARTTOOLS);
                this.CommandList.Add("chart tools-values", SS_Setting.CHARTTOOLS);
                this.CommandList.Add("chart channel", SS_Setting.CHARTFIBONACCIEXTENSION);
                this.CommandList.Add("chart channel.", SS_Setting.CHARTFIBONACCIEXTENSION);
                this.CommandList.Add("chart hline", SS_Setting.CHARTHORIZONTALLINE);
                this.CommandList.Add("chart word", SS_Setting.CHARTTEXT);
                this.CommandList.Add("chart line", SS_Setting.CHARTTRENDLINE);
                this.CommandList.Add("chart freeline", SS_Setting.CHARTFREELINE);
                this.CommandList.Add("chart symbols", SS_Setting.CHARTSYMBOL);
                this.CommandList.Add("chart retrace", SS_Setting.CHARTRETRACEMENT);
                this.CommandList.Add("chart vline", SS_Setting.CHARTVERTICALLINE);
                this.CommandList.Add("chart pivotlevel", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pivot", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pivots", SS_Setting.CHARTPIVOTLEVELS);
                this.CommandList.Add("chart pitchfork", SS_Setting.CHARTPITCHFORK);
                this.CommandList.Add("chart pitchfork.", SS_Setting.CHARTPITCHFORK);
                this.CommandList.Add("chart t-line", SS_Setting.CHARTTARGETLINE);
                this.CommandList.Add("chart sl", SS_Setting.CHARTSTOPLOSSLINE);
                this.CommandList.Add("chart sl.", SS_Setting.CHARTSTOPLOSSLINE);
                this.CommandList.Add("chart pen", SS_Setting.CHARTPENCIL);
                this.CommandList.Add("chart igniteline", SS_Setting.CHARTIGNITETOOL);
                this.CommandList.Add("chart demand", SS_Setting.CHARTDEMANDZONE);
                this.CommandList.Add("chart supply", SS_Setting.CHARTSUPPLYZONE);
                // The dotted form comes before the plain one here. Order inside the constructor
                // has no effect on lookups; it matters only for where a duplicate key would end
                // the table.
                this.CommandList.Add("chart avg. tick line.", SS_Setting.CHARTTICKAVERAGELINE);
                this.CommandList.Add("chart avg. tick line", SS_Setting.CHARTTICKAVERAGELINE);
                this.CommandList.Add("chart average tick line", SS_Setting.CHARTTICKAVERAGELINE);
                this.CommandList.Add("chart previous pc line", SS_Setting.CHARTPREVIOUSCLOSELINE);
                this.CommandList.Add("chart previous c line", SS_Setting.CHARTPREVIOUSCLOSELINE);
                this.CommandList.Add("chart previous o line", SS_Setting.CHARTPREVIOUSOPENLINE);
                this.CommandList.Add("chart previous po line", SS_Setting.CHARTPREVIOUSOPENLINE);
                this.CommandList.Add("chart previous po line.", SS_Setting.CHARTPREVIOUSOPENLINE);
                this.CommandList.Add("chart pr h line", SS_Setting.CHARTPREVIOUSHIGHLINE);
                this.CommandList.Add("chart previous pl line.", SS_Setting.CHARTPREVIOUSLOWLINE);
                this.CommandList.Add("chart previous l line", SS_Setting.CHARTPREVIOUSLOWLINE);
                this.CommandList.Add("chart general", SS_Setting.CHARTOTHER);
                this.CommandList.Add("chart data list", SS_Setting.CHARTDATALISTING);
                this.CommandList.Add("chart datalisting", SS_Setting.CHARTDATALISTING);
                this.CommandList.Add("chart day line", SS_Setting.CHARTDAYSEPARATOR);
                this.CommandList.Add("chart mouse pointer", SS_Setting.CHARTMOUSEPOINTER);
                this.CommandList.Add("chart mouse pointer.", SS_Setting.CHARTMOUSEPOINTER);
                this.CommandList.Add("chart atl", SS_Setting.CHARTALERTTOTRADE);
                // This is the last key, so an exception from any earlier Add leaves this key
                // absent along with every key after the failing one.
                this.CommandList.Add("chart order book.", SS_Setting.CHARTBOOK);
            }
            catch (Exception e)
            {
                // CommandList is assigned before the first Add. After a logged exception the table
                // is therefore partial rather than null, and both lookup methods run against
                // whatever keys were added before the failure.
                SSUtility.Log("SSSettings : " + e.Message, LogType.Exception);
            }
        }

        /// <summary>
        /// The setter replaces the dictionary that SearchParams later clears and fills, so a caller
        /// holding the old reference stops seeing results.
        /// </summary>
        public Dictionary<SS_Params, object> Params
        {
            get
            {
                // Returns the live dictionary, not a copy. A caller that edits it changes what
                // this instance reports, and the next SearchParams call erases those edits with
                // Clear.
                return this.Parameters;
            }
            set
            {
                // A null value is accepted here. The next SearchParams call then throws at Clear,
                // logs the exception and returns with Params still null.
                this.Parameters = value;
            }
        }

        /// <summary>
        /// Returns true when any single word is a key. The word is compared as typed, without
        /// lowercasing, so this check and SearchParams can disagree on mixed-case input. An empty
        /// list returns false, and a null list throws.
        /// </summary>
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            int i = 0;

            // Words are scanned in order, and the scan stops at the first key found. For example,
            // ["open", "themes"] returns true on the second word, while an empty list never enters
            // the loop.
            while (searchWord.Count > i)
            {
                // A word whose Word is null makes ContainsKey throw ArgumentNullException, which
                // this method does not catch.
                if (this.CommandList.ContainsKey(searchWord[i].Word))
                {
                     return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// Fills Params from the words and returns this instance, so the result is the shared
        /// Params dictionary rather than a copy.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // The try covers both the Clear and the loop, so any failure in either is logged
            // instead of reaching the caller.
            try
            {
                // Cleared first so a phrase from an earlier search cannot linger when nothing
                // matches now. In that case Params is left empty.
                this.Parameters.Clear();

                // Every word is checked. When several match, the last one overwrites the earlier
                // value, so word order decides the setting chosen.
                for (int i = 0; i < SearchWords.Count; i++)
                {
                    if (this.CommandList.ContainsKey(SearchWords[i].Word.ToLower()))
                    {
                        // Both branches leave the newest match under UserSetting. For ["theme",
                        // "chart pen"], the first word stores GENERAL through Add, and the second
                        // finds the key present and overwrites it with CHARTPENCIL, which is what
                        // callers then read.
                        if (this.Parameters.ContainsKey(SS_Params.UserSetting))
                        {
                            // The word is lowercased again for the indexer and gives the same
                            // string that ContainsKey just found, so this read cannot miss the
                            // key.
                            this.Parameters[SS_Params.UserSetting] = this.CommandList[SearchWords[i].Word.ToLower()];
                        }
                        else
                        {
                            this.Parameters.Add(SS_Params.UserSetting, this.CommandList[SearchWords[i].Word.ToLower()]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure, such as a word whose Word is null, is only logged. The method still
                // returns this, with whatever was stored before the failure.
                SSUtility.Log(e.Message, LogType.Exception);
            }
            // This line is reached on success, on no match and after a logged failure, so the
            // return value is never null. Callers must look for UserSetting in Params to tell
            // whether anything matched.
            return this;
        }

        /// <summary>
        /// Always false, so no command is treated as carrying parameters for this module.
        /// </summary>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Empty: the instance holds only two managed dictionaries, so disposing releases nothing
        /// and the object keeps working afterwards.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
