/*
 * Holds strategy calls in an observable collection and merges incoming calls by their call
 * reference number. Update replaces the first call with a matching number, or appends the item
 * when none matches, then gives the item a fresh history object copied field by field. Update
 * reports failures through the general event channel and does not rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.StrategyRepository
{
    [Serializable]
    public class StrategyCalls : ObservableCollectionEx<StrategyCall>
    {
        public StrategyCalls()
        {
        }

        /// <summary>
        /// Adds each given call in enumeration order through Add; a null sequence throws before
        /// anything is added.
        /// </summary>
        public StrategyCalls(IEnumerable<StrategyCall> lstCalls)
        {
            foreach (var aCall in lstCalls)
            {
                this.Add(aCall);
            }
        }

        public IEnumerable<StrategyCall> GetCalls<T>(string fieldName, T value)
        {
            return null;
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public new void Add(StrategyCall item)
        {
            base.Add(item);
        }

        /// <summary>
        /// Updates the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public new void Update(StrategyCall item)
        {
            try
            {
                // Only the first match is replaced, so later calls that share the same reference
                // number stay untouched.
                var theCall = this.FirstOrDefault(e => e.CallRefNumber == item.CallRefNumber);

                if (theCall == null)
                    this.Add(item);
                else
                    this[this.IndexOf(theCall)] = item;

                if (item.CallHistory != null)
                {
                    // The stored entry is the item itself, so the stored call also points at this
                    // new copy.
                    StrategyCallHistory callHistory = new StrategyCallHistory();
                    callHistory.CreatedTime = item.CallHistory.CreatedTime;
                    callHistory.Remarks = item.CallHistory.Remarks;
                    callHistory.Status = item.CallHistory.Status;
                    callHistory.UserId = item.CallHistory.UserId;
                    callHistory.Version = item.CallHistory.Version;
                    item.CallHistory = callHistory;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.ExecUpdateEvent(GeneralEvents.Reference, "StrategyCalls.Update() - Failed - ", exception);
            }
        }
    }
}
