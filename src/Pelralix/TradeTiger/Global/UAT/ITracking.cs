/*
 * WCF session-required contract; SubmitData is one-way, so callers get no reply message.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Pelralix.TradeTiger.Global.UAT
{
    [ServiceContractAttribute(SessionMode = SessionMode.Required)]
    public interface ITracking
    {
        [OperationContract(IsOneWay = true)]
        void SubmitData(IDictionary<string,object> iDictKeyValue);
    }
}
