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
    /// Placeholder search type; nothing here adds to the map.
    /// </summary>
    public class SSCorporateActions :  ParamHunt,IDisposable
    {
        Dictionary<SSConstants.SS_Params, Object> parameters = new Dictionary<SSConstants.SS_Params, Object>();

        #region Constructor

        public SSCorporateActions() { }

        #endregion

        #region  Methods

        /// <summary>
        /// This method will Search for the parameters.
        /// </summary>
        /// <param name="SearchWords">list of Input words</param>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Always null; input is ignored and SsInput is left as passed.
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
            // Replaces the map outright, null allowed.
            set
            {
                parameters = value;
            }
        }
        #endregion
        /// <summary>
        /// Only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
