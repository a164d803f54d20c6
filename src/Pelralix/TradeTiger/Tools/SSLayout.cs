/*
 * ParamHunt with its own Params dictionary. The setter replaces the dictionary, and setting null
 * makes later reads return null. Dispose sends the instance through QTQB.A to DPRB.A.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Tools;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Tools
{
    public class SSLayout : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();

        public SSLayout()
        {
            
        }

        /// <summary>
        /// Every call returns null, whatever the sender or words are, and the ref SsInput is left
        /// unchanged, so callers must handle a null hunt.
        /// </summary>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }

        public override Dictionary<SSConstants.SS_Params, object> Params 
        {
            get { return _params; }
            set { _params = value; }
        }


        public void Dispose()
        {
			global::A.DPRB.A(global::A.QTQB.A(this));
        }
    }
}
