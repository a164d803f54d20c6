/*
 * Turns a smart-search query into a parameter map for an earnings lookup. The constructor builds
 * two lookup tables from localized strings, each mapping several phrases onto one earnings period
 * or one declared/awaited status. SearchParams swaps in an empty map, then Search records the
 * first scrip's name in upper case and adds the period or status of any search word found in a
 * table. Callers read the result through Params after SearchParams returns this instance, and
 * errors are logged through GeneralEvents instead of being thrown.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using StringTable = global::TradeTiger.StringTable;


namespace Pelralix.TradeTiger.Tools
{
    public class SSEarnings : ParamHunt, IDisposable
    {
        /// <summary>
        /// Lookups use the upper-cased word with the default comparer, so only keys that are
        /// already upper case can ever match.
        /// </summary>
        Dictionary<string, SSConstants.SS_EarningType> rEarningType;
        /// <summary>
        /// Keys come in pairs that share a status, for example two phrases both giving AWAITED.
        /// </summary>
        Dictionary<string, SSConstants.SS_EarningStatus> rEarningsIndicator;
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSEarnings()
        {
            #region Prepare Dictionary For Search

            parameters = new Dictionary<SSConstants.SS_Params, Object>();

            // Several strings point to one value so different wordings of a request select the
            // same period.
            rEarningType = new Dictionary<string, SSConstants.SS_EarningType>();
            rEarningType.Add(StringTable.Get(55), SSConstants.SS_EarningType.ALLEARNINGS);
            rEarningType.Add(StringTable.Get(56), SSConstants.SS_EarningType.ALLEARNINGS);
            rEarningType.Add(StringTable.Get(57), SSConstants.SS_EarningType.LASTWEEKEARNINGS);
            rEarningType.Add(StringTable.Get(58), SSConstants.SS_EarningType.LASTWEEKEARNINGS);
            rEarningType.Add(StringTable.Get(59), SSConstants.SS_EarningType.NEXTWEEKEARNINGS);
            rEarningType.Add(StringTable.Get(60), SSConstants.SS_EarningType.TODAYSEARNINGS);
            rEarningType.Add(StringTable.Get(61), SSConstants.SS_EarningType.TODAYSEARNINGS);

            rEarningsIndicator = new Dictionary<string, SSConstants.SS_EarningStatus>();
            rEarningsIndicator.Add(StringTable.Get(62), SSConstants.SS_EarningStatus.AWAITED);
            rEarningsIndicator.Add(StringTable.Get(63), SSConstants.SS_EarningStatus.AWAITED);
            rEarningsIndicator.Add(StringTable.Get(48), SSConstants.SS_EarningStatus.DECLEARED);
            rEarningsIndicator.Add(StringTable.Get(64), SSConstants.SS_EarningStatus.DECLEARED);
            rEarningsIndicator.Add(StringTable.Get(65), SSConstants.SS_EarningStatus.AWAITEDANDDECLEARED);
            rEarningsIndicator.Add(StringTable.Get(66), SSConstants.SS_EarningStatus.AWAITEDANDDECLEARED);

            #endregion
        }

        #endregion

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                // If sender is not a SmartSearchWindow, the cast gives null, which Search receives
                // but never reads.
                SmartSearchWindow ssw = sender as SmartSearchWindow;
                GC.SuppressFinalize(parameters);
                // Each search starts with a fresh map, so a repeat call on this instance
                // does not carry over earlier entries.
                parameters = new Dictionary<SSConstants.SS_Params, Object>();
                // A null Scrips or SearchWords list throws inside Search, which catches and logs
                // it itself.
                Search(ssw, SsInput.Scrips, SearchWords);
                // Returning this lets the caller read the filled map through Params.
                return this;
            }
            catch (Exception ex)
            {
                // The instance is still returned, holding whatever entries were added before the
                // failure.
                GeneralEvents.Reference.ExceptionSend(StringTable.Get(67), ex.Message + StringTable.Get(51) + ex.StackTrace);
                return this;
            }
        }

        /// <summary>
        /// This is the method which Search's for the exact keyword the instance of SmartSearchWindow 
        /// has passed.
        /// </summary>
        /// <param name="e">SmartSearchWindow window.</param>
        /// <param name="Scrips">Scrips which the user has input..</param>
        /// <param name="SearchWords">Search words which the user has input.</param>
        private void Search(SmartSearchWindow e, List<ScripDetail> Scrips, List<SearchWord> SearchWords)
        {
            try
            {
                // Only the first scrip is used; any further scrips are ignored.
                if (Scrips.Count > 0)
                {
                    parameters.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName.ToUpper());
                }
                if (SearchWords.Count > 0)
                {
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        // Each word is tested against both tables separately, so a word that is a
                        // key in both adds a type and a status.
                        if (rEarningType.ContainsKey(SearchWords[i].Text.ToUpper()))
                        {
                            // The value is stored as the enum's int. A second word that maps to a
                            // type makes Add throw on the existing key, which ends the scan but
                            // keeps the entries added so far.
                            parameters.Add(SSConstants.SS_Params.EarningsType, (int)rEarningType[SearchWords[i].Text.ToUpper()]);
                        }
                        if (rEarningsIndicator.ContainsKey(SearchWords[i].Text.ToUpper()))
                        {
                            parameters.Add(SSConstants.SS_Params.EarningStatus, (int)rEarningsIndicator[SearchWords[i].Text.ToUpper()]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged here, so errors from this method never reach the catch in SearchParams.
                GeneralEvents.Reference.ExceptionSend(StringTable.Get(52), ex.Message + StringTable.Get(51) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Params is the Property To Pass the Resultant Parameters of the class
        /// </summary>
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }
        #endregion
        public void Dispose()
        {
            // The lookup tables and the parameter map are not cleared here.
            GC.SuppressFinalize(this);
        }
    }
}
