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
   /// News for the selected Scrip
   /// </summary>   
    public class SSNews : ParamHunt, IDisposable
    {
        /// <summary>
        /// Keys are localized message texts. Lookups upper-case the typed word, so only upper-case
        /// keys can ever match.
        /// </summary>
        Dictionary<string, SSConstants.SS_NewsPeriod> rNewsPeriod;
        Dictionary<string, SSConstants.SS_NewsType> rNewsType;
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSNews()
        {
            #region Prepare Dictionary For Search

            // Replaces the map made by the field initializer, so each new instance starts empty.
            parameters = new Dictionary<SSConstants.SS_Params, Object>();
            rNewsPeriod = new Dictionary<string, SSConstants.SS_NewsPeriod>();
            // Dictionary.Add throws if two message ids yield the same text, which would fail
            // construction. Two messages map to each value so either wording matches.
            rNewsPeriod.Add(StringTable.Get(39), SSConstants.SS_NewsPeriod.TODAY);
            rNewsPeriod.Add(StringTable.Get(40), SSConstants.SS_NewsPeriod.TODAY);
            rNewsPeriod.Add(StringTable.Get(41), SSConstants.SS_NewsPeriod.TWODAY);
            rNewsPeriod.Add(StringTable.Get(42), SSConstants.SS_NewsPeriod.TWODAY);
            rNewsPeriod.Add(StringTable.Get(43), SSConstants.SS_NewsPeriod.SEVENDAY);
            rNewsPeriod.Add(StringTable.Get(44), SSConstants.SS_NewsPeriod.SEVENDAY);

            rNewsType = new Dictionary<string, SSConstants.SS_NewsType>();
            rNewsType.Add(StringTable.Get(45), SSConstants.SS_NewsType.ALL);
            rNewsType.Add(StringTable.Get(46), SSConstants.SS_NewsType.GENERALNEWS);
            rNewsType.Add(StringTable.Get(47), SSConstants.SS_NewsType.GENERALNEWS);
            rNewsType.Add(StringTable.Get(48), SSConstants.SS_NewsType.MYDPSTOCKNEWS);
            rNewsType.Add(StringTable.Get(49), SSConstants.SS_NewsType.MYDPSTOCKNEWS);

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
            // Always returns this, even after an error, so the caller receives whatever entries
            // were added before the failure.
            try
            {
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
                GeneralEvents.Reference.ExceptionSend(StringTable.Get(50), ex.Message + StringTable.Get(51) + ex.StackTrace);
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
                // Only the first selected scrip is used; the rest are ignored.
                if (Scrips.Count > 0)
                {
                    parameters.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName.ToUpper());
                }
                if (SearchWords.Count > 0)
                {
                    // Each word is checked against both tables. A repeated or second matching word
                    // makes Add throw on the existing key, ending the loop with earlier entries
                    // kept.
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        if (rNewsPeriod.ContainsKey(SearchWords[i].Text.ToUpper()))
                        {
                            parameters.Add(SSConstants.SS_Params.NewsType, (int)rNewsPeriod[SearchWords[i].Text.ToUpper()]);
                        }
                        if (rNewsType.ContainsKey(SearchWords[i].Text.ToUpper()))
                        {
                            parameters.Add(SSConstants.SS_Params.NewsPeriod, (int)rNewsType[SearchWords[i].Text.ToUpper()]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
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
            // Replaces the map by reference; later searches add into the caller's map.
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
