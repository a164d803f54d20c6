/*
 * Extends the call record with display names, an alert flag and alert object, and
 * UpdateIgniteCall, which accepts any IIgniteCallBase. Both parents declare a float CMP with
 * getter and setter, so one property implements both.
 */
using Pelralix.TradeTiger.Ignite.Model;
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public interface IIgniteCallWatchVM : IIgniteCallBase, ICMP
    {
        void UpdateIgniteCall(IIgniteCallBase igniteCall);
        string TradeTypeName
        {
            get;
        }
        string AssetName
        {
            get;
        }
        string CallStatus
        {
            get;
        }
        string RecoType
        {
            get;
        }
        bool IsAlert
        {
            get;
            set;
        }
        CIgniteCallAlert CallAlert
        {
            get;
            set;
        }

    }

}
