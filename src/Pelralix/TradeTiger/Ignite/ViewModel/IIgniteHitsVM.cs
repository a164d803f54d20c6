/*
 * Takes hit-list rows plus the same id list and int update flag that IIgniteCalls.LoadCalls takes.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.Ignite.Model;
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public interface IIgniteHitsVM
    {
        void LoadHLData(List<IgniteHitList> lstHL, List<int> lstIds, int updateFlag);
    }

}
