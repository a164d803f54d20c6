using System.Collections.Generic;
using System;
using System.Windows.Controls;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.Tools
{
   /// <summary>
   /// This class implements the Smart Search's type of
   /// Research.
   /// </summary>   
    public class SSResearch : ParamHunt, IDisposable
    {
        /// <summary>
        /// Placeholder search type; this map is never populated here.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSResearch() { }

        #endregion

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always returns null; words, scrips and SsInput are all ignored.
            return null;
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
            // Replaces the map by reference, null included.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization; nothing is released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
