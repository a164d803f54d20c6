/*
 * ParamHunt for research reports. Each instance starts with an empty Params dictionary that
 * callers can read or replace, and Dispose forwards QTQB.A(this) to DPRB.A.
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
    public class SSResearchReports : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();
        public SSResearchReports()
        {

        }

        /// <summary>
        /// Returns null for every input without reading SearchWords or writing to SsInput, so any
        /// code chaining on the result must check for null.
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
