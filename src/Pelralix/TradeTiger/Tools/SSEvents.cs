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
   /// <summary>
   /// This class implements the Smart Search's type of
   /// Events for the selected Scrip
   /// </summary>   
    public class SSEvents : ParamHunt, IDisposable
    {
        
        /// <summary>
        /// Keys are localized texts matched against upper-cased words, so they must be upper case
        /// to match.
        /// </summary>
        Dictionary<string, SSConstants.SS_MacroStatus> rEvents;
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSEvents()
        {
            #region Prepare Dictionary For Search

            // Replaces the field initializer's map so each instance starts empty.
            parameters = new Dictionary<SSConstants.SS_Params, Object>();
            rEvents = new Dictionary<string, SSConstants.SS_MacroStatus>();
            // Message 60 is also TODAYSEARNINGS in SSEarnings. This table is separate, so here it
            // means today's events. A duplicate text would make Add throw in the constructor.
            rEvents.Add(StringTable.Get(68), SSConstants.SS_MacroStatus.TODAYSEVENTS);
            rEvents.Add(StringTable.Get(60), SSConstants.SS_MacroStatus.TODAYSEVENTS);
            rEvents.Add(StringTable.Get(69), SSConstants.SS_MacroStatus.NEXTWEEKEVENTS);
            rEvents.Add(StringTable.Get(70), SSConstants.SS_MacroStatus.LASTWEEKEVENTS);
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
                // Always returns this below, even after a reported error.
                SmartSearchWindow ssw = sender as SmartSearchWindow;
                GC.SuppressFinalize(parameters);
                // Each search starts with a fresh map, so a repeat call on this instance
                // does not carry over earlier entries.
                parameters = new Dictionary<SSConstants.SS_Params, Object>();
                Search(ssw, SsInput.Scrips, SearchWords);
                return this;
            }
            catch (Exception ex)
            {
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
                // Only the first selected scrip is used.
                if (Scrips.Count > 0)
                {
                    parameters.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName.ToUpper());
                }
                if (SearchWords.Count > 0)
                {
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        // Only one MacroStatus entry fits. A second matching word throws on Add,
                        // ending the loop with earlier entries kept.
                        if (rEvents.ContainsKey(SearchWords[i].Text.ToUpper()))
                        {
                            parameters.Add(SSConstants.SS_Params.MacroStatus, (int)rEvents[SearchWords[i].Text.ToUpper()]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionSend(StringTable.Get(67), ex.Message + StringTable.Get(51) + ex.StackTrace);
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
            // Replaces the map by reference.
            set
            {
                parameters = value;
            }
        }
        #endregion
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
