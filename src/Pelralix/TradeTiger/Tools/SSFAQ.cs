/*
 * ParamHunt for FAQ searches. It keeps a per-instance parameter dictionary exposed through Params,
 * and Dispose passes itself through QTQB.A into DPRB.A.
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
    public class SSFAQ : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();
        public SSFAQ()
        {
           
        }
       
        /// <summary>
        /// Ignores every argument and returns null. SsInput is passed by ref but never reassigned,
        /// so callers get null and their input is left as it was.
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
