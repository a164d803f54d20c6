using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Pelralix.TradeTiger.Global.UAT
{
    /// <summary>
    /// The channel client of the activity-tracking contract.
    /// </summary>
    public class ITracking_Client : ClientBase<ITracking>, ITracking
    {
        public ITracking_Client(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public void SubmitData(IDictionary<string, object> iDictKeyValue)
        {
            Channel.SubmitData(iDictKeyValue);
        }
    }
}
