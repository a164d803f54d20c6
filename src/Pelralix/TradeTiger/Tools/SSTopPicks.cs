/*
 * ParamHunt for top picks. It has a private Params dictionary, empty at construction and
 * replaceable by assignment, and Dispose routes the instance through QTQB.A to DPRB.A.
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
    public class SSTopPicks : ParamHunt, IDisposable
    {
        Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();
        public SSTopPicks()
        {

        }

        /// <summary>
        /// Returns null no matter what it is given, and it neither reads the search words nor
        /// changes SsInput.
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
