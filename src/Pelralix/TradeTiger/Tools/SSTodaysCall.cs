/*
 * ParamHunt for today's call. It holds its own Params dictionary, which starts empty and can be
 * swapped through the setter, and it disposes by passing itself through QTQB.A into DPRB.A.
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
    public class SSTodaysCall : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();
        public SSTodaysCall()
        {

        }

        /// <summary>
        /// The search does no work and always returns null, and the ref SsInput keeps the reference
        /// the caller passed in.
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
