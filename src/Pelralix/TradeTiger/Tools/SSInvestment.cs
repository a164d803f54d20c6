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
   /// This is the Pelralix.TradeTiger.Tools.SSInvestment class which implements the Smart Search's type of
   /// Investment Parameters of the selected Scrip
   /// </summary>   
    public class SSInvestment : ParamHunt, IDisposable
    {
        /// <summary>
        /// Placeholder search type; nothing in this class fills the map.
        /// </summary>
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSInvestment() { }

        #endregion

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always returns null, so this type contributes no parameters and leaves SsInput as
            // passed.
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
            // Stores the caller's map directly; no copy is made.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization; there is nothing to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
