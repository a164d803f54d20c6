/*
 * Holds a ParamHunt parameter dictionary that callers can read or replace through Params.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;

    public class SSRemoveTools : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();

        /// <summary>
        /// Returns null rather than this and reads none of its arguments, so the dictionary keeps
        /// whatever it held.
        /// </summary>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }

        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return this._params;
            }
            set
            {
                this._params = value;
            }
        }

        /// <summary>
        /// The setter stores the caller's reference, so this can clear a dictionary the caller
        /// supplied.
        /// </summary>
        public void Dispose()
        {
            this.Params.Clear();
        }
    }
}
